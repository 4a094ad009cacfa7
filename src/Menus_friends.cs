/*
 * Runs the Facebook friends screen: it logs in through SoomlaProfile, reports the player's profile
 * and contact ids to the game backend, and builds one list row per player the backend returns. The
 * flow is ActivateMe, then LoggedIn (straight away if already logged in, otherwise after Login and
 * OnLoginFinished), then GetContacts and OnGetContactsFinished, which sends the comma-joined ids,
 * and finally friends_returned_from_backend, which draws the rows. image_urls carries avatar links
 * collected along the way so the rows can find their picture by profile id. Once the first list
 * has been drawn, _loaded is set and later activations only ask the backend for fresh friend
 * scores.
 */
using UnityEngine;
using Soomla.Profile;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine.UI;

public class Menus_friends : MonoBehaviour {

	public Mainmenu_handler _menuhandler;
	public Image Image_panel_list;
	public Button Button_login;
	public Button Button_invite;
	public Image loader_gift;
	public RectTransform loader_panel;
	public RectTransform panel_faceboook;
	/// <summary>
	/// Maps profile id to avatar URL, filled from the logged-in profile and its contacts and read
	/// when rows are built; it is created only in ActivateMe, so ActivateMe must run before any
	/// login callback uses it.
	/// </summary>
	public Dictionary<string, string> image_urls;
	List<GameObject> _prefabs;
	/// <summary>
	/// Set after the first backend list is drawn; from then on ActivateMe skips the login path and
	/// only asks the backend for friends again.
	/// </summary>
	bool _loaded = false;

	public void BackClick() {
		Debug.Log("Menus_friends.BackClick()");
		Ingame_audio_assistant.GetInst().Play_button_click();
		_menuhandler.Activate(Mainmenu_handler.Menus.main);
	}

	void Start () {
		// Overwrites any inspector value by finding the object tagged "Scripts", so that object
		// must exist when Start runs.
		_menuhandler = GameObject.FindGameObjectWithTag("Scripts").GetComponent<Mainmenu_handler>();
		SoomlaProfile.Initialize ();
		ProfileEvents.OnLoginStarted += OnLoginStarted;
		ProfileEvents.OnLoginFailed += OnLoginFailed;
		ProfileEvents.OnLoginFinished += OnLoginFinished;
		ProfileEvents.OnInviteFinished += OnInviteFinished;
		ProfileEvents.OnGetContactsFinished += OnGetContactsFinished;
		// These are static events, so the handlers are removed again in OnDestroy to keep the
		// event from calling into a destroyed menu.
		Ingame_webservice_callback.callback_friends_returned_from_backend += friends_returned_from_backend;
		Ingame_webservice_callback.callback_error += Error_returned_from_backend;
		
		_prefabs = new List<GameObject>();
	}

	void OnDestroy () {
		ProfileEvents.OnLoginStarted -= OnLoginStarted;
		ProfileEvents.OnLoginFailed -= OnLoginFailed;
		ProfileEvents.OnLoginFinished -= OnLoginFinished;
		ProfileEvents.OnInviteFinished -= OnInviteFinished;
		ProfileEvents.OnGetContactsFinished -= OnGetContactsFinished;
		Ingame_webservice_callback.callback_friends_returned_from_backend -= friends_returned_from_backend;
		Ingame_webservice_callback.callback_error -= Error_returned_from_backend;
	}


	public void OnCurrencyBalanceChanged (Soomla.Store.VirtualCurrency vc, int a, int b) {
		
	}

	public void ActivateMe () {
		MyFlurry.logEvent ("Menu friends");
		Debug.Log("Menus_friends.ActivateMe()");
		// On the first visits the avatar map and any old rows are reset; if the player is not yet
		// logged in, nothing more happens until the Login button fires OnLoginFinished.
		if (_loaded == false) {
			image_urls = new Dictionary<string, string> ();
			foreach (GameObject go in _prefabs)
				Destroy(go);
			_prefabs.Clear();
			if(SoomlaProfile.IsLoggedIn(Provider.FACEBOOK))
				LoggedIn(SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK));	
		} else {
			Debug.Log("Menus_friends.ActivateMe() -> already logged in -> updating friends highscore");
			Ingame_webservice_callback.GetInst().GetFriends();
		}
	}

	public void OnLoginStarted (Provider p, bool b, string s ) {
		Debug.Log ("Menus_friends.OnLoginStarted() -> message:"+s);

	}
	public void OnLoginFailed (Provider p, string s, bool b, string s1) {
		Debug.Log ("Menus_friends.OnLoginFailed() -> message:"+s);
	}
	
	void LoggedIn(UserProfile p) {
		Debug.Log("Menus_friends.LoggedIn() profile:"+p.FirstName);
		StartLoader();
		// The loader is hidden after two seconds whatever the backend does; the backend reply and
		// error handlers hide it again sooner.
		Invoke("EndLoader",2f);
		Button_login.gameObject.SetActive(false);
		panel_faceboook.gameObject.SetActive(false);
		Button_invite.gameObject.SetActive(true);
		// The player's own avatar is stored so their row in the friends list can show it.
		image_urls.Add(p.ProfileId,p.AvatarLink);
		
		Ingame_webservice_callback.GetInst().AddFacebookInfo(p.Username, p.FirstName, p.LastName, p.ProfileId,Ingame_settings.GetInst().property_user_uniqueid);
		
		// Its result arrives in OnGetContactsFinished, which goes on to the backend update.
		SoomlaProfile.GetContacts(Provider.FACEBOOK, true, string.Empty);
	}
	
	public void OnLoginFinished(UserProfile p, bool b, string s) {
		Debug.Log ("Menus_friends.OnLoginFinished() profile:"+p.FirstName);
		LoggedIn(p);
	}

	public void OnInviteFinished(Provider p, string s, List<string> list, string s2) {
		Debug.Log("Menus_friends.OnInviteFinished()");
		foreach(string item in list)
			Debug.Log("Menus_friends.OnInviteFinished() friend:"+item); 
	}
	
	public void OnGetContactsFinished(Provider p, SocialPageData<UserProfile> data, string s2) {
		Debug.Log("Menus_friends.OnGetContactsFinished()");
		string friends = string.Empty;
		foreach(UserProfile item in data.PageData) {
			Debug.Log("Menus_friends.OnGetContactsFinished() friend:"+item.FirstName); 
			Debug.Log("Menus_friends.OnGetContactsFinished()  item.ProfileId:"+item.ProfileId); 
			// Builds the id list with a trailing comma, for example ids a and b give "a,b,".
			friends += item.ProfileId+",";
			image_urls.Add(item.ProfileId,item.AvatarLink);
			
		}
		// The backend answers through callback_friends_returned_from_backend, which lands in
		// friends_returned_from_backend.
		Ingame_webservice_callback.GetInst().AddUpdateFriends(null,friends,Ingame_settings.GetInst().property_user_uniqueid);
		
	}
	
	public void Login() {
		Ingame_audio_assistant.GetInst().Play_button_click();
		SoomlaProfile.Login(Provider.FACEBOOK, string.Empty, null);
		
	}
	
	public void Invite() {
		Ingame_audio_assistant.GetInst().Play_button_click();
		SoomlaProfile.Invite(Provider.FACEBOOK,"Try Ride before Christmas", null, string.Empty, null);
		
	}

	public void Error_returned_from_backend(Ingame_webservice.EnumErrorCodes err,string description) {
		Invoke("EndLoader",0.2f);
	}

	public void friends_returned_from_backend (string json) {
		Debug.Log("Menus_friends.friends_returned_from_backend 1()");
		// Rows from any earlier list are destroyed first, so repeated refreshes replace the list
		// rather than append to it.
		foreach (GameObject go in _prefabs)
			Destroy(go);
		_prefabs.Clear();

		GameObject prefab = UnityEngine.Resources.Load("Prefabs/Facebook_panel") as GameObject;
		JsonWrapperPlayers.GetInst().SetPlayers(json);
		foreach (PlayerFacebook item in JsonWrapperPlayers.GetInst()._player) {
			GameObject go = Instantiate(prefab);
			go.transform.parent = Image_panel_list.transform;
			// Reparenting keeps the world scale, so the local scale is reset to 1 to fit the list
			// panel.
			go.transform.localScale = new Vector3(1,1,1);
			_prefabs.Add(go);
			Facebook_item fi = go.GetComponent<Facebook_item>();
			fi.Text_name.text = item.Firstname + " " + item.Lastname; 
			fi.Text_gifts.text = item.GiftsDelivered;
			fi.Text_score.text = item.Highscore;
			Debug.Log("Menus_friends.friends_returned_from_backend() -> item.FacebookId:"+item.FacebookId);
			
			string image_url = string.Empty;
			// TryGetValue leaves image_url null for an id that is not in the map, and such rows
			// keep their default picture.
			image_urls.TryGetValue(item.FacebookId,out image_url);
			foreach(KeyValuePair<string,string> kvp in image_urls)
				Debug.Log("Menus_friends.friends_returned_from_backend() -> image_urls key:"+kvp.Key);
			if(string.IsNullOrEmpty(image_url)== false)
				StartCoroutine(LoadImage(fi.Image_profile,image_url));
			
		}
		_loaded = true;
		// Hides the loader shortly after the rows are built, sooner than the two-second timer set
		// in LoggedIn.
		Invoke("EndLoader",0.1f);
	}

	public IEnumerator LoadImage(Image img,string url) {
			WWW url_new = new WWW(url);
		yield return url_new;
		// A failed download leaves the avatar as it was.
		if (!string.IsNullOrEmpty(url_new.error)) yield break;
		
		// The 50x50 size is only a starting size; LoadImageIntoTexture replaces it with the
		// downloaded image's own size, which the sprite rectangle then reads.
		Texture2D textFb2 = new Texture2D(50,50, TextureFormat.ARGB32 , false);
		url_new.LoadImageIntoTexture(textFb2);
		// The pivot (1,1) puts the sprite's pivot at its top-right corner.
		img.sprite = Sprite.Create(textFb2,new Rect(0,0,textFb2.width,textFb2.height),new Vector2(1f,1f));
		}

	/// <summary>
	/// Shows the blocking loader panel and starts the gift pulsing; EndLoader reverses both, with
	/// the "gift_idle" trigger.
	/// </summary>
	public void StartLoader () {
		loader_panel.gameObject.SetActive(true);
		Animator anim1 = loader_gift.gameObject.GetComponent<Animator>();
		anim1.SetTrigger("gift_pulsate");
	
	}
	
	public void EndLoader () {
		loader_panel.gameObject.SetActive(false);
		Animator anim1 = loader_gift.gameObject.GetComponent<Animator>();
		anim1.SetTrigger("gift_idle");
		
		
	}
}
