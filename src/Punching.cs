using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the character's PunchBox. A punch turns the box's trigger on for punchSeconds;
/// HatPickupLogic knocks off the hats that it touches.
/// </summary>
public class Punching : MonoBehaviour {

	public float punchSeconds = 0.2f;

	private Collider2D punchBox;

	void Awake () {
		punchBox = gameObject.GetComponent<Collider2D>();
	}

	public void punch(){
		StartCoroutine(HoldPunch());
	}

	IEnumerator HoldPunch(){
		punchBox.enabled = true;
		yield return new WaitForSeconds(punchSeconds);
		punchBox.enabled = false;
	}
}
