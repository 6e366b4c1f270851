using UnityEngine;

/// <summary>
/// The game scene's start: begins the run in Start and ends it for the result scene.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager instance;

	public delegate void PauseGameHandler(bool paused);
	public event PauseGameHandler onPauseGame;

	public void Awake () {
		instance = this;
	}

	void Start () {
		DataManager.instance.startGame();
		DataManager.instance.startCount();
		SoundController.ShareInstance.PlayMusic(MusicType.BACKGROUND);
		if(DataManager.instance.checkIsFirstTime()){
			GUIManager.instance.showArrow();
		}
	}

	void OnApplicationPause (bool paused) {
		if(onPauseGame != null){
			onPauseGame(paused);
		}
	}

	public void coinCollected(){
		DataManager.instance.addToCoins(1);
		SoundController.ShareInstance.PlayMusic(MusicType.ITEM);
	}

	/// <summary>
	/// Saves the score, banks the run's coins, turns input off and opens the result scene.
	/// </summary>
	public void gameOver(){
		DataManager.instance.gameOver();
		DataManager.instance.adjustTotalCoins(DataManager.instance.getLevelCoins());
		InputController.instance.gameOver();
		SoundController.ShareInstance.StopMusic(MusicType.BACKGROUND);
		kSceneManager.ChangeResultScene(DataManager.instance.getLevelScore());
	}
}
