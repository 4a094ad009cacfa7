/*
 * Drives whole runs of the game through the Play harness with scripted steps such as wait, click,
 * swipe, tap and key, then checks screen text, the player's position and the game's static
 * singletons. Most tests load prefs that mark the tutorial as done, wait out the menu and the
 * count-down, and then test one feature. The static properties look up the player and HUD through
 * the script handler on every read, so they see the objects of whichever Play is running. Crash
 * ends a run by hand in place of a real collision.
 */
using System.IO;
using System.Linq;
using System.Net.Http;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class RunTests
{
	static Ingame_playerController Player => Ingame_script_handler._Ingame_playerController;
	static ingame_HUD Hud => Ingame_script_handler._Ingame_hud;
	static Vector3 Pos => Player._playercontroller.position;

	/// <summary>A game whose tutorial is done, just after the count-down's "go".</summary>
	static Play StartRun()
	{
		// The prefs fragment sets tutorial_complete, so the run skips the tutorial and starts at
		// normal speed.
		Play play = new Play(Play.PrefsWith("\"tutorial_complete\":\"1\""));
		// After the click the count-down shows 3 at 0.1 s, 2 at 0.8 s, 1 at 1.5 s and Go! at 2.2
		// s, and the run starts by 2.7 s, so this returns just after the start.
		play.Run("wait 5", "click Play", "wait 2.7");
		return play;
	}

	static void Crash()
	{
		// Clears the running flag first and then plays the die animation on the player object and
		// its present, which brings up the revive or game-over flow.
		Player.GameStarted = false;
		Ingame_script_handler._Ingame_animations.ShowDieAnimation(Player._playercontroller.gameObject, Player._present);
	}

	[Fact]
	public void Count_down_then_the_sleigh_flies_and_speeds_up()
	{
		using Play play = new Play(Play.PrefsWith("\"tutorial_complete\":\"1\""));
		// 0.1 s after the click falls inside the "3" step, and each 0.7 s wait moves one step
		// further.
		play.Run("wait 5", "click Play", "wait 0.1");
		Assert.Contains("Text_countdown_3: 3", play.Screen);
		play.Run("wait 0.7");
		Assert.Contains("Text_countdown_2: 2", play.Screen);
		play.Run("wait 0.7");
		Assert.Contains("Text_countdown_1: 1", play.Screen);
		play.Run("wait 0.7");
		Assert.Contains("Text_countdown_go: Go!", play.Screen);
		// At 2.2 s Go! is shown but the run has not begun, and 0.5 s later it has.
		Assert.False(Player.GameStarted);
		play.Run("wait 0.5");
		Assert.True(Player.GameStarted);
		Assert.DoesNotContain("Text_countdown", play.Screen);
		float z = Pos.z;
		play.Run("wait 1");
		// Forward distance over one second at the start speed of 4, checked to one decimal.
		Assert.Equal(4.0f, Pos.z - z, 1);
		// Speed rises in steps of 0.2: 4.2 after about 20 s of running and 4.4 after about 31 s.
		play.Run("wait 19");
		Assert.Equal(4.2f, Player.santaSpeed, 3);
		play.Run("wait 11");
		Assert.Equal(4.4f, Player.santaSpeed, 3);
	}

	[Fact]
	public void Swipes_move_between_the_six_positions_and_the_edges_hold()
	{
		using Play play = new Play(Play.PrefsWith("\"tutorial_complete\":\"1\""));
		// One swipe right moves x to 17.18, a second to 18.2, and a third at the edge leaves x
		// unchanged.
		play.Run("wait 5", "click Play", "wait 0.5", "swipe right", "wait 0.5");
		Assert.Equal(17.18f, Pos.x, 2);
		play.Run("wait 2", "swipe right", "wait 0.4");
		Assert.Equal(18.2f, Pos.x, 2);
		play.Run("swipe right", "wait 0.4", "swipe up", "wait 0.4");
		Assert.Equal(18.2f, Pos.x, 2);
		Assert.Equal(1.4f, Pos.y, 2);
		// A drag mostly to the left, from (540, 960) to (200, 980), moves back one column to 17.18
		// before the swipe down lowers y from 1.4 to 0.2.
		Host.Mouse(new Vector2(540, 960), new Vector2(200, 980));
		play.Run("wait 0.4", "swipe down", "wait 0.4");
		Assert.Equal(Ingame_playerController.Player_Position.middle_bottom, Player._Player_Position);
		Assert.Equal(17.18f, Pos.x, 2);
		Assert.Equal(0.2f, Pos.y, 2);
	}

	[Fact]
	public void Chunks_are_cloned_ahead_filled_from_their_markers_and_hidden_once_passed()
	{
		using Play play = StartRun();
		Transform container = Ingame_chunk_manager._inst.ChunkContainer.transform;
		// A run begins with two chunks 25 units apart. After 8.5 s a third is cloned at z 50 and
		// the first is hidden.
		Assert.Equal(new[] { 0f, 25f }, container.Cast<Transform>().Select(t => t.position.z));
		play.Run("wait 8.5");
		Transform[] chunks = container.Cast<Transform>().ToArray();
		Assert.Equal(new[] { 0f, 25f, 50f }, chunks.Select(t => t.position.z));
		Assert.False(chunks[0].gameObject.activeSelf);
		Transform items = chunks[2].Cast<Transform>().Single(t => t.name == "root_items");
		Assert.Equal(8, items.childCount);
		// Low candy canes are placed from the chunk's markers at 0.4 spacing, from 4 units into
		// the chunk at z 50.
		Assert.Equal(new[] { 54f, 54.4f, 54.8f, 55.2f, 55.6f },
			items.Cast<Transform>().Where(t => t.name == "collectables_candycane_1" && t.position.y < 1).Select(t => t.position.z).Take(5).Select(z => (float)System.Math.Round(z, 2)));
		// Chimneys and trolls of the new chunk are added to the player's lists, and no dark
		// chimney is.
		Assert.Contains(Player._chimneys, c => c.transform.parent == chunks[2] && c.name.StartsWith("Chimney_"));
		Assert.DoesNotContain(Player._chimneys, c => c.name.StartsWith("Chimney_dark"));
		Assert.Contains(Player._icetrolds, t => t.transform.parent == chunks[2]);

		Ingame_chunk_manager manager = Ingame_chunk_manager._inst;
		// With a pool of three, each round of three draws must hold no repeat, and the third draw
		// must vary between rounds, so the order is not fixed.
		manager._allnumbers = new System.Collections.Generic.List<int> { 0, 1, 2 };
		var rounds = Enumerable.Range(0, 20).Select(_ => new[] { manager.GetRandomChunk(), manager.GetRandomChunk(), manager.GetRandomChunk() }).ToList();
		Assert.All(rounds, r => Assert.Equal(3, r.Distinct().Count()));
		Assert.True(rounds.Select(r => r[2]).Distinct().Count() > 1);
	}

	[Fact]
	public void A_tap_throws_a_gift_into_the_chimney_ahead_once()
	{
		using Play play = StartRun();
		// A tap with no chimney in range delivers nothing.
		play.Run("tap");
		Assert.Equal(0, Hud.count_packagesdelivered);
		// Waits until a chimney is 4 to 11 units ahead, the range the next tap is expected to
		// reach.
		Play.Until(() => Player._chimneys.Any(c => c.transform.position.z - Pos.z > 4 && c.transform.position.z - Pos.z < 11));
		Ingame_chimney chimney = Player._chimneys.First(c => c.transform.position.z - Pos.z > 4);
		play.Run("tap");
		Assert.Equal(1, Hud.count_packagesdelivered);
		// The chimney leaves the list and keeps the thrown Present-30 as a child, so a further tap
		// has no target and the count stays 1.
		Assert.DoesNotContain(chimney, Player._chimneys);
		Assert.Contains(chimney.transform.Cast<Transform>(), t => t.name == "Present-30");
		play.Run("tap");
		Assert.Equal(1, Hud.count_packagesdelivered);
	}

	[Fact]
	public void The_grinch_horn_scares_each_troll_ahead_once()
	{
		using Play play = StartRun();
		// With the horn on, the first troll is dropped from the list once it is 0 to 7 units
		// ahead, and 2.5 s later it has risen to y 3.
		Hud.BellActivated = true;
		Ingame_icetrold troll = Player._icetrolds.First(t => t != null);
		Play.Until(() => !Player._icetrolds.Contains(troll));
		Assert.InRange(troll.transform.position.z - Pos.z, 0f, 7f);
		play.Run("wait 2.5");
		Assert.Equal(3f, troll.transform.position.y, 1);
	}

	[Fact]
	public void The_first_run_teaches_with_the_tutorial_and_the_next_starts_normally()
	{
		using Play play = new Play();
		play.Run("wait 5", "click Play", "wait 2.7");
		Assert.Equal(3.1f, Player.santaSpeed, 3);
		play.Run("wait 1");
		Assert.Contains("Text_tutorial: Swipe up to avoid barrels", play.Screen);
		play.Run("wait 2");
		Assert.DoesNotContain("Text_tutorial", play.Screen);
		play.Run("wait 26");
		Assert.Contains("Text_tutorial: Great job! Now fly", play.Screen);
		// The tutorial writes tutorial_complete, so after Restart the speed is 4.0 and a
		// Chunk_start chunk is present.
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial_complete"));

		Player.GameStarted = false;
		Ingame_script_handler._Ingame_gameover.ShowGameover();
		play.Run("click Restart", "wait 2.7");
		Assert.Equal(4.0f, Player.santaSpeed, 3);
		Assert.Contains(Ingame_chunk_manager._inst.ChunkContainer.transform.Cast<Transform>(), t => t.name.StartsWith("Chunk_start"));
	}

	[Fact]
	public void Escape_pauses_and_resumes_the_run()
	{
		using Play play = StartRun();
		// While paused z stays the same for a full second. The second escape resumes, and one
		// second covers more than 3 units.
		play.Run("key escape");
		float z = Pos.z;
		play.Run("wait 1");
		Assert.Equal(z, Pos.z);
		Assert.Contains("Panel_pause: Paused", play.Screen);
		play.Run("key escape", "wait 1");
		Assert.True(Pos.z > z + 3);
		Assert.DoesNotContain("Panel_pause", play.Screen);
	}

	[Fact]
	public void A_crash_offers_a_cookie_that_revives_else_game_over()
	{
		using Play play = StartRun();
		Crash();
		// 1.7 s after the crash the reindeer play the drinking clip and the offer shows 5 cookies.
		play.Run("wait 1.7");
		Assert.Equal("WLObjDeer_Drinking", Player._reindeer1_root.GetComponent<Animation>().playing);
		Assert.Contains("Text_cookies: 5", play.Screen);
		// Using a cookie costs one, sets health to 2 and resumes the run with the score still
		// rising.
		play.Run("click UseCookie", "wait 0.5");
		Assert.Equal(4, StoreInventory.GetItemBalance("currency_cookie"));
		Assert.Equal(2, Hud.count_Health);
		int score = Hud.count_score;
		float z = Pos.z;
		play.Run("wait 1");
		Assert.True(Player.GameStarted && Pos.z > z + 3 && Hud.count_score > score);

		Crash();
		play.Run("wait 1.7");
		float fill = Ingame_script_handler._Ingame_useCookie.Cookie.fillAmount;
		play.Run("wait 1");
		// The offer's fill drains by 0.04 to 0.07 per second. Skip goes straight to the score
		// screen, and after the next crash a 22 s wait with no click ends there too.
		Assert.InRange(fill - Ingame_script_handler._Ingame_useCookie.Cookie.fillAmount, 0.04f, 0.07f);
		play.Run("click Skip");
		Assert.Contains("Text_score_collected", play.Screen);
		play.Run("click Restart", "wait 2.7");
		Crash();
		play.Run("wait 22");
		Assert.Contains("Text_score_collected", play.Screen);

		play.Run("click Restart", "wait 2.7");
		// Taking the last 4 cookies leaves none, so a crash skips the offer and its canvas is
		// never made.
		StoreInventory.TakeItem("currency_cookie", 4);
		Crash();
		play.Run("wait 1.7");
		Assert.Contains("Text_score_collected", play.Screen);
		Assert.Null(Host.Find("Canvas_usecookie"));
	}

	[Fact]
	public void Game_over_banks_the_run_and_leads_to_a_new_one()
	{
		using Play play = StartRun();
		// 30 canes and 150 gifts go into the bank on game over. The multiplier total reads 2,
		// where StartTests reads x1 with no gifts.
		Hud.count_candycane = 30;
		Hud.count_packagesdelivered = 150;
		Player.GameStarted = false;
		Ingame_script_handler._Ingame_gameover.ShowGameover();
		int score = Hud.count_score;
		play.Run("wait 2");
		Assert.Equal(30, StoreInventory.GetItemBalance("currency_candycane"));
		Assert.Contains("Text_candycanes_total: 30", play.Screen);
		Assert.Contains("Text_gifts_total: 150", play.Screen);
		Assert.Contains("Text_multiplier_total: 2", play.Screen);
		Assert.Equal(score, Ingame_settings.GetInst().property_score_highscore);
		using HttpClient http = new HttpClient();
		// The backend's get_friends answer for this user must carry the banked gifts and the new
		// highscore.
		string answer = http.GetStringAsync(play.Launcher.Backend.Url + "?action=get_friends&uniqueid=" + Ingame_settings.GetInst().property_user_uniqueid).Result;
		Assert.Contains("\"gifts\":\"150\",\"highscore\":\"" + score + "\"", answer);

		// Restart puts the player back at z 0 and starts a fresh count-down.
		play.Run("click Restart", "wait 0.1");
		Assert.Contains("Text_countdown_3: 3", play.Screen);
		Assert.Equal(0f, Pos.z);
		Player.GameStarted = false;
		Ingame_script_handler._Ingame_gameover.ShowGameover();
		play.Run("click Home", "wait 0.5");
		Assert.Contains("Text_multiplier: x2", play.Screen);
		play.Run("click Play", "wait 2.7");
		Assert.True(Player.GameStarted);
	}

	[Fact]
	public void Shield_moves_are_undone_by_reset_and_the_magnet_pulls_to_the_hand()
	{
		using Play play = StartRun();
		GameObject troll = Player._icetrolds.First(t => t != null).gameObject;
		Vector3 at = troll.transform.position;
		// Registering the troll before the shield moves it lets Reset(false) put it back at its
		// old z.
		Ingame_chunk_manager._inst.AddGameobject_removedByShield(troll);
		Ingame_script_handler._Ingame_animations.MoveObjectWithShield(troll);
		play.Run("wait 0.2");
		Assert.True(troll.transform.position.z > at.z + 2);
		Ingame_chunk_manager._inst.Reset(false);
		Assert.Equal(at.z, troll.transform.position.z);

		GameObject cane = new GameObject("cane");
		cane.transform.position = Pos + new Vector3(0, 0, 6);
		// The magnet pulls the cane to Santa's right hand and hides it once it is within 0.2
		// units.
		Ingame_script_handler._Ingame_animations.MoveCollectableWithMagnetToPaayerController(Player._santa_right_hand, cane);
		Play.Until(() => !cane.activeSelf);
		Assert.True(Vector3.Distance(cane.transform.position, Player._santa_right_hand.position) < 0.2f);

		Player.ActivateDeactivat_magnet_collision(true);
		Assert.True(Player.trigger_magnet.GetComponent<SphereCollider>().enabled);
		Player.ActivateDeactivat_magnet_collision(false);
		Assert.False(Player.trigger_magnet.GetComponent<SphereCollider>().enabled);
	}

	[Fact]
	public void Sounds_follow_the_settings_and_the_music_loops_each_track_ten_times()
	{
		// The using block disposes the first Play before the second starts with music_on set to 0,
		// which must play no music.
		using (Play play = StartRun())
		{
			Assert.Contains(Player._playercontroller_root.GetComponent<AudioSource>().oneShots, c => c.name == "music_1");
			Ingame_audio_assistant assistant = Ingame_audio_assistant.GetInst();
			int played = assistant.source_sfx.oneShots.Count;
			assistant.Play_button_click();
			Ingame_settings.GetInst().property_sound_on = false;
			assistant.Play_button_click();
			// Only the click made while sound was on is counted.
			Assert.Equal(played + 1, assistant.source_sfx.oneShots.Count);
		}
		using (Play play = new Play(Play.PrefsWith("\"tutorial_complete\":\"1\",\"music_on\":\"0\"")))
		{
			play.Run("wait 5", "click Play", "wait 3");
			Assert.Empty(Player._playercontroller_root.GetComponent<AudioSource>().oneShots);
		}

		// Builds a bare audio assistant on fresh statics with three one-second clips and
		// one-second frames. The one-shot sequence must start with ten plays of a, ten of b, then
		// c.
		Play.ResetStatics();
		Host.FrameTime = 1f;
		GameObject go = new GameObject("Audio");
		Ingame_audio_assistant music = go.AddComponent<Ingame_audio_assistant>();
		music.source_music = go.AddComponent<AudioSource>();
		music._music = new[] { "a", "b", "c" }.Select(n => new AudioClip(n, 1)).ToList();
		music.PlayMusic();
		Host.Wait(1000);
		string names = string.Concat(music.source_music.oneShots.Select(c => c.name));
		Assert.StartsWith(new string('a', 10) + new string('b', 10) + "c", names);
	}
}
