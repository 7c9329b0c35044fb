/*
 * Fire projectile hit handling: finds the Enemy on the hit object or a parent, applies impact,
 * base damage, extra fire damage and the fire visual, then destroys itself.
 */
using UnityEngine;
using Assets._Project.Scripts.Elements;

namespace Assets._Project.Scripts.Weapon
{
    internal class FireBall: Projectile
    {
        protected override void DamageEnemy(UnityEngine.GameObject enemy, Vector3 collide)
        {
            Enemy enemyComponent = enemy.GetComponent<Enemy>();
            if (enemyComponent == null)
            {
                // The collider may sit on a child object, so fall back to an Enemy on a parent.
                enemyComponent = enemy.GetComponentInParent<Enemy>();
            }

            if (enemyComponent != null)
            {                
                enemyComponent.ApplyImpactEffect(collide);                
                enemyComponent.TakeDamage(damage);
                ApplyModificatorAdditionalDamage(enemyComponent, ElementType.Fire);
                enemyComponent.ApplyVisualModificator(ElementType.Fire, collide);
            }
            // Destroyed even when no Enemy was found.
            Destroy(gameObject);
        }
    }
}
