/*
 * Singleton that switches level platforms on and off by tag so only the area near the player is
 * active. Awake stores the instance for other scripts to call. When the player enters a platform,
 * enterPlatfrom passes its tag to deactivePlatform. That method hides both cover platforms, then
 * walks platformList once, activating platforms whose tag is in that tag's neighbour set and
 * deactivating the rest. Platform3 and Platform6 can also re-show a cover, depending on
 * PlayerController's facing direction.
 */
using UnityEngine;
public class PlatformController : MonoBehaviour {
	/// <summary>
	/// Set in Awake; the last instance to wake wins if more than one exists.
	/// </summary>
	public static PlatformController instance;
	public GameObject[] platformList;
	public GameObject CoverPlatform3;
	public GameObject CoverPlatform7;

	public void Awake()
	{
		instance = this;
	}

	void Start()
	{
	}

	void Update()
	{
	}

	/// <summary>
	/// Calls Destroy on every entry; the array itself still holds the references afterwards.
	/// </summary>
	public void destroyAllPlatforms()
	{
		foreach(GameObject go in platformList)
		{
			Destroy(go);
		}
	}

	public void enterPlatfrom(string tagName)
	{
		deactivePlatform(tagName);
	}

	/// <summary>
	/// Each branch returns after its loop, so at most one rule applies; a tag with no branch, such
	/// as Platform12, only hides the two covers and leaves every listed platform as it was.
	/// </summary>
	public void deactivePlatform(string tagName)
	{
		// Covers are hidden first on every call so a cover shown for one platform does not stay up
		// after the player moves on.
		CoverPlatform3.SetActive(false);
		CoverPlatform7.SetActive(false);
		if(tagName == "Platform1")
		{
			foreach(var platform in platformList)
			{
				// Kept set for Platform1: itself, Platform2, Platform3 and Platform6.
				if(platform.tag != "Platform1" && platform.tag != "Platform2" && platform.tag != "Platform3" && platform.tag != "Platform6" )
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform3")
		{
			// The Platform3 cover is shown only when the player faces Left at the moment of entry.
			if(PlayerController.instance.getDirection() == CharacterDirection.Left)
			{
				CoverPlatform3.SetActive(true);
			}
			foreach(var platform in platformList)
			{
				// Platform3 is a junction, keeping six platforms including the Platform9 and
				// Platform14 branches.
				if(platform.tag != "Platform2" && platform.tag != "Platform1" && platform.tag != "Platform5" && platform.tag != "Platform3" && platform.tag != "Platform14" && platform.tag != "Platform9")
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform2")
		{
			foreach(var platform in platformList)
			{
				if(platform.tag != "Platform1" && platform.tag != "Platform2" && platform.tag != "Platform3" && platform.tag != "Platform4" )
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform4")
		{
			foreach(var platform in platformList)
			{
				if(platform.tag != "Platform4" && platform.tag != "Platform2" && platform.tag != "Platform6")
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform5")
		{
			foreach(var platform in platformList)
			{
				if(platform.tag != "Platform5" && platform.tag != "Platform8" && platform.tag != "Platform3")
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform6")
		{
			// Same direction check as Platform3, but this shows CoverPlatform7.
			if(PlayerController.instance.getDirection() == CharacterDirection.Left)
			{
				CoverPlatform7.SetActive(true);
			}
			foreach(var platform in platformList)
			{
				if(platform.tag != "Platform1" && platform.tag != "Platform6" && platform.tag != "Platform7" && platform.tag != "Platform4")
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform7")
		{
			foreach(var platform in platformList)
			{
				if(platform.tag != "Platform7" && platform.tag != "Platform6" && platform.tag != "Platform8")
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform8")
		{
			foreach(var platform in platformList)
			{
				// Platform8 keeps both neighbouring routes, Platform15 and Platform18, plus
				// Platform5 and Platform7.
				if(platform.tag != "Platform8" && platform.tag != "Platform15" && platform.tag != "Platform7" && platform.tag != "Platform5" && platform.tag != "Platform18")
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform9")
		{
			foreach(var platform in platformList)
			{
				// Platforms 9 to 14 form a chain whose sets each keep their neighbours; Platform3
				// appears in the sets for Platform9 and Platform14, the two ends.
				if(platform.tag != "Platform9" && platform.tag != "Platform10"  && platform.tag != "Platform3")
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform10")
		{
			foreach(var platform in platformList)
			{
				if(platform.tag != "Platform9" && platform.tag != "Platform10" && platform.tag != "Platform11" )
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform11")
		{
			foreach(var platform in platformList)
			{
				if(platform.tag != "Platform11" && platform.tag != "Platform10" && platform.tag != "Platform12"  && platform.tag != "Platform13")
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform13")
		{
			foreach(var platform in platformList)
			{
				if(platform.tag != "Platform13" && platform.tag != "Platform12"  && platform.tag != "Platform14")
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform14")
		{
			foreach(var platform in platformList)
			{
				if(platform.tag != "Platform14" && platform.tag != "Platform13"  && platform.tag != "Platform3")
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform15")
		{
			foreach(var platform in platformList)
			{
				// Platforms 15 to 18 likewise keep their neighbours, with Platform8 linking
				// Platform15 and Platform18 back to it.
				if(platform.tag != "Platform8" && platform.tag != "Platform15" && platform.tag != "Platform16" )
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform16")
		{
			foreach(var platform in platformList)
			{
				if(platform.tag != "Platform15" && platform.tag != "Platform16" && platform.tag != "Platform17")
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform17")
		{
			foreach(var platform in platformList)
			{
				if(platform.tag != "Platform17" && platform.tag != "Platform16" && platform.tag != "Platform18")
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
		if(tagName == "Platform18")
		{
			foreach(var platform in platformList)
			{
				if(platform.tag != "Platform18" && platform.tag != "Platform17" && platform.tag != "Platform8")
				{
					platform.SetActive(false);
				}
				else
				{
					platform.SetActive(true);
				}
			}
			return;
		}
	} 

	public void preparePlatfrom(string tagName)
	{
	}
}
