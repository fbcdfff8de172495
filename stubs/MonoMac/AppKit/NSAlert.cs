// Stand-in for MonoMac (MonoMac.AppKit.NSAlert): keeps its texts and buttons; RunModal returns at once with the first
// button's answer unless a ModalSessionStarted handler clicks another one.
using System;
using System.Collections.Generic;
using MonoMac.Foundation;

namespace MonoMac.AppKit
{
	public enum NSAlertStyle
	{
		Warning = 0,
		Informational = 1,
		Critical = 2,
	}

	public class NSAlert : NSObject
	{
		/// <summary>Answer of RunModal for the first button; the n-th button answers FirstButtonReturn + n.</summary>
		public const int FirstButtonReturn = 1000;

		readonly List<NSButton> buttons = new List<NSButton>();

		public string MessageText { get; set; }

		public string InformativeText { get; set; }

		public NSAlertStyle AlertStyle { get; set; }

		public NSImage Icon { get; set; }

		public NSButton[] Buttons { get { return buttons.ToArray(); } }

		public NSPanel Window { get; private set; }

		public NSAlert() { Window = new NSPanel(); }

		/// <summary>Adds a button to the right of the others (the first is the default one). Clicking it ends RunModal with its answer.</summary>
		public NSButton AddButton(string title)
		{
			NSButton b = new NSButton { Title = title, Tag = FirstButtonReturn + buttons.Count };
			b.Activated += (sender, e) => NSApplication.SharedApplication.StopModalWithCode(((NSButton)sender).Tag);
			buttons.Add(b);
			return b;
		}

		/// <summary>
		/// Shows the alert modally. ModalSessionStarted is raised with this alert as sender, so a handler may click one of
		/// Buttons; otherwise the answer is the first (default) button's, FirstButtonReturn.
		/// </summary>
		public int RunModal()
		{
			if (buttons.Count == 0)
				AddButton("OK");
			return NSApplication.SharedApplication.RunModalSession(this, Window, FirstButtonReturn);
		}
	}
}
