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
		/// <summary>
		/// Table and column of the medical expenses claimed: an amount the engine adds to line 330
		/// as it is (the capped attendant, van and moving amounts and the detail list are apart).
		/// </summary>
		public const string Table = "UserFederalTax";
		public const string Column = "Line330_D";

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
