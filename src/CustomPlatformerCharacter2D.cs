using UnityEngine;
using System.Collections.Generic;

public class CustomPlatformerCharacter2D : MonoBehaviour {

	public float maxSpeed = 10f;
	public float jumpSpeed = 15f;
	public float tossMagnitude = 10f;

	public List<HatStackPositionLogic> hats; // bottom hat first
	public float hatStackHeight;
	public int hatsLayerNumber;
	public int hitsLandedThisGame;
	public float playerDir = 1; // 1 facing right, -1 facing left
	public bool clinging; // set by the Clinging trigger while it touches the floor

	public Animator anim;
	public Puppet2D_GlobalControl puppetController;
	public PlayerAudio playerAudio;
	public MultiplayerControl myInputManager;
	public Transform ceilingCheck;

	private Rigidbody2D rb;
	private GameController gameController;
	private Vector3 spawnPosition;

	void Awake () {
		rb = gameObject.GetComponent<Rigidbody2D>();
		playerAudio = gameObject.GetComponent<PlayerAudio>();
		myInputManager = gameObject.GetComponent<MultiplayerControl>();
		ceilingCheck = transform.Find("CeilingCheck");
		gameController = GameObject.Find("GameController").GetComponent<GameController>();
		spawnPosition = transform.position;
	}

	/// <summary>
	/// Lays the stack each frame: the bottom hat at the ceiling check, each other hat hatHeight
	/// above the hat below it.
	/// </summary>
	void Update () {
		for(int i = 0; i < hats.Count; i++)
		{
			Vector3 below = (i == 0) ? ceilingCheck.position : hats[i-1].transform.position;
			float lift = (i == 0) ? 0 : hats[i-1].hatHeight;
			hats[i].setHatPosition(new Vector2(below.x, below.y + lift));
		}
	}

	public void Move(float move, bool jump){
		rb.velocity = new Vector2(move * maxSpeed, rb.velocity.y);
		if(move != 0)
		{
			playerDir = (move > 0) ? 1 : -1;
		}
		if(jump && clinging)
		{
			rb.velocity = new Vector2(rb.velocity.x, jumpSpeed);
		}
	}

	/// <summary>
	/// Tosses every hat from the top of the stack down to index, then reports the drop.
	/// </summary>
	public void tossMyHats(int index){
		for(int i = hats.Count - 1; i >= index; i--)
		{
			HatStackPositionLogic hat = takeHat(i);
			hat.GetComponent<Toss>().tossIt(tossMagnitude);
		}
		gameController.UpdateGameState(GameEvents.HAT_DROPPED, myInputManager.playerNumber);
	}

	public void throwTopHat(float hForce, float vForce){
		HatStackPositionLogic hat = takeHat(hats.Count - 1);
		hat.throwLogic.throwMe(hForce, vForce, this);
		gameController.UpdateGameState(GameEvents.HAT_DROPPED, myInputManager.playerNumber);
	}

	private HatStackPositionLogic takeHat(int index){
		HatStackPositionLogic hat = hats[index];
		hats.RemoveAt(index);
		hatStackHeight -= hat.hatHeight;
		return hat;
	}

	public void resetPosition(){
		transform.position = spawnPosition;
		rb.velocity = Vector2.zero;
	}

	public void setLayer(int layer){
		gameObject.layer = layer;
	}

	public void beginVictoryDance(){
		anim.SetTrigger("Victory");
	}

	public void beginDefeatAnim(){
		anim.SetTrigger("Defeat");
	}
}
