// Loads the example level into the engine stand-in, presses the keys given on the
// command line one at a time as a player would, and prints what the player sees.
using System;
using GooglePlayGames;
using UnityEngine;

Level.Register();
// Signed in, as the start screen leaves the player.
PlayGamesPlatform.Activate();
Social.localUser.Authenticate(success => { });
Engine.Load(Level.Name);
Engine.Step();
foreach (string key in args)
{
	Engine.Press(key);
	Level.Settle();
	Console.WriteLine($"{key}: rolls {GameObject.Find("rolls").GetComponent<UILabel>().text}");
}
Engine.Run(1.5f);

LevelScript level = GameObject.Find("level_base").GetComponent<LevelScript>();
Console.WriteLine($"phase {level.currentPhase} of {level.phases}");
GameObject moves = GameObject.Find("moves");
if (moves == null)
{
	Console.WriteLine($"level not complete; stars {PlayerPrefs.GetInt(Level.Name)}");
	return;
}
Console.WriteLine($"level complete: moves {moves.GetComponent<UILabel>().text}, medals {Level.Medals()}, " +
	$"stars {PlayerPrefs.GetInt(Level.Name)}, stage_one unlocked to level {PlayerPrefs.GetInt("stage_one")}");
foreach (var a in PlayGamesPlatform.Instance.Achievements)
	Console.WriteLine($"achievement {a.Key}: progress {a.Value.Progress}, steps {a.Value.CurrentSteps}");
