using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace App.Fields
{
	/// <summary>The blocks of a report page or of a template, with the page's orientation and size.</summary>
	public interface IBlockList : IEnumerable
	{
		bool BE { get; }

		int TE { get; }

		int EY { get; }

		int Add(ReportItem item);

		void Remove(ReportItem item);

		void IY(string fileName, FormHost host, int page);
	}

	/// <summary>
	/// A page of blocks. IY reads one page of a template file (.dat): text lines of '|'-separated
	/// values, '#' starting a comment:
	///   page|portrait|width|height
	///   band|x|y|w|h|name|field
	///   label|x|y|w|h|column|text            (column: Single or MarriedFilingJointly)
	///   child|x|y|w|h|form|field|index
	///   field|x|y|w|h|form|field|index|format (summary: the same)
	/// Each band holds the blocks of its page that lie inside it.
	/// </summary>
	public class BlockList : IBlockList
	{
		private readonly List<ReportItem> items = new List<ReportItem>();

		public BlockList()
		{
		}

		public BlockList(bool portrait, int width, int height)
		{
			BE = portrait;
			TE = width;
			EY = height;
		}

		public bool BE { get; private set; }

		public int TE { get; private set; }

		public int EY { get; private set; }

		public int Add(ReportItem item)
		{
			items.Add(item);
			return items.Count - 1;
		}

		public void Remove(ReportItem item)
		{
			items.Remove(item);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		public void IY(string fileName, FormHost host, int page)
		{
			string path = fileName.Replace('\\', Path.DirectorySeparatorChar);
			List<ReportItem> read = new List<ReportItem>();
			int current = -1;
			foreach (string line in File.ReadAllLines(path))
			{
				if (line.Trim().Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
				{
					continue;
				}

				string[] p = line.Split('|');
				if (p[0] == "page")
				{
					current++;
					if (current == page)
					{
						BE = bool.Parse(p[1]);
						TE = Number(p[2]);
						EY = Number(p[3]);
					}

					continue;
				}

				if (current == page)
				{
					read.Add(Read(p));
				}
			}

			foreach (ReportItem item in read)
			{
				BandBlock band = item as BandBlock;
				if (band == null)
				{
					continue;
				}

				foreach (ReportItem other in read)
				{
					if (!(other is BandBlock) && other.TX(new Bounds(band.X, band.Y), new Bounds(band.W, band.H)))
					{
						band.PI.Add(other);
					}
				}
			}

			items.AddRange(read);
		}

		private static ReportItem Read(string[] p)
		{
			ReportItem item;
			switch (p[0])
			{
				case "band":
					item = new BandBlock { GK = p[5], AI = p[6] };
					break;
				case "label":
					item = new LabelBlock { IV = (FilingStatus)Enum.Parse(typeof(FilingStatus), p[5]), HJ = p[6] };
					break;
				case "child":
					item = new ChildItem { GK = p[5], HK = p[6], FV = Number(p[7]) };
					break;
				case "field":
					item = new FieldItem { GK = p[5], HK = p[6], FV = Number(p[7]), ZK = p[8] };
					break;
				case "summary":
					item = new SummaryItem { GK = p[5], HK = p[6], FV = Number(p[7]), ZK = p[8] };
					break;
				default:
					throw new InvalidDataException("Unknown block: " + p[0]);
			}

			item.X = Number(p[1]);
			item.Y = Number(p[2]);
			item.W = Number(p[3]);
			item.H = Number(p[4]);
			return item;
		}

		private static int Number(string text)
		{
			return int.Parse(text, CultureInfo.InvariantCulture);
		}
	}
}
