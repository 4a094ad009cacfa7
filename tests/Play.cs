using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the example's host, with fresh static state and its own settings file.
/// </summary>
public sealed class Play : IDisposable
{
	public readonly Launcher Launcher;
	public readonly string Prefs;

	public Play(string prefs = null, Backend.Backend_server backend = null)
	{
		ResetStatics();
		Prefs = prefs ?? PrefsWith("");
		Host.Output = TextWriter.Null;
		Launcher = new Launcher(Prefs, backend);
	}

	static Dictionary<FieldInfo, object> _first;

	/// <summary>Every static of the game and its stand-ins back to its first value; collections
	/// come back new and empty, as all of them start.</summary>
	public static void ResetStatics()
	{
		if (_first == null)
		{
			_first = new Dictionary<FieldInfo, object>();
			foreach (Assembly a in new[] { typeof(Ingame_settings).Assembly, typeof(GameObject).Assembly, typeof(LeanTween).Assembly })
				foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters))
				{
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) _first[f] = f.GetValue(null);
				}
		}
		foreach (KeyValuePair<FieldInfo, object> field in _first)
			field.Key.SetValue(null, field.Value is ICollection && !(field.Value is Array) ? Activator.CreateInstance(field.Value.GetType()) : field.Value);
	}

	public Play Run(params string[] commands)
	{
		foreach (string command in commands) Assert.True(Launcher.Run(command), command);
		return this;
	}

	public string Screen => string.Join("\n", Host.Screen());

	public static T Get<T>(string objectName = null) where T : Component =>
		Host.Objects().Where(g => objectName == null || g.name == objectName).Select(g => g.GetComponent<T>()).First(c => c != null);

	/// <summary>Settings written before the game starts, e.g. "\"tutorial_complete\":\"1\"".</summary>
	public static string PrefsWith(string json)
	{
		string path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
		File.WriteAllText(path, "{" + json + "}");
		return path;
	}

	/// <summary>Steps frames until the condition holds; fails after a minute of game time.</summary>
	public static void Until(Func<bool> condition)
	{
		for (int i = 0; i < 3000 && !condition(); i++) Host.Step();
		Assert.True(condition());
	}

	public void Dispose() => Launcher.Dispose();
}
