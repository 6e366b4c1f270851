/*
 * Plays the skateboard's legacy Animation clips in step with the rider. init caches the Animation
 * component and sets up the run and normal-jump clips, so it must run before any other method.
 * PlayerAnimation calls init and then copies its own runTransitionTime here. jump picks its trick
 * clip from the board type that BoardManagement reports at the moment of the call.
 */
using UnityEngine;

public class LTEvent
{
public int id;
public object data;
public LTEvent(int id, object data)
{
this.id = id;
this.data = data;
}
}

public class BoardAnimation : MonoBehaviour
{

  public float runTransitionTime;
  Animation thisAnimation;

  public void init()
  {
    // Every later method goes through this cached reference, which stays null until init runs.
    thisAnimation = animation;
    // Run loops on layer 0, while the normal jump sits on layer 1 and holds its last frame once it
    // ends.
    thisAnimation["BoardNormalRun"].wrapMode = WrapMode.Loop;
    thisAnimation["BoardNormalRun"].layer = 0;
    thisAnimation["BoardNormalJump"].wrapMode = WrapMode.ClampForever;
    thisAnimation["BoardNormalJump"].layer = 1;
  }

  public void OnDisable()
  {
  }

  public void run()
  {
    thisAnimation.CrossFade("BoardNormalRun", runTransitionTime, PlayMode.StopAll);
  }

  public void jump()
  {
    // Each board type maps to exactly one trick clip; any other type matches no case, and the
    // current animation keeps playing.
    var currentBoardType = BoardManagement.instance.loadCurrentBoard();
    if (currentBoardType == BoardType.Board1)
    {
      thisAnimation.CrossFade("FS360Board", runTransitionTime, PlayMode.StopAll);
      thisAnimation["FS360Board"].speed = 1f;
    }

    if (currentBoardType == BoardType.Board2)
    {
      thisAnimation.CrossFade("IndyGrabBoard", runTransitionTime, PlayMode.StopAll);
      thisAnimation["IndyGrabBoard"].speed = 1f;
    }


    if (currentBoardType == BoardType.Board3)
    {
      thisAnimation.CrossFade("BackFlipBoard", runTransitionTime, PlayMode.StopAll);
      thisAnimation["BackFlipBoard"].speed = 1f;
    }


    if (currentBoardType == BoardType.Board4)
    {
      thisAnimation.CrossFade("FS360IndyGrabBoard", runTransitionTime, PlayMode.StopAll);
      thisAnimation["FS360IndyGrabBoard"].speed = 1f;
    }
		
		                if (currentBoardType == BoardType.Board5)
    {
      thisAnimation.CrossFade("RodeoBoard", runTransitionTime, PlayMode.StopAll);
      thisAnimation["RodeoBoard"].speed = 1f;
    }

    if (currentBoardType == BoardType.Default)
    {
      thisAnimation.CrossFade("BoardNormalJump", runTransitionTime, PlayMode.StopAll);
      thisAnimation["BoardNormalJump"].speed = 1f;
    }

  }

  public void jumpNormal()
  {
    thisAnimation.CrossFade("BoardNormalJump", runTransitionTime, PlayMode.StopAll);
    thisAnimation["BoardNormalJump"].speed = 1f;
  }

  public void gameOver(GameOverType gameOverType)
  {
    // Stopping first clears any run or jump; Quit then leaves the board still, JumpObstacle plays
    // the rollover, and every other type plays the wall hit.
    thisAnimation.Stop();
    if (gameOverType != GameOverType.Quit)
	{
		if (gameOverType == GameOverType.JumpObstacle){
    		thisAnimation.Play("BoardRollover");
		}
		else {
    		thisAnimation.Play("BoardWallHit");
		
		}
	}


  }

  public void reset()
  {
  }


  public void onPauseGame(bool paused)
  {
    // Pausing sets every state's speed to 0 and resuming sets it to 1, so any other speed a state
    // had is not restored.
    float newSpeed = (paused) ? 0 : 1;
    foreach (AnimationState state in thisAnimation)
      state.speed = newSpeed;
  }
}
