/*
 * Covers scripts that reach other objects: lean damage passed on to the player, a state exit that
 * hides the shop's glow, power-ups taken on trigger, and an effect enabler with a sound. Sounds
 * are checked through Sound: log lines.
 */
using UnityEngine;
using Xunit;

public class SceneScriptsTests : SceneTest
{
	[Fact]
	public void LeanDamageReachesThePlayerThroughTheCameraKick()
	{
		var player = new GameObject("Player").AddComponent<FPSPlayer>();
		var camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		camera.gameObject.AddComponent<CameraKick>().playerObj = player.gameObject;
		var lean = new GameObject("LeanCollider").AddComponent<LeanColliderDamage>();
		Host.Frame();
		// A 30 damage message sent to the lean collider ends with the player at 70 hit points,
		// through the camera's playerObj.
		lean.gameObject.SendMessage("ApplyDamage", 30f);
		Assert.Equal(70, player.hitPoints);
	}

	[Fact]
	public void LeavingThePreviewStateStopsTheUpgradeGlow()
	{
		var shop = new GameObject("GUI").AddComponent<ShopManagerNew>();
		shop.gameObject.AddComponent<GUIManager>();
		shop.upgradeGlow = new GameObject("Glow");
		// The animator is null; the glow is reached through the shop on the GUI object.
		new PreviewGlowAnimation().OnStateExit(null, new AnimatorStateInfo(), 0);
		Assert.False(shop.upgradeGlow.activeSelf);
	}

	/// <summary>
	/// The trigger becomes a child of the power-up and carries the script that reacts to entering
	/// colliders.
	/// </summary>
	static GameObject PowerUp(Collider trigger)
	{
		var powerUp = new GameObject("PowerUp").AddComponent<CustomizablePowerUp>();
		powerUp.pickUpSound = new AudioClip { name = "pickup" };
		trigger.transform.parent = powerUp.transform;
		trigger.gameObject.AddComponent<TakeablePowerUp>();
		return powerUp.gameObject;
	}

	[Fact]
	public void PlayerTakesThePowerUpWithItsSoundOnlyWhenSoundIsOn()
	{
		var player = new GameObject("Player") { tag = "Player" }.AddComponent<Collider>();
		var enemy = new GameObject("Enemy").AddComponent<Collider>();
		var silent = new GameObject("Trigger").AddComponent<Collider>();
		var loud = new GameObject("Trigger").AddComponent<Collider>();
		var silentPowerUp = PowerUp(silent);
		var loudPowerUp = PowerUp(loud);
		Host.Frame();

		// An untagged collider takes nothing; the power-up remains and the manager's list stays
		// empty.
		silent.gameObject.SendMessage("OnTriggerEnter", enemy);
		Assert.True(silentPowerUp);
		Assert.Empty(PowerUpManager.Instance.powerUps);

		silent.gameObject.SendMessage("OnTriggerEnter", player);
		// A Player-tagged collider destroys both the power-up and its trigger and adds one entry,
		// and with soundfx unset no sound is logged.
		Assert.False(silentPowerUp);
		Assert.False(silent);
		Assert.Single(PowerUpManager.Instance.powerUps);
		Assert.DoesNotContain("Sound: pickup", Log);

		PlayerPrefs.SetInt("soundfx", 1);
		loud.gameObject.SendMessage("OnTriggerEnter", player);
		Assert.False(loudPowerUp);
		Assert.Equal(2, PowerUpManager.Instance.powerUps.Count);
		Assert.Contains("Sound: pickup", Log);
	}

	[Fact]
	public void EnableEffectShowsTheEffectWithAPop()
	{
		new GameObject("InGame").AddComponent<GUIManagerInGame>().popSound = new AudioClip { name = "pop" };
		var effect = Hidden("Effect");
		var enable = new GameObject("Trigger").AddComponent<EnableEffect>();
		enable.effectObj = effect;
		enable.EnableEffectObj();
		Assert.True(effect.activeSelf);
		Assert.Contains("Sound: pop", Log);
	}
}
