// The example's level scene, built in code: the objects that a level scene holds, with the game's
// own classes set as the scene would set them. The tests build on it too.
using System.Linq;
using UnityEngine;

public static class Level
{
	public const string Name = "stage_one_3";
	/// <summary>Scene names in build order.</summary>
	public static readonly string[] BuildList = { "menu_start", "menu_level_select", Name, "stage_one_4" };

	public static void Register()
	{
		Engine.buildList = BuildList;
		Engine.builders[Name] = Build;
	}

	/// <summary>
	/// A 5 by 5 board walled on layer 10, a cube at (0, 0, 0) with its trigger face up, and two
	/// phases of one tile each: (2, 0, 0), then (2, 0, 4). "right right up up up up" solves it.
	/// </summary>
	public static void Build()
	{
		GameObject level = Make("level_base");
		level.AddComponent<stopInput>();
		level.AddComponent<AudioSource>();
		LevelScript script = level.AddComponent<LevelScript>();
		GameObject ui = Make("UI Root");
		Label("rolls", ui).text = "0";
		Label("max", ui);
		Label("best", ui);

		GameObject popup = Make("LevelComplete_popup");
		scoreScript score = popup.AddComponent<scoreScript>();
		score.medal1_go = Sprite("medal1", popup).gameObject;
		score.medal2_go = Sprite("medal2", popup).gameObject;
		score.medal3_go = Sprite("medal3", popup).gameObject;
		score.movesText = Label("moves", popup).gameObject;
		Sprite("next", popup).gameObject.AddComponent<nextLevel_btn>();
		Sprite("replay", popup).gameObject.AddComponent<replayLevel_btn>();
		Sprite("level select", popup).gameObject.AddComponent<levelSelect_btn>();

		GameObject controls = Make("controls");
		TouchControls touch = controls.AddComponent<TouchControls>();
		touch.mainCam = Make("Main Camera", null, 2, 10, 2);
		touch.mainCam.transform.localRotation = Quaternion.Euler(90, 0, 0);
		touch.mainCam.AddComponent<Camera>();

		GameObject pause = Sprite("pause", ui).gameObject;
		pause_btn pauseButton = pause.AddComponent<pause_btn>();
		pauseButton.pausePopUp = Engine.Prefab(Make("pause_popup"));
		pauseButton.UIRoot = ui;
		pauseButton.mainScript = level;
		pauseButton.controlsScript = controls;
		GameObject restart = Sprite("restart", ui).gameObject;
		restart.AddComponent<replayLevel_btn>();

		script.bestMoves = 6;
		script.maxMoves = 12;
		script.currentPhase = 1;
		script.phases = 2;
		script.phaseTriggers = new[] { 1, 1 };
		script.phaseColor = new[] { new Color(1, 0, 0), new Color(0, 0, 1) };
		script.phaseMaterials = new[] { new Material { name = "red" }, new Material { name = "blue" } };
		script.mainScript = controls;
		script.myLevelNum = 3;
		script.myStageName = "stage_one";
		script.levelName = Label("level name", ui).gameObject;
		script.UIRoot = ui;
		script.LevelComplete_popup = Engine.Prefab(popup);
		script.pauseButton = pause;
		script.restartButton = restart;
		script.levelSuccess = new AudioClip { name = "success" };
		script.phase1 = new AudioClip { name = "phase1" };
		script.phase3 = new AudioClip { name = "phase3" };

		for (int i = 0; i < 5; i++)
		{
			Block("wall", "StaticCubes", -1, i);
			Block("wall", "StaticCubes", 5, i);
			Block("wall", "StaticCubes", i, -1);
			Block("wall", "StaticCubes", i, 5);
		}
		GameObject marker = Engine.Prefab(Make("marker"));
		Tile(1, 2, 0).trigger = marker;
		Tile(2, 2, 4).trigger = marker;
		Cube("cube_play", "ActiveCubes", 0, 0);
	}

	public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	public static UILabel Label(string name, GameObject parent) => Make(name, parent).AddComponent<UILabel>();

	public static UISprite Sprite(string name, GameObject parent) => Make(name, parent).AddComponent<UISprite>();

	public static BoxCollider Box(GameObject g, float height = 1, bool trigger = false)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(1, height, 1);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>A one-unit block standing on the cell (x, z), on layer 10.</summary>
	public static GameObject Block(string name, string tag, float x, float z)
	{
		GameObject g = Make(name, null, x, .5f, z);
		g.tag = tag;
		g.layer = 10;
		Box(g);
		return g;
	}

	/// <summary>A floor tile of a phase, a thin trigger on the cell (x, z).</summary>
	public static TriggerScript Tile(int phase, float x, float z)
	{
		GameObject g = Make("tile", null, x, 0, z);
		Box(g, .1f, true);
		TriggerScript tile = g.AddComponent<TriggerScript>();
		tile.triggerPhase = phase;
		return tile;
	}

	/// <summary>A play cube with its trigger face on top.</summary>
	public static CubeScript Cube(string name, string tag, float x, float z)
	{
		GameObject cube = Block(name, tag, x, z);
		GameObject face = Make("triggerSide", Make("cubeRotation", cube), 0, .5f, 0);
		face.AddComponent<BoxCollider>().size = new Vector3(.9f, .1f, .9f);
		face.GetComponent<BoxCollider>().isTrigger = true;
		face.AddComponent<Renderer>();
		Make("colorStrip", face).AddComponent<Renderer>();
		Make("Point light", face).AddComponent<Light>();
		return cube.AddComponent<CubeScript>();
	}

	/// <summary>The screen point above the cell (x, z), seen through the level's camera.</summary>
	public static Vector2 ScreenPoint(float x, float z) =>
		new Vector2(Screen.width / 2f + (x - 2) * 60, Screen.height / 2f + (z - 2) * 60);

	/// <summary>How many medals the level-complete popup shows.</summary>
	public static int Medals() => new[] { "medal1", "medal2", "medal3" }.Count(m => GameObject.Find(m) != null);

	/// <summary>Steps frames until no cube rolls and no slide or switch runs.</summary>
	public static void Settle()
	{
		stopInput input = GameObject.Find("level_base").GetComponent<stopInput>();
		for (int i = 0; i < 600; i++)
		{
			Engine.Step();
			if (input.rollingCubes == 0 && input.activeEvents == 0) return;
		}
	}
}
