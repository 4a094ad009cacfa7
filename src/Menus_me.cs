/*
 * Runs the sleigh-selection screen, which shows the candy cane balance, a 3D model of the chosen
 * sleigh, a price and one of three buttons (buy, set active, activated). Each sleigh click sets
 * _currentSantaObject from the shared Ingame_settings list and then calls LoadSleigh. LoadSleigh
 * reads the price from the store catalog, raises the matching thumbnail, refreshes the buttons and
 * swaps the model. Buy and Activate change the flags on the shared list, save it and refresh the
 * buttons. Too few candy canes offers a jump to the in-app shop, which returns here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class Menus_me : MonoBehaviour
{
	private Mainmenu_handler _menuhandler;
	
	public GameObject _activeSleigh;
	private List<Ingame_santa_obj> _santas;
	private Ingame_santa_obj _currentSantaObject;

	public Image setActive, buy, activated;
	
	public Text Text_cancycanes;
	/// <summary>
	/// Candy cane balance as last read in ActivateMe or OnCurrencyBalanceChanged; Buy compares
	/// against this cached value, not a fresh query.
	/// </summary>
	private int currentCandy;

	private MobileNativeDialog dialog;
	/// <summary>
	/// Store item id and integer price of the sleigh last shown by LoadSleigh; Buy spends and
	/// compares against these.
	/// </summary>
	private string next_VirtualGood_itemId = string.Empty;
	private int next_VirtualGood_price;
	public Text Text_price;

	public Transform image_sledge_1, image_sledge_2, image_sledge_3, image_sledge_4;
	private float position_y;
	
	void Start ()
	{
		_menuhandler = GameObject.FindGameObjectWithTag("Scripts").GetComponent<Mainmenu_handler>();
		position_y = image_sledge_1.position.y;
	}

	/// <summary>
	/// Returns the entry in the shared list whose name equals the tag; with no match it returns
	/// null, and with several the last one wins because the loop does not stop early.
	/// </summary>
	public Ingame_santa_obj GetSanta(Ingame_santa_obj.SantaTags tag)
	{
		Ingame_santa_obj santa = null;
		foreach (Ingame_santa_obj santaI in Ingame_settings.GetInst()._santas)
		{
			if (santaI.name == tag) santa = santaI;
		}
		return santa;
	}
	public void ActivateMe()
	{
		currentCandy = StoreInventory.GetItemBalance("currency_candycane");
		SetCandycanes();
		
		Debug.Log("Menus_me.ActivateMe->");
		// The sleigh object must be set before LoadSleigh, whose helpers all read
		// _currentSantaObject; true forces a reload even if current_sledge already holds this tag.
		_currentSantaObject = GetSanta(Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_1);
		LoadSleigh(Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_1, true);
		MyFlurry.logEvent("Menu me");
	}
	/// <summary>
	/// Tag of the sleigh on display; LoadSleigh does nothing when the same tag is clicked again.
	/// </summary>
	private Ingame_santa_obj.SantaTags current_sledge;
	private void Toggle_activateAndBuy()
	{
		Debug.Log("Menus_me.Toggle_activateAndBuy() -> name:"+_currentSantaObject.name);
		Debug.Log("Menus_me.Toggle_activateAndBuy() -> active:"+_currentSantaObject.active);				
		Debug.Log("Menus_me.Toggle_activateAndBuy() -> isBought:"+_currentSantaObject.isBought);
		
		// All three buttons are hidden first so exactly one is shown: bought and active gives
		// activated, bought but inactive gives setActive, not bought gives buy.
		buy.gameObject.SetActive(false);
		setActive.gameObject.SetActive(false);
		activated.gameObject.SetActive(false);
		if (_currentSantaObject.isBought)
		{
			if (_currentSantaObject.active)
			{
				activated.gameObject.SetActive(true);
			}
			else
			{
				setActive.gameObject.SetActive(true);
			}
		}
		else
		{
			buy.gameObject.SetActive(true);
		}
	}

	private void UpdateValuesFromSelected(Ingame_santa_obj.SantaTags item)
	{
		// The tag's enum name doubles as the store item id, so each tag needs a catalog good of
		// that name; int.Parse throws if the price string is not a whole number.
		next_VirtualGood_itemId = item.ToString();
		var good = (VirtualGood) StoreInfo.GetItemByItemId(next_VirtualGood_itemId);
		next_VirtualGood_price = int.Parse(good.PurchaseType.GetPrice());
		Text_price.text = next_VirtualGood_price.ToString();
		Debug.Log("Menus_store.UpdateValuesFromSelected-> next_VirtualGood_price:" + next_VirtualGood_price);
	}
	public void LoadSleigh(Ingame_santa_obj.SantaTags item, bool firsttime)
	{
		if (current_sledge != item || firsttime)
		{
			Ingame_audio_assistant.GetInst().Play_menu_me_activate_sleigh();
			current_sledge = item;
			// The previous model is destroyed before a new one is fetched, so only one sleigh sits
			// in the 3D panel.
			Destroy(_activeSleigh);

			UpdateValuesFromSelected(item);
			SetPosition();
			Toggle_activateAndBuy();
		
			_activeSleigh = Ingame_script_handler._Ingame_santa.GetSanta(_currentSantaObject.name);
			_activeSleigh.transform.parent = _menuhandler._panel_me3d.gameObject.transform;
			_activeSleigh.transform.position = new Vector3(190,25,430);
			_activeSleigh.transform.rotation = new Quaternion(0,90,0,0);
			_activeSleigh.transform.localScale = new Vector3(10,10,10);
			
			// Per-sleigh tweaks after the common placement: the fourth is raised to y 120 and the
			// second is stretched to x-scale 20.
			if (_currentSantaObject.name == Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_4)
			{
				_activeSleigh.transform.position = new Vector3(190,120,430);
			}
			if (_currentSantaObject.name == Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_2)
			{
				_activeSleigh.transform.localScale = new Vector3(20,10,10);
			}
			if (_currentSantaObject.name == Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_1)
			{
				// Overwrites the price written by UpdateValuesFromSelected, so the first sleigh
				// shows Free whatever its catalog price.
				Text_price.text = "Free";
			}
		}
	}





	public void BackClick()
	{
		Debug.Log("Menus_me.BackClick()");
		Ingame_audio_assistant.GetInst().Play_button_click();
		_menuhandler.Activate(Mainmenu_handler.Menus.main);
		
	}
	public void SleighOneClick()
	{
		Debug.Log("Menus_me.SleighOneClick -> "); 	
		_currentSantaObject = GetSanta(Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_1);
		LoadSleigh(Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_1, false);
	}
	public void SleighTwoClick()
	{	
		Debug.Log("Menus_me.SleighTwoClick -> "); 	
		_currentSantaObject = GetSanta(Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_2);
		LoadSleigh(Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_2, false);
	}
	public void SleighThreeClick()
	{
		Debug.Log("Menus_me.SleighThreeClick -> "); 	
		_currentSantaObject = GetSanta(Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_3);
		LoadSleigh(Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_3, false);
	}
	public void SleighFourClick()
	{
		Debug.Log("Menus_me.SleighFourClick -> "); 	
		_currentSantaObject = GetSanta(Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_4);
		LoadSleigh(Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_4, false);
	}
	
	
	
	//EVents
	public void OnCurrencyBalanceChanged(VirtualCurrency vc, int a, int b)
	{
		currentCandy = StoreInventory.GetItemBalance("currency_candycane");
		SetCandycanes();
	}




	private void SetCandycanes()
	{
		Text_cancycanes.text = currentCandy.ToString();
	}



	public void Activate()
	{
		// Clears active on every sleigh and sets it only on the current one, so at most one stays
		// active; the list is then saved and the object re-fetched before the buttons refresh.
		foreach (Ingame_santa_obj  santa in Ingame_settings.GetInst()._santas)
		{
			santa.active = false;
			if (_currentSantaObject.name == santa.name)
			{
				santa.active = true;
				Debug.Log("Activate -> "+santa.name);
				Ingame_audio_assistant.GetInst().Play_menu_me_activate_sleigh();
			}
		}
		Ingame_settings.GetInst().SavePlayerSettings(Ingame_settings.SettingsNames.Santa_json);
		_currentSantaObject = GetSanta(_currentSantaObject.name);
		Toggle_activateAndBuy();
	}
	public void Buy()
	{
		Debug.Log("Menus_store.Buy() -> currentCandy:"+currentCandy);
		Debug.Log("Menus_store.Buy() -> next_VirtualGood_price:"+next_VirtualGood_price);
		// With 50 candy canes and a price of 40 the purchase is requested; with 30 the popup shows
		// instead.
		if (currentCandy >= next_VirtualGood_price)
		{
			Ingame_audio_assistant.GetInst().Play_menu_me_buy_sleigh();
			StoreInventory.BuyItem(next_VirtualGood_itemId);
			// Right after requesting the purchase, the chosen sleigh is marked bought and made the
			// only active one, then saved as in Activate.
			foreach (Ingame_santa_obj  santa in Ingame_settings.GetInst()._santas)
			{
				santa.active = false;
				if (_currentSantaObject.name == santa.name)
				{
					santa.active = true;
					santa.isBought = true;
					Debug.Log("Activate -> "+santa.name);
				}
			}
			Ingame_settings.GetInst().SavePlayerSettings(Ingame_settings.SettingsNames.Santa_json);
			_currentSantaObject = GetSanta(_currentSantaObject.name);
			Toggle_activateAndBuy();
		}
		else
		{
			Debug.Log("Menus_store.Buy() -> not enough candy canes");
			ShowPopup();
		}
	}


	private void ShowPopup()
	{
		dialog = new MobileNativeDialog("Not enough candy canes ", "Go to store and buy more?");
		dialog.OnComplete += OnDialogClose;
	}

	void OnDialogClose (MNDialogResult result)
	{
		switch(result) 
		{
			case MNDialogResult.YES:
				// Opens the in-app shop and passes this menu as the one to return to, which the
				// shop's BackClick uses.
				_menuhandler.Activate(Mainmenu_handler.Menus.shopInapp, Mainmenu_handler.Menus.me);
				break;
			case MNDialogResult.NO:
				break;
		}				
	}

	private void SetPosition()
	{
		
		// All four thumbnails go back to the base height before one is lifted, so an earlier
		// selection never stays raised; with a base of 100 the selected one ends at 115.
		float offset = 15f;
		// position_y holds the first thumbnail's y from Start, the base height of every thumbnail.
		image_sledge_1.position = new Vector3(image_sledge_1.position.x, position_y, image_sledge_1.position.z);
		image_sledge_2.position = new Vector3(image_sledge_2.position.x, position_y, image_sledge_2.position.z);
		image_sledge_3.position = new Vector3(image_sledge_3.position.x, position_y, image_sledge_3.position.z);
		image_sledge_4.position = new Vector3(image_sledge_4.position.x, position_y, image_sledge_4.position.z);
		if (_currentSantaObject.name == Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_1)
		{
			image_sledge_1.position = new Vector3(image_sledge_1.position.x, position_y+offset, image_sledge_1.position.z);
		}
		if (_currentSantaObject.name == Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_2)
		{

			image_sledge_2.position = new Vector3(image_sledge_2.position.x, position_y+offset, image_sledge_2.position.z);
		}
		if (_currentSantaObject.name == Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_3)
		{
			image_sledge_3.position = new Vector3(image_sledge_3.position.x, position_y+offset, image_sledge_3.position.z);
		}
		if (_currentSantaObject.name == Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_4)
		{
			image_sledge_4.position = new Vector3(image_sledge_4.position.x, position_y+offset, image_sledge_4.position.z);
		}
	}
}
