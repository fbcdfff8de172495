using System;
using System.Collections.Specialized;
using System.IO;
using ElbeNor;
using MonoMac.AppKit;
using MonoMac.Foundation;
using MonoMac.ObjCRuntime;
using Xunit;
using ZenleRex;
using ZenleRex.Graphics;

namespace ElbeNor.Tests
{
	/// <summary>The jobs on an open return: NETFILE, dependants, marital status, T1135.</summary>
	[Collection("app")]
	public class JobTests
	{
		private readonly MacApp _app;

		public JobTests(MacApp app)
		{
			_app = app;
		}

		[Fact]
		public void Netfile_WizardWritesTheFileToSend()
		{
			_app.NewReturn("Dan", "Smith", "123456808", TaxFormMacAppStrings.ON);
			_app.EnterEmploymentIncome(30000.0);
			// The mailing address and the province of residence on December 31, typed on the T1
			// identification area (the form fields write them to the header).
			_app.Engine.SetData(TaxFormCommon.HeaderTable, "StreetNumb", "12");
			_app.Engine.SetData(TaxFormCommon.HeaderTable, "StreetName", "Main");
			_app.Engine.SetData(TaxFormCommon.HeaderTable, "City", "Ottawa");
			_app.Engine.SetData(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderTaxClientPostalCode, "K1A0B1");
			_app.Engine.SetData(TaxFormCommon.HeaderTable, "97MOY", "ON");
			_app.SaveAs("dan.sti");
			string sent = null;
			_app.AnswerAlert(0);	// the reminder of the identification asked: Yes
			_app.Then(w =>
			{
				NetfileWizard wizard = (NetfileWizard)MacApp.ControllerOf(w);
				NSButton next = MacApp.Outlet<NSButton>(wizard, "_nextButton");
				// Transmission options: generate the file only (no transmission to the CRA from here).
				MacApp.Outlet<NSButtonCell>(wizard, "_transOptRadioGenOnly").PerformClick(null);
				for (int i = 0; i < 15 && !next.Hidden; i++)
				{
					string path = MacApp.Outlet<NSTextField>(wizard, "_craNetfileReadyFilePath").StringValue;
					if (path.Length > 0)
						sent = path;
					// The information page keeps Next off until the user confirms the details.
					if (MacApp.Outlet<NSView>(wizard, "_infoChgPage").Superview != null)
					{
						MacApp.Outlet<NSButton>(wizard, "_infoChgConfirmCheck").State = NSCellStateValue.On;
						MacApp.Click(wizard, "InfoChgConfirmCheck:");
					}
					// The prompts page keeps Next off until each question shown is answered: No.
					for (int p = 1; MacApp.Outlet<NSView>(wizard, "_prmtPage").Superview != null && p <= 5
						&& MacApp.Outlet<NSTextField>(wizard, "_prmtMsg" + p).StringValue.Length > 0; p++)
					{
						NSMatrix answers = new NSMatrix();
						NSButtonCell no = new NSButtonCell { Tag = p };
						answers.SelectCell(no);
						no.State = NSCellStateValue.On;
						Assert.True(NSApplication.SharedApplication.SendAction(new Selector("PrmtNo:"), wizard, answers));
					}
					Assert.True(next.Enabled, MacApp.Outlet<NSTextField>(wizard, "_subtitleLbl").StringValue);
					MacApp.Click(wizard, "NextClicked:");
				}
				MacApp.Click(wizard, "FinishClicked:");
			});
			MacApp.Click(_app.Window, "ToolBarNetfile:");

			Assert.NotNull(sent);
			Assert.True(File.Exists(sent));
			Assert.Contains("123456808", File.ReadAllText(sent));
		}

		[Fact]
		public void Dependants_AddThenRemove()
		{
			_app.NewReturn("Eve", "Martin", "123456816", TaxFormMacAppStrings.BC);
			int rows = _app.Engine.RowCount(TaxCst.TaxFormXMLList.DEPENDANT_INFO);
			_app.Then(w =>
			{
				GenericDialog dialog = (GenericDialog)MacApp.ControllerOf(w);
				DependantInfo info = MacApp.Outlet<DependantInfo>(dialog, "_client");
				_app.Then(panel =>
				{
					MacApp.Type(MacApp.Outlet<NSTextField>(info, "_depFirstName"), "Zoe");
					MacApp.Type(MacApp.Outlet<NSTextField>(info, "_depLastName"), "Martin");
					MacApp.Click(info, "DepOKBnt:");
				});
				MacApp.Click(info, "AddBnt:");
				MacApp.Click(dialog, "okClicked:");
			});
			MacApp.Click(_app.Window, "ToolBarDependants:");
			Assert.Equal("Zoe", _app.Engine.GetString(TaxCst.TaxFormXMLList.DEPENDANT_INFO, TaxCst.TaxFormXMLElements.CHILD_FIRST_NAME, 0));

			_app.Then(w =>
			{
				GenericDialog dialog = (GenericDialog)MacApp.ControllerOf(w);
				DependantInfo info = MacApp.Outlet<DependantInfo>(dialog, "_client");
				MacApp.Outlet<NSArrayController>(info, "_depArrayControler").SelectionIndex = 0;
				MacApp.Click(info, "NameListSelection:");
				MacApp.Click(info, "RemoveBnt:");
				MacApp.Click(dialog, "okClicked:");
			});
			MacApp.Click(_app.Window, "ToolBarDependants:");
			Assert.Equal(string.Empty, _app.Engine.GetString(TaxCst.TaxFormXMLList.DEPENDANT_INFO, TaxCst.TaxFormXMLElements.CHILD_FIRST_NAME, 0));
		}

		[Fact]
		public void Dependants_AddressIsOpenForOneLivingElsewhere()
		{
			_app.NewReturn("Ned", "Hart", "123456972", TaxFormMacAppStrings.ON);
			_app.Then(w =>
			{
				GenericDialog dialog = (GenericDialog)MacApp.ControllerOf(w);
				DependantInfo info = MacApp.Outlet<DependantInfo>(dialog, "_client");
				_app.Then(panel =>
				{
					MacApp.Type(MacApp.Outlet<NSTextField>(info, "_depFirstName"), "Ola");
					MacApp.Type(MacApp.Outlet<NSTextField>(info, "_depLastName"), "Hart");
					MacApp.Click(info, "DepOKBnt:");
				});
				MacApp.Click(info, "AddBnt:");
				MacApp.Outlet<NSArrayController>(info, "_depArrayControler").SelectionIndex = 0;
				MacApp.Click(info, "NameListSelection:");
				// The dependant does not live with the taxpayer: the address is asked for.
				MacApp.Outlet<NSButton>(info, "_notLivingWithTP").State = NSCellStateValue.On;
				MacApp.Click(info, "NotLivingTPCheck:");
				Assert.True(MacApp.Outlet<NSTextField>(info, "_address").Enabled);
				MacApp.Type(MacApp.Outlet<NSTextField>(info, "_address"), "5 Elm St");
				MacApp.Click(dialog, "okClicked:");
			});
			MacApp.Click(_app.Window, "ToolBarDependants:");
			Assert.Equal("5 Elm St", _app.Engine.GetString(TaxCst.TaxFormXMLList.DEPENDANT_INFO, TaxCst.TaxFormXMLElements.CHILD_ADDRESS, 0));

			bool enabled = false;
			_app.Then(w =>
			{
				GenericDialog dialog = (GenericDialog)MacApp.ControllerOf(w);
				DependantInfo info = MacApp.Outlet<DependantInfo>(dialog, "_client");
				MacApp.Outlet<NSArrayController>(info, "_depArrayControler").SelectionIndex = 0;
				MacApp.Click(info, "NameListSelection:");
				enabled = MacApp.Outlet<NSTextField>(info, "_address").Enabled;
				MacApp.Click(dialog, "okClicked:");
			});
			MacApp.Click(_app.Window, "ToolBarDependants:");
			Assert.True(enabled);
		}

		[Fact]
		public void MaritalStatus_WidowedRecordsTheDateOfDeath()
		{
			_app.NewReturn("Fay", "Ng", "123456824", TaxFormMacAppStrings.ON);
			_app.Engine.SetData(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderMaritalStatus, 0, TaxFormCommon.MarryWidowed);
			_app.Then(w =>
			{
				MaritalStatusChange sheet = (MaritalStatusChange)MacApp.ControllerOf(w);
				MacApp.Outlet<NSButton>(sheet, "checkBoxWidow").State = NSCellStateValue.On;
				MacApp.Outlet<NSDatePicker>(sheet, "dateOfDeath").DateValue = (NSDate)new DateTime(2014, 8, 5);
				MacApp.Click(sheet, "okClicked:");
			});
			FormLinkHandler.GotoForm(_app.Window, null, TaxForm.MaritalStatus);

			Assert.Equal("1", _app.Engine.GetString(FormsManager.T_801.MyTable, FormsManager.T_801.W_MyCol));
			Assert.Equal("1", _app.Engine.GetString(FormsManager.T_801.MyTable, FormsManager.T_801.SurvivingSpouseWasBy6302009_MyCol));
			Assert.Equal("20140805", _app.Engine.GetString(FormsManager.L_1759.MyTable, FormsManager.L_1759.DeceasedDate_MyCol));
		}

		[Fact]
		public void MaritalStatus_DeathOnJune30IsNotAfterIt()
		{
			_app.NewReturn("Pia", "Wong", "123456964", TaxFormMacAppStrings.ON);
			_app.Engine.SetData(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderMaritalStatus, 0, TaxFormCommon.MarryWidowed);
			_app.Then(w =>
			{
				MaritalStatusChange sheet = (MaritalStatusChange)MacApp.ControllerOf(w);
				MacApp.Outlet<NSButton>(sheet, "checkBoxWidow").State = NSCellStateValue.On;
				// the picker's value carries the time of day it was picked at
				MacApp.Outlet<NSDatePicker>(sheet, "dateOfDeath").DateValue = (NSDate)new DateTime(2014, 6, 30, 15, 20, 0);
				MacApp.Click(sheet, "okClicked:");
			});
			FormLinkHandler.GotoForm(_app.Window, null, TaxForm.MaritalStatus);

			Assert.Equal("0", _app.Engine.GetString(FormsManager.T_801.MyTable, FormsManager.T_801.SurvivingSpouseWasBy6302009_MyCol));
			Assert.Equal("20140630", _app.Engine.GetString(FormsManager.L_1759.MyTable, FormsManager.L_1759.DeceasedDate_MyCol));
		}

		[Fact]
		public void MaritalStatus_NoLongerWidowedDropsTheChildCareClaim()
		{
			_app.NewReturn("Rae", "Wong", "123456980", TaxFormMacAppStrings.ON);
			_app.Engine.SetData(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderMaritalStatus, 0, TaxFormCommon.MarryWidowed);
			// widowed on August 5, the surviving parent's child-care claim ticked earlier
			_app.Engine.SetData(FormsManager.T_801.MyTable, FormsManager.T_801.W_MyCol, "1");
			_app.Engine.SetData(FormsManager.L_1759.MyTable, FormsManager.L_1759.DeceasedDate_MyCol, 0, "20140805");
			_app.Engine.SetData(FormsManager.T_778.MyTable, FormsManager.T_778.IsQSurvingSpouseParentWithDepen_MyCol, "1");
			_app.Then(w =>
			{
				MaritalStatusChange sheet = (MaritalStatusChange)MacApp.ControllerOf(w);
				MacApp.Outlet<NSButton>(sheet, "checkBoxWidow").State = NSCellStateValue.Off;
				MacApp.Click(sheet, "CheckWidowed:");
				MacApp.Click(sheet, "okClicked:");
			});
			FormLinkHandler.GotoForm(_app.Window, null, TaxForm.MaritalStatus);

			Assert.Equal("0", _app.Engine.GetString(FormsManager.T_801.MyTable, FormsManager.T_801.W_MyCol));
			Assert.Equal("0", _app.Engine.GetString(FormsManager.T_778.MyTable, FormsManager.T_778.IsQSurvingSpouseParentWithDepen_MyCol));
		}

		[Fact]
		public void T1135_PrintListsItsPages()
		{
			_app.NewReturn("Gil", "Ortiz", "123456832", TaxFormMacAppStrings.ON);
			_app.Engine.SetData("T1", "foreignPropFlag", 0, 1);
			_app.Then(w => MacApp.Click(MacApp.ControllerOf(w), "printClicked:"));
			_app.Window.FileT1135Form();

			PrintHelperView view = MacApp.Outlet<PrintHelperView>(_app.Window, "_printHelperView");
			StringCollection pages = MacApp.Outlet<StringCollection>(view, "_printFormList");
			Assert.True(pages.Contains("T1T1135PDFP1"));
			Assert.True(pages.Contains("T1T1135PDFP4"));		// foreign property declared
			Assert.False(pages.Contains("T1T1135PDFP5"));
		}
	}
}
