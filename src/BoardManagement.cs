using UnityEngine;

/// <summary>
/// Keeps the board in use in PlayerPrefs; it stays Default until one is bought.
/// </summary>
public class BoardManagement : MonoBehaviour {
	public static BoardManagement instance;
	public static string CURRENT_BOARD = "CurrentBoard";

	public void Awake () {
		instance = this;
	}

	public BoardType loadCurrentBoard(){
		return (BoardType)PlayerPrefs.GetInt(CURRENT_BOARD, (int)BoardType.Default);
	}

	public void saveCurrentBoard(BoardType boardType){
		PlayerPrefs.SetInt(CURRENT_BOARD, (int)boardType);
	}
}
