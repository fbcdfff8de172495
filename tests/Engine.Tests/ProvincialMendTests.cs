using System.Linq;
using Xunit;
using ZenleRex.TaxEngine2014;

namespace Engine.Tests
{
    /// <summary>
    /// Provincial and Quebec lines a recalculation or check must follow from the input: each
    /// return is made and refreshed as the front end does (TaxReturnTests).
    /// </summary>
    public class ProvincialMendTests
    {
        static ProvincialMendTests()
        {
            TaxEngineNLS.InitAllMessages();
        }

        [Fact]
        public void TP128CarriesTheRentalLineM1()
        {
            TaxEngineManager mgr;
            TaxReturnTests.NewReturn("QC", 700000002, out mgr);
            try
            {
                TaxReturnTests.EnterEmploymentIncome(mgr, 50000);
                // The rental statement's line M1 is carried to the TP-128 work line 4017 as entered.
                mgr.SetData("T776P1", "Gross1", 0, 12000.0);
                mgr.SetData("T776P1", "M1", 0, 1500.0);
                mgr.RefreshReturn();
                Assert.Equal(1500, mgr.GetValue("TPT4007CALC", "L4017"), 2);
            }
            finally
            {
                TaxReturnTests.Close(mgr);
            }
        }

        [Fact]
        public void NewBrunswickLowIncomeCreditClaimedByBothSpousesIsRefused()
        {
            TaxEngineManager mgr, spouse;
            TaxReturnTests.NewReturn("NB", 700000004, out spouse);
            TaxReturnTests.NewReturn("NB", 700000003, out mgr);
            try
            {
                mgr.LinkReturns(spouse.SIN);
                spouse.LinkReturns(mgr.SIN);
                mgr.SetData(TaxEngineManager.RETURN_ID, "PostalCode", "E1A0A1");   // a New Brunswick postal code
                TaxReturnTests.EnterEmploymentIncome(mgr, 20000);
                // Both spouses check the low-income credit box (a box counts as checked when it holds its column name).
                mgr.SetData("P428", "LowTax", "LowTax");
                spouse.SetData("P428", "LowTax", "LowTax");
                mgr.RefreshReturn();
                Assert.Contains(TaxEngineNLS.ErrorMessage(MSGID.NBLowIncomeCredit), mgr.NetfileEfileHandler.ValidateForNetfile().Cast<string>());
            }
            finally
            {
                TaxReturnTests.Close(mgr);
                TaxReturnTests.Close(spouse);
            }
        }
    }
}
