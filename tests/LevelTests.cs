/*
 * Drives the example level through GameTest's helpers. Each test builds the level plus its own
 * extra blocks, then feeds keys, swipes, taps or button clicks and lets the cubes settle. It then
 * checks positions, labels, saved prefs, played clips and achievement progress. Positions are grid
 * cells with a cube's centre at height .5, and Cell turns a cell into the screen point that touch
 * input needs.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Six rolls that finish the example level; the completion test shows six is also the level's
	/// best, so this run earns full stars.
	/// </summary>
	static readonly string[] Solution = { "right", "right", "up", "up", "up", "up" };

	static Vector2 Cell(float x, float z) => Level.ScreenPoint(x, z);

	/// <summary>
	/// Makes a slider block at a cell; its AudioSource is where the slide sound is recorded, which
	/// the slider test counts.
	/// </summary>
	static SliderScript Slider(float x, float z)
	{
		GameObject slider = Level.Block("cube_slider", "Slider", x, z);
		slider.AddComponent<AudioSource>();
		return slider.AddComponent<SliderScript>();
	}

	[Fact]
	public void KeysAndSwipesRollTheirGroupOneCellAndCountTheMoves()
	{
		// A gold cube in its own group sits four cells right of the play cube. Each swipe spans
		// two cells yet rolls only the cube it starts on, by one cell. The key afterward moves the
		// play cube while the gold cube stays put, and all three moves are counted.
		LoadLevel(() => Level.Cube("cube_play_gold", "ActiveGoldCubes", 4, 0));
		// Both swipes start on a cube's trigger face, which faces up.
		Swipe(Cell(0, 0), Cell(2, 0));
		Assert.Equal(new Vector3(1, .5f, 0), At("cube_play"));
		Assert.Equal(new Vector3(4, .5f, 0), At("cube_play_gold"));
		Swipe(Cell(4, 0), Cell(4, 2));
		Assert.Equal(new Vector3(4, .5f, 1), At("cube_play_gold"));
		Keys("up");
		Assert.Equal(new Vector3(1, .5f, 1), At("cube_play"));
		Assert.Equal(new Vector3(4, .5f, 1), At("cube_play_gold"));
		Assert.Equal("3", Text("rolls"));
	}

	[Fact]
	public void RollsAreRefusedByWallsBadSwipesAndWhileASliderRuns()
	{
		LoadLevel(() => Slider(0, 2));
		// Every attempt here must leave the play cube at the origin with zero rolls: a roll left,
		// a one-cell swipe, a two-cell swipe held .6 s instead of .1, a swipe from an empty cell,
		// and a two-finger swipe.
		Keys("left");
		Swipe(Cell(0, 0), Cell(1, 0));
		Swipe(Cell(0, 0), Cell(2, 0), .6f);
		Swipe(Cell(3, 3), Cell(3, 1));
		Engine.Touch(TouchPhase.Began, Cell(0, 0), Cell(3, 3));
		Engine.Step();
		Engine.Touch(TouchPhase.Ended, Cell(2, 0), Cell(4, 3));
		Level.Settle();
		Assert.Equal(new Vector3(0, .5f, 0), At("cube_play"));
		Assert.Equal("0", Text("rolls"));

		// Only one Step runs after the finger lifts, so the slider is still moving when the key is
		// pressed. The key is refused, and the slider, with nothing in its row, ends at x 4.
		Engine.Touch(TouchPhase.Began, Cell(0, 2));
		Engine.Step();
		Engine.Touch(TouchPhase.Ended, Cell(2, 2));
		Engine.Step();
		Keys("right");
		Assert.Equal(new Vector3(0, .5f, 0), At("cube_play"));
		Assert.Equal(new Vector3(4, .5f, 2), At("cube_slider"));
	}

	[Fact]
	public void CoveringEveryPhaseCompletesTheLevel()
	{
		Scene("menu_start", () => Level.Make("start").AddComponent<startScreen>());
		LoadLevel();
		Assert.Equal("Stage one 3", Text("level name"));
		Assert.Equal("6", Text("best"));
		// Two rolls right complete phase one, which moves the marker and turns the trigger face
		// and the light to phase two's blue.
		Keys("right", "right");
		Engine.Step();
		Assert.Equal(2, Script.currentPhase);
		Assert.Equal(new Vector3(2, -.16f, 0), At("marker"));
		Assert.Equal("blue", GameObject.Find("triggerSide").GetComponent<Renderer>().material.name);
		Assert.Equal(new Color(0, 0, 1), GameObject.Find("Point light").GetComponent<Light>().color);

		// Four ups finish the level in six moves against a best of 6, giving three stars.
		// stage_one becomes 4, one past level 3, and the in-level controls are removed.
		Keys("up", "up", "up", "up");
		Engine.Run(1.1f);
		Assert.Equal("6/6", Text("moves"));
		Assert.Equal(3, Level.Medals());
		Assert.Equal(3, PlayerPrefs.GetInt(Level.Name));
		Assert.Equal(4, PlayerPrefs.GetInt("stage_one"));
		Assert.Null(GameObject.Find("controls"));
		Assert.Null(GameObject.Find("pause"));
		Assert.Null(GameObject.Find("restart"));
		Assert.Equal(new[] { "phase1", "phase3", "success" }, Script.GetComponent<AudioSource>().played.Select(p => p.clip.name));
		Assert.Equal(100, PlayGamesPlatform.Instance.Achievements["ACHIEVEMENT_ID_LEVEL_COMPLETE"].Progress);
	}

	[Theory]
	[InlineData(4, 0, 2, 2)]
	[InlineData(3, 0, 1, 1)]
	[InlineData(3, 3, 3, 1)]
	public void StarsFollowMovesAgainstBestAndAreNeverLowered(int bestMoves, int saved, int stars, int medals)
	{
		// Solution always takes six moves, so a best of 4 earns two stars and a best of 3 only
		// one. With three stars already saved, the one-star run shows one medal, but the saved 3
		// stays and stage_one's 7 is not cut back.
		PlayerPrefs.SetInt(Level.Name, saved);
		PlayerPrefs.SetInt("stage_one", 7);
		LoadLevel();
		Script.bestMoves = bestMoves;
		Keys(Solution);
		Engine.Run(1.1f);
		Assert.Equal(stars, PlayerPrefs.GetInt(Level.Name));
		Assert.Equal(medals, Level.Medals());
		Assert.Equal(7, PlayerPrefs.GetInt("stage_one"));
	}

	[Fact]
	public void AnEmptyStageNameLeavesTheLevelNumber()
	{
		// The label joins stage name, a space and the level number, so an empty name leaves " 3".
		LoadLevel(() => Script.myStageName = "");
		Assert.Equal(" 3", Text("level name"));
	}

	[Fact]
	public void ATileCountsAgainWhenTheTriggerFaceLeavesIt()
	{
		LoadLevel();
		// With the first tile's count raised to 2, the trigger face landing on it only brings it
		// to 1, so phase one never ends. Rolling off puts the count back to 2.
		Script.phaseTriggers[0] = 2;
		Keys("right", "right");
		Assert.Equal(1, Script.phaseTriggers[0]);
		Keys("right");
		Assert.Equal(2, Script.phaseTriggers[0]);
		Assert.Equal(1, Script.currentPhase);
	}

	[Fact]
	public void ASwipeSlidesASliderToOneCellShortOfTheNextCube()
	{
		LoadLevel(() =>
		{
			Slider(0, 2);
			// The wall stands at x 3, so the slider from x 0 stops at x 2. The second swipe,
			// toward the wall, moves nothing and plays no second sound.
			Level.Block("wall", "StaticCubes", 3, 2);
		});
		Swipe(Cell(0, 2), Cell(2, 2));
		Assert.Equal(new Vector3(2, .5f, 2), At("cube_slider"));
		Swipe(Cell(2, 2), Cell(4, 2));
		Assert.Equal(new Vector3(2, .5f, 2), At("cube_slider"));
		Assert.Single(GameObject.Find("cube_slider").GetComponent<AudioSource>().played);
	}

	[Fact]
	public void TappingASwitchThatIsUpSwapsThePairUnlessItsPartnerIsStoodOn()
	{
		SignIn();
		LoadLevel(() =>
		{
			// The up switch is at x 3 and its partner at x 1, sunk to height -.5. Rolling right
			// puts the play cube on the partner, so the first tap is blocked and earns the
			// achievement. After rolling back, a touch swaps the pair, and a later tap on x 3, now
			// the down switch, changes nothing.
			GameObject up = Level.Block("Switcher", "Untagged", 3, 0), down = Level.Block("Switcher", "Untagged", 1, 0);
			down.transform.localPosition = new Vector3(1, -.5f, 0);
			foreach ((GameObject me, GameObject other, string state) in new[] { (up, down, "Up"), (down, up, "Down") })
			{
				me.AddComponent<AudioSource>();
				SwitcherScript s = me.AddComponent<SwitcherScript>();
				s.state = state;
				s.otherSwitcher = other;
			}
		});
		SwitcherScript[] switches = GameObject.FindGameObjectsWithTag("Untagged").Select(g => g.GetComponent<SwitcherScript>()).Where(s => s != null).ToArray();
		Keys("right");
		Engine.MouseDown(Cell(3, 0));
		Level.Settle();
		Assert.Equal(new[] { "Up", "Down" }, switches.Select(s => s.state));
		Assert.Equal(100, PlayGamesPlatform.Instance.Achievements["ACHIEVEMENT_ID_SWITCH_BLOCKED"].Progress);

		Keys("left");
		Engine.Touch(TouchPhase.Began, Cell(3, 0));
		Level.Settle();
		Assert.Equal(new[] { "Down", "Up" }, switches.Select(s => s.state));
		Assert.Equal(-.5f, switches[0].transform.position.y, 3);
		Assert.Equal(.5f, switches[1].transform.position.y, 3);
		Engine.MouseDown(Cell(3, 0));
		Level.Settle();
		Assert.Equal(new[] { "Down", "Up" }, switches.Select(s => s.state));
	}

	[Fact]
	public void ACubeRolledOntoAPadComesOutOnItsSisterUnlessThatIsOccupied()
	{
		// Runs twice, with pads at cells (0,1) and (4,3). Rolling up lands on the first pad and
		// comes out on its sister; with a wall on (4,3) the cube stays on the first pad.
		foreach (bool occupied in new[] { false, true })
		{
			LoadLevel(() =>
			{
				GameObject a = Level.Make("pad", null, 0, 0, 1), b = Level.Make("pad", null, 4, 0, 3);
				Level.Box(a, .1f, true);
				Level.Box(b, .1f, true);
				a.AddComponent<teleportScript>().sisterPort = b;
				b.AddComponent<teleportScript>().sisterPort = a;
				if (occupied) Level.Block("wall", "StaticCubes", 4, 3);
			});
			Keys("up");
			Assert.Equal(occupied ? new Vector3(0, .5f, 1) : new Vector3(4, .5f, 3), At("cube_play"));
		}
	}

	[Fact]
	public void ASliderThatRunsIntoAShatterBlockRaisesIt()
	{
		LoadLevel(() =>
		{
			Slider(0, 2);
			// The shatter block sits in the slider's row at x 2; a second after the slider reaches
			// it, the block is at height 10.
			GameObject block = Level.Make("shatter", null, 2, .5f, 2);
			Level.Box(block, 1, true);
			block.AddComponent<shatterScript>();
		});
		Swipe(Cell(0, 2), Cell(2, 2));
		Engine.Run(1);
		Assert.Equal(new Vector3(2, 10, 2), At("shatter"));
	}

	[Fact]
	public void LevelButtonsPauseReplayAndLeaveTheLevel()
	{
		SignIn();
		LoadLevel();
		GameObject pause = GameObject.Find("pause");
		// While paused the key is refused and the popup is open; a second click closes it and
		// rolls work again.
		Engine.Click(pause);
		Keys("right");
		Assert.NotNull(GameObject.Find("pause_popup"));
		Assert.Equal(new Vector3(0, .5f, 0), At("cube_play"));
		Engine.Click(pause);
		Keys("right");
		Assert.Null(GameObject.Find("pause_popup"));
		Assert.Equal(new Vector3(1, .5f, 0), At("cube_play"));

		// Restart shows the pressed sprite at once and reloads over the next two steps. The cube
		// is back at the start, the retry achievement gains one step and isRetry is 0 again.
		Engine.Click(GameObject.Find("restart"));
		Assert.Equal("btn_replay_level_pressed", GameObject.Find("restart").GetComponent<UISprite>().spriteName);
		Engine.Step();
		Engine.Step();
		Assert.Equal(new Vector3(0, .5f, 0), At("cube_play"));
		Assert.Equal(1, PlayGamesPlatform.Instance.Achievements["ACHIEVEMENT_ID_RETRY"].CurrentSteps);
		Assert.Equal(0, PlayerPrefs.GetInt("isRetry"));

		foreach ((string button, string scene) in new[] { ("next", "stage_one_4"), ("level select", "menu_level_select") })
		{
			LoadLevel();
			// The complete popup is added by hand so its next and level select buttons can be
			// clicked; next from level 3 loads stage_one_4.
			NGUITools.AddChild(Script.UIRoot, Script.LevelComplete_popup);
			Engine.Click(GameObject.Find(button));
			Engine.Step();
			Assert.Equal(scene, Application.loadedLevelName);
		}
		LoadLevel();
		// Escape in a level opens the level select, whose back button then returns to menu_start.
		Engine.Press("escape");
		Engine.Step();
		Assert.Equal("menu_level_select", Application.loadedLevelName);
		Scene("menu_level_select", () => Level.Make("back").AddComponent<back_btn>());
		Engine.Click(GameObject.Find("back"));
		Engine.Step();
		Assert.Equal("menu_start", Application.loadedLevelName);
	}
}
