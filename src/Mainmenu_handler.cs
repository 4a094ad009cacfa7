/*
 * Shows one menu panel at a time and points the store's currency-balance callback at the visible
 * menu's script, so balance changes update only that screen. The store menu is shown as the me
 * panel, which has both a 2D and a 3D part. Each call ends by telling the chosen menu script to
 * activate itself.
 */
using Soomla.Store;
using UnityEngine;

/// <summary>
/// Switches between the menu screens: one panel shows at a time, and the store's balance events
/// go to the screen that shows.
/// </summary>
public class Mainmenu_handler : MonoBehaviour
{
    public enum Menus
    {
        main, store, settings, friends, me, shopInapp
    }

    public GameObject _panel_main2d;
    public GameObject _panel_settings2d;
    public GameObject _panel_friends2d;
    public GameObject _panel_me2d;
    public GameObject _panel_me3d;
    public GameObject _panel_shopInapp2d;
    public AudioSource _AudioSource;

    public Menus_mainmenu _Menus_mainmenu;
    public Menus_settings _Menus_settings;
    public Menus_friends _Menus_friends;
    public Menus_me _Menus_me;
    public Menus_shop_inapp _Menus_shop_inapp;

    public void Activate(Menus Pmenu)
    {
        Activate(Pmenu, Menus.main);
    }

    /// <summary>
    /// PopenedFrom is where the shop's back button returns. The store is the sleigh screen.
    /// </summary>
    public void Activate(Menus Pmenu, Menus PopenedFrom)
    {
        Debug.Log("Mainmenu_handler.Activate() -> " + Pmenu);
        // Store is turned into me before the panels and the switch; without this, no panel would
        // show and no case would match.
        if (Pmenu == Menus.store) Pmenu = Menus.me;

        _panel_main2d.SetActive(Pmenu == Menus.main);
        _panel_settings2d.SetActive(Pmenu == Menus.settings);
        _panel_friends2d.SetActive(Pmenu == Menus.friends);
        _panel_me2d.SetActive(Pmenu == Menus.me);
        _panel_me3d.SetActive(Pmenu == Menus.me);
        _panel_shopInapp2d.SetActive(Pmenu == Menus.shopInapp);

        switch (Pmenu)
        {
            case Menus.main:
                // Assigned, not added with +=, so the previous menu's handler stops receiving
                // balance changes.
                StoreEvents.OnCurrencyBalanceChanged = _Menus_mainmenu.OnCurrencyBalanceChanged;
                _Menus_mainmenu.ActivateMe();
                break;
            case Menus.settings:
                StoreEvents.OnCurrencyBalanceChanged = _Menus_settings.OnCurrencyBalanceChanged;
                _Menus_settings.ActivateMe();
                break;
            case Menus.friends:
                StoreEvents.OnCurrencyBalanceChanged = _Menus_friends.OnCurrencyBalanceChanged;
                _Menus_friends.ActivateMe();
                break;
            case Menus.me:
                StoreEvents.OnCurrencyBalanceChanged = _Menus_me.OnCurrencyBalanceChanged;
                _Menus_me.ActivateMe();
                break;
            case Menus.shopInapp:
                StoreEvents.OnCurrencyBalanceChanged = _Menus_shop_inapp.OnCurrencyBalanceChanged;
                // Only the in-app shop uses PopenedFrom; the one-argument Activate passes main.
                _Menus_shop_inapp.ActivateInapp(PopenedFrom);
                break;
        }
    }
}
