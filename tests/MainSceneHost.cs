/*
 * Builds the main menu's objects inside Engine.Build and keeps the ones the tests inspect. It
 * resets the static intro flags first, so each build starts like a fresh launch. Child and Button
 * create and parent the objects, Click sends clicks through the camera object, and SkipIntro gets
 * past the intro's first second before clicking the logo.
 */
using UnityEngine;

/// <summary>The main menu scene's objects, as the scripts look them up by name and tag.</summary>
public class MainSceneHost
{
	public GameObject cameras, buttons, play, credits, achievements, androidButton, panel, creditsPanel, arrow, logo, mop, enemy, tower, bridge, pictureScreen;
	public MainScreenManager manager;

	public MainSceneHost()
	{
		// The intro's flags as a new process has them.
		LogoAnimation.isIntro = true;
		LogoAnimation.skipIntro = false;
		enemyCrushed.canMove = true;
		enemyCrushed.callCamera = false;
		Engine.Build(() =>
		{
			// The collider's centre is local, so with the camera at z -10 the centre sits at world
			// (0, 50, 0).
			cameras = new GameObject("Cameras", typeof(Camera), typeof(Animation), typeof(BoxCollider));
			cameras.transform.position = new Vector3(0, 0, -10);
			cameras.GetComponent<BoxCollider>().center = new Vector3(0, 50, 10);
			Transform anchor = Child("Anchor (LowerRight)", cameras).transform;
			buttons = Child("MainScreen_GUI_Buttons", anchor.gameObject, typeof(Animation));
			// The three buttons sit at x -2, 0 and 2. Credits alone uses a SpriteRenderer, whose
			// sprite the credits test compares; play and achievements use a MeshRenderer.
			play = Button("playBtn", ButtonsSelection.idOption.play, -2, typeof(MeshRenderer));
			credits = Button("creditsBtn", ButtonsSelection.idOption.credits, 0, typeof(SpriteRenderer));
			achievements = Button("achievementsBtn", ButtonsSelection.idOption.achievements, 2, typeof(MeshRenderer));
			arrow = Child("arrow", buttons);
			creditsPanel = Child("Credits", anchor.gameObject);
			panel = Child("AchievementsPanel", cameras, typeof(AchievementsPanelScript));
			// Sixteen achievement slots, each with a frame sprite plus title and description text
			// meshes.
			for (int i = 0; i < 16; i++)
			{
				GameObject slot = Child("Achievement (" + i + ")", panel);
				Child("Frame", slot, typeof(SpriteRenderer));
				Child("Title", slot, typeof(tk2dTextMesh));
				Child("Description", slot, typeof(tk2dTextMesh));
			}
			logo = new GameObject("MopLogo", typeof(Animation));
			Child("darkFog1", new GameObject("DarkFogs"), typeof(SpriteRenderer), typeof(Animation));
			mop = new GameObject("mopSprite", typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(CircleCollider2D));
			enemy = new GameObject("enemySprite", typeof(tk2dSpriteAnimator), typeof(BoxCollider2D), typeof(enemyCrushed));
			new GameObject("inestablePlatform");
			new GameObject("inestablePlatform2");
			new GameObject("FallStructures", typeof(Rigidbody2D));
			bridge = new GameObject("Bridge", typeof(BoxCollider2D)) { tag = "Bridge" };
			tower = new GameObject("Tower", typeof(BoxCollider2D)) { tag = "Tower" };
			// LoadingHost's tree gets a LoadingScript, and its PictureScreen is kept for the check
			// that a play click shows it.
			pictureScreen = LoadingHost.Build().AddComponent<LoadingScript>().transform.Find("PictureScreen").gameObject;
			androidButton = new GameObject("AchievementsAndroid");
			Child("Icon", androidButton, typeof(SpriteRenderer));
			manager = new GameObject("MainScreenManager").AddComponent<MainScreenManager>();
			manager.play = play;
			manager.credits = credits;
			manager.achievementsButton = achievements;
			manager.achievementsAndroidBtn = androidButton;
			// Index 0 is the credits sprite with the panel closed and index 1 with it open, as
			// MainMenuTests checks.
			manager.spButtonsCredits = new[] { new Sprite(), new Sprite() };
			new GameObject("LogoAnimation", typeof(LogoAnimation));
		});
	}

	public static GameObject Child(string name, GameObject parent, params System.Type[] components)
	{
		// The local position is zeroed after parenting, so each child sits on its parent until a
		// caller moves it.
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	GameObject Button(string name, ButtonsSelection.idOption option, float x, System.Type renderer)
	{
		GameObject button = Child(name, buttons, renderer, typeof(BoxCollider), typeof(ButtonsSelection));
		button.GetComponent<ButtonsSelection>().option = option;
		// The world position is set after Child zeroed the local one, so only x differs between
		// buttons.
		button.transform.position = new Vector3(x, 0, 0);
		return button;
	}

	public void Click(GameObject target) { GameTest.Click(cameras, target); }

	/// <summary>Skips the intro after its first second and runs until the buttons have come in.</summary>
	public void SkipIntro()
	{
		// 1.1 s gets past the first second, in which a logo click is ignored, and 2.5 s more
		// covers the buttons' entry.
		Engine.Run(1.1f);
		Click(logo);
		Engine.Run(2.5f);
	}
}
