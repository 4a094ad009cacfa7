// The host's part of what Unity would load from the project's scene and prefab files: the first
// scene, the builder of scene_performance_1 and the prefabs the game loads. Art is left out: every
// model is a blank placeholder object.
using System;
using System.Collections.Generic;
using System.Reflection;
using Ingame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds plain GameObjects and fills the game components' public fields by hand, in place of the
/// references Unity would restore from scene and prefab files. The helpers at the top each return
/// the component they just added, so a caller can store it in such a field in one line.
/// </summary>
public static class Scenes
{
	// ---- building blocks ----
	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		// Parenting with worldPositionStays false and then setting localPosition makes x, y and z
		// offsets from the parent. For a root object (parent null) they are world coordinates. For
		// example, a marker at x 17.18 in a chunk under ChunkManager (x -1000) lies at world x
		// -982.82.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		// Activation is applied last, so an object built with active false is already parented and
		// placed when it is switched off. Children added to it later still get their own active
		// flag set to true.
		go.SetActive(active);
		return go;
	}
	static Text Label(string name, GameObject parent, string text = "", bool active = true)
	{
		// The Text goes on its own child object, so the label can be shown, hidden or placed apart
		// from its parent.
		Text t = Obj(name, parent, active: active).AddComponent<Text>();
		t.text = text;
		return t;
	}
	static Image Picture(string name, GameObject parent, bool animator = false, bool active = true)
	{
		GameObject go = Obj(name, parent, active: active);
		// The optional Animator goes on the same object that carries the Image.
		if (animator) go.AddComponent<Animator>();
		return go.AddComponent<Image>();
	}
	static Button Clickable(GameObject go, Action onClick)
	{
		// Attaches a Button to an existing object and wires a no-argument handler to it. It is
		// used both for fresh objects and for objects that already hold an Image, as with the
		// settings toggles.
		Button b = go.AddComponent<Button>();
		b.onClick.AddListener(onClick);
		return b;
	}
	static Button Clickable(string name, GameObject parent, Action onClick, bool active = true) => Clickable(Obj(name, parent, active: active), onClick);
	static BoxCollider Trigger(GameObject go, float sx, float sy, float sz)
	{
		BoxCollider c = go.AddComponent<BoxCollider>();
		// Every collider built here is a trigger sized in local units. Chunk ends and tutorial
		// zones use 4 x 4 x 0.5, thin along z, and the character body uses a 0.5 cube.
		c.isTrigger = true;
		c.size = new Vector3(sx, sy, sz);
		return c;
	}
	/// <summary>
	/// Loads from the same Prefabs/Effects/ prefix that RegisterPrefabs uses for effects. If
	/// nothing is loaded under the name, the cast yields null and the GetComponent call throws.
	/// </summary>
	static ParticleSystem Effect(string name) => ((GameObject)Resources.Load("Prefabs/Effects/" + name)).GetComponent<ParticleSystem>();

	// ---- prefabs ----
	public static void RegisterPrefabs()
	{
		// Maps each item value to a prefab path by its name prefix. Values ending in _shop get no
		// prefab, _Powerup values use their power-up's Name_tag, and anything not starting with
		// collectables or enemies falls to Obstacles. For example, collectables_star_1 becomes
		// Prefabs/Ingame/Collectables/collectables_star_1.
		foreach (Ingame_enums.Items item in Enum.GetValues(typeof(Ingame_enums.Items)))
		{
			string name = item.ToString();
			if (name.EndsWith("_shop")) continue;
			// Each item whose name starts with _Powerup needs an entry in Ingame_powerups, since
			// GetPowerup returns null otherwise and reading Name_tag would throw. _Powerup_Magnet,
			// for example, becomes Powerups/Powerup_Magnet.
			if (name.StartsWith("_Powerup")) name = "Powerups/" + Ingame_powerups.GetInst().GetPowerup(item).Name_tag;
			else if (name.StartsWith("collectables")) name = "Collectables/" + name;
			else if (name.StartsWith("enemies")) name = "Enemies/" + name;
			else name = "Obstacles/" + name;
			string path = "Prefabs/Ingame/" + name;
			// path is declared inside the loop body, so each factory captures its own value. The
			// blank object is named after the last path segment, for example Powerup_Magnet.
			Host.RegisterPrefab(path, () => new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
		}
		Host.RegisterPrefab("prefabs/mics/Present-30", () => new GameObject("Present-30"));
		// Each effect factory adds a ParticleSystem, which Effect needs for its GetComponent call.
		// effect is a foreach variable, so each lambda keeps its own name.
		foreach (string effect in new[] { "fire", "earth1", "SU_Coin_Question_Pickup", "Eternal_Light", "SU_Star_Gold_3x3_Pickup", "santa_throw_gift_chimney", "santa_throw_gift_santa_hand" })
			Host.RegisterPrefab("Prefabs/Effects/" + effect, () => { GameObject go = new GameObject(effect); go.AddComponent<ParticleSystem>(); return go; });

		// Registers one sleigh prefab per SantaTags value, at the same Prefabs/Santas/ path that
		// Ingame_santa.GetSanta loads by tag name. Each call of the factory builds a fresh
		// hierarchy and fills Ingame_santa_objects with its parts.
		foreach (Ingame_santa_obj.SantaTags tag in Enum.GetValues(typeof(Ingame_santa_obj.SantaTags)))
			Host.RegisterPrefab("Prefabs/Santas/" + tag, () =>
			{
				GameObject sleigh = new GameObject(tag.ToString());
				Ingame_santa_objects parts = sleigh.AddComponent<Ingame_santa_objects>();
				parts.santa_root = Obj("santa_root", sleigh);
				parts.santa_child = Obj("santa", parts.santa_root);
				parts.santa_child.AddComponent<Animator>();
				// The hand is a child of the santa object, so its offset of (0.3, 0.3, 0.2) is
				// relative to santa, which sits at the origin of santa_root.
				parts.santa_right_hand = Obj("santa_right_hand", parts.santa_child, 0.3f, 0.3f, 0.2f);
				// The first reindeer sits 1 unit ahead on z. The other two sit side by side at z
				// 1.5, 0.3 to the left and right of centre. The present sits behind, at z -0.3.
				parts.reindeerRoot_1 = Obj("reindeer_1", sleigh, 0, 0, 1f);
				parts.reindeerRoot_2 = Obj("reindeer_2", sleigh, -0.3f, 0, 1.5f);
				parts.reindeerRoot_3 = Obj("reindeer_3", sleigh, 0.3f, 0, 1.5f);
				foreach (GameObject deer in new[] { parts.reindeerRoot_1, parts.reindeerRoot_2, parts.reindeerRoot_3 }) deer.AddComponent<Animation>();
				parts.present = Obj("present", sleigh, 0, 0.3f, -0.3f);
				parts.present.AddComponent<Rotate_presents>();
				return sleigh;
			});

		foreach (string panel in new[] { "Prefabs/panel_prefab_inapp_cookie", "Prefabs/panel_prefab_item" })
			Host.RegisterPrefab(panel, () =>
			{
				// The object name drops the text up to the first slash, so
				// Prefabs/panel_prefab_item yields panel_prefab_item. Both panels share one
				// layout, and the buy button starts with only an empty listener.
				GameObject go = new GameObject(panel.Substring(panel.IndexOf('/') + 1));
				inapp_item item = go.AddComponent<inapp_item>();
				item.Text_localized_price = Label("Text_price", go);
				item.text_amount = Label("Text_amount", go);
				item.Button_buy = Clickable("Button_buy", go, () => { });
				return go;
			});
		Host.RegisterPrefab("Prefabs/Facebook_panel", () =>
		{
			// Builds a friends-list row with empty texts and a blank profile image, one child
			// object per field.
			GameObject go = new GameObject("Facebook_panel");
			Facebook_item row = go.AddComponent<Facebook_item>();
			row.Text_name = Label("Text_name", go);
			row.Text_gifts = Label("Text_gifts", go);
			row.Text_score = Label("Text_score", go);
			row.Image_profile = Picture("Image_profile", go);
			return go;
		});
	}

	// ---- the first scene ----
	public static void BuildStartup()
	{
		// Makes only three root objects here: Startup carries Ingame_initialize, Audio carries the
		// audio assistant, and Fading carries the fader. The menus and the run are built
		// separately by BuildPerformance.
		Obj("Startup", null).AddComponent<Ingame_initialize>();

		GameObject audio = Obj("Audio", null);
		Ingame_audio_assistant assistant = audio.AddComponent<Ingame_audio_assistant>();
		// Both sources sit on the Audio object; the field each one is assigned to decides its
		// role.
		assistant.source_sfx = audio.AddComponent<AudioSource>();
		assistant.source_music = audio.AddComponent<AudioSource>();
		// Reflection fills every public field of type AudioClip with a clip named after the field,
		// so a new clip field on the assistant is filled here without further edits.
		foreach (FieldInfo f in typeof(Ingame_audio_assistant).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(assistant, new AudioClip(f.Name, 1f));
		// The music list is set apart from the loop because its type is a List, not AudioClip, so
		// the reflection pass leaves it alone.
		assistant._music = new List<AudioClip> { new AudioClip("music_1", 70f), new AudioClip("music_2", 21f), new AudioClip("music_3", 59f) };
		audio.AddComponent<Ingame_keepalive>();

		// Fading gets a 1 x 1 Texture2D as its fade-out texture.
		Obj("Fading", null).AddComponent<Fading>().FadeoutTexture = new Texture2D(1, 1);
	}

	// ---- scene_performance_1 ----
	public static void BuildPerformance()
	{
		GameObject scripts = Obj("Scripts", null);
		// Ingame_master.Activate_menu finds the Mainmenu_handler through
		// FindGameObjectWithTag("Scripts"). Changing this tag, or moving the handler off this
		// object, breaks the switch back to the menu.
		scripts.tag = "Scripts";
		Mainmenu_handler handler = scripts.AddComponent<Mainmenu_handler>();
		handler._AudioSource = scripts.AddComponent<AudioSource>();

		GameObject menu = Obj("Menus", null);
		// Each Build step stores its panel and menu component on the handler. Main menu, settings
		// and friends also point their _menuhandler back at it; BuildMe and BuildShop set no such
		// link.
		BuildMainMenu(menu, handler);
		BuildSettings(menu, handler);
		BuildFriends(menu, handler);
		BuildMe(menu, handler);
		BuildShop(menu, handler);

		GameObject ingame = Obj("Ingame", null);
		GameObject master = Obj("Ingame_master", null);
		// The master is a root object separate from Ingame, so the components added to it stay
		// active when Ingame_master switches the run side off.
		master.tag = "Ingame_master";
		BuildIngame(ingame, master);
		// Ingame_master is added after BuildIngame and gets both sides at once. Its Start turns
		// the run side off and opens the main menu, so both fields must be set before the first
		// frame.
		Ingame_master m = master.AddComponent<Ingame_master>();
		m._menu = menu;
		m._ingame = ingame;
		master.AddComponent<FPSDisplay>();
	}

	static void BuildMainMenu(GameObject menu, Mainmenu_handler handler)
	{
		GameObject panel = Obj("Panel_main", menu);
		panel.AddComponent<AudioSource>();
		Menus_mainmenu main = panel.AddComponent<Menus_mainmenu>();
		handler._panel_main2d = panel;
		handler._Menus_mainmenu = main;
		main._menuhandler = handler;
		main.candyCane1 = Picture("Image_candycane1", panel, true);
		main.candyCane2 = Picture("Image_candycane2", panel, true);
		main.gift = Picture("Image_gift", panel, true);
		main.cookie = Picture("Image_cookie", panel, true);
		main.text_score_candycane = Label("Text_candycanes", panel);
		main.text_score_multiplier = Label("Text_multiplier", panel);
		main.text_score_cookies = Label("Text_cookies", panel);
		main.text_score_gifts = Label("Text_gifts", panel);
		main.present = Obj("Present", panel, -30.7f, 241.22f, 15.5f);
		Clickable(main.present, main.CollectPresent);
		// The high-score text uses a TextMesh rather than a UI Text, and Text_allworldgifts gets
		// no text component at all.
		main._HighscoreText = Obj("Text_highscore", panel);
		main._HighscoreText.AddComponent<TextMesh>();
		main._AllWorldGiftsText = Obj("Text_allworldgifts", panel);
		main.animation_text_score_candycane = Obj("Animation_candycanes", panel);
		main.image_giftsSign = Picture("Image_giftsSign", panel);
		main.text_giftsSign = Label("Text_giftsSign", main.image_giftsSign.gameObject);
		// The Adcolony picture starts inactive, but its click handler is attached now, so it
		// responds as soon as the picture is switched on.
		main.AdcolonyBtn = Picture("Adcolony", panel, active: false);
		Clickable(main.AdcolonyBtn.gameObject, main.Adcolonyplay);
		// Launcher's click command passes a single word to Host.Click, so each button here has a
		// one-word name. Back appears in several panels, and Adcolony appears in both the main
		// menu and the shop.
		Clickable("Play", panel, main.LoadGame);
		Clickable("Store", panel, main.StoreClick);
		Clickable("Settings", panel, main.SettingsClick);
		Clickable("Friends", panel, main.FriendsClick);
		Clickable("Me", panel, main.MeClick);
		Clickable("Shop", panel, main.ShopInAppClick);
		Clickable("Gifts", panel, main.GiftClick);
		Clickable("Close", panel, main.ShowPopup);
	}

	static void BuildSettings(GameObject menu, Mainmenu_handler handler)
	{
		GameObject panel = Obj("Panel_settings", menu);
		panel.AddComponent<AudioSource>();
		Menus_settings settings = panel.AddComponent<Menus_settings>();
		handler._panel_settings2d = panel;
		handler._Menus_settings = settings;
		settings._menuhandler = handler;
		GameObject sound = Obj("Panel_sound", panel);
		settings.Panel_sound = sound.transform as RectTransform;
		settings.image_sounds_on = Picture("Sound_on", sound);
		settings.image_sounds_off = Picture("Sound_off", sound);
		settings.image_music_on = Picture("Music_on", sound);
		settings.image_music_off = Picture("Music_off", sound);
		// Each of the four toggle images is itself the button, and its click goes to the handler
		// matching its on or off state.
		Clickable(settings.image_sounds_on.gameObject, settings.BtnClick_Sound_on);
		Clickable(settings.image_sounds_off.gameObject, settings.BtnClick_Sound_off);
		Clickable(settings.image_music_on.gameObject, settings.BtnClick_Music_on);
		Clickable(settings.image_music_off.gameObject, settings.BtnClick_Music_off);
		Clickable("Credits", sound, settings.CreditsClick);
		Clickable("Help", sound, settings.HelpClick);
		Clickable("Disclaimer", sound, settings.DisclaimerClick);
		Clickable("Terms", sound, settings.TermsOfServiceClick);
		Clickable("Privacy", sound, settings.PrivacyPolicyClick);
		// Credits and disclaimer are single inactive labels stored by their RectTransform. Help is
		// an inactive panel with a separate text, kept in _helpText.
		settings.Panel_credits = Label("Panel_credits", panel, "Credits", false).rectTransform;
		settings.Panel_disclaimer = Label("Panel_disclaimer", panel, "Disclaimer", false).rectTransform;
		GameObject help = Obj("Panel_help", panel, active: false);
		settings.Panel_help = help.transform as RectTransform;
		settings._helpText = Label("Text_help", help);
		Clickable("Back", panel, settings.BackClick);
	}

	static void BuildFriends(GameObject menu, Mainmenu_handler handler)
	{
		GameObject panel = Obj("Panel_friends", menu);
		Menus_friends friends = panel.AddComponent<Menus_friends>();
		handler._panel_friends2d = panel;
		handler._Menus_friends = friends;
		friends._menuhandler = handler;
		friends.Image_panel_list = Picture("Panel_list", panel);
		// Login starts visible and Invite hidden; the loader panel with its animated gift is
		// hidden as well.
		friends.Button_login = Clickable("Login", panel, friends.Login);
		friends.Button_invite = Clickable("Invite", panel, friends.Invite, false);
		friends.loader_panel = Obj("Panel_loader", panel, active: false).transform as RectTransform;
		friends.loader_gift = Picture("Loader_gift", friends.loader_panel.gameObject, true);
		friends.panel_faceboook = Label("Panel_facebook", panel, "Log in to see your friends").rectTransform;
		Clickable("Back", panel, friends.BackClick);
	}

	static void BuildMe(GameObject menu, Mainmenu_handler handler)
	{
		GameObject panel = Obj("Panel_me", menu);
		Menus_me me = panel.AddComponent<Menus_me>();
		handler._panel_me2d = panel;
		// Panel_me3d is built beside Panel_me under Menus, not inside it, and has no children.
		handler._panel_me3d = Obj("Panel_me3d", menu);
		handler._Menus_me = me;
		me.Text_cancycanes = Label("Text_candycanes", panel);
		me.Text_price = Label("Text_price", panel);
		me.buy = Picture("Buy", panel);
		me.setActive = Picture("Activate", panel);
		me.activated = Picture("Activated", panel);
		Clickable(me.buy.gameObject, me.Buy);
		Clickable(me.setActive.gameObject, me.Activate);
		Action[] clicks = { me.SleighOneClick, me.SleighTwoClick, me.SleighThreeClick, me.SleighFourClick };
		Transform[] thumbs = new Transform[4];
		// Places four sleigh thumbnails at x -300, -100, 100 and 300, y -600. Index i both picks
		// the click handler and is cast to SantaTags, so 0 gives Sleigh_santa_reigndeerx3_1. The
		// bound of 4 must match both the handler array and the SantaTags values.
		for (int i = 0; i < 4; i++)
		{
			GameObject thumb = Obj("Sleigh" + (i + 1), panel, -300 + 200 * i, -600);
			thumb.AddComponent<Menus_me_santa>()._Ingame_santa_objects = (Ingame_santa_obj.SantaTags)i;
			Clickable(thumb, clicks[i]);
			thumbs[i] = thumb.transform;
		}
		me.image_sledge_1 = thumbs[0];
		me.image_sledge_2 = thumbs[1];
		me.image_sledge_3 = thumbs[2];
		me.image_sledge_4 = thumbs[3];
		Clickable("Back", panel, me.BackClick);
	}

	static void BuildShop(GameObject menu, Mainmenu_handler handler)
	{
		GameObject panel = Obj("Panel_shop", menu);
		Menus_shop_inapp shop = panel.AddComponent<Menus_shop_inapp>();
		handler._panel_shopInapp2d = panel;
		handler._Menus_shop_inapp = shop;
		shop.text_candycanes = Label("Text_candycanes", panel);
		shop._container = Picture("Container", panel);
		// The Adcolony panel and its button start hidden inside the shop panel.
		shop.AdcolonyPanel = Obj("Panel_adcolony", panel, active: false).transform as RectTransform;
		Clickable("Adcolony", shop.AdcolonyPanel.gameObject, shop.Adcolonyplay);
		Clickable("Back", panel, shop.BackClick);
	}

	// ---- the run ----
	static void BuildIngame(GameObject ingame, GameObject master)
	{
		// ChunkManager and Templates sit at x -1000, so the chunk variants and the start chunk
		// under them lie far from the lane at x 17.18 where the player starts. ChunkContainer sits
		// at the origin of Ingame.
		Ingame_chunk_manager chunks = Obj("ChunkManager", ingame, -1000).AddComponent<Ingame_chunk_manager>();
		Ingame_script_handler scripts = Obj("Ingame_script_handler", ingame).AddComponent<Ingame_script_handler>();
		// Variants 1 to 3 become children of the manager. The start chunk uses variant 0, which
		// has markers and an end trigger but no chimneys or troll.
		for (int i = 1; i <= 3; i++) Chunk("Chunk_" + i, chunks.gameObject, i);
		chunks.StartChunk = Chunk("Chunk_start", Obj("Templates", ingame, -1000), 0);
		chunks.toturialChunks = new List<GameObject>();
		// Four tutorial chunks, built inactive directly under Ingame, are handed to the manager in
		// order.
		for (int i = 0; i < 4; i++) chunks.toturialChunks.Add(TutorialChunk(ingame, i));
		chunks.ChunkContainer = Obj("ChunkContainer", ingame);

		// player
		GameObject root = Obj("PlayerRoot", ingame);
		root.AddComponent<AudioSource>();
		// The player starts at x 17.18, the same local x as every marker, zone and chunk-end
		// trigger. Tutorial chunks sit under Ingame at x 0, so their zones share the player's
		// world x.
		GameObject player = Obj("PlayerController", root, 17.18f, 0.2f, 0);
		player.AddComponent<AudioSource>();
		Ingame_playerController pc = player.AddComponent<Ingame_playerController>();
		player.AddComponent<Ingame_swipe>();
		pc._playercontroller = player.transform;
		pc._playercontroller_root = root.transform;
		pc._playercontroller_santaParent = Obj("SantaParent", player).transform;
		// The controller keeps the AudioSource on the player object, not the one on the root.
		pc._AudioSource = player.GetComponent<AudioSource>();
		Trigger(Obj("CharacterMesh_TriggerCollider", player), 0.5f, 0.5f, 0.5f);
		pc.trigger_magnet = Obj("Trigger_magnet", player);
		// The magnet and use-cookie spheres start disabled; only the character box trigger is live
		// at first.
		pc.trigger_magnet.AddComponent<SphereCollider>().enabled = false;
		pc.trigger_usecookie = Obj("Trigger_usecookie", player);
		pc.trigger_usecookie.AddComponent<SphereCollider>().enabled = false;

		// HUD with the count-down
		GameObject hudObject = Obj("HUD", ingame);
		ingame_HUD hud = hudObject.AddComponent<ingame_HUD>();
		hud.text_candycane = Label("Text_run_candycanes", hudObject);
		hud.text_packagesdelivered = Label("Text_run_gifts", hudObject);
		hud.text_score = Label("Text_run_score", hudObject);
		hud.heart_button_bottom = Picture("Image_heart", hudObject);
		// The pause button and pause panel start hidden. So do the four countdown labels, which
		// live on the HUD object but are held by the player controller.
		hud.pause_button = Clickable("Pause", hudObject, hud.Pause, false);
		hud.panel_pause = Label("Panel_pause", hudObject, "Paused", false).rectTransform;
		pc.text_countdown_3 = Label("Text_countdown_3", hudObject, "3", false);
		pc.text_countdown_2 = Label("Text_countdown_2", hudObject, "2", false);
		pc.text_countdown_1 = Label("Text_countdown_1", hudObject, "1", false);
		pc.text_countdown_go = Label("Text_countdown_go", hudObject, "Go!", false);

		// game over
		GameObject gameoverObject = Obj("Gameover", ingame);
		Ingame_gameover gameover = gameoverObject.AddComponent<Ingame_gameover>();
		// The game-over and use-cookie canvases start inactive under active owner objects, so
		// their components are enabled while their screens stay hidden.
		GameObject canvas = Obj("Canvas_gameover", gameoverObject, active: false);
		gameover._canvas_gameover = canvas.transform as RectTransform;
		gameover.Text_cancycane_total = Label("Text_candycanes_total", canvas);
		gameover.Text_multiplier_total = Label("Text_multiplier_total", canvas);
		gameover.Text_gift_total = Label("Text_gifts_total", canvas);
		gameover.Text_cookies_total = Label("Text_cookies_total", canvas);
		gameover.Text_cancycane_collected = Label("Text_candycanes_collected", canvas);
		gameover.Text_gift_collected = Label("Text_gifts_collected", canvas);
		gameover.Text_score_collected = Label("Text_score_collected", canvas);
		gameover._image_retry = Picture("Restart", canvas);
		gameover._image_home = Picture("Home", canvas);
		Clickable(gameover._image_retry.gameObject, gameover.Restart);
		Clickable(gameover._image_home.gameObject, gameover.Home);
		gameover._image_candycane1 = Picture("Image_candycane1", canvas, true);
		gameover._image_candycane2 = Picture("Image_candycane2", canvas, true);

		// revive with a cookie
		GameObject cookieObject = Obj("UseCookie", ingame);
		Ingame_useCookie useCookie = cookieObject.AddComponent<Ingame_useCookie>();
		GameObject cookieCanvas = Obj("Canvas_usecookie", cookieObject, active: false);
		useCookie._canvas_usecookie = cookieCanvas.transform as RectTransform;
		useCookie.Cookie = Picture("Image_cookie", cookieCanvas);
		useCookie.Text_cookie = Label("Text_cookies", cookieCanvas);
		Clickable("UseCookie", cookieCanvas, useCookie.BtnUseCookie);
		Clickable("Skip", cookieCanvas, useCookie.BtnSkip);

		// tutorial hints
		GameObject tutorialObject = Obj("TutorialHud", ingame);
		Ingame_tutorial_hud tutorial = tutorialObject.AddComponent<Ingame_tutorial_hud>();
		tutorial._tutorial = Obj("Tutorial", tutorialObject, active: false);
		tutorial._tutorial_image_arrow = Picture("Image_arrow", tutorial._tutorial);
		tutorial._tutorial_image_background = Picture("Image_background", tutorial._tutorial);
		tutorial._tutorial_text = Label("Text_tutorial", tutorial._tutorial);
		// The four arrows are empty Sprite instances, one per swipe direction.
		tutorial.arrow_left = new Sprite();
		tutorial.arrow_right = new Sprite();
		tutorial.arrow_up = new Sprite();
		tutorial.arrow_down = new Sprite();

		GameObject camera = Obj("Camera", ingame);
		camera.AddComponent<Camera>();
		MyCameraFollow follow = camera.AddComponent<MyCameraFollow>();
		follow._playercontroller = player.transform;
		follow._camera = camera.transform;

		// shared helpers live on the master object, which stays active
		Ingame_animations animations = master.AddComponent<Ingame_animations>();
		// Only the fire effect is cloned: Instantiate on a component copies its whole object and
		// returns the copy's ParticleSystem. The other six fields point at the loaded prefab's own
		// component.
		animations._fire = UnityEngine.Object.Instantiate(Effect("fire"));
		animations._earth1 = Effect("earth1");
		animations.SU_Coin_Question_Pickup = Effect("SU_Coin_Question_Pickup");
		animations.Eternal_Light = Effect("Eternal_Light");
		animations.SU_Star_Gold_3x3_Pickup = Effect("SU_Star_Gold_3x3_Pickup");
		animations.santa_throw_gift_chimney = Effect("santa_throw_gift_chimney");
		animations.santa_throw_gift_santa_hand = Effect("santa_throw_gift_santa_hand");

		// The script handler gathers the run's components. Its last three are added to the master
		// here rather than under Ingame.
		scripts.playerController = pc;
		scripts.hud = hud;
		scripts.tutorial_hud = tutorial;
		scripts.gameover = gameover;
		scripts.animations = animations;
		scripts.useCookie = useCookie;
		scripts.utility = master.AddComponent<Ingame_utility>();
		scripts.chunk_activate = master.AddComponent<Ingame_chunk_activate>();
		scripts.santa = master.AddComponent<Ingame_santa>();
	}

	/// <summary>A 25-unit chunk: chimneys, markers of each kind, an ice troll, and the trigger at its end.</summary>
	static GameObject Chunk(string name, GameObject parent, int variant)
	{
		GameObject chunk = Obj(name, parent);
		// Markers sit at z 4, 9, 15 and 20. Only the first is of the many kind, and the last is
		// marked specificItem only in variant 2.
		Marker(chunk, 4, Ingame_empty_prefabs.EnumType.many, Ingame_item_positions.ItemPosition.bottom_middle);
		Marker(chunk, 9, Ingame_empty_prefabs.EnumType.one, Ingame_item_positions.ItemPosition.top_left);
		Marker(chunk, 15, Ingame_empty_prefabs.EnumType.one, Ingame_item_positions.ItemPosition.bottom_right);
		Marker(chunk, 20, Ingame_empty_prefabs.EnumType.one, Ingame_item_positions.ItemPosition.top_right).specificItem = variant == 2;
		if (variant > 0)
		{
			// The variant sets the lit chimney's z as 8 + 2 * variant, giving 10, 12 or 14. The
			// dark chimney at z 17 and the troll at z 18 are the same in all three variants.
			Obj("Chimney", chunk, 18.2f, 0.6f, 8 + 2 * variant).AddComponent<Ingame_chimney>().Activate = true;
			Obj("Chimney_dark", chunk, 16.1f, 0.6f, 17).AddComponent<Ingame_chimney>();
			Obj("Ice_troll", chunk, 17.18f, 0.1f, 18).AddComponent<Ingame_icetrold>();
		}
		// Every chunk, the start chunk and the variants alike, ends in a normal chunk trigger at z
		// 24.
		GameObject end = Obj("Trigger_chunk", chunk, 17.18f, 0.7f, 24);
		end.AddComponent<Ingame_chunk_trigger>()._chunk_id = Ingame_chunk_trigger.chunk_id.chunk_normal;
		Trigger(end, 4, 4, 0.5f);
		return chunk;
	}
	static Ingame_empty_prefabs Marker(GameObject chunk, float z, Ingame_empty_prefabs.EnumType type, Ingame_item_positions.ItemPosition position)
	{
		// Every marker stands at x 17.18, y 0.5 and starts with collectables_star_1 as its item.
		Ingame_empty_prefabs marker = Obj("Marker", chunk, 17.18f, 0.5f, z).AddComponent<Ingame_empty_prefabs>();
		marker._EnumType = type;
		marker._ItemPosition = position;
		marker._item = Ingame_enums.Items.collectables_star_1;
		return marker;
	}

	/// <summary>Tutorial chunk i lies at z 25*i; its zones teach in the order of their hints.</summary>
	static GameObject TutorialChunk(GameObject ingame, int i)
	{
		GameObject chunk = Obj("Chunk_tutorial_" + (i + 1), ingame, 0, 0, 25 * i, false);
		Ingame_collision_tutorial.tutorial_item[][] zones =
		{
			new[] { Ingame_collision_tutorial.tutorial_item.tutorial_chunk1_1_swipe_up_avoid_barrels, Ingame_collision_tutorial.tutorial_item.tutorial_chunk1_1_swipe_right_collect_candycanes, Ingame_collision_tutorial.tutorial_item.tutorial_chunk1_1_swipe_left_avoid_trees },
			new[] { Ingame_collision_tutorial.tutorial_item.tutorial_chunk1_2_swipe_down_collect_rocking_horse, Ingame_collision_tutorial.tutorial_item.tutorial_chunk1_2_swipe_up_avoid_log },
			new[] { Ingame_collision_tutorial.tutorial_item.tutorial_chunk1_3_swipe_up_deliver_Gift },
			new[] { Ingame_collision_tutorial.tutorial_item.tutorial_chunk1_4_swipe_down_avoid_icetold, Ingame_collision_tutorial.tutorial_item.tutorial_complete }
		};
		// Zone k sits at z 3 + 8 * k, so the first chunk's three zones are at 3, 11 and 19. Chunks
		// two to four hold 2, 1 and 2 zones. i must be 0 to 3, one per row of zones.
		for (int k = 0; k < zones[i].Length; k++)
		{
			GameObject zone = Obj("Zone_" + zones[i][k], chunk, 17.18f, 0.7f, 3 + 8 * k);
			zone.AddComponent<Ingame_collision_tutorial>()._tutorial_item = zones[i][k];
			Trigger(zone, 4, 4, 0.5f);
		}
		Marker(chunk, 6, Ingame_empty_prefabs.EnumType.many, Ingame_item_positions.ItemPosition.bottom_right);
		// Only the third tutorial chunk gets a lit chimney, at z 12, and only the fourth gets an
		// ice troll, at z 6.
		if (i == 2) Obj("Chimney", chunk, 18.2f, 0.6f, 12).AddComponent<Ingame_chimney>().Activate = true;
		if (i == 3) Obj("Ice_troll", chunk, 17.18f, 0.1f, 6).AddComponent<Ingame_icetrold>();
		GameObject end = Obj("Trigger_chunk", chunk, 17.18f, 0.7f, 24);
		// The id is computed as chunk_tutorial_1 + i, which relies on the tutorial ids being
		// consecutive in the enum; i = 3 gives the fourth.
		end.AddComponent<Ingame_chunk_trigger>()._chunk_id = Ingame_chunk_trigger.chunk_id.chunk_tutorial_1 + i;
		Trigger(end, 4, 4, 0.5f);
		return chunk;
	}
}
