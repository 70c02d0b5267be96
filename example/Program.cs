using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The engine's part for the start-up scene: builds the boot object that carries Initialize,
/// ticks frames, sends the app to the background and back, presses Escape and stops when the game quits.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "example-" + Guid.NewGuid().ToString("N"));

		GameObject boot = new GameObject("Initialize");
		boot.AddComponent<Initialize>();

		for (int frame = 0; frame < 600 && !Engine.QuitRequested; frame++)
		{
			if (frame == 10 || frame == 20)
			{
				Engine.SendApplicationPause(frame == 10);
			}
			if (frame == 30)
			{
				Input.SetKeyUp(KeyCode.Escape);
			}
			Engine.Tick(1f / 30f);
		}
		Console.WriteLine(Engine.QuitRequested ? "The game quit." : "The game did not quit.");
		return Engine.QuitRequested ? 0 : 1;
	}
}
