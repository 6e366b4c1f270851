using UnityEngine;

/// <summary>
/// Opens the scenes and remembers the type of the last one it opened.
/// </summary>
public class kSceneManager {
	public static string SOUND = "Sound";

	private static kSceneType previousSceneType;

	/// <summary>
	/// The sound setting, on (1) unless it was saved as 0.
	/// </summary>
	public static bool GetSound(){
		return PlayerPrefs.GetInt(SOUND, 1) != 0;
	}

	public static kSceneType GetPreviousSceneType(){
		return previousSceneType;
	}

	public static void ChangeTopScene(){
		ChangeScene(kSceneType.TopScene);
	}

	/// <summary>
	/// The score is kept as LevelScore for the result scene.
	/// </summary>
	public static void ChangeResultScene(int score){
		PlayerPrefs.SetInt("LevelScore", score);
		ChangeScene(kSceneType.ResultScene);
	}

	public static void ChangeBuyCoinScene(){
		ChangeScene(kSceneType.BuyCoinScene);
	}

	private static void ChangeScene(kSceneType sceneType){
		previousSceneType = sceneType;
		Application.LoadLevel(sceneType.ToString());
	}
}
