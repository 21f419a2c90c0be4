/*
 * Plays a given clip as a one-shot on the object's AudioSource, leaving its main clip alone.
 */
using UnityEngine;

public class PlayerAudio : MonoBehaviour {

	public AudioClip PickupHat;
	public AudioClip PunchHit;

	private AudioSource audioSource;

	void Awake () {
		audioSource = gameObject.GetComponent<AudioSource>();
	}

	public void playSound(AudioClip clip){
		audioSource.PlayOneShot(clip);
	}
}
