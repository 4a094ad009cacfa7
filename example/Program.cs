// The host: plays Unity's part for the game. It registers the scenes and prefabs, starts the
// backend stand-in unless one is already running, loads the first scene and turns each command
// line into frames and input.
using System;
using System.IO;
using System.Linq;
using Backend;
using Soomla.Profile;
using UnityEngine;

public class Launcher : IDisposable
{
	public Backend_server Backend { get; }

	/// <summary>Starts the game with its saved settings in prefsPath, using the backend at backendUrl if given.</summary>
	public Launcher(string prefsPath, Backend_server backend = null, string backendUrl = null)
	{
		Host.PrefsPath = prefsPath;
		if (string.IsNullOrEmpty(backendUrl))
		{
			Backend = backend ?? new Backend_server();
			backendUrl = Backend.Url;
		}
		MyConstants.backend_url = backendUrl;
		Scenes.RegisterPrefabs();
		Host.RegisterScene("scene_startup", Scenes.BuildStartup);
		Host.RegisterScene("scene_performance_1", Scenes.BuildPerformance);
		Host.LoadScene("scene_startup");
	}

	/// <summary>Runs one command; false for a line it does not know.</summary>
	public bool Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		string arg = words.Length > 1 ? words[1] : "";
		Vector2 center = new Vector2(540, 960);
		switch (words[0])
		{
			case "wait": Host.Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); return true;
			case "tap": Host.Touch(center, center); return true;
			case "swipe":
				Vector2 to = arg == "up" ? new Vector2(540, 1260) : arg == "down" ? new Vector2(540, 660)
					: arg == "left" ? new Vector2(240, 960) : arg == "right" ? new Vector2(840, 960) : center;
				if (to.x == center.x && to.y == center.y) return false;
				Host.Touch(center, to);
				return true;
			case "click":
				if (!Host.Click(arg)) Host.Output.WriteLine("[no active button " + arg + "]");
				Host.Step();
				return true;
			case "key":
				if (arg != "escape") return false;
				Host.Key(KeyCode.Escape);
				return true;
			case "answer":
				if (MobileNativeDialog.Open == null) Host.Output.WriteLine("[no dialog open]");
				MobileNativeDialog.Answer(arg == "yes" ? MNDialogResult.YES : MNDialogResult.NO);
				Host.Step();
				return true;
			case "signin":
				if (words.Length < 4) return false;
				SoomlaProfile.HostProfile = new UserProfile { ProfileId = arg, Username = words[2], FirstName = words[2], LastName = words[3] };
				SoomlaProfile.HostContacts.Clear();
				SoomlaProfile.HostContacts.AddRange(words.Skip(4).Select(id => new UserProfile { ProfileId = id }));
				return true;
			case "show":
				Host.Output.WriteLine("--- screen at " + Time.time.ToString("0.00") + " s ---");
				foreach (string text in Host.Screen()) Host.Output.WriteLine(text);
				return true;
		}
		return false;
	}

	public void Dispose() => Backend?.Dispose();

	public static void Main(string[] args)
	{
		using StreamWriter log = new StreamWriter("game.log");
		Host.LogWriter = log;
		using Launcher launcher = new Launcher("playerprefs.json", null, Environment.GetEnvironmentVariable("BACKEND_URL"));
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (!launcher.Run(line)) Console.WriteLine("[unknown command: " + line + "]");
		}
	}
}
