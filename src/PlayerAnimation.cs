/*
 * Drives the rider's legacy Animation clips and mirrors each action on the board's BoardAnimation:
 * run, jump, jumpNormal and gameOver each play a rider clip and then forward the same call to the
 * board. init must run first, because it sets up the rider clips, shows one board from boardList
 * chosen by the current board type, and initialises that board's animation. Trick clips for the
 * rider and the board are chosen from the same board type.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{

  public float runTransitionTime;
  Animation thisAnimation;
  GameObject board;
		BoardType boardType;
		
  /// <summary>
  /// Indexed by board type: Default uses slot 0 and Board1 to Board5 use slots 1 to 5, so the array
  /// needs six entries for every type to be reachable.
  /// </summary>
  public GameObject[] boardList;
  BoardAnimation boardAnimation;

  public float slowRunSpeed = 1.0f;
  public float fastRunSpeed = 1.0f;

  public void init()
  {
    thisAnimation = animation;
    thisAnimation["StickNormalRun"].wrapMode = WrapMode.Loop;
    thisAnimation["StickNormalRun"].layer = 0;
    thisAnimation["StickNormalJump"].wrapMode = WrapMode.ClampForever;
    thisAnimation["StickNormalJump"].layer = 1;

    // Hiding every board first leaves only the one chosen below visible.
    foreach (GameObject go in boardList)
    {
      go.SetActive(false);
    }
		
		boardType = BoardManagement.instance.loadCurrentBoard();
		
    if (boardType == BoardType.Board1)
    {
      board = boardList[1];
      boardList[1].SetActive(true);
    }
    if (boardType == BoardType.Board2)
    {
      board = boardList[2];
      boardList[2].SetActive(true);

    }



    if (boardType == BoardType.Board3)
    {
      board = boardList[3];
      boardList[3].SetActive(true);
    }


    if (boardType == BoardType.Board4)
    {
      board = boardList[4];
      boardList[4].SetActive(true);
    }
		
		                if (boardType == BoardType.Board5)
    {
      board = boardList[5];
      boardList[5].SetActive(true);
    }
		

    if (boardType == BoardType.Default)
    {
      board = boardList[0];
      boardList[0].SetActive(true);
    }

    // board is assigned only when the type matches one of the six cases above. The transition time
    // is copied as a float after the board's init, so later changes to the field here do not reach
    // the board.
    boardAnimation = board.GetComponent<BoardAnimation>();
    boardAnimation.init();
    boardAnimation.runTransitionTime = runTransitionTime;
  }

  public void OnDisable()
  {
  }

  public void run()
  {
    thisAnimation.CrossFade("StickNormalRun", runTransitionTime, PlayMode.StopAll);
    boardAnimation.run();
  }

  public void setRunSpeed(float t)
  {
  }

  public void jump()
  {
		// The type is read again on each jump, while the visible board was fixed in init, so the
		// trick clip follows the current board type.
		boardType = BoardManagement.instance.loadCurrentBoard();

    if (boardType == BoardType.Board1)
    {

      thisAnimation.CrossFade("FS360Stick", runTransitionTime, PlayMode.StopAll);
      thisAnimation["FS360Stick"].speed = 1f;
    }

    if (boardType == BoardType.Board2)
    {

      thisAnimation.CrossFade("IndyGrabStick", runTransitionTime, PlayMode.StopAll);
      thisAnimation["IndyGrabStick"].speed = 1f;
    }


    if (boardType == BoardType.Board3)
    {

      thisAnimation.CrossFade("BackFlipStick", runTransitionTime, PlayMode.StopAll);
      thisAnimation["BackFlipStick"].speed = 1f;
    }


    if (boardType == BoardType.Board4)
    {
      thisAnimation.CrossFade("FS360IndyGrabStick", runTransitionTime, PlayMode.StopAll);
      thisAnimation["FS360IndyGrabStick"].speed = 1f;
    }
		
		
		                if (boardType == BoardType.Board5)
    {
      thisAnimation.CrossFade("RodeoStick", runTransitionTime, PlayMode.StopAll);
      thisAnimation["RodeoStick"].speed = 1f;
    }

    if (boardType == BoardType.Default)
    {
      thisAnimation.CrossFade("StickNormalJump", runTransitionTime, PlayMode.StopAll);
      thisAnimation["StickNormalJump"].speed = 1f;
    }
    // The board chooses its own matching clip from that same type.
    boardAnimation.jump();
  }

  public void jumpNormal()
  {
    thisAnimation.CrossFade("StickNormalJump", runTransitionTime, PlayMode.StopAll);
    thisAnimation["StickNormalJump"].speed = 1f;
    boardAnimation.jumpNormal();
  }

  public void gameOver(GameOverType gameOverType)
  {
    thisAnimation.Stop();
    if (gameOverType != GameOverType.Quit)
    {
		if (gameOverType == GameOverType.JumpObstacle){
    		thisAnimation.Play("StickRollover");
		}
		else {		
    		thisAnimation.Play("StickWallHit");
		}
	}

    // This is forwarded even for Quit, where both the rider and the board simply stop.
    boardAnimation.gameOver(gameOverType);
  }

  public void reset()
  {
  }


  public void onPauseGame(bool paused)
  {
    // Only this object's states change here; the board's animation states are left untouched.
    float newSpeed = (paused) ? 0 : 1;
    foreach (AnimationState state in thisAnimation)
      state.speed = newSpeed;
  }

}
