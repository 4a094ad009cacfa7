/*
 * These tests call the game's classes directly, with no scene or Launcher: each one resets statics
 * and points PlayerPrefs at a file of its own. They cover saving and reloading settings, weighted
 * random items, parsing of backend answers, and the error path of the web service when no server
 * listens.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Backend;
using Ingame;
using UnityEngine;
using Xunit;

public class RulesTests
{
	static void Fresh(string prefs = null)
	{
		// Resetting statics also puts PlayerPrefs' cached dictionary back to null, so the next
		// read loads the file at the new PrefsPath.
		Play.ResetStatics();
		Host.PrefsPath = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
	}

	[Fact]
	public void Settings_are_saved_one_by_one_and_load_back_with_the_sleigh_list()
	{
		Fresh();
		string prefs = Host.PrefsPath;
		Ingame_settings s = Ingame_settings.GetInst();
		s.LoadSettings();
		Assert.True(s.property_firststart && s.property_sound_on && s.property_music_on);
		Assert.False(s.property_toturial_complete);
		Assert.Equal(1, s.property_score_multiplier);
		Assert.Equal(new[] { true, false, false, false }, s._santas.Select(x => x.active && x.isBought));
		string id = s.property_user_uniqueid;

		s.property_sound_on = false;
		s.SavePlayerSettings(Ingame_settings.SettingsNames.sound_on);
		s.property_score_highscore = 1234;
		s.SavePlayerSettings(Ingame_settings.SettingsNames.score_highscore);
		s._santas[0].active = false;
		s._santas[2].active = s._santas[2].isBought = true;
		s.SavePlayerSettings(Ingame_settings.SettingsNames.Santa_json);
		// Music is turned off but never saved, so after the reload it must be on again while the
		// saved values come back.
		s.property_music_on = false;

		// Reusing the same file simulates a restart: the unique id must stay the same, and the
		// sleigh flags must match what was saved.
		Fresh(prefs);
		Ingame_settings t = Ingame_settings.GetInst();
		t.LoadSettings();
		Assert.False(t.property_sound_on);
		Assert.True(t.property_music_on);
		Assert.Equal(1234, t.property_score_highscore);
		Assert.Equal(id, t.property_user_uniqueid);
		Assert.Equal(new[] { false, false, true, false }, t._santas.Select(x => x.active));
		Assert.Equal(new[] { true, false, true, false }, t._santas.Select(x => x.isBought));
	}

	[Fact]
	public void Random_items_come_from_every_category_by_weight()
	{
		Fresh();
		Ingame_prefab_loader loader = Ingame_prefab_loader.GetInst();
		// Draws 4000 items: each of the four categories must appear, and Collectable alone must
		// outnumber all the others combined.
		var counts = Enumerable.Range(0, 4000).Select(_ => loader.GetRandomItem()).GroupBy(i => i.category).ToDictionary(g => g.Key, g => g.Count());
		Assert.Equal(4, counts.Count);
		Assert.True(counts[Ingame_enums.Category.Collectable] > counts.Where(c => c.Key != Ingame_enums.Category.Collectable).Sum(c => c.Value));
		Assert.Equal(Ingame_enums.Items.enemies_Snowman_1, loader.GetFromEnum(Ingame_enums.Items.enemies_Snowman_1)._items);
	}

	[Fact]
	public void Json_wrappers_read_the_backend_answers()
	{
		Fresh();
		using Backend_server backend = new Backend_server();
		using HttpClient http = new HttpClient();
		string Get(string query) => http.GetStringAsync(backend.Url + "?action=" + query).Result;
		Get("register_user&uniqueid=a");
		Get("register_user&uniqueid=b");
		Get("add_facebook_info&uniqueid=a&firstname=Ann&lastname=Lee&facebookid=11");
		Get("add_facebook_info&uniqueid=b&firstname=Bo&lastname=Ray&facebookid=22");
		Get("update_score&uniqueid=a&highscore=300&gifts=7");
		Get("update_score&uniqueid=b&highscore=900&gifts=5");

		JsonWrapperValue.GetInst().SetValue(Get("get_total_gifts"));
		// 7 gifts from a plus 5 from b gives the total of 12, read back as a string.
		Assert.Equal("12", JsonWrapperValue.GetInst()._value);

		// Friend 33 is unknown to the backend, and the answer lists both a and b, the caller
		// included.
		JsonWrapperPlayers.GetInst().SetPlayers(Get("update_friends&uniqueid=a&friends=22,33,"));
		Assert.Equal(new[] { "Ann Lee 7 300 11", "Bo Ray 5 900 22" },
			JsonWrapperPlayers.GetInst()._player.Select(p => p.Firstname + " " + p.Lastname + " " + p.GiftsDelivered + " " + p.Highscore + " " + p.FacebookId));
		// An unknown id makes the backend answer with an error status, and the blocking call wraps
		// that in an AggregateException.
		Assert.Throws<AggregateException>(() => Get("get_friends&uniqueid=nobody"));
	}

	[Fact]
	public void Webservice_reports_an_error_when_nothing_listens()
	{
		Fresh();
		// A port that was just free and is now closed, so requests to backend_url find nothing
		// listening.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		MyConstants.backend_url = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		Ingame_webservice.EnumErrorCodes? error = null;
		bool answered = false;
		Ingame_webservice_callback.callback_error += (e, d) => error = e;
		Ingame_webservice_callback.callback_total_gifts_from_backend += json => answered = true;

		Ingame_webservice_callback.GetInst().GetTotalGifts();
		// Two frames let the request fail and its error callback run. The error must be
		// request_failed, and the success callback must never fire.
		Host.Step();
		Host.Step();
		Assert.Equal(Ingame_webservice.EnumErrorCodes.request_failed, error);
		Assert.False(answered);
	}
}
