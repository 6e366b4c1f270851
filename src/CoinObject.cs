/*
 * When a collider on the Player layer enters this trigger, it reports the coin to the game manager
 * and destroys the coin.
 */
using UnityEngine;

public class CoinObject : MonoBehaviour {
	private int playerLayer;
	private GameManager gameManager;
	
	public void Awake () {
		playerLayer = LayerMask.NameToLayer("Player");
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.layer == playerLayer){
			GameManager.instance.coinCollected();
			Destroy(gameObject);
		}
	}
}
