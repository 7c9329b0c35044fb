/*
 * Exercises the combat code through whole frames: behaviour-tree tasks for chasing, attacking and
 * the dragon, fire-breath damage, the sorceress shooter and projectile hits. Each test resets the
 * world with Scene.New, builds game objects by hand and fills their fields through Scene.Set. It
 * then advances time with PlayerLoop.RunFrame, optionally naming a button held that frame, or with
 * Scene.RunFor and Scene.RunUntil, which run on real time. Results are read back through
 * Scene.Get, positions formatted to two decimals and the sound lines gathered in Scene.Printed.
 * The shooting tests share Shooter to arm a player and TakeShots to count and clear energy balls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Assets._Project.Scripts;
using Assets._Project.Scripts.Behaviours;
using Assets._Project.Scripts.Behaviours.Dragon;
using Assets._Project.Scripts.Misc;
using Assets._Project.Scripts.Weapon;
using Assets._Project.Scripts.Weapon.SorceressSkills;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CombatTests
    {
        [Fact]
        public void ChasedPlayerGetsBattleMusicAndTheAttackDealsDamage()
        {
            Scene.New();
            var player = Scene.Player(30);
            // Both tasks share one SharedTransform, so they chase and attack the same player.
            var target = new SharedTransform { Value = player.transform };
            var tree = new GameObject("Wolf").AddComponent<BehaviorTree>();
            tree.Tasks.Add(new ChasePlayerBehaviourTask { Target = target });
            tree.Tasks.Add(new AttackPlayerBehaviourTask { Target = target });
            PlayerLoop.RunFrame();
            Assert.Equal("battle", Scene.Get<BackgroundMusic>(player, "backgroundMusic").GetComponent<AudioSource>().clip.name);

            // For a player made with 30 passed to Scene.Player, the attack must leave the player
            // alive after the second frame and dead by the fourth.
            PlayerLoop.RunFrame();
            Assert.True(player.IsAlive());
            PlayerLoop.RunFrame();
            PlayerLoop.RunFrame();
            Assert.False(player.IsAlive());
            // The battle line must appear exactly once over four frames of chasing, so the music
            // is not restarted on every frame the chase goes on.
            Assert.Single(Scene.Printed.Split('\n'), line => line == "sound: battle");
        }

        [Fact]
        public void ChaseAndAttackFailWhileTheTargetHasNoPlayer()
        {
            Scene.New();
            var rock = new SharedTransform { Value = new GameObject("Rock").transform };
            // A target whose object has no Player makes each task fail on its very first update,
            // without any frame being run.
            Assert.Equal(TaskStatus.Failure, new ChasePlayerBehaviourTask { Target = rock }.OnUpdate());
            Assert.Equal(TaskStatus.Failure, new AttackPlayerBehaviourTask { Target = rock }.OnUpdate());
        }

        [Fact]
        public void DragonBreathesForBreathTimeThenGrowlsAndLands()
        {
            Scene.New();
            var dragonObject = new GameObject("Dragon");
            // Starting at height 5 gives the landing something to show: only y is expected to fall
            // to 0, while x and z stay.
            dragonObject.transform.position = new Vector3(1, 5, 2);
            var breath = dragonObject.AddComponent<ParticleSystem>();
            // The inner Set returns the dragon component, so the outer call can fill the growl
            // clip on that same component.
            Scene.Set(Scene.Set(dragonObject.AddComponent<Dragon>(), "breath", breath), "growl", Scene.Clip("growl"));
            var tree = dragonObject.AddComponent<BehaviorTree>();
            var breathTask = new DragonBreathBehaviourTask { BreathTime = 0.2f };
            // The tasks are listed in the order the test expects them to happen: breath, then
            // growl, then landing.
            tree.Tasks.AddRange(new Task[] { breathTask, new DragonGrowlBehaviourTask(), new LandDragon() });
            var started = DateTime.UtcNow;
            PlayerLoop.RunFrame();
            Assert.True(breath.isPlaying);
            // Calling OnUpdate directly shows that the breath is still running before BreathTime
            // has passed.
            Assert.Equal(TaskStatus.Running, breathTask.OnUpdate());

            // The growl line carries the dragon's position and may come only after the 0.2 s
            // breath time. By then the breath task reports success and its particles have stopped.
            Scene.RunUntil(() => Scene.Printed.Contains("sound: growl at (1.00, 5.00, 2.00)"));
            Assert.True(DateTime.UtcNow - started >= TimeSpan.FromSeconds(0.2));
            Assert.Equal(TaskStatus.Success, breathTask.OnUpdate());
            Assert.False(breath.isPlaying);
            // One more frame lets LandDragon bring the dragon down from y 5 to y 0.
            PlayerLoop.RunFrame();
            Assert.Equal("(1.00, 0.00, 2.00)", dragonObject.transform.position.ToString());
        }

        [Fact]
        public void FireBreathHurtsThePlayerAtMostOncePerPeriod()
        {
            Scene.New();
            var player = Scene.Player();
            var flames = new GameObject("Flames");
            var particles = flames.AddComponent<ParticleSystem>();
            Scene.Set(Scene.Set(flames.AddComponent<FireBreath>(), "ps", particles), "damagePerPeriod", 0.3);
            PlayerLoop.RunFrame();
            // Sets the list of particles that entered the trigger to count default particles, then
            // sends OnParticleTrigger as the engine would.
            void Enter(int count)
            {
                particles.SetTriggerParticles(ParticleSystemTriggerEventType.Enter, new ParticleSystem.Particle[count].ToList());
                flames.SendMessage("OnParticleTrigger");
            }

            // The expected health shows that damage does not scale with the particle count. Zero
            // particles cost nothing and three cost 3, taking health from 100 to 97. A second
            // trigger right away costs nothing more.
            Enter(0);
            Assert.Equal(100f, Scene.Get<float>(player, "health"));
            Enter(3);
            Enter(3);
            Assert.Equal(97f, Scene.Get<float>(player, "health"));
            // After the 350 ms sleep the trigger may hurt again, and a single particle costs
            // another 3, taking health from 97 to 94.
            Thread.Sleep(350);
            Enter(1);
            Assert.Equal(94f, Scene.Get<float>(player, "health"));
        }

        /// <summary>
        /// Arms the player with a sorceress shooter: a camera, an eject point, a 0.1 s cast and a
        /// WeaponSpeedTime that defaults to 2 s. Each of the four elements gets a ball prefab with
        /// a Rigidbody and 10 damage, plus a shoot sound named after the element.
        /// </summary>
        static SorceressShootController Shooter(Player player, float weaponSpeedTime = 2)
        {
            var camera = new GameObject("Camera").AddComponent<Camera>();
            // This quaternion turns 90 degrees about y, so the camera's forward (0, 0, 1) becomes
            // (1, 0, 0); that is why the shots fly along x.
            camera.transform.rotation = new Quaternion(0, (float)Math.Sqrt(0.5), 0, (float)Math.Sqrt(0.5));
            var ejectPoint = new GameObject("EjectPoint").transform;
            ejectPoint.position = new Vector3(0, 1, 1);
            var shooter = player.gameObject.AddComponent<SorceressShootController>();
            shooter.ProjectileSpeed = 20;
            Scene.Set(shooter, "player", player);
            Scene.Set(shooter, "weaponCamera", camera);
            Scene.Set(shooter, "ejectPoint", ejectPoint);
            Scene.Set(shooter, "WeaponAnimationtime", 0.1f);
            Scene.Set(shooter, "WeaponSpeedTime", weaponSpeedTime);
            foreach (var (element, type) in new[] { ("energy", typeof(EnergyBall)), ("cold", typeof(ColdBall)), ("fire", typeof(FireBall)), ("poison", typeof(PoisonBall)) })
            {
                var ball = new GameObject(type.Name);
                ball.AddComponent<Rigidbody>();
                Scene.Set(ball.AddComponent(type), "damage", 10f);
                Scene.Set(shooter, element + "BallPrefab", ball);
                // The energy ball's sound goes into defaultShootSound and each other one into its
                // element's ShootSound field. Clips named energy, cold, fire and poison let the
                // printed lines show which ball was fired.
                Scene.Set(shooter, (element == "energy" ? "default" : element) + "ShootSound", Scene.Clip(element));
            }
            return shooter;
        }

        static int TakeShots()
        {
            var shots = 0;
            // Counts and destroys every EnergyBall(Clone); balls of other elements are not
            // counted. The loop ends only once Find stops returning a destroyed ball, so it relies
            // on Destroy taking effect at once.
            for (GameObject ball; (ball = GameObject.Find("EnergyBall(Clone)")) != null; shots++)
            {
                UnityEngine.Object.Destroy(ball);
            }
            return shots;
        }

        [Fact]
        public void Fire1ShootsAfterTheCastWithBoostsAndRefusesShotsInsideTheCooldown()
        {
            Scene.New();
            var shooter = Shooter(Scene.Player());
            // A 50% speed boost turns the projectile speed of 20 into 30. A 100% damage boost
            // turns the prefab's 10 damage into 20.
            shooter.IncreaseProjectileSpeedPercents(50);
            shooter.IncreaseDamagePercents(100);
            PlayerLoop.RunFrame("Fire1");
            // No ball exists yet on the frame of the press, because the shot leaves only after the
            // cast.
            Assert.Null(GameObject.Find("EnergyBall(Clone)"));

            Scene.RunUntil(() => GameObject.Find("EnergyBall(Clone)") != null);
            var ball = GameObject.Find("EnergyBall(Clone)");
            // The ball starts at the eject point and flies along the camera's forward at the
            // boosted speed of 30.
            Assert.Equal("(0.00, 1.00, 1.00)", ball.transform.position.ToString());
            Assert.Equal("(30.00, 0.00, 0.00)", ball.GetComponent<Rigidbody>().velocity.ToString());
            Assert.Equal(20f, Scene.Get<float>(ball.GetComponent<EnergyBall>(), "damage"));
            Assert.Contains("sound: energy at", Scene.Printed);

            // The first ball is cleared, then Fire1 is pressed again and 0.3 s pass. This is well
            // inside the 2 s WeaponSpeedTime, so no shot may come.
            TakeShots();
            PlayerLoop.RunFrame("Fire1");
            Scene.RunFor(0.3);
            Assert.Equal(0, TakeShots());
        }

        [Fact]
        public void NoShotInGazeOnlyModeOrFromADeadPlayer()
        {
            Scene.New();
            // In gaze-only mode the Fire1 press is ignored. Switching back to trigger mode after
            // the press checks that the press was not kept for later.
            PlayerPrefs.SetInt(Constants.ShootSettings, (int)ShootSetting.ShootByGazeOnly);
            Shooter(Scene.Player());
            PlayerLoop.RunFrame("Fire1");
            PlayerPrefs.SetInt(Constants.ShootSettings, (int)ShootSetting.ShootByTriggerAndGaze);
            Scene.RunFor(0.3);
            Assert.Equal(0, TakeShots());

            Scene.New();
            var player = Scene.Player();
            var shooter = Shooter(player);
            PlayerLoop.RunFrame("Fire1");
            // The player is killed during the 0.1 s cast, so the pending shot must not leave.
            // After that, neither gaze firing nor a new Fire1 press shoots from the dead player.
            player.DamagePlayer(100);
            Scene.RunFor(0.3);
            shooter.StartFireCardboardGaze();
            PlayerLoop.RunFrame("Fire1");
            Scene.RunFor(0.3);
            Assert.Equal(0, TakeShots());
        }

        [Fact]
        public void GazeFireRepeatsUntilStopped()
        {
            Scene.New();
            // A 0.3 s WeaponSpeedTime lets repeated gaze shots fit into the 0.8 s window, and at
            // least two are required.
            var shooter = Shooter(Scene.Player(), 0.3f);
            PlayerLoop.RunFrame();
            shooter.StartFireCardboardGaze();
            var shots = 0;
            var end = DateTime.UtcNow.AddSeconds(0.8);
            while (DateTime.UtcNow < end)
            {
                Scene.RunFor(0.01);
                shots += TakeShots();
            }
            Assert.True(shots >= 2, shots + " shots");

            shooter.StopFireCardboardGaze();
            Assert.False(shooter.IsShooting);
            // A shot already under way when firing stopped may still appear within 0.2 s, so it is
            // cleared; the following 0.5 s must bring none.
            Scene.RunFor(0.2);
            TakeShots();
            Scene.RunFor(0.5);
            Assert.Equal(0, TakeShots());
        }

        [Fact]
        public void WeaponWaitTimeFollowsTheShootingSpeedBoost()
        {
            Scene.New();
            var shooter = Shooter(Scene.Player(), 3);
            Scene.Set(shooter, "WeaponAnimationtime", 1f);
            float WaitTime(float boost)
            {
                Scene.Set(shooter, "shootingSpeedBoostPercents", boost);
                // GetWeaponWaitTime is a non-public, parameterless instance method declared on
                // ShootController, so it is reached by reflection.
                return (float)typeof(ShootController).GetMethod("GetWeaponWaitTime", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(shooter, null);
            }
            // With WeaponSpeedTime 3 and a 1 s animation, the expected waits are 1.25 s at a 50%
            // boost, 0.35 s at 110% and 0.1 s at 300%, each to three decimals.
            Assert.Equal(1.25f, WaitTime(50), 3);
            Assert.Equal(0.35f, WaitTime(110), 3);
            Assert.Equal(0.1f, WaitTime(300), 3);
        }

        [Theory]
        [InlineData(EventConstants.ColdElementPicked, "ColdBall", "cold")]
        [InlineData(EventConstants.FireElementPicked, "FireBall", "fire")]
        [InlineData(EventConstants.PoisonElementPicked, "PoisonBall", "poison")]
        public void PickedElementMakesTheNextShotThatElementsBall(string eventName, string ball, string sound)
        {
            Scene.New();
            Shooter(Scene.Player());
            // A frame runs before the event is published, so the shooter's start-up has happened
            // before the element is picked.
            PlayerLoop.RunFrame();
            EventsChannel.General.Publish(eventName, null, null);
            PlayerLoop.RunFrame("Fire1");
            Scene.RunUntil(() => GameObject.Find(ball + "(Clone)") != null);
            // The picked element's ball and sound must replace the energy ball for the next shot.
            Assert.Contains("sound: " + sound + " at", Scene.Printed);
            Assert.Null(GameObject.Find("EnergyBall(Clone)"));
        }

        [Theory]
        [InlineData(typeof(EnergyBall), 70, null)]
        [InlineData(typeof(FireBall), 65, "FireEffect")]
        [InlineData(typeof(ColdBall), 65, "ColdEffect")]
        [InlineData(typeof(PoisonBall), 65, "PoisonEffect")]
        public void ProjectileHitDealsItsDamageAndElementAndIsGone(Type ballType, float health, string effect)
        {
            Scene.New();
            var enemyObject = new GameObject("Enemy");
            var enemy = Scene.Set(enemyObject.AddComponent<Enemy>(), "health", 100f);
            foreach (var name in new[] { "Impact", "FireEffect", "ColdEffect", "PoisonEffect" })
            {
                // Maps Impact to impactEffectPrefab and, for example, FireEffect to
                // fireEffectPrefab, so the enemy has a prefab for every effect.
                var field = name == "Impact" ? "impactEffectPrefab" : char.ToLower(name[0]) + name.Substring(1) + "Prefab";
                Scene.Set(enemy, field, new GameObject(name));
            }
            var body = new GameObject("Body");
            // The collider that is hit sits on a child of the enemy, so the projectile has to find
            // the Enemy above it.
            body.transform.parent = enemyObject.transform;
            var ball = new GameObject("Ball");
            ball.transform.position = new Vector3(0, 2, 0);
            var projectile = Scene.Set(ball.AddComponent(ballType), "damage", 30f);
            // The expected health shows how damage adds up. The energy ball deals only its 30,
            // taking 100 to 70. Each elemental ball adds the extra 5, taking 100 to 65.
            Scene.Set(projectile, "modificatorAdditionalDamage", 5f);
            ball.SendMessage("OnTriggerEnter", body.AddComponent<Collider>());

            Assert.Equal(health, Scene.Get<float>(enemy, "health"));
            // The impact appears where the ball was, only the effect matching the ball's element
            // is spawned, and the ball itself is destroyed.
            Assert.Equal("(0.00, 2.00, 0.00)", GameObject.Find("Impact(Clone)").transform.position.ToString());
            foreach (var name in new[] { "FireEffect", "ColdEffect", "PoisonEffect" })
            {
                Assert.Equal(name == effect, GameObject.Find(name + "(Clone)") != null);
            }
            Assert.Null(GameObject.Find("Ball"));
        }

        [Fact]
        public void ProjectileIsGoneAfterHittingWhatIsNoEnemy()
        {
            Scene.New();
            var ball = new GameObject("Ball");
            ball.AddComponent<FireBall>();
            // A hit on an object with no Enemy still destroys the ball but leaves the object that
            // was hit in place.
            ball.SendMessage("OnTriggerEnter", new GameObject("Rock").AddComponent<Collider>());
            Assert.Null(GameObject.Find("Ball"));
            Assert.NotNull(GameObject.Find("Rock"));
        }
    }
}
