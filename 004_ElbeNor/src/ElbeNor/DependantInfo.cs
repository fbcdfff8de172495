/*
 * Loads the dependants of the current tax return into a list of ChildInfo objects and shows them
 * in a name list, a details box and several modal sheets. It then writes the edited list back to
 * the tax engine. AwakeFromNib fills the popups, attaches the change handlers and calls Init. Init
 * reads each DEPENDANT_INFO row and each DEPENDANT_INFO_EXP row into _dependents and adds one
 * name-list entry per named dependant. While the user edits, every handler finds its target
 * through _curDepInfoIndex, which matches the selected "first last" name string, and updates that
 * ChildInfo in memory. Commit blanks all existing engine rows and rewrites them from _dependents
 * inside one engine transaction. _setData copies most writes to the spouse's return when the
 * returns are linked.
 */
using System;
using System.Linq;
using System.Text;

using MonoMac.AppKit;
using MonoMac.CoreGraphics;
using MonoMac.Foundation;

using ZenleRex;
using ZenleRex.TaxEngine2014;
using ElbeNor;


namespace ElbeNor
{
	[Register("DependantInfo")]
	public partial class DependantInfo : NSViewController, DataInfoInterface
	{
		/// <summary>
		/// Parent window for every sheet this controller begins and for its modal run loop; set
		/// only by SetParent.
		/// </summary>
		private NSWindow _topWin;
		/// <summary>
		/// Row of the name list whose details are on screen, or -1 when no row is selected.
		/// _curDepInfoIndex reads it to find the matching ChildInfo.
		/// </summary>
		private int _nSelIndex;
		/// <summary>
		/// Commit returns at once while this is false; Init sets it to true.
		/// </summary>
		private bool _depNameCheckFlags;
		/// <summary>
		/// Set to true by _resetDisabilityDepInfo. Cleared when the selection changes and when the
		/// disability transfer sheet opens.
		/// </summary>
		private bool _resetDisabDepInfo;
		/// <summary>
		/// Return id passed to the engine's SetData overloads that target the spouse's return.
		/// Captured once in Init.
		/// </summary>
		private int _returnSpouseIndex;
		/// <summary>
		/// Dependants being edited. Handlers find an entry by full-name match, not by name-list
		/// row, so two dependants with the same first and last name resolve to the first one.
		/// </summary>
		private ChildInfoCollection _dependents;
		/// <summary>
		/// DependTrsfer that the disability transfer sheet fills in. The line-8 calculations write
		/// the parsed line values back into it.
		/// </summary>
		private DependTrsfer _disabilityTransferTempValue;
		private bool _hideDisabilityTransferLine2;
		/// <summary>
		/// True when the taxpayer's marital status equals TAX_BOX_VALUE_MARRIED. It switches the
		/// provincial medical caps in _updateMedicalExpenseWnd.
		/// </summary>
		private bool _hideSpouseMedicalExpense;
		/// <summary>
		/// Dependant whose child-care expenses are open in the expense sheet. Expense add, modify
		/// and remove act on its Expenses list.
		/// </summary>
		private ChildInfo _ccTempDepInfo;
		/// <summary>
		/// Expense row being modified, or -1. With -1, ExpAddOK appends a new expense instead of
		/// replacing one.
		/// </summary>
		private int _editChildCareExpIndex = -1;

		#region Constructors

		// Called when created from unmanaged code
		public DependantInfo (nint handle) : base(handle)
		{

		}
		
		// Call to load from the XIB/NIB file
		public DependantInfo () : base("DependantInfo", null)
		{

		}
		
		#endregion
		/// <summary>
		/// Runs once the nib is loaded: fills the date and relationship popups, attaches formatters
		/// and handlers, then loads the data through Init.
		/// </summary>
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			
			// Emptying the popups first keeps their items from doubling if this runs again on the
			// same controls.
			this._relatioship.RemoveAllItems();
			this._dobMonth.RemoveAllItems();
			this._dobDay.RemoveAllItems();
			
			this._dobMonth.AddItems(WizardController.months);
			this._relatioship.AddItems(ChildInfo.Relation_en);
			
			// Day items are "1" to "31", so the item at index n stands for day n+1. _onDOBChanged
			// and the date parsing in Init rely on this offset.
			for(int i=1;i<=31;i++) {
				this._dobDay.AddItem(Convert.ToString(i));
			}
			
			// -1 leaves the popups with no selection, which _onDOBChanged treats as an incomplete
			// date.
			this._dobDay.SelectItem(-1);
			this._dobMonth.SelectItem(-1);
			this._relatioship.SelectItem(-1);
			
			// Formatters built with 4 and 3 for INT_ONLY fields. These match the exact lengths
			// _onDOBChanged (4-character year) and _onSinChanged (three 3-character parts) require
			// before storing anything.
			this._dobYear.Formatter  = new ZenleRexTextFormater (4,ZenleRexTextFormaterType.INT_ONLY);
			this._sin1.Formatter = new ZenleRexTextFormater (3,ZenleRexTextFormaterType.INT_ONLY);
			this._sin2.Formatter = new ZenleRexTextFormater (3,ZenleRexTextFormaterType.INT_ONLY);
			this._sin3.Formatter = new ZenleRexTextFormater (3,ZenleRexTextFormaterType.INT_ONLY);

			InitUIEvents();
			
			this.Init();
		}
		/// <summary>
		/// Text fields push each edit into the selected ChildInfo through their Changed handlers.
		/// The health radios and the disability claim checkbox run the health-status logic on
		/// Activated.
		/// </summary>
		private void InitUIEvents()
		{
			this._address.Changed += _editAddressFieldChanged;
			this._adoptionExp.Changed += _editAdoptionExpChanged;
			this._artsAmount.Changed += _editArtsChanged;
			this._dobYear.Changed += _editDobYearChanged;
			this._fitnessAmount.Changed += _editFitnessChanged;
			this._netIncome.Changed += _editNetIncomeChanged;
			this._sin1.Changed += _editSin1Changed;
			this._sin2.Changed += _editSin2Changed;
			this._sin3.Changed += _editSin3Changed;
			this._tuisFedTrs.Changed += _editFedTuitionChanged;
			this._tuisProvTrs.Changed += _editProvTuitionChanged;
			this._radioHealthy.Activated += _oncheckRadioHealthy;
			this._radioInfirm.Activated += _oncheckRadioInfirm;
			this._radioDisabled.Activated += _oncheckRadioDisabled;
			this._claimDisability.Activated += _oncheckClaimDisabilities;			
		}
		/// <summary>
		/// Stores the date of birth as yyyyMMdd only when all three controls are complete. Example:
		/// year "2005", month index 2 and day index 8 give "2005" + "03" + "09" = "20050309".
		/// Indexes below 9 get a leading zero, so index 9 becomes "10".
		/// </summary>
		private void _onDOBChanged()
		{
			if(_nSelIndex == -1 )
				return;
			if(this._dobYear.StringValue.Length != 4 )
				return;
			
			if(_dobMonth.IndexOfSelectedItem==-1)
				return;
			if(_dobDay.IndexOfSelectedItem==-1)
				return;
			
			string msonth = String.Empty,mday = String.Empty;
			if(_dobMonth.IndexOfSelectedItem<9)
				msonth += "0";
			msonth += Convert.ToString(_dobMonth.IndexOfSelectedItem+1);
			if(_dobDay.IndexOfSelectedItem<9)
				mday += "0";
			mday += Convert.ToString(_dobDay.IndexOfSelectedItem+1);
			// Returns early when no ChildInfo matches the selected name.
			int index = _curDepInfoIndex;
			if(index ==-1) return;
			_dependents[index].dob =  this._dobYear.StringValue+msonth+mday;
		}
		/// <summary>
		/// Stores the 9-digit SIN only when each of the three parts has exactly 3 characters. While
		/// a part is still being typed, the previous value is kept.
		/// </summary>
		private void _onSinChanged()
		{
			int index = _curDepInfoIndex;
			if(index ==-1) return;
			if(this._sin1.StringValue.Length != 3 ||
               this._sin2.StringValue.Length != 3 ||
               this._sin3.StringValue.Length != 3)
				return;
			this._dependents[index].sin = this._sin1.StringValue+this._sin2.StringValue+this._sin3.StringValue;
		}
		
		/// <summary>
		/// Reads TaxApplication.CurrentEngineManager on every access, so it follows whichever
		/// engine manager is current at the time.
		/// </summary>
		private TaxEngineManager _tm {
			get{
				return TaxApplication.CurrentEngineManager;
			}
		}	
		private void _enableButtonChildCareExp(bool bEnable)
		{
			this._childCareExpBnt.Enabled = bEnable;
		}	
		/****************************************************************/
		// Initial UI here
		public void Init()
		{
			// Spouse return id is taken at load time. Commit uses this stored value.
			this._returnSpouseIndex = _tm.SpouseReturnId;
			WizardController.SetBoxEnable(this._infoBox,false);
			
			// clear all name list
			((NSMutableArray)this._depArrayControler.Content).RemoveAllObjects();
			this._depNameCheckFlags = true;
			this._removeBnt.Enabled = false;
			
			// The number of DEPENDANT_INFO rows sets how many ChildInfo entries are rebuilt.
			int nNumOfRows = _tm.RowCount(TaxCst.TaxFormXMLList.DEPENDANT_INFO);
			
			// Dependant count is written to FEEDBACK through the row-less _setData, so a linked
			// spouse return receives it too.
			_setData(TaxCst.TaxFormXMLList.FEEDBACK,TaxCst.FeedBackID.NUM_OF_DEPENDANTS,nNumOfRows);
			//restore data
			_dependents = new ChildInfoCollection();
			int i;
			// Creates all the entries first, so the loop below can fill entry j from row j.
			for(i=0;i<nNumOfRows;i++ )
			{
				_dependents.Add(new ChildInfo(String.Empty,String.Empty));
			}
			int j;			
			for(j=0;j<nNumOfRows;j++)
			{
				_dependents[j].firstName = _tm.GetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FIRST_NAME,j).ToString();
				_dependents[j].lastName = _tm.GetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_LAST_NAME,j).ToString();

				_dependents[j].netIncome = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_INCOME,j);
				_dependents[j].qcNetIncome =  _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_INCOME,j);
				// incomeNil is true only when the stored string is exactly XML_TRUE.
				_dependents[j].incomeNil =  _tm.GetString(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_NO_INCOME,j).Equals (TaxCst.XML_TRUE);
				
				_dependents[j].adoption = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_ADOPT_FEE,j);
				_dependents[j].adoptionP = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_ADOPT_FEE,j);
				
				_dependents[j].tuitionTrsf = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_TUIS_TRANSFER,j);
				// The tuition claim flags are true unless the stored string is XML_FALSE. An empty
				// value therefore loads as claimed.
				_dependents[j].tuitionTrsf_claim = !_tm.GetString(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_TUIS_TRANSFER_CLM,j).Equals(TaxCst.XML_FALSE);
				
				_dependents[j].tuitionTrsf_P = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_TUIS_TRANSFER,j);
				_dependents[j].tuitionTrsf_P_claim = !_tm.GetString(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_TUIS_TRANSFER_CLM,j).Equals(TaxCst.XML_FALSE);
				
				_dependents[j].tuitionTrsf_P2 = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_TUIS_TRANSFER_2,j);
				
				_dependents[j].fitness = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FITNESS_AMOUNT,j);
				_dependents[j].arts = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_ARTS_AMOUNT,j);
				_dependents[j].medicalExp_F = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP,j);
				_dependents[j].medicalExp_P = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_MEDICAL_EXP,j);				
				_dependents[j].medicalExpA = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP_A,j);
				_dependents[j].medicalExpV = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP_V,j);
				_dependents[j].medicalExpM = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP_M,j);
				_dependents[j].medicalExpO  = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP_O,j);
				// Medical claim is true only for an exact XML_TRUE.
				_dependents[j].med_claim = _tm.GetString(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_CLM,j).Equals(TaxCst.XML_TRUE);


				// An empty health status is loaded as healthy. That keeps the radio logic, which
				// compares against the three TAX_BOX values, always matching one of them.
				_dependents[j].infirm = _tm.GetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_INFIRM,j).ToString();
				if(_dependents[j].infirm.Length==0)
					_dependents[j].infirm = TaxCst.TAX_BOX_VALUE_HEALTHY;
				// Transfer values are loaded only when the dependant is disabled and
				// CHILD_DISABILITY_CLM is XML_TRUE. Otherwise canClaimIt stays false and the line
				// fields keep their ChildInfo defaults.
				_dependents[j].transfer.canClaimIt = false;
				if(_dependents[j].infirm.Equals(TaxCst.TAX_BOX_VALUE_DISABLED))
				{
					
					string s =  _tm.GetString(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_DISABILITY_CLM,j);
					if(s.Equals(TaxCst.XML_TRUE)==true)
					{
						_dependents[j].transfer.canClaimIt = true;

						_dependents[j].transfer.fedLine2 = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_LINE2,j);
						_dependents[j].transfer.fedLine2Over = _tm.GetString(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_OVR_LINE2,j).Equals(TaxCst.XML_TRUE);
						_dependents[j].transfer.fedLine4 = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_LINE4,j);
						_dependents[j].transfer.fedLine4Over = _tm.GetString(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_OVR_LINE4,j).Equals(TaxCst.XML_TRUE);
						_dependents[j].transfer.fedLine6 =	_tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_LINE6,j);
						_dependents[j].transfer.provLine2 = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_LINE2,j);
						_dependents[j].transfer.provLine2Over = _tm.GetString(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_OVR_LINE2,j).Equals(TaxCst.XML_TRUE);
						_dependents[j].transfer.provLine4 = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_LINE4,j);
						_dependents[j].transfer.provLine4Over = _tm.GetString(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_OVR_LINE4,j).Equals(TaxCst.XML_TRUE);
						_dependents[j].transfer.provLine6 = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_LINE6,j);
					}
				}				
				_dependents[j].sin = ((string)_tm.GetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_SIN,j)).ToString();
				
				string strWithTP = ((string)_tm.GetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_WITH_TP,j)).ToString();
				
				// withTP is computed from CHILD_WITH_TP here. The address test just below then
				// sets it again: an empty address means true and any address means false.
				_dependents[j].withTP = !((strWithTP.Length!=0) &&(strWithTP.Equals(TaxCst.XML_FALSE) ));
				_dependents[j].address =  ((string)_tm.GetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_ADDRESS,j)).ToString();
				if(_dependents[j].address.Length == 0 )
				{
					_dependents[j].withTP = true;
				}
				else
				{
					_dependents[j].withTP = false;
				}
				_dependents[j].infirmDesc = _tm.GetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_INFIRM_DESC,j).ToString();
				_dependents[j].dob = _tm.GetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_BIRTH_DATE,j).ToString();
				_dependents[j].relation =  ((string)_tm.GetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_RELATIONSHIP,j)).ToString();
				// Only dependants with both names get a list entry. AddNameToList also refreshes
				// the details view for the selection.
				if (_dependents[j].firstName.Length != 0 && _dependents[j].lastName.Length != 0)
				{
					AddNameToList (_dependents[j].firstName, _dependents[j].lastName);
				}

				// The date is parsed only when it has 8 characters. Example: "20050309" gives
				// month index 2 and day index 8. These controls end up showing the last such row
				// until the selection refresh at the end of Init.
				if(_dependents[j].dob.Length == 8) {
					int m = Convert.ToInt32(_dependents[j].dob.Substring(4,2))-1;
					int d = Convert.ToInt32(_dependents[j].dob.Substring(6,2))-1;
					this._dobYear.StringValue = _dependents[j].dob.Substring(0,4);
					this._dobMonth.SelectItem(m);
					this._dobDay.SelectItem(d);				
				}
				_claimMedicalExp.State = ( _dependents[j].med_claim )? NSCellStateValue.On: NSCellStateValue.Off;
				
				// restore Child Care Exp
				ChildCareExpCollection expList = _dependents[j].Expenses;
				// Expenses are cleared here and rebuilt from DEPENDANT_INFO_EXP after this loop.
				expList.Clear();
			}
			if(nNumOfRows!=0)	{
				if(this._depArrayControler.ArrangedObjects().Length!=0)
					this._depArrayControler.SelectionIndex = 0;
			}
			
			// Child-care row count is written to FEEDBACK the same way as the dependant count.
			int nChildCareExpRows = _tm.RowCount(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP);
			_setData(TaxCst.TaxFormXMLList.FEEDBACK,TaxCst.FeedBackID.CLAIM_CHILDREN_CARE,nChildCareExpRows);
			int m1;
			// Each expense row attaches to the first dependant whose first name equals the row's
			// CHILD_ELE_FNAME; the last name is not compared. Rows with a zero federal amount are
			// skipped. A row whose name matches no dependant is dropped.
			for(m1=0;m1<nChildCareExpRows;m1++)	{
				string str = ((string)_tm.GetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_FNAME,m1)).ToString();
				int k;
				for(k=0;k<_dependents.Count;k++)
				{
					if(str.Length!=0 && str.Equals(_dependents[k].firstName))
					{
						double fe = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_EXP,m1);
						double qe = _tm.GetValue(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_QCEXP,m1);
						if(fe != 0)
						{
							string org = ((string)_tm.GetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_ORG,m1)).ToString();
							int board = _tm.GetInt(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_BOARD_ROOM,m1);
							
							_dependents[k].Expenses.Add(new ChildCareExp(org,board,fe,qe,0));
						}
						break;
					}
				}			
			}
			// Selects the first name and enables the details box. Passing null forces
			// _onNameListSelectionChanged to refresh even when the index has not changed.
			NSArray arrNameList = this._depArrayControler.ArrangedObjects();
			if(arrNameList.Length!=0) {
				this._depArrayControler.SelectionIndex = 0;
				WizardController.SetBoxEnable(this._infoBox,true);
			}
			_onNameListSelectionChanged(null);
		}
		/// <summary>
		/// Blanks every engine row, then writes _dependents back between StartTransaction and
		/// CommitTransaction. Finally it refreshes the forms and the application's dependant list.
		/// </summary>
		public void Commit()
		{
			if(_depNameCheckFlags == false)
				return;
			TaxApplication.CurrentEngineManager.StartTransaction();
			this._spinner.StartAnimation(this);
			{// clear all data
				if(_depNameCheckFlags)
				{
					// Clears up to the current engine row count, so rows left over from a longer
					// earlier list end up empty. Claim flags are cleared with _tm.SetData, which
					// touches only the current return.
					int j = _tm.RowCount(TaxCst.TaxFormXMLList.DEPENDANT_INFO);
					for(int i=0;i<j;i++)
					{
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FULL_NAME,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_BIRTH_DATE,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FIRST_NAME,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_LAST_NAME,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_INFIRM,i,string.Empty);
						
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_INCOME,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_ADOPT_FEE,i,string.Empty);
						
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_ADOPT_FEE,i,string.Empty);
						
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_TUIS_TRANSFER,i,string.Empty);
						
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_TUIS_TRANSFER_CLM,i,string.Empty);
						
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_TUIS_TRANSFER,i,string.Empty);
						
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_TUIS_TRANSFER_CLM,i,string.Empty);
						
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FITNESS_AMOUNT,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_ARTS_AMOUNT,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_MEDICAL_EXP,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP_A,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP_V,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP_M,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP_O,i,string.Empty);
						
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_SIN,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_ADDRESS,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_INFIRM_DESC,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_RELATIONSHIP,i,string.Empty);
						
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_DISABILITY_CLM,i,string.Empty);
					}
					
					// Expense amounts are reset to 0.0 and text fields to empty before the
					// rewrite.
					j = _tm.RowCount(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP);
					for(int i=0;i<j;i++)
					{
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_FNAME,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_LNAME,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_EXP,i,0.0);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_QCEXP,i,0.0);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_EXP_OTHER,i,0.0);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_ORG,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_BOARD_ROOM,i,string.Empty);
						_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_BIRTH_DATE,i,string.Empty);
					}
				}
			}
			// nChildCareExp is the next DEPENDANT_INFO row to write, and nChildCareExpFeedback the
			// next DEPENDANT_INFO_EXP row. Unnamed dependants are skipped, so the rows stay
			// packed. Example: entries "A B", " C", "D E" are written to rows 0 and 1.
			int nChildCareExp = 0;
			int nChildCareExpFeedback = 0;
			bool feedbackError = false;

			for(int i=0;i<_dependents.Count;i++)
			{
				if(_dependents[i].firstName.Length == 0 || _dependents[i].lastName.Length ==0 )
					continue;
				{// update Dependant Info
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FULL_NAME,nChildCareExp, _dependents[i].firstName +" "+ _dependents[i].lastName);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FIRST_NAME,nChildCareExp, _dependents[i].firstName);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_LAST_NAME,nChildCareExp, _dependents[i].lastName);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_BIRTH_DATE,nChildCareExp, _dependents[i].dob);
					
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_INCOME,nChildCareExp,_dependents[i].netIncome);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_INCOME,nChildCareExp,_dependents[i].qcNetIncome);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_NO_INCOME,nChildCareExp,_dependents[i].incomeNil ? TaxCst.XML_TRUE:TaxCst.XML_FALSE);
					
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_ADOPT_FEE,nChildCareExp,_dependents[i].adoption);
					
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_ADOPT_FEE,nChildCareExp,_dependents[i].adoptionP);
					
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_TUIS_TRANSFER,nChildCareExp,_dependents[i].tuitionTrsf_P);
					// Each claim flag goes to this return only, and its opposite is written to the
					// linked spouse return. Example: a claimed provincial tuition transfer stores
					// XML_TRUE here and XML_FALSE on the spouse's return.
					_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_TUIS_TRANSFER_CLM,nChildCareExp,_dependents[i].tuitionTrsf_P_claim ? TaxCst.XML_TRUE:TaxCst.XML_FALSE);
					if(TaxApplication.CurrentEngineManager.IsLinkedReturns)
					{
						TaxApplication.CurrentEngineManager.SetData(_returnSpouseIndex,TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_TUIS_TRANSFER_CLM,nChildCareExp,_dependents[i].tuitionTrsf_P_claim ? TaxCst.XML_FALSE:TaxCst.XML_TRUE);
					}
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_TUIS_TRANSFER_2,nChildCareExp,_dependents[i].tuitionTrsf_P2);
					
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_TUIS_TRANSFER,nChildCareExp,_dependents[i].tuitionTrsf);
					_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_TUIS_TRANSFER_CLM,nChildCareExp,_dependents[i].tuitionTrsf_claim ? TaxCst.XML_TRUE:TaxCst.XML_FALSE);
					if(TaxApplication.CurrentEngineManager.IsLinkedReturns)
					{
						TaxApplication.CurrentEngineManager.SetData(_returnSpouseIndex,TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_TUIS_TRANSFER_CLM,nChildCareExp,_dependents[i].tuitionTrsf_claim ? TaxCst.XML_FALSE:TaxCst.XML_TRUE);
					}
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FITNESS_AMOUNT,nChildCareExp,_dependents[i].fitness);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_ARTS_AMOUNT,nChildCareExp,_dependents[i].arts);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP,nChildCareExp,_dependents[i].medicalExp_F);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_QC_MEDICAL_EXP,nChildCareExp,_dependents[i].medicalExp_P);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP_A,nChildCareExp,_dependents[i].medicalExpA);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP_V,nChildCareExp,_dependents[i].medicalExpV);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP_M,nChildCareExp,_dependents[i].medicalExpM);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_EXP_O,nChildCareExp,_dependents[i].medicalExpO);
					_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_CLM,nChildCareExp,_dependents[i].med_claim ? TaxCst.XML_TRUE:TaxCst.XML_FALSE);
					
					// The spouse's medical claim is forced to XML_FALSE only when this return
					// claims. Otherwise the spouse's value is left as it was.
					if(TaxApplication.CurrentEngineManager.IsLinkedReturns)
					{
						if(_dependents[i].med_claim)
							TaxApplication.CurrentEngineManager.SetData(_returnSpouseIndex,TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_MEDICAL_CLM,nChildCareExp,TaxCst.XML_FALSE);
					}
					
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_INFIRM,nChildCareExp,_dependents[i].infirm);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_SIN,nChildCareExp,_dependents[i].sin);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_ADDRESS,nChildCareExp,_dependents[i].address);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_WITH_TP,nChildCareExp,_dependents[i].withTP ? TaxCst.XML_TRUE:TaxCst.XML_FALSE);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_INFIRM_DESC,nChildCareExp,_dependents[i].infirmDesc);
					_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_RELATIONSHIP,nChildCareExp,_dependents[i].relation);
					
					// A claimable transfer writes its six line values and four override flags to
					// this return only. When not claimable, all of them are zeroed. In both cases
					// the spouse gets the opposite CHILD_DISABILITY_CLM.
					if(_dependents[i].transfer.canClaimIt)
					{
						TaxApplication.CurrentEngineManager.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_DISABILITY_CLM,nChildCareExp,TaxCst.XML_TRUE);
						if(TaxApplication.CurrentEngineManager.IsLinkedReturns)
						{
							TaxApplication.CurrentEngineManager.SetData(_returnSpouseIndex,TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_DISABILITY_CLM,nChildCareExp,TaxCst.XML_FALSE);
						}
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_LINE2,nChildCareExp,_dependents[i].transfer.fedLine2);
						
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_OVR_LINE2,nChildCareExp,!_dependents[i].transfer.fedLine2Over ? TaxCst.XML_FALSE:TaxCst.XML_TRUE);
						
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_LINE4,nChildCareExp,_dependents[i].transfer.fedLine4);
						
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_OVR_LINE4,nChildCareExp,!_dependents[i].transfer.fedLine4Over ? TaxCst.XML_FALSE:TaxCst.XML_TRUE);
						
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_LINE6,nChildCareExp, _dependents[i].transfer.fedLine6);
						
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_LINE2,nChildCareExp,_dependents[i].transfer.provLine2);
						
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_OVR_LINE2,nChildCareExp,!_dependents[i].transfer.provLine2Over ? TaxCst.XML_FALSE:TaxCst.XML_TRUE);					
						
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_LINE4,nChildCareExp,_dependents[i].transfer.provLine4);
						
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_OVR_LINE4,nChildCareExp,!_dependents[i].transfer.provLine4Over ? TaxCst.XML_FALSE:TaxCst.XML_TRUE);
						
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_LINE6,nChildCareExp,_dependents[i].transfer.provLine6);
					}
					else{
						TaxApplication.CurrentEngineManager.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_DISABILITY_CLM,nChildCareExp,TaxCst.XML_FALSE);
						if(TaxApplication.CurrentEngineManager.IsLinkedReturns)
						{
							TaxApplication.CurrentEngineManager.SetData(_returnSpouseIndex,TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_DISABILITY_CLM,nChildCareExp,TaxCst.XML_TRUE);
						}
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_LINE2,nChildCareExp,0.0);
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_OVR_LINE2,nChildCareExp,TaxCst.XML_FALSE);
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_LINE4,nChildCareExp,0.0);
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_OVR_LINE4,nChildCareExp,TaxCst.XML_FALSE);
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_FED_DT_LINE6,nChildCareExp,0.0);
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_LINE2,nChildCareExp,0.0);
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_OVR_LINE2,nChildCareExp,TaxCst.XML_FALSE);
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_LINE4,nChildCareExp,0.0);
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_OVR_LINE4,nChildCareExp,TaxCst.XML_FALSE);
						_tm.SetData(TaxCst.TaxFormXMLList.DEPENDANT_INFO,TaxCst.TaxFormXMLElements.CHILD_PROV_DT_LINE6,nChildCareExp,0.0);
					}
					
					// Advanced only after every DEPENDANT_INFO field of this dependant has been
					// written to row nChildCareExp.
					nChildCareExp ++;
					{// update Dependant Expenses Info
						
						// Zero-amount expenses are skipped. After 30 expense rows (indexes 0 to
						// 29) across all dependants, the remaining ones are dropped, and
						// TOO_MANY_CC_DEPENDANTS is reported once per Commit through
						// feedbackError.
						int j= 0 ;
						while(j< _dependents[i].Expenses.Count)
						{
							if(_dependents[i].Expenses[j].Exp == 0)
							{
								j ++;
								continue;
							}
							if(nChildCareExpFeedback > 29)
							{
								if(!feedbackError)
								{
									_tm.ReportError (TaxEngineSeverity.INFO,MSGID.TOO_MANY_CC_DEPENDANTS );
									feedbackError = true;
								}
								j ++;
								continue;
							}
							_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_FNAME,nChildCareExpFeedback, _dependents[i].firstName);
							_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_LNAME,nChildCareExpFeedback, _dependents[i].lastName);
							_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_EXP,nChildCareExpFeedback, _dependents[i].Expenses[j].Exp);
							_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_QCEXP,nChildCareExpFeedback, _dependents[i].Expenses[j].ExpQC);
							_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_ORG,nChildCareExpFeedback, _dependents[i].Expenses[j].Org);
							_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_ELE_BOARD_ROOM,nChildCareExpFeedback, _dependents[i].Expenses[j].Board);
							// Each expense row also stores the dependant's date of birth.
							_setData(TaxCst.TaxFormXMLList.DEPENDANT_INFO_EXP,TaxCst.TaxFormXMLElements.CHILD_BIRTH_DATE,nChildCareExpFeedback, _dependents[i].dob);
							nChildCareExpFeedback ++;
							j ++;
						}
					}
				}
			} //end update
			
			// All the rewrites become one engine transaction. The forms are refreshed only
			// afterwards.
			_tm.CommitTransaction();
			this._spinner.StopAnimation(this);
			if(_depNameCheckFlags==true)
				FormRefresher.RefreshAll();
			TaxApplication.InitListOfdependants();
			return;		
		}
		public void Cancel()
		{
		}
		//utilities
		[Action("ProvTuisTransferCheck:")]
		private void _onCheckProvTuisTransfer(NSObject sender)
		{
			// Checkbox handler. -1 means no row is selected or the selected name matches no
			// ChildInfo, so nothing is stored.
			int curDepInfoIndex = _curDepInfoIndex;	
			if(curDepInfoIndex==-1 )
				return;
			
			_dependents[curDepInfoIndex].tuitionTrsf_P_claim =  _tuisProvClaim.State == NSCellStateValue.On;
			
		}
		/// <summary>
		/// Stores the health status matching the first radio found on, checked in the order
		/// healthy, infirm, disabled. If none is on, the stored value is kept.
		/// </summary>
		[Action("HeathStatusCheck:")]
		private void _onCheckHealthStatus(NSObject sender)
		{
			int curIndex = _curDepInfoIndex;	
			if(curIndex==-1 )
				return;
			
			if(this._radioHealthy.State == NSCellStateValue.On)
			{
				_dependents[curIndex].infirm = TaxCst.TAX_BOX_VALUE_HEALTHY;
			}
			else if(this._radioInfirm.State == NSCellStateValue.On)
			{
				_dependents[curIndex].infirm = TaxCst.TAX_BOX_VALUE_INFIRM;
			
			}
			else if(this._radioDisabled.State == NSCellStateValue.On)
			{
				_dependents[curIndex].infirm = TaxCst.TAX_BOX_VALUE_DISABLED;
			}
		}
		[Action("IncNilCheck:")]
		private void _onCheckNilIncome(NSObject sender)
		{
			int curIndex = _curDepInfoIndex;	
			if(curIndex==-1 )
				return;
			
			// The nil-income flag mirrors the checkbox state.
			_dependents[curIndex].incomeNil =  _incomeIsNil.State == NSCellStateValue.On;
		}
		[Action("MedicalClmCheck:")]
		private void _onCheckMedicalClaim(NSObject sender)
		{
			int curIndex = _curDepInfoIndex;	
			if(curIndex==-1 )
				return;
			
			_dependents[curIndex].med_claim =  _claimMedicalExp.State == NSCellStateValue.On;
		}
		[Action("NotLivingTPCheck:")]
		private void _onCheckNotLivingWithTP(NSObject sender)
		{
			int curIndex = _curDepInfoIndex;	
			if(curIndex==-1 )
				return;
			
			// withTP is the inverse of the "not living with" checkbox. The address field is
			// editable only when the dependant does not live with the taxpayer.
			_dependents[curIndex].withTP =  _notLivingWithTP.State ==NSCellStateValue.Off;
			this._address.Enabled = !_dependents[curIndex].withTP;
		}
		[Action("FedTuisTransferCheck:")]
		private void _onCheckFedTuisTransfer(NSObject sender)
		{
			int curDepInfoIndex = _curDepInfoIndex;	
			if(curDepInfoIndex==-1 )
				return;
			
			_dependents[curDepInfoIndex].tuitionTrsf_claim =  _tuisFedClaim.State == NSCellStateValue.On;
		}
		
		/// <summary>
		/// Sets the parent window for the sheets, clears the selection to -1 and replaces
		/// _dependents with an empty collection. Init is what fills the collection from the engine.
		/// </summary>
		public void SetParent (NSWindow topWin)
		{
			_topWin = topWin;
			_resetDisabDepInfo = false;
			_nSelIndex = -1;
			_dependents = new ChildInfoCollection ();
		}


		/// <summary>
		/// type is 1, 2 or 3 from the healthy, infirm and disabled radio handlers. A branch runs
		/// only when that same radio is on.
		/// </summary>
		private void _oncheckInfirmType(int type)
		{
			int curDepInfoIndex = _curDepInfoIndex;	
			
			if(curDepInfoIndex==-1 )
				return;
			
			// Healthy and infirm both disable the disability box, uncheck the claim and set
			// canClaimIt to false through _resetDisabilityDepInfo.
			if(this._radioHealthy.State == NSCellStateValue.On &&  type == 1)
			{
				_dependents[curDepInfoIndex].infirm = TaxCst.TAX_BOX_VALUE_HEALTHY;
				
				WizardController.SetBoxEnable(this._disabilityBox,false);
				this._claimDisability.State = NSCellStateValue.Off;
				
				_resetDisabilityDepInfo();
			}
			else if(this._radioInfirm.State == NSCellStateValue.On && type == 2)
			{
				_dependents[curDepInfoIndex].infirm = TaxCst.TAX_BOX_VALUE_INFIRM;
				WizardController.SetBoxEnable(this._disabilityBox,false);
				this._claimDisability.State = NSCellStateValue.Off;
				_resetDisabilityDepInfo();
			}
			else if(this._radioDisabled.State == NSCellStateValue.On && type ==3)
			{
				// Disabled enables the box. A dependant that can already claim gets its transfer
				// totals redrawn, or its claim checkbox turned on. Otherwise the claim is
				// unchecked, the transfer button is disabled and canClaimIt is reset.
				_dependents[curDepInfoIndex].infirm = TaxCst.TAX_BOX_VALUE_DISABLED;
				WizardController.SetBoxEnable(this._disabilityBox,true);
				if(this._dependents[curDepInfoIndex].transfer.canClaimIt)
				{
					if(this._claimDisability.State == NSCellStateValue.On)
					{
						this._updateDisabilityTransfer();
					}
					else
					{
						this._claimDisability.State = NSCellStateValue.On;
					}
				}
				else
				{
					this._claimDisability.State =  NSCellStateValue.Off;
					this._disabilityTransferBnt.Enabled = false;
					_resetDisabilityDepInfo();
				}
			}
		}

		[Action("DOBDay:")]
		private void _onDateOfBirthDayChanged(NSObject sender)
		{
			// Day, month and year changes all go through _onDOBChanged, which stores nothing until
			// all three are complete.
			_onDOBChanged();
		}

		[Action("DOBMonth:")]
		private void _onDateOfBirthMonthChanged(NSObject sender)
		{
			_onDOBChanged();
		}

		[Action("Relationship:")]
		private void _onRelationchipChanged(NSObject sender)
		{
			// Stores the selected relationship title, or an empty string when nothing is selected.
			int index = _curDepInfoIndex;
			if(index ==-1) return;
			if(this._relatioship.IndexOfSelectedItem != -1)
				_dependents[index].relation = this._relatioship.SelectedItem.Title;
			else _dependents[index].relation = string.Empty;
		}

		/// <summary>
		/// Writes one value to a row of the current return and, when returns are linked, the same
		/// value to the spouse's return. Fields that need different values per return are written
		/// with _tm.SetData and the spouse-id overload instead.
		/// </summary>
		private  void _setData(string element, string node, int index, object _object)
		{
			TaxApplication.CurrentEngineManager.SetData(element,node,index,_object);
			if( TaxApplication.CurrentEngineManager.IsLinkedReturns)
			{
				TaxApplication.CurrentEngineManager.SetData(this._returnSpouseIndex, element,node,index,_object);
			}
		}
		/// <summary>
		/// Row-less variant used for the FEEDBACK counts. It mirrors to the spouse's return in the
		/// same way.
		/// </summary>
		private void _setData(string element,string node, object _object)
		{
			TaxApplication.CurrentEngineManager.SetData(element,node,_object);
			if( TaxApplication.CurrentEngineManager.IsLinkedReturns)
			{
				TaxApplication.CurrentEngineManager.SetData(this._returnSpouseIndex, element,node,_object);
			}
		}

	}//End Class	
}//End namespace
