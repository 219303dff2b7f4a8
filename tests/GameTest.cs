using System;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and cleared prefs.</summary>
public abstract class GameTest
{
	protected GameTest() => Engine.Reset();

	protected static LevelScript Script => GameObject.Find("level_base").GetComponent<LevelScript>();

	protected static string Text(string name) => GameObject.Find(name).GetComponent<UILabel>().text;

	protected static Vector3 At(string name) => GameObject.Find(name).transform.position;

	/// <summary>Loads the example level, with what a test adds to its scene, and runs its first frame.</summary>
	protected static void LoadLevel(Action extra = null)
	{
		Level.Register();
		Engine.builders[Level.Name] = () => { Level.Build(); extra?.Invoke(); };
		Engine.Load(Level.Name);
		Engine.Step();
	}

	/// <summary>Presses each key in turn and lets the cubes come to rest.</summary>
	protected static void Keys(params string[] keys)
	{
		foreach (string key in keys)
		{
			Engine.Press(key);
			Level.Settle();
		}
	}

	/// <summary>One finger down at one point and up at another after the given time.</summary>
	protected static void Swipe(Vector2 from, Vector2 to, float seconds = .1f)
	{
		Engine.Touch(TouchPhase.Began, from);
		Engine.Step();
		Engine.Run(seconds - 1 / 60f);
		Engine.Touch(TouchPhase.Ended, to);
		Level.Settle();
	}

	protected static void SignIn()
	{
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(success => { });
	}

	protected static void Scene(string name, Action build)
	{
		Engine.builders[name] = build;
		Engine.Load(name);
		Engine.Step();
	}
}
