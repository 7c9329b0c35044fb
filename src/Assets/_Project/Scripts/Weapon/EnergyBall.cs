/*
 * Element-free projectile: finds the Enemy on the hit object or a parent, applies only impact and
 * base damage, then destroys itself.
 */
using UnityEngine;

namespace Assets._Project.Scripts.Weapon
{
    internal class EnergyBall : Projectile
    {
        protected override void DamageEnemy(UnityEngine.GameObject enemy, Vector3 collide)
        {
            Enemy enemyComponent = enemy.GetComponent<Enemy>();
            if (enemyComponent == null)
            {
                // The collider may sit on a child object, so fall back to a parent's Enemy.
                enemyComponent = enemy.GetComponentInParent<Enemy>();
            }

            if (enemyComponent != null)
            {                
                enemyComponent.ApplyImpactEffect(collide);
                enemyComponent.TakeDamage(damage);
            }
            Destroy(gameObject);            
        }
    }
}
