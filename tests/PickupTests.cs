/*
 * Tests what happens when the player walks into pickups and trigger areas, how notifications queue
 * up and how items drop. Pickups are GameObjects whose child carries the artifact script. Entering
 * is simulated by sending OnTriggerEnter with a collider; a plain Rock's collider is often sent
 * first to check that only the player's collider counts. Notification state is read through
 * Scene.Header, Scene.Text and Scene.Showing, and the waiting queue through the notifications
 * field.
 */
using System;
using System.Collections.Generic;
using Assets._Project.Scripts;
using Assets._Project.Scripts.Artifacts;
using Assets._Project.Scripts.Misc;
using SmartLocalization;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PickupTests
    {
        /// <summary>
        /// Builds a parent named name with a child named name + Trigger that holds the artifact. It
        /// returns the child, so tests can check that picking up removes the parent as well.
        /// </summary>
        static GameObject Pickup(Type artifact, string name)
        {
            var pickup = new GameObject(name);
            var trigger = new GameObject(name + "Trigger");
            trigger.transform.parent = pickup.transform;
            trigger.AddComponent(artifact);
            return trigger;
        }

        [Theory]
        [InlineData(typeof(BinokularsArtifact))]
        [InlineData(typeof(DarkBookArtifact))]
        [InlineData(typeof(KnifeArtifact))]
        [InlineData(typeof(NecklaceArtifact))]
        [InlineData(typeof(SkullArtifact))]
        public void RelicPickupRemovesTheWholePickupOnlyForThePlayer(Type relic)
        {
            Scene.New();
            var trigger = Pickup(relic, "Relic");
            // A collider that is not the player's leaves the pickup in place.
            trigger.SendMessage("OnTriggerEnter", new GameObject("Rock").AddComponent<Collider>());
            Assert.NotNull(GameObject.Find("Relic"));

            trigger.SendMessage("OnTriggerEnter", Scene.Player().GetComponent<Collider>());
            Assert.Null(GameObject.Find("Relic"));
            Assert.Null(GameObject.Find("RelicTrigger"));
        }

        [Theory]
        [InlineData(typeof(CoinBronzeArtifact), 10)]
        [InlineData(typeof(CoinSilverArtifact), 50)]
        [InlineData(typeof(CoinGoldArtifact), 100)]
        public void CoinsGiveExperienceAndPlayTheirClipAndOnlyTheFirstShowsTheHint(Type first, int firstExperience)
        {
            Scene.New();
            var notifications = Scene.Notifications();
            var player = Scene.Player().GetComponent<Collider>();
            // The first coin is the type under test and the second is always bronze. Experience
            // adds up, so after the bronze coin it is the first coin's value plus 10; for silver
            // that is 50, then 60.
            var coins = new[] { first, typeof(CoinBronzeArtifact) };
            var experience = new[] { firstExperience, firstExperience + 10 };
            for (var i = 0; i < coins.Length; i++)
            {
                var coin = new GameObject("Coin" + i);
                coin.transform.position = new Vector3(i, 0, 0);
                // Each coin gets its own clip, coin0 or coin1, and sits at x = i, so the printed
                // line shows which coin played and where.
                Scene.Set(coin.AddComponent(coins[i]), "audio", Scene.Clip("coin" + i));
                coin.SendMessage("OnTriggerEnter", player);

                Assert.Equal(experience[i], player.GetComponent<ExperienceManager>().Experience);
                Assert.Contains("sound: coin" + i + " at (" + i + ".00, 0.00, 0.00)", Scene.Printed);
                Assert.Null(GameObject.Find("Coin" + i));
            }
            // Both coins were picked up, yet the notice shown is the coin hint and the queue is
            // empty, so only the first coin raised it.
            Assert.Equal(LanguageManager.Instance.GetTextValue("CoinsNotificationHeader"), Scene.Header(notifications));
            Assert.Equal(LanguageManager.Instance.GetTextValue("CoinsNotificationText"), Scene.Text(notifications));
            Assert.Empty(Scene.Get<List<Notification>>(notifications, "notifications"));
        }

        [Fact]
        public void GoldenStatuePickupGivesTheArtifactAndShowsTheNotice()
        {
            Scene.New();
            var notifications = Scene.Notifications();
            var player = Scene.Player();
            Pickup(typeof(GoldenStatuesArtifact), "Statue").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());

            // The pickup marks the player as holding the artifact, and the whole parent object,
            // not just the trigger, goes away.
            Assert.True(player.HasArtifact);
            Assert.Equal(LanguageManager.Instance.GetTextValue("InfoHeader"), Scene.Header(notifications));
            Assert.Equal(LanguageManager.Instance.GetTextValue("GoldenStatuePickupText"), Scene.Text(notifications));
            Assert.Null(GameObject.Find("Statue"));
        }

        [Theory]
        [InlineData(typeof(Obelisk), "ObeliskText")]
        [InlineData(typeof(GoldenStatueArea), "GoldenStatueText")]
        public void AreaHintShowsOnceAndOnlyForThePlayer(Type area, string textKey)
        {
            Scene.New();
            var notifications = Scene.Notifications();
            var areaObject = new GameObject("Area");
            areaObject.AddComponent(area);
            // A rock entering the area shows nothing.
            areaObject.SendMessage("OnTriggerEnter", new GameObject("Rock").AddComponent<Collider>());
            Assert.False(Scene.Showing(notifications));

            var player = Scene.Player().GetComponent<Collider>();
            areaObject.SendMessage("OnTriggerEnter", player);
            // The player enters twice, yet only one notice shows and nothing waits in the queue,
            // so the hint is given once.
            areaObject.SendMessage("OnTriggerEnter", player);
            Assert.True(Scene.Showing(notifications));
            Assert.Equal(LanguageManager.Instance.GetTextValue(textKey), Scene.Text(notifications));
            Assert.Empty(Scene.Get<List<Notification>>(notifications, "notifications"));
        }

        [Fact]
        public void NotificationsShowOneAtATimeInOrderWithAPauseBetween()
        {
            Scene.New();
            var notifications = Scene.Notifications();
            // Two notices each last 0.05 s; the first shows at once and the second waits.
            notifications.Notify("first", "1", 0.05f);
            notifications.Notify("second", "2", 0.05f);
            Assert.Equal("first", Scene.Header(notifications));

            Scene.RunUntil(() => !Scene.Showing(notifications));
            var hidden = DateTime.UtcNow;
            // A notice given between notices is not shown at once and does not replace the header.
            // The second notice must come at least 0.95 s after the first hid, and the third
            // follows after the second.
            notifications.Notify("third", "3", 0.05f);
            Assert.False(Scene.Showing(notifications));
            Assert.Equal("first", Scene.Header(notifications));
            Scene.RunUntil(() => Scene.Showing(notifications));
            Assert.Equal("second", Scene.Header(notifications));
            Assert.True(DateTime.UtcNow - hidden >= TimeSpan.FromSeconds(0.95));
            Scene.RunUntil(() => !Scene.Showing(notifications));
            Scene.RunUntil(() => Scene.Showing(notifications));
            Assert.Equal("third", Scene.Header(notifications));
        }

        static DropManager Drops(GameObject owner, params (string prefab, float chance)[] items)
        {
            // Each tuple becomes a DroppedItem whose prefab is a new GameObject with that name.
            // The array is set as itemsToDrop and the manager is returned.
            var drops = Array.ConvertAll(items, item => new DroppedItem { Prefab = new GameObject(item.prefab), DropChance = item.chance });
            return Scene.Set(owner.AddComponent<DropManager>(), "itemsToDrop", drops);
        }

        [Fact]
        public void DropTakesAnItemWhoseChanceBeatsTheRollElseTheLikeliest()
        {
            Scene.New();
            // With chances 0 and 100, only the item with 100 drops, placed at the given position.
            Drops(new GameObject("Chest"), ("Never", 0), ("Always", 100)).DropItem(new Vector3(1, 2, 3));
            Assert.Null(GameObject.Find("Never(Clone)"));
            Assert.Equal("(1.00, 2.00, 3.00)", GameObject.Find("Always(Clone)").transform.position.ToString());

            // With chances -5 and 0 an item must still drop: High, the item with the higher
            // chance.
            Drops(new GameObject("Urn"), ("Low", -5), ("High", 0)).DropItem(new Vector3(0, 0, 0));
            Assert.Null(GameObject.Find("Low(Clone)"));
            Assert.NotNull(GameObject.Find("High(Clone)"));
        }

        [Fact]
        public void EnemyDropsItsItemWhereItDiesOnce()
        {
            Scene.New();
            var enemyObject = new GameObject("Enemy");
            enemyObject.transform.position = new Vector3(3, 0, 4);
            var enemy = Scene.Set(enemyObject.AddComponent<Enemy>(), "health", 30f);
            Drops(enemyObject, ("Coin", 100));
            // 30 health minus 20 leaves the enemy alive at 10, and nothing drops.
            enemy.TakeDamage(20);
            Assert.NotNull(GameObject.Find("Enemy"));
            Assert.Null(GameObject.Find("Coin(Clone)"));

            // The second 20 takes the health to -10, so the enemy is destroyed and the coin drops
            // at its position (3, 0, 4).
            enemy.TakeDamage(20);
            Assert.Null(GameObject.Find("Enemy"));
            var coin = GameObject.Find("Coin(Clone)");
            Assert.Equal("(3.00, 0.00, 4.00)", coin.transform.position.ToString());
            UnityEngine.Object.Destroy(coin);
            // Damage to the enemy that is already dead must not drop a second coin.
            enemy.TakeDamage(20);
            Assert.Null(GameObject.Find("Coin(Clone)"));

            // An enemy with no DropManager still dies when the damage takes its 10 health to
            // exactly 0.
            var plain = Scene.Set(new GameObject("Bat").AddComponent<Enemy>(), "health", 10f);
            plain.TakeDamage(10);
            Assert.Null(GameObject.Find("Bat"));
        }
    }
}
