/*
 * Exercises small scene scripts one per test: an ammo pickup pool, an animator exit hook, a
 * dialogue hider, a camera-facing canvas, a flare spawner, a click force, an FPS counter and a
 * particle force randomiser. Frames run at 0.02 s each, so 45 frames (0.9 s) fall short of a 1 s
 * delay and 55 (1.1 s) pass it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EngineScriptsTests : SceneTest
{
	// 90 degrees about the up axis: forward becomes +x.
	static readonly Quaternion TurnRight = new Quaternion(0, 0.70710678f, 0, 0.70710678f);

	[Fact]
	public void AmmoPoolHandsOutEachPickupOnceAndTakesItBackLater()
	{
		var pool = new[] { new GameObject("a"), new GameObject("b") };
		var manager = new GameObject("Ammo").AddComponent<AmmoPickupManager>();
		manager.ammoPickupPool = pool;
		Host.Frame();
		Assert.All(pool, p => Assert.False(p.activeSelf));

		// Pickups come out in pool order, through the static Instance or the manager alike, and an
		// exhausted pool gives null.
		Assert.Same(pool[0], AmmoPickupManager.Instance.GetPickupFromPool());
		Assert.Same(pool[1], manager.GetPickupFromPool());
		Assert.Null(manager.GetPickupFromPool());

		// A returned pickup stays active through its 1 s delay, then goes inactive and can be
		// handed out again.
		manager.ReturnBulletToPool(pool[1], 1);
		Frames(45);
		Assert.True(pool[1].activeSelf);
		Frames(10);
		Assert.False(pool[1].activeSelf);
		Assert.Same(pool[1], manager.GetPickupFromPool());
	}

	[Fact]
	public void ShootDownStateExitSetsState115()
	{
		var animator = new GameObject("Enemy").AddComponent<Animator>();
		new AnimateShootDown().OnStateExit(animator, new AnimatorStateInfo(), 0);
		Assert.Equal(115, animator.GetInteger("state"));
	}

	[Fact]
	public void HideMeHidesTheDialogueAndItsChildren()
	{
		var dialogue = new GameObject("Dialogue").AddComponent<DialogueScript>();
		var line = new GameObject("Line");
		line.transform.parent = dialogue.transform;
		dialogue.HideMe();
		Assert.False(dialogue.gameObject.activeSelf);
		Assert.False(line.activeInHierarchy);
	}

	[Fact]
	public void CanvasPicksUpTheMainCameraAndFollowsItsTurns()
	{
		var face = new GameObject("Label").AddComponent<Canvas>().gameObject.AddComponent<FaceCamera>();
		Host.Frame();
		Assert.Null(face.GetComponent<Canvas>().worldCamera);

		var camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		camera.transform.rotation = TurnRight;
		Host.Frame();
		Assert.Same(camera, face.GetComponent<Canvas>().worldCamera);
		// Facing follows one frame after the camera is picked up; the turned camera looks along
		// +x, and so does the label.
		Host.Frame();
		Assert.Equal(1, face.transform.forward.x, 3);

		// After a half turn about up, the label faces -z and stays upright.
		camera.transform.rotation = new Quaternion(0, 1, 0, 0);
		Host.Frame();
		Assert.Equal(-1, face.transform.forward.z, 3);
		Assert.Equal(1, (face.transform.rotation * Vector3.up).y, 3);
	}

	[Fact]
	public void FlaresAppearAtTheSpawnerAfterEachDelay()
	{
		var flare = new GameObject("Flare");
		var spawner = new GameObject("Spawner").AddComponent<FlareSpawner>();
		spawner.flarePrefab = flare;
		spawner.spawnDelay = 1;
		spawner.transform.position = new Vector3(1, 2, 3);
		Frames(45);
		Assert.DoesNotContain(Host.objects, o => o.name == "Flare(Clone)");
		// The first copy appears by 1.1 s at the spawner's position, and a second by 2.1 s.
		Frames(10);
		var copy = Assert.Single(Host.objects, o => o.name == "Flare(Clone)");
		Assert.Equal("(1, 2, 3)", copy.transform.position.ToString());
		Frames(50);
		Assert.Equal(2, Host.objects.Count(o => o.name == "Flare(Clone)"));
	}

	[Fact]
	public void ClickPushesBackwardAndTurnsGravityOn()
	{
		var body = new GameObject("Crate").AddComponent<Rigidbody>();
		body.gameObject.AddComponent<Force>();
		body.transform.rotation = TurnRight;
		Host.Frame();
		body.gameObject.SendMessage("OnMouseDown");
		// Turned right, the body's backward is -x, so the push shows as -600 on x.
		Assert.Equal(-600, body.force.x, 2);
		Assert.True(body.useGravity);
	}

	[Fact]
	public void FpsFollowsTheFrameTime()
	{
		var hud = new GameObject("HUD").AddComponent<HUDFPS>();
		Frames(100);
		// 100 frames of 0.02 s give 1 / 0.02 = 50 frames per second.
		Assert.Equal(50, HUDFPS.Instance.fps, 0);
		Assert.Same(hud, HUDFPS.Instance);
	}

	[Fact]
	public void ParticleForceTakesNewValuesInItsRangesAfterEachDelay()
	{
		var particles = new GameObject("Smoke").AddComponent<ParticleSystem>();
		var random = particles.gameObject.AddComponent<ParticleSystemRandomForce>();
		random.zMin = 2;
		random.zMax = 4;
		random.delay = 1;
		var force = particles.forceOverLifetime;
		Frames(45);
		Assert.Equal(0, force.z);
		Frames(10);
		// After the delay x is within -3..3, y is 1 and z is within the configured 2..4. A later
		// period draws a new z.
		Assert.InRange(force.x, -3, 3);
		Assert.Equal(1, force.y);
		Assert.InRange(force.z, 2, 4);
		var first = force.z;
		Frames(50);
		Assert.NotEqual(first, force.z);
	}
}
