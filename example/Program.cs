// The engine's part for one short run of Level_1: builds the level from the project's scripts and
// the stand-ins in stubs/, fires a shot at an enemy and picks up the coin that it drops. Scene
// files can't be read here, so serialized fields are set as the scene would hold them.
using System;
using System.Reflection;
using Assets._Project.Scripts;
using Assets._Project.Scripts.Artifacts;
using Assets._Project.Scripts.Misc;
using Assets._Project.Scripts.Weapon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        // Runs first: loading drops every root object not kept by DontDestroyOnLoad, so anything
        // built before this line would be gone.
        SceneManager.LoadSceneAsync("Level_1", LoadSceneMode.Single);
        var camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var music = new GameObject("Music").AddComponent<BackgroundMusic>();

        var playerObject = new GameObject("Player") { tag = "Player" };
        var playerCollider = playerObject.AddComponent<Collider>();
        var player = Set(playerObject.AddComponent<Player>(), "backgroundMusic", music);
        var experience = playerObject.AddComponent<ExperienceManager>();
        playerObject.AddComponent<Animator>();
        var ejectPoint = new GameObject("EjectPoint").transform;
        ejectPoint.position = new Vector3(0, 1.5f, 0.5f);
        var energyBall = new GameObject("EnergyBall");
        energyBall.AddComponent<Rigidbody>();
        Set(energyBall.AddComponent<EnergyBall>(), "damage", 50f);
        var shooter = playerObject.AddComponent<SorceressShootController>();
        shooter.ProjectileSpeed = 20;
        Set(shooter, "weaponCamera", camera);
        Set(shooter, "player", player);
        Set(shooter, "ejectPoint", ejectPoint);
        Set(shooter, "energyBallPrefab", energyBall);
        Set(shooter, "WeaponAnimationtime", 0.2f);
        Set(shooter, "defaultShootSound", AudioClip.Create("cast", 22050, 1, 44100, false));

        var panel = new GameObject("Notification");
        panel.SetActive(false);
        var header = new GameObject("Header").AddComponent<Text>();
        var text = new GameObject("Text").AddComponent<Text>();
        var notifications = new GameObject("Notifications").AddComponent<NotificationManager>();
        Set(notifications, "notification", panel);
        Set(notifications, "headerField", header);
        Set(notifications, "textField", text);
        new GameObject("Language").AddComponent<LanguageManagerInitializer>();

        var coin = new GameObject("CoinBronze");
        Set(coin.AddComponent<CoinBronzeArtifact>(), "audio", AudioClip.Create("coin", 22050, 1, 44100, false));
        var enemy = new GameObject("Enemy");
        enemy.transform.position = new Vector3(0, 0, 10);
        var enemyCollider = enemy.AddComponent<Collider>();
        // Health equals the ball's damage of 50, so the one hit brings it to zero.
        Set(enemy.AddComponent<Enemy>(), "health", 50f);
        Set(enemy.AddComponent<DropManager>(), "itemsToDrop", new[] { new DroppedItem { Prefab = coin, DropChance = 100 } });

        Console.WriteLine("Fire1 pressed");
        // Fire1 is down for this frame only, and the ball comes after the cast time, so RunUntil
        // waits for it below.
        PlayerLoop.RunFrame("Fire1");
        var ball = RunUntil("EnergyBall(Clone)");
        Console.WriteLine("energy ball spawned at " + ball.transform.position + " with velocity " + ball.GetComponent<Rigidbody>().velocity);

        // There is no physics, so the hit is delivered by calling the trigger handler directly.
        ball.SendMessage("OnTriggerEnter", enemyCollider);
        PlayerLoop.RunFrame();
        Console.WriteLine(GameObject.Find("Enemy") == null ? "enemy died" : "enemy still alive");
        var droppedCoin = GameObject.Find("CoinBronze(Clone)");
        Console.WriteLine("coin dropped at " + droppedCoin.transform.position);

        droppedCoin.SendMessage("OnTriggerEnter", playerCollider);
        PlayerLoop.RunFrame();
        Console.WriteLine("experience: " + experience.Experience);
        Console.WriteLine("notification: " + header.text + " - " + text.text);
    }

    /// <summary>
    /// Runs frames until an active object of that name exists or five wall-clock seconds pass; on
    /// time-out it returns null.
    /// </summary>
    static GameObject RunUntil(string name)
    {
        var end = DateTime.UtcNow.AddSeconds(5);
        while (GameObject.Find(name) == null && DateTime.UtcNow < end)
        {
            PlayerLoop.RunFrame();
        }
        return GameObject.Find(name);
    }

    /// <summary>Sets a serialized field, as a scene file would.</summary>
    static T Set<T>(T target, string field, object value)
    {
        // Walks up the base types because GetField does not return a base class's private fields;
        // a name found nowhere ends in a NullReferenceException once BaseType is null.
        for (var type = target.GetType(); ; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return target;
            }
        }
    }
}
