// Stand-in for the form page renderer (ZenleRex.Graphics): the page view keeps the return, the copy
// index, its layout file or component collection and its size, and while printing hands its drawing
// context to the watermark listeners; it draws no form.
using System.Collections;
using System.Drawing;
using MonoMac.AppKit;
using MonoMac.CoreGraphics;
using ZenleRex.TaxEngine2014;

namespace ZenleRex.Graphics
{
	/// <summary>One page of a tax form, shown in a tab or printed.</summary>
	public class TaxFormPage : NSView
	{
		/// <summary>Set while pages are printed.</summary>
		public static bool IsPrinting;

		/// <summary>How pages refresh after a change.</summary>
		public static int FormsRefreshOption;

		/// <summary>The drawing context of the page being printed (set by PrePrint).</summary>
		public TaxFormMacDrawContext _printCtxt;

		private bool autoRefresh;

		public TaxFormPage(TaxEngineManager engine, int index, int width, int height, int offset, string layoutFile, bool editable)
			: this(engine, index, width, height, offset, editable)
		{
			LayoutFile = layoutFile;
		}

		public TaxFormPage(TaxEngineManager engine, int index, int width, int height, int offset, TaxComponentWinCollection components, bool editable)
			: this(engine, index, width, height, offset, editable)
		{
			Components = components;
		}

		private TaxFormPage(TaxEngineManager engine, int index, int width, int height, int offset, bool editable)
			: base(new RectangleF(0, offset, width, height))
		{
			Engine = engine;
			Index = index;
			Editable = editable;
		}

		public TaxEngineManager Engine { get; private set; }

		/// <summary>The form copy the page shows; -1 for a single-copy form.</summary>
		public int Index { get; private set; }

		public string LayoutFile { get; private set; }

		public TaxComponentWinCollection Components { get; private set; }

		public bool Editable { get; private set; }

		public void PrePrint()
		{
			_printCtxt = new TaxFormMacDrawContext(new CGContext());
		}

		public void Print()
		{
			if (_printCtxt == null)
			{
				PrePrint();
			}

			TaxComponentCollection.OnPrintWaterMark(_printCtxt);
		}

		public void Reload()
		{
		}

		public void SetAutoRefresh()
		{
			autoRefresh = true;
		}
	}

	/// <summary>The drawing context a page prints into.</summary>
	public class TaxFormMacDrawContext
	{
		public CGContext context;

		public TaxFormMacDrawContext(CGContext context)
		{
			this.context = context;
		}
	}

	/// <summary>Printing notifications shared by all pages.</summary>
	public static class TaxComponentCollection
	{
		public delegate void PrintWaterMarkEventHandler(TaxFormMacDrawContext context);

		public static event PrintWaterMarkEventHandler PrintWaterMark;

		/// <summary>Set while a page body prints that must carry the watermark.</summary>
		public static bool WaterMarkNeeded;

		internal static void OnPrintWaterMark(TaxFormMacDrawContext context)
		{
			PrintWaterMarkEventHandler handler = PrintWaterMark;
			if (WaterMarkNeeded && handler != null)
			{
				handler(context);
			}
		}
	}

	/// <summary>A field or control drawn on a form page.</summary>
	public class TaxFormComponent
	{
		/// <summary>Zoom of the drawn forms, in percent.</summary>
		public static int ScaleFactor = 100;

		/// <summary>Set while a T1KFS window page prints.</summary>
		public static bool IsT1KFS;
	}

	/// <summary>The components of one generated (window) form page.</summary>
	public class TaxComponentWinCollection : CollectionBase
	{
		public bool isTransparent;

		public TaxFormComponent this[int index]
		{
			get { return (TaxFormComponent)List[index]; }
		}

		public int Add(TaxFormComponent component)
		{
			return List.Add(component);
		}
	}
}
