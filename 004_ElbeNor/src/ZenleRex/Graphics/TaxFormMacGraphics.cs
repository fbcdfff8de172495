using System.Collections.Generic;
using System.Drawing;

namespace ZenleRex.Graphics
{
	/// <summary>Drawing helpers of the Mac form pages.</summary>
	public static class TaxFormMacGraphics
	{
		/// <summary>
		/// Drawing on a page's print context in page points: keeps the graphics state and the
		/// rectangles filled (a barcode's bars), in the order drawn.
		/// </summary>
		public class GraphicsWrapper
		{
			private readonly TaxFormMacDrawContext _ctx;
			private readonly List<RectangleF> _filled = new List<RectangleF>();

			public GraphicsWrapper(TaxFormMacDrawContext ctx)
			{
				_ctx = ctx;
			}

			public TaxFormMacDrawContext Context
			{
				get { return _ctx; }
			}

			public IList<RectangleF> Filled
			{
				get { return _filled.AsReadOnly(); }
			}

			public void SaveState()
			{
				_ctx.context.SaveState();
			}

			public void RestoreState()
			{
				_ctx.context.RestoreState();
			}

			public void FillRect(RectangleF rect)
			{
				_filled.Add(rect);
			}
		}
	}
}
