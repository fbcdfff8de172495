// Stand-in for MonoMac (MonoMac.AppKit): views, controls and cells. Each keeps its values (string value, state,
// enabled, hidden, title, tag, frame, subviews) and raises its events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using MonoMac.CoreAnimation;
using MonoMac.Foundation;
using MonoMac.ObjCRuntime;

namespace MonoMac.AppKit
{
	public class NSView : NSResponder
	{
		readonly List<NSView> subviews = new List<NSView>();
		bool wantsLayer;

		public NSView() { }

		public NSView(IntPtr handle) : base(handle) { }

		public NSView(RectangleF frameRect) { Frame = frameRect; }

		public RectangleF Frame { get; set; }

		public RectangleF Bounds
		{
			get { return new RectangleF(PointF.Empty, Frame.Size); }
			set { Frame = new RectangleF(Frame.Location, value.Size); }
		}

		public void SetFrameSize(SizeF newSize) { Frame = new RectangleF(Frame.Location, newSize); }

		public void SetFrameOrigin(PointF newOrigin) { Frame = new RectangleF(newOrigin, Frame.Size); }

		public bool Hidden { get; set; }

		public string ToolTip { get; set; }

		public NSViewResizingMask AutoresizingMask { get; set; }

		public NSView Superview { get; private set; }

		public NSView[] Subviews { get { return subviews.ToArray(); } }

		public void AddSubview(NSView aView)
		{
			if (aView.Superview != null)
				aView.RemoveFromSuperview();
			subviews.Add(aView);
			aView.Superview = this;
		}

		public void RemoveFromSuperview()
		{
			if (Superview != null)
				Superview.subviews.Remove(this);
			Superview = null;
		}

		/// <summary>A layer exists while WantsLayer is on.</summary>
		public bool WantsLayer
		{
			get { return wantsLayer; }
			set
			{
				wantsLayer = value;
				if (value && Layer == null)
					Layer = new CALayer { Frame = Frame };
			}
		}

		public CALayer Layer { get; set; }

		/// <summary>Called by the print stand-in for each page; the stand-in itself never draws.</summary>
		public virtual void DrawRect(RectangleF dirtyRect) { }

		/// <summary>Rectangle of a printed page (pages count from 1).</summary>
		public virtual RectangleF RectForPage(int pageNumber) { return Bounds; }

		public virtual void ResetCursorRects() { }

		public void AddCursorRect(RectangleF aRect, NSCursor cursor) { }
	}

	[Flags]
	public enum NSViewResizingMask
	{
		NotSizable = 0,
		MinXMargin = 1,
		WidthSizable = 2,
		MaxXMargin = 4,
		MinYMargin = 8,
		HeightSizable = 16,
		MaxYMargin = 32,
	}

	public enum NSCellStateValue
	{
		Mixed = -1,
		Off = 0,
		On = 1,
	}

	public enum NSTextAlignment
	{
		Left = 0,
		Right = 1,
		Center = 2,
		Justified = 3,
		Natural = 4,
	}

	public class NSControl : NSView
	{
		string stringValue = string.Empty;

		public NSControl() { Enabled = true; }

		public virtual string StringValue
		{
			get { return stringValue; }
			set { stringValue = value ?? string.Empty; }
		}

		public bool Enabled { get; set; }

		public int Tag { get; set; }

		public NSFormatter Formatter { get; set; }

		public Selector Action { get; set; }

		public NSObject Target { get; set; }

		/// <summary>Raised when the control sends its action (a click, or Return in a text field).</summary>
		public event EventHandler Activated;

		/// <summary>As a click: raises Activated and sends the action to the target.</summary>
		public virtual void PerformClick(NSObject sender)
		{
			if (!Enabled)
				return;
			EventHandler h = Activated;
			if (h != null)
				h(this, EventArgs.Empty);
			if (Action != null && Target != null)
				NSApplication.SharedApplication.SendAction(Action, Target, this);
		}
	}

	public class NSTextField : NSControl
	{
		public NSTextField() { Editable = true; }

		public NSTextField(RectangleF frameRect) { Frame = frameRect; Editable = true; }

		public bool Editable { get; set; }

		/// <summary>Raised when the text is edited (Cocoa's controlTextDidChange).</summary>
		public event EventHandler Changed;

		/// <summary>Sent by the field editor after each edit: raises Changed.</summary>
		public virtual void DidChange(NSNotification notification)
		{
			EventHandler h = Changed;
			if (h != null)
				h(this, EventArgs.Empty);
		}
	}

	public class NSSecureTextField : NSTextField
	{
	}

	/// <summary>Converts between a control's text and its value; subclasses limit what may be typed.</summary>
	public class NSFormatter : NSObject
	{
		public virtual string StringFor(NSObject value) { return value == null ? null : value.ToString(); }

		public virtual bool GetObjectValue(out NSObject obj, string str, out NSString error)
		{
			obj = new NSString(str);
			error = null;
			return true;
		}

		public virtual bool IsPartialStringValid(string partialString, out string newString, out NSString error)
		{
			newString = null;
			error = null;
			return true;
		}
	}

	public class NSButton : NSControl
	{
		public string Title { get; set; }

		public NSAttributedString AttributedTitle
		{
			get { return new NSAttributedString(Title ?? string.Empty); }
			set { Title = value == null ? string.Empty : value.Value; }
		}

		public NSImage Image { get; set; }

		public NSCellStateValue State { get; set; }
	}

	public class NSCell : NSObject
	{
		public NSCell() { Enabled = true; }

		public string StringValue { get; set; }

		public bool Enabled { get; set; }

		public int Tag { get; set; }

		public NSCellStateValue State { get; set; }
	}

	public class NSTextFieldCell : NSCell
	{
	}

	public class NSButtonCell : NSCell
	{
		/// <summary>Raised when the cell sends its action.</summary>
		public event EventHandler Activated;

		/// <summary>As a click on a radio or switch cell: turns it on and raises Activated.</summary>
		public void PerformClick(NSObject sender)
		{
			if (!Enabled)
				return;
			State = NSCellStateValue.On;
			EventHandler h = Activated;
			if (h != null)
				h(this, EventArgs.Empty);
		}
	}
}
