/*
 * Drives the end-of-run screen. ShowGameover opens the canvas and, through LoadScreenValues, adds
 * the run's candycanes to the store, adds delivered gifts to the saved total, recomputes the
 * multiplier, keeps the higher of run score and stored highscore, saves each value and sends score
 * and gifts to the web service. Restart hides the screen, zeroes its texts and resets player and
 * HUD for a new run, while Home hides it, resets HUD and chunks and opens the menu. Home relies on
 * the HUD reference that ShowGameover stores, so ShowGameover must have run first.
 */
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;


public class Ingame_gameover : MonoBehaviour
{
    public Camera _camera3d;
    public RectTransform _canvas_gameover;
    public Text Text_cancycane_total;
    public Text Text_multiplier_total;
    public Text Text_gift_total;
    public Text Text_cookies_total;
    public Text Text_cancycane_collected;
    public Text Text_gift_collected;
    public Text Text_score_collected;
    public Image _image_retry;
    public Image _image_home;
    public Image _image_candycane1;
    public Image _image_candycane2;
    ingame_HUD _ingame_hud;
    private bool IsRestarting = false;

	void OnEnable()
	{
	}

	public void ShowGameover()
    {
        _canvas_gameover.gameObject.SetActive(true);
        // Cached here because LoadScreenValues reads all run counters from it and Home later
        // reactivates it.
        _ingame_hud = Ingame_script_handler._Ingame_hud;
        LoadScreenValues();
        // This only stops coroutines on this component; the Invoke scheduled inside
        // LoadScreenValues is not a coroutine and still fires.
        StopAllCoroutines();
        Ingame_script_handler._Ingame_tutorial_hud.DisableAll();
    }

    public void OnCurrencyBalanceChanged(VirtualCurrency vc, int balance, int amountAdded)
    {
    }

    private void LoadScreenValues()
    {
        // The run's candycanes are granted before any balance is read, so the totals below already
        // include them.
        StoreInventory.GiveItem("candycane_single", _ingame_hud.count_candycane);
        // Plain assignment replaces whatever handlers were on this event rather than adding one.
        StoreEvents.OnCurrencyBalanceChanged = OnCurrencyBalanceChanged;
        Text_cancycane_total.text = StoreInventory.GetItemBalance("currency_candycane").ToString();
        // Shows the stored gift total first; it is replaced below once this run's gifts are added
        // and saved.
        Text_gift_total.text = Ingame_settings.GetInst().property_score_gift_delivered.ToString();
        Text_cookies_total.text = StoreInventory.GetItemBalance("currency_cookie").ToString();
        Text_multiplier_total.text = Ingame_settings.GetInst().property_score_multiplier.ToString();
        Text_cancycane_collected.text = _ingame_hud.count_candycane.ToString();
        Text_gift_collected.text = _ingame_hud.count_packagesdelivered.ToString();
        Text_score_collected.text = _ingame_hud.count_score.ToString();

        // Example: 30 gifts this run and 180 stored give 210.
        int giftTotal = _ingame_hud.count_packagesdelivered + Ingame_settings.GetInst().property_score_gift_delivered;
        Ingame_settings.GetInst().property_score_gift_delivered = giftTotal;
        Ingame_settings.GetInst().SavePlayerSettings(Ingame_settings.SettingsNames.score_gift_delivered);
        //multiplier count
        Ingame_settings.GetInst().property_score_multiplier = (giftTotal / 100) + 1;
        Ingame_settings.GetInst().SavePlayerSettings(Ingame_settings.SettingsNames.score_multiplier);
        Text_multiplier_total.text = Ingame_settings.GetInst().property_score_multiplier.ToString();

        // Starts from the balance minus this run's canes and passes the run's count.
        Ingame_script_handler._Ingame_utility.CountText(Text_cancycane_total, StoreInventory.GetItemBalance("currency_candycane") - _ingame_hud.count_candycane, _ingame_hud.count_candycane);
        Text_gift_total.text = giftTotal.ToString();

        Text_score_collected.text = _ingame_hud.count_score.ToString();
        int highscoresettings = Ingame_settings.GetInst().property_score_highscore;
        // The score is parsed back from the text just set from count_score.
        int score = int.Parse(Text_score_collected.text);
        int highscore = 0;
        // Keeps the larger value: a run score of 1200 against a stored 900 saves 1200; 800 keeps
        // 900.
        if (score > highscoresettings)
        {
            highscore = score;
        }
        else
        {
            highscore = highscoresettings;
        }
        Ingame_settings.GetInst().property_score_highscore = highscore;
        Ingame_settings.GetInst().SavePlayerSettings(Ingame_settings.SettingsNames.score_highscore);
        Ingame_webservice_callback.GetInst().UpdateScore(highscore.ToString(), giftTotal.ToString());

        SetCandycanesWobbling();
        // The method is looked up by name string, so renaming CandyCaneCountUpStop breaks this
        // call without a compile error; after 0.8 seconds the canes return to idle.
        Invoke("CandyCaneCountUpStop", 0.8f);
    }

    public void SetCandycanesWobbling()
    {
        // Each candycane image needs an Animator whose controller has the "candy_pulsate" and
        // "idle" triggers.
        Animator anim_candycane1 = _image_candycane1.gameObject.GetComponent<Animator>();
        Animator anim_candycane2 = _image_candycane2.gameObject.GetComponent<Animator>();

        anim_candycane1.SetTrigger("candy_pulsate");
        anim_candycane2.SetTrigger("candy_pulsate");
    }

    void CandyCaneCountUpStop()
    {
        Animator anim_candycane1 = _image_candycane1.gameObject.GetComponent<Animator>();
        Animator anim_candycane2 = _image_candycane2.gameObject.GetComponent<Animator>();

        anim_candycane1.SetTrigger("idle");
        anim_candycane2.SetTrigger("idle");
    }

    private void ClearScreenValues()
    {
        Text_cancycane_total.text = "0";
        Text_gift_total.text = "0";
        Text_cookies_total.text = "0";
        Text_multiplier_total.text = "0";
        Text_cancycane_collected.text = "0";
        Text_gift_collected.text = "0";
        Text_score_collected.text = "0";
    }

    public void Restart()
    {
        Debug.Log("_______________________Ingame_gameover.Restart");
        // The flag is set and cleared within this one call, so it only blocks a Restart reached
        // again during these reset steps.
        if (!IsRestarting)
        {
            Debug.Log("_______________________Ingame_gameover.Restart INSIDE");
            IsRestarting = true;
            HideCanvas();
            ClearScreenValues();
            Ingame_script_handler._Ingame_playerController.Reset(true, true);
            Ingame_script_handler._Ingame_hud.ResetValues();
            IsRestarting = false;
        }
    }

    public void Home()
    {
        _canvas_gameover.gameObject.SetActive(false);
        _ingame_hud.gameObject.SetActive(true);
        Ingame_script_handler._Ingame_hud.ResetValues();
        // Unlike Restart, going home also resets the chunk manager.
        Ingame_chunk_manager._inst.Reset(false);
		// Needs an active object tagged "Ingame_master" carrying an Ingame_master component.
		Ingame_master master = GameObject.FindGameObjectWithTag ("Ingame_master").GetComponent<Ingame_master>();
		master.Activate_menu ();

    }

    private void HideCanvas()
    {
        _canvas_gameover.gameObject.SetActive(false);
    }
}
