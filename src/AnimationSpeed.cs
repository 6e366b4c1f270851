using UnityEngine;

public enum AnimationType
{
	SpinCoin,
	SnowJump
}

public class AnimationSpeed : MonoBehaviour {
	public AnimationType animType;
	public float speed;

	// Use this for initialization
	void Start () {
		// Needs an Animation component with a clip named like the enum value.
		if(animType == AnimationType.SpinCoin)
		{
			animation["SpinCoin"].speed = speed;
		}
		if(animType == AnimationType.SnowJump)
		{
			animation["SnowJump"].speed = speed;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
