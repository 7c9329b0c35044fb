using UnityEngine;

namespace Assets._Project.Scripts
{
    public class ExperienceManager : MonoBehaviour
    {
        public int Experience { get; private set; }

        public void AddExperience(int experience)
        {
            // No cap or sign check, so a negative amount lowers it.
            Experience += experience;
        }
    }
}
