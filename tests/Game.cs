using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Test helpers: a fresh engine with the Player's levels, and the Player's kinds of input.
public static class Game
{
	public static void Load(int level)
	{
		Engine.Reset();
		Levels.Register();
		Engine.Load(level);
	}

	// A click at a pixel counted from the top-left, as the Player's `click`.
	public static void Click(float x, float y)
	{
		Engine.Mouse(x, Screen.height - y, true);
		Engine.Frame();
		Engine.Mouse(x, Screen.height - y, false);
		Engine.Frame();
	}

	public static void Key(KeyCode key)
	{
		Engine.Key(key, true);
		Engine.Frame();
		Engine.Key(key, false);
		Engine.Frame();
	}

	public static T Find<T>(string name) where T : Component
	{
		return Engine.All().First(g => g.name == name).GetComponent<T>();
	}

	public static bool Said(string what) { return Engine.events.Contains(what); }
}
