using UnityEngine;

namespace Assets._Project.Scripts
{
    /// <summary>
    /// Sits on the object named and tagged "Player".
    /// </summary>
    public class Player : MonoBehaviour
    {
        [SerializeField] private float health = 100;
        [SerializeField] private BackgroundMusic backgroundMusic;

        public bool HasArtifact { get; set; }

        public void DamagePlayer(float damage)
        {
            health -= damage;
        }

        public bool IsAlive()
        {
            return health > 0;
        }

        /// <summary>
        /// Called by each enemy that chases the player; the music switches to battle music.
        /// </summary>
        public void ChasePlayer(string enemyName)
        {
            backgroundMusic.PlayBattleSound();
        }
    }
}
