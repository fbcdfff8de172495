using System.IO;
using System.Text;
using ElbeNor;
using MonoMac.AppKit;
using MonoMac.Foundation;
using Xunit;
using ZenleRex;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine2014;

namespace ElbeNor.Tests
{
	/// <summary>The menu commands, the wizard's pages and import, and the entries that reach the return.</summary>
	[Collection("app")]
	public class CommandTests
	{
		private readonly MacApp _app;

		public CommandTests(MacApp app)
		{
			_app = app;
		}

		private AppDelegate Menu
		{
			get { return (AppDelegate)NSApplication.SharedApplication.Delegate; }
		}

		[Fact]
		public void Password_EncryptsTheFileAndIsAskedOnOpen()
		{
			_app.NewReturn("Hal", "Park", "123456840", TaxFormMacAppStrings.ON);
			_app.EnterEmploymentIncome(25000.0);
			string file = _app.SaveAs("hal.sti");
			_app.Then(w =>
			{
				MacApp.Type(MacApp.Outlet<NSSecureTextField>(_app.Window, "_passText1"), "s3cret");
				MacApp.Type(MacApp.Outlet<NSSecureTextField>(_app.Window, "_passText2"), "s3cret");
				MacApp.Click(_app.Window, "PassOKClicked:");
			});
			MacApp.Click(Menu, "SetPassword:");
			byte[] head = new byte[15];
			using (FileStream f = File.OpenRead(file))
				f.Read(head, 0, head.Length);
			Assert.NotEqual("SQLite format 3", Encoding.ASCII.GetString(head));

			_app.Window.CloseReturn();
			_app.Then(panel => ((NSOpenPanel)panel).Url = new NSUrl(file));
			foreach (string typed in new[] { "wrong", "s3cret" })
				_app.Then(w =>
				{
					MacApp.Type(MacApp.Outlet<NSSecureTextField>(_app.Window, "_passGetText"), typed);
					MacApp.Click(_app.Window, "PassGetOKClicked:");
				});
			MacApp.Click(_app.Window, "ToolBarOpen:");
			Assert.Equal(0, _app.StepsLeft);
			Assert.Contains("password is invalid", MacApp.Outlet<NSTextField>(_app.Window, "_passGetMsg").StringValue);
			Assert.Equal("Park", _app.Engine.GetString(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderLastName));
			Assert.Equal(25000.0, _app.Engine.GetValue("UserIncome", "Line101"));
		}

		[Fact]
		public void Menu_ZoomItemReachesTheWindow()
		{
			NSMenuItem item = new NSMenuItem("150%") { Tag = 150, Action = new MonoMac.ObjCRuntime.Selector("Zoom:"), Target = Menu };
			item.PerformClick(null);
			Assert.Equal("150", ApplicationStorage.GetProperty(TaxFormMacAppStrings.Zoom));
			Assert.Equal(150, TaxFormComponent.ScaleFactor);
			new NSMenuItem("100%") { Tag = 100, Action = item.Action, Target = Menu }.PerformClick(null);
		}

		[Fact]
		public void ImportLastYear_CarriesTheTaxpayerAndProvince()
		{
			_app.NewReturn("Ida", "Quinn", "123456857", TaxFormMacAppStrings.ON);
			_app.EnterEmploymentIncome(18000.0);
			string file = _app.SaveAs("ida.sti");
			_app.Window.CloseReturn();

			_app.Then(panel => ((NSOpenPanel)panel).Url = new NSUrl(file));
			_app.Then(w => MacApp.Click(MacApp.Outlet<WizardController>(_app.Window, "_wizardController"), "finishClicked:"));
			if (_app.Engine.NumberOfReturns() != 0 && !_app.Engine.DataSaved)
				_app.AnswerAlert(1);	// another return left unsaved: not saved
			MacApp.Click(_app.Window, "ImportBnt:");

			Assert.Equal(0, _app.StepsLeft);
			Assert.Equal("Quinn", _app.Engine.GetString(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderLastName));
			Assert.Equal(123456857, _app.Engine.SIN);
			Assert.Equal(TaxFormMacAppStrings.ON, _app.Engine.GetString(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderTaxClientProvince));
			Assert.IsType<OntarioTaxProcessor>(MacApp.Outlet<TaxProcessor>(_app.Window, "_taxProcessor"));
			Assert.Equal(0.0, _app.Engine.GetValue("UserIncome", "Line101"));
		}

		[Fact]
		public void Wizard_SpousePageWritesTheSpouseIncome()
		{
			_app.NewReturn("Joe", "Kim", "123456865", TaxFormMacAppStrings.ON);
			_app.Engine.SetData(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderMaritalStatus, 0, TaxFormCommon.MarryMarried);
			_app.Then(w =>
			{
				WizardController wizard = (WizardController)MacApp.ControllerOf(w);
				MacApp.Click(wizard, "nextClicked:");
				WizardSpouseIncome page = Assert.IsType<WizardSpouseIncome>(wizard.CurrentPage);
				MacApp.Type(MacApp.Outlet<NSTextField>(page, "_incomeTxt"), "8000");
				MacApp.Click(wizard, "finishClicked:");
			});
			MacApp.Click(_app.Window, "ToolBarWizard:");
			Assert.Equal(0, _app.StepsLeft);
			Assert.Equal(8000.0, _app.Engine.GetValue(TagType.SpouseReturn, Tag.Wages));
		}

		[Fact]
		public void CodeList_WritesTheCodeToTheFormCell()
		{
			_app.NewReturn("Kay", "Lam", "123456873", TaxFormMacAppStrings.ON);
			_app.Then(w =>
			{
				MacApp.Type(MacApp.Outlet<NSTextField>(MacApp.ControllerOf(w), "_code"), "541510");
				MacApp.Click(MacApp.ControllerOf(w), "okClicked:");
			});
			FormLinkHandler.GotoForm(_app.Window, new TaxFormWinFormComponent { TableName = "T5013", ColumnName = "Naics", Row = 0 }, TaxForm.NAICSCode);
			Assert.Equal(0, _app.StepsLeft);
			Assert.Equal("541510", _app.Engine.GetString("T5013", "Naics", 0));
		}

		[Fact]
		public void T1Links_ShowTheirPage()
		{
			_app.NewReturn("Lou", "Moe", "123456881", TaxFormMacAppStrings.ON);
			NSTabView pages = MacApp.Outlet<NSTabView>(_app.Window, "_t1GeneralTabGroup");
			FormLinkHandler.GotoForm(_app.Window, null, TaxForm.FORM_T1D);
			Assert.Same(pages.Items[3], pages.Selected);
			FormLinkHandler.GotoForm(_app.Window, null, TaxForm.FORM_T1A);
			Assert.Same(pages.Items[0], pages.Selected);
		}

		[Fact]
		public void Validate_ListsEachMessageOnItsLine()
		{
			_app.NewReturn("May", "Ness", "123456899", TaxFormMacAppStrings.ON);
			MacApp.Click(_app.Window, "ToolBarValidate:");
			string text = MacApp.Outlet<NSTextView>(_app.Window, "_messagesTextView").TextStorage.Value;
			// No mailing address: the NETFILE checks list errors, each on a line of its own.
			Assert.StartsWith(TaxEngineNLS.ErrorMessage(MSGID.MSG_ERRORS) + "\n- ", text);
			Assert.DoesNotContain("ErrorText2", text);
		}

		[Fact]
		public void Tslips_ShowTheTableTheEngineReads()
		{
			_app.NewReturn("Ned", "Oak", "123456907", TaxFormMacAppStrings.ON);
			MacApp.Click(_app.Window, "TslipButton:", new NSButton { Tag = 5 });	// T4RSP
			TaxFormPage page = MacApp.Outlet<TaxFormScrollableCanves>(_app.Window, "panel").Pages[0];
			foreach (TaxFormWinFormComponent field in page.Components)
				if (field.ColumnName == A.FI.M(13083))	// income tax deducted
					_app.Engine.SetData(field.TableName, field.ColumnName, field.Row, 500.0);
			FormRefresher.RefreshAll();
			Assert.Equal(500.0, _app.Engine.GetValue("UserTaxResult", "Line437"));
		}

		[Fact]
		public void EntryLinks_WriteWhereTheEngineReads()
		{
			_app.NewReturn("Ola", "Park", "123456915", TaxFormMacAppStrings.ON);
			_app.EnterEmploymentIncome(40000.0);
			double tax = _app.Engine.GetValue("UserTaxResult", "Line485");
			_app.Then(w =>
			{
				GenericDialog dialog = (GenericDialog)MacApp.ControllerOf(w);
				MacApp.Type(MacApp.Outlet<NSTextField>(MacApp.Outlet<MedicalExpense>(dialog, "_client"), "_amount"), "3000");
				MacApp.Click(dialog, "okClicked:");
			});
			FormLinkHandler.GotoForm(_app.Window, null, TaxForm.MedicalExpense);
			_app.Then(w =>
			{
				AdditionInfo sheet = (AdditionInfo)MacApp.ControllerOf(w);
				MacApp.Type(sheet.Fields[0], "1000");
				MacApp.Click(sheet, "okClicked:");
			});
			FormLinkHandler.GotoForm(_app.Window, null, TaxForm.FS3ForLine207);
			FormRefresher.RefreshAll();

			Assert.Equal(0, _app.StepsLeft);
			Assert.Equal(3000.0, _app.Engine.GetValue("UserFederalTax", "Line330"));
			Assert.Equal(1000.0, _app.Engine.GetValue("UserNetIncome", "Line207"));
			Assert.True(_app.Engine.GetValue("UserTaxResult", "Line485") < tax);
		}

		[Fact]
		public void FormLinks_AddTheirFormsAndUnusedOnesClose()
		{
			_app.NewReturn("Pat", "Quay", "123456923", TaxFormMacAppStrings.ON);
			ZenleRex.Forms.ZenleRexForms federal = MacApp.Outlet<ZenleRex.Forms.ZenleRexForms>(_app.Window, "_federalForms");
			FormLinkHandler.GotoForm(_app.Window, null, TaxForm.T777Form);
			FormLinkHandler.GotoForm(_app.Window, new TaxFormBaseButton { ColumnName = "T2" }, TaxForm.T1135AT);
			Assert.True(federal.FindForm("T777").loaded);
			Assert.True(federal.FindForm("t1135s_2").loaded);

			// The T1135 part 2 page writes T1135_AT2; nothing was entered on the T777.
			_app.Engine.SetData("T1135_AT2", "Desc", 0, "Shares");
			MacApp.Click(Menu, "CloseUnusedForms:");
			Assert.False(federal.FindForm("T777").loaded);
			Assert.True(federal.FindForm("t1135s_2").loaded);
		}

		[Fact]
		public void RrspSheet_AddsTheContributionToTheDetailsTheEngineReads()
		{
			_app.NewReturn("Quin", "Reed", "123456931", TaxFormMacAppStrings.ON);
			int rows = _app.Engine.RowCount("RRSP1Details");
			_app.Then(w =>
			{
				RRSPWindow sheet = (RRSPWindow)MacApp.ControllerOf(w);
				MacApp.Type(MacApp.Outlet<NSTextField>(sheet, "_amount"), "5000");
				MacApp.Click(sheet, "addClicked:");
				MacApp.Click(sheet, "okClicked:");
			});
			MacApp.Click(_app.Window, "ToolBarRRSP:");
			Assert.Equal(0, _app.StepsLeft);
			Assert.Equal(rows + 1, _app.Engine.RowCount("RRSP1Details"));
			Assert.Equal(5000.0, _app.Engine.GetValue("UserSchedule7", "Q"));     // Schedule 7 line 1: the detail sum
		}

		[Fact]
		public void Print_AfterARecordCopyIsNoLongerInWindowMode()
		{
			_app.NewReturn("Rex", "Sato", "123456956", TaxFormMacAppStrings.ON);
			_app.SaveAs("rex.sti");
			foreach (bool records in new[] { true, false })
			{
				_app.Then(w =>
				{
					NetfileWizard wizard = (NetfileWizard)MacApp.ControllerOf(w);
					NSButton next = MacApp.Outlet<NSButton>(wizard, "_nextButton");
					MacApp.Outlet<NSButtonCell>(wizard, "_printForRecords").State = records ? NSCellStateValue.On : NSCellStateValue.Off;
					for (int i = 0; i < 10 && !next.Hidden; i++)
					{
						if (MacApp.Outlet<NSView>(wizard, "_gstIncHighPage").Superview != null)
							MacApp.Click(wizard, "GstIncHighApplyRadio:");
						MacApp.Click(wizard, "NextClicked:");
					}
					MacApp.Click(wizard, "FinishClicked:");
				});
				MacApp.Click(_app.Window, "ToolBarPrint:");
			}
			Assert.Equal(0, _app.StepsLeft);
			// No mailing address: the NETFILE checks fail, so the second print is the full, not the condensed, return.
			Assert.False(MacApp.Outlet<bool>(MacApp.Outlet<PrintHelperView>(_app.Window, "_printHelperView"), "printWindowMode"));
		}
	}
}
