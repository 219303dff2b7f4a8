/*
 * Checks the menus by building each scene by hand inside Scene's builder: the splash, start
 * screen, level select, audio and rate buttons, achievements, analytics, developer tools and
 * tutorials. Saved progress is written to PlayerPrefs before a scene loads. After stepping or
 * running the engine, the tests read back labels, sprite names, prefs, loaded scene names and
 * achievement progress. LevelSelect rebuilds the whole eleven-stage scene on each load, so a
 * reload shows only what the scripts restore from prefs.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Adds T to a new sprite, so a click reaches the button script and its UISprite can be
	/// checked.
	/// </summary>
	static GameObject Button<T>(string name, GameObject parent = null) where T : MonoBehaviour, new()
	{
		GameObject button = Level.Sprite(name, parent).gameObject;
		button.AddComponent<T>();
		return button;
	}

	/// <summary>
	/// A one-finger drag starting at height 300; toY lets a drag run mostly upward instead. Running
	/// .6 s afterward lets the stage container finish moving before the checks.
	/// </summary>
	static void Swipe(float fromX, float toX, float toY = 300)
	{
		Engine.Touch(TouchPhase.Began, new Vector2(fromX, 300));
		Engine.Step();
		Engine.Touch(TouchPhase.Ended, new Vector2(toX, toY));
		Engine.Run(.6f);
	}

	/// <summary>
	/// Stars are objects that are shown or hidden, so the count of active ones is the star score.
	/// </summary>
	static int Stars(string button) => GameObject.Find(button).GetComponent<btn_levelSelect>().score.Count(s => s.activeSelf);

	/// <summary>Eleven stages of ten level buttons, a stage lock on stage 1 that needs 30, and the swipe hint.</summary>
	static void LevelSelect()
	{
		GameObject root = Level.Make("level select");
		mainSwipe swipe = root.AddComponent<mainSwipe>();
		swipe.levelMenuContainer = Level.Make("container", root);
		swipe.fingerTut = Level.Make("finger tut", root);
		swipe.fingerTut.AddComponent<Tut_Touch>().isLevelSelect = true;
		swipe.fingerTut.GetComponent<Tut_Touch>().hasTweens = false;
		swipe.fingerTut.SetActive(false);
		Level.Sprite("Fade", root).alpha = 0;
		totalScore total = Level.Make("total").AddComponent<totalScore>();
		swipe.backgrounds = new GameObject[11];
		swipe.stages = new GameObject[11];
		total.stageScores = new levelGroupScript[11];
		for (int s = 0; s < 11; s++)
		{
			swipe.backgrounds[s] = Level.Sprite("bg" + s, root).gameObject;
			GameObject stage = swipe.stages[s] = Level.Make("stage" + s, swipe.levelMenuContainer);
			levelGroupScript group = total.stageScores[s] = stage.AddComponent<levelGroupScript>();
			// Names and achievement ids follow the stage index, while every stage shares the
			// STAGES group achievement.
			group.stageName = "stage" + s + "_complete";
			group.stageAchievement = "STAGE_" + s;
			group.stageGroupAchievement = "STAGES";
			group.levelScoreLabel = Level.Label("stage score", stage);
			group.scoreCounter = total;
			group.levelScores = new btn_levelSelect[10];
			for (int l = 1; l <= 10; l++)
			{
				// Each button starts locked-looking, with its collider off, a grey name and all
				// three stars hidden, so the checks see what btn_levelSelect turns on from prefs.
				GameObject button = Level.Make("level " + s + "_" + l, stage);
				Level.Box(button).enabled = false;
				Level.Sprite("button_bg", button);
				Level.Label("Level Name", button).color = Color.grey;
				btn_levelSelect b = group.levelScores[l - 1] = button.AddComponent<btn_levelSelect>();
				b.myLevel = "stage" + s + "_" + l;
				b.myLevelNum = l;
				b.myStageName = "stage" + s;
				b.score = Enumerable.Range(0, 3).Select(n => Level.Make("star", button)).ToArray();
				foreach (GameObject star in b.score) star.SetActive(false);
			}
		}
		// Only stage 1 gets a lock; its label shows the total score against the 30 needed.
		stageLock stageLock = Level.Make("lock", swipe.stages[1]).AddComponent<stageLock>();
		stageLock.scoreNeeded = 30;
		stageLock.stageScoreLabel = Level.Label("lock score", stageLock.gameObject);
	}

	[Fact]
	public void TheSplashFadesThenLoadsSceneOneAndTheLogoScales()
	{
		// Index 1 of the build list, menu_start, is where the splash goes when it is done.
		Engine.buildList = new[] { "splash", "menu_start" };
		GUITexture fade = null, image = null;
		void Splash()
		{
			fade = Level.Make("fade").AddComponent<GUITexture>();
			fade.color = Color.black;
			fade.gameObject.AddComponent<screenFade>();
			image = Level.Make("image").AddComponent<GUITexture>();
			image.gameObject.AddComponent<centerImage>();
			Button<welmetroLogo>("logo").AddComponent<logoComplete>();
		}
		Scene("splash", Splash);
		// The fade and image rects are already placed after the load step.
		Assert.Equal(new Rect(-400, -300, 800, 600), fade.pixelInset);
		Assert.Equal(new Rect(-100, 0, 1024, 1024), image.pixelInset);
		// By 3 s the fade has cleared and switched off, and the logo is at full 1024 scale. At 5 s
		// the fade is back on but the splash is still loaded; by 8 s menu_start is.
		Engine.Run(3);
		Assert.False(fade.enabled);
		Assert.Equal(Color.clear, fade.color);
		Assert.Equal(new Vector3(1024, 1024, 1), GameObject.Find("logo").transform.localScale);
		Engine.Run(2);
		Assert.True(fade.enabled);
		Assert.Equal("splash", Application.loadedLevelName);
		Engine.Run(3);
		Assert.Equal("menu_start", Application.loadedLevelName);

		// A second splash skips the wait: the logo's onLogoComplete message loads menu_start on
		// the next step.
		Scene("splash", Splash);
		GameObject.Find("logo").SendMessage("onLogoComplete");
		Engine.Step();
		Assert.Equal("menu_start", Application.loadedLevelName);
	}

	[Fact]
	public void ATapOnTheStartScreenFadesInThenOpensTheLevelSelect()
	{
		UISprite fade = null;
		Scene("menu_start", () =>
		{
			Level.Make("start").AddComponent<startScreen>();
			fade = Level.Sprite("Fade", null);
			fade.alpha = 0;
		});
		// Loading the start screen keeps the screen awake, and escape there quits.
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Engine.Press("escape");
		Engine.Step();
		Assert.True(Engine.quit);
		// A tap starts the fade. At .5 s the alpha is about .5 and the scene has not changed; by
		// 1.1 s the level select is loaded.
		Engine.Click(GameObject.Find("start"));
		Engine.Run(.5f);
		Assert.Equal(.5f, fade.alpha, 1);
		Assert.Equal("menu_start", Application.loadedLevelName);
		Engine.Run(.6f);
		Assert.Equal("menu_level_select", Application.loadedLevelName);
	}

	[Fact]
	public void TheLevelSelectOpensOnTheLastStageAndSwipesBetweenStages()
	{
		// Stage 0 has nine levels opened, each with three stars, and stage 1 is saved as active.
		PlayerPrefs.SetInt("ActiveStage", 1);
		PlayerPrefs.SetInt("stage0", 9);
		for (int l = 1; l <= 9; l++) PlayerPrefs.SetInt("stage0_" + l, 3);
		Scene("menu_level_select", LevelSelect);
		Engine.Run(.3f);
		Transform container = GameObject.Find("container").transform;
		// The container sits 2000 further left for each stage after the first: stage 0 at -2000,
		// stage 1 at -4000, stage 2 at -6000. Only the active stage and its neighbours exist.
		Assert.Equal(-4000, container.localPosition.x);
		Assert.Equal(Enumerable.Range(0, 11).Select(s => s <= 2), Enumerable.Range(0, 11).Select(s => GameObject.Find("stage" + s) != null));
		// Level 9 is open and shows its three stars, while level 10 stays shut. Nine levels of 3
		// stars give 27 of 30 for the stage score, the saved total and the lock label.
		Assert.True(GameObject.Find("level 0_9").GetComponent<Collider>().enabled);
		Assert.Equal(Color.white, GameObject.Find("level 0_9").transform.Find("Level Name").GetComponent<UILabel>().color);
		Assert.Equal(3, Stars("level 0_9"));
		Assert.False(GameObject.Find("level 0_10").GetComponent<Collider>().enabled);
		Assert.Equal(0, Stars("level 0_10"));
		Assert.Equal("27/30", GameObject.Find("stage0").transform.Find("stage score").GetComponent<UILabel>().text);
		Assert.Equal(27, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal("27/30", Text("lock score"));
		Assert.NotNull(GameObject.Find("finger tut"));

		// Dragging left moves on one stage and removes the finger hint, saving that it was seen.
		Swipe(600, 400);
		Assert.Null(GameObject.Find("finger tut"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelSelectTutNew"));
		Assert.Equal(-6000, container.localPosition.x);
		Assert.Equal(2, PlayerPrefs.GetInt("ActiveStage"));
		Assert.Equal(Enumerable.Range(0, 11).Select(s => s >= 1 && s <= 3), Enumerable.Range(0, 11).Select(s => GameObject.Find("stage" + s) != null));
		// A short, mostly upward drag changes nothing. Three rightward drags go to stage 1, then
		// 0, then stay at 0.
		Swipe(400, 420, 500);
		Swipe(400, 600);
		Swipe(400, 600);
		Swipe(400, 600);
		Assert.Equal(-2000, container.localPosition.x);
		Assert.Equal(0, PlayerPrefs.GetInt("ActiveStage"));

		// A tap marks the button with whiteSquare, and after .6 s its myLevel is loaded.
		Engine.Click(GameObject.Find("level 0_9"));
		Assert.Equal("whiteSquare", GameObject.Find("level 0_9").transform.Find("button_bg").GetComponent<UISprite>().spriteName);
		Engine.Run(.6f);
		Assert.Equal("stage0_9", Application.loadedLevelName);
		Scene("menu_level_select", LevelSelect);
		// Escape in the level select goes back to menu_start.
		Engine.Press("escape");
		Engine.Step();
		Assert.Equal("menu_start", Application.loadedLevelName);
	}

	[Fact]
	public void WithEveryStarTheLastStageIsTheBoundLocksHideAndAchievementsComeOnce()
	{
		SignIn();
		// A saved stage of 12 is past the end, so the container stops at stage 10, -22000, and a
		// left drag cannot pass it.
		PlayerPrefs.SetInt("ActiveStage", 12);
		for (int s = 0; s < 11; s++)
		{
			PlayerPrefs.SetInt("stage" + s, 10);
			for (int l = 1; l <= 10; l++) PlayerPrefs.SetInt("stage" + s + "_" + l, 3);
		}
		Scene("menu_level_select", LevelSelect);
		Engine.Run(.3f);
		Assert.Equal(-22000, GameObject.Find("container").transform.localPosition.x);
		Swipe(600, 400);
		Assert.Equal(-22000, GameObject.Find("container").transform.localPosition.x);
		// Eleven stages of ten three-star levels total 330, which clears the 30 the lock needs.
		Assert.Equal(330, PlayerPrefs.GetInt("totalScore"));
		Assert.False(GameObject.Find("container").transform.Find("stage1/lock").gameObject.activeSelf);
		var achievements = PlayGamesPlatform.Instance.Achievements;
		Assert.Equal(100, achievements["STAGE_10"].Progress);
		Assert.Equal(100, achievements["YOUR_ACHIEVEMENT_ID_150"].Progress);
		Assert.Equal(100, achievements["YOUR_ACHIEVEMENT_ID_300"].Progress);
		// STAGES gets one step per complete stage, and loading the scene again does not add them a
		// second time.
		Assert.Equal(11, achievements["STAGES"].CurrentSteps);
		Scene("menu_level_select", LevelSelect);
		Assert.Equal(11, achievements["STAGES"].CurrentSteps);
	}

	[Fact]
	public void TheAudioButtonSavesTheSettingAndTheListenerFollowsIt()
	{
		void Menu() => Button<audio_btn>("audio").AddComponent<Start_Audio_Check>();
		Scene("menu_start", Menu);
		UISprite sprite = GameObject.Find("audio").GetComponent<UISprite>();
		Assert.Equal("btn_audio_on", sprite.spriteName);
		// A click turns sound off, saves audioOff as 1 and mutes the listener. The reloaded scene
		// shows the saved setting, and a second click brings the volume back to 1.
		Engine.Click(sprite.gameObject);
		Engine.Step();
		Assert.Equal("btn_audio_off", sprite.spriteName);
		Assert.Equal(1, PlayerPrefs.GetInt("audioOff"));
		Assert.Equal(0, AudioListener.volume);
		Scene("menu_start", Menu);
		Assert.Equal("btn_audio_off", GameObject.Find("audio").GetComponent<UISprite>().spriteName);
		Engine.Click(GameObject.Find("audio"));
		Engine.Step();
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void TheRatePromptShowsOnTheRateFreqthStartAndItsButtonsEndOrRestartIt()
	{
		void Menu()
		{
			GameObject ui = Level.Make("ui");
			Rate_Script rate = ui.AddComponent<Rate_Script>();
			// With rateFreq 2 and a saved count of 1, the first load makes the count 2 with no
			// popup; the second makes it 3 and shows the popup.
			rate.rateFreq = 2;
			rate.UIRoot = ui;
			GameObject popup = Level.Make("rate popup");
			Button<Rate_btn>("rate", popup).GetComponent<Rate_btn>().ratePopUp = popup;
			Button<Rate_Later_Btn>("later", popup).GetComponent<Rate_Later_Btn>().ratePopUp = popup;
			Button<No_Rate_btn>("no", popup).GetComponent<No_Rate_btn>().ratePopUp = popup;
			// The popup is kept as a prefab, so it is absent from the scene until the script adds
			// it.
			rate.ratePopUp = Engine.Prefab(popup);
		}
		PlayerPrefs.SetInt("PlayCount", 1);
		Scene("menu_start", Menu);
		Assert.Null(GameObject.Find("rate popup"));
		Scene("menu_start", Menu);
		Assert.NotNull(GameObject.Find("rate popup"));
		Assert.Equal(3, PlayerPrefs.GetInt("PlayCount"));
		// Later closes the popup and sets the count back to 0.
		Engine.Click(GameObject.Find("later"));
		Engine.Step();
		Assert.Null(GameObject.Find("rate popup"));
		Assert.Equal(0, PlayerPrefs.GetInt("PlayCount"));

		// A saved count of 12 is reset to 0 on load.
		PlayerPrefs.SetInt("PlayCount", 12);
		Scene("menu_start", Menu);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayCount"));

		// Rate and no each end the prompt: after either one, a reload shows no popup and the count
		// stays at 3.
		foreach (string button in new[] { "rate", "no" })
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("PlayCount", 2);
			Scene("menu_start", Menu);
			Engine.Click(GameObject.Find(button));
			Scene("menu_start", Menu);
			Assert.Null(GameObject.Find("rate popup"));
			Assert.Equal(3, PlayerPrefs.GetInt("PlayCount"));
		}
		// The rate button has also opened a store page address.
		Assert.StartsWith("market://details?id=", Engine.openedURL);
	}

	[Fact]
	public void TheAchievementsButtonWorksOnlyWhenSignedIn()
	{
		// Without sign-in the button greys out, and nothing is shown or unlocked.
		Scene("menu_start", () => Button<Show_Achievements_btn>("achievements"));
		Engine.Click(GameObject.Find("achievements"));
		Assert.Equal(Color.grey, GameObject.Find("achievements").GetComponent<UISprite>().color);
		Assert.Equal(0, PlayGamesPlatform.Instance.AchievementsUIShown);
		Assert.Empty(PlayGamesPlatform.Instance.Achievements);

		// No SignIn call is made here, yet the click works once startScreen is in the scene, so
		// the start screen is what signs in.
		Scene("menu_start", () =>
		{
			Level.Make("start").AddComponent<startScreen>();
			Button<Show_Achievements_btn>("achievements");
		});
		Engine.Click(GameObject.Find("achievements"));
		Assert.Equal(Color.white, GameObject.Find("achievements").GetComponent<UISprite>().color);
		Assert.Equal(1, PlayGamesPlatform.Instance.AchievementsUIShown);
		Assert.Equal(1, PlayGamesPlatform.Instance.Achievements["ACHIEVEMENT_ID_CHECK_ACHIEVEMENTS"].CurrentSteps);
	}

	[Fact]
	public void AnalyticsStartWithTheProjectId()
	{
		Scene("menu_start", () => Level.Make("analytics").AddComponent<UnityAnalyticsIntegration>());
		Assert.Equal("YOUR_UNITY_ANALYTICS_PROJECT_ID", UnityAnalytics.projectId);
	}

	[Fact]
	public void DeveloperToolsResetAndUnlockTheSavedValues()
	{
		PlayerPrefs.SetInt("stage0", 4);
		Scene("menu_start", () => Level.Make("dev").AddComponent<mainmenuScript>());
		// The developer menu is drawn in OnGUI: a click at (20,20) leaves stage0 alone, while one
		// at (20,50) clears it.
		Engine.ClickGUI(new Vector2(20, 20));
		Engine.Step();
		Assert.Equal(4, PlayerPrefs.GetInt("stage0"));
		Engine.ClickGUI(new Vector2(20, 50));
		Engine.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("stage0"));

		// unlock_all_levels writes its values as soon as it loads; deletePlayerprefs then clears
		// them.
		Scene("menu_start", () => Level.Make("unlock").AddComponent<unlock_all_levels>());
		Assert.Equal(11, PlayerPrefs.GetInt("walnut"));
		Assert.Equal(300, PlayerPrefs.GetInt("totalScore"));
		Scene("menu_start", () => Level.Make("reset").AddComponent<deletePlayerprefs>());
		Assert.Equal(0, PlayerPrefs.GetInt("totalScore"));
	}

	[Fact]
	public void TutorialsTweenAfterASecondAndEffectsPlay()
	{
		Scene("stage_one_1", () =>
		{
			// The tutorial sprite starts hidden with both tweens off. Neither tween has started at
			// .9 s; by 2.1 s they have taken the sprite to alpha 1 and (0,100,0).
			UISprite tut = Level.Sprite("tut", null);
			tut.alpha = 0;
			tut.gameObject.AddComponent<Tut_Touch>();
			TweenAlpha fade = tut.gameObject.AddComponent<TweenAlpha>();
			fade.enabled = false;
			fade.from = 0;
			TweenPosition slide = tut.gameObject.AddComponent<TweenPosition>();
			slide.enabled = false;
			slide.to = new Vector3(0, 100, 0);
			GameObject fireworks = Level.Make("fireworks");
			fireworks.AddComponent<AudioSource>().clip = new AudioClip();
			fireworks.AddComponent<level_complete_audio>();
			// rotationTest turns the cube so its up points along z. animtest_script moves the
			// slide object to x 1.4 by 2.1 s and to 2 a second later.
			Level.Make("turn").AddComponent<rotationTest>().myCube = Level.Make("cube");
			Level.Make("slide").AddComponent<animtest_script>();
		});
		UISprite sprite = GameObject.Find("tut").GetComponent<UISprite>();
		Engine.Run(.9f);
		Assert.Equal(0, sprite.alpha);
		Engine.Run(1.2f);
		Assert.Equal(1, sprite.alpha);
		Assert.Equal(new Vector3(0, 100, 0), sprite.transform.localPosition);
		Assert.Equal(1.4f, At("slide").x, 2);
		Vector3 up = GameObject.Find("cube").transform.rotation * Vector3.up;
		Assert.Equal(1, up.z, 3);
		Assert.Equal(3 + 1 / 60f, GameObject.Find("fireworks").GetComponent<AudioSource>().played.Single().time, 3);
		// Any touch removes the tutorial; as this one is not the level select hint, it leaves
		// levelSelectTutNew at 0.
		Engine.Touch(TouchPhase.Began, new Vector2(10, 10));
		Engine.Step();
		Assert.Null(GameObject.Find("tut"));
		Assert.Equal(0, PlayerPrefs.GetInt("levelSelectTutNew"));
		Engine.Run(1);
		Assert.Equal(2, At("slide").x, 3);
	}
}
