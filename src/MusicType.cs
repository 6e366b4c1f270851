/// <summary>
/// Sounds that PlayerController and GameManager ask SoundController to play or stop.
/// </summary>
public enum MusicType
{
	BACKGROUND,
	ITEM,
	JUMP,
	JUMPTRICK,
	TURN,
	GAMEOVER
}
