using System;
using System.Linq;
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
            return TaxReturnTests.NewOntarioReturn(sin);
        }

        private static void Close(TaxEngineManager mgr)
        {
            TaxReturnTests.Close(mgr);
        }

        [Fact]
        public void TotalIncomeCountsEachIncomeLineOnce()
        {
            TaxEngineManager mgr = NewReturn(300000001);
            try
            {
                Assert.Equal(50000, mgr.GetValue("UserIncome", "FZ"), 2);     // line 150
                mgr.SetData("UserT4RSP", A.FI.M(3658), 0, 1000.0);   // T4RSP: line 129
                mgr.SetData("UserT4E", A.FI.M(4422), 0, 2000.0);     // T4E: line 119
                mgr.RefreshReturn();
                Assert.Equal(1000, mgr.GetValue("UserIncome", "Line129"), 2);
                Assert.Equal(2000, mgr.GetValue("UserIncome", "Line119"), 2);
                Assert.Equal(53000, mgr.GetValue("UserIncome", "FZ"), 2);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void EmploymentExpensesOfTheT777ReachLine229()
        {
            TaxEngineManager mgr = NewReturn(300000002);
            try
            {
                mgr.SetData("T777", "L8810", 0, 1000.0);
                mgr.SetData("T777", "L8862", 0, 500.0);
                mgr.RefreshReturn();
                Assert.Equal(1500, mgr.GetValue("T777", "L9368"), 2);
                Assert.Equal(1500, mgr.GetValue("UserNetIncome", "Line229"), 2);
                Assert.Equal(48500, mgr.GetValue("UserNetIncome", "Line236"), 2);
                Assert.Contains("300000002", mgr.GetProcessor("T777", 0).GetBarCode());
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void MinimumTaxReplacesBasicFederalTax()
        {
            TaxEngineManager mgr = NewReturn(300000003);
            try
            {
                // 15 % of the basic personal (11,138) and Canada employment (1,127) amounts
                Assert.Equal(1839.75, mgr.GetValue("UserFederalTax", "Line350"), 2);
                mgr.SetData("T691", "Q", 0, 200000.0);   // an addition to taxable income for minimum tax
                mgr.RefreshReturn();
                Assert.IsType<TaxFormT691Processor>(mgr.GetProcessor("T691", 0));
                // 15 % of the adjusted taxable income (50,000 + 200,000) over the 40,000 exemption, less the credits
                Assert.Equal(31500 - 1839.75, mgr.GetValue("UserNetFederalTax", "Line417"), 2);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void TuitionOfTheT2202ReachesLine323()
        {
            TaxEngineManager mgr = NewReturn(300000004);
            try
            {
                mgr.SetData("T2202", A.FI.M(4925), 0, 6000.0);   // tuition fees
                mgr.SetData("T2202", A.FI.M(15305), 0, 8);      // full-time months
                mgr.RefreshReturn();
                // 6,000 + 8 months x (400 + 65)
                Assert.Equal(9720, mgr.GetValue("UserFederalTax", "Line323"), 2);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void RrspDeductionReachesLine208()
        {
            TaxEngineManager mgr = NewReturn(300000005);
            try
            {
                mgr.SetData("UserSchedule7", "B", 0, 5000.0);
                mgr.SetData("UserSchedule7", "U", 0, 7000.0);
                mgr.RefreshReturn();
                // The amount claimed is held to the contributions (line 11).
                Assert.Equal(5000, mgr.GetValue("UserNetIncome", "Line208"), 2);
                Assert.Equal(45000, mgr.GetValue("UserNetIncome", "Line236"), 2);

                // A contribution deducted by the employer raises the limit, and the amount can be claimed.
                mgr.SetData("RRSP1Details", A.FI.M(29875), 0, 2000.0);
                mgr.SetData("UserSchedule7", "U", 0, 7000.0);
                mgr.RefreshReturn();
                Assert.Equal(7000, mgr.GetValue("UserNetIncome", "Line208"), 2);
                Assert.Equal(43000, mgr.GetValue("UserNetIncome", "Line236"), 2);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void SpouseAmountIsReducedByTheSpousesNetIncome()
        {
            TaxEngineManager mgr = NewReturn(300000006);
            try
            {
                mgr.SetData(TaxEngineManager.RETURN_ID, "MaritalStatus", TaxEngineManager.meritalMarriedString);
                mgr.SetData(TaxEngineManager.RETURN_ID, "SpouceNetIncome", 3000.0);
                mgr.RefreshReturn();
                Assert.Equal(11138 - 3000, mgr.GetValue("UserFederalTax", "Line303"), 2);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void ChildCareOfTheHigherIncomeSpouseIsClearedWithoutAReason()
        {
            TaxEngineManager mgr = NewReturn(300000009);
            try
            {
                mgr.SetData(TaxEngineManager.RETURN_ID, "MaritalStatus", TaxEngineManager.meritalMarriedString);
                mgr.SetData(TaxEngineManager.RETURN_ID, "SpouceNetIncome", 90000.0);
                mgr.SetData("Dependant", "fname", 0, "Ann");
                mgr.SetData("Dependant", "dob", 0, "20100101");
                mgr.SetData("DependExp", "fname", 0, "Ann");
                mgr.SetData("DependExp", "exp", 0, 3000.0);
                mgr.RefreshReturn();
                // The lower-income filer claims the 3,000 (under the 7,000 limit of a child under 7).
                Assert.Equal(3000, mgr.GetValue("UserT778", "LineB9"), 2);

                // The spouse's income falls below the filer's, and no part C box is checked: nothing is claimed.
                mgr.SetData(TaxEngineManager.RETURN_ID, "SpouceNetIncome", 3000.0);
                mgr.RefreshReturn();
                Assert.Equal(0, mgr.GetValue("UserT778", "LineB9"), 2);
                Assert.Equal(0, mgr.GetValue("UserInfo", "LineB9"), 2);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void PaperReturnBarcodeCarriesTheReturnsLines()
        {
            TaxEngineManager mgr;
            TaxProcessor processor = TaxReturnTests.NewReturn("ON", 300000007, out mgr);
            try
            {
                TaxReturnTests.EnterEmploymentIncome(mgr, 50000);
                string data = processor.GenBarCodeData();
                Assert.StartsWith("300000007", data);
                Assert.Contains("15050000", data);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void ValidationMessagesGiveTheirText()
        {
            TaxEngineManager mgr = NewReturn(300000008);
            try
            {
                mgr.SetData(TaxEngineManager.RETURN_ID, "DateOfBirth", "19700231");
                Assert.Contains("Incorrect date format", mgr.NetfileEfileHandler.ValidateForNetfile().Cast<string>());   // its MSGID comment

                // A postal code of another province: a message whose MSGID has no comment gives its identifier.
                mgr.SetData(TaxEngineManager.RETURN_ID, "DateOfBirth", "19700315");
                mgr.SetData(TaxEngineManager.RETURN_ID, "PostalCode", "V5K0A1");
                Assert.Contains("InvalidPCForProv", mgr.NetfileEfileHandler.ValidateForNetfile().Cast<string>());
            }
            finally
            {
                Close(mgr);
            }
        }
    }
}
