/*
 * Drives the main menu: it shows currency and score values, animates the gift and candy icons, and
 * sends button clicks to Mainmenu_handler to switch screens. Start and OnEnable both reload the
 * displayed values and hook the store's currency event, and OnEnable also starts the
 * falling-present loop and asks the backend for the worldwide gift total. Currency changes animate
 * the matching counter, a repeating timer redraws the highscore text in alternating colours, and a
 * sliding sign shows the gift total. Tapping the falling present grants a random number of candy
 * canes, and OnDisable puts the present and the sign back in their starting positions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Soomla.Store;
using Soomla;

public class Menus_mainmenu : MonoBehaviour {
	public Image candyCane1,candyCane2,gift,cookie;
	public Text text_score_candycane,text_score_multiplier,text_score_cookies,text_score_gifts;
	public GameObject  present;
	public Mainmenu_handler _menuhandler;
	/// <summary>
	/// Candy cane balance read from the store in Start and ActivateMe and shown by SetCandycanes.
	/// </summary>
	private int currentCandy;

	private System.Random _random;

	public GameObject _HighscoreText;
	public GameObject _AllWorldGiftsText;
	public GameObject animation_text_score_candycane;

	public Image image_giftsSign;
	public Text text_giftsSign;
	/// <summary>
	/// True while ShowGiftsSign is sliding the sign, so GiftClick does not start a second slide on
	/// top of it.
	/// </summary>
	bool isGiftBeingShown;
	public bool paused;

	public Image AdcolonyBtn;

	/// <summary>
	/// Counter that flips the highscore colour on each LoadHighscoreText call.
	/// </summary>
	private int  intForModulo=0;
	void Start () {

		MyFlurry.onStartSession ();
		MyFlurry.logEvent ("Loading splashscreen");
		intForModulo = 0;
		_random = new System.Random();
		_menuhandler = GameObject.FindGameObjectWithTag("Scripts").GetComponent<Mainmenu_handler>();
		Ingame_audio_assistant.GetInst().source_sfx = _menuhandler._AudioSource;
		LoadValues();
		// Redraws the highscore once a second, starting 0.3 seconds after Start.
		InvokeRepeating("LoadHighscoreText", 0.3f, 1.0f);
		currentCandy = StoreInventory.GetItemBalance("currency_candycane");
		// The handler is assigned with =, not added, so it replaces any handler set on this store
		// event before; OnEnable assigns it again.
		StoreEvents.OnCurrencyBalanceChanged = OnCurrencyBalanceChanged;
		SetCandycanes();
	
		StartCoroutine(ShowGiftsSign());

		PulsateGift();

		if(MyAdcolony.GetInst().videoAvailable) {
			AdcolonyBtn.gameObject.SetActive(true);
		}

		MyAdcolony.GetInst().callback_MyAdcolony_menu += AdcolonyCallback;
	}

	void OnDestroy () {
		MyFlurry.onEndSession ();
		MyAdcolony.GetInst().callback_MyAdcolony_menu -= AdcolonyCallback;
	}

	public void ActivateMe () {

		currentCandy = StoreInventory.GetItemBalance("currency_candycane");
		SetCandycanes();
		LoadValues();
		
		Animator anim1 = gift.gameObject.GetComponent<Animator>();
		anim1.SetTrigger("gift_pulsate");
		Invoke("pulsateGiftStop",1.2f);
	}

	void PulsateGift () {
		Animator anim1 = gift.gameObject.GetComponent<Animator>();
		anim1.SetTrigger("gift_pulsate");
		Invoke("pulsateGiftStop",1.2f);
	}
	
	void OnEnable () {
		StoreEvents.OnCurrencyBalanceChanged = OnCurrencyBalanceChanged;
		_random = new System.Random();
		_menuhandler = GameObject.FindGameObjectWithTag("Scripts").GetComponent<Mainmenu_handler>();
		Ingame_audio_assistant.GetInst().source_sfx = _menuhandler._AudioSource;
		LoadValues();
		ToggleMusic();
		PulsateGift();
		StartCoroutine(BeginGiftDrop());
		if(Ingame_settings.GetInst().property_firststart) {
			Ingame_settings.GetInst().property_firststart = false;
			Ingame_settings.GetInst().SavePlayerSettings(Ingame_settings.SettingsNames.firststart);
			// Runs only once: the first-start flag is cleared and saved before the five cookies
			// are granted.
			StoreInventory.GiveItem("cookie_single", 5);
		}

		// Subscribed on every enable and removed again in OnDisable.
		Ingame_webservice_callback.callback_total_gifts_from_backend += TotalGiftsReturned;
		Ingame_webservice_callback.GetInst().GetTotalGifts();
	}

	public void TotalGiftsReturned (string json) {
		JsonWrapperValue.GetInst().SetValue(json);
		// Parses the backend value as an integer; ShowGiftsSign reads this saved total when it
		// draws the sign.
		Ingame_settings.GetInst().property_gift_total = System.Int32.Parse(JsonWrapperValue.GetInst()._value);
		Ingame_settings.GetInst().SavePlayerSettings(Ingame_settings.SettingsNames.gift_total);
	}
	
	void OnDisable () {
		Ingame_webservice_callback.callback_total_gifts_from_backend -= TotalGiftsReturned;
		// Resets the sign and the present to their starting positions so the next enable begins
		// from the top.
		isGiftBeingShown = false;
		image_giftsSign.rectTransform.anchoredPosition = new Vector2(0,120);
		present.transform.localPosition = new Vector3(-30.7f,241.22f,15.5f);
	}

	public void OnCurrencyBalanceChanged (VirtualCurrency vc,int balance,int amountAdded) {
		// The store event can fire while this menu is hidden, and then it is ignored.
		if(this.isActiveAndEnabled) {
			Debug.Log ("menus_mainmenu.OnCurrencyBalanceChanged()"); 
			if(vc.ID=="currency_candycane") {
				StartCoroutine(Ingame_audio_assistant.GetInst().Play_ingame_candycanePickup_double());
				Debug.Log("_____________Menus_mainmenu.OnCurrencyBalanceChanged candy -> amount:"+amountAdded); 
				
				Animator anim1 = candyCane1.gameObject.GetComponent<Animator>();
				Animator anim2 = candyCane2.gameObject.GetComponent<Animator>();
				anim1.SetTrigger("candy_pulsate");
				anim2.SetTrigger("candy_pulsate");
				Invoke("CandyCaneCountUpStop",0.8f);
				// Passes the balance before the change and the amount added, for example a new
				// balance of 50 after adding 10 gives 40 and 10.
				Ingame_script_handler._Ingame_utility.CountText(text_score_candycane,balance-amountAdded,amountAdded);
			} else if(vc.ID=="currency_cookie") {
				StartCoroutine(Ingame_audio_assistant.GetInst().Play_ingame_candycanePickup_double());
				Debug.Log("_____________Menus_mainmenu.OnCurrencyBalanceChanged -> cookie amount:"+amountAdded); 
				Animator anim3 = cookie.gameObject.GetComponent<Animator>();
				anim3.SetTrigger("cookie_pulsate");
				Invoke("CookieCountUpStop",0.8f);
				if(Ingame_script_handler._Ingame_utility==null) 
					Debug.Log("____________________________________Menus_mainmenu.OnCurrencyBalanceChanged -> Ingame_script_handler._Ingame_utility == null");
				else {
					Ingame_script_handler._Ingame_utility.CountText(text_score_cookies,balance-amountAdded,amountAdded);
					Debug.Log("____________________________________Menus_mainmenu.OnCurrencyBalanceChanged -> Ingame_script_handler._Ingame_utility != null");
				}
			}
		}
	}
	
	void CookieCountUpStop() {
		Animator anim3 = cookie.gameObject.GetComponent<Animator>();
		anim3.SetTrigger("idle");
	}
	
	void CandyCaneCountUpStop() {
		Animator anim1 = candyCane1.gameObject.GetComponent<Animator>();
		Animator anim2 = candyCane2.gameObject.GetComponent<Animator>();
		anim1.SetTrigger("idle");
		anim2.SetTrigger("idle");
	}

	public void AdcolonyCallback(bool show) {
		Debug.Log("ShowAdcolonyBtn-> callback from adcolony show:"+show);
		if(show) {
			AdcolonyBtn.gameObject.SetActive(true);
		} else {
			AdcolonyBtn.gameObject.SetActive(false);
		}
	}
	public void Adcolonyplay () {
		MyAdcolony.GetInst().PlayAdd();
	}


	
	void pulsateGiftStop() {
		Animator anim1 = gift.gameObject.GetComponent<Animator>();
		anim1.SetTrigger("idle");
	}

	void SetCandycanes() {
		text_score_candycane.text = currentCandy.ToString();
	}
	
	public void LoadGame() {
		Ingame_master master = GameObject.FindGameObjectWithTag ("Ingame_master").GetComponent<Ingame_master>();
		master.Activate_game ();
	}

	public void ToggleMusic() {
		Debug.Log ("__________________menus_mainmenu.ToggleMusic()");
		if (Ingame_settings.GetInst().property_music_on == true) {
			if(_menuhandler._panel_main2d.GetComponent<AudioSource>().isPlaying == false)
				_menuhandler._panel_main2d.GetComponent<AudioSource>().Play();
		}
	}
	public void LoadValues() {
		text_score_gifts.text = Ingame_settings.GetInst().property_score_gift_delivered.ToString();
		text_score_multiplier.text = "x"+Ingame_settings.GetInst().property_score_multiplier.ToString();
		text_score_candycane.text = StoreInventory.GetItemBalance("currency_candycane").ToString();
		text_score_cookies.text = StoreInventory.GetItemBalance("currency_cookie").ToString();
	}
	
	public void LoadHighscoreText () {
		// Keeps the counter at 0 or 1, so the colour goes blue, black, blue, and so on, once a
		// second.
		intForModulo = intForModulo %  2;
		Color c = Color.white;
		switch(intForModulo) {
		case 0:
			c = Color.blue;
			break;
		case 1:
			c = Color.black;
			break;
		}
		_HighscoreText.GetComponent<TextMesh>().text = "Highscore: \n" + Ingame_settings.GetInst().property_score_highscore.ToString("#,##0");
		// This sets the colour on the font's material rather than on this TextMesh alone.
		_HighscoreText.GetComponent<TextMesh>().font.material.color = c;
		intForModulo++;
	}

	public void StoreClick () {
		Ingame_audio_assistant.GetInst().Play_button_click();
		_menuhandler.Activate (Mainmenu_handler.Menus.store);

	}

	public void SettingsClick () {
		Ingame_audio_assistant.GetInst().Play_button_click();
		_menuhandler.Activate (Mainmenu_handler.Menus.settings);
	}

	public void FriendsClick () {
		Ingame_audio_assistant.GetInst().Play_button_click();
		_menuhandler.Activate (Mainmenu_handler.Menus.friends);
	}

	public void MeClick () {
		Ingame_audio_assistant.GetInst().Play_button_click();
		_menuhandler.Activate (Mainmenu_handler.Menus.me);
	}

	public void ShopInAppClick () {
		Ingame_audio_assistant.GetInst().Play_button_click();
		_menuhandler.Activate (Mainmenu_handler.Menus.shopInapp);
	}

	public void ShowPopup () {
		// The player's answer arrives in OnDialogClose, where YES quits the application and NO
		// does nothing.
		MobileNativeDialog dialog = new MobileNativeDialog("Close game", "Are you sure you want to close?");
		dialog.OnComplete += OnDialogClose;
	}

	void OnDialogClose(MNDialogResult result) {
		//parsing result
		switch(result) {
		case MNDialogResult.YES:
			Application.Quit();
			break;
		case MNDialogResult.NO:
			break;
		}
	}
	
	IEnumerator BeginGiftDrop() {
		// Waits 5 seconds, then drops the present 3 units a step from y 241.22 until it is at or
		// below -37.3, about 93 steps.
		float randomNumber = _random.Next(5, 25);
		yield return new WaitForSeconds(5);
		while(present.transform.localPosition.y > -37.3f) {
			present.transform.localPosition = new Vector3(-30.7f,present.transform.localPosition.y - 3,15.5f);
			yield return new WaitForSeconds(0.01f);
		}
		// BeginGiftRemove waits 5 seconds, puts the present back on top and starts another drop,
		// so the two coroutines loop for as long as they keep running.
		StartCoroutine(BeginGiftRemove());
	}
	
	IEnumerator BeginGiftRemove() {
		yield return new WaitForSeconds(5);
		Vector3 position_from = new Vector3(-30.7f,241.22f,15.5f);
		present.transform.localPosition = position_from;
		StartCoroutine(BeginGiftDrop());
	}

	public void CollectPresent() {
		// Next(1, 11) gives 1 to 10, so the larger range (15 to 99 canes) comes with 9 or 10, two
		// chances in ten; otherwise 5 to 39 are given.
		int randomNumber = _random.Next(1, 11);
		int amountCandycane = 0;
		if(randomNumber > 8)
			amountCandycane = _random.Next(15, 100);
		else
			amountCandycane = _random.Next(5, 40);
		StoreInventory.GiveItem("candycane_single",amountCandycane);
		
		Vector3 position_from = new Vector3(-30.7f,241.22f,15.5f);
		// Puts the present back on top after it is collected; the running drop coroutine moves it
		// down again on its next step.
		present.transform.localPosition = position_from;
	}

	
	IEnumerator ShowGiftsSign() {
		image_giftsSign.gameObject.SetActive(true);
		image_giftsSign.rectTransform.anchoredPosition = new Vector2(0,120);
		isGiftBeingShown = true;
		float speed_up = 175;
		float speed_down = 400;
		
		text_giftsSign.text = "Gifts delivered worldwide \n\n" + Ingame_settings.GetInst().property_gift_total.ToString("#,##0");
		// Slides down from y 120 to -400 at 400 units per second, about 1.3 seconds, pauses 1.4
		// seconds, then slides back up at 175 units per second, about 3 seconds.
		while(image_giftsSign.rectTransform.anchoredPosition.y > -400) {
			image_giftsSign.rectTransform.anchoredPosition -= new Vector2(0,Time.deltaTime * speed_down);
			yield return null;
		}
		yield return new WaitForSeconds(1.4f);
		while(image_giftsSign.rectTransform.anchoredPosition.y < 120) {
			image_giftsSign.rectTransform.anchoredPosition += new Vector2(0,Time.deltaTime * speed_up);
			yield return null;
		}
		isGiftBeingShown = false;
	}

	public void GiftClick () {
		Debug.Log("_________________GiftClick_____________________");
		// The flag is cleared when the slide ends and again in OnDisable, so a click during a
		// slide is ignored.
		if(!isGiftBeingShown) {
			StartCoroutine(ShowGiftsSign());
		}
	}
}
