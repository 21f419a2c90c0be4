/*
 * Keeps a fixed pool of hit-effect instances created in Start and hands them out in rotation. With
 * a pool of 10, the eleventh hit reuses the first instance, even if its effect is still playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class HitAnims : MonoBehaviour {

	public GameObject hitAnim;
	private int nextHitAnimIndex = 0;
	private List<HitAnimLogic> anims = new List<HitAnimLogic>();
	public int poolSize = 10;

	// Use this for initialization
	void Start () {
		for(int i = 0; i < poolSize; i++){
			anims.Add (spawnNewHitAnim());
		}
	}

	public void playHitAnim(int indexOfAttackingPlayer, Vector3 targetPosition){
		// nextHitAnimIndex cycles 0..poolSize-1, so the pool must be filled before the first call.
		HitAnimLogic hitAnim = anims[nextHitAnimIndex];
		hitAnim.gameObject.transform.position = targetPosition;
		hitAnim.PlayHitAnim (indexOfAttackingPlayer);
		nextHitAnimIndex++;
		// Wraps back to the first instance after the last one.
		if (nextHitAnimIndex == poolSize) {
			nextHitAnimIndex = 0;
		}

	}

	private HitAnimLogic spawnNewHitAnim(){
		GameObject newHitAnim = Instantiate(hitAnim);
		HitAnimLogic hitAnimLogic = newHitAnim.GetComponent<HitAnimLogic>();

		return hitAnimLogic;
	}

}
