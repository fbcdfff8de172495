using ZenleRex.TaxEngine2014;

namespace ZenleRex.Forms
{
	/// <summary>
	/// The federal form set. Its registry holds the forms the front end's links and lists name:
	/// moving expenses (T1M), T777, T776, T2042, the T2124 and its three other pages, the FS3
	/// attachment (S21), the T1163 and lines 117-118 and line 110 forms, and the T1135 attachment
	/// forms, one per part of the T1135 that a return may have to attach (the seven part flags of
	/// the T1 table).
	/// </summary>
	public class ZenleRexFedForms : ZenleRexForms
	{
		private ZenleRexForm[] forms;

		public ZenleRexFedForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
			string[,] named =
			{
				{ "T1M", "Moving expenses", "Frais de déménagement" },
				{ "T777", "Employment expenses", "Dépenses d'emploi" },
				{ "T776", "Rental income", "Revenus de location" },
				{ "T2042", "Farming income", "Revenus d'agriculture" },
				{ "T2124", "Business income", "Revenus d'entreprise" },
				{ "T2124_1", "Business expenses", "Dépenses d'entreprise" },
				{ "T2124_2", "Business income: details", "Revenus d'entreprise : détails" },
				{ "T2124_3", "Business income: part 2", "Revenus d'entreprise : partie 2" },
				{ "S21", "Capital gains: details", "Gains en capital : détails" },
				{ "t1163", "T1163", "T1163" },
				{ "Lines117and118", "Lines 117 and 118", "Lignes 117 et 118" },
				{ "Line110Form", "Line 110", "Ligne 110" },
			};
			int count = named.GetLength(0);
			forms = new ZenleRexForm[count + 7];
			for (int i = 0; i < count; i++)
			{
				forms[i] = new ZenleRexForm(i, named[i, 0], named[i, 1], named[i, 2], named[i, 1], named[i, 2]);
			}
			for (int i = 0; i < 7; i++)
			{
				forms[count + i] = new ZenleRexT1135AttachForm(count + i, (i + 1).ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		public override ZenleRexForm[] AllForms
		{
			get { return forms; }
		}
	}
}
