using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AwardMusic : MonoBehaviour {

    [SerializeField] private BackgroundMusic backgroundSound;
    private AudioSource awardSoundSource;
    private Coroutine resumeCoroutine;

    public static AwardMusic Instance { get; private set; }

	void Start () {
	    // Instance is assigned only in Start, so calls made earlier see no instance.
	    Instance = this;
	    awardSoundSource = GetComponent<AudioSource>();
	}

    /// <summary>
    /// Pauses the background music for the length of the clip. A new call replaces the resume
    /// that an earlier one scheduled.
    /// </summary>
    public void PlaySound(AudioClip clip) {
        backgroundSound.Pause();
        awardSoundSource.clip = clip;
        awardSoundSource.Play();

        if (resumeCoroutine != null) {
            StopCoroutine(resumeCoroutine);
        }
        resumeCoroutine = StartCoroutine(ResumeBackground(clip.length));
    }

    IEnumerator ResumeBackground(Single delay) {
        yield return new WaitForSeconds(delay);
        backgroundSound.Resume();
    }
}
