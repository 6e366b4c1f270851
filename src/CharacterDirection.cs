/// <summary>
/// The rider's heading; a turn moves it one step toward Left or Right.
/// </summary>
public enum CharacterDirection
{
	Left,
	Forward,
	Right
}
