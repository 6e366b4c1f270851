/// <summary>
/// Boards in buy order; BoardManagement saves the value as an int.
/// </summary>
public enum BoardType
{
	Default,
	Board1,
	Board2,
	Board3,
	Board4,
	Board5
}
