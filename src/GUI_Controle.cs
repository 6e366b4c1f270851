using UnityEngine;

/// <summary>
/// The card scene's screen: shows one board card at a time, the stored coins and the alerts.
/// </summary>
public class GUI_Controle : MonoBehaviour {
	public static GUI_Controle instance;

	public GameObject[] cards;
	public GameObject totalCoint;
	public GameObject buyCoinAlert;
	public GameObject buyTrickAlert;
	public TextMesh buyTrickPrice;
	public GameObject buyTrickSuccessAlert;

	private int currentCard = 0;

	public void Awake () {
		instance = this;
	}

	void Start () {
		totalCoint.GetComponent<TextMesh>().text = Common.getCoins().ToString();
		// Boards are bought in order, so the saved board and those before it are owned, and the
		// card after the last owned one is unlocked.
		int owned = (int)BoardManagement.instance.loadCurrentBoard();
		for(int i = 0; i < cards.Length && i <= owned; i++){
			cards[i].transform.FindChild("ApproveImg").gameObject.SetActive(i < owned);
			cards[i].transform.FindChild("LockImg").gameObject.SetActive(false);
			cards[i].transform.FindChild("TransparentLock").gameObject.SetActive(false);
		}
	}

	public void next(){
		showCard(currentCard + 1);
	}

	public void previous(){
		showCard(currentCard - 1);
	}

	/// <summary>
	/// Paging stops at the first and the last card.
	/// </summary>
	void showCard(int index){
		if(index < 0 || index >= cards.Length){
			return;
		}
		cards[currentCard].SetActive(false);
		currentCard = index;
		cards[currentCard].SetActive(true);
	}

	public void showBuyCoinAlert(){
		buyCoinAlert.SetActive(true);
	}

	public void hideBuyCoinAlert(){
		buyCoinAlert.SetActive(false);
	}

	public void showBuyTrickAlert(int coinNeed){
		buyTrickPrice.text = coinNeed.ToString();
		buyTrickAlert.SetActive(true);
	}

	public void hideBuyTrickAlert(){
		buyTrickAlert.SetActive(false);
	}

	public void showBuyTrickSuccessAlert(){
		buyTrickSuccessAlert.SetActive(true);
	}

	public void hideBuyTrickSuccessAlert(){
		buyTrickSuccessAlert.SetActive(false);
	}
}
