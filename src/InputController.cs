/*
 * Turns a single touch's swipes and named input buttons into PlayerController calls to jump,
 * change lane and turn. Swipes are measured from an anchor touch position. gameOver disables the
 * component so Update stops reading input.
 */
using UnityEngine;

public class InputController : MonoBehaviour {
	public static InputController instance;

	private Vector2 touchStartPosition;
	private PlayerController playerController;

	public Vector2 swipeDistance = new Vector2(30f, 30f);
	public float swipeSensitivty = 2f;

	public void Awake(){
		instance = this;
	}

	// Use this for initialization
	public void Start () {
		playerController = PlayerController.instance;
		touchStartPosition = Vector2.zero;
		this.enabled = true;
	}

	public void gameOver(){
		this.enabled = false;
	}

	// Update is called once per frame
	public void Update () {
		if(Input.touchCount == 1){
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began)
				touchStartPosition = touch.position;
			else if(touch.phase == TouchPhase.Moved){
				Vector2 dir = touch.position - touchStartPosition;
				// Avoids a division by zero for a purely vertical drag.
				if (dir.x == 0f)
					dir.x = 1f;
				
				// Compares vertical to horizontal travel: with sensitivity 2, a ratio above 2
				// counts as vertical and one below 0.5 as horizontal, and anything in between is
				// ignored.
				float tangent = Mathf.Abs(dir.y / dir.x);
				if(tangent > swipeSensitivty && Mathf.Abs(dir.y) > swipeDistance.y){
					if(dir.y > 0f)
						playerController.jump();

					// Re-anchors after any vertical swipe, including a downward one that does
					// nothing.
					touchStartPosition = touch.position;
				}else if(tangent < (1f / swipeSensitivty) && Mathf.Abs(dir.x) > swipeDistance.x){
					playerController.turn(dir.x > 0f, true);
				}
			}
		}

		if(Input.GetButtonUp("Jump")){
			playerController.jump();
		}

		if(Input.GetButtonUp("Left")){
			playerController.left();
		}

		if(Input.GetButtonUp("Right")){
			playerController.right();
		}else if(Input.GetButtonUp("LeftTurn")){
			playerController.turn(false, true);
		}else if(Input.GetButtonUp("RightTurn")){
			playerController.turn(true, true);
		}
	}
}
