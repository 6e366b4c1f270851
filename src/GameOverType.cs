/// <summary>
/// How a run ended; PlayerController passes it to playerAnimation.gameOver.
/// </summary>
public enum GameOverType
{
	JumpObstacle,
	WallHit,
	Quit
}
