/*
 * Plays the level's music on one AudioSource and switches it between background and battle clips.
 * Other code can pause and resume it. A clip switch changes the clip and restarts playback only
 * when the requested clip differs, so calling the switch every frame does not reset the track.
 * Pause and Resume set the paused flag, which Update checks before it restarts a stopped source.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BackgroundMusic : MonoBehaviour {

    private Boolean mainEnemyAwaked = false;
	private Boolean scareSoundPlaying = false;
    private Boolean paused = false;

    private AudioSource backgroundSoundSource;
	[SerializeField] private AudioClip backgroundClip;
	[SerializeField] private AudioClip battleClip;

	void Start () {
        backgroundSoundSource = GetComponent<AudioSource>();
	}

    void Update() {
        // After the level's first 10 seconds, any frame where the source isn't playing starts it
        // again, unless Pause holds it until Resume.
        if (Time.timeSinceLevelLoad > 10 && !paused && !backgroundSoundSource.isPlaying) {
            backgroundSoundSource.Play();
        }
	}
	
	public void PlayBattleSound() {
	    // A repeat call while the battle clip is already assigned does nothing, so the track keeps
	    // its place.
	    if (backgroundSoundSource.clip != battleClip) {
            backgroundSoundSource.clip = battleClip;
            backgroundSoundSource.Play();
	    }
	}

	public void PlayBackgroundSound() {
	    if (backgroundSoundSource.clip != backgroundClip) {
            backgroundSoundSource.clip = backgroundClip;
            backgroundSoundSource.Play();
	    }
	}

    public void Pause() {
        paused = true;
        backgroundSoundSource.Pause();
    }

    public void Resume() {
        paused = false;
        backgroundSoundSource.Play();
    }
}
