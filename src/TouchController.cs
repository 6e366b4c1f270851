/*
 * Turns single-finger touches into store-screen actions by raycasting into the scene and
 * dispatching on layer and tag, then detecting horizontal swipes across the same touch's phases.
 * Button hits route to card navigation, scene changes, continue, and Selected, which maps board
 * tags to coin prices and shows a buy or buy-coins alert. The chosen board tag and price stay in
 * fields until the confirm button calls buySuccess, which deducts coins, saves the board and
 * updates the card visuals.
 */
using UnityEngine;

public class TouchController : MonoBehaviour {
    /// <summary>
    /// Set on TouchPhase.Began and compared against later Moved positions of the same touch.
    /// </summary>
    private Vector2 touchStartPosition; // start point of touch
    /// <summary>
    /// Stops one swipe from firing more than once per touch; reset only when a new touch begins.
    /// </summary>
    private bool touchEnded;
    /// <summary>
    /// Remembered board tag and price from the last board selection, read later by buySuccess when
    /// the confirm button is tapped.
    /// </summary>
    private string _tag;
    private int _coinNeed;
	
    /// <summary>
    /// Minimum horizontal travel in pixels for a swipe; only x is checked.
    /// </summary>
    public Vector2 swipeDistance = new Vector2(30, 30); // amout of moving
	/// <summary>
	/// Higher values demand a flatter swipe: the allowed y/x ratio is 1 divided by this value.
	/// </summary>
	public float swipeSensitivty = 4f;

	void Update () { 
        TapSelect();
	}



    void TapSelect()
    {
        if (Input.touchCount == 1) // user is touching the screen with a single touch

        {
            RaycastHit hit;

            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);


            // A hit on the Cover layer ends handling for this frame, so neither buttons nor swipe
            // tracking run.
            if (Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0) && hit.transform.gameObject.layer == LayerMask.NameToLayer("Cover"))
            {

                return;

            }
            if (Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0) && hit.transform.gameObject.layer == LayerMask.NameToLayer("Button"))
            {
                if (hit.transform.CompareTag("PreBtn"))
                {
                    GUI_Controle.instance.previous();
                }
                if (hit.transform.CompareTag("NextBtn"))
                {
                    GUI_Controle.instance.next();
                }
                if (hit.transform.CompareTag("BackBtn"))
                {
                    // Back goes to the top scene from the top or buy-coin scene, to the result
                    // scene from the result scene, and does nothing for other previous scenes.
                    if (kSceneManager.GetPreviousSceneType() == kSceneType.TopScene || kSceneManager.GetPreviousSceneType() == kSceneType.BuyCoinScene)
                    {
                        kSceneManager.ChangeTopScene();
                    }                    
                    else if (kSceneManager.GetPreviousSceneType() == kSceneType.ResultScene)
                    {
                        // Falls back to 0 when no "LevelScore" was saved.
                        kSceneManager.ChangeResultScene(PlayerPrefs.GetInt("LevelScore", 0));
                    }
                }
                if (hit.transform.CompareTag("ContinueBtn"))
                {
                    GUIManager.instance.continueClick();
                }
                

                // Every Button-layer hit is also passed to Selected, which ignores tags it does
                // not list.
                Selected(hit.transform.tag);
                Debug.Log("Selected1--" + hit.transform.tag);
            }



            Touch theTouch = Input.GetTouch(0);


            if (theTouch.phase == TouchPhase.Began)
            {
                // save begin point
                touchStartPosition = theTouch.position; touchEnded = false;
            }
            else if (theTouch.phase == TouchPhase.Moved && touchEnded == false)
            {

                Vector2 touchEndPosition = theTouch.position;
                Vector2 TouchDeltaPosition = touchEndPosition - touchStartPosition;

                // Avoids division by zero for a purely vertical move; with x set to 1 the
                // horizontal distance check still fails.
                if (TouchDeltaPosition.x == 0) TouchDeltaPosition.x = 1;
                // Example: delta (50, 10) gives 0.2, below 1/4 with the default sensitivity, and
                // 50 exceeds 30, so it counts as a rightward swipe and calls previous.
                float swipeAngularCoef = Mathf.Abs(TouchDeltaPosition.y / TouchDeltaPosition.x);
                /* 3. a) if the angular coef is lowwer than user defined ratio and the swipe's horizontal distance 
                        is greater than user defined distance --> swip to the left or right*/
                if (swipeAngularCoef < 1 / swipeSensitivty && Mathf.Abs(TouchDeltaPosition.x) > swipeDistance.x)
                {
                    Debug.Log("diff x" + TouchDeltaPosition.x);
                    if (TouchDeltaPosition.x > 0)
                    {
                        GUI_Controle.instance.previous();
                    }
                    else
                    {
                        GUI_Controle.instance.next();
                    }
                    // Later Moved phases of this touch are ignored until the next Began.
                    touchEnded = true;
                }
            }
        }
    }

    /// <summary>
    /// Board tags set a price from 200 to 3200, doubling per board, and record it for buySuccess;
    /// the other listed tags close alerts or change scene.
    /// </summary>
    public void Selected(string tag) {

        Debug.Log("Selected++++++++++" + transform.tag);
        int coinNeed = 0;

         if (tag == "board200")
        {

            coinNeed = 200;
            _tag = tag;
            _coinNeed = coinNeed;
        }

        if (tag == "board400")
        {
            coinNeed = 400;
            _tag = tag;
            _coinNeed = coinNeed;
        }
         if (tag == "board800")
        {
            coinNeed = 800;
            _tag = tag;
            _coinNeed = coinNeed;
        }
         if (tag == "board1600")
        {
            coinNeed = 1600;
            _tag = tag;
            _coinNeed = coinNeed;
        }
         if (tag == "board3200")
        {
            coinNeed = 3200;
            _tag = tag;
            _coinNeed = coinNeed;
        }


        Debug.Log("Selected++++++++++" + coinNeed);

        // Zero means the tag was not a board, so no purchase check happens.
        if (coinNeed > 0)
        {
            // True shows the confirm-purchase alert; false shows the alert offering to buy coins.
            if (DataManager.instance.buyBoard(coinNeed))
            {
                GUI_Controle.instance.showBuyTrickAlert(coinNeed);
               
            }
            else { 
                GUI_Controle.instance.showBuyCoinAlert();
            }
        }
        if (tag == "Later") {

            GUI_Controle.instance.hideBuyCoinAlert();
        }

        if (tag == "Sure")
        {
            kSceneManager.ChangeBuyCoinScene();
        }
        if (tag == "SureTrickBtn")
        {
            buySuccess();

        }
        if (tag == "LaterTrickBtn")
        {
            GUI_Controle.instance.hideBuyTrickAlert();
        }
        if (tag == "OKBoardBtn")
        {
            GUI_Controle.instance.hideBuyTrickSuccessAlert();
        }

    }

    /// <summary>
    /// Relies on Selected having stored a board tag and price first; with none stored it deducts
    /// zero and changes no card.
    /// </summary>
    public void buySuccess()
    {

        Debug.Log("dev buy thanh cong"+_tag+_coinNeed);
        // Writes the same "Coins" key as Common.COIN, overwriting the total with the manager's
        // total minus the price.
        PlayerPrefs.SetInt("Coins", DataManager.instance.getTotalCoins() - _coinNeed);
        // Each board marks its own card approved and unlocks the next card; board3200 is the last,
        // so it only marks itself.
        if (_tag == "board200")
        {
            BoardManagement.instance.saveCurrentBoard(BoardType.Board1);
            GUI_Controle.instance.cards[0].transform.FindChild("ApproveImg").gameObject.SetActive(true);
            GUI_Controle.instance.cards[1].transform.FindChild("LockImg").gameObject.SetActive(false);
            GUI_Controle.instance.cards[1].transform.FindChild("TransparentLock").gameObject.SetActive(false);

        }

        if (_tag == "board400")
        {
            BoardManagement.instance.saveCurrentBoard(BoardType.Board2);
            GUI_Controle.instance.cards[1].transform.FindChild("ApproveImg").gameObject.SetActive(true);
            GUI_Controle.instance.cards[2].transform.FindChild("LockImg").gameObject.SetActive(false);
            GUI_Controle.instance.cards[2].transform.FindChild("TransparentLock").gameObject.SetActive(false);
        }
        if (_tag == "board800")
        {
            BoardManagement.instance.saveCurrentBoard(BoardType.Board3);
            GUI_Controle.instance.cards[2].transform.FindChild("ApproveImg").gameObject.SetActive(true);
            GUI_Controle.instance.cards[3].transform.FindChild("LockImg").gameObject.SetActive(false);
            GUI_Controle.instance.cards[3].transform.FindChild("TransparentLock").gameObject.SetActive(false);

        }
        if (_tag == "board1600")
        {
            BoardManagement.instance.saveCurrentBoard(BoardType.Board4);
            GUI_Controle.instance.cards[3].transform.FindChild("ApproveImg").gameObject.SetActive(true);
            GUI_Controle.instance.cards[4].transform.FindChild("LockImg").gameObject.SetActive(false);
            GUI_Controle.instance.cards[4].transform.FindChild("TransparentLock").gameObject.SetActive(false);


        }
        if (_tag == "board3200")
        {
            BoardManagement.instance.saveCurrentBoard(BoardType.Board5);
            GUI_Controle.instance.cards[4].transform.FindChild("ApproveImg").gameObject.SetActive(true);

        }
        // Refreshes the displayed total from PlayerPrefs after the deduction, then swaps the
        // confirm alert for the success alert.
        GUI_Controle.instance.totalCoint.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("Coins", 0).ToString();
        GUI_Controle.instance.hideBuyTrickAlert();
        GUI_Controle.instance.showBuyTrickSuccessAlert();
    }
}
