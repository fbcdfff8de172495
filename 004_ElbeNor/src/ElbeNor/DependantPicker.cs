/*
 * Presents a sheet that lists entries from the engine table found by T_778MyName and records which
 * one the user picks. AwakeFromNib fills the _dependArrayControler outlet through InitList, which
 * turns each qualifying row into a one-entry dictionary via FillInDependant. ShowModal blocks
 * until either button calls StopModal, after which the caller reads T778Index; it stays -1 when no
 * row qualifies and no selection action fires.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MonoMac.Foundation;
using MonoMac.AppKit;
using MonoMac.ObjCRuntime;
using System.Data;
using ZenleRex.TaxEngine2014;
using FormsManager;
using static ZenleRex.TaxEngine2014.TaxDataRep;

namespace ElbeNor
{
	[Register ("DependantPicker")]
	public class DependantPicker : NSWindowController
	{
		#region Constructors
		public DependantPicker (IntPtr handle) : base (handle)
		{
		}
		
		// Call to load from the XIB/NIB file
		public DependantPicker () : base ("DependantPicker")
		{
		}
		#endregion
		#region Properties
		private ZenleRex.TaxEngine2014.TaxEngineManager eMan {
			get {
				return (ZenleRex.TaxEngine2014.TaxEngineManager)ZenleRex.TaxEngine2014.TaxApplication.CurrentEngineManager;
			}
		}
		#endregion

		#region "Start up"
		/// <summary>
		/// Position in the array controller's list; starts at -1 and is overwritten by InitList and
		/// NamSltion.
		/// </summary>
		public int T778Index = -1;
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			
			InitList();
		}


		/// <summary>
		/// RunModalForWindow returns only after cancelClicked or okClicked calls StopModal; those
		/// actions then end the sheet and hide the window.
		/// </summary>
		public void ShowModal (NSWindow NewParent)
		{
			NSApplication.SharedApplication.BeginSheet(Window, NewParent);
			NSApplication.SharedApplication.RunModalForWindow(Window);
		}
		#endregion
		
		#region Setup
		/// <summary>
		/// Adds nothing unless both strings are non-empty; otherwise the single key joins them with
		/// a dot, so "A" and "B" give key "A.B" mapped to EmptyNumber.
		/// </summary>
		private void FillInDependant(string child, string TaxFormManLineAutoStateName)
		{
			if (child.Length > 0)
			{
				if (TaxFormManLineAutoStateName.Length > 0)
				{
					List<NSString> ListKeys = new List<NSString>
						{
							new NSString(child + "." + TaxFormManLineAutoStateName)
						};
					
					List<NSString> ListObjects = new List<NSString>
						{
							new NSString(AutoupdateVariablesMan.EmptyNumber)
						};
					NSMutableDictionary TheList;
					
					TheList = NSMutableDictionary.FromObjectsAndKeys(ListKeys.ToArray(), ListObjects.ToArray() );
					_dependArrayControler.AddObject(TheList);
				}
			}
		}
		
		/// <summary>
		/// Clears the controller first so a reload does not duplicate entries, then adds a row only
		/// when it is a DependantRow whose child is non-null and non-empty; the key comes from that
		/// row's fname and lname.
		/// </summary>
		private void InitList()
		{
			((NSMutableArray)_dependArrayControler.Content).RemoveAllObjects();

			
			DataTable DataTableDepList = eMan.FindTable(AutoupdateVariableMyNames.T_778MyName);
			
			bool isEmpty = true;
			
			foreach (DataRow row in DataTableDepList .Rows)
			{
				DependantRow FRow = row as DependantRow ;
				
				if(FRow !=null)
					if (!FRow.IschildNull())
						if(!(FRow.child.Length == 0))
						{
							FillInDependant(FRow.fname,FRow.lname);
							isEmpty = false;
						}

			}
			
			// Selects the first entry only when something was added, and copies that index into
			// T778Index in the same assignment.
			if (isEmpty == false)
				T778Index = _dependArrayControler.SelectionIndex = 0;
			

		}
		#endregion
		
		
		#region Actions
		
		[Action ("cancelClicked:")]
		void cancelClicked (NSObject Sender)
		{
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(Window);
			Window.OrderOut(Sender);
		}
		
		[Action ("okClicked:")]
		void okClicked (NSObject Sender)
		{

			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(Window);
			Window.OrderOut(Sender);
		}
		
		[Action ("NamSltion:")]
		void NamSltion (NSObject Sender)
		{
			T778Index = _dependArrayControler.SelectionIndex ;
		
		}
		#endregion
		
		#region Outlets
		
		[Outlet]
		NSArrayController _dependArrayControler { get; set; }

		[Outlet]
		NSScrollView nameList { get; set; }
		
		/// <summary>
		/// Disposes each outlet and then nulls it; the null checks make a second call do nothing.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (_dependArrayControler != null) {
				_dependArrayControler.Dispose ();
				_dependArrayControler = null;
			}

			if (nameList != null) {
				nameList.Dispose ();
				nameList = null;
			}
		}
		
		#endregion

	}
}
