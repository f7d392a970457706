using UnityEngine;

/// <summary>The object tagged "Loading" with its picture screen and its tip screen, and the ten
/// tips tagged "InfoScreen", as LoadingScript and InfoSceneScript look them up.</summary>
public static class LoadingHost
{
	public static GameObject Build(Transform parent = null)
	{
		GameObject loading = new GameObject("Loading") { tag = "Loading" };
		loading.transform.parent = parent;
		GameObject picture = MainSceneHost.Child("PictureScreen", loading);
		MainSceneHost.Child("Load", picture, typeof(tk2dSpriteAnimator));
		picture.SetActive(false);
		GameObject info = MainSceneHost.Child("InfoScreen", loading);
		GameObject anchor = MainSceneHost.Child("Anchor", info);
		MainSceneHost.Child("ContinueButton", anchor, typeof(MeshRenderer), typeof(tk2dSprite), typeof(BoxCollider2D), typeof(ContinueButtonSprite));
		MainSceneHost.Child("ContinueSprite", anchor, typeof(tk2dSprite));
		MainSceneHost.Child("Load", anchor, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		for (int i = 0; i < 10; i++)
		{
			GameObject tip = MainSceneHost.Child("Tip" + i, info);
			tip.tag = "InfoScreen";
			tk2dTextMesh text = MainSceneHost.Child("Text", tip, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
			text.tag = "LocalizableText";
			text.text = "StartPlayKey";
		}
		info.SetActive(false);
		return loading;
	}
}
