/*
 * Scales a tk2d sprite so it spans unitX by unitY local units, enlarged further in proportion to
 * posZ, and moves it to depth posZ; this happens only when SetNewScale is called.
 */
using UnityEngine;

public class ScaleToUnits : MonoBehaviour {

    private tk2dSprite sprite;
    private float width;
    private float height;
    private float scaleX;
    private float scaleY;
    private float addZ;
    public float posZ;
    public float unitX;
    public float unitY;
            
    void Start() {
    }

    void Update() {

    }

    public void SetNewScale() {
        if (!this.enabled || unitX == 0 || unitY == 0)
            return;

        sprite = transform.GetComponent<tk2dSprite>();
        width = sprite.CurrentSprite.GetBounds().size.x;
        height = sprite.CurrentSprite.GetBounds().size.y;
        // E.g. width 2 and unitX 4 give 2; posZ 5 adds 5 × 0.2 = 1, so scaleX is 3.
        scaleX = (1.0f / width) * unitX;
        addZ = posZ * (scaleX / 10);
        scaleX += addZ;
        scaleY = (1.0f / height) * unitY;
        addZ = posZ * (scaleY / 10);
        scaleY += addZ;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, posZ);
        transform.localScale = new Vector3(scaleX, scaleY, 1);
    }
}
