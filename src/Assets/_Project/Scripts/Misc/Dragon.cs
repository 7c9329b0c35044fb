using System.Collections;
using UnityEngine;

namespace Assets._Project.Scripts.Misc
{
	public class Dragon : MonoBehaviour
	{
		/// <summary>
		/// The particle system that FireBreath watches for hits on the Player.
		/// </summary>
		[SerializeField]
		private ParticleSystem breath;
		[SerializeField]
		private AudioClip growl;

		public void FireBreath(float seconds)
		{
			breath.Play();
			StartCoroutine(StopBreath(seconds));
		}

		IEnumerator StopBreath(float seconds)
		{
			yield return new WaitForSeconds(seconds);
			breath.Stop();
		}

		public void Growl()
		{
			AudioSource.PlayClipAtPoint(growl, transform.position);
		}
	}
}
