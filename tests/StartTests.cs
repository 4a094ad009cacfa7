/*
 * Launches with default prefs and checks the main menu's cookie, multiplier and gifts text, then
 * clicks Play and expects a started run with no count-down on screen.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void Launch_shows_main_menu_then_play_starts_a_run()
	{
		using Play play = new Play();
		play.Run("wait 5");
		Assert.Contains("Text_cookies: 5", play.Screen);
		Assert.Contains("Text_multiplier: x1", play.Screen);
		Assert.Contains("Text_giftsSign: Gifts delivered worldwide", play.Screen);

		play.Run("click Play", "wait 4");
		Ingame_playerController player = Ingame_script_handler._Ingame_playerController;
		Assert.True(player.GameStarted);
		Assert.True(player._playercontroller.position.z > 1f);
		Assert.DoesNotContain("Text_countdown", play.Screen);
		Assert.DoesNotContain("Text_candycanes: 0", play.Screen);
		// Any error logged by the host during launch or play fails the test.
		Assert.Empty(Host.Errors);
	}
}
