/*
 * Offers the player a cookie to continue after a crash, with an image fill that drains as a
 * countdown. ShowUseCookie resets the fill, shows the cookie balance from the Soomla store
 * inventory and starts the countdown. Using a cookie removes one and resumes the die animation.
 * Skipping, or letting the countdown run out while the game is not started, opens the game over
 * screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Ingame_useCookie : MonoBehaviour {


    public Image Cookie;
    public RectTransform _canvas_usecookie;
    public Text Text_cookie;

    public bool UseCookie;
    /// <summary>
    /// Subtracted every 0.05 s, so a full fill takes 334 steps, at least about 16.7 s.
    /// </summary>
    float cookiesFillStep = 0.003f;

	// Use this for initialization
	void Start () 
    {
	
	}

    void OnEnable()
    {
        UseCookie = false;
    }

    public void BtnUseCookie()
    {
        UseCookie = true;
        HideCanvas();

        Soomla.Store.StoreInventory.TakeItem("currency_cookie", 1);
        Ingame_script_handler._Ingame_animations.ResumeDieAnimationAfterCookie();

    }

    public void BtnSkip()
    {
        UseCookie = true;
        HideCanvas();
        Ingame_script_handler._Ingame_gameover.ShowGameover();
    }


    public void ShowUseCookie()
    {
        Cookie.fillAmount = 1;
        UseCookie = false;


        Text_cookie.text = Soomla.Store.StoreInventory.GetItemBalance("currency_cookie").ToString();

        _canvas_usecookie.gameObject.SetActive(true);
        // A countdown still running from an earlier crash is stopped, so one drains the fill.
        StopAllCoroutines();
        StartCoroutine(CountDownAnimation());
    }
    void HideCanvas()
    {
        _canvas_usecookie.gameObject.SetActive(false);
    }




    IEnumerator CountDownAnimation()
    {

        while (Cookie.fillAmount > 0)
        {
            Cookie.fillAmount -= cookiesFillStep;
            yield return new WaitForSeconds(0.05f);
        }

        // UseCookie marks that a button was pressed, so the end of the countdown then does
        // nothing.
        if (UseCookie)
        {
            //do nothing              
        }
        else
        {
            // Skips only if the game has not started again in the meantime.
            if (!Ingame_script_handler._Ingame_playerController.GameStarted) { BtnSkip(); }
        }


        yield return null;

    }

}
