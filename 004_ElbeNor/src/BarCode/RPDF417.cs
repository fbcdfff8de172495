using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using ZenleRex.Graphics;
using ZXing;
using ZXing.Common;
using ZXing.PDF417;
using ZXing.PDF417.Internal;

namespace BarCode
{
	/// <summary>
	/// The PDF417 symbol printed on a paper return (the engine's barcode data), drawn as bars on the
	/// page. Encoding is handed to ZXing.Net's PDF417 writer; a long text is split in macro segments
	/// (PDFMacroSegmentCount of them, PDFMacroSegment being the one painted).
	/// </summary>
	public class RPDF417
	{
		public enum tCompaction { Alpha, Binary, Numeric }

		public string PDFCode = string.Empty;
		public int PDFECLevel = 2;
		public int PDFRows;
		public int PDFMaxRows = 90;
		public int PDFColumns = 10;
		public tCompaction PDFMode = tCompaction.Alpha;
		/// <summary>Height of a module row and width of a module, in points.</summary>
		public float PDFBarHeight = 2;
		public float PDFBarWidth = 1;
		/// <summary>Position of the symbol's top left corner on the page, in points.</summary>
		public float PDFTopMargin;
		public float PDFLeftMargin;
		public int[] PDFMacroFileId;
		public int PDFMacroSegmentCount = 1;
		public int PDFMacroSegment;

		private bool _macro;

		/// <summary>Leaves macro mode: the whole text is one symbol.</summary>
		public void resetMacroPDF()
		{
			_macro = false;
			PDFMacroSegment = 0;
		}

		/// <summary>Enters macro mode: the text is cut in PDFMacroSegmentCount equal segments.</summary>
		public void prepareMacroPDF()
		{
			_macro = true;
			if (PDFMacroSegmentCount < 1)
				PDFMacroSegmentCount = 1;
		}

		/// <summary>The text of the segment painted.</summary>
		public string SegmentText
		{
			get
			{
				if (!_macro)
					return PDFCode;
				int size = (PDFCode.Length + PDFMacroSegmentCount - 1) / PDFMacroSegmentCount;
				int start = Math.Min(PDFCode.Length, PDFMacroSegment * size);
				return PDFCode.Substring(start, Math.Min(size, PDFCode.Length - start));
			}
		}

		/// <summary>The symbol's modules: [row, column], true for a bar.</summary>
		public BitMatrix Encode()
		{
			Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
			hints[EncodeHintType.ERROR_CORRECTION] = PDFECLevel;
			hints[EncodeHintType.MARGIN] = 0;
			hints[EncodeHintType.PDF417_COMPACTION] = PDFMode == tCompaction.Numeric ? Compaction.NUMERIC
				: PDFMode == tCompaction.Binary ? Compaction.BYTE : Compaction.TEXT;
			hints[EncodeHintType.PDF417_DIMENSIONS] = new Dimensions(PDFColumns, PDFColumns, Math.Max(3, PDFRows), Math.Max(3, PDFMaxRows));
			if (_macro)
			{
				PDF417MacroMetadata meta = new PDF417MacroMetadata();
				meta.SegmentIndex = PDFMacroSegment;
				meta.SegmentCount = PDFMacroSegmentCount;
				meta.IsLastSegment = PDFMacroSegment == PDFMacroSegmentCount - 1;
				int[] id = PDFMacroFileId ?? new[] { 0 };
				meta.FileId = string.Join(string.Empty, Array.ConvertAll(id, i => i.ToString("000", CultureInfo.InvariantCulture)));
				hints[EncodeHintType.PDF417_MACRO_META_DATA] = meta;
			}
			return new PDF417Writer().encode(SegmentText, BarcodeFormat.PDF_417, 0, 0, hints);
		}

		/// <summary>
		/// Paints the symbol (the current segment in macro mode) at the margins. The writer gives each
		/// row of modules once; a row is PDFBarHeight high and a module PDFBarWidth wide.
		/// </summary>
		public void paintBarCode(TaxFormMacGraphics.GraphicsWrapper gw, bool first)
		{
			BitMatrix m = Encode();
			for (int y = 0; y < m.Height; y++)
			{
				int x = 0;
				while (x < m.Width)
				{
					if (!m[x, y])
					{
						x++;
						continue;
					}
					int start = x;
					while (x < m.Width && m[x, y])
						x++;
					gw.FillRect(new RectangleF(PDFLeftMargin + start * PDFBarWidth, PDFTopMargin + y * PDFBarHeight, (x - start) * PDFBarWidth, PDFBarHeight));
				}
			}
		}
	}
}
