/*
 * These tests drive the game's menus end to end through Play, which resets all statics, gives the
 * game its own prefs file and starts it. Each test feeds text commands such as "wait 5", "click X"
 * and "answer yes", then checks the result in Host's screen text, objects found by name,
 * PlayerPrefs and store balances. Some tests first seed a Backend_server over plain HTTP and hand
 * it to Play so the game reads from it. Tests that reopen the game pass the first Play's Prefs
 * path to a second Play to check what was kept.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Backend;
using Soomla.Profile;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Blocks on .Result, so a failing request surfaces as an AggregateException rather than a
	/// plain HttpRequestException.
	/// </summary>
	static string Get(Backend_server backend, string query)
	{
		using HttpClient http = new HttpClient();
		return http.GetStringAsync(backend.Url + "?action=" + query).Result;
	}

	[Fact]
	public void Start_up_registers_the_player_and_shows_the_worldwide_gift_total()
	{
		Backend_server backend = new Backend_server();
		Get(backend, "register_user&uniqueid=other");
		Get(backend, "update_score&uniqueid=other&highscore=10&gifts=40");
		using Play play = new Play(null, backend);
		play.Run("wait 5");
		// The total is 40 because the only gifts on the backend are the 40 sent for "other"; the
		// player registered by the game adds none.
		Assert.Equal(40, Ingame_settings.GetInst().property_gift_total);
		Assert.Equal(40, PlayerPrefs.GetInt("gift_total"));
		// Host.Screen turns each newline into " | ", so a text of "Gifts delivered worldwide", a
		// blank line and "40" reads as shown here.
		Assert.Contains("Text_giftsSign: Gifts delivered worldwide  |  | 40", play.Screen);
		// The game must have registered its own unique id with the backend at start-up, or
		// get_friends for that id would not answer with a players list.
		Assert.Contains("\"players\"", Get(backend, "get_friends&uniqueid=" + Ingame_settings.GetInst().property_user_uniqueid));

		Image sign = Play.Get<Image>("Image_giftsSign");
		// After six more seconds the sign is expected to have slid up to a y of at least 120;
		// clicking Gifts is expected to send it below zero within half a second.
		play.Run("wait 6");
		Assert.True(sign.rectTransform.anchoredPosition.y >= 120f);
		play.Run("click Gifts", "wait 0.5");
		Assert.True(sign.rectTransform.anchoredPosition.y < 0);
	}

	[Fact]
	public void Main_menu_shows_the_balances_drops_a_present_and_asks_before_closing()
	{
		string prefs;
		using (Play play = new Play())
		{
			// Kept so the second Play below can start on the same settings file and show what the
			// first run saved.
			prefs = play.Prefs;
			play.Run("wait 5");
			Assert.Contains("Text_cookies: 5", play.Screen);
			Assert.Contains("Text_highscore: Highscore:  | 0", play.Screen);
			TextMesh highscore = Play.Get<TextMesh>("Text_highscore");
			Color before = highscore.font.material.color;
			play.Run("wait 1");
			// The highscore font colour is expected to change over one second, so the test
			// compares it with the value taken before the wait.
			Assert.NotEqual(before, highscore.font.material.color);

			Transform present = Host.Find("Present").transform;
			// Waits until the present falls below 241, then measures one frame: a drop of 3 units
			// per 0.02 s frame, compared to two decimal places.
			Play.Until(() => present.localPosition.y < 241f);
			float y = present.localPosition.y;
			Host.Step();
			Assert.Equal(3f, y - present.localPosition.y, 2);

			play.Run("click Present", "wait 2");
			int canes = StoreInventory.GetItemBalance("currency_candycane");
			// Clicking the present is expected to grant between 5 and 99 candy canes, and the
			// shown balance must match the store's.
			Assert.InRange(canes, 5, 99);
			Assert.Contains("Text_candycanes: " + canes, play.Screen);

			// Close first asks for confirmation: "no" must leave the game running, and only "yes"
			// sets Host.QuitRequested.
			play.Run("click Close", "answer no");
			Assert.False(Host.QuitRequested);
			play.Run("click Close", "answer yes");
			Assert.True(Host.QuitRequested);
		}
		using (Play again = new Play(prefs))
		{
			again.Run("wait 5");
			Assert.Contains("Text_cookies: 5", again.Screen);
		}
	}

	[Fact]
	public void Settings_toggle_and_keep_the_sound_and_open_the_information_panels()
	{
		string prefs;
		using (Play play = new Play())
		{
			prefs = play.Prefs;
			play.Run("wait 5", "click Settings", "click Sound_on", "click Music_on");
			// Where keeps only the buttons that are active, so after both clicks only the two
			// "off" buttons remain.
			Assert.Equal(new[] { "Sound_off", "Music_off" }, new[] { "Sound_on", "Sound_off", "Music_on", "Music_off" }.Where(n => Host.Find(n) != null));
			Assert.False(Host.Find("Panel_settings").GetComponent<AudioSource>().isPlaying);

			play.Run("click Credits");
			Assert.Contains("Panel_credits: Credits", play.Screen);
			play.Run("click Back", "click Help", "wait 0.5");
			string typed = Play.Get<Text>("Text_help").text;
			// The help text is typed out over time: after half a second it starts with "The
			// sleigh", and it must be longer half a second later.
			Assert.StartsWith("The sleigh", typed);
			play.Run("wait 0.5");
			Assert.True(Play.Get<Text>("Text_help").text.Length > typed.Length);
			play.Run("click Back", "click Disclaimer");
			Assert.Contains("Panel_disclaimer: Disclaimer", play.Screen);
			play.Run("click Back");
			Assert.NotNull(Host.Find("Panel_sound"));
			play.Run("click Terms", "click Privacy", "click Back");
			// Both links open in click order, and Back must return to the main panel.
			Assert.Equal(new[] { MyConstants.termsOfService_url, MyConstants.privacyPolicy_url }, Host.OpenedUrls);
			Assert.NotNull(Host.Find("Panel_main"));
		}
		using (Play again = new Play(prefs))
		{
			again.Run("wait 5", "click Settings");
			Assert.NotNull(Host.Find("Sound_off"));
			Assert.Null(Host.Find("Sound_on"));
			Assert.NotNull(Host.Find("Music_off"));
		}
	}

	[Fact]
	public void Sleighs_are_priced_bought_with_candy_canes_and_flown_when_active()
	{
		using Play play = new Play();
		play.Run("wait 5", "click Me");
		Assert.Contains("Text_price: Free", play.Screen);
		Assert.Equal(new[] { -585f, -600f }, new[] { Host.Find("Sleigh1").transform.position.y, Host.Find("Sleigh2").transform.position.y });

		play.Run("click Sleigh2");
		Assert.Contains("Text_price: 500", play.Screen);
		// Sleigh2 costs 500 and a fresh game has no candy canes, so confirming the purchase is
		// expected to lead to the shop instead.
		play.Run("click Buy", "answer yes");
		Assert.NotNull(Host.Find("Panel_shop"));
		play.Run("click Back");
		Assert.NotNull(Host.Find("Panel_me"));

		StoreInventory.GiveItem("candycane_single", 600);
		play.Run("click Sleigh2", "click Buy");
		// 600 canes given minus the price of 500 leaves 100, and the bought sleigh is saved as
		// active and bought in Santa_json.
		Assert.Equal(100, StoreInventory.GetItemBalance("currency_candycane"));
		Assert.NotNull(Host.Find("Activated"));
		Assert.Contains("\"name\":\"Sleigh_santa_reigndeerx3_2\",\"active\":true,\"isBought\":true", PlayerPrefs.GetString("Santa_json"));

		play.Run("click Sleigh1", "click Activate");
		// Activating Sleigh1 must clear the active flag of every other sleigh.
		Assert.Equal(new[] { true, false, false, false }, Ingame_settings.GetInst()._santas.Select(s => s.active));
		play.Run("click Sleigh2", "click Activate", "click Back", "click Play", "wait 0.1");
		Assert.StartsWith("Sleigh_santa_reigndeerx3_2", Ingame_script_handler._Ingame_playerController.santa.name);
	}

	[Fact]
	public void Shop_lists_packs_smallest_first_and_answers_money_purchases_unpaid()
	{
		using Play play = new Play();
		play.Run("wait 5", "click Shop");
		Transform container = Host.Find("Container").transform;
		// Rows are read in the container's child order, so this checks that cookie packs come
		// first, each group smallest amount first.
		Assert.Equal(new[] { "10 $0.99", "50 $2.99", "1000 $1.99", "5000 $4.99" },
			container.Cast<Transform>().Select(t => t.GetComponent<inapp_item>()).Select(i => i.text_amount.text + " " + i.Text_localized_price.text));
		play.Run("click cookie_10", "click candycane_5000");
		// Buying with real money is expected to leave the fresh balances of 5 cookies and 0 canes
		// unchanged and open no ad panel.
		Assert.Equal(5, StoreInventory.GetItemBalance("currency_cookie"));
		Assert.Equal(0, StoreInventory.GetItemBalance("currency_candycane"));
		Assert.Null(Host.Find("Panel_adcolony"));
		play.Run("click Back");
		Assert.NotNull(Host.Find("Panel_main"));
	}

	[Fact]
	public void Friends_log_in_list_the_backend_players_and_refresh()
	{
		using HttpListener images = new HttpListener();
		// Binding port 0 gets a free port from the system; the listener is stopped at once so the
		// image server can take that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string imageUrl = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		images.Prefixes.Add(imageUrl);
		images.Start();
		new Thread(() =>
		{
			// The reply is only a PNG header: LoadImageIntoTexture reads the width from bytes 16
			// to 19, which gives the 64 checked below.
			byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 32 };
			try
			{
				// Serves every request until the listener is disposed at the end of the test, when
				// GetContext throws and the catch ends the thread.
				while (true)
				{
					HttpListenerContext c = images.GetContext();
					c.Response.OutputStream.Write(png, 0, png.Length);
					c.Response.Close();
				}
			}
			catch (HttpListenerException) { }
		}) { IsBackground = true }.Start();

		Backend_server backend = new Backend_server();
		Get(backend, "register_user&uniqueid=bo");
		Get(backend, "add_facebook_info&uniqueid=bo&firstname=Bo&lastname=Ray&facebookid=22");
		Get(backend, "update_score&uniqueid=bo&highscore=900&gifts=5");
		using Play play = new Play(null, backend);
		// Ann is the logged-in player, with an avatar on the local image server; Bo's profile id
		// 22 matches the facebookid seeded on the backend.
		SoomlaProfile.HostProfile = new UserProfile { ProfileId = "11", Username = "ann", FirstName = "Ann", LastName = "Lee", AvatarLink = imageUrl + "ann.png" };
		SoomlaProfile.HostContacts.Add(new UserProfile { ProfileId = "22", FirstName = "Bo", LastName = "Ray" });

		play.Run("wait 5", "click Friends", "click Login", "wait 0.5");
		Facebook_item[] rows = Host.Find("Panel_list").GetComponentsInChildren<Facebook_item>();
		// Ann shows 0 gifts and 0 score, while Bo's values come from the backend; Bo has no avatar
		// link, so his row gets no sprite.
		Assert.Equal(new[] { "Ann Lee 0 0", "Bo Ray 5 900" }, rows.Select(r => r.Text_name.text + " " + r.Text_gifts.text + " " + r.Text_score.text));
		Assert.Equal(64, rows[0].Image_profile.sprite.texture.width);
		Assert.Null(rows[1].Image_profile.sprite);
		play.Run("click Invite");
		Assert.Contains("Menus_friends.OnInviteFinished() friend:22", Host.Log);

		Get(backend, "update_score&uniqueid=bo&highscore=1000&gifts=6");
		// The backend score is raised while the game runs, so reopening Friends must fetch the
		// list again and show 1000.
		play.Run("click Back", "click Friends", "wait 0.5");
		Assert.Contains(Host.Find("Panel_list").GetComponentsInChildren<Facebook_item>(), r => r.Text_score.text == "1000");

		Application.LoadLevel("scene_performance_1");
		// Opening Friends twice after a scene change must still give two rows, not a list with
		// each player added again.
		play.Run("wait 0.1", "click Friends", "click Back", "click Friends", "wait 0.5");
		Assert.Equal(2, Host.Find("Panel_list").GetComponentsInChildren<Facebook_item>().Length);

		// With the backend gone, the loader started by hand must close again after the failed
		// request.
		backend.Dispose();
		play.Run("click Back", "click Friends");
		Play.Get<Menus_friends>().StartLoader();
		play.Run("wait 0.5");
		Assert.Null(Host.Find("Panel_loader"));
	}
}
