using System;
using MonoMac.Foundation;
using MonoMac.AppKit;
using ZenleRex.TaxEngine2014;

namespace ElbeNor
{
	/// <summary>
	/// Page of the medical expenses hosted by GenericDialog: the amount claimed for the taxpayer.
	/// </summary>
	[Register("MedicalExpense")]
	public class MedicalExpense : NSViewController, DataInfoInterface
	{
		/// <summary>Table and column of the medical expenses claimed.</summary>
		public const string Table = "Medical";
		public const string Column = "Amount";

		[Outlet]
		NSTextField _amount { get; set; }

		public MedicalExpense(IntPtr handle) : base(handle)
		{
		}

		public MedicalExpense() : base("MedicalExpense", null)
		{
		}

		public void SetParent(NSWindow topWin)
		{
		}

		public void Init()
		{
			_amount.StringValue = AdditionInfo.AmountToString(TaxApplication.CurrentEngineManager.GetValue(Table, Column));
		}

		public void Commit()
		{
			TaxApplication.CurrentEngineManager.SetData(Table, Column, AdditionInfo.ConvertToDouble(_amount.StringValue));
		}

		public void Cancel()
		{
		}
	}
}
