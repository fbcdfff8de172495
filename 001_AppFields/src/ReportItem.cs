using System.Collections.Generic;

namespace App.Fields
{
	/// <summary>A point or a size on a report page, in page pixels: L across, M down.</summary>
	public struct Bounds
	{
		public int L;
		public int M;

		public Bounds(int l, int m)
		{
			L = l;
			M = m;
		}
	}

	/// <summary>A block placed on a report page.</summary>
	public abstract class ReportItem
	{
		internal int X;
		internal int Y;
		internal int W;
		internal int H;

		/// <summary>Gives the block's position and size.</summary>
		public void EK(ref Bounds location, ref Bounds size)
		{
			location = new Bounds(X, Y);
			size = new Bounds(W, H);
		}

		/// <summary>Whether the block lies wholly inside the rectangle at location with the given size.</summary>
		public bool TX(Bounds location, Bounds size)
		{
			return X >= location.L && Y >= location.M && X + W <= location.L + size.L && Y + H <= location.M + size.M;
		}

		/// <summary>Moves the block up.</summary>
		public void HX(int distance)
		{
			Y -= distance;
		}

		/// <summary>Moves the block down.</summary>
		public void OX(int distance)
		{
			Y += distance;
		}

		/// <summary>A copy of the block.</summary>
		public virtual ReportItem BX()
		{
			return (ReportItem)MemberwiseClone();
		}
	}

	/// <summary>
	/// A band: a row template named GK, printed when field AI of form GK has a value, holding the
	/// blocks that lie inside it (PI).
	/// </summary>
	public class BandBlock : ReportItem
	{
		private List<ReportItem> children = new List<ReportItem>();

		public string GK { get; set; }

		public string AI { get; set; }

		public List<ReportItem> PI
		{
			get { return children; }
		}

		/// <summary>A copy of the band with copies of its blocks.</summary>
		public override ReportItem BX()
		{
			BandBlock copy = (BandBlock)base.BX();
			copy.children = new List<ReportItem>();
			foreach (ReportItem child in children)
			{
				copy.children.Add(child.BX());
			}

			return copy;
		}
	}

	/// <summary>A text block (HJ) of one of the two columns (IV); BJ is its top.</summary>
	public class LabelBlock : ReportItem
	{
		public string HJ { get; set; }

		public FilingStatus IV { get; set; }

		public float BJ
		{
			get { return Y; }
		}
	}

	/// <summary>A block that shows field HK of form GK, copy FV; DN marks it placed by pagination.</summary>
	public class ChildItem : ReportItem
	{
		public string GK { get; set; }

		public string HK { get; set; }

		public int FV { get; set; }

		public bool DN { get; set; }
	}

	/// <summary>A value field of a listing row; ZK is its format.</summary>
	public class FieldItem : ChildItem
	{
		public string ZK { get; set; }
	}

	/// <summary>The value field of a summary row.</summary>
	public class SummaryItem : FieldItem
	{
	}
}
