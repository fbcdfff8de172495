/*
 * Presents a sheet that reads and edits marital-status flags in the current tax engine's tables,
 * with the layout chosen by MStatus. AwakeFromNib runs setUpandDown, which shows the widowed view
 * for 'W' and the status-change view otherwise, loading checkbox states and the date of death from
 * the engine. While the sheet is up, CheckWidowed and childCareClaim react to toggles. okClicked
 * writes the settings back for the current mode and ends the modal loop, while cancelClicked ends
 * it without those writes. MStatus must be set before the window loads, since setUpandDown reads
 * it once.
 */
using System;
using System.Linq;
using MonoMac.Foundation;
using MonoMac.AppKit;
using MonoMac.ObjCRuntime;
using System.Data;
using ZenleRex.TaxEngine2014;
using static ZenleRex.TaxEngine2014.TaxDataRep;
using FormsManager;

namespace ElbeNor
{
	[Register ("MaritalStatusChange")]
	public class MaritalStatusChange : NSWindowController
	{
		
		/// <summary>
		/// Selects the layout and save path: 'W' is widowed, 'M' saves the confirm checkbox to
		/// D_MyCol, and any other value saves S_MyCol and the breakdown flag.
		/// </summary>
		private char MStatus_value;
		
		#region Constructors
		
		// Called when created from unmanaged code
		public MaritalStatusChange (IntPtr handle) : base (handle)
		{
		}
		
		// Call to load from the XIB/NIB file
		public MaritalStatusChange () : base ("MaritalStatusChange")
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
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			setUpandDown();
		}


		public void ShowModal (NSWindow NewParent)
		{
			NSApplication.SharedApplication.BeginSheet(Window, NewParent);
			NSApplication.SharedApplication.RunModalForWindow(Window);
		}
		#endregion
		
		#region "helper functions"
		/// <summary>
		/// True as soon as any DependExp row has a non-null exp above zero. False when no row
		/// qualifies, including when the table is empty.
		/// </summary>
		private bool IsChild
			{
			get
				{
					TaxEngineManager TM=  TaxApplication.CurrentEngineManager;
					foreach (DataRow Dr in TM.DataCache.DependExp.Rows)
					{
						DependExpRow DRow = Dr as DependExpRow;
						if (!DRow.IsexpNull())
							if (DRow.exp > 0)
								return true;
				}
					
					return false;
				}
			}
		#endregion
		
		//Just called for Windowed events now this is for widow, single, divorced
		#region "properties and setup UI
		public char MStatus {
			get { return MStatus_value; }
			set { MStatus_value = value; }
		}
		
		private void setUpandDown ()
		{
		
			TaxEngineManager TM=  TaxApplication.CurrentEngineManager;

			// Widowed layout: the date and the child-care checkbox are filled in only when the
			// stored widow flag is on.
			if (MStatus_value == 'W') {
				//setup the UI
				contentView.AddSubview (widowedView);
				//Get widowed
				checkBoxWidow.State = TM.IsChecked(T_801.MyTable,T_801.W_MyCol) == true ? NSCellStateValue.On :NSCellStateValue.Off;
				if(checkBoxWidow.State == NSCellStateValue.On)
				{
			
					//get the date
					string T576snStringDate = TM.GetData(L_1759.MyTable,L_1759.DeceasedDate_MyCol).ToString();
					// The stored date is read as eight digits in year, month, day order, so
					// "20140315" gives March 15, 2014. Any other length leaves the picker and the
					// child-care checkbox as the nib set them.
					if (T576snStringDate.Length == 8 ) {
						int month = System.Convert.ToInt32(T576snStringDate.Substring(4, 2));
						int day = System.Convert.ToInt32(T576snStringDate.Substring(6, 2));
						int year = System.Convert.ToInt32(T576snStringDate.Substring(0, 4));
						dateOfDeath.DateValue  = new DateTime(year,month,day);
					
						//GET CHILD CAREexps
						bool IsChild1 = IsChild;
						// The child-care option appears only when some dependant has expenses;
						// hiding it also clears its state.
						if (IsChild1)
						{
							checkClaimChildExp.Hidden = false;
							checkClaimChildExp.State = TM.IsChecked(T_778.MyTable,T_778.IsQSurvingSpouseParentWithDepen_MyCol)== true ? NSCellStateValue.On :NSCellStateValue.Off;
						}
						else
						{
							checkClaimChildExp.Hidden = true;
							checkClaimChildExp.State = NSCellStateValue.Off;
						}
						
					}
	
				}
				
				//records were set here
				//now configure the user interface
				dateOfDeath.Enabled = checkBoxWidow.State == NSCellStateValue.On ? true : false;

			} else {
				//setup the UI
				contentView.AddSubview (statusChangeView);
				
				
				//Setup additional for divorced
				if (MStatus_value == 'M') {
					//a little custom work maried does not need break down check
					labelBreakdown.Hidden=true;
					checkBoxBreakDown.Hidden= true;
					// In 'M' mode the confirm checkbox reflects D_MyCol, the same column okClicked
					// writes for 'M'.
					checkBoxConfirm.State = TM.IsChecked(T_801.MyTable,T_801.D_MyCol) == true ? NSCellStateValue.On :NSCellStateValue.Off;
				}
				else
				{
					// For any status other than 'W' or 'M', confirm maps to S_MyCol and breakdown
					// maps to NlivingseprMySCol, matching the columns okClicked writes.
					checkBoxConfirm.State = TM.IsChecked(T_801.MyTable,T_801.S_MyCol) == true ? NSCellStateValue.On :NSCellStateValue.Off;
					checkBoxBreakDown.State = TM.IsChecked(T_801.MyTable,T_801.NlivingseprMySCol) == true ? NSCellStateValue.On :NSCellStateValue.Off;
				}
				
			}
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
		
		[Action ("CheckWidowed:")]
		void CheckWidowed(NSObject Sender)
		{
			// Repeats the setup rules while the sheet is open: the date picker follows the widow
			// checkbox, and the child-care checkbox shows only when the widow box is checked and
			// IsChild holds. This changes only the UI until okClicked runs.
			dateOfDeath.Enabled = checkBoxWidow.State == NSCellStateValue.On ? true : false;
			if (checkBoxWidow.State == NSCellStateValue.On)
			{
				//GET CHILD CAREexps
				bool IsChild1 = IsChild;
				if (IsChild1)
				{
					checkClaimChildExp.Hidden = false;
				}
				else
				{
					checkClaimChildExp.Hidden = true;
					checkClaimChildExp.State = NSCellStateValue.Off;
				}
			}
			else
			{
				checkClaimChildExp.Hidden = true;
				checkClaimChildExp.State = NSCellStateValue.Off;
			}
		}
		
		[Action ("childCareClaim:")]
		void childCareClaim (NSObject Sender)
		{
			
			{
				TaxEngineManager TM=  TaxApplication.CurrentEngineManager;
				// Written straight to the engine on every toggle rather than in okClicked, so
				// cancelClicked does not undo it.
				TM.SetData(T_778.MyTable,T_778.IsQSurvingSpouseParentWithDepen_MyCol,checkClaimChildExp.State== NSCellStateValue.On ? "1" :"0");
			}

		}
		
		
		[Action ("okClicked:")]
		void okClicked (NSObject Sender)
		{
			
			TaxEngineManager TM=  TaxApplication.CurrentEngineManager;
			//going to simplfy the saving here
			
			if (MStatus_value == 'W') {
				
				//remove any other settings that may exist
				TM.SetData(T_801.MyTable,T_801.NlivingseprMySCol,"0");

				TM.SetData(T_801.MyTable,T_801.W_MyCol,checkBoxWidow.State == NSCellStateValue.On ? "1" :"0");
								
				//the widow setup
				if(checkBoxWidow.State == NSCellStateValue.On)
				{
                    // Compared by date only: a date after June 30 of TAX_YEAR writes "1", so a
                    // death on June 30 itself writes "0".
                    DateTime Dt = DateTime.SpecifyKind((DateTime)dateOfDeath.DateValue, DateTimeKind.Unspecified);
					TM.SetData(T_801.MyTable,T_801.SurvivingSpouseWasBy6302009_MyCol,
					           Dt.Date > new DateTime(TaxEngineManager.TAX_YEAR, 6, 30) ? "1" :"0");
					bool SharedCusty = true;
					// S_MyCol is written as "1" whenever the widow checkbox is on, because
					// SharedCusty is fixed to true.
					TM.SetData(T_801.MyTable,T_801.S_MyCol,SharedCusty ? "1" :"0");
					// Builds the eight-digit form that setUpandDown parses, zero-padding month and
					// day, so March 5, 2014 becomes "20140305".
					string T576snString = Convert.ToString(Dt.Year) + (Dt.Month >= 10 ? "" :"0") + Convert.ToString(Dt.Month) + (Dt.Day >= 10 ? "" :"0") + Convert.ToString(Dt.Day);
					TM.SetData(L_1759.MyTable,L_1759.DeceasedDate_MyCol,0,T576snString);
				}
				else
				{
					// Unchecking widow clears the date flag, the child-care flag and the stored
					// date, so no earlier date remains.
					TM.SetData(T_801.MyTable,T_801.SurvivingSpouseWasBy6302009_MyCol,"0");
					TM.SetData(T_778.MyTable,T_778.IsQSurvingSpouseParentWithDepen_MyCol,"0");
					TM.SetData(L_1759.MyTable,L_1759.DeceasedDate_MyCol,0,string.Empty);
				}

			} 
			else if (MStatus_value == 'M') {
				// 'M' clears the breakdown flag and stores the confirm checkbox in D_MyCol.
				TM.SetData(T_801.MyTable,T_801.NlivingseprMySCol,"0");
				TM.SetData(T_801.MyTable,T_801.D_MyCol,checkBoxConfirm.State != NSCellStateValue.On ? "0" :"1");
			}
			else //single
			{
				TM.SetData(T_801.MyTable,T_801.S_MyCol,checkBoxConfirm.State != NSCellStateValue.On ? "0" :"1");
				TM.SetData(T_801.MyTable,T_801.NlivingseprMySCol,checkBoxBreakDown.State != NSCellStateValue.On ? "0" :"1");
			}
			
			//need to do this in the W case
			
			TM.SetData(T_801.MyTable,T_801.CurrentMarriage_MyCol,checkBoxWidow.State == NSCellStateValue.On  || checkBoxConfirm.State == NSCellStateValue.On ? "1" :"0");

			// By now CurrentMarriage_MyCol is "1" if either the widow or the confirm checkbox is
			// on, in any mode, including the checkbox that is not in the current layout. StopModal
			// then lets ShowModal return.
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(Window);
			Window.OrderOut(Sender);
		}
		#endregion
		
		#region Outlets
		
		[Outlet]
		NSButton checkBoxBreakDown { get; set; }

		[Outlet]
		NSButton checkBoxConfirm { get; set; }

		[Outlet]
		NSButton checkBoxWidow { get; set; }

		[Outlet]
		NSButton checkClaimChildExp { get; set; }

		[Outlet]
		NSView contentView { get; set; }

		[Outlet]
		NSDatePicker dateOfDeath { get; set; }

		[Outlet]
		NSTextField labelBreakdown { get; set; }

		[Outlet]
		NSView statusChangeView { get; set; }

		[Outlet]
		NSView widowedView { get; set; }
		
		/// <summary>
		/// Disposes each designer outlet and then nulls it; the null checks make a second call do
		/// nothing.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (checkBoxBreakDown != null) {
				checkBoxBreakDown.Dispose ();
				checkBoxBreakDown = null;
			}

			if (checkBoxConfirm != null) {
				checkBoxConfirm.Dispose ();
				checkBoxConfirm = null;
			}

			if (checkBoxWidow != null) {
				checkBoxWidow.Dispose ();
				checkBoxWidow = null;
			}

			if (checkClaimChildExp != null) {
				checkClaimChildExp.Dispose ();
				checkClaimChildExp = null;
			}

			if (dateOfDeath != null) {
				dateOfDeath.Dispose ();
				dateOfDeath = null;
			}

			if (statusChangeView != null) {
				statusChangeView.Dispose ();
				statusChangeView = null;
			}

			if (labelBreakdown != null) {
				labelBreakdown.Dispose ();
				labelBreakdown = null;
			}

			if (widowedView != null) {
				widowedView.Dispose ();
				widowedView = null;
			}

			if (contentView != null) {
				contentView.Dispose ();
				contentView = null;
			}
		}
		
		#endregion
		
	}
}
