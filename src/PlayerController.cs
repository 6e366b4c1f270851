using UnityEngine;

/// <summary>
/// Rides the rider forward with the main camera keeping its offset behind, and handles the input
/// that InputController hands on and the triggers it rides into.
/// </summary>
public class PlayerController : MonoBehaviour {
	public static PlayerController instance;

	public GameObject currentPlatform;
	public float speed = 3f;
	public float maxSpeed = 8f;
	public float acceleration = 0.1f;
	public float jumpSpeed = 5f;
	public float gravity = 10f;
	public float laneWidth = 0.3f;
	public int laneCount = 4;
	public bool isDead = false;

	private PlayerAnimation playerAnimation;
	private CharacterDirection direction = CharacterDirection.Forward;
	private Vector3 cameraOffset;
	private float groundY;
	private float verticalSpeed;
	private bool inAir = false;
	private bool onSlope = false;
	private GameObject obstacle;

	public void Awake () {
		instance = this;
	}

	void Start () {
		playerAnimation = GetComponent<PlayerAnimation>();
		playerAnimation.init();
		playerAnimation.run();
		GameManager.instance.onPauseGame += playerAnimation.onPauseGame;
		// Only the board that init showed has its clips set up; it pauses by its own handler.
		foreach(GameObject board in playerAnimation.boardList){
			if(board.activeSelf){
				GameManager.instance.onPauseGame += board.GetComponent<BoardAnimation>().onPauseGame;
			}
		}
		cameraOffset = Camera.main.transform.position - transform.position;
		groundY = transform.localPosition.y;
	}

	void Update () {
		// No riding after a crash, nor until the continue countdown ends.
		if(isDead || GUIManager.instance.showContinue) return;
		speed = Mathf.Min(maxSpeed, speed + acceleration * Time.deltaTime);
		Vector3 position = transform.localPosition;
		position.z += speed * Time.deltaTime;
		if(inAir){
			verticalSpeed -= gravity * Time.deltaTime;
			position.y += verticalSpeed * Time.deltaTime;
			if(position.y <= groundY){
				position.y = groundY;
				inAir = false;
				playerAnimation.run();
			}
		}
		transform.localPosition = position;
		Camera.main.transform.position = transform.position + cameraOffset;
	}

	/// <summary>
	/// A jump made on a slope is a trick with the saved board's clips and a score bonus.
	/// </summary>
	public void jump(){
		if(isDead || inAir) return;
		inAir = true;
		verticalSpeed = jumpSpeed;
		if(onSlope){
			playerAnimation.jump();
			SoundController.ShareInstance.PlayMusic(MusicType.JUMPTRICK);
			GUIManager.instance.updateScoreBonus();
		}else{
			playerAnimation.jumpNormal();
			SoundController.ShareInstance.PlayMusic(MusicType.JUMP);
		}
	}

	public void left(){
		changeLane(-1);
	}

	public void right(){
		changeLane(1);
	}

	void changeLane(int step){
		if(isDead) return;
		Vector3 position = transform.localPosition;
		position.x = Mathf.Clamp(position.x + step * laneWidth, 0f, (laneCount - 1) * laneWidth);
		transform.localPosition = position;
	}

	public void turn(bool toRight, bool withSound){
		if(isDead) return;
		if(toRight && direction != CharacterDirection.Right){
			direction++;
		}else if(!toRight && direction != CharacterDirection.Left){
			direction--;
		}
		Debug.Log("turn " + direction);
		if(withSound){
			SoundController.ShareInstance.PlayMusic(MusicType.TURN);
		}
	}

	public CharacterDirection getDirection(){
		return direction;
	}

	void OnTriggerEnter (Collider other) {
		if(isDead) return;
		if(other.tag.StartsWith("Platform")){
			currentPlatform = other.gameObject;
			PlatformController.instance.enterPlatfrom(other.tag);
		}else if(other.CompareTag("Slope")){
			onSlope = true;
		}else if(other.CompareTag("Tree")){
			crash(other.gameObject, GameOverType.WallHit);
		}else if(other.CompareTag("Snowman") && !inAir){
			crash(other.gameObject, GameOverType.JumpObstacle);
		}
	}

	void OnTriggerExit (Collider other) {
		if(other.CompareTag("Slope")){
			onSlope = false;
		}
	}

	void crash(GameObject hit, GameOverType gameOverType){
		isDead = true;
		obstacle = hit;
		playerAnimation.gameOver(gameOverType);
		SoundController.ShareInstance.PlayMusic(MusicType.GAMEOVER);
		GUIManager.instance.updateContinuePanelLabels();
		GUIManager.instance.showContinuePanel();
	}

	/// <summary>
	/// After a paid continue: the obstacle that was hit is gone and the rider runs again.
	/// </summary>
	public void resume(){
		Destroy(obstacle);
		isDead = false;
		playerAnimation.run();
	}

	/// <summary>
	/// Skip: the rider quits and the run ends.
	/// </summary>
	public void gameOver(){
		isDead = true;
		playerAnimation.gameOver(GameOverType.Quit);
		GameManager.instance.gameOver();
	}
}
