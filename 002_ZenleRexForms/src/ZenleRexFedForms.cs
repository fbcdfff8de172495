using ZenleRex.TaxEngine2014;

namespace ZenleRex.Forms
{
	/// <summary>
	/// The federal form set. Its registry holds the forms the first commit defines for it: the
	/// T1135 attachment forms, one per part of the T1135 that a return may have to attach
	/// (the seven part flags of the T1 table).
	/// </summary>
	public class ZenleRexFedForms : ZenleRexForms
	{
		private ZenleRexForm[] forms;

		public ZenleRexFedForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
			forms = new ZenleRexForm[7];
			for (int i = 0; i < forms.Length; i++)
			{
				forms[i] = new ZenleRexT1135AttachForm(i, (i + 1).ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		public override ZenleRexForm[] AllForms
		{
			get { return forms; }
		}
	}
}
