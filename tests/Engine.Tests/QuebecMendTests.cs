using System;
using Xunit;
using ZenleRex.TaxEngine2014;

namespace Engine.Tests
{
    /// <summary>Quebec TP-1 jobs driven as in TaxReturnTests: a Quebec return, its slips, a refresh.</summary>
    public class QuebecMendTests
    {
        static QuebecMendTests()
        {
            TaxEngineNLS.InitAllMessages();
        }

        [Fact]
        public void SurtaxWorksheetIsClearedWhenIncomeFallsBelowItsThreshold()
        {
            TaxEngineManager mgr;
            TaxReturnTests.NewReturn("QC", 300000011, out mgr);
            try
            {
                TaxQCDataRep qc = (TaxQCDataRep)mgr.VM;
                TaxReturnTests.EnterEmploymentIncome(mgr, 150000);
                double line299 = mgr.GetValue(qc.TP_D, "Line299");
                Assert.True(line299 > 100970);
                // 1.75 % of the part of line 299 above 100,970.
                double surtax = Math.Round((line299 - 100970) * 0.0175, 2, MidpointRounding.AwayFromZero);
                Assert.Equal(surtax, mgr.GetValue(qc.TP_GR, "L4001_5"), 2);

                TaxReturnTests.EnterEmploymentIncome(mgr, 50000);
                Assert.True(mgr.GetValue(qc.TP_D, "Line299") <= 100970);
                Assert.Equal(0, mgr.GetValue(qc.TP_D, "Line400_1"), 2);
                Assert.Equal(0, mgr.GetValue(qc.TP_GR, "L4001_5"), 2);
            }
            finally
            {
                TaxReturnTests.Close(mgr);
            }
        }

        [Fact]
        public void DocumentControlNumberReadsBackAsSet()
        {
            TaxEngineManager mgr;
            QuebecTaxProcessor processor = (QuebecTaxProcessor)TaxReturnTests.NewReturn("QC", 300000012, out mgr);
            string stored = ApplicationStorage.GetProperty("QC_DCN_NO");
            try
            {
                processor.DCN_Number = 123456;
                Assert.Equal(123456, processor.DCN_Number);
                // The Quebec file takes the number and moves it on by one, as its writer does.
                int first = processor.DCN_Number++;
                Assert.Equal(123456, first);
                Assert.Equal(123457, processor.DCN_Number);
            }
            finally
            {
                ApplicationStorage.SetProperty("QC_DCN_NO", stored ?? "");
                TaxReturnTests.Close(mgr);
            }
        }
    }
}
