// Stand-in for MonoMac (MonoMac.AppKit): colours, fonts, paragraph styles, images, cursors, the graphics context and
// printing as plain values; images are blank placeholders. Nothing is drawn.
using System;
using System.Drawing;
using System.IO;
using MonoMac.Foundation;

namespace MonoMac.AppKit
{
	public class NSColor : NSObject
	{
		NSColor(Color c) { Value = c; }

		/// <summary>The colour as RGBA.</summary>
		public Color Value { get; private set; }

		public static NSColor White { get { return new NSColor(Color.White); } }
		public static NSColor Black { get { return new NSColor(Color.Black); } }
		public static NSColor Blue { get { return new NSColor(Color.Blue); } }
		public static NSColor Red { get { return new NSColor(Color.Red); } }
		public static NSColor LightGray { get { return new NSColor(Color.FromArgb(170, 170, 170)); } }
		public static NSColor WindowBackground { get { return new NSColor(Color.FromArgb(236, 236, 236)); } }
	}

	[Flags]
	public enum NSFontTraitMask
	{
		Italic = 1,
		Bold = 2,
		Unbold = 4,
		NonStandardCharacterSet = 8,
		Narrow = 16,
		Expanded = 32,
		Condensed = 64,
		SmallCaps = 128,
		Poster = 256,
		Compressed = 512,
		FixedPitch = 1024,
		Unitalic = 0x01000000,
	}

	public class NSFont : NSObject
	{
		internal NSFont() { }
	}

	public class NSFontManager : NSObject
	{
		static readonly NSFontManager shared = new NSFontManager();

		public static NSFontManager SharedFontManager { get { return shared; } }

		/// <summary>A font of that family, traits, weight (0-15) and size; nothing is drawn, so any family will do.</summary>
		public NSFont FontWithFamily(string family, NSFontTraitMask traits, int weight, float size)
		{
			return new NSFont();
		}
	}

	public class NSParagraphStyle : NSObject
	{
		public static NSParagraphStyle DefaultParagraphStyle { get { return new NSParagraphStyle(); } }

		public NSTextAlignment Alignment { get; set; }
	}

	public class NSMutableParagraphStyle : NSParagraphStyle
	{
		public void SetParagraphStyle(NSParagraphStyle obj) { Alignment = obj.Alignment; }
	}

	public class NSImage : NSObject
	{
		public SizeF Size { get; set; }

		/// <summary>Nothing is drawn, so the picture is not read: a blank image (for an absent resource too) whose Size the caller sets.</summary>
		public static NSImage FromStream(Stream stream)
		{
			return new NSImage();
		}
	}

	public class NSCursor : NSObject
	{
		public static NSCursor PointingHandCursor { get { return new NSCursor(); } }
	}

	/// <summary>The current drawing destination: the screen, or a page while a print operation runs.</summary>
	public class NSGraphicsContext : NSObject
	{
		static NSGraphicsContext current = new NSGraphicsContext(true);

		internal NSGraphicsContext(bool toScreen) { IsDrawingToScreen = toScreen; }

		public static NSGraphicsContext CurrentContext
		{
			get { return current; }
			internal set { current = value; }
		}

		public bool IsDrawingToScreen { get; private set; }
	}

	public enum NSPrintingPaginationMode
	{
		Auto = 0,
		Fit = 1,
		Clip = 2,
	}

	[Flags]
	public enum NSPrintPanelOptions
	{
		ShowsCopies = 1,
		ShowsPageRange = 2,
		ShowsPaperSize = 4,
		ShowsOrientation = 8,
		ShowsScaling = 16,
		ShowsPrintSelection = 32,
		ShowsPageSetupAccessory = 256,
		ShowsPreview = 131072,
	}

	public class NSPrintInfo : NSObject
	{
		public SizeF PaperSize { get; set; }
		public NSPrintingPaginationMode HorizontalPagination { get; set; }
		public NSPrintingPaginationMode VerticalPagination { get; set; }
		public float TopMargin { get; set; }
		public float BottomMargin { get; set; }
		public float LeftMargin { get; set; }
		public float RightMargin { get; set; }
		public float ScalingFactor { get; set; }
	}

	public class NSPrintPanel : NSObject
	{
		public NSPrintPanelOptions Options { get; set; }
	}

	/// <summary>
	/// Prints a view: there is no printer, so the view is laid out on one page, as Cocoa does for a view that gives no page
	/// range: its rectangle from RectForPage(1), then DrawRect runs in a printing context that paints nothing.
	/// </summary>
	public class NSPrintOperation : NSObject
	{
		NSPrintOperation(NSView view)
		{
			View = view;
			PrintInfo = new NSPrintInfo { PaperSize = new SizeF(612f, 792f), ScalingFactor = 1f };
			PrintPanel = new NSPrintPanel();
		}

		public static NSPrintOperation FromView(NSView view) { return new NSPrintOperation(view); }

		NSView View { get; set; }

		public NSPrintInfo PrintInfo { get; set; }

		public NSPrintPanel PrintPanel { get; set; }

		public bool RunOperation()
		{
			NSGraphicsContext screen = NSGraphicsContext.CurrentContext;
			NSGraphicsContext.CurrentContext = new NSGraphicsContext(false);
			try
			{
				View.DrawRect(View.RectForPage(1));
			}
			finally
			{
				NSGraphicsContext.CurrentContext = screen;
			}
			return true;
		}
	}
}
