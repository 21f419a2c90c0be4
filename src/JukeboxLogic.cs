/*
 * Plays one of five music clips on the object's AudioSource, looping the menu music and both
 * gameplay loops but not the intro or ending, and pauses or resumes what is playing.
 */
using UnityEngine;

public class JukeboxLogic : MonoBehaviour {

	public AudioClip menuMusic;
	public AudioClip gameplayIntro;
	public AudioClip gameplayMainLoop;
	public AudioClip gameplayFastLoop;
	public AudioClip gameplayEnding;

	private AudioSource audioSource;

	void Awake () {
		audioSource = gameObject.GetComponent<AudioSource>();
	}

	public void BeginMenuMusic(){
		playClip(menuMusic, true);
	}

	public void GameplayIntro(){
		playClip(gameplayIntro, false);
	}

	public void GameplayMainLoop(){
		playClip(gameplayMainLoop, true);
	}

	public void GameplayFastLoop(){
		playClip(gameplayFastLoop, true);
	}

	public void GameplayEnding(){
		playClip(gameplayEnding, false);
	}

	public void PauseGameplayMusic(){
		audioSource.Pause();
	}

	public void BeginGameplayMusic(){
		// This resumes only what PauseGameplayMusic paused; it never starts a clip.
		audioSource.UnPause();
	}

	private void playClip(AudioClip clip, bool loop){
		audioSource.clip = clip;
		audioSource.loop = loop;
		audioSource.Play();
	}
}
