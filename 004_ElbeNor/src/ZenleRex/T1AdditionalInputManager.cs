using System.Globalization;
using ZenleRex.Graphics;

namespace ZenleRex
{
	public delegate void ProcessShowInfoHandler(string[,] info);
	public delegate void ProcessShowInfo2Handler(string[,] info, int side);

	/// <summary>
	/// Asks the amounts a form line needs beside the form. Each Show_ call hands the window a table of
	/// fields, one row each: { label key, table, column, row }. The window (MainWindow) shows them in
	/// an AdditionInfo sheet, which writes the answers back to the engine. The lines 104 (foreign
	/// employment income), 207, 232 and the T778 earned income go to the input columns the engine adds
	/// into those lines (UserT1Line104.W, UserNetIncome.D and Line232_10, UserT778.LineB6_3).
	/// </summary>
	public static class T1AdditionalInputManager
	{
		public static event ProcessShowInfoHandler ProcessShowInfo;
		public static event ProcessShowInfo2Handler ProcessShowInfo2;

		private static void Show(string table, string column, int row)
		{
			ProcessShowInfoHandler h = ProcessShowInfo;
			if (h != null)
				h(new string[,] { { table + "." + column, table, column, row.ToString(CultureInfo.InvariantCulture) } });
		}

		private static void Show(string table, string column)
		{
			Show(table, column, 0);
		}

		private static void ShowSide(string table, string column, int side)
		{
			ProcessShowInfo2Handler h = ProcessShowInfo2;
			if (h != null)
				h(new string[,] { { table + "." + column, table, column, "0" } }, side);
		}

		/// <summary>
		/// Button ids of the forms that open an additional-input sheet; false for any other id.
		/// </summary>
		public static bool ShowAdditionalInfo(string toForm)
		{
			switch (toForm)
			{
				case TaxForm.ForeignIncome: Show_ForeignInc(); return true;
				case TaxForm.SpouseIncome: Show_SpouceInc(); return true;
				case TaxForm.PuorCapGainForm: Show_PiorCapitalGains(); return true;
				case TaxForm.T778EarnedIncomeLink: Show_T778EarnedIncome(); return true;
			}
			return false;
		}

		public static void Show_SpouceInc() { Show(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderSpouseIncome); }
		public static void Show_ForeignInc() { ShowSide("UserT1Line104", "W", 0); }
		public static void Show_ForeignBInc() { ShowSide(T1.ID, "Line135F", 0); }
		public static void Show_BusInc(int row) { Show("T2124", "Line135", row); }
		public static void Show_L8230(int row) { Show("T2124", "L8230", row); }
		public static void Show_TP128L246(int row) { Show("TP128", "Line246", row); }
		public static void Show_TP128L346(int row) { Show("TP128", "Line346", row); }
		public static void Show_T936Line11() { Show("T936", "Line11"); }
		public static void Show_T936Line12() { Show("T936", "Line12"); }
		public static void Show_T778EarnedIncome() { Show("UserT778", "LineB6_3"); }
		public static void Show_T777_Line25() { Show("T777", "Line25"); }
		public static void Show_T1163_L9896() { Show("T1163", "L9896"); }
		public static void Show_T1032LineM() { Show("T1032", "LineM"); }
		public static void Show_SK_SPP() { Show("SKSpp", "Amount"); }
		public static void Show_PiorCapitalGains() { Show(T1.ID, "PriorCapGain"); }
		public static void Show_Netfile5347() { Show(T1.ID, "Line5347"); }
		public static void Show_LoggingInc() { Show("TP1", "LoggingInc"); }
		public static void Show_Line129() { Show(T1.ID, "Line129"); }
		public static void Show_Line207() { Show("UserNetIncome", "D"); }
		public static void Show_Line212() { Show(T1.ID, "Line212"); }
		public static void Show_Line232() { Show("UserNetIncome", "Line232_10"); }
		public static void Show_Line249() { Show(T1.ID, "Line249"); }
		public static void Show_Line251() { Show(T1.ID, "Line251"); }
		public static void Show_Line252() { Show(T1.ID, "Line252"); }
		public static void Show_Line256() { Show(T1.ID, "Line256"); }
		public static void Show_Line364() { Show(T1.ID, "Line364"); }
		public static void Show_L6835() { Show(T1.ID, "L6835"); }
		public static void Show_FS10Line1() { Show("FS10", "Line1"); }
		public static void Show_FS10Line3() { Show("FS10", "Line3"); }
		public static void Show_FS10Line9() { Show("FS10", "Line9"); }
		public static void Show_FS10Line379() { Show("FS10", "Line379"); }
	}
}
