using UnityEngine;

public class HideMeshrendere : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Only drawing is turned off at start; the object itself stays active in the scene.
        this.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
