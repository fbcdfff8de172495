using System;
using System.Collections.Generic;
using System.Drawing;
using MonoMac.AppKit;

namespace ZenleRex.Graphics
{
	/// <summary>
	/// A scroll view that shows the pages of a form one under the other. NeedsRefresh reloads the
	/// pages of every canvas (after a zoom or a new return).
	/// </summary>
	public class TaxFormScrollableCanves : NSScrollView
	{
		private static readonly List<WeakReference> _all = new List<WeakReference>();
		private readonly TaxFormPage[] _pages;

		public TaxFormScrollableCanves(TaxFormPage page) : this(new[] { page })
		{
		}

		public TaxFormScrollableCanves(TaxFormPage[] pages)
		{
			_pages = pages;
			NSView document = new NSView();
			float top = 0, width = 0;
			foreach (TaxFormPage p in pages)
			{
				p.SetFrameOrigin(new PointF(0, top));
				document.AddSubview(p);
				top += p.Frame.Height;
				width = Math.Max(width, p.Frame.Width);
			}
			document.SetFrameSize(new SizeF(width, top));
			AddSubview(document);
			lock (_all)
				_all.Add(new WeakReference(this));
		}

		public TaxFormPage[] Pages
		{
			get { return _pages; }
		}

		public static void NeedsRefresh()
		{
			lock (_all)
			{
				_all.RemoveAll(w => !w.IsAlive);
				foreach (WeakReference w in _all)
				{
					TaxFormScrollableCanves c = w.Target as TaxFormScrollableCanves;
					if (c != null)
						foreach (TaxFormPage p in c._pages)
							p.Reload();
				}
			}
		}
	}
}
