/*
 * Drives the in-run HUD labels, the continue/skip popup with its buy-coin alert, a resume
 * countdown, a score-bonus flash and the tutorial arrows. showContinuePanel pauses scoring and
 * raises the popup, which OnGUI draws and which Update also answers through touch raycasts.
 * continueClick charges the current continue cost, doubles it, resumes the player and runs
 * DoCountdown, which restarts scoring only when it finishes. When coins fall short, an alert
 * offers a buy-coin scene that replaces the main camera until it is closed. Layout scales from a
 * 720×1280 reference.
 */
using UnityEngine;
using System.Collections;

public class GUIManager : MonoBehaviour {
	public static GUIManager instance;

	public GameObject lbl_coin;
	public GameObject lbl_score;
	public GameObject lbl_totalCoinCont;
	public GameObject lbl_coinCont;
	
	public GameObject countdownLbl;
	public GameObject scoreBonusLbl;
	
	public GameObject ContinuePanel;
	/// <summary>
	/// Stays true from the popup until the countdown ends, which keeps onPauseGame from restarting
	/// the score; isShowContinuePopup drops as soon as the continue is paid.
	/// </summary>
	public bool showContinue = false;
	public bool isShowContinuePopup = false;
    public bool showBuyCoinPopup = false;
    public bool isShowBuyCoinScene = false;
    public GameObject BuyCoinPrefab;
    private GameObject BuyCoinInstance;
    public GameObject popUpBuyCoinAlert;
    private Camera mainCamera;
    public GameObject leftArrow, rightArrow, upArrow, slopeFisrt;
	
	/// <summary>
	/// Starts at 4 so the label reads 3, 2, 1 and 0 before hiding; DoCountdown restores it to 4.
	/// </summary>
	private int count = 4;
	private int countTimeBonusScore = 2;
	private int countDownTime = 20;
    private float ratioX;
    private float ratioY;

    public GUIStyle continueBackgroundStyle;
    public GUIStyle buyCoinAlertBacgroundStyle;
    public GUIStyle continueBtnStyle;
    public GUIStyle skipBtnStyle;
    public GUIStyle totalCoinStyle;
    public GUIStyle youHaveTxtStyle;
    public GUIStyle sureBtnStyle;
    public GUIStyle laterBtnStyle;

	public void Awake () {
		instance = this;
	}

	void Start () {
		DataManager.instance.resetDeadCountCoins();

        mainCamera = Camera.main;

        // Scale factors against a 720×1280 layout; for example, 1080×1920 gives 1.5 for both.
        ratioX = Screen.width / 720f;
        ratioY = Screen.height / 1280f;
        Debug.Log("start ratio"+ratioX+ratioY+"----" + Mathf.RoundToInt(ratioX));
        
        // Uses the rounded ratio, so a 1080-wide screen (1.5) doubles these sizes.
        youHaveTxtStyle.fontSize *= Mathf.RoundToInt(ratioX);

        totalCoinStyle.fontSize *= Mathf.RoundToInt(ratioX);
        totalCoinStyle.padding.right *= Mathf.RoundToInt(ratioX);

        continueBtnStyle.fontSize *= Mathf.RoundToInt(ratioX);
        continueBtnStyle.padding.right *= Mathf.RoundToInt(ratioX);
    }

    /*--------------------------
     INPUT
    --------------------------*/
    void Update()
    {
        if(Input.touchCount == 1)
        {
	        RaycastHit hit;
	        Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            Debug.Log("Selected1======--", this);
	        // Acts only on the press frame reported by GetMouseButtonDown(0), and only on
	        // colliders in the Button layer. Each tag calls the same handler as the matching OnGUI
	        // button.
	        if (Physics.Raycast (ray, out hit) && Input.GetMouseButtonDown(0) && hit.transform.gameObject.layer == LayerMask.NameToLayer("Button"))
	        {
                Debug.Log("Selected2=====--", this);
		        if (hit.transform.CompareTag("ContinueBtn"))
		        {
                    Debug.Log("Selected3====--", this);
			        continueClick();
		        }
		        if (hit.transform.CompareTag("SkipBtn"))
		        {
			        skipClick();
		        }
                if (hit.transform.CompareTag("Later"))
		        {
			        hideBuyCoinAlert();
		        }
                if (hit.transform.CompareTag("Sure"))
		        {
			        showBuyCoin();
		        }
                if (hit.transform.CompareTag("BackBtn"))
		        {
			        hideBuyCoin();
		        }
	        }
        }
    }

	public void updateCoinLabel(int coinCount){
		lbl_coin.GetComponent<TextMesh>().text = coinCount.ToString();
	}
	
	public void updateScoreLabel(int score){
		lbl_score.GetComponent<TextMesh>().text = score.ToString();
	}
	
	public void updateContinuePanelLabels(){
		lbl_totalCoinCont.GetComponent<TextMesh>().text = DataManager.instance.getTotalCoins().ToString();
		lbl_coinCont.GetComponent<TextMesh>().text = DataManager.instance.getDeadCountCoins().ToString();
	}
	
	public void showContinuePanel(){
		showContinue = true;
		isShowContinuePopup = true;
		DataManager.instance.onPauseGame(true);
	}
	
	public void skipClick(){
		Debug.Log("skipClick--", this);
		PlayerController.instance.gameOver();
	}
	
	public void continueClick(){
        // With too few total coins for the current continue cost, for example 15 coins against a
        // cost of 20, the buy-coin alert opens instead.
        if(DataManager.instance.getTotalCoins() < DataManager.instance.getDeadCountCoins())
        {
            
            showBuyCoinAlert();
        }
        else
        {
		    Debug.Log("continueClick--", this);
		    // The cost is charged at its current value before setDeadCountCoins doubles it, so
		    // paying 20 makes the next continue cost 40; run coins also reset to 0.
		    if(showContinue){
                isShowContinuePopup = false;
			    DataManager.instance.setLevelCoins(0);
			    DataManager.instance.adjustTotalCoins(-DataManager.instance.getDeadCountCoins());
			    DataManager.instance.setDeadCountCoins();
                PlayerController.instance.resume();
			    StartCoroutine(DoCountdown());
		    }
        }
	}

    public void showBuyCoinAlert()
    {
        showBuyCoinPopup = true;
    }
    public void hideBuyCoinAlert()
    {
        showBuyCoinPopup = false;
    }
    public void showBuyCoin()
    {
        isShowBuyCoinScene = true;
        // Spawns the buy-coin scene at z -1 and disables the main camera; hideBuyCoin reverses
        // both and also closes the alert.
        BuyCoinInstance = Instantiate(BuyCoinPrefab,new Vector3(0,0,-1),Quaternion.identity)as GameObject;
        mainCamera.transform.gameObject.SetActive(false);
    }
    public void hideBuyCoin()
    {
        isShowBuyCoinScene = false;
        mainCamera.transform.gameObject.SetActive(true);
        Destroy(BuyCoinInstance);
        hideBuyCoinAlert();
    }
    void OnGUI()
    {
        // Draws nothing while the buy-coin scene is up; otherwise the alert takes the place of the
        // continue panel while showBuyCoinPopup is set.
        if (isShowContinuePopup && !isShowBuyCoinScene)
        {
            if(showBuyCoinPopup)
            {
                // Positions and widths scale by ratioX, and some heights by ratioY; the alert's
                // buttons are shrunk to 80% of their 265×84 base.
                GUI.Box(new Rect(Screen.width/2-661*ratioX/2, 300*ratioX, 661*ratioX, 309*ratioY),string.Empty, buyCoinAlertBacgroundStyle);
			    if(GUI.Button(new Rect(Screen.width/2 - 250*ratioX, 430*ratioX, 265*ratioX*0.8f, 84*ratioX*0.8f),string.Empty,sureBtnStyle))
			    {
                    showBuyCoin();
			    }
			    if(GUI.Button(new Rect(Screen.width/2-250*ratioX, 510*ratioX, 265*ratioX*0.8f, 84*ratioX*0.8f),string.Empty, laterBtnStyle))
			    {
                    hideBuyCoinAlert();
			    }
            }
            else
            {
                GUI.Box(new Rect(Screen.width/2-661*ratioX/2, 300*ratioX, 661*ratioX, 309*ratioY),string.Empty, continueBackgroundStyle);
                GUI.Label(new Rect(70*ratioX, 400*ratioX, 70*ratioX, 70*ratioY),"所持数:", youHaveTxtStyle);
                GUI.Label(new Rect(570*ratioX, 410*ratioX, 50*ratioX, 50*ratioY),DataManager.instance.getTotalCoins().ToString(), totalCoinStyle);
			    // The continue button's caption is the current continue cost.
			    if(GUI.Button(new Rect(Screen.width/2 - 295*ratioX, 480*ratioX, 265*ratioX, 84*ratioX),DataManager.instance.getDeadCountCoins().ToString(), continueBtnStyle))
			    {
				    continueClick();
			    }
			    if(GUI.Button(new Rect(Screen.width/2+30*ratioX, 480*ratioX, 265*ratioX, 84*ratioX),string.Empty, skipBtnStyle))
			    {
				    skipClick();
			    }
            }
		}
	}

	IEnumerator DoCountdown()
	{
		while ( count > 0 )
		{
			yield return new WaitForSeconds(1);
			count--;
			countdownLbl.SetActive(true);
			countdownLbl.GetComponent<TextMesh>().text = count.ToString();
			Debug.Log("Countdown " + count );
		}
		// Resets count for the next continue and clears showContinue first, so onPauseGame(false)
		// actually restarts the score timer.
		if (count == 0){
			countdownLbl.SetActive(false);
			count = 4;
			showContinue = false;
			DataManager.instance.onPauseGame(false);
		}
		Debug.Log("Countdown done");
		yield return null;
	}


	IEnumerator ShowScoreBonusLabel()
	{
		// The bonus per tick depends on the current board and is 50 for any other value; Board3,
		// for example, adds 300 twice, 600 in all, over two seconds.
		int scoreBonus = 50;
		BoardType boardType = BoardManagement.instance.loadCurrentBoard();
		if(boardType == BoardType.Board1)
		{
			scoreBonus = 100;
		}
		if(boardType == BoardType.Board2)
		{
			scoreBonus = 200;
		}
		if(boardType == BoardType.Board3)
		{
			scoreBonus = 300;
		}
		if(boardType == BoardType.Board4)
		{
			scoreBonus = 400;
		}
		if(boardType == BoardType.Board5)
		{
			scoreBonus = 500;
		}
		
		// countTimeBonusScore is a shared field that is reset only at the end, so overlapping
		// calls draw on one count.
		while ( countTimeBonusScore > 0 )
		{
			yield return new WaitForSeconds(1);
			countTimeBonusScore--;
			scoreBonusLbl.SetActive(true);
			scoreBonusLbl.GetComponent<TextMesh>().text = "+" + scoreBonus.ToString();
			DataManager.instance.setLevelScore(scoreBonus);
			Debug.Log("Countdown Score Bonus " + count );
		}
		if (countTimeBonusScore == 0){
			scoreBonusLbl.SetActive(false);
			countTimeBonusScore = 2;
		}
		Debug.Log("Countdown Score Bonus done");
		yield return null;
	}

	public void updateScoreBonus()
	{
		StartCoroutine(ShowScoreBonusLabel());
	}

	/* Tutorial Arrow */
	IEnumerator BlinkArrow()
	{
		// Ticks every half second from 20, so the arrows blink for about 10 seconds; the side
		// arrows show only while the camera's local z is above -13.
		while ( countDownTime > 0 )
		{
			yield return new WaitForSeconds(0.5f);
			countDownTime--;
			if(countDownTime %2 == 0){
					if(mainCamera.transform.localPosition.z > -13f){
						leftArrow.SetActive(true);
						rightArrow.SetActive(true);
					}
				upArrow.SetActive(true);
			}else{
				leftArrow.SetActive(false);
				rightArrow.SetActive(false);
				upArrow.SetActive(false);
			}
			Debug.Log("Countdown " + countDownTime );
		}
		// Removes the side arrows and the slope object; upArrow is not destroyed here and stays
		// visible from the final even tick.
		if (countDownTime == 0){
			Destroy(leftArrow);
			Destroy(rightArrow);
			Destroy(slopeFisrt);
		}
		Debug.Log("Countdown done");
		yield return null;
	}

	public void showArrow(){
		// countDownTime is never restored, so the blink runs once per component lifetime.
		slopeFisrt.SetActive(true);
		StartCoroutine(BlinkArrow());
	}
}
