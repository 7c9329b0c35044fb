/*
 * Base MonoBehaviour for a player's weapon: it rate-limits shots, drives the animator's IsShooting
 * flag and leaves spawning to a subclass's FireProjectile coroutine. Fire is the entry point for
 * every shot, called directly by a subclass's trigger handling or by the loop that
 * StartFireCardboardGaze starts. Each accepted shot moves NextFireTime forward by
 * GetWeaponWaitTime, which shrinks as shooting-speed boosts accumulate through the Increase
 * methods. Start must run before Fire, because it fetches the Animator that Fire uses.
 */
using System;
using System.Collections;
using Assets._Project.Scripts.Weapon;
using UnityEngine;

namespace Assets._Project.Scripts
{
    internal abstract class ShootController : MonoBehaviour
    {
        /// <summary>
        /// Earliest UTC time a new shot is accepted; Fire compares with a strict less-than.
        /// </summary>
        public DateTime NextFireTime = DateTime.UtcNow;        
        [SerializeField] protected float WeaponAnimationtime = 2.6f;
        /// <summary>
        /// Length of a full shot cycle; before boosts, the cooldown after a shot is this minus
        /// WeaponAnimationtime.
        /// </summary>
        [SerializeField] protected float WeaponSpeedTime = 2.6f;

        [SerializeField] protected Camera weaponCamera;
        [SerializeField] protected Player player;
        [SerializeField] protected UnityEngine.Transform ejectPoint;
        public float ProjectileSpeed;
        [SerializeField] protected UnityEngine.GameObject ProjectilePrefab;
        private Coroutine shootCoroutine;
        protected Coroutine cancelShootCoroutine;

        protected AudioClip shootSound;

        protected Coroutine animationCoroutine;
        /// <summary>
        /// Additive percent boosts; 50 means +50%.
        /// </summary>
        protected float shootingSpeedBoostPercents;
        protected float projectileSpeedBoostPercents;
        protected float shootDamageBoostPercents;
        protected bool isAnimationPlaying;
        protected Animator animator;

        protected Weapon.ShootSetting shootSettings;

        public bool IsShooting { get; protected set; }
        
        public void Start()
        {
            animator = GetComponent<Animator>();
            // Saved shoot mode; 0 (ShootByTriggerAndGaze) when nothing was saved.
            shootSettings = (Weapon.ShootSetting)PlayerPrefs.GetInt(Constants.ShootSettings, 0);
        }
        
        public void IncreaseShootingSpeedPercents(float percents)
        {
            shootingSpeedBoostPercents += percents;
        }

        public void IncreaseProjectileSpeedPercents(float percents)
        {
            projectileSpeedBoostPercents += percents;
        }

        public void IncreaseDamagePercents(float percents)
        {
            shootDamageBoostPercents += percents;
        }

        public virtual void Fire()
        {    
            // A dead player never fires, even while the gaze loop keeps calling this.
            if (!player.IsAlive())
            {
                return;
            }

            var weaponWaitTime = GetWeaponWaitTime();
            if (!(NextFireTime < DateTime.UtcNow))
            {
                return;
            }
            animator.SetBool("IsShooting",true);
            // The cooldown counts from now, not from the spawn that comes WeaponAnimationtime
            // later.
            NextFireTime = DateTime.UtcNow.AddSeconds(weaponWaitTime);
            
            IsShooting = true;

            // Restart the timer so an earlier shot's StopAnimation cannot clear the animator flag
            // in the middle of this one.
            if (animationCoroutine != null)
            {
                StopCoroutine(animationCoroutine);                
            }
            animationCoroutine = StartCoroutine(StopAnimation(WeaponAnimationtime));
            StartCoroutine(FireProjectile(WeaponAnimationtime));
        }
        
        protected abstract IEnumerator FireProjectile(float waitTime);
        
        protected float GetWeaponWaitTime()
        {
            var result = 0f;
            // At or below 100%, each percent removes WeaponSpeedTime/200. Example: WeaponSpeedTime
            // 3, WeaponAnimationtime 1, 50% gives 3-1-0.75 = 1.25 s; with the 2.6/2.6 defaults the
            // result is already 0 and gets clamped.
            if (shootingSpeedBoostPercents <= 100)
            {
                result = WeaponSpeedTime - WeaponAnimationtime - WeaponSpeedTime * (shootingSpeedBoostPercents / 100) / 2;
            }
            else
            {
                // Above 100%, half of WeaponSpeedTime is removed first, as the branch above does
                // at 100%. Each further percent then subtracts WeaponSpeedTime/200. Example: 110%
                // gives 3-1-1.5-0.15 = 0.35 s.
                result = WeaponSpeedTime - WeaponAnimationtime - WeaponSpeedTime / 2;
                result -= WeaponSpeedTime *(shootingSpeedBoostPercents - 100) / 100 / 2;
            }
            // The 0.1 s floor keeps the cooldown and the gaze loop's wait positive, however large
            // the boost.
            if (result < 0.1)
            {
                result = 0.1f;
            }

            return result;
        }

        protected IEnumerator StopAnimation(float time)
        {
            yield return new WaitForSeconds(time);
            isAnimationPlaying = false;
            animator.SetBool("IsShooting",false);
        }
        
        public void StartFireCardboardGaze()
        {
            if (!player.IsAlive())
            {
                return;
            }
            shootCoroutine = StartCoroutine(FireCoroutine());
        }

        public void StopFireCardboardGaze()
        {
            if (!player.IsAlive())
            {
                return;
            }

            // Only the loop stops; a FireProjectile coroutine that has already started still
            // spawns its shot.
            if (shootCoroutine != null)
            {
                StopCoroutine(shootCoroutine);
            }
                
            IsShooting = false;
            animator.SetBool("IsShooting",false);
        }

        IEnumerator FireCoroutine()
        {
            while (true)
            {
                Fire();
                // Fire still checks NextFireTime itself, so this wait only paces the attempts.
                yield return new WaitForSeconds(GetWeaponWaitTime());
            }
        }

        /// <summary>
        /// Unlike StopAnimation, this also clears IsShooting; subclasses use it to reset state
        /// after a trigger press.
        /// </summary>
        protected IEnumerator StopFireCoroutine(float time)
        {
            yield return new WaitForSeconds(time);
            animator.SetBool("IsShooting",false);
            IsShooting = false;
        }
    }
}
