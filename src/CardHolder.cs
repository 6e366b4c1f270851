/*
 * Shows or hides every child of the holder at start depending on platform, and keeps its waiting
 * text hidden unless updateText content is later activated elsewhere.
 */
using UnityEngine;

public class CardHolder : MonoBehaviour {
	public TextMesh mWaitingText;

	private bool _isShow;
	public void updateText(string msg) {
		mWaitingText.text = msg;
	}
	void Start () {
		mWaitingText.gameObject.SetActive(false);
		if (Application.platform != RuntimePlatform.Android) {
			showCard(true);

		}else{
			showCard(false);
		}
	}

	public void showCard(bool _show){
		foreach( Transform t in gameObject.transform) {
			t.gameObject.SetActive(_show);
		}
		// Runs after the loop so the waiting text ends hidden even if it is one of the children
		// just activated.
		mWaitingText.gameObject.SetActive(false);
	}

 
	
	// Update is called once per frame
	void Update () {
		
	}
}
