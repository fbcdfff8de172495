using System.Collections.Specialized;
using A;
using ZenleRex.Forms;
using ZenleRex.TaxEngine2014;
using Xunit;

namespace Forms.Tests
{
	public class QuebecFormsTests
	{
		static QuebecFormsTests()
		{
			TaxEngineNLS.InitAllMessages();
		}

		[Fact]
		public void QuebecPrintListFollowsTheReturn()
		{
			TaxEngineManager mgr = TaxApplication.NewReturn(true);
			mgr.ProvinceCode = "QC";
			mgr.SetData(TaxEngineManager.RETURN_ID, "ProvTerr", "QC");
			mgr.SIN = 300000101;
			// as the front end's TaxReturnsMgr.CreateTaxProcessor makes a Quebec return's processor
			TaxProcessor processor = new QuebecTaxProcessor(mgr, mgr.ID, true);
			ZenleRexQCForms forms = new ZenleRexQCForms(mgr, null, 850, 1100);

			StringCollection before = forms.GetPrintForms(processor);
			Assert.Equal(Q.M(49110), before[0]);
			Assert.True(before.Contains(Q.M(49351)));
			Assert.False(before.Contains(Q.M(49497)));

			// an amount on schedule E's lines makes the schedule and its summary form print, in the registry's pages
			mgr.SetData("TP_E", "Line402", 1500.0);
			StringCollection after = forms.GetPrintForms(processor);
			Assert.True(after.Contains(Q.M(49497)));
			Assert.True(after.Contains(Q.M(49181)));

			StringCollection pages = new StringCollection();
			int[] copies = forms.FindForm(Q.M(49497)).AddPrintForms(pages);
			Assert.Equal(Q.M(49497) + ".xml", Assert.Single(pages));
			Assert.Equal(new[] { -1 }, copies);
		}
	}
}
