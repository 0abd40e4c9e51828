// Does the engine's part for a short run: builds the menu and a mission in code, plays them frame by frame
// through the engine stand-in, and delivers a few inputs as the engine would. The log is printed as it goes.
using System;
using System.IO;
using UnityEngine;

// Settings of this run: files on this machine for the picture and the OBB, and the sign-in store.
var dir = Directory.CreateTempSubdirectory().FullName;
var picture = Path.Combine(dir, "picture.png");
var obbSource = Path.Combine(dir, "main.1.example.obb");
File.WriteAllText(picture, "");
File.WriteAllText(obbSource, "expansion data");
GooglePlayDownloader.expansionFilePath = Directory.CreateDirectory(Path.Combine(dir, "obb")).FullName;
var downloaded = Path.Combine(GooglePlayDownloader.expansionFilePath, "main.1.example.obb");
Scenes.SignUp(new Uri(picture).AbsoluteUri);

Debug.Log("== Menu");
var menu = new GameObject("Menu");
menu.SetActive(false);
menu.AddComponent<GameStateManager>();
var ads = Scenes.Ads(menu, "interstitial", "game");
var fb = Scenes.SignIn(menu);
Scenes.SecondaryPanel();
menu.SetActive(true);
Host.Frame();
fb.OnLoginClick();
Scenes.PlayUntil(() => fb.WelcomeText.text != null);
Debug.Log(fb.WelcomeText.text + " " + fb.ScoreText.text);
ads.UnityShowAd();
fb.OnPlayClicked();

Debug.Log("== Mission");
var player = new GameObject("Player") { tag = "Player" }.AddComponent<FPSPlayer>();
var playerCollider = player.gameObject.AddComponent<Collider>();
var camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
camera.gameObject.AddComponent<CameraKick>().playerObj = player.gameObject;
var lean = new GameObject("LeanCollider").AddComponent<LeanColliderDamage>();
var powerUp = new GameObject("PowerUp").AddComponent<CustomizablePowerUp>();
powerUp.pickUpSound = new AudioClip { name = "pickup" };
var trigger = new GameObject("Trigger").AddComponent<Collider>();
trigger.transform.parent = powerUp.transform;
trigger.gameObject.AddComponent<TakeablePowerUp>();
new GameObject("Ammo").AddComponent<AmmoPickupManager>().ammoPickupPool = new[] { new GameObject("AmmoBox") };
MissionDetails.GetInstance.missionsList.Add(new MissionDetails.MissionData { playerHealth = 100 });
var crate = new GameObject("Crate").AddComponent<Rigidbody>();
crate.gameObject.AddComponent<Force>();
var enemy = new GameObject("Enemy").AddComponent<Animator>();
new GameObject("HUD").AddComponent<HUDFPS>();
var obb = new GameObject("Obb").AddComponent<DownloadObbExample>();
obb.url = new Uri(obbSource).AbsoluteUri;
PlayerPrefs.SetInt("soundfx", 1);
Host.Frame();

Debug.Log("Ammo pickup handed out: " + AmmoPickupManager.Instance.GetPickupFromPool().name);
trigger.gameObject.SendMessage("OnTriggerEnter", playerCollider);
Debug.Log("Power-ups taken: " + PowerUpManager.Instance.powerUps.Count);
lean.gameObject.SendMessage("ApplyDamage", 40f);
Debug.Log("Hit points after damage: " + player.hitPoints);
crate.gameObject.SendMessage("OnMouseDown");
Debug.Log("Crate clicked, pushed with " + crate.force);
new AnimateShootDown().OnStateExit(enemy, new AnimatorStateInfo(), 0);
Debug.Log("Enemy shot down, animator state " + enemy.GetInteger("state"));
ads.UnityShowRewardedAd(GameState.AdRewardType.hp_refill, amountToAdd: 25);
Host.Frame();
Debug.Log("Hit points after the rewarded ad: " + player.hitPoints);
Scenes.PlayUntil(() => File.Exists(downloaded));
Debug.Log("FPS: " + HUDFPS.Instance.fps);
Debug.Log("OBB in the expansion folder: " + File.ReadAllText(downloaded));
Directory.Delete(dir, true);
