// The example program does the engine's part: it builds the scene that the scripts expect, runs
// frames, feeds input and the trigger events, and prints what each script did.
using System;
using System.Linq;
using UnityEngine;

Scene.Build();
// The first step runs Start on every behaviour, so the line below prints the values that the
// scripts set up there.
Scene.Run(1);
var ball = Scene.Get<player>("Sphere (Player)");
Console.WriteLine($"start: checkpoint alphas {Scene.Alphas()}, startPos {player.startPos}");

// The Vertical axis stays at 1 for 25 frames of 0.02 s, which is half a second.
Input.axes["Vertical"] = 1;
Scene.Run(25);
Input.axes["Vertical"] = 0;
Console.WriteLine($"steered: ball at {ball.transform.position}, velocity {ball.rigidbody.velocity}");

for (int i = 0; i < 8; i++) {
	// i % 4 enters checkpoints 0 to 3 twice, in order, and the frame run after each one lets the
	// scripts react before the figures print.
	Scene.Get<checkpoints>("Checkpoint " + i % 4).OnTriggerEnter(Scene.Get<Collider>("Sphere (Player)"));
	Scene.Run(1);
	Console.WriteLine($"checkpoint {i % 4}: currentCheckpoint {player.currentCheckpoint}, currentLap {player.currentLap}, count {checkpoints.count}, Lapcount {checkpoints.Lapcount}, alphas {Scene.Alphas()}");
}

Scene.Get<restartArea>("Restart Area").OnTriggerEnter(Scene.Get<Collider>("Sphere (Player)"));
Console.WriteLine($"restart: ball at {ball.transform.position}, velocity {ball.rigidbody.velocity}");

var orbit = Scene.Get<SmoothFollowOld>("Orbit Camera");
// The press happens in one frame and the move in the next, so the first is a button-down frame and
// the second a drag, since the stub compares the buttons with the last frame's.
Input.mouse = new Vector3(400, 400, 0);
Input.buttons[0] = true;
Scene.Run(1);
Input.mouse = new Vector3(407, 420, 0);
Scene.Run(1);
Console.WriteLine($"mouse drag 7 px: angle_offsetX {orbit.angle_offsetX}, damping {orbit.rotationDamping}");
Input.buttons[0] = false;
Scene.Run(1);
Console.WriteLine($"released: damping {orbit.rotationDamping}");

Scene.Run(10);
foreach (var name in new[] { "Follow Camera", "Orbit Camera", "Camera" }) {
	var t = GameObject.Find(name).transform;
	Console.WriteLine($"{name}: at {t.position}, angles {t.eulerAngles}");
}
// By now 47 frames, about 0.94 s, have run, and 50 more bring the clock to about 1.94 s.
Console.WriteLine($"ads: network loaded {AdNetwork.loaded}, game id {UnityEngine.Advertisements.Advertisement.gameId}; level before 1.5 s: {Application.loadedLevelName ?? "none"}");
Scene.Run(50);
Console.WriteLine($"level after 1.5 s: {Application.loadedLevelName}");

public static class Scene {
	public static void Build() {
		// Clearing the engine and the race counters lets each build, in the example or in any
		// test, start from nothing.
		Engine.Reset();
		checkpoints.reset();
		Screen.width = 800;
		Screen.height = 480;
		var ball = Add<player>("Sphere (Player)");
		ball.gameObject.tag = "Player";
		ball.gameObject.AddComponent<Rigidbody>();
		ball.gameObject.AddComponent<Collider>();
		// Index i of checkPointArray holds Checkpoint i, and each checkpoint's Renderer carries
		// the alpha that Alphas reads.
		ball.checkPointArray = new Transform[4];
		for (int i = 0; i < 4; i++) {
			var checkpoint = Add<checkpoints>("Checkpoint " + i);
			checkpoint.gameObject.AddComponent<Renderer>();
			ball.checkPointArray[i] = checkpoint.transform;
		}
		Add<restartArea>("Restart Area");
		new GameObject("Pivot").tag = "Pivot";
		Add<SmoothFollow>("Follow Camera").target = ball.transform;
		Add<SmoothFollowOld>("Orbit Camera");
		var fixedCamera = Add<camera>("Camera");
		fixedCamera.followObj = ball.transform;
		fixedCamera.transform.position = new Vector3(0, 10, -20);
		Add<LoadingScene>("Loading");
	}

	public static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();
	/// <summary>
	/// GetComponent returns the first component of type T or of a subclass, and a name with no
	/// object gives a NullReferenceException because Find returns null.
	/// </summary>
	public static T Get<T>(string name) where T : Component => (T)GameObject.Find(name).transform.GetComponent(typeof(T));
	public static string Alphas() => string.Join(" ", Get<player>("Sphere (Player)").checkPointArray.Select(t => t.renderer.material.color.a));

	public static void Run(int frames, float deltaTime = 0.02f) {
		for (int i = 0; i < frames; i++)
			Engine.Step(deltaTime);
	}
}
