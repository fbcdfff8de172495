using System.IO;
using ElbeNor;
using MonoMac.AppKit;
using MonoMac.Foundation;
using Xunit;
using ZenleRex;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine2014;

namespace ElbeNor.Tests
{
	/// <summary>The start and the return jobs: new return through the wizard, amounts, save, close and open.</summary>
	[Collection("app")]
	public class ReturnTests
	{
		private readonly MacApp _app;

		public ReturnTests(MacApp app)
		{
			_app = app;
		}

		[Fact]
		public void Start_RunsTheLaunchAndAwakeFromNib()
		{
			Assert.IsType<MainWindow>(_app.Window);
			Assert.NotNull(_app.Window.TaxFileExplorer);
			Assert.Empty(Directory.GetFiles(_app.Home, "ApplicationCrash*"));
			Assert.Empty(Directory.GetFiles(_app.Home, "Exception*"));
		}

		[Fact]
		public void NewReturn_WizardWritesTheHeaderAndTheEngineComputesTheBalance()
		{
			int before = _app.Window.TaxFileExplorer.ReturnsCount;
			_app.NewReturn("Anne", "Roy", "123456782", TaxFormMacAppStrings.ON);

			Assert.Equal(before + 1, _app.Window.TaxFileExplorer.ReturnsCount);
			Assert.Equal("Anne", _app.Engine.GetString(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderFirstName));
			Assert.Equal(123456782, _app.Engine.SIN);
			Assert.Equal(TaxFormMacAppStrings.ON, _app.Engine.GetString(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderTaxClientProvince));
			Assert.IsType<OntarioTaxProcessor>(MacApp.Outlet<TaxProcessor>(_app.Window, "_taxProcessor"));

			// Employment income with no tax deducted: a balance is owed.
			_app.EnterEmploymentIncome(60000.0);
			Assert.Equal(60000.0, _app.Engine.GetValue("UserIncome", "Line101"));
			Assert.True(_app.Engine.GetValue("UserTaxResult", "Line485") > 0);
		}

		[Fact]
		public void NewReturn_BadSinKeepsTheWizardFromFinishing()
		{
			int before = _app.Window.TaxFileExplorer.ReturnsCount;
			int alerts = _app.Alerts.Count;
			_app.NewReturn("Bob", "Lee", "123456789", TaxFormMacAppStrings.QC);
			Assert.True(_app.Alerts.Count > alerts);
			// The wizard refused the number, so nothing was added.
			Assert.Equal(before, _app.Window.TaxFileExplorer.ReturnsCount);
		}

		[Fact]
		public void SaveCloseOpen_GivesTheReturnBack()
		{
			_app.NewReturn("Carl", "Dubois", "123456790", TaxFormMacAppStrings.AB);
			_app.EnterEmploymentIncome(42000.0);
			string file = _app.SaveAs("carl.sti");
			Assert.True(File.Exists(file));
			Assert.True(_app.Engine.DataSaved);

			int count = _app.Window.TaxFileExplorer.ReturnsCount;
			_app.Window.CloseReturn();
			Assert.Equal(count - 1, _app.Window.TaxFileExplorer.ReturnsCount);

			_app.Then(panel => ((NSOpenPanel)panel).Url = new NSUrl(file));
			MacApp.Click(_app.Window, "ToolBarOpen:");
			Assert.Equal(count, _app.Window.TaxFileExplorer.ReturnsCount);
			Assert.Equal(123456790, _app.Engine.SIN);
			Assert.Equal("Dubois", _app.Engine.GetString(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderLastName));
			Assert.Equal(42000.0, _app.Engine.GetValue("UserIncome", "Line101"));
		}

		[Fact]
		public void Password_FailedRewriteKeepsTheOldPasswordAndSaysSo()
		{
			_app.NewReturn("Ida", "Moreau", "123456998", TaxFormMacAppStrings.ON);
			string file = _app.SaveAs("ida.sti");
			// A folder stands where the rewrite puts its temporary copy (Mono copies into a folder,
			// so one of the return's name waits inside it), and the rewrite fails.
			Directory.CreateDirectory(Path.Combine(file + ".tmp", "ida.sti"));
			int alerts = _app.Alerts.Count;
			_app.Then(w =>
			{
				MacApp.Type(MacApp.Outlet<NSSecureTextField>(_app.Window, "_passText1"), "s3cret");
				MacApp.Type(MacApp.Outlet<NSSecureTextField>(_app.Window, "_passText2"), "s3cret");
				MacApp.Click(_app.Window, "PassOKClicked:");
			});
			MacApp.Click(NSApplication.SharedApplication.Delegate, "SetPassword:");
			Assert.Equal(0, _app.StepsLeft);
			Assert.Equal(alerts + 1, _app.Alerts.Count);
			Assert.Equal(string.Empty, _app.Engine.Password);
		}

		[Fact]
		public void Open_CancelledOrRefusedLeavesTheCurrentReturn()
		{
			_app.NewReturn("Lea", "Bond", "123456949", TaxFormMacAppStrings.ON);
			_app.EnterEmploymentIncome(21000.0);
			// A file that is not a return is picked: it asks for a password, the user cancels.
			string notes = Path.Combine(_app.Home, "notes.sti");
			File.WriteAllText(notes, "not a return");
			_app.Then(panel => ((NSOpenPanel)panel).Url = new NSUrl(notes));
			_app.Then(w => MacApp.Click(_app.Window, "PassGetCancelClicked:"));
			MacApp.Click(_app.Window, "ToolBarOpen:");

			// Open again and Cancel: the open panel is the only window shown.
			int shown = 0;
			System.EventHandler count = (s, e) => shown++;
			NSApplication.SharedApplication.ModalSessionStarted += count;
			_app.Then(panel => { });
			MacApp.Click(_app.Window, "ToolBarOpen:");
			NSApplication.SharedApplication.ModalSessionStarted -= count;
			Assert.Equal(1, shown);

			// Close, saving when asked: the return has no file yet, so Save As asks for one.
			string file = Path.Combine(_app.Home, "lea.sti");
			_app.Then(panel => ((NSSavePanel)panel).Url = new NSUrl(file));
			_app.Window.CloseReturn();
			Assert.True(File.Exists(file));
		}

		[Fact]
		public void RecentReturn_OpensFromTheStartWindowAndTheFileMenu()
		{
			_app.NewReturn("Dina", "Gagnon", "123456774", TaxFormMacAppStrings.ON);
			_app.EnterEmploymentIncome(38000.0);
			_app.SaveAs("dina.sti");
			// Quit and start again: the saved return is first on the start window and in the File menu.
			NSApplication.SharedApplication.Terminate(null);
			_app.Start();

			MacApp.Outlet<NSButton>(_app.Window, "_return1Bnt").PerformClick(null);
			Assert.Equal("Gagnon", _app.Engine.GetString(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderLastName));
			Assert.Equal(38000.0, _app.Engine.GetValue("UserIncome", "Line101"));

			_app.Window.CloseReturn();
			MacApp.Outlet<NSMenuItem>(NSApplication.SharedApplication.Delegate, "_recent1").PerformClick(null);
			Assert.Equal(1, _app.Window.TaxFileExplorer.ReturnsCount);
			Assert.Equal("Gagnon", _app.Engine.GetString(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderLastName));
			Assert.Equal(38000.0, _app.Engine.GetValue("UserIncome", "Line101"));
		}
	}
}
