/*
 * Runs the in-app shop, which shows the candy cane balance, fills a container with one panel per
 * currency pack and shows a video-ad panel when MyAdcolony reports a video. ActivateInapp must be
 * called on each opening. It records the menu to return to, which BackClick later uses, and builds
 * the pack panels only the first time. Each panel's buy button sends its pack's item id to the
 * store.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla;
using Soomla.Store;
using System;

public class Menus_shop_inapp : MonoBehaviour
{
	public Text text_candycanes;
	private int currentCandy;
	
	public Image _container;
	
	private Mainmenu_handler _menuhandler;
	public Mainmenu_handler.Menus _redireceMenu;
	
	bool Loaded = false;
	
	public RectTransform AdcolonyPanel;
	
	void Start()
	{
		_menuhandler = GameObject.FindGameObjectWithTag("Scripts").GetComponent<Mainmenu_handler>();
		if (MyAdcolony.GetInst().videoAvailable)
		{
			AdcolonyPanel.gameObject.SetActive(true);
		}
		// Subscribes to the ad availability callback for the component's lifetime; OnDestroy
		// removes it so the singleton does not call into a destroyed object.
		MyAdcolony.GetInst().callback_MyAdcolony_menu += AdcolonyCallback;
	}

	void OnDestroy()
	{
		MyAdcolony.GetInst().callback_MyAdcolony_menu -= AdcolonyCallback;
	}
	
	public void AdcolonyCallback(bool show)
	{
		Debug.Log("Menus_shop_inapp.AdcolonyCallback()-> callback from adcolony show:"+show);
		if(show)
		{
			AdcolonyPanel.gameObject.SetActive(true);
		}
		else
		{
			AdcolonyPanel.gameObject.SetActive(false);
		}
	}
	public void Adcolonyplay()
	{
		MyAdcolony.GetInst().PlayAdd();
	}	

	private void SetCandycanes()
	{
		text_candycanes.text = currentCandy.ToString();
	}

	public void ActivateInapp(Mainmenu_handler.Menus openedFromMenu)
	{
		currentCandy = StoreInventory.GetItemBalance("currency_candycane");
		SetCandycanes();
		_redireceMenu = openedFromMenu;
		
		// Loaded keeps panels from being added again on later openings.
		if (!Loaded)
		{
			LoadItems();
			Loaded = true;
		}
		MyFlurry.logEvent("Menu shop inapp");
	}
	/// <summary>
	/// Orders packs by currency amount, smallest first.
	/// </summary>
	private static int SortByCurrencyAmount(VirtualCurrencyPack o1, VirtualCurrencyPack o2)
	{
		return o1.CurrencyAmount.CompareTo(o2.CurrencyAmount);
	}
	private void LoadItems()
	{
		var currencyPacks = StoreInfo.CurrencyPacks;
		var prefab_cookie = Resources.Load("Prefabs/panel_prefab_inapp_cookie") as GameObject ;
		var prefab_candycane = Resources.Load("Prefabs/panel_prefab_item") as GameObject ;
		// Packs are sorted by currency amount ascending, so panels appear smallest first; the two
		// single packs are skipped.
		currencyPacks.Sort(SortByCurrencyAmount);
		foreach (var pack in currencyPacks)
		{
			Debug.Log("LoadItems() -> "+pack.ID);
						
			if (pack.ItemId.Equals("candycane_single") || pack.ItemId.Equals("cookie_single")) continue;
			
				
			GameObject currentPanel = null;
			if (pack.CurrencyItemId.Equals("currency_candycane"))
			{
				// Candy cane packs use the item prefab, and any other currency uses the cookie
				// prefab.
				currentPanel = Instantiate(prefab_candycane);
			}
			else
			{
				currentPanel = Instantiate(prefab_cookie);	
			}
			currentPanel.transform.SetParent(_container.transform);
			// SetParent keeps world scale by default, so local scale is set back to 1 afterwards.
			currentPanel.transform.localScale = new Vector3(1, 1, 1);

			inapp_item obj = currentPanel.GetComponent<inapp_item>();
			obj.Text_localized_price.text = pack.Description;
			
			obj.Button_buy.name = pack.ID;
			obj.Button_buy.onClick.RemoveAllListeners();
			// Each listener gets its own copy of the item id; the button's name holds pack.ID,
			// while the purchase uses ItemId.
			string capturedId = pack.ItemId;
			

			if (pack.CurrencyItemId.Equals("currency_candycane"))
			{
				obj.text_amount.text = pack.CurrencyAmount.ToString();
				obj.Button_buy.onClick.AddListener(() => BUY_candycanes_Click(capturedId));
			}
			else
			{
				obj.text_amount.text = pack.CurrencyAmount.ToString();
				obj.Button_buy.onClick.AddListener(() => BUY_cookies_Click(capturedId));
			}
		}
	}
	public void BUY_candycanes_Click(string id)
	{
		Debug.Log("Menus_shop_inapp.BUY_Click() -> id:"+id);
		Debug.Log("Menus_shop_inapp.BUY_Click() -> balance:"+StoreInventory.GetItemBalance("currency_candycane"));
		StoreInventory.BuyItem(id);		
	}
	public void BUY_cookies_Click(string id)
	{
		Debug.Log("Menus_shop_inapp.BUY_cookies_Click() -> id:"+id);
		Debug.Log("Menus_shop_inapp.BUY_cookies_Click() -> balance:"+StoreInventory.GetItemBalance("currency_cookie"));
		Ingame_audio_assistant.GetInst().Play_button_click();
		StoreInventory.BuyItem(id);	
	}
	public void OnCurrencyBalanceChanged(VirtualCurrency vc, int balance, int amountAdded)
	{
		// Only candy cane changes update the label, using the balance the event supplies.
		if (vc.ItemId.Equals("currency_candycane"))
		{
			Debug.Log("Menus_shop_inapp.OnCurrencyBalanceChanged() -> balance:"+ balance);
			Debug.Log("Menus_shop_inapp.OnCurrencyBalanceChanged() -> amountAdded:"+amountAdded);
			text_candycanes.text = balance.ToString ();
		}
	}	
	public void BackClick()
	{
		Ingame_audio_assistant.GetInst().Play_button_click();
		_menuhandler.Activate(_redireceMenu);
	}
}
