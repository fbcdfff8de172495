using System;
using System.Collections.Specialized;
using System.IO;
using Xunit;
using ZenleRex.TaxEngine2014;

// The engine keeps its open returns in static state (TaxApplication), as the front ends do.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Engine.Tests
{
    /// <summary>
    /// Jobs of the engine driven the way a front end drives them (004 TaxReturnsMgr): a return
    /// is made through TaxApplication, its header and slips are entered through the manager, and
    /// the processor recalculates on the manager's change events.
    /// </summary>
    public class TaxReturnTests
    {
        internal const int ValidSin = 46454286;

        internal sealed class Progress : NetfileProgress
        {
            public int Steps;
            public void NewStep() { Steps++; }
        }

        static TaxReturnTests()
        {
            TaxEngineNLS.InitAllMessages();
        }

        /// <summary>A new return for a province with its header filled in, then its processor.</summary>
        internal static TaxProcessor NewReturn(string province, int sin, out TaxEngineManager mgr)
        {
            mgr = TaxApplication.NewReturn(true);
            mgr.ProvinceCode = province;
            mgr.SetData(TaxEngineManager.RETURN_ID, "FirstName", "Jean");
            mgr.SetData(TaxEngineManager.RETURN_ID, "LastName", "Roy" + sin);
            mgr.SetData(TaxEngineManager.RETURN_ID, "DateOfBirth", "19700315");
            mgr.SetData(TaxEngineManager.RETURN_ID, "MaritalStatus", "6");
            mgr.SetData(TaxEngineManager.RETURN_ID, "Language", "E");
            mgr.SetData(TaxEngineManager.RETURN_ID, "StreetNumb", "12");
            mgr.SetData(TaxEngineManager.RETURN_ID, "StreetName", "Main");
            mgr.SetData(TaxEngineManager.RETURN_ID, "City", "Town");
            mgr.SetData(TaxEngineManager.RETURN_ID, "PostalCode", "K1A0B1");
            mgr.SetData(TaxEngineManager.RETURN_ID, "ProvTerr", province);
            mgr.SIN = sin;
            TaxProcessor processor = TaxApplication.CreateProcessor(mgr, true);
            TaxApplication.Activate(sin);
            return processor;
        }

        /// <summary>Employment income as a T4 slip, box 14 (the engine names that column by its hidden string 4422).</summary>
        internal static void EnterEmploymentIncome(TaxEngineManager mgr, double amount)
        {
            mgr.SetData("T4", A.FI.M(4422), 0, amount);
            mgr.SetData("T4", "Line10", 0, mgr.ProvSymbol);
            // The front end refreshes the return after a slip is entered (004 FormRefresher).
            mgr.RefreshReturn();
        }

        internal static void Close(TaxEngineManager mgr)
        {
            mgr.CloseDb();
            mgr.Close();
        }

        /// <summary>An Ontario return with a T4 of 50,000, refreshed.</summary>
        internal static TaxEngineManager NewOntarioReturn(int sin)
        {
            TaxEngineManager mgr;
            NewReturn("ON", sin, out mgr);
            EnterEmploymentIncome(mgr, 50000);
            return mgr;
        }

        [Fact]
        public void FederalTaxFollowsEmploymentIncome()
        {
            TaxEngineManager mgr;
            NewReturn("ON", 100000001, out mgr);
            try
            {
                EnterEmploymentIncome(mgr, 50000);
                Assert.Equal(50000, mgr.GetValue("UserIncome", "Line101"), 2);
                double tax = mgr.GetValue("UserTaxResult", "Line420");
                // 15 % up to 43,953 and 22 % above, less the basic personal and other credits.
                Assert.InRange(tax, 4000, 8000);

                EnterEmploymentIncome(mgr, 80000);
                Assert.True(mgr.GetValue("UserTaxResult", "Line420") > tax + 4000);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Theory]
        [InlineData("NL", typeof(NewfoundlandTaxProcessor), 5195.74)]
        [InlineData("PE", typeof(PEITaxProcessor), 6244.83)]
        [InlineData("NS", typeof(NovascotiaTaxProcessor), 6416.21)]
        [InlineData("NB", typeof(NewBrunswickTaxProcessor), 5955.11)]
        [InlineData("ON", typeof(OntarioTaxProcessor), 3956.68)]
        [InlineData("MB", typeof(ManitobaTaxProcessor), 6059.03)]
        [InlineData("SK", typeof(SaskatchewanTaxProcessor), 5242.46)]
        [InlineData("AB", typeof(AlbertaTaxProcessor), 4221.3)]
        [InlineData("BC", typeof(BCTaxProcessor), 3127.97)]
        [InlineData("YT", typeof(YukonTaxProcessor), 3783.89)]
        [InlineData("NT", typeof(NWTTaxProcessor), 3279.1)]
        [InlineData("NU", typeof(NunavutTaxProcessor), 2439.69)]
        public void ProvincialTaxIsComputedByTheProvincesProcessor(string province, Type processorType, double tax)
        {
            TaxEngineManager mgr;
            TaxProcessor processor = NewReturn(province, 200000000 + province[0] * 100 + province[1], out mgr);
            try
            {
                Assert.IsType(processorType, processor);
                EnterEmploymentIncome(mgr, 60000);
                // 2014 brackets and rates on 60,000 of taxable income, less the basic personal credit
                // (Ontario adds its health premium).
                Assert.Equal(tax, mgr.GetValue("UserTaxResult", "Line428"), 0);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void QuebecReturnComputesTheTP1()
        {
            TaxEngineManager mgr;
            TaxProcessor processor = NewReturn("QC", 300000001, out mgr);
            try
            {
                Assert.IsType<QuebecTaxProcessor>(processor);
                EnterEmploymentIncome(mgr, 50000);
                TaxQCDataRep qc = (TaxQCDataRep)mgr.VM;
                Assert.Equal(50000, mgr.GetValue(qc.TP_D, "Line101"), 2);
                // 16 % up to 41,495 and 20 % above, less the basic personal amount credit.
                Assert.InRange(mgr.GetValue(qc.TP_D, "Line401"), 5000, 9000);
                // A Quebec resident's federal tax carries the Quebec abatement.
                Assert.True(mgr.GetValue("UserTaxResult", "Line440") > 0);
            }
            finally
            {
                Close(mgr);
            }
        }

        [Fact]
        public void SavedReturnLoadsBackWithTheSameValues()
        {
            string file = Path.Combine(Path.GetTempPath(), "engine-test-" + Guid.NewGuid().ToString("N") + ".s21");
            TaxEngineManager mgr = TaxApplication.NewReturn(true);
            mgr.ProvinceCode = "QC";
            mgr.SetData(TaxEngineManager.RETURN_ID, "FirstName", "Jean");
            mgr.SIN = 400000001;
            mgr.SetData("T4", "Line14", 0, 45000.5);
            mgr.SetData("T4", "Line14", 1, 1200.0);
            mgr.NM(new TaxQCDataRep(), mgr.SIN, true);
            mgr.SetData(((TaxQCDataRep)mgr.VM).TP_D, "Line101", 0, 46200.5);
            mgr.LinkReturns(400000002);
            try
            {
                SQLiteDbDriver driver = new SQLiteDbDriver(file, mgr.Password);
                driver.CreateNewDb();
                mgr.SaveAsToDb(driver);
                Assert.True(mgr.DataSaved);
                Close(mgr);

                SQLiteDbDriver reader = new SQLiteDbDriver(file);
                reader.Open();
                var users = reader.ListUsers(null);
                Assert.Single(users);
                Assert.Equal(400000001, users[0].SIN);
                int id = TaxApplication.Load(reader, users[0]);
                Assert.Equal(id, TaxApplication.Activate(400000001));
                TaxEngineManager loaded = TaxApplication.CurrentEngineManager;
                Assert.Equal("Jean", loaded.GetString(TaxEngineManager.RETURN_ID, "FirstName"));
                Assert.Equal("QC", loaded.ProvSymbol);
                Assert.True(loaded.IsLinkedReturns);
                Assert.Equal(400000002, loaded.SpouseSIN);
                Assert.Equal(2, loaded.RowCount("T4"));
                Assert.Equal(45000.5, loaded.GetValue("T4", "Line14"), 2);
                Assert.Equal(1200.0, loaded.GetValue("T4", "Line14", 1), 2);
                // The Quebec data comes back when the Quebec processor gives the return its data set.
                loaded.NM(new TaxQCDataRep(), loaded.SIN, false);
                Assert.Equal(46200.5, loaded.GetValue(((TaxQCDataRep)loaded.VM).TP_D, "Line101"), 2);
                Close(loaded);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void StoreRefusesAFileThatIsNoTaxFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "engine-test-" + Guid.NewGuid().ToString("N") + ".s21");
            File.WriteAllText(file, "this is not a tax file, this is not a tax file, this is not a tax file, and more text");
            try
            {
                Exception e = Assert.ThrowsAny<Exception>(() => new SQLiteDbDriver(file).Open());
                Assert.Contains("Cannot open database", e.Message);
                Assert.Throws<IOException>(() => new SQLiteDbDriver(file).CreateNewDb());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void StoreKeepsColumnsThatDifferOnlyInCase()
        {
            string file = Path.Combine(Path.GetTempPath(), "engine-test-" + Guid.NewGuid().ToString("N") + ".s21");
            try
            {
                System.Data.DataTable table = new System.Data.DataTable("PWS");
                table.Columns.Add("Line7", typeof(double));
                table.Columns.Add("line7", typeof(double));
                table.Columns.Add("rownum", typeof(string));
                table.Rows.Add(1.5, 2.5, "a");
                table.Rows.Add(3.0, 4.0, "b");
                SQLiteDbDriver driver = new SQLiteDbDriver(file);
                driver.CreateNewDb();
                driver.SaveTable(table, 7);
                driver.Close();

                System.Data.DataTable loaded = table.Clone();
                SQLiteDbDriver reader = new SQLiteDbDriver(file);
                reader.Open();
                reader.LoadTable(loaded, 7);
                reader.Close();
                Assert.Equal(2, loaded.Rows.Count);
                Assert.Equal(2.5, (double)loaded.Rows[0]["line7"]);
                Assert.Equal(3.0, (double)loaded.Rows[1]["Line7"]);
                Assert.Equal("b", loaded.Rows[1]["rownum"]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void FederalNetfileFileIsWritten()
        {
            string file = Path.Combine(Path.GetTempPath(), "engine-test-" + Guid.NewGuid().ToString("N") + ".tax");
            TaxEngineManager mgr;
            // A nine-digit SIN: the file writer gives a leading zero back only to SINs starting 01 or 08.
            NewReturn("ON", 130692544, out mgr);
            try
            {
                // The province of residence on December 31 (UserInfo "97MOY"), which the file states.
                mgr.SetData(TaxEngineManager.RETURN_ID, "97MOY", "ON");
                EnterEmploymentIncome(mgr, 50000);
                NetfileEfileHandlerInterface handler = mgr.NetfileEfileHandler;
                Assert.NotNull(handler);
                handler.ProcessNetfileOnlyLines();
                handler.GenNetFile(file, new Progress());
                handler.PostProcessNetfile();
                string text = File.ReadAllText(file);
                Assert.Contains("130692544", text);
                // Line 101, written in cents.
                Assert.Contains("5000000", text);
            }
            finally
            {
                Close(mgr);
                File.Delete(file);
            }
        }

        [Fact]
        public void QuebecNetfileFileIsWritten()
        {
            string file = Path.Combine(Path.GetTempPath(), "engine-test-" + Guid.NewGuid().ToString("N") + ".xml");
            TaxEngineManager mgr;
            NewReturn("QC", ValidSin, out mgr);
            try
            {
                EnterEmploymentIncome(mgr, 50000);
                NetfileEfileHandlerInterface handler = mgr.NetfileEfileHandler;
                handler.ProcessNetfileOnlyLines();
                handler.GenQCNetFile(file, new Progress(), false);
                handler.PostProcessNetfile();
                string text = File.ReadAllText(file);
                // A TP-1 return file (checked against its schema before it is written) for this SIN; its
                // amounts come from the Quebec field map (RP_QC.data), which holds no lines here.
                Assert.Contains("<TP1D", text);
                Assert.Contains("046454286", text);
            }
            finally
            {
                Close(mgr);
                File.Delete(file);
            }
        }

        [Fact]
        public void ReturnFailingNetfileValidationIsRefused()
        {
            TaxEngineManager mgr;
            NewReturn("ON", ValidSin, out mgr);
            try
            {
                EnterEmploymentIncome(mgr, 50000);
                // The engine's own first check is the date of birth (a SIN is checked by the front end's wizard, not here).
                mgr.SetData(TaxEngineManager.RETURN_ID, "DateOfBirth", "19700231");
                StringCollection errors = mgr.NetfileEfileHandler.ValidateForNetfile();
                Assert.True(errors.Contains(TaxEngineNLS.ErrorMessage(MSGID.DOB_NOT_VALID)));

                mgr.SetData(TaxEngineManager.RETURN_ID, "DateOfBirth", "19700315");
                Assert.Empty(mgr.NetfileEfileHandler.ValidateForNetfile());

                // A postal code of another province (V: British Columbia) for an Ontario return.
                mgr.SetData(TaxEngineManager.RETURN_ID, "PostalCode", "V5K0A1");
                Assert.True(mgr.NetfileEfileHandler.ValidateForNetfile().Contains(TaxEngineNLS.ErrorMessage(MSGID.InvalidPCForProv)));
            }
            finally
            {
                Close(mgr);
            }
        }
    }
}
