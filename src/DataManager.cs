/*
 * Tracks the running score and the coins collected in this run, and keeps the coin total, high
 * score, continue cost and a first-run flag in PlayerPrefs. startGame subscribes to the game
 * manager's pause event and resets the counters. startCount launches scoreTimer by name, and
 * onPauseGame and gameOver stop it by the same name; StopCoroutine with a string only stops
 * coroutines that were started with a string. Each tick adds elapsed time multiplied by scoreMult
 * and pushes the rounded score to the GUI.
 */
using UnityEngine;
using System.Collections;

public class DataManager : MonoBehaviour {
	public static DataManager instance;
	public float scoreMult;

	private float score;
	private int totalCoins;
	private int levelCoins;

	public void Awake () {
		instance = this;
	}
	
	// Use this for initialization
	public void Start () {
		score = 0;
		levelCoins = 0;
		totalCoins = PlayerPrefs.GetInt("Coins", 0);
	}

	public void startGame(){
		GameManager.instance.onPauseGame += onPauseGame;
		reset();
	}

	private IEnumerator scoreTimer(){
		var scoreWait = new WaitForSeconds(0.1f);
		var prevTime = Time.time;
		while(true){
			yield return scoreWait;
			// Uses the real elapsed time rather than the nominal 0.1 s, so with scoreMult 10 a
			// 0.12 s gap adds 1.2.
			score += (Time.time - prevTime) * scoreMult;
			prevTime = Time.time;
			GUIManager.instance.updateScoreLabel(Mathf.RoundToInt(score));
		}
	}
    
	public void addToCoins(int amount){
		levelCoins += amount;
		GUIManager.instance.updateCoinLabel(levelCoins);
		Debug.Log("---------Coin " + levelCoins);
	}

	public int getLevelCoins(){
		return levelCoins;
	}

	public void setLevelCoins(int coins){
		levelCoins = coins;
	}

	public void adjustTotalCoins(int amount){
		PlayerPrefs.SetInt("Coins", getTotalCoins() + amount);
	}

	public int getTotalCoins(){
		return PlayerPrefs.GetInt("Coins", 0);
	}

	public int getHighScore(){
		return PlayerPrefs.GetInt("HighScore", 0);
	}

	public int getLevelScore(){
		return Mathf.RoundToInt(score);
	}

	public void setLevelScore(int amount){
		score += amount;
	}

	public void gameOver(){
		StopCoroutine("scoreTimer");
		GameManager.instance.onPauseGame -= onPauseGame;
		PlayerPrefs.SetInt("LevelScore", Mathf.RoundToInt(score));
		if(score > getHighScore()){
			PlayerPrefs.SetInt("HighScore", Mathf.RoundToInt(score));
		}
		Debug.Log("gameOver ---------Coin " + totalCoins + "Score" + getHighScore());
	}

	public void reset(){
		score = 0;
		levelCoins = 0;
		GUIManager.instance.updateCoinLabel(levelCoins);
		GUIManager.instance.updateScoreLabel(Mathf.RoundToInt(score));
	}

	public bool buyBoard(int coinNeed){
		if(getTotalCoins() >= coinNeed){
			Debug.Log("buy success board 1");
			return true;
		}
		Debug.Log("need more coin");
		return false;
	}

	public int getDeadCountCoins(){
		return PlayerPrefs.GetInt("deadCoins", 20);
	}
	
	public void setDeadCountCoins(){
		// The continue cost doubles on each use, 20 then 40 then 80; resetDeadCountCoins restores
		// 20.
		PlayerPrefs.SetInt("deadCoins", getDeadCountCoins() * 2);
	}

	public void resetDeadCountCoins(){
		PlayerPrefs.SetInt("deadCoins", 20);
	}

	public void onPauseGame(bool paused){
		if(paused){
			StopCoroutine("scoreTimer");
		}else{
			// Scoring stays stopped while the continue countdown is pending; DoCountdown clears
			// showContinue before it unpauses.
			if(!GUIManager.instance.showContinue){
				StartCoroutine("scoreTimer");
			}
		}
	}

	public void startCount(){
		StartCoroutine("scoreTimer");
	}

	public bool checkIsFirstTime(){
		// Returns true only on the first call ever, because it writes the flag before returning.
		if(PlayerPrefs.GetInt("firstTime", 0) == 0){
			PlayerPrefs.SetInt("firstTime", 1);
			return true;
		}else{
			return false;
		}
	}
}
