using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using MonoMac.Foundation;
using MonoMac.AppKit;
using ZenleRex.TaxEngine2014;

namespace ElbeNor
{
	/// <summary>
	/// Sheet asking the amounts a form line needs beside the form (T1AdditionalInputManager): one
	/// field per row of the info table { label key, table, column, row }. OK writes the amounts to
	/// the return; side 1 writes them to the spouse's return.
	/// </summary>
	[Register("AdditionInfo")]
	public class AdditionInfo : NSWindowController
	{
		private string[,] _info = new string[0, 4];
		private int _side;
		private readonly List<NSTextField> _fields = new List<NSTextField>();

		public AdditionInfo(IntPtr handle) : base(handle)
		{
		}

		public AdditionInfo() : base("AdditionInfo")
		{
		}

		public IList<NSTextField> Fields
		{
			get { return _fields.AsReadOnly(); }
		}

		/// <summary>Parses an amount typed in a field: a blank or unreadable amount is 0.</summary>
		public static double ConvertToDouble(string text)
		{
			double d;
			if (string.IsNullOrEmpty(text))
				return 0;
			text = text.Replace("$", string.Empty).Replace(",", string.Empty).Trim();
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
		}

		/// <summary>An amount as shown in a field: two decimals, no group separator.</summary>
		public static string AmountToString(double amount)
		{
			return amount.ToString("0.00", CultureInfo.InvariantCulture);
		}

		public void Initialize(string[,] info)
		{
			Initialize(info, 0);
		}

		public void Initialize(string[,] info, int side)
		{
			_info = info;
			_side = side;
			_fields.Clear();
			TaxEngineManager mgr = Engine;
			for (int i = 0; i < info.GetLength(0); i++)
			{
				NSTextField label = new NSTextField(new RectangleF(10, 30 * i + 10, 200, 22));
				label.Editable = false;
				label.StringValue = info[i, 0];
				NSTextField field = new NSTextField(new RectangleF(220, 30 * i + 10, 120, 22));
				field.StringValue = AmountToString(mgr.GetValue(info[i, 1], info[i, 2], Row(i)));
				Window.ContentView.AddSubview(label);
				Window.ContentView.AddSubview(field);
				_fields.Add(field);
			}
		}

		private TaxEngineManager Engine
		{
			get
			{
				TaxEngineManager mgr = TaxApplication.CurrentEngineManager;
				return _side == 1 && mgr.IsLinkedReturns ? mgr.SpouseEngineMgr : mgr;
			}
		}

		private int Row(int i)
		{
			return _info.GetLength(1) > 3 ? int.Parse(_info[i, 3], CultureInfo.InvariantCulture) : 0;
		}

		public void ShowModal(NSWindow parent)
		{
			NSApplication.SharedApplication.BeginSheet(Window, parent);
			NSApplication.SharedApplication.RunModalForWindow(Window);
		}

		[Action("okClicked:")]
		public void OkClicked(NSObject sender)
		{
			TaxEngineManager mgr = Engine;
			for (int i = 0; i < _fields.Count; i++)
				mgr.SetData(_info[i, 1], _info[i, 2], Row(i), ConvertToDouble(_fields[i].StringValue));
			Close(sender);
		}

		[Action("cancelClicked:")]
		public void CancelClicked(NSObject sender)
		{
			Close(sender);
		}

		private void Close(NSObject sender)
		{
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(Window);
			Window.OrderOut(sender);
		}
	}
}
