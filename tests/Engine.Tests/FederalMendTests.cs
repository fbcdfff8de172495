using Xunit;
using ZenleRex.TaxEngine2014;

namespace Engine.Tests
{
    /// <summary>
    /// The federal processor's results on plain returns, entered through the manager as a form
    /// page enters them, then the front end's refresh.
    /// </summary>
    public class FederalMendTests
    {
        static FederalMendTests()
        {
            TaxEngineNLS.InitAllMessages();
        }

        [Fact]
        public void AverageRateIsZeroWithoutTaxableIncome()
        {
            TaxEngineManager mgr;
            TaxReturnTests.NewReturn("ON", 400000001, out mgr);
            try
            {
                mgr.RefreshReturn();
                Assert.Equal(0, mgr.GetValue("UserTaxableIncome", "Line260"), 2);
                // no tax on no income: the rate is 0, not 0 / 0
                Assert.Equal(0, mgr.GetValue("UserTaxResult", "AvrRate"), 2);
            }
            finally
            {
                TaxReturnTests.Close(mgr);
            }
        }

        [Fact]
        public void BracketGridKeepsOnlyTheBracketOfTheIncome()
        {
            TaxEngineManager mgr = TaxReturnTests.NewOntarioReturn(400000002);
            try
            {
                // 6,593 on the first 43,953, and 22 % of the 6,047 above it
                Assert.Equal(7923.34, mgr.GetValue("UserFederalTax", "Line8_2"), 2);
                TaxReturnTests.EnterEmploymentIncome(mgr, 30000);
                // 15 % of 30,000; the second bracket's figures are cleared
                Assert.Equal(4500, mgr.GetValue("UserFederalTax", "Line8_1"), 2);
                Assert.Equal(4500, mgr.GetValue("UserFederalTax", "Line8"), 2);
                Assert.Equal(0, mgr.GetValue("UserFederalTax", "Line4_2"), 2);
                Assert.Equal(0, mgr.GetValue("UserFederalTax", "Line8_2"), 2);
            }
            finally
            {
                TaxReturnTests.Close(mgr);
            }
        }

        [Fact]
        public void Schedule7Line17SubtractsTheExemptionOnce()
        {
            TaxEngineManager mgr = TaxReturnTests.NewOntarioReturn(400000003);
            try
            {
                mgr.SetData("UserSchedule7", "B", 0, 5000.0);   // contributions
                mgr.SetData("UserSchedule7", "R", 0, 1000.0);   // line 2 exemption
                mgr.SetData("UserSchedule7", "U", 0, 2000.0);   // amount claimed
                mgr.RefreshReturn();
                // line 15: 2,000 claimed + 1,000 exempt; line 17: 5,000 - 3,000
                Assert.Equal(3000, mgr.GetValue("UserNetIncome", "Line208"), 2);
                Assert.Equal(2000, mgr.GetValue("UserSchedule7", "ZK"), 2);
            }
            finally
            {
                TaxReturnTests.Close(mgr);
            }
        }

        [Fact]
        public void DeceasedFilerWithoutL1136OrEntryDateIsCalculated()
        {
            TaxEngineManager mgr = TaxReturnTests.NewOntarioReturn(400000004);
            try
            {
                mgr.SetData(TaxEngineManager.RETURN_ID, "DateOfDeath", "20140615");
                TaxReturnTests.EnterEmploymentIncome(mgr, 40000);
                // 15 % of 40,000, all in the first bracket
                Assert.Equal(6000, mgr.GetValue("UserFederalTax", "Line8_1"), 2);
            }
            finally
            {
                TaxReturnTests.Close(mgr);
            }
        }
    }
}
