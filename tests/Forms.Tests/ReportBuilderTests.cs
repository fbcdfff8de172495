using System.Collections;
using System.Data;
using System.Linq;
using App.Fields;
using Xunit;

namespace Forms.Tests
{
	public class ReportBuilderTests
	{
		[Fact]
		public void ScheduleLongerThanAPageContinuesOnASecondPage()
		{
			DataSet data = new DataSet();
			DataTable form = data.Tables.Add("Schedule X");
			form.Columns.Add("a0", typeof(double));
			form.Rows.Add(12.5);
			ReportBuilder builder = new ReportBuilder(new FormHost(data));

			DataTable layout = builder.CreateEmptyTable("Schedule X");
			builder.AddLabelRow(layout, "Heading", "", "", "");
			for (int i = 0; i < 79; i++)
			{
				builder.AddLabelRow(layout, "Line " + i, "a" + i, "x", i % 2 == 0 ? StringTable.M(1116) : StringTable.M(1126));
			}

			builder.AddScheduleRows(layout, "Schedule X", "600");
			ArrayList pages = builder.Pages;

			Assert.Equal(2, pages.Count);
			var first = ((IBlockList)pages[0]).Cast<ReportItem>().ToList();
			var second = ((IBlockList)pages[1]).Cast<ReportItem>().ToList();
			var labels = first.Concat(second).OfType<LabelBlock>().Select(l => l.HJ).ToList();
			Assert.Equal(new[] { "Heading" }.Concat(Enumerable.Range(0, 79).Select(i => "Line " + i)), labels);

			// the heading has no value; each line's value field sits in its marked column, bound to its field
			var values = first.Concat(second).OfType<ChildItem>().Where(c => c.GK == "Schedule X").ToList();
			Assert.Equal(79, values.Count);
			Assert.Equal("a1", values[1].HK);
			Bounds location = new Bounds(), size = new Bounds();
			values[0].EK(ref location, ref size);
			int firstColumn = location.L;
			values[1].EK(ref location, ref size);
			Assert.True(location.L > firstColumn);

			// the second page starts again at the top, and the last page gets the closing blocks
			LabelBlock topOfSecond = second.OfType<LabelBlock>().First();
			topOfSecond.EK(ref location, ref size);
			Assert.True(location.M < 100);
			Assert.Equal(600, size.L);
			Assert.Contains(second.OfType<ChildItem>(), c => c.GK == "Return");
			Assert.DoesNotContain(first.OfType<ChildItem>(), c => c.GK == "Return");
		}

		[Fact]
		public void SectionsListOnlyRowsWithAValueAndSkipEmptySections()
		{
			DataSet data = new DataSet();
			data.Tables.Add(Section(StringTable.M(1584), 0.0, 250.0, 0.0004, -12.0));
			data.Tables.Add(Section(StringTable.M(1769), 0.0));
			ReportBuilder builder = new ReportBuilder(new FormHost(data));

			builder.RenderSections();

			var items = ((IBlockList)builder.Pages[0]).Cast<ReportItem>().ToList();
			Assert.Equal(new[] { "row 1", "row 3" }, items.OfType<LabelBlock>().Select(l => l.HJ).Where(t => t.StartsWith("row")));
			Assert.Equal(new[] { 1, 3 }, items.OfType<ChildItem>().Where(c => c.GK == StringTable.M(1584)).Select(c => c.FV));
			// one header row (both columns) and one section title (both columns): the empty section adds none
			Assert.Equal(2, items.OfType<LabelBlock>().Count(l => l.HJ == StringTable.M(3071)));
			Assert.Equal(2, items.OfType<LabelBlock>().Count(l => l.HJ == StringTable.M(1607)));
			Assert.DoesNotContain(items.OfType<LabelBlock>(), l => l.HJ == StringTable.M(1792));
		}

		[Fact]
		public void SummaryRowsLongerThanAPageContinueOnASecondPage()
		{
			ReportBuilder builder = new ReportBuilder(new FormHost(new DataSet()));
			EntryList entries = new EntryList();
			for (int i = 0; i < 60; i++)
			{
				entries.Add(new Entry { Source = StringTable.M(3167), Summary = "Schedule X", Body = "a" + i, Year = 1, Id = "Row " + i, Title = "Row " + i, Author = "" });
			}

			builder.RenderRowsWithSummary("", "", "Summary", entries);
			ArrayList pages = builder.Pages;

			// the title takes 55 and each row 30 of the page's 1500: 49 rows fit, the other 11
			// start again at the top of a second page
			Assert.Equal(2, pages.Count);
			Assert.Equal(49, ((IBlockList)pages[0]).Cast<ReportItem>().OfType<BandBlock>().Count());
			var second = ((IBlockList)pages[1]).Cast<ReportItem>().ToList();
			Assert.Equal(11, second.OfType<BandBlock>().Count());
			Bounds location = new Bounds(), size = new Bounds();
			second.OfType<FieldItem>().First().EK(ref location, ref size);
			Assert.True(location.M < 100);
		}

		[Fact]
		public void ScheduleThatMustPrintKeepsItsZeroBand()
		{
			DataSet data = new DataSet();
			data.Tables.Add("Form 1120S-L Continuation").Columns.Add("L1", typeof(double));
			data.Tables["Form 1120S-L Continuation"].Rows.Add(0.0);
			data.Tables.Add("Schedule X").Columns.Add("a1", typeof(double));
			data.Tables["Schedule X"].Rows.Add(0.0);
			string file = System.IO.Path.GetTempFileName();
			System.IO.File.WriteAllLines(file, new[]
			{
				"page|true|1275|1650",
				"band|50|200|600|25|Form 1120S-L Continuation|L1",
				"label|60|202|300|20|Single|Continuation line",
				"band|50|300|600|25|Schedule X|a1",
				"label|60|302|300|20|Single|Schedule X line",
			});
			ReportBuilder builder = new ReportBuilder(new FormHost(data));

			builder.Paginate(file);
			System.IO.File.Delete(file);

			// both bands are zero: the schedule that must always print keeps its band, the other drops
			var labels = ((IBlockList)builder.Pages[0]).Cast<ReportItem>().OfType<LabelBlock>().Select(l => l.HJ).ToList();
			Assert.Contains("Continuation line", labels);
			Assert.DoesNotContain("Schedule X line", labels);
		}

		private static DataTable Section(string name, params double[] values)
		{
			DataTable table = new DataTable(name);
			table.Columns.Add(StringTable.M(1512), typeof(double));
			table.Columns.Add(StringTable.M(1546), typeof(int));
			table.Columns.Add(StringTable.M(1562), typeof(string));
			for (int i = 0; i < values.Length; i++)
			{
				table.Rows.Add(values[i], i, "row " + i);
			}

			return table;
		}
	}
}
