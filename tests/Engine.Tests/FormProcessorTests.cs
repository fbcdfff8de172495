using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using ZenleRex.TaxEngine2014;

namespace Engine.Tests
{
    /// <summary>
    /// Forms whose result feeds a T1 line (a TP-1 line for the Quebec forms): each is entered through
    /// the manager on a fresh Ontario or Quebec return (T4 of 50,000), the return is refreshed, and
    /// the line is checked against the form's own rules worked out by hand.
    /// </summary>
    public class FormProcessorTests
    {
        private static TaxEngineManager NewReturn(int sin)
        {
            return TaxReturnTests.NewOntarioReturn(sin);
        }

        private static void Close(TaxEngineManager mgr)
        {
            TaxReturnTests.Close(mgr);
        }

        [Fact]
        public void RentalIncomeReachesLine126()
        {
            TaxEngineManager mgr = NewReturn(600000001);
            try
            {
                // T776: gross rents 12,000 less 4,000 of expenses, no CCA: net 8,000.
                mgr.SetData("T776P1", "Gross1", 0, 12000.0);
                mgr.SetData("T776P1", "L8521", 0, 4000.0);
                mgr.RefreshReturn();
                Assert.Equal(8000, mgr.GetValue("T776P1", "L9946"), 2);
                Assert.Equal(8000, mgr.GetValue("UserIncome", "Line126"), 2);
                Assert.Equal(12000, mgr.GetValue("UserIncome", "Line160"), 2);

                // A T5013 slip's rental income (box 26) adds to the statements' net.
                mgr.SetData("T5013", "Line26", 0, 2000.0);
                mgr.RefreshReturn();
                Assert.Equal(10000, mgr.GetValue("UserIncome", "Line126"), 2);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void BusinessAndFishingIncomeReachLines135And143()
        {
            TaxEngineManager mgr = NewReturn(600000002);
            try
            {
                // T2124 business slot 0: sales 30,000 less 5,000 of expenses.
                mgr.SetData("T2124P1", "VQ", 0, 30000.0);
                mgr.SetData("T2124P1", "GB", 0, 5000.0);
                mgr.RefreshReturn();
                Assert.Equal(25000, mgr.GetValue("T2124P4", "Line63963"), 2);
                Assert.Equal(25000, mgr.GetValue("UserIncome", "Line135"), 2);

                // Fishing slot 18: 9,000 of fishing income less 1,000 of expenses.
                mgr.SetData("T2124P1", "VQ", 18, 9000.0);
                mgr.SetData("T2124P1", "IB", 18, 1000.0);
                mgr.RefreshReturn();
                Assert.Equal(8000, mgr.GetValue("UserIncome", "Line143"), 2);
                Assert.Equal(25000, mgr.GetValue("UserIncome", "Line135"), 2);

                // A T5013 slip's business income (box 35) adds to line 135.
                mgr.SetData("T5013", "Line35", 0, 700.0);
                mgr.RefreshReturn();
                Assert.Equal(25700, mgr.GetValue("UserIncome", "Line135"), 2);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void FarmingIncomeReachesLine141()
        {
            TaxEngineManager mgr = NewReturn(600000003);
            try
            {
                // T1163: 20,000 of sales less 5,000 of expenses.
                mgr.SetData("T1163P2", "L9600", 0, 20000.0);
                mgr.SetData("T1163P3", "L9760", 0, 5000.0);
                mgr.RefreshReturn();
                Assert.Equal(15000, mgr.GetValue("T1163P1", "L9946"), 2);
                Assert.Equal(15000, mgr.GetValue("UserIncome", "Line141"), 2);
                Assert.Equal(20000, mgr.GetValue("UserIncome", "Line168"), 2);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void SharesAndTheT5008SlipReachLine127()
        {
            TaxEngineManager mgr = NewReturn(600000006);
            try
            {
                // Schedule 3's shares line: proceeds 10,000, cost 6,000; a T5008 slip of the same sale.
                mgr.SetData("UserCapitalGain", "Line1311", 0, 10000.0);
                mgr.SetData("UserCapitalGain", "Line1411", 0, 6000.0);
                mgr.SetData("t5008data", "Line131", 0, 10000.0);
                mgr.SetData("t5008data", "Amount25", 0, 6000.0);
                mgr.SetData("t5008data", "Amount26", 0, 0.0);
                mgr.SetData("t5008data", "Amount34On5008", 0, 10000.0);
                mgr.SetData("t5008data", "Amount32", 0, 6000.0);
                mgr.SetData("t5008data", "Amount30", 0, 0.0);
                mgr.RefreshReturn();
                // Gain 10,000 - 6,000 = 4,000 (line 132, line H, line 197); half of it is taxable.
                Assert.Equal(4000, mgr.GetValue("UserCapitalGain", "Line132"), 2);
                Assert.Equal(4000, mgr.GetValue("UserSchedule3", "LineH"), 2);
                Assert.Equal(4000, mgr.GetValue("UserSchedule3", "Line197"), 2);
                Assert.Equal(2000, mgr.GetValue("UserIncome", "Line127"), 2);
                Assert.Equal(52000, mgr.GetValue("UserNetIncome", "Line236"), 2);   // net income rises by 2,000
                // The slip totals, on the lines the processor writes them to: proceeds 10,000, cost 6,000, net 4,000.
                Assert.Equal(10000, mgr.GetValue("UserCapitalGain", "5008Line22"), 2);
                Assert.Equal(4000, mgr.GetValue("UserCapitalGain", "5008Line26"), 2);
                Assert.Equal(10000, mgr.GetValue("UserCapitalGain", "5008Line18"), 2);
                Assert.Equal(4000, mgr.GetValue("UserCapitalGain", "5008Line19"), 2);
                Assert.Equal(6000, mgr.GetValue("UserCapitalGain", "5008Line20"), 2);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void QuebecStatementsReachScheduleLAndTheTP1()
        {
            TaxEngineManager mgr;
            TaxReturnTests.NewReturn("QC", 600000004, out mgr);
            try
            {
                TaxReturnTests.EnterEmploymentIncome(mgr, 50000);
                TaxQCDataRep qc = (TaxQCDataRep)mgr.VM;
                // TP-80 from the federal business statement: gross 30,000 (Schedule L line 12),
                // less the 5,000 expense the column map carries: net 25,000 (line 22).
                mgr.SetData("T2124P1", "VQ", 0, 30000.0);
                mgr.SetData("T2124P1", "GB", 0, 5000.0);
                mgr.RefreshReturn();
                Assert.Equal(30000, mgr.GetValue(qc.TP_L, "Line12"), 2);
                Assert.Equal(25000, mgr.GetValue(qc.TP_L, "Line22"), 2);

                // TP-128 from the federal rental statement: 12,000 of rents less 4,000 of expenses
                // (the metadata's first line), net 8,000, which the TP-128 total carries to the TP-1 data (TP_D.L28).
                mgr.SetData("T776P1", "Gross1", 0, 12000.0);
                mgr.SetData("T776P1", "L8521", 0, 4000.0);
                mgr.RefreshReturn();
                Assert.Equal(8000, mgr.GetValue(qc.TP128, "L378"), 2);
                Assert.Equal(8000, mgr.GetValue(qc.TP_D, "L28"), 2);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void QuebecNetfileFileCarriesTheStatementsAskedForByTheirOtherNames()
        {
            string file = Path.Combine(Path.GetTempPath(), "engine-test-" + Guid.NewGuid().ToString("N") + ".xml");
            TaxEngineManager mgr;
            TaxReturnTests.NewReturn("QC", TaxReturnTests.ValidSin, out mgr);
            try
            {
                TaxReturnTests.EnterEmploymentIncome(mgr, 50000);
                TaxQCDataRep qc = (TaxQCDataRep)mgr.VM;
                mgr.SetData("T2124P1", "VQ", 0, 30000.0);
                mgr.SetData(qc.TP80P1, "L28", 0, "20140101");
                mgr.SetData(qc.TP80P1, "L30", 0, "20141231");
                mgr.SetData("T776P1", "Gross1", 0, 12000.0);
                mgr.SetData("T776P1", "from", 0, "20140101");
                mgr.SetData("T776P1", "to", 0, "20141231");
                mgr.RefreshReturn();
                // The Quebec file asks for the statements under the hidden names FI.M 40 and 20955:
                // one TP-80 and one TP-128 block, and none for the 17 empty TP-80 slots.
                NetfileEfileHandlerInterface handler = mgr.NetfileEfileHandler;
                handler.ProcessNetfileOnlyLines();
                handler.GenQCNetFile(file, new TaxReturnTests.Progress(), false);
                handler.PostProcessNetfile();
                string text = File.ReadAllText(file);
                Assert.Single(Regex.Matches(text, "type=\"TP1DDeclarationFormulaire_TP1DTP_80\""));
                Assert.Single(Regex.Matches(text, "type=\"TP1DDeclarationFormulaire_TP1DTP_128\""));
                Assert.Contains("<Z8>2014-01-01</Z8>", text);
            }
            finally
            {
                Close(mgr);
                File.Delete(file);
            }
        }

        [Fact]
        public void NetfileCheckListsTheErrorsOfTheStatementsItAsksForByName()
        {
            TaxEngineManager mgr = NewReturn(600000005);
            try
            {
                // The check asks for the T2124 as "T4Data" and the T776 as "T776Data": a business and a
                // rental statement without their fiscal period are each refused.
                mgr.SetData("T2124P1", "VQ", 0, 30000.0);
                mgr.SetData("T776P1", "Gross1", 0, 12000.0);
                mgr.RefreshReturn();
                var errors = mgr.NetfileEfileHandler.ValidateForNetfile();
                string business = A.FI.M(1289168) + "1" + A.FI.M(5285);
                Assert.Contains(TaxEngineNLS.ErrorMessage1(MSGID.FiscalYearStartError, business), errors.Cast<string>());
                Assert.Contains(TaxEngineNLS.ErrorMessage1(MSGID.FiscalYearStartError, TaxFormProcessor.PART1 + 1 + TaxFormProcessor.PART3), errors.Cast<string>());
            }
            finally
            {
                Close(mgr);
            }
        }
    }
}
