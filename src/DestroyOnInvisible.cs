/*
 * Destroys its object once the object falls behind the main camera along z.
 */
using UnityEngine;

public class DestroyOnInvisible : MonoBehaviour {

	void Update(){
		if(transform.localPosition.z < Camera.main.transform.localPosition.z){
			Destroy(gameObject);	
		}
	}

	void OnBecameInvisible(){
		Debug.Log("OnBecameInvisible");
	}
}
