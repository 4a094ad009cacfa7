// Stand-in for the native dialog plugin (MobileNativeDialog): there is no device here; the dialog
// stays open until the host answers it.
using System;
using UnityEngine;

public enum MNDialogResult { YES, NO }

public class MobileNativeDialog
{
	/// <summary>Host API of the stand-in: the dialog on screen, if any.</summary>
	public static MobileNativeDialog Open;
	public readonly string title, message;
	public event Action<MNDialogResult> OnComplete;

	public MobileNativeDialog(string title, string message)
	{
		this.title = title;
		this.message = message;
		Open = this;
		Host.Output.WriteLine("[Dialog] " + title + " - " + message);
	}

	/// <summary>Host API of the stand-in: closes the open dialog with the player's answer.</summary>
	public static void Answer(MNDialogResult result)
	{
		MobileNativeDialog dialog = Open;
		Open = null;
		dialog?.OnComplete?.Invoke(result);
	}
}
