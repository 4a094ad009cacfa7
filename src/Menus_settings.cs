/*
 * Drives the settings screen: music and sound toggles that save to Ingame_settings, and sub-panels
 * for credits, help and disclaimer reached from the sound panel. _ActivePanel records which panel
 * is open, so BackClick either returns to the main menu or closes the sub-panel back to the sound
 * panel. Opening help starts a coroutine that types the help words into _helpText one character at
 * a time; BackClick stops it and clears the text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Soomla;
using Soomla.Store;

public class Menus_settings : MonoBehaviour
{
	public enum ActivePanel
	{
		sound,
		credits,
		help,
		disclaimer
	}

	public Mainmenu_handler _menuhandler;

	public Image image_music_on, image_music_off, image_sounds_on, image_sounds_off;
	public RectTransform Panel_credits;
	public RectTransform Panel_help;
	public RectTransform Panel_sound;
	public RectTransform Panel_disclaimer;

	/// <summary>
	/// Starts as sound, the enum's first value, which is the state where BackClick leaves the
	/// screen.
	/// </summary>
	private ActivePanel _ActivePanel;

	/// <summary>
	/// Help words in order; a lone "/" marks a paragraph break for WriteText.
	/// </summary>
	private string[] _helpTextArray;
	public Text _helpText;

	
	//EVents
	public void OnCurrencyBalanceChanged(VirtualCurrency vc, int a, int b)
	{
	}




	public void ActivateMe()
	{
		// Passing false for save only syncs the on/off images and music playback with the stored
		// values.
		Toggle_music(Ingame_settings.GetInst().property_music_on, false);
		Toggle_Sound(Ingame_settings.GetInst().property_sound_on, false);
	}
	void Start()
	{
		_menuhandler = GameObject.FindGameObjectWithTag("Scripts").GetComponent<Mainmenu_handler>();

		_helpTextArray = new[]
		{
			"The" ,
			"sleigh" ,
			"can" ,
			"be" ,
			"moved" ,
			"up" ,
			"and" ,
			"down," ,
			"if" ,
			"it" ,
			"hits" ,
			"a" ,
			"troll" ,
			"it" ,
			"might" ,
			"turn" ,
			"around." ,
			"/" ,
			"When" ,
			"a" ,
			"chimney" ,
			"lights" ,
			"up" ,
			"deliver" ,
			"a" ,
			"gift," ,
			"there’s" ,
			"not" ,
			"much" ,
			"time" ,
			"so" ,
			"it" ,
			"has" ,
			"to" ,
			"be" ,
			"swift." ,
			"/" ,
			"Candy" ,
			"canes" ,
			"to" ,
			"spend" ,
			"are" ,
			"always" ,
			"collected," ,
			"and" ,
			"special" ,
			"items" ,
			"should" ,
			"not" ,
			"be" ,
			"neglected." ,
			"/" ,
			"There" ,
			"are" ,
			"power-ups" ,
			"to" ,
			"find" ,
			"and" ,
			"it’s" ,
			"true," ,
			"they" ,
			"can" ,
			"help" ,
			"Santa" ,
			"just" ,
			"like" ,
			"cookies" ,
			"do."
		};
		// Starts empty so the help text appears only as WriteText types it.
		_helpText.text = string.Empty;
	}

	private void Toggle_music(bool activate, bool save)
	{
		image_music_on.gameObject.SetActive(activate);
		image_music_off.gameObject.SetActive(!activate);
		if (save)
		{
			Ingame_settings.GetInst().property_music_on = activate;
			Ingame_settings.GetInst().SavePlayerSettings(Ingame_settings.SettingsNames.music_on);
		}

		// Playback follows the stored property, not the argument; the two agree after a save, and
		// ActivateMe passes the stored value itself.
		if (Ingame_settings.GetInst().property_music_on)
		{
			_menuhandler._panel_settings2d.GetComponent<AudioSource>().Play();
		}
		else
		{
			_menuhandler._panel_settings2d.GetComponent<AudioSource>().Stop();
		}
	}
	/// <summary>
	/// Only swaps the images and saves; no sound source is started or stopped here.
	/// </summary>
	private void Toggle_Sound(bool activate, bool save)
	{
		image_sounds_on.gameObject.SetActive(activate);
		image_sounds_off.gameObject.SetActive(!activate);

		if (save)
		{
			Ingame_settings.GetInst().property_sound_on = activate;
			Ingame_settings.GetInst().SavePlayerSettings(Ingame_settings.SettingsNames.sound_on);
		}
	}
	public void BtnClick_Sound_on()
	{
		Ingame_audio_assistant.GetInst().Play_button_click();
		// The on button turns sound off and the off button turns it on: each image shows the
		// current state, and pressing it flips that state.
		Toggle_Sound(false, true);
		
	}
	public void BtnClick_Sound_off()
	{
		Ingame_audio_assistant.GetInst().Play_button_click();
		Toggle_Sound(true, true);
	}
	public void BtnClick_Music_on()
	{
		Ingame_audio_assistant.GetInst().Play_button_click();
		Toggle_music(false, true);
	}
	public void BtnClick_Music_off()
	{
		Ingame_audio_assistant.GetInst().Play_button_click();
		Toggle_music(true, true);
	}

	
	



	public void BackClick()
	{
		// Stopping coroutines and clearing the text first means a half-typed help text stops
		// growing once the panel closes, and reopening help starts from an empty field.
		StopAllCoroutines ();
		Ingame_audio_assistant.GetInst().Play_button_click();
		
		_helpText.text = string.Empty;
		if (_ActivePanel == ActivePanel.sound)
		{
			_menuhandler.Activate(Mainmenu_handler.Menus.main);
		}
		else if (_ActivePanel == ActivePanel.credits)
		{
			_ActivePanel = ActivePanel.sound;
			Panel_sound.gameObject.SetActive(true);
			Panel_credits.gameObject.SetActive(false);
			StopAllCoroutines ();
		}
		else if (_ActivePanel == ActivePanel.help)
		{
			_ActivePanel = ActivePanel.sound;
			Panel_sound.gameObject.SetActive(true);
			Panel_help.gameObject.SetActive(false);
		}
		else if (_ActivePanel == ActivePanel.disclaimer)
		{
			_ActivePanel = ActivePanel.sound;
			Panel_sound.gameObject.SetActive(true);
			Panel_disclaimer.gameObject.SetActive(false);
		}
		
	}


	public void CreditsClick()
	{
		Ingame_audio_assistant.GetInst().Play_button_click();
		Debug.Log("Menus_store.CreditsClick");
		Panel_credits.gameObject.SetActive(true);
		Panel_sound.gameObject.SetActive(false);
		_ActivePanel = ActivePanel.credits;
	}
	public void HelpClick()
	{
		Ingame_audio_assistant.GetInst().Play_button_click();
		Debug.Log("Menus_store.HelpClick");
		Panel_help.gameObject.SetActive(true);
		Panel_sound.gameObject.SetActive(false);
		_ActivePanel = ActivePanel.help;
		
		// Each call starts a fresh typing pass; BackClick is what stops it.
		StartCoroutine(WriteText()); 
	}
	public void DisclaimerClick()
	{
		Ingame_audio_assistant.GetInst().Play_button_click();
		Debug.Log("Menus_store.CreditsClick");
		Panel_disclaimer.gameObject.SetActive(true);
		Panel_sound.gameObject.SetActive(false);
		_ActivePanel = ActivePanel.disclaimer;
	}
	public void TermsOfServiceClick()
	{
		Ingame_audio_assistant.GetInst().Play_button_click();
		Application.OpenURL(MyConstants.termsOfService_url);
	}
	public void PrivacyPolicyClick()
	{
		Ingame_audio_assistant.GetInst().Play_button_click();
		Application.OpenURL(MyConstants.privacyPolicy_url);
	}
		
	public IEnumerator WriteText()
	{
		// Each word is appended one character per 0.02 seconds and followed by a space, so "The"
		// takes about 0.06 seconds; "/" adds a blank line at once with no delay.
		for (int i = 0; i < _helpTextArray.Length; i++)
		{
			if (_helpTextArray[i] == "/")
			{
				_helpText.text += "\n \n";
			}
			else
			{
				foreach (char item in _helpTextArray[i])
				{
					_helpText.text += item;
					yield return new WaitForSeconds(0.02f);
				}  
				_helpText.text += " ";
			}
		}    
	}
}
