using Assets._Project.Scripts.Elements;
using UnityEngine;

namespace Assets._Project.Scripts.Weapon
{
    internal abstract class Projectile : MonoBehaviour
    {
        [SerializeField] protected float damage;
        [SerializeField] private float modificatorAdditionalDamage;

        public void BoostDamage(float percents)
        {
            // Each boost compounds on the current value: 10 boosted by 100 gives 20, and boosted
            // again gives 40.
            damage += damage * percents / 100;
        }

        /// <summary>
        /// The element's bonus on top of the plain damage.
        /// </summary>
        protected void ApplyModificatorAdditionalDamage(Enemy enemy, ElementType elementType)
        {
            enemy.TakeDamage(modificatorAdditionalDamage);
        }

        protected abstract void DamageEnemy(GameObject enemy, Vector3 collide);

        void OnTriggerEnter(Collider collider)
        {
            // The hit point is the projectile's own position, not the contact point.
            DamageEnemy(collider.gameObject, transform.position);
        }
    }
}
