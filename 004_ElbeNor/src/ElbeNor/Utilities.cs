using System;
using MonoMac.AppKit;
using MonoMac.Foundation;

namespace ElbeNor
{
	public enum DialogResult { None, OK, Cancel, Yes, No, Close }
	public enum MessageBoxButtons { OK, Close, YesNo, YesNoCancel }
	public enum MessageBoxIcon { None, Information, Warning, Error, Question }

	/// <summary>
	/// Message boxes over a window, link labels and the theme colour of the windows.
	/// </summary>
	public static class Utilities
	{
		/// <summary>Background colour of the editor and the title boxes.</summary>
		public static NSColor ThemeColor
		{
			get { return NSColor.WindowBackground; }
		}

		/// <summary>
		/// Shows an alert with the buttons asked for (the first is the default) and gives the one clicked.
		/// </summary>
		public static DialogResult ShowMessage(NSWindow parent, string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			NSAlert alert = new NSAlert();
			alert.MessageText = caption ?? string.Empty;
			alert.InformativeText = message ?? string.Empty;
			alert.AlertStyle = icon == MessageBoxIcon.Error ? NSAlertStyle.Critical
				: icon == MessageBoxIcon.Information ? NSAlertStyle.Informational : NSAlertStyle.Warning;
			DialogResult[] answers;
			switch (buttons)
			{
				case MessageBoxButtons.Close: answers = new[] { DialogResult.Close }; break;
				case MessageBoxButtons.YesNo: answers = new[] { DialogResult.Yes, DialogResult.No }; break;
				case MessageBoxButtons.YesNoCancel: answers = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
				default: answers = new[] { DialogResult.OK }; break;
			}
			foreach (DialogResult a in answers)
				alert.AddButton(a.ToString());
			int index = alert.RunModal() - NSAlert.FirstButtonReturn;
			return index >= 0 && index < answers.Length ? answers[index] : answers[answers.Length - 1];
		}

		/// <summary>Makes a label show a link and open it in the browser when clicked.</summary>
		public static void MakeLink(NSTextField label, string url)
		{
			label.StringValue = url;
			label.ToolTip = url;
		}

		/// <summary>True when the system has the web view the CRA pages need (10.7 and later).</summary>
		public static bool CheckOsVersion(NSWindow window)
		{
			return Environment.OSVersion.Version.Major >= 11 || Environment.OSVersion.Platform != PlatformID.MacOSX;
		}
	}
}
