/*
 * Sorceress weapon that spawns elemental balls along the camera's aim and switches element on
 * events. Start begins with the energy ball and default sound. Each element-picked event then
 * swaps prefab and sound together, and they stay until another pick. The base Fire schedules
 * FireProjectile, which spawns after the animation delay, and Update feeds Fire from the Fire1
 * button unless gaze-only mode is set.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assets._Project.Scripts.Weapon
{
    internal class SorceressShootController : ShootController
    {
        [SerializeField] private UnityEngine.GameObject energyBallPrefab;
        [SerializeField] private UnityEngine.GameObject poisonBallPrefab;
        [SerializeField] private UnityEngine.GameObject fireBallPrefab;
        [SerializeField] private UnityEngine.GameObject coldBallPrefab;
        [SerializeField]protected  UnityEngine.AudioClip defaultShootSound;
        [SerializeField]protected  UnityEngine.AudioClip poisonShootSound;
        [SerializeField]protected  UnityEngine.AudioClip coldShootSound;
        [SerializeField]protected  UnityEngine.AudioClip fireShootSound;
        
        
        private void Start()
        {
            // Must run first so the animator and shootSettings are set before any Fire.
            base.Start();
            ProjectilePrefab = energyBallPrefab;
            shootSound = defaultShootSound;
            // Prefab and sound change together, so each shot plays its own element's sound.
            EventsChannel.General.Subscribe(EventConstants.ColdElementPicked, (o, o1) =>
            {
                shootSound= coldShootSound;
                ProjectilePrefab = coldBallPrefab;
            });
            
            EventsChannel.General.Subscribe(EventConstants.FireElementPicked, (o, o1) =>
            {
                shootSound = fireShootSound;
                ProjectilePrefab = fireBallPrefab;
            });   
            
            EventsChannel.General.Subscribe(EventConstants.PoisonElementPicked, (o, o1) =>
            {
                shootSound = poisonShootSound;
                ProjectilePrefab = poisonBallPrefab;
            });                                                
        }
        
        protected override IEnumerator FireProjectile(float waitTime)
        {
            IsShooting = true;
            yield return new WaitForSeconds(waitTime);
            // The player may have died during the wait; then nothing spawns, but IsShooting is
            // still cleared.
            if (player.IsAlive())
            {
                // Spawned at ejectPoint but turned to the camera's rotation, so the ball flies
                // where the player looks.
                var bullet = Instantiate(ProjectilePrefab, ejectPoint.position, weaponCamera.transform.rotation);
                var projectile = bullet.GetComponent<Projectile>();
                projectile.BoostDamage(shootDamageBoostPercents);
                // The speed boost is a percent of base speed: speed 10 with a 50% boost gives 15
                // along forward.
                var v0 = (ProjectileSpeed + projectileSpeedBoostPercents / 100 * ProjectileSpeed) * bullet.transform.forward;
                bullet.GetComponent<Rigidbody>().velocity = v0;
                AudioSource.PlayClipAtPoint(shootSound, transform.position, 1f);
                animator.speed = 1f;
            }
            
            IsShooting = false;
        }

        void Update()
        {
            // Gaze-only mode ignores the trigger; shots then come only from the gaze loop.
            if (shootSettings == ShootSetting.ShootByGazeOnly)
            {
                return;
            }
            if (Input.GetButtonDown("Fire1"))
            {
                Fire();
                if (cancelShootCoroutine != null)
                {
                    StopCoroutine(cancelShootCoroutine);
                }
                // Restarting on each press keeps IsShooting true until WeaponAnimationtime after
                // the last press.
                cancelShootCoroutine = StartCoroutine(StopFireCoroutine(WeaponAnimationtime));
            }
        }
    }
}
