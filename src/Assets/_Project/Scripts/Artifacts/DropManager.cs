/*
 * Spawns one random item from a weighted list at a given position. It rolls 0 to 99 and shuffles
 * the items. It then takes the first item in the shuffled order whose DropChance is above the
 * roll. If no item beats the roll, it falls back to the item with the highest DropChance.
 */
using System;
using System.Linq;
using UnityEngine;
using Random = System.Random;

namespace Assets._Project.Scripts.Artifacts {
    class DropManager : MonoBehaviour {
        [SerializeField] private DroppedItem[] itemsToDrop;

        private const Int32 MaxDropChance = 100;

        void Start() {

        }

        public void DropItem(Vector3 position) {
            // Masking the clock's ticks with Int32.MaxValue keeps the seed a non-negative Int32.
            var random = new Random((Int32)(DateTime.Now.Ticks & Int32.MaxValue));
            Int32 i = 0;
            Int32 dropChance = random.Next(MaxDropChance);

            var itemsToDrop = this.itemsToDrop.OrderBy(x => Guid.NewGuid()).ToArray();

            // Take items A = 30 and B = 80 with a roll of 50. A is skipped and B is spawned in
            // either order. With a roll of 90, both are skipped, i reaches the array length, and
            // B, the highest chance, is spawned.
            while (itemsToDrop[i].DropChance <= dropChance) {
                i++;

                if (i == this.itemsToDrop.Length) {
                    DroppedItem lastItem = itemsToDrop.OrderByDescending(x => x.DropChance).First();

                    Instantiate(lastItem.Prefab, position, Quaternion.identity);
                    return;
                }
            }

            Instantiate(itemsToDrop[i].Prefab, position, Quaternion.identity);
        }
    }

    [Serializable]
    public class DroppedItem {
        public GameObject Prefab;
        public Single DropChance;
    }
}
