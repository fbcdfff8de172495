using System;
using Xunit;
using ZenleRex.TaxEngine2014;

namespace Engine.Tests
{
    /// <summary>
    /// Each form's result reaching its T1 line: a 2014 Ontario return with a T4 of 50,000, the
    /// form's input entered through the manager as a form page enters it, then the front end's
    /// refresh.
    /// </summary>
    public class T1LineTests
    {
        static T1LineTests()
        {
            TaxEngineNLS.InitAllMessages();
        }

        private static TaxEngineManager NewReturn(int sin)
        {
            TaxEngineManager mgr;
            TaxReturnTests.NewReturn("ON", sin, out mgr);
            TaxReturnTests.EnterEmploymentIncome(mgr, 50000);
            return mgr;
        }

        private static void Close(TaxEngineManager mgr)
        {
            mgr.CloseDb();
            mgr.Close();
        }

        [Fact]
        public void TotalIncomeCountsEachIncomeLineOnce()
        {
            TaxEngineManager mgr = NewReturn(300000001);
            try
            {
                Assert.Equal(50000, mgr.GetValue("UserIncome", "FZ"), 2);
                mgr.SetData("UserT4RSP", A.FI.M(3658), 0, 1000.0);   // T4RSP: line 129
                mgr.SetData("UserT4E", A.FI.M(4422), 0, 2000.0);     // T4E: line 119
                mgr.RefreshReturn();
                Assert.Equal(1000, mgr.GetValue("UserIncome", "Line129"), 2);
                Assert.Equal(2000, mgr.GetValue("UserIncome", "Line119"), 2);
                Assert.Equal(53000, mgr.GetValue("UserIncome", "FZ"), 2);       // line 150
            }
            finally
            {
                Close(mgr);
            }
        }
    }
}
