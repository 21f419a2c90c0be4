/*
 * Plays a one-shot hit effect tinted with the attacking player's colour. The sprite is shown for
 * hitAnimSeconds, and the particle burst runs on its own.
 */
using UnityEngine;
using System.Collections;

public class HitAnimLogic : MonoBehaviour {

	public float hitAnimSeconds;

	private SpriteRenderer spriteRenderer;
	private ParticleSystem particleSystem;

	// Use this for initialization
	void Start () {
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		// Both parts start hidden or stopped until PlayHitAnim is called.
		spriteRenderer.enabled = false;
		particleSystem = gameObject.GetComponent<ParticleSystem>();
		particleSystem.Stop ();
	}
	
	public void PlayHitAnim(int indexOfAttackingPlayer) {
		Color newColor = InitialGameSetup.getColor(indexOfAttackingPlayer);
		spriteRenderer.color = newColor;
		spriteRenderer.enabled = true;
		particleSystem.startColor = newColor;
		particleSystem.Play();

		StartCoroutine(WaitAnimEnd());
	}

	public IEnumerator WaitAnimEnd(){
		yield return new WaitForSeconds(hitAnimSeconds);
		// Only the sprite is hidden here; the particle system is not stopped.
		spriteRenderer.enabled = false;
	}

}
