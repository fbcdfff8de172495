using System;
using System.Collections.Specialized;
using System.IO;
using ElbeNor;
using MonoMac.AppKit;
using MonoMac.Foundation;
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

		[Fact(Skip = "needs the engine's federal NETFILE file (issue 4)")]
		public void Netfile_WizardWritesTheFileToSend()
		{
			_app.NewReturn("Dan", "Smith", "123456808", TaxFormMacAppStrings.ON);
			_app.EnterEmploymentIncome(30000.0);
			_app.SaveAs("dan.sti");
			string sent = null;
			_app.AnswerAlert(0);	// the reminder of the identification asked: Yes
			_app.Then(w =>
			{
				NetfileWizard wizard = (NetfileWizard)MacApp.ControllerOf(w);
				MacApp.Outlet<NSButton>(wizard, "_termCndCheck").State = NSCellStateValue.On;
				for (int i = 0; i < 15 && sent == null; i++)
				{
					string path = MacApp.Outlet<NSTextField>(wizard, "_craNetfileReadyFilePath").StringValue;
					if (path.Length > 0)
						sent = path;
					else
					{
						// The information page keeps Next off until the user confirms the details.
						MacApp.Outlet<NSButton>(wizard, "_infoChgConfirmCheck").State = NSCellStateValue.On;
						MacApp.Click(wizard, "InfoChgConfirmCheck:");
						MacApp.Click(wizard, "NextClicked:");
					}
				}
				MacApp.Click(wizard, "CancelClicked:");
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
