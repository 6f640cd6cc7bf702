/*
 * Runs a five-character carousel. OnEnable resets the carousel to the first character and fills
 * the name, price and value arrays, so the other methods rely on it having run first.
 * NextCharacter and PreviousCharacter step currentIndex and slide GirlParant by 600 units per
 * step. UpdateButtonsAndText then shows either the price panel or the free panel, depending on
 * isPurchased. PurchaseCharacter takes coins from the "TotalCoins" PlayerPrefs key and writes a
 * "Character"+index ownership key, which isPurchased reads back. SelectCharacter stores the chosen
 * index and swaps back to the menu page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class CharacterSelection : MonoBehaviour {
	public GameObject GirlParant;
	int currentIndex;
	Vector2 target;
	Vector3 MouseDownPosition;
	Vector3 MouseUpPosition;
	public Button[] characterChangeButtons; 
	public Text PurchaseCoinText;
	public Button PurchaseCoinButton;
	public Button SelectCharacterButton;
	public Text TotalCoinText;

	public GameObject MenuPage;
	public GameObject CharacterSelectionPage;

	public GameObject LightObject;
	public Animation[] CharacterAnimation;
	public GameObject[] CharacterwithPrize;
	public GameObject[] CharacterFree;
	public GameObject InfoBG;
	public GameObject[] InfoText;
	public Text[] CharacterNameText;
	public Text[] CharacterValueText;

	int[] CharacterValues;
	int[] CharacterinfoValues;
	int[] CharacterDanceValues;
	string[] CharacterName;

	int tempIndex ;

	Vector2 startPosition;
	Vector2 endPosition;
	float difference;
	float percentage;
	float tempXPosition;

	bool isInfoOpened;

   public MNUseExample hMNUseExample;

   public GameObject Scrollview;

	void OnEnable()
	{
      // These three pixel heights are taken as an iPad screen, and the scroll view is scaled down
      // to 85 percent to fit.
      if (Screen.height == 2048 || Screen.height == 1024 || Screen.height==2732)
      {
         Debug.Log("its a ipad");
         Scrollview.GetComponent<Transform>().localScale = new Vector3(0.85f, 0.85f, 0.85f);
      }
		TotalCoinText.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
		GoogleMobileAdsDemoScript.adInstance.ShowBanner ();
		PlayerPrefs.SetInt ("isCharacterInfoOpened", 0);
		// Button 0 steps back and button 1 steps forward. At index 0 only forward is allowed, the
		// same rule EnableButton applies.
		characterChangeButtons [0].interactable = false;
		characterChangeButtons [1].interactable = true;
		percentage = (8 * Screen.width) / 100;
		currentIndex = 0;
		CharacterName = new[] {"Gracie","Mathew","Caroline","Philip","Arianny"};
		CharacterinfoValues = new [] {1000,2000,4000,6000,10000};
		CharacterDanceValues = new [] {3000,5000,8000,11000,14000};
		CharacterValues = new [] {5000,10000,15000,20000,30000};
		// Character 0 is always free, so its price panel is hidden without calling isPurchased.
		CharacterwithPrize [0].SetActive (false);
		CharacterFree [0].SetActive (true);
		CharacterAnimation [0].Play ("Idle");
	
		tempIndex = 0;
		// Fills exactly five labels, so CharacterNameText and CharacterName need at least five
		// entries.
		while (tempIndex < 5) {
			CharacterNameText [tempIndex].text = CharacterName [tempIndex];
			tempIndex++;
		}
		// Snaps the strip back to x = 0 and keeps its y, so the first character is in view.
		target = new Vector2 (0,GirlParant.GetComponent<RectTransform>().anchoredPosition.y);
		GirlParant.GetComponent<RectTransform>().anchoredPosition =target;
	}

	public void UpdateButtonsAndText(int index)
	{
		Debug.Log ("UpdateButtonsAndText index :" + index);
		// Reads the same "Character"+index key that PurchaseCharacter writes, with index 0 always
		// counted as owned.
		if (isPurchased("Character",index)) {
			CharacterwithPrize [index].SetActive (false);
			CharacterFree [index].SetActive (true);
		} else {
			// Concatenating with an empty string turns the price into text. For index 2 the label
			// shows "15000".
			CharacterValueText [index].text = string.Empty + CharacterValues [index];
			CharacterwithPrize [index].SetActive (true);
			CharacterFree [index].SetActive (false);
		}
	}
	void Update() {
		// Escape only closes the info panel when it is open and is ignored otherwise.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(isInfoOpened)
			{
				CloseInfoBG ();
			}
		}
	}
	public void UpdateTotalCoin()
	{
		TotalCoinText.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
	}
	public void NextCharacter()
	{
		Debug.Log ("NextCharacter");

		// 4 is the last of the five characters, so the carousel never moves past the end.
		if (currentIndex < 4) {
			// Both buttons are locked during the move. The Invoke at the end unlocks them 0.1 s
			// later.
			foreach(Button hButton in characterChangeButtons)
			{
				hButton.interactable = false;
			}
			currentIndex = currentIndex + 1;
			// Each index is 600 units further left. For example, index 3 moves the strip to x =
			// -1800.
			switch(currentIndex)
			{
			case 1:tempXPosition =-600;
				break;
			case 2:tempXPosition =-1200;
				break;
			case 3:tempXPosition =-1800;
				break;
			case 4:tempXPosition =-2400;
				break;
			case 0:tempXPosition =0;
				break;
			}
			Debug.Log ("currentIndex " + currentIndex);
			UpdateButtonsAndText (currentIndex);
			CharacterAnimation [currentIndex].Play ("Idle");
			Debug.Log("NextCharacter "+ GirlParant.GetComponent<RectTransform>().position.x);
			target = new Vector2 (tempXPosition,GirlParant.GetComponent<RectTransform>().anchoredPosition.y);
			Debug.Log("target"+target+ "GirlParant "+GirlParant.name);
			GirlParant.GetComponent<RectTransform>().anchoredPosition = target;
		}
		// Sits outside the if, so the buttons are unlocked again even when no step was taken.
		Invoke ("EnableButton",0.1f);
	}
	public void PreviousCharacter()
	{
		// 0 is the first character. Below it nothing moves, and only the delayed EnableButton
		// runs.
		if (currentIndex > 0) {
			foreach(Button hButton in characterChangeButtons)
			{
				hButton.interactable = false;
			}
			currentIndex = currentIndex - 1;
			Debug.Log ("currentIndex " + currentIndex);
			UpdateButtonsAndText (currentIndex);
			switch(currentIndex)
			{
			case 1:tempXPosition =-600;
				break;
			case 2:tempXPosition =-1200;
				break;
			case 3:tempXPosition =-1800;
				break;
			case 4:tempXPosition =-2400;
				break;
			case 0:tempXPosition =0;
				break;
			}
			CharacterAnimation [currentIndex].Play ("Idle");
			Debug.Log("PreviousCharacter "+ GirlParant.GetComponent<RectTransform>().position.x);
			target = new Vector2 (tempXPosition ,GirlParant.GetComponent<RectTransform>().anchoredPosition.y);

			GirlParant.GetComponent<RectTransform>().anchoredPosition = target;
		}
		Invoke ("EnableButton",0.1f);
	}
	public void EnableButton()
	{
		foreach(Button hButton in characterChangeButtons)
		{
			hButton.interactable = true;
		}
		// After unlocking, the button that would step past an end is locked again: previous at
		// index 0, next at index 4.
		if (currentIndex == 0) {
			characterChangeButtons [0].interactable = false;
		} else if (currentIndex == 4) {
			characterChangeButtons [1].interactable = false;
		}
	}
	public void OpenInfoBG(int index)
	{
		// The open state is kept in the field, which Update uses for Escape, and also under a
		// PlayerPrefs key.
		PlayerPrefs.SetInt ("isCharacterInfoOpened", 1);
		isInfoOpened = true;
		Debug.Log ("OpenInfoBG index "+index);
		// Hides the chosen character's model while its info shows. CloseInfoBG reactivates every
		// model and replays Idle.
		CharacterAnimation [index].gameObject.SetActive (false);
		InfoBG.SetActive (true);
		// Leaves only InfoText[index] visible, and assumes five entries.
		for (int hIndex = 0; hIndex < 5; hIndex ++) {
			if(hIndex == index)
				InfoText[hIndex].SetActive(true);
			else
				InfoText[hIndex].SetActive(false);
		}
	}
	public void CloseInfoBG()
	{
		PlayerPrefs.SetInt ("isCharacterInfoOpened", 0);
		isInfoOpened = false;
		InfoBG.SetActive (false);
		foreach(Animation hAnimation in CharacterAnimation)
		{
			hAnimation.gameObject.SetActive(true);
			hAnimation.Play ("Idle");
		}
		foreach (var hInfoText in InfoText) {
			hInfoText.SetActive (false);
		}
	}

	public void PurchaseCharacter(int index)
	{
		Debug.Log ("purchseDance index "+ index);
		int hCoin = PlayerPrefs.GetInt ("TotalCoins");

		Debug.Log ("currentCoinx " + hCoin);

		string hPurchaseName = "Character" + index;

		// The purchase only happens when coins cover the price. For example, 12000 coins buying
		// index 1 (10000) leaves 2000, and both the ownership key and the new total are saved.
		if (hCoin >= CharacterValues [index]) {
			Debug.Log (" coin available purchase info" );
			hCoin = hCoin - CharacterValues [index];
			Debug.Log ("PurchaseName to set "+ hPurchaseName);
			PlayerPrefs.SetInt (hPurchaseName,1);
			PlayerPrefs.SetInt("TotalCoins",hCoin);
			TotalCoinText.text = hCoin.ToString();
			Debug.Log ("Purchase Success");
			CharacterFree [index].SetActive (true);
			CharacterwithPrize [index].SetActive (false);
		} else {
			Debug.Log ("Dont have enough coin");
          // With too few coins nothing is saved, and the shortage alert is shown instead.
          hMNUseExample.ShowAlertMessageForNotHaveEnoughDiamonds();
        }
		Debug.Log ("currentCoin " + hCoin);
	}
	public void PlayDanceAnimation(int index)
	{
		Debug.Log ("PlayDanceAnimation index"+index);
		CharacterAnimation [index].Play ("dance");
	}

	public  void SelectCharacter(int index)
	{
		Debug.Log ("selected index "+ index);
		// Stores the index as given, with no isPurchased check here.
		PlayerPrefs.SetInt ("selectedCharacterIndex", index);
		MenuPage.SetActive (true);
		CharacterSelectionPage.SetActive (false);
	}
	public void HomeClicked()
	{
		isInfoOpened = false;
		MenuPage.SetActive (true);
		CharacterSelectionPage.SetActive (false);
	}
	public bool isPurchased(string Type, int index)
	{
		// Index 0 counts as owned whatever is stored for it.
		if (index == 0) {
			return true;
		}
		string hName = Type + index;
		Debug.Log (" PurchaseName  in check " +hName );
		// GetInt returns 0 for a missing key, so a character never bought reads as not purchased,
		// and any nonzero value counts as owned.
		if (PlayerPrefs.GetInt (hName) == 0) {
			return false;
		}
		return true;
	}
}
