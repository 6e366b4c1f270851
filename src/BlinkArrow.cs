/*
 * Blinks an arrow once per second, showing it on even counts and hiding it on odd ones. When the
 * counter has run from 100 down to 0, it destroys the arrow.
 */
using UnityEngine;
using System.Collections;

public class BlinkArrow : MonoBehaviour {
	
	public GameObject upArrow;
	private int countDownTime = 100;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(_BlinkArrow());
	}

	IEnumerator _BlinkArrow()
	{
		while ( countDownTime > 0 )
		{
			yield return new WaitForSeconds(1);
			countDownTime--;
			
			if(countDownTime %2 == 0){
				upArrow.SetActive(true);
			}else{
				upArrow.SetActive(false);
			}
			Debug.Log("_BlinkArrow " + countDownTime );
		}
		if (countDownTime == 0){
			Destroy(upArrow);
		}
		Debug.Log("_BlinkArrow done");
		
		yield return null;
	}
}
