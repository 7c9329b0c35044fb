/*
 * Runs the character-selection screen: each choose method stores the selection, shows that
 * character's start button, sets one animator to Selected and the other to Idle, and starts a
 * coroutine that plays that character's two clips in turn. StartGame saves the selection as an int
 * in PlayerPrefs and asks the loading overlay, if present, to load the first level.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Assets._Project.Scripts;

public class CharacterSelectionScene : MonoBehaviour {

	[SerializeField]
	private GameObject archerStartButton, sorceressStartButton;

	[SerializeField]
	private Animator archerAnimator, sorceressAnimator;

	[SerializeField]
	private AudioSource audio;

	[SerializeField]
	private AudioClip sorceressSound, archerSound, sorceressSound2, archerSound2;

	private CharacterSelection selection;
	AsyncOperation async;

	public void SorceressChosen(){
		// Choosing the character already selected returns early, so its animation and sounds do
		// not restart.
		if (selection == CharacterSelection.Sorceress) return;
		selection = CharacterSelection.Sorceress;
		// Stopping coroutines first cancels the other character's pending clips so the two voices
		// never overlap.
		StopAllCoroutines ();
		sorceressStartButton.SetActive (true);

		sorceressAnimator.Play ("Selected");
		archerAnimator.Play ("Idle");

		StartCoroutine (PlaySorceressSounds());
	}

	private IEnumerator PlaySorceressSounds(){
		audio.Stop();
		audio.PlayOneShot (sorceressSound);
		// Waiting for the first clip's length makes the second clip begin once the first ends.
		yield return new WaitForSeconds (sorceressSound.length);
		audio.PlayOneShot (sorceressSound2);
	}

	public void StartGame(){


		PlayerPrefs.SetInt (Constants.ChosenCharacterClass, (int)selection);

		if (Demo_LoadingOverlay.Instance != null) {
			Demo_LoadingOverlay.Instance.LoadScene (Constants.Level1SceneName);
		}

	}

	public void ArcherChosen(){
		if (selection == CharacterSelection.Archer) return;
		selection = CharacterSelection.Archer;
		StopAllCoroutines ();
		archerStartButton.SetActive (true);

		sorceressAnimator.Play ("Idle");
		archerAnimator.Play ("Selected");
		if (audio != null && archerSound != null) {
			StartCoroutine (PlayArcherSound ());
		}
	}

	private IEnumerator PlayArcherSound(){
		audio.Stop();
		yield return new WaitForSeconds (0.93f);
		audio.PlayOneShot (archerSound);
		yield return new WaitForSeconds (archerSound.length);
		audio.PlayOneShot (archerSound2);
	}

	IEnumerator LoadNewScene(string scene)
	{          
		if (async == null)
		{
			async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene, UnityEngine.SceneManagement.LoadSceneMode.Single);            
			async.allowSceneActivation = true;
			while(!async.isDone)
			{
				yield return null;
			}
		}
		yield return null;
	}
}
