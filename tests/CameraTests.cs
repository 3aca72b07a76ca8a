/*
 * Drives the three camera scripts through the stub engine and checks each camera's position,
 * angles and orbit state. The constructor builds a fresh scene for every test, because xUnit makes
 * a new instance of the class per test. Press and Fingers set the mouse or the touches and run one
 * 0.5 s frame, so a test moves a camera one input step at a time.
 */
using UnityEngine;
using Xunit;

public class CameraTests {
	public CameraTests() => Scene.Build();

	static Transform Ball => GameObject.Find("Sphere (Player)").transform;
	static Transform Pivot => GameObject.FindWithTag("Pivot").transform;
	static SmoothFollowOld Orbit => Scene.Get<SmoothFollowOld>("Orbit Camera");

	static void Near(Vector3 expected, Vector3 actual) {
		// Precision 3 compares the two values rounded to three decimal places.
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
		Assert.Equal(expected.z, actual.z, 3);
	}

	// A frame of 0.5 s leaves no easing at damping 2 and more: the cameras land where they aim.
	static void Press(float x, float y) {
		Input.mouse = new Vector3(x, y, 0);
		Input.buttons[0] = true;
		Scene.Run(1, 0.5f);
	}

	static void Fingers(int count, TouchPhase phase, float x, float y) {
		Input.touches.Clear();
		for (int i = 0; i < count; i++)
			Input.touches.Add(new Touch { position = new Vector2(x, y), phase = phase });
		Scene.Run(1, 0.5f);
	}

	[Fact]
	public void SmoothFollowSitsDistanceBehindOnTheTargetYawAndLooksAtIt() {
		Ball.position = new Vector3(1, 2, 3);
		Ball.eulerAngles = new Vector3(0, 90, 0);
		Scene.Run(1, 0.5f);
		var follow = GameObject.Find("Follow Camera").transform;
		// The ball's yaw of 90 points forward along +x, so (-9, 7, 3) lies 10 behind it and 5
		// above it, and LookAt then gives a pitch of atan(5/10), 26.565°.
		Near(new Vector3(-9, 7, 3), follow.position);
		Near(new Vector3(26.565f, 90, 0), follow.eulerAngles);
	}

	[Fact]
	public void SmoothFollowWithoutTargetStays() {
		var follow = Scene.Get<SmoothFollow>("Follow Camera");
		follow.target = null;
		follow.transform.position = new Vector3(1, 2, 3);
		Scene.Run(1);
		Assert.Equal(new Vector3(1, 2, 3), follow.transform.position);
	}

	[Fact]
	public void SmoothFollowEasesHeightAndTurnsTheShortWay() {
		var follow = GameObject.Find("Follow Camera").transform;
		follow.eulerAngles = new Vector3(0, 350, 0);
		Ball.eulerAngles = new Vector3(0, 10, 0);
		Scene.Run(1);
		Assert.Equal(0.2f, follow.position.y, 4);
		// From 350 toward 10 the stub's LerpAngle aims at 370, which is 20° the short way, and
		// 351.2 is 6% of that turn.
		Assert.Equal(351.2f, follow.eulerAngles.y, 3);
	}

	[Fact]
	public void SmoothFollowOldFollowsThePivotAndSetTargetResetsTheOffsets() {
		Pivot.position = new Vector3(1, 2, 3);
		Pivot.eulerAngles = new Vector3(0, 90, 0);
		Orbit.FirstHeightVal = 1;
		Scene.Run(1, 0.5f);
		Near(new Vector3(-8.7f, 3.5f, 3), Orbit.transform.position);
		Assert.Equal(90, Orbit.transform.eulerAngles.y, 3);
		Orbit.angle_offsetX = 40;
		Orbit.SetTarget(Ball);
		Scene.Run(1, 0.5f);
		Assert.Equal(0, Orbit.angle_offsetX);
		Assert.Equal(8.5f, Orbit.transform.position.y, 3);
		// Without the tag, FindWithTag returns null, and the test expects the camera to stay where
		// it was.
		Pivot.gameObject.tag = null;
		var at = Orbit.transform.position;
		Scene.Run(1);
		Assert.Equal(at, Orbit.transform.position);
	}

	[Fact]
	public void MouseDragOrbitsByHalfTheStepAndDampsFasterUntilRelease() {
		Press(400, 400);
		// The first Press is the button-down frame, and the second drags 7 px right while the
		// button stays held.
		Press(407, 400);
		Assert.Equal(3, Orbit.angle_offsetX);
		Assert.Equal(3, Orbit.transform.eulerAngles.y, 3);
		Press(414, 400);
		Assert.Equal(6, Orbit.angle_offsetX);
		Assert.Equal((6, 6), (Orbit.rotationDamping, Orbit.heightDamping));
		Input.buttons[0] = false;
		Scene.Run(1);
		Assert.Equal((2, 2), (Orbit.rotationDamping, Orbit.heightDamping));
	}

	[Fact]
	public void MouseDragHeightStaysWithinZeroAndOnePointTwo() {
		Press(400, 400);
		Press(400, 360);
		Assert.Equal(1.7f, Orbit.transform.position.y, 3);
		Press(400, 460);
		Assert.Equal(0.5f, Orbit.transform.position.y, 3);
	}

	[Fact]
	public void PressInsideAButtonOfTheScaledLayoutDoesNothing() {
		Screen.width = 1600;
		Screen.height = 960;
		// At 1600 × 960, twice the 800 × 480 layout, getX and getY scale by 2, and the test
		// expects this press, inside a button, to leave the offset and the damping at their
		// starting values.
		Press(600, 100);
		Press(607, 100);
		Assert.Equal((800f, 480f), (Orbit.getX(400), Orbit.getY(240)));
		Assert.Equal(0, Orbit.angle_offsetX);
		Assert.Equal(3, Orbit.rotationDamping);
	}

	[Fact]
	public void OneTouchOrbitsAndRaisesTheHeightTwoDoNothing() {
		// On Android the test moves the orbit camera with touches, and a single touch also becomes
		// the stub's mouse position.
		Application.platform = RuntimePlatform.Android;
		Fingers(1, TouchPhase.Began, 400, 400);
		Fingers(1, TouchPhase.Moved, 407, 440);
		Assert.Equal(3, Orbit.angle_offsetX);
		Assert.Equal(1.7f, Orbit.transform.position.y, 3);
		Assert.Equal(6, Orbit.rotationDamping);
		Fingers(1, TouchPhase.Ended, 407, 440);
		Assert.Equal(2, Orbit.rotationDamping);
		Fingers(2, TouchPhase.Moved, 500, 400);
		Assert.Equal(3, Orbit.angle_offsetX);
	}

	[Fact]
	public void CameraTurnsToFollowObjAndStays() {
		Ball.position = new Vector3(20, 10, -20);
		Scene.Run(1);
		var camera = GameObject.Find("Camera").transform;
		// Seen from (0, 10, -20), the ball at (20, 10, -20) lies straight along +x, so the pitch
		// is 0 and the yaw is atan2(20, 0), which is 90°.
		Near(new Vector3(0, 90, 0), camera.eulerAngles);
		Assert.Equal(new Vector3(0, 10, -20), camera.position);
	}
}
