/*
 * Static helpers over PlayerPrefs: a running coin total under the "Coins" key, and purchase
 * records stored by key with each key appended to a semicolon-separated list.
 */
using UnityEngine;

public class Common : MonoBehaviour {
    public static string COIN = "Coins";
	public static string LIST_ORDER_ID = "list_order_id";
    public static void savePurchasedInfo(string key, string info)
    {
		string _listOrderId = PlayerPrefs.GetString(LIST_ORDER_ID, string.Empty);//lay list order đã
		PlayerPrefs.SetString(key, info);// setting order mới

		// An empty list becomes ";key", and a repeated key is appended again rather than skipped.
		PlayerPrefs.SetString(LIST_ORDER_ID, _listOrderId + ";" + key);//ghi order mới
    }

    public static void addCoins(int _coins)
    {
        int currentCoins = getCoins();
        // Read-then-write, so a negative amount lowers the total without a lower bound.
        PlayerPrefs.SetInt(COIN, currentCoins + _coins);
    }

    public static int getCoins()
    {
        return PlayerPrefs.GetInt(COIN, 0);
    }

	public static string getListOrderId()
	{
		return PlayerPrefs.GetString(LIST_ORDER_ID, string.Empty);
	}
}
