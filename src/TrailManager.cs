/*
 * Controls a trail renderer on the hat layer that starts disabled. disableTrailForOneMoment clears
 * the trail by setting its lifetime to zero, then restores it to 0.15 seconds after 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class TrailManager : MonoBehaviour {

	public TrailRenderer myTrail;

	// Use this for initialization
	void Start () {
		myTrail = gameObject.GetComponent<TrailRenderer>();
		myTrail.sortingLayerName = "Hats";
		myTrail.enabled = false;	
	}

	public void disableTrailForOneMoment(){
		myTrail.time = 0;
		StartCoroutine(turnTrailBackOn());
	}

	IEnumerator turnTrailBackOn(){
		yield return new WaitForSeconds (0.1f);
		myTrail.time = 0.15f;
	}

}
