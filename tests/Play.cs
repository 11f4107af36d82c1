using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scenes and runs the stand-in's frames as the example does, keeping what the game prints.
static class Play {
	static StringWriter output;

	public static string Output => output.ToString();

	public static void Load(int scene) {
		Scenes.Register();
		// Debug.Log writes to the console, so a new writer for each load keeps Output to this
		// test's lines.
		output = new StringWriter();
		Console.SetOut(output);
		Engine.Load(scene);
	}

	public static void Frames(int count, params Vector2[] fingers) {
		for (int i = 0; i < count; i++) Engine.Step(KeyCode.None, fingers);
	}

	// Fingers held for some frames, then lifted.
	public static void Touch(int frames, params Vector2[] fingers) {
		Frames(frames, fingers);
		Engine.Step();
	}

	// Runs frames until the condition holds; returns how many it took.
	public static int Until(Func<bool> condition, int most = 3000) {
		int frames = 0;
		for (; !condition(); frames++) {
			Assert.True(frames < most, "condition not met in " + most + " frames");
			Engine.Step();
		}
		return frames;
	}

	/// <summary>
	/// This is the stub camera's ScreenToWorldPoint reversed, for a camera at the origin: 768
	/// pixels over 10 units is 76.8 per unit, so (1, 0) becomes (588.8, 384).
	/// </summary>
	public static Vector2 ScreenPoint(Vector3 world) => new Vector2(512 + world.x * 76.8f, 384 + world.y * 76.8f);

	public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
