/*
 * Tests the race scripts on the ball, the four checkpoints and the restart area through the stub
 * engine, and rebuilds the scene for every test. Enter calls a checkpoint's trigger with the
 * ball's collider and then runs a frame. Figures reads the four static race counters as one tuple.
 */
using UnityEngine;
using Xunit;

// The scripts share static state, as they do in the engine: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RaceTests {
	public RaceTests() => Scene.Build();

	static Collider Ball => Scene.Get<Collider>("Sphere (Player)");
	static (int, int, int, int) Figures() => (player.currentCheckpoint, player.currentLap, checkpoints.count, checkpoints.Lapcount);

	static void Enter(int checkpoint) {
		Scene.Get<checkpoints>("Checkpoint " + checkpoint).OnTriggerEnter(Ball);
		Scene.Run(1);
	}

	[Fact]
	public void StartFadesTheCheckpointsHighlightsTheFirstAndKeepsStartPos() {
		Ball.transform.position = new Vector3(1, 2, 3);
		Scene.Run(1);
		Assert.Equal("0.8 0.2 0.2 0.2", Scene.Alphas());
		Assert.Equal(new Vector3(1, 2, 3), player.startPos);
	}

	[Fact]
	public void AxesPushTheBallByMoveMultiplierAndNoInputKeepsItStill() {
		Scene.Run(3);
		Assert.Equal(Vector3.zero, Ball.transform.position);
		Input.axes["Horizontal"] = -1;
		Input.axes["Vertical"] = 1;
		Scene.Run(1, 0.5f);
		// The stub's physics moves the ball by velocity × 0.5 within the same step, which turns
		// the velocity (-4, 0, 4) into the position (-2, 0, 2).
		Assert.Equal(new Vector3(-4, 0, 4), Ball.rigidbody.velocity);
		Assert.Equal(new Vector3(-2, 0, 2), Ball.transform.position);
	}

	[Fact]
	public void DueCheckpointsCountLapsAndWrapIntoTheNext() {
		Scene.Run(1);
		for (int i = 0; i < 3; i++)
			Enter(i);
		Assert.Equal((3, 1, 3, 0), Figures());
		Enter(3);
		// Entering the last checkpoint wraps currentCheckpoint to 0 and raises Lapcount, and
		// entering 0 again raises currentLap to 2.
		Assert.Equal((0, 1, 4, 1), Figures());
		Enter(0);
		Assert.Equal((1, 2, 5, 1), Figures());
		Assert.Equal("0.2 0.2 0.2 0.2", Scene.Alphas());
	}

	[Fact]
	public void AnotherCheckpointOrObjectChangesNothing() {
		Scene.Run(1);
		Enter(1);
		// Entering Checkpoint 1 while 0 is due, and an untagged collider, both leave every figure
		// at 0.
		Scene.Get<checkpoints>("Checkpoint 0").OnTriggerEnter(Scene.Add<Collider>("Rock"));
		Assert.Equal((0, 0, 0, 0), Figures());
		Assert.Equal("0.8 0.2 0.2 0.2", Scene.Alphas());
	}

	[Fact]
	public void ResetZeroesTheRace() {
		player.currentCheckpoint = player.currentLap = checkpoints.count = checkpoints.Lapcount = 3;
		checkpoints.reset();
		Assert.Equal((0, 0, 0, 0), Figures());
	}

	[Fact]
	public void RestartAreaStopsThePlayerAtStartPosAndIgnoresOthers() {
		Scene.Run(1);
		var rock = Scene.Add<Collider>("Rock");
		rock.transform.position = new Vector3(5, 0, 0);
		Ball.transform.position = new Vector3(7, 0, 7);
		Ball.rigidbody.velocity = new Vector3(0, 0, 3);
		var area = Scene.Get<restartArea>("Restart Area");
		// The rock stays where it was, while the ball goes back to startPos, the origin, because
		// it stood there when the first frame ran Start.
		area.OnTriggerEnter(rock);
		area.OnTriggerEnter(Ball);
		Assert.Equal(new Vector3(5, 0, 0), rock.transform.position);
		Assert.Equal(Vector3.zero, Ball.transform.position);
		Assert.Equal(Vector3.zero, Ball.rigidbody.velocity);
	}
}
