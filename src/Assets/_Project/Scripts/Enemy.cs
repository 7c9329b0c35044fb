using Assets._Project.Scripts.Artifacts;
using Assets._Project.Scripts.Elements;
using UnityEngine;

namespace Assets._Project.Scripts
{
    public class Enemy : MonoBehaviour
    {
        [SerializeField] private float health = 100;
        [SerializeField] private GameObject impactEffectPrefab;
        [SerializeField] private GameObject fireEffectPrefab;
        [SerializeField] private GameObject coldEffectPrefab;
        [SerializeField] private GameObject poisonEffectPrefab;

        /// <summary>
        /// At 0 health the enemy drops an item, if it has a DropManager, and is destroyed. A dead
        /// enemy takes no more damage, so it drops only once.
        /// </summary>
        public void TakeDamage(float damage)
        {
            if (health <= 0)
            {
                return;
            }
            health -= damage;
            if (health > 0)
            {
                return;
            }
            var dropManager = GetComponent<DropManager>();
            if (dropManager != null)
            {
                dropManager.DropItem(transform.position);
            }
            Destroy(gameObject);
        }

        public void ApplyImpactEffect(Vector3 point)
        {
            SpawnEffect(impactEffectPrefab, point);
        }

        public void ApplyVisualModificator(ElementType elementType, Vector3 point)
        {
            switch (elementType)
            {
                case ElementType.Fire:
                    SpawnEffect(fireEffectPrefab, point);
                    break;
                case ElementType.Cold:
                    SpawnEffect(coldEffectPrefab, point);
                    break;
                case ElementType.Poison:
                    SpawnEffect(poisonEffectPrefab, point);
                    break;
            }
        }

        private void SpawnEffect(GameObject effectPrefab, Vector3 point)
        {
            // An enemy may have no effect set for a hit.
            if (effectPrefab != null)
            {
                Instantiate(effectPrefab, point, Quaternion.identity);
            }
        }
    }
}
