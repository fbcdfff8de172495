namespace ZenleRex.Graphics
{
	/// <summary>A point on a printed page, in page units.</summary>
	public struct STPoint
	{
		public int X;
		public int Y;

		public STPoint(int x, int y)
		{
			X = x;
			Y = y;
		}
	}

	/// <summary>
	/// A rectangle of a printed page (from StartPoint to EndPoint) searched for barcode lines;
	/// AcceptedRow is the row offset the search accepts there.
	/// </summary>
	public class BarCodeSpace
	{
		public STPoint StartPoint;
		public STPoint EndPoint;
		public int AcceptedRow;

		public BarCodeSpace(STPoint startPoint, STPoint endPoint) : this(startPoint, endPoint, 0)
		{
		}

		public BarCodeSpace(STPoint startPoint, STPoint endPoint, int acceptedRow)
		{
			StartPoint = startPoint;
			EndPoint = endPoint;
			AcceptedRow = acceptedRow;
		}
	}
}
