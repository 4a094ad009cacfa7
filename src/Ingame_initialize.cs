/*
 * Starts the game once: keeps itself across scene loads, sets up the store, settings, web service,
 * ads and prefabs, then loads the first play scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using Ingame;

public class Ingame_initialize : MonoBehaviour
{
	private string FLURRY_API = "YOUR_FLURRY_API_KEY";

	// Use this for initialization
	void Start ()
	{
		// Keeps this object alive so its coroutines keep running when the next level loads.
		DontDestroyOnLoad (this);
		Soomla.Store.SoomlaStore.Initialize(new Ingame_store_assets());
		Ingame_settings.GetInst().LoadSettings();
        // The handler is attached before the request so its reply is handled.
        Ingame_webservice_callback.callback_total_gifts_from_backend += TotalGiftsReturned;
        Ingame_webservice_callback.GetInst().GetTotalGifts();
        Ingame_webservice_callback.GetInst().RegistrerUserDefaultUser();
        MyAdcolony.GetInst().Configure();
        Initialize_unityads();
		StartCoroutine(LoadPrefabs());
	}

    public void TotalGiftsReturned(string json)
    {
        JsonWrapperValue.GetInst().SetValue(json);
        // int.Parse throws if the returned value is not a plain integer.
        Ingame_settings.GetInst().property_gift_total = int.Parse(JsonWrapperValue.GetInst()._value);
        Ingame_settings.GetInst().SavePlayerSettings(Ingame_settings.SettingsNames.gift_total);
    }

    private IEnumerator LoadPrefabs()
	{
		// Forces some single thread operations
		yield return new WaitForSeconds (2);
		Ingame_prefab_loader.GetInst ();
		StartCoroutine (Wait ());
	}
	

	
	/// <summary>
	/// Together with LoadPrefabs this waits about four seconds before the scene switch.
	/// </summary>
	private IEnumerator Wait ()
	{
		yield return new WaitForSeconds (2);
		// The scene must be listed in the build settings under this exact name.
		Application.LoadLevel ("scene_performance_1");
	}

	public void Initialize_unityads()
	{
        // Initialize the Ads service:
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
    }
}
