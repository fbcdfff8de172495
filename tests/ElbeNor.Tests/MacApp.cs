using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ElbeNor;
using MonoMac.AppKit;
using MonoMac.Foundation;
using MonoMac.ObjCRuntime;
using Xunit;
using ZenleRex.TaxEngine2014;

namespace ElbeNor.Tests
{
	/// <summary>
	/// The program started once through its own entry point (BMTaxCalculate.Main and the stand-in's
	/// launch) in a scratch home folder, and a user played on its windows: each modal session the
	/// program opens runs the next scripted step; an alert nobody scripted answers its first button.
	/// </summary>
	public sealed class MacApp : IDisposable
	{
		public readonly string Home;
		public readonly List<string> Alerts = new List<string>();
		private readonly Queue<Action<NSObject>> _steps = new Queue<Action<NSObject>>();

		public MacApp()
		{
			Home = Path.Combine(Path.GetTempPath(), "elbenor-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Home);
			Environment.SetEnvironmentVariable("HOME", Home);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, ".config"));
			// No update check leaves this machine; files go to the scratch folder.
			ApplicationStorage.SetProperty("CheckVerUpdates", "0");
			ApplicationStorage.TaxFileSaveDir = Home;
			ApplicationStorage.NetFileSaveDir = Home;
			NSApplication.SharedApplication.ModalSessionStarted += OnModal;
			Start();
		}

		/// <summary>The program's start (after a quit: its next start).</summary>
		public void Start()
		{
			typeof(MainWindow).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
		}

		/// <summary>The main window of the last start.</summary>
		public MainWindow Window
		{
			get { return ((AppDelegate)NSApplication.SharedApplication.Delegate).MainWindowController.Window; }
		}

		public TaxEngineManager Engine
		{
			get { return TaxApplication.CurrentEngineManager; }
		}

		/// <summary>Queues what the user does in the next modal window (the window or alert is handed in).</summary>
		public void Then(Action<NSObject> step)
		{
			_steps.Enqueue(step);
		}

		public int StepsLeft
		{
			get { return _steps.Count; }
		}

		private void OnModal(object sender, EventArgs e)
		{
			NSAlert alert = sender as NSAlert;
			if (alert != null)
			{
				Alerts.Add(alert.MessageText + ": " + alert.InformativeText);
				if (_alertAnswer >= 0)
					alert.Buttons[_alertAnswer].PerformClick(null);
				_alertAnswer = -1;
				return;
			}
			if (_steps.Count > 0)
				_steps.Dequeue()((NSObject)sender);
		}

		private int _alertAnswer = -1;

		/// <summary>The button the user clicks in the next alert (an alert nobody answers takes its first button).</summary>
		public void AnswerAlert(int button)
		{
			_alertAnswer = button;
		}

		/// <summary>A control of a window or view, as the nib connected it.</summary>
		public static T Outlet<T>(object owner, string name)
		{
			for (Type t = owner.GetType(); t != null; t = t.BaseType)
			{
				const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				PropertyInfo p = t.GetProperty(name, f);
				if (p != null)
					return (T)p.GetValue(owner);
				FieldInfo fi = t.GetField(name, f);
				if (fi != null)
					return (T)fi.GetValue(owner);
			}
			throw new ArgumentException(owner.GetType().Name + " has no " + name);
		}

		/// <summary>The controller that owns a modal window.</summary>
		public static NSWindowController ControllerOf(NSObject window)
		{
			return ((NSWindow)window).WindowController;
		}

		/// <summary>Sends an action (a click on a button or menu item connected to it, the sender).</summary>
		public static void Click(NSObject target, string selector, NSObject sender = null)
		{
			Assert.True(NSApplication.SharedApplication.SendAction(new Selector(selector), target, sender), selector);
		}

		public static void Type(NSTextField field, string text)
		{
			field.StringValue = text;
			field.DidChange(null);
		}

		/// <summary>
		/// Starts a new return with the toolbar's New and fills the wizard's first page as a user:
		/// name, SIN, birth date and province, then Finish.
		/// </summary>
		public void NewReturn(string first, string last, string sin, string province)
		{
			Then(w =>
			{
				WizardController wizard = Outlet<WizardController>(Window, "_wizardController");
				WizardInfoPage page = (WizardInfoPage)wizard.CurrentPage;
				Type(Outlet<NSTextField>(page, "_firstName"), first);
				Type(Outlet<NSTextField>(page, "_lastName"), last);
				Type(Outlet<NSTextField>(page, "_sin1"), sin.Substring(0, 3));
				Type(Outlet<NSTextField>(page, "_sin2"), sin.Substring(3, 3));
				Type(Outlet<NSTextField>(page, "_sin3"), sin.Substring(6, 3));
				Type(Outlet<NSTextField>(page, "_dobYear"), "1970");
				Outlet<NSPopUpButton>(page, "_dobMonth").SelectItem(4);
				Outlet<NSPopUpButton>(page, "_dobDay").SelectItem(9);
				Click(page, "InformationChanged:");
				Outlet<NSPopUpButton>(wizard, "_provinceList").SelectItem(province);
				Click(wizard, "finishClicked:");
				// A page that refused its entries keeps Finish off: the user cancels.
				if (((NSWindow)w).IsVisible)
					Click(wizard, "cancelClicked:");
			});
			// The program first asks to save a return left unsaved: the user answers No.
			if (Engine != null && Engine.NumberOfReturns() != 0 && !Engine.DataSaved)
				AnswerAlert(1);
			Click(Window, "ToolBarNew:");
		}

		/// <summary>
		/// Employment income typed on the T4 slip (box 14, a column the engine names by its hidden
		/// string 4422), then the program's refresh after an entry, which recalculates the return.
		/// </summary>
		public void EnterEmploymentIncome(double amount)
		{
			Engine.SetData("T4", A.FI.M(4422), 0, amount);
			FormRefresher.RefreshAll();
		}

		/// <summary>Saves the current return under a name in the scratch folder through Save As.</summary>
		public string SaveAs(string name)
		{
			string path = Path.Combine(Home, name);
			Then(panel => ((NSSavePanel)panel).Url = new NSUrl(path));
			Window.SaveAsReturn();
			return path;
		}

		public void Dispose()
		{
			NSApplication.SharedApplication.ModalSessionStarted -= OnModal;
			try { Directory.Delete(Home, true); } catch (IOException) { }
		}
	}

	[CollectionDefinition("app")]
	public class AppCollection : ICollectionFixture<MacApp>
	{
	}
}
