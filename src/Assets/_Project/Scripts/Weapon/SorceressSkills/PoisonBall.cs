/*
 * Poison projectile hit handling: finds the Enemy on the hit object or a parent, applies impact,
 * base damage, extra poison damage and the poison visual, then destroys itself.
 */
using Assets._Project.Scripts.Elements;
using UnityEngine;

namespace Assets._Project.Scripts.Weapon.SorceressSkills
{
    internal class PoisonBall : Projectile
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
                ApplyModificatorAdditionalDamage(enemyComponent, ElementType.Poison);
                enemyComponent.ApplyVisualModificator(ElementType.Poison, collide);
            }
            // Destroyed even when no Enemy was found.
            Destroy(gameObject);
        }
    }
}
