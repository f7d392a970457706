using UnityEngine;

/// <summary>
/// Drag control for the missions carousel: a drag across the mouse rect moves the selection by
/// one mission per partWidth pixels, within 0 and maxValue, and smoothValue eases toward the
/// selection every frame. The selection is kept per zone in GlobalVariables.currentValueSwipe,
/// whether a drag or the pad (through currentValue) moved it.
/// </summary>
public class SwipeControl : MonoBehaviour {

	public bool skipAutoSetup = false;
	public bool clickEdgeToSwitch = true;
	public int maxValue = 1;
	public int startValue = 0;
	public float partWidth = 1f;
	public float smoothValue;

	private Rect mouseRect;
	private bool isDragging = false;
	private float dragStartX;
	private int dragStartValue;

	public int currentValue {
		get {
			return (GlobalVariables.Zone >= 1 && GlobalVariables.Zone <= 5) ? GlobalVariables.currentValueSwipe[GlobalVariables.Zone - 1] : 0;
		}
		set {
			if (GlobalVariables.Zone >= 1 && GlobalVariables.Zone <= 5)
				GlobalVariables.currentValueSwipe[GlobalVariables.Zone - 1] = value;
		}
	}

	void Start () {
		if (!skipAutoSetup)
			Setup();
	}

	public void SetMouseRect (Rect rect) {
		mouseRect = rect;
	}

	public void Setup () {
		currentValue = Mathf.Clamp(startValue, 0, maxValue);
		smoothValue = currentValue;
	}

	void Update () {
		Vector2 mouse = Input.mousePosition;
		if (Input.GetMouseButtonDown(0) && mouseRect.Contains(mouse)) {
			isDragging = true;
			dragStartX = mouse.x;
			dragStartValue = currentValue;
		}
		else if (!Input.GetMouseButton(0)) {
			isDragging = false;
		}

		// Dragging to the left brings the next mission in.
		if (isDragging && partWidth > 0)
			currentValue = Mathf.Clamp(dragStartValue + (int)((dragStartX - mouse.x) / partWidth), 0, maxValue);

		smoothValue = Mathf.Lerp(smoothValue, currentValue, 10f * Time.deltaTime);
	}
}
