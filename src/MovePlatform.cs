/*
 * Moves its object toward negative z at speed units per second.
 */
using UnityEngine;

public class MovePlatform : MonoBehaviour {
	public float speed = 4f;

	// Use this for initialization
	void Start () {
	
	}

	void FixedUpdate () {
		transform.position += Vector3.back * Time.deltaTime * speed;
	}
}
