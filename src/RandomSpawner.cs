using UnityEngine;
/// <summary>
/// Spawns obstacles and coin groups ahead of the player on a random timer. Each frame Update
/// advances spawnTimer unless the player is dead or the continue screen is up. When the timer
/// reaches spawnTime it picks a prefab at random, sets a position from the player's current
/// platform, and may give up for that frame. A successful spawn parents the copy under the
/// platform's parent, resets the timer, and sets a new interval from the player's speed.
/// </summary>
public class RandomSpawner : MonoBehaviour {
	GameObject objectToSpawn;
	public float horizontalOffset = 10f;
	public float minVerticalOffset;
	public float maxVerticalOffset = 12f;
	public float minTimeBetweenSpawns = 3f;
	public float maxTimeBetweenSpawns = 5f;
	float spawnTimer;
	float spawnTime;
	public GameObject Character;
	public GameObject CoinGroup;
	public GameObject SnowMan;
	public GameObject TreeSnow;
	public GameObject Slope;
	// Use this for initialization
	void Start () {
		// With the defaults of 3 and 5 the first interval is a uniform value from 3 to 5 seconds.
		spawnTime = minTimeBetweenSpawns + (UnityEngine.Random.value * (maxTimeBetweenSpawns - minTimeBetweenSpawns));
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerController.instance.isDead || GUIManager.instance.showContinue) return;
		spawnTimer += Time.deltaTime; //Process timer
        // Early returns below do not reset spawnTimer, so a rejected spawn is tried again on the
        // next frame.
        if (spawnTimer >= spawnTime) { //Check for spawn
		Vector3 spawnDir = Character.transform.localPosition;

	    // Integer Range excludes the upper bound, so x is one of 0, 0.3, 0.6 or 0.9.
	    spawnDir.x = Random.Range(0, 4) * 0.3f;
		// Yields 1 to 10: 1–3 SnowMan (30%), 4–5 Slope (20%), 6 CoinGroup (10%), 7–10 TreeSnow
		// (40%).
		int randVal = Random.Range(1, 11);
		if(randVal <= 3)
		{
			objectToSpawn = SnowMan;
		}
		else if(randVal > 3 && randVal <= 5)
		{
			objectToSpawn = Slope;
		}
		else if(randVal == 6)
		{
			objectToSpawn = CoinGroup;
		}
		else
		{
			objectToSpawn = TreeSnow;
		}
		if(PlayerController.instance.currentPlatform.tag == "Platform18" || PlayerController.instance.currentPlatform.tag == "Platform15" || PlayerController.instance.currentPlatform.tag == "Platform16" || PlayerController.instance.currentPlatform.tag == "Platform17")
		{
			// On Platforms 15 to 18 only prefabs tagged Snowman or CoinGroup are placed, at a
			// fixed height.
			if(objectToSpawn.transform.tag != "Snowman" && objectToSpawn.transform.tag != "CoinGroup")
			{
				return;
			}
			if(PlayerController.instance.currentPlatform.tag == "Platform15")
			{
				spawnDir.y = -0.9f;
			}
			else
			{
				spawnDir.y = -1.4f;
			}
			spawnDir.z = Camera.main.transform.localPosition.z + Random.Range(8, 20);
		}
		else if(PlayerController.instance.currentPlatform.tag == "Platform9" || PlayerController.instance.currentPlatform.tag == "Platform10" || PlayerController.instance.currentPlatform.tag == "Platform11" || PlayerController.instance.currentPlatform.tag == "Platform12")
		{
			if(objectToSpawn.transform.tag == "Slope")
			{
				return;
			}
			// Gives x of 0 or -0.4, depending on whether the random number is even.
			spawnDir.x = Random.Range(0, 100) % 2 * -0.4f;
			// Cancels the parent's local y so the object sits at horizontalOffset relative to the
			// spawn parent.
			spawnDir.y = -PlayerController.instance.currentPlatform.transform.parent.transform.localPosition.y + horizontalOffset;
		  spawnDir.z = Camera.main.transform.localPosition.z + Random.Range(15, 30);
		  // Positions beyond z 6 are rejected, so only spawns up to that depth are placed.
		  if(spawnDir.z > 6f)
		  {
			  return;
		  }
		}
		else if(PlayerController.instance.currentPlatform.tag == "Platform8")
		{
			spawnDir.y = -PlayerController.instance.currentPlatform.transform.parent.transform.localPosition.y + horizontalOffset;
		    spawnDir.z = Camera.main.transform.localPosition.z + Random.Range(15, 30);
			// Platform8 also rejects z between -50 and 0.
			if(spawnDir.z > -50 && spawnDir.z < 0)
			{
				return;
			}
		  if(spawnDir.z > 6f)
		  {
			  return;
		  }
		}
		else
		{
			spawnDir.y = -PlayerController.instance.currentPlatform.transform.parent.transform.localPosition.y + horizontalOffset;
		    spawnDir.z = Camera.main.transform.localPosition.z + Random.Range(15, 30);
		  if(spawnDir.z > 6f)
		  {
			  return;
		  }
		}
		if(objectToSpawn.transform.tag == "CoinGroup")
		{
			// Coin groups are lifted 0.3 above the computed height.
			spawnDir.y += 0.3f;
		}
        //Spawn
        GameObject spawnedObj = (GameObject) Instantiate(objectToSpawn);
		spawnedObj.transform.parent = PlayerController.instance.currentPlatform.transform.parent;
		spawnedObj.transform.localPosition = spawnDir;
		spawnedObj.transform.localRotation = objectToSpawn.transform.rotation;
		spawnTimer = 0;
        // For example, speed 4 gives a maximum of 3; with the default minimum of 3 the next
        // interval is exactly 3 seconds.
        maxTimeBetweenSpawns = (10f - PlayerController.instance.speed) / 2f;
        spawnTime = minTimeBetweenSpawns + (UnityEngine.Random.value * 
            (maxTimeBetweenSpawns - minTimeBetweenSpawns));
        }
	}
}
