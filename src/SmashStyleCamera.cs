/*
 * Steers a perspective camera to frame all players during gameplay. Each frame it sets a target Z
 * that fits the players' bounding box plus padding, clamps that Z between the level-wide zoom and
 * minCameraZ, and eases toward it. It then clamps the centre so the view stays inside the level
 * edges, and eases toward that as well. In the main-menu state it does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmashStyleCamera : MonoBehaviour {

		
	
	// consts 
	public const string MAIN_MENU_STATE = "mainMenu";
	public const string GAMEPLAY_STATE = "gameplay";
	
	// internals
	private float maxCameraZ;
	private float levelXCenter;
	private float levelYCenter;

	// exposed variables
	
	public string currentState = MAIN_MENU_STATE;
	
	public float minCameraZ = -11.0f;
	public float GuiEncroachment = .16f;
	public List<Transform> playerTransforms;
	public float playerPadding = 0.7f;
	private float cameraDrag = 40.0f;
	public float leftEdge = -50.0f;
	public float rightEdge = 50.0f;
	public float bottomEdge = -30.0f;
	public float topEdge = 35.0f;

	/// <summary>
	/// Declared but never assigned; the frustum size is computed on demand instead.
	/// </summary>
	float targetFrustumWidth,
        targetFrustumHeight;// how wide we want our camera to be. 
	Camera camera;// our Camera

	/// <summary>
	/// Uses half the vertical field of view in radians, as the frustum formulas need.
	/// </summary>
	private float tanOfHalfFieldOfView { get { return Mathf.Tan (camera.fieldOfView * 0.5f * Mathf.Deg2Rad); } }
	
	public float getFrustumWidth(float distanceFromCamera){
				return getFrustumHeight (distanceFromCamera) * camera.aspect;
	}
	
	private void setFrustumWidth(float targetWidth){
		setFrustumHeight (targetWidth / camera.aspect);
	}
	
	/// <summary>
	/// Visible height at a given distance is 2·d·tan(fov/2). For example, a 60° field of view at
	/// distance 10 gives about 11.55 units.
	/// </summary>
	public float getFrustumHeight (float distanceFromCamera)
	{
				return 2.0f * distanceFromCamera * tanOfHalfFieldOfView;
	}
	
	private void setFrustumHeight(float targetHeight)
	{
		// Moves only along Z. The distance is (height/2)/tan(fov/2), negated because the camera
		// sits on negative Z looking at the z=0 plane.
		transform.position = new Vector3 (transform.position.x, transform.position.y, -(targetHeight / 2) / tanOfHalfFieldOfView);
	}
	
	private float cameraZAtTargetWidth(float targetWidth){
		return cameraZAtTargetHeight (targetWidth) / camera.aspect;
	}
	
	/// <summary>
	/// Inverse of getFrustumHeight. A height of 11.55 at 60° gives a Z of about -10.
	/// </summary>
	private float cameraZAtTargetHeight(float targetHeight){
		return - (targetHeight / 2) / tanOfHalfFieldOfView;
	}
	
	private float UIHeight
	{
		// The share of the visible height covered by the GUI. At a height of 11.55, 0.16 gives
		// about 1.85 units.
		get { return getFrustumHeight(-transform.position.z) * GuiEncroachment; }
	}

	private Vector4 playerBounds {
		get {
			// The sentinels stay unless there are at least two players. The box then spans about
			// 2,000,000 units, so zoom clamps to maxCameraZ and the centre becomes (0,0).
			float leftBound = 999999, rightBound = -999999, lowBound = 999999, highBound = -999999;
			if(playerTransforms.Count>1){
				for(int player = 0; player<playerTransforms.Count; player++){
					Vector3 tempPosition = playerTransforms[player].position;
					leftBound = Mathf.Min(leftBound,tempPosition.x);
					rightBound = Mathf.Max(rightBound,tempPosition.x);
					lowBound = Mathf.Min(lowBound,tempPosition.y);
					highBound = Mathf.Max(highBound,tempPosition.y);
				}
			}
			return new Vector4 (leftBound, rightBound, lowBound, highBound);
		} 
	}

	private Vector2 playerArea {
		get {
			Vector4 playerBounds = this.playerBounds;
			return new Vector2 (Mathf.Abs (playerBounds.y - playerBounds.x), Mathf.Abs (playerBounds.w - playerBounds.z));
		} 
	}

	private Vector3 centerOfPlayers{
		get { 
			Vector4 playerBounds = this.playerBounds;
			return new Vector3((playerBounds.x + playerBounds.y)/2, (playerBounds.z+playerBounds.w)/2, 0.0f);
		}
	}

	/// <summary>
	/// Moves 1/dragDivisor of the way toward the target each call; with 40, a gap of 8 units closes
	/// by 0.2 per frame.
	/// </summary>
	Vector3 fractionOfDistance (Vector3 startLocation, Vector3 endLocation, float dragDivisor) {
		// i can't seem to get smoothDamp to work right, so the distance is divided by dragDivisor instead
		float xDist = (endLocation.x-startLocation.x)/dragDivisor;
		float yDist = (endLocation.y-startLocation.y)/dragDivisor;
		float zDist = (endLocation.z-startLocation.z)/dragDivisor;
		return new Vector3(startLocation.x+xDist, startLocation.y+yDist, startLocation.z+zDist);
	}

	// Use this for initialization
	void Start () {
		camera = gameObject.GetComponent<Camera>();
		
		levelXCenter = (leftEdge + rightEdge) / 2;
		levelYCenter = (bottomEdge + topEdge) / 2;
		// Z values are negative, so Min picks the farther of the two level-wide zooms; this is the
		// outermost zoom allowed.
		maxCameraZ = Mathf.Min(cameraZAtTargetWidth(rightEdge - leftEdge), cameraZAtTargetHeight(topEdge - bottomEdge));

	}

	// Update is called once per frame
	void Update () {
		switch(currentState){
			case MAIN_MENU_STATE:
				break;
			case GAMEPLAY_STATE:
				// snap to player camera targets
				float targetZ;
				// snap to whichever is larger, player width or height
				if(playerArea.x/playerArea.y > camera.aspect){
					targetZ = cameraZAtTargetWidth (playerArea.x * (1 + playerPadding));
				} else {
					targetZ = cameraZAtTargetHeight (playerArea.y * (1 + playerPadding));
				}
				// maxCameraZ is the more negative bound, so this keeps Z between the level-wide
				// zoom and minCameraZ.
				targetZ = Mathf.Clamp(targetZ, maxCameraZ, minCameraZ);
				// Moves 1/40 of the remaining gap each frame, with the same easing as
				// fractionOfDistance.
				targetZ = transform.position.z + (targetZ - transform.position.z) / cameraDrag;
				transform.position = new Vector3 (transform.position.x, transform.position.y, targetZ);

				// clamp position to screen bounds if possible
				float leftCameraX = leftEdge + getFrustumWidth (-transform.position.z) / 2;
				float rightCameraX = rightEdge - getFrustumWidth (-transform.position.z) / 2;
				// The lowest centre is raised by half the GUI height, which leaves room at the
				// bottom for the score display.
				float bottomCameraY = bottomEdge + getFrustumHeight (-transform.position.z) / 2 - UIHeight/2;
				float topCameraY = topEdge - getFrustumHeight (-transform.position.z) / 2;
				float targetX;
				// If the view is wider than the level, no centre fits inside the edges, so the
				// level centre is used.
				if(leftCameraX < rightCameraX) {
					targetX = Mathf.Clamp (centerOfPlayers.x, leftCameraX, rightCameraX);
				} else {
					targetX = levelXCenter;
				}
				float targetY;
				if(bottomCameraY < topCameraY){
					targetY = Mathf.Clamp (centerOfPlayers.y, bottomCameraY, topCameraY);
				} else {
					targetY = levelYCenter;
				}
				Vector3 targetCameraLocation = new Vector3 (targetX, targetY, transform.position.z);
				// Eases X and Y toward the target, keeping the Z just set.
				transform.position = fractionOfDistance(transform.position, targetCameraLocation, cameraDrag);
			break;
		}
	}

}
