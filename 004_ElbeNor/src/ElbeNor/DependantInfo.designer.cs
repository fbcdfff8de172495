// WARNING
//
// This file has been generated automatically by MonoDevelop to store outlets and
// actions made in the UI designer. If it is removed, they will be lost.
// Manual changes to this file may not be handled correctly.
//
using System;
using MonoMac.AppKit;
using MonoMac.Foundation;

using ZenleRex;
using ZenleRex.TaxEngine2014;

namespace ElbeNor
{
	public partial class DependantInfo
	{
		[Outlet]
		MonoMac.AppKit.NSButton _addBnt { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _address { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _adoptionExp { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _artsAmount { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _childCareExpBnt { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTableView _childCareNameList { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _claimDisability { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _claimMedicalExp { get; set; }

		[Outlet]
		MonoMac.AppKit.NSArrayController _depArrayControler { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _depFirstName { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _depLastName { get; set; }

		[Outlet]
		MonoMac.AppKit.NSPanel _depNamePanel { get; set; }

		[Outlet]
		MonoMac.AppKit.NSBox _disabilityBox { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _disabilityTransferBnt { get; set; }

		[Outlet]
		MonoMac.AppKit.NSPanel _disabilityTrsfPanel { get; set; }

		[Outlet]
		MonoMac.AppKit.NSPopUpButton _dobDay { get; set; }

		[Outlet]
		MonoMac.AppKit.NSPopUpButton _dobMonth { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _dobYear { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _expAddBnt { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _expAddBoard { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _expAddExp { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _expAddOrg { get; set; }

		[Outlet]
		MonoMac.AppKit.NSPanel _expAddPanel { get; set; }

		[Outlet]
		MonoMac.AppKit.NSArrayController _expArrayControler { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _expModifyBnt { get; set; }

		[Outlet]
		MonoMac.AppKit.NSPanel _expPanel { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _expRemoveBnt { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTableView _expTableView { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _fedDisabilityTrsf { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _fedMedExp { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _fitnessAmount { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _incomeIsNil { get; set; }

		[Outlet]
		MonoMac.AppKit.NSBox _infoBox { get; set; }

		[Outlet]
		MonoMac.AppKit.NSWindow _mainDependantWindow { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _medAttend { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _medAttendFed { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _medAttendProv { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _medicalExp { get; set; }

		[Outlet]
		MonoMac.AppKit.NSWindow _medicalExpWindow { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _medMov { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _medMovFed { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _medMovProv { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _medOth { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _medOthFed { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _medOthProv { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _medTotFed { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _medTotProv { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _medVan { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _medVanFed { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _medVanProv { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _netIncome { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _notLivingWithTP { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _provDisabilityTrsf { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _provMedExp { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButtonCell _radioDisabled { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButtonCell _radioHealthy { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButtonCell _radioInfirm { get; set; }

		[Outlet]
		MonoMac.AppKit.NSPopUpButton _relatioship { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _removeBnt { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _sin1 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _sin2 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _sin3 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSProgressIndicator _spinner { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _totalExp { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _trsfFedCheckLine2 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _trsfFedCheckLine4 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfFedLine1 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfFedLine2 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfFedLine3 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfFedLine4 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfFedLine5 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfFedLine6 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfFedLine7 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfFedLine8 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _trsfProvCheckLine2 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _trsfProvCheckLine4 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfProvLine1 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfProvLine2 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfProvLine3 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfProvLine4 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfProvLine5 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfProvLine6 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfProvLine7 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _trsfProvLine8 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTabViewItem _trsfProvTabView { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTabView _trsfTab { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _tuisFedClaim { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _tuisFedTrs { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _tuisProvClaim { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _tuisProvTrs { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (_addBnt != null) {
				_addBnt.Dispose ();
				_addBnt = null;
			}

			if (_address != null) {
				_address.Dispose ();
				_address = null;
			}

			if (_adoptionExp != null) {
				_adoptionExp.Dispose ();
				_adoptionExp = null;
			}

			if (_artsAmount != null) {
				_artsAmount.Dispose ();
				_artsAmount = null;
			}

			if (_childCareExpBnt != null) {
				_childCareExpBnt.Dispose ();
				_childCareExpBnt = null;
			}

			if (_childCareNameList != null) {
				_childCareNameList.Dispose ();
				_childCareNameList = null;
			}

			if (_claimDisability != null) {
				_claimDisability.Dispose ();
				_claimDisability = null;
			}

			if (_claimMedicalExp != null) {
				_claimMedicalExp.Dispose ();
				_claimMedicalExp = null;
			}

			if (_depArrayControler != null) {
				_depArrayControler.Dispose ();
				_depArrayControler = null;
			}

			if (_depFirstName != null) {
				_depFirstName.Dispose ();
				_depFirstName = null;
			}

			if (_depLastName != null) {
				_depLastName.Dispose ();
				_depLastName = null;
			}

			if (_depNamePanel != null) {
				_depNamePanel.Dispose ();
				_depNamePanel = null;
			}

			if (_disabilityBox != null) {
				_disabilityBox.Dispose ();
				_disabilityBox = null;
			}

			if (_disabilityTransferBnt != null) {
				_disabilityTransferBnt.Dispose ();
				_disabilityTransferBnt = null;
			}

			if (_disabilityTrsfPanel != null) {
				_disabilityTrsfPanel.Dispose ();
				_disabilityTrsfPanel = null;
			}

			if (_dobDay != null) {
				_dobDay.Dispose ();
				_dobDay = null;
			}

			if (_dobMonth != null) {
				_dobMonth.Dispose ();
				_dobMonth = null;
			}

			if (_dobYear != null) {
				_dobYear.Dispose ();
				_dobYear = null;
			}

			if (_expAddBnt != null) {
				_expAddBnt.Dispose ();
				_expAddBnt = null;
			}

			if (_expAddBoard != null) {
				_expAddBoard.Dispose ();
				_expAddBoard = null;
			}

			if (_expAddExp != null) {
				_expAddExp.Dispose ();
				_expAddExp = null;
			}

			if (_expAddOrg != null) {
				_expAddOrg.Dispose ();
				_expAddOrg = null;
			}

			if (_expAddPanel != null) {
				_expAddPanel.Dispose ();
				_expAddPanel = null;
			}

			if (_expArrayControler != null) {
				_expArrayControler.Dispose ();
				_expArrayControler = null;
			}

			if (_expModifyBnt != null) {
				_expModifyBnt.Dispose ();
				_expModifyBnt = null;
			}

			if (_expPanel != null) {
				_expPanel.Dispose ();
				_expPanel = null;
			}

			if (_expRemoveBnt != null) {
				_expRemoveBnt.Dispose ();
				_expRemoveBnt = null;
			}

			if (_expTableView != null) {
				_expTableView.Dispose ();
				_expTableView = null;
			}

			if (_fedDisabilityTrsf != null) {
				_fedDisabilityTrsf.Dispose ();
				_fedDisabilityTrsf = null;
			}

			if (_fedMedExp != null) {
				_fedMedExp.Dispose ();
				_fedMedExp = null;
			}

			if (_fitnessAmount != null) {
				_fitnessAmount.Dispose ();
				_fitnessAmount = null;
			}

			if (_incomeIsNil != null) {
				_incomeIsNil.Dispose ();
				_incomeIsNil = null;
			}

			if (_infoBox != null) {
				_infoBox.Dispose ();
				_infoBox = null;
			}

			if (_mainDependantWindow != null) {
				_mainDependantWindow.Dispose ();
				_mainDependantWindow = null;
			}

			if (_medAttend != null) {
				_medAttend.Dispose ();
				_medAttend = null;
			}

			if (_medAttendFed != null) {
				_medAttendFed.Dispose ();
				_medAttendFed = null;
			}

			if (_medAttendProv != null) {
				_medAttendProv.Dispose ();
				_medAttendProv = null;
			}

			if (_medicalExp != null) {
				_medicalExp.Dispose ();
				_medicalExp = null;
			}

			if (_medicalExpWindow != null) {
				_medicalExpWindow.Dispose ();
				_medicalExpWindow = null;
			}

			if (_medMov != null) {
				_medMov.Dispose ();
				_medMov = null;
			}

			if (_medMovFed != null) {
				_medMovFed.Dispose ();
				_medMovFed = null;
			}

			if (_medMovProv != null) {
				_medMovProv.Dispose ();
				_medMovProv = null;
			}

			if (_medOth != null) {
				_medOth.Dispose ();
				_medOth = null;
			}

			if (_medOthFed != null) {
				_medOthFed.Dispose ();
				_medOthFed = null;
			}

			if (_medOthProv != null) {
				_medOthProv.Dispose ();
				_medOthProv = null;
			}

			if (_medTotFed != null) {
				_medTotFed.Dispose ();
				_medTotFed = null;
			}

			if (_medTotProv != null) {
				_medTotProv.Dispose ();
				_medTotProv = null;
			}

			if (_medVan != null) {
				_medVan.Dispose ();
				_medVan = null;
			}

			if (_medVanFed != null) {
				_medVanFed.Dispose ();
				_medVanFed = null;
			}

			if (_medVanProv != null) {
				_medVanProv.Dispose ();
				_medVanProv = null;
			}

			if (_netIncome != null) {
				_netIncome.Dispose ();
				_netIncome = null;
			}

			if (_notLivingWithTP != null) {
				_notLivingWithTP.Dispose ();
				_notLivingWithTP = null;
			}

			if (_provDisabilityTrsf != null) {
				_provDisabilityTrsf.Dispose ();
				_provDisabilityTrsf = null;
			}

			if (_provMedExp != null) {
				_provMedExp.Dispose ();
				_provMedExp = null;
			}

			if (_radioDisabled != null) {
				_radioDisabled.Dispose ();
				_radioDisabled = null;
			}

			if (_radioHealthy != null) {
				_radioHealthy.Dispose ();
				_radioHealthy = null;
			}

			if (_radioInfirm != null) {
				_radioInfirm.Dispose ();
				_radioInfirm = null;
			}

			if (_relatioship != null) {
				_relatioship.Dispose ();
				_relatioship = null;
			}

			if (_removeBnt != null) {
				_removeBnt.Dispose ();
				_removeBnt = null;
			}

			if (_sin1 != null) {
				_sin1.Dispose ();
				_sin1 = null;
			}

			if (_sin2 != null) {
				_sin2.Dispose ();
				_sin2 = null;
			}

			if (_sin3 != null) {
				_sin3.Dispose ();
				_sin3 = null;
			}

			if (_totalExp != null) {
				_totalExp.Dispose ();
				_totalExp = null;
			}

			if (_trsfFedCheckLine2 != null) {
				_trsfFedCheckLine2.Dispose ();
				_trsfFedCheckLine2 = null;
			}

			if (_trsfFedCheckLine4 != null) {
				_trsfFedCheckLine4.Dispose ();
				_trsfFedCheckLine4 = null;
			}

			if (_trsfFedLine1 != null) {
				_trsfFedLine1.Dispose ();
				_trsfFedLine1 = null;
			}

			if (_trsfFedLine2 != null) {
				_trsfFedLine2.Dispose ();
				_trsfFedLine2 = null;
			}

			if (_trsfFedLine3 != null) {
				_trsfFedLine3.Dispose ();
				_trsfFedLine3 = null;
			}

			if (_trsfFedLine4 != null) {
				_trsfFedLine4.Dispose ();
				_trsfFedLine4 = null;
			}

			if (_trsfFedLine5 != null) {
				_trsfFedLine5.Dispose ();
				_trsfFedLine5 = null;
			}

			if (_trsfFedLine6 != null) {
				_trsfFedLine6.Dispose ();
				_trsfFedLine6 = null;
			}

			if (_trsfFedLine7 != null) {
				_trsfFedLine7.Dispose ();
				_trsfFedLine7 = null;
			}

			if (_trsfFedLine8 != null) {
				_trsfFedLine8.Dispose ();
				_trsfFedLine8 = null;
			}

			if (_trsfProvCheckLine2 != null) {
				_trsfProvCheckLine2.Dispose ();
				_trsfProvCheckLine2 = null;
			}

			if (_trsfProvCheckLine4 != null) {
				_trsfProvCheckLine4.Dispose ();
				_trsfProvCheckLine4 = null;
			}

			if (_trsfProvLine1 != null) {
				_trsfProvLine1.Dispose ();
				_trsfProvLine1 = null;
			}

			if (_trsfProvLine2 != null) {
				_trsfProvLine2.Dispose ();
				_trsfProvLine2 = null;
			}

			if (_trsfProvLine3 != null) {
				_trsfProvLine3.Dispose ();
				_trsfProvLine3 = null;
			}

			if (_trsfProvLine4 != null) {
				_trsfProvLine4.Dispose ();
				_trsfProvLine4 = null;
			}

			if (_trsfProvLine5 != null) {
				_trsfProvLine5.Dispose ();
				_trsfProvLine5 = null;
			}

			if (_trsfProvLine6 != null) {
				_trsfProvLine6.Dispose ();
				_trsfProvLine6 = null;
			}

			if (_trsfProvLine7 != null) {
				_trsfProvLine7.Dispose ();
				_trsfProvLine7 = null;
			}

			if (_trsfProvLine8 != null) {
				_trsfProvLine8.Dispose ();
				_trsfProvLine8 = null;
			}

			if (_trsfProvTabView != null) {
				_trsfProvTabView.Dispose ();
				_trsfProvTabView = null;
			}

			if (_trsfTab != null) {
				_trsfTab.Dispose ();
				_trsfTab = null;
			}

			if (_tuisFedClaim != null) {
				_tuisFedClaim.Dispose ();
				_tuisFedClaim = null;
			}

			if (_tuisFedTrs != null) {
				_tuisFedTrs.Dispose ();
				_tuisFedTrs = null;
			}

			if (_tuisProvClaim != null) {
				_tuisProvClaim.Dispose ();
				_tuisProvClaim = null;
			}

			if (_tuisProvTrs != null) {
				_tuisProvTrs.Dispose ();
				_tuisProvTrs = null;
			}

			if (_spinner != null) {
				_spinner.Dispose ();
				_spinner = null;
			}
		}

		[Action ("DisabilityTrsfPressed:")]
		private void _onCheckDisabilityTransferPressed (MonoMac.Foundation.NSObject sender)
		{
			int index = _curDepInfoIndex;			
			if(index==-1 )
				return;
			
			ZenleRex.DependTrsfer dt = _dependents[index].transfer;
			_hideDisabilityTransferLine2 = false;
			int y;
			if(this._dobYear.StringValue.Length == 4 && Int32.TryParse(this._dobYear.StringValue, out y))
			{
				if((TaxEngineManager.TAX_YEAR - y) < 18)
				{
					_hideDisabilityTransferLine2 = true;
				}
				
				if(!dt.fedLine4Over)
					dt.fedLine4 = this._tm.GetValue(TaxCst.TaxFormXMLList.TOTAL_DISABILITY_AMOUNT,TaxCst.TaxFormXMLElements.TOTAL_DISABILITY_AMOUNT_FEDERAL);
				
				if(!dt.provLine4Over)
					dt.provLine4 = this._tm.GetValue(TaxCst.TaxFormXMLList.TOTAL_QC_DISABILITY_AMOUNT,TaxCst.TaxFormXMLElements.TOTAL_QC_DISABILITY_AMOUNT);
				
				if(_hideDisabilityTransferLine2)
				{
					if(!dt.fedLine2Over)
						dt.fedLine2 = this._tm.GetValue(TaxCst.TaxFormXMLList.FEDERAL_SCHEDULE_A,TaxCst.TaxFormXMLElements.FEDERAL_SCHEDULE_A_DISABILITY_SUPPLEMENT);
					
					if(!dt.provLine2Over)
						dt.provLine2 =  this._tm.GetValue(TaxCst.TaxFormXMLList.PROVINCIAL_TAX_FORM,TaxCst.TaxFormXMLElements.PROVINCIAL_TAX_FORM_DISABILITY_SUPPLEMENT);
				}
				else
				{
					dt.fedLine2 = 0;
					dt.provLine2 = 0;
				}
			}
			
			this._disabilityTransferTempValue = dt;
			this._updateDisabilityTransferWnd();
			
			this._resetDisabDepInfo = false;
			// modal for this panel
			if(!_hideDisabilityTransferLine2)
			{
				_trsfFedLine2.Editable = false;
				_trsfProvLine2.Editable = false;
			}
			NSApplication.SharedApplication.BeginSheet (this._disabilityTrsfPanel, this._topWin);
			int rc = NSApplication.SharedApplication.RunModalForWindow (this._topWin);
		}
		[Action("DisTrsfCancel:")]
		private void _onCancleModifyDepartance (NSObject sender)
		{
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this._disabilityTrsfPanel);
			this._disabilityTrsfPanel.OrderOut (sender);	
		}

		[Action("DisTrsfOK:")]
		private void _onModifyDisabilityTransferOK (NSObject sender)
		{
			this._fedDisabilityTrsf.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,this.FederalTransfer);
			this._provDisabilityTrsf.StringValue = string.Format(TaxCst.FORMAT_DOUBLE, this.ProvincialTransfer);

			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this._disabilityTrsfPanel);
			this._disabilityTrsfPanel.OrderOut (sender);
			
		}

		[Action("TrsfFedCheckLine2:")]
		private void _onEditFedLine2Over (NSObject sender)
		{
			if(this._trsfFedCheckLine2.State==NSCellStateValue.On)
			{
				this._trsfFedLine2.Editable = true;
			}
			else
			{
				this._trsfFedLine2.Editable = false;
			}
			this._disabilityTransferTempValue.fedLine2Over = this._trsfFedLine2.Editable;
		}

		[Action("TrsfFedCheckLine4:")]
		private void _onEditFedLine4Over (NSObject sender)
		{
			if(this._trsfFedCheckLine4.State==NSCellStateValue.On)
			{
				this._trsfFedLine4.Editable = true;
			}
			else
			{
				this._trsfFedLine4.Editable = false;
			}
			this._disabilityTransferTempValue.fedLine4Over = this._trsfFedLine4.Editable;
		}
		[Action("TrsfProvCheckLine2:")]
		private void _onEditProvLine2Over (NSObject sender)
		{
			if(this._trsfProvCheckLine2.State==NSCellStateValue.On)
			{
				this._trsfProvLine2.Editable = true;
			}
			else
			{
				this._trsfProvLine2.Editable = false;
			}
			this._disabilityTransferTempValue.provLine2Over = this._trsfProvLine2.Editable;
		}

		[Action("TrsfProvCheckLine4:")]
		private void _onEditProvLine4Over (NSObject sender)
		{
			if(this._trsfProvCheckLine4.State==NSCellStateValue.On)
			{
				this._trsfProvLine4.Editable = true;
			}
			else
			{
				this._trsfProvLine4.Editable = false;
			}
			this._disabilityTransferTempValue.provLine4Over = this._trsfProvLine4.Editable;
		}

		private void _updateDisabilityTransferWnd()
		{
			this._trsfFedLine1.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,this._tm.GetValue(TaxCst.TaxFormXMLList.FEDERAL_SCHEDULE_A,TaxCst.TaxFormXMLElements.FEDERAL_SCHEDULE_A_LINE_119));
			this._trsfFedLine2.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,this._disabilityTransferTempValue.fedLine2);
			this._trsfFedLine3.StringValue = TaxCst.TEXT_HIGH_LIGHT;
			this._trsfFedLine4.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,this._disabilityTransferTempValue.fedLine4);
			this._trsfFedLine5.StringValue = TaxCst.TEXT_HIGH_LIGHT;
			this._trsfFedLine6.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,this._disabilityTransferTempValue.fedLine6);
			this._trsfFedLine7.StringValue = TaxCst.TEXT_HIGH_LIGHT;
			
			if(this._tm.ProvSymbol.Equals(TaxCst._QC))
			{
				this._trsfTab.Remove(this._trsfProvTabView);
			}
			this._trsfProvLine1.StringValue = string.Format(TaxCst.FORMAT_DOUBLE, this._tm.GetValue(TaxCst.TaxFormXMLList.PROVINCIAL_TAX_FORM,TaxCst.TaxFormXMLElements.PROVINCIAL_TAX_FORM_LINE_501));
			this._trsfProvLine2.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,  this._disabilityTransferTempValue.provLine2);
			this._trsfProvLine3.StringValue = TaxCst.TEXT_HIGH_LIGHT;
			this._trsfProvLine4.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,this._disabilityTransferTempValue.provLine4);
			this._trsfProvLine5.StringValue = TaxCst.TEXT_HIGH_LIGHT;
			this._trsfProvLine6.StringValue = string.Format(TaxCst.FORMAT_DOUBLE, this._disabilityTransferTempValue.provLine6);
			this._trsfProvLine7.StringValue = TaxCst.TEXT_HIGH_LIGHT;
			
			this._trsfFedLine6.Changed += _onEditTrsfFedLine6;
			this._trsfFedLine4.Changed += _onEditTrsfFedLine4;
			this._trsfFedLine2.Changed += _onEditTrsfFedLine2;
			this._trsfProvLine4.Changed += _onEditTrsfProvLine4;
			this._trsfProvLine2.Changed += _onEditTrsfProvLine2;
			
			this._trsfProvCheckLine2.State = !this._disabilityTransferTempValue.provLine2Over ? NSCellStateValue.Off: NSCellStateValue.On;
			this._trsfProvCheckLine4.State = !this._disabilityTransferTempValue.provLine4Over ? NSCellStateValue.Off: NSCellStateValue.On;
			
			this._trsfFedCheckLine2.State = !_disabilityTransferTempValue.fedLine2Over ? NSCellStateValue.Off: NSCellStateValue.On;
			this._trsfFedCheckLine4.State = !_disabilityTransferTempValue.fedLine4Over ? NSCellStateValue.Off: NSCellStateValue.On;
			
			_calDepFedTransferLine8();
			_calDepProvTransferLine8();
		}
		
		public double FederalTransfer
		{
			get{
				if(this._trsfFedLine7.StringValue.Length !=0)
				{
					return AdditionInfo.ConvertToDouble(this._trsfFedLine8.StringValue);		
				}
				return 0;
			}
		}
		
		public double ProvincialTransfer
		{
			get{
				if(this._tm.ProvSymbol.Equals(TaxCst._QC))
				{
					return this.FederalTransfer;
				}
				if(this._trsfProvLine7.StringValue.Length !=0)
				{
					return AdditionInfo.ConvertToDouble(this._trsfProvLine8.StringValue);		
				}
				return 0;
			}
		}

		private void _calDepFedTransferLine8()
		{
			double line7 = 0,line1 = 0,line2=0,line3=0;
			
			if(this._trsfFedLine1.StringValue.Length!=0)
			{
				line1 = AdditionInfo.ConvertToDouble(this._trsfFedLine1.StringValue);
			}
			
			if(this._trsfFedLine2.StringValue.Length!=0)
			{
				this._disabilityTransferTempValue.fedLine2 = AdditionInfo.ConvertToDouble(this._trsfFedLine2.StringValue); 
			}
			else
			{
				this._disabilityTransferTempValue.fedLine2 = 0;
			}
			line2 = line1 + this._disabilityTransferTempValue.fedLine2;
			this._trsfFedLine3.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,line2);
			
			if(this._trsfFedLine4.StringValue.Length!=0)
			{
				this._disabilityTransferTempValue.fedLine4 = AdditionInfo.ConvertToDouble(this._trsfFedLine4.StringValue); 
			}
			else
			{
				this._disabilityTransferTempValue.fedLine4 = 0;
			}
			line3 = line2 + this._disabilityTransferTempValue.fedLine4;
			this._trsfFedLine5.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,line3);
			
			if(this._trsfFedLine6.StringValue.Length!=0)
			{
				this._disabilityTransferTempValue.provLine6 = this._disabilityTransferTempValue.fedLine6 = AdditionInfo.ConvertToDouble(this._trsfFedLine6.StringValue); 
			}
			else
			{
				this._disabilityTransferTempValue.provLine6 = this._disabilityTransferTempValue.fedLine6 = 0;
			}
			
			line7 = line3 - this._disabilityTransferTempValue.fedLine6;
			if(line7 <0) line7 = 0; 
			this._trsfFedLine7.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,line7);
			if(line7 > line2)
			{
				this._trsfFedLine8.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,line2);
			}
			else
			{
				this._trsfFedLine8.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,line7);
			}
			_calDepProvTransferLine8();
		}
		
		private void _calDepProvTransferLine8()
		{
			double line7 = 0,line1 = 0,line2=0,line3=0;
			
			if(this._trsfProvLine1.StringValue.Length!=0)
			{
				line1 = AdditionInfo.ConvertToDouble(this._trsfProvLine1.StringValue);
			}
			
			if(this._trsfProvLine2.StringValue.Length!=0)
			{
				this._disabilityTransferTempValue.provLine2 = AdditionInfo.ConvertToDouble(this._trsfProvLine2.StringValue); 
			}
			else
			{
				this._disabilityTransferTempValue.provLine2 = 0;
			}
			line2 = line1 + this._disabilityTransferTempValue.provLine2;
			this._trsfProvLine3.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,line2);
			
			if(this._trsfProvLine4.StringValue.Length!=0)
			{
				this._disabilityTransferTempValue.provLine4 = AdditionInfo.ConvertToDouble(this._trsfProvLine4.StringValue); 
			}
			else
			{
				this._disabilityTransferTempValue.provLine4 = 0;
			}
			line3 = line2 + this._disabilityTransferTempValue.provLine4;
			this._trsfProvLine5.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,line3);
			
			this._trsfProvLine6.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,this._disabilityTransferTempValue.provLine6);
			
			line7 = line3 - this._disabilityTransferTempValue.provLine6;
			if(line7 <0) line7 = 0; 
			this._trsfProvLine7.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,line7);
			if(line7 > line2)
			{
				this._trsfProvLine8.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,line2);
			}
			else
			{
				this._trsfProvLine8.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,line7);
			}	
		}

		private void _resetDisabilityDepInfo()
		{
			_fedDisabilityTrsf.StringValue = string.Empty;
			_provDisabilityTrsf.StringValue = string.Empty;
			_resetDisabDepInfo = true;	
			if(_curDepInfoIndex !=-1)
			{
				this._dependents[_curDepInfoIndex].transfer.canClaimIt = false;	
			}			
		}
		
		private void _updateDisabilityTransfer()
		{
			double line7 = 0,line1 = 0,line2=0,line3 = 0;
			if(_curDepInfoIndex ==-1)
			{
				this._fedDisabilityTrsf.StringValue = string.Empty;
				this._provDisabilityTrsf.StringValue = string.Empty;
				return;
			}
			ZenleRex.DependTrsfer preTransfer = this._dependents[_curDepInfoIndex].transfer;
			if(!preTransfer.canClaimIt)
			{
				this._fedDisabilityTrsf.StringValue = string.Empty;
				this._provDisabilityTrsf.StringValue = string.Empty;
				this._claimDisability.State = NSCellStateValue.Off;
				return;
			}
			this._claimDisability.State = NSCellStateValue.On;
			line1 = this._tm.GetValue(TaxCst.TaxFormXMLList.FEDERAL_SCHEDULE_A,TaxCst.TaxFormXMLElements.FEDERAL_SCHEDULE_A_LINE_119);
			line2 = line1 + preTransfer.fedLine2;
			line3 = line2 + preTransfer.fedLine4;
			line7 = line3 - preTransfer.fedLine6;
			if(line7 <0) line7 = 0; 
			if(line7 > line2) line7 = line2;
			
			this._fedDisabilityTrsf.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,line7);
			
			if(this._tm.ProvSymbol.Equals(TaxCst._QC))
			{
				this._provDisabilityTrsf.StringValue = this._fedDisabilityTrsf.StringValue;
			}
			else
			{
				line1 = this._tm.GetValue(TaxCst.TaxFormXMLList.PROVINCIAL_TAX_FORM,TaxCst.TaxFormXMLElements.PROVINCIAL_TAX_FORM_LINE_501);
				line2 = line1 + preTransfer.provLine2;
				line3 = line2 + preTransfer.provLine4;
				line7 = line3 - preTransfer.provLine6;
				if(line7 <0) line7 = 0; 
				if(line7 > line2) line7 = line2;
				this._provDisabilityTrsf.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,line7);
			}
			preTransfer.canClaimIt = true;
		}
		[Action("MedCancel:")]
		private void _onCancelMedicalExpense (NSObject sender)
		{
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this._medicalExpWindow);
			this._medicalExpWindow.OrderOut (sender);	
		}
		[Action("MedicalExp:")]
		private void _onModifyMedicalExpense (NSObject sender)
		{
			string n1 = this._tm.GetData(TaxCst._Info,TaxCst.TaxFormXMLElements.TAXPAYER_MARITALSTATUS_CD).ToString();
			
			_hideSpouseMedicalExpense = n1.Equals(TaxCst.TAX_BOX_VALUE_MARRIED);
			int i = _curDepInfoIndex;			
			if(i ==-1 )
				return;
			
			this._medAttend.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,this._dependents[i].medicalExpA);
			this._medVan.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,this._dependents[i].medicalExpV);
			this._medMov.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,this._dependents[i].medicalExpM);
			this._medOth.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,this._dependents[i].medicalExpO);

			this._medAttend.Changed += _onEditMedAtt;
			this._medVan.Changed += _onEditMedVan;
			this._medMov.Changed += _onEditMedMov;
			this._medOth.Changed += _onEditMedOth;
			
			NSApplication.SharedApplication.BeginSheet(this._medicalExpWindow, this._topWin);
			int rc = NSApplication.SharedApplication.RunModalForWindow (this._topWin);
		}
		[Action("MedOK:")]
		private void _onModifyMedicalExpenseOK (NSObject sender)
		{
			int index = _curDepInfoIndex;			
			if(index==-1 )
				return;
			
			this._dependents[index].medicalExpA = AdditionInfo.ConvertToDouble(this._medAttend.StringValue);
			this._dependents[index].medicalExpV = AdditionInfo.ConvertToDouble(this._medVan.StringValue);
			this._dependents[index].medicalExpM = AdditionInfo.ConvertToDouble(this._medMov.StringValue);
			this._dependents[index].medicalExpO = AdditionInfo.ConvertToDouble(this._medOth.StringValue);
			this._dependents[index].medicalExp_F = AdditionInfo.ConvertToDouble(this._medTotFed.StringValue);
			this._dependents[index].medicalExp_P = AdditionInfo.ConvertToDouble(this._medTotProv.StringValue);

			
			this._fedMedExp.StringValue = string.Format(TaxCst.FORMAT_DOUBLE, this._dependents[index].medicalExp_F);
			this._provMedExp.StringValue =   string.Format(TaxCst.FORMAT_DOUBLE, this._dependents[index].medicalExp_P);
			
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this._medicalExpWindow);
			this._medicalExpWindow.OrderOut (sender);
		}

		private void _updateMedicalExpenseWnd(NSTextField theSender)
		{
			double fedMedExp = 0;
			double provMedExp = 0;
			double cur = 0 ;
			double att = 0 ;
			double prov = 0 ; 
			
			try
			{
				theSender.StringValue = theSender.StringValue.Replace(TaxCst.strAlphabet,string.Empty);
				double temp;
				if(!Double.TryParse(theSender.StringValue,out temp))
				{
					theSender.StringValue = TaxCst.TEXT_HIGH_LIGHT;
					return;
				}
				
				if(this._medAttend.StringValue.Length!=0)
				{
					att = AdditionInfo.ConvertToDouble(this._medAttend.StringValue);
					double wqe = (att > TaxGlobalContants.MedicalExpAtt) ? TaxGlobalContants.MedicalExpAtt : att;

					prov = wqe;
					cur = wqe;
					if(_hideSpouseMedicalExpense)
					{
						prov = (att > TaxGlobalContants.MedicalExpONAtt) ? TaxGlobalContants.MedicalExpONAtt : att;
					}
					
					provMedExp += prov;
					fedMedExp += cur;
					
					this._medAttendFed.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,cur);
					if(this._medAttendFed.StringValue.IndexOf(TaxCst.strAmountMark)==-1)
						this._medAttendFed.StringValue += TaxCst.strAmountSuffix;
					
					this._medAttendProv.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,prov);
					if(this._medAttendProv.StringValue.IndexOf(TaxCst.strAmountMark)==-1)
						this._medAttendProv.StringValue += TaxCst.strAmountSuffix;
				}
				
				if(this._medVan.StringValue.Length!=0)
				{
					att = AdditionInfo.ConvertToDouble(this._medVan.StringValue);
					double aa = (att > TaxGlobalContants.MedicalExpVan) ? TaxGlobalContants.MedicalExpVan : att;

					prov = aa;
					cur = aa;
					if(_hideSpouseMedicalExpense)
					{
						prov =  (att > TaxGlobalContants.MedicalExpONVan) ? TaxGlobalContants.MedicalExpONVan : att;
					}
					
					provMedExp += prov;
					fedMedExp += cur;
					
					this._medVanFed.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,cur);
					if(this._medVanFed.StringValue.IndexOf(TaxCst.strAmountMark)==-1)
						this._medVanFed.StringValue += TaxCst.strAmountSuffix;
					
					this._medVanProv.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,prov);
					if(this._medVanProv.StringValue.IndexOf(TaxCst.strAmountMark)==-1)
						this._medVanProv.StringValue += TaxCst.strAmountSuffix;
				}
				
				if(this._medMov.StringValue.Length!=0)
				{
					att = AdditionInfo.ConvertToDouble(this._medMov.StringValue);
					double asd = (att > TaxGlobalContants.MedicalExpMov) ? TaxGlobalContants.MedicalExpMov : att;
					
					prov = asd;
					cur = asd;
					if(_hideSpouseMedicalExpense)
					{
						prov =  (att > TaxGlobalContants.MedicalExpONMov) ? TaxGlobalContants.MedicalExpONMov : att;
					}
					
					provMedExp += prov;
					fedMedExp += cur;
					
					this._medMovFed.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,cur);
					if(this._medMovFed.StringValue.IndexOf(TaxCst.strAmountMark)==-1)
						this._medMovFed.StringValue += TaxCst.strAmountSuffix;
					
					this._medMovProv.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,prov);
					if(this._medMovProv.StringValue.IndexOf(TaxCst.strAmountMark)==-1)
						this._medMovProv.StringValue += TaxCst.strAmountSuffix;
				}
				
				if(this._medOth.StringValue.Length!=0)
				{
					cur = AdditionInfo.ConvertToDouble(this._medOth.StringValue);
					fedMedExp += cur;
					provMedExp += cur;
					this._medOthFed.StringValue = this._medOth.StringValue;
					this._medOthProv.StringValue = this._medOth.StringValue;
				}
				
				this._medTotFed.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,fedMedExp);
				if(this._medTotFed.StringValue.IndexOf(TaxCst.strAmountMark)==-1)
					this._medTotFed.StringValue += TaxCst.strAmountSuffix;
				
				this._medTotProv.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,provMedExp);
				if(this._medTotProv.StringValue.IndexOf(TaxCst.strAmountMark)==-1)
					this._medTotProv.StringValue += TaxCst.strAmountSuffix;
			}
			catch(Exception)
			{			
			}
		}

		[Action("AddBnt:")]
		private void _onAddDepartant (NSObject sender)
		{
			this._depFirstName.StringValue = this._depLastName.StringValue = string.Empty;
			// modal for this panel
			NSApplication.SharedApplication.BeginSheet (this._depNamePanel, this._topWin);
			int rc = NSApplication.SharedApplication.RunModalForWindow (this._topWin);
			
		}
		[Action("DepCancelBnt:")]
		private void _onCancleDepartance (NSObject sender)
		{
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this._depNamePanel);
			this._depNamePanel.OrderOut (sender);	
		}
		[Action("DepOKBnt:")]
		private void _onAddingDepartanceOK (NSObject sender)
		{
			if(this._depFirstName.StringValue.Length != 0)
			{
				if(this._depLastName.StringValue.Length != 0)
				{
					_dependents.Add(new ChildInfo(this._depFirstName.StringValue,this._depLastName.StringValue));
					this.AddNameToList(this._depFirstName.StringValue,this._depLastName.StringValue);
				}
			}
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this._depNamePanel);
			this._depNamePanel.OrderOut (sender);	
		}
		[Action("RemoveBnt:")]
		private void _onRemoveDepartant (NSObject sender)
		{
			if(this._depArrayControler.SelectionIndex==-1) return;
			if(-1 != this._curDepInfoIndex)
			{
				this._dependents.RemoveAt(this._curDepInfoIndex);
			}
			this._depArrayControler.RemoveAt (this._depArrayControler.SelectionIndex);
			this._onNameListSelectionChanged(null);	
		}
		private int _curDepInfoIndex
		{
			get{
				if(-1 == _nSelIndex || _nSelIndex >= this._depArrayControler.ArrangedObjects().Length)
					return -1;
				NSDictionary dc = this._depArrayControler.ArrangedObjects()[_nSelIndex] as NSDictionary;
				string fl = (string)(NSString)dc["fLastName"].ToString();
				
				int i = 0;
				while(i < this._dependents.Count)
				{
					if(fl.Equals(this._dependents[i].firstName + " "+ this._dependents[i].lastName))
						return i;
					i++;
				}

				return -1;
			}
		}
		[Action("NameListSelection:")]
		private void _onNameListSelectionChanged(NSObject sender)
		{
			if(this._depArrayControler.SelectionIndex==-1)
				return;
			
			_resetDisabDepInfo = false;
			this._fedDisabilityTrsf.StringValue = string.Empty;
			this._provDisabilityTrsf.StringValue = string.Empty;
			if(_nSelIndex != this._depArrayControler.SelectionIndex || sender==null)
			{
				_nSelIndex = this._depArrayControler.SelectionIndex;
				int i  = _curDepInfoIndex;
				
				if(-1 == i) return;
				
				this._adoptionExp.StringValue = (_dependents[i].adoption==0)?string.Empty:string.Format(TaxCst.FORMAT_DOUBLE,_dependents[i].adoption);
				this._fitnessAmount.StringValue = (_dependents[i].fitness==0)?string.Empty:string.Format(TaxCst.FORMAT_DOUBLE,_dependents[i].fitness);
				this._artsAmount.StringValue = (_dependents[i].arts==0)?string.Empty:string.Format(TaxCst.FORMAT_DOUBLE,_dependents[i].arts);
				this._tuisFedTrs.StringValue = (_dependents[i].tuitionTrsf==0)?string.Empty:string.Format(TaxCst.FORMAT_DOUBLE,_dependents[i].tuitionTrsf);
				this._tuisProvTrs.StringValue = (_dependents[i].tuitionTrsf_P==0)?string.Empty:string.Format(TaxCst.FORMAT_DOUBLE,_dependents[i].tuitionTrsf_P);
				
				if(_dependents[i].dob.Length == 8) {
					int m = Convert.ToInt32(_dependents[i].dob.Substring(4,2))-1;
					int d = Convert.ToInt32(_dependents[i].dob.Substring(6,2))-1;
					this._dobYear.StringValue = _dependents[i].dob.Substring(0,4);
					this._dobMonth.SelectItem(m);
					this._dobDay.SelectItem(d);				
				}
				else
				{
					this._dobYear.StringValue = string.Empty;
					this._dobMonth.SelectItem(-1);
					this._dobDay.SelectItem(-1);
				}
				
				if(_dependents[i].sin.Length == 9) {
					string sin = _dependents[i].sin;
					this._sin1.StringValue = sin.Substring(0,3);
					this._sin2.StringValue = sin.Substring(3,3);
					this._sin3.StringValue = sin.Substring(6,3);		
				}	
				else
				{
					this._sin1.StringValue = string.Empty;
					this._sin2.StringValue = string.Empty;
					this._sin3.StringValue = string.Empty;
				}
				if(_dependents[i].netIncome != 0)
				{
					this._netIncome.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,_dependents[i].netIncome);
				}
				else
				{
					this._netIncome.StringValue = string.Empty;
				}
				
				if(_dependents[i].medicalExp_F != 0)
				{
					this._fedMedExp.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,_dependents[i].medicalExp_F);
				}
				else
				{
					this._fedMedExp.StringValue = string.Empty;	
				}
				
				if(_dependents[i].medicalExp_P != 0)
				{
					this._provMedExp.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,_dependents[i].medicalExp_P);
				}
				else
				{
					this._provMedExp.StringValue = string.Empty;		
				}
				
				
				this._claimMedicalExp.State = (!_dependents[i].med_claim)? NSCellStateValue.Off: NSCellStateValue.On;
				
				this._radioDisabled.State = NSCellStateValue.Off;
				this._radioHealthy.State = NSCellStateValue.Off;
				this._radioInfirm.State =  NSCellStateValue.Off;
				this._claimDisability.State = NSCellStateValue.Off;
				WizardController.SetBoxEnable(this._disabilityBox,false);
				if(_dependents[i].infirm.Equals(TaxCst.TAX_BOX_VALUE_HEALTHY))
				{
					this._radioHealthy.State =  NSCellStateValue.On;
				}
				else if(_dependents[i].infirm.Equals(TaxCst.TAX_BOX_VALUE_INFIRM))
				{
					this._radioInfirm.State = NSCellStateValue.On;
				}
				else if(_dependents[i].infirm.Equals(TaxCst.TAX_BOX_VALUE_DISABLED))
				{
					WizardController.SetBoxEnable(this._disabilityBox,true);
					this._radioDisabled.State =  NSCellStateValue.On;
					this._claimDisability.State = NSCellStateValue.On;
				}
				else{// default healthy
					this._radioHealthy.State =  NSCellStateValue.On;
				}
				if(this._radioDisabled.State == NSCellStateValue.Off)
				{
					this._claimDisability.State = NSCellStateValue.Off;
				}
				
				if(_dependents[i].relation.Length != 0)
				{
					_relatioship.SelectItem(_relatioship.IndexOfItem(_dependents[i].relation));
				}
				else
				{
					_relatioship.SelectItem(-1);
				}
				
				this._notLivingWithTP.State = _dependents[i].withTP?NSCellStateValue.Off:NSCellStateValue.On;
				this._address.StringValue = _dependents[i].address;
				this._address.Enabled = !_dependents[i].withTP;
				
				this._tuisProvClaim.State = (!_dependents[i].tuitionTrsf_P_claim)?NSCellStateValue.Off:NSCellStateValue.On;
				this._tuisFedClaim.State = (!_dependents[i].tuitionTrsf_claim)?NSCellStateValue.Off:NSCellStateValue.On;
				
				this._incomeIsNil.State = (!_dependents[i].incomeNil)?NSCellStateValue.Off:NSCellStateValue.On;
				
				_updateDisabilityTransfer();
				_refreshChildCareExp();
			}
		}
		
		private void AddNameToList(string  f,string  l)
		{
			if(f.Length>0 && l.Length>0)
			{
				NSMutableDictionary dc = NSMutableDictionary.FromObjectsAndKeys (new NSString[] {new NSString(f+" "+l)}
				                                                                 , new NSString[] {new NSString("fLastName")});
				this._depArrayControler.AddObject(dc);
				this._removeBnt.Enabled = true;
				if(this._depArrayControler.ArrangedObjects().Length != 0)	
				{
					WizardController.SetBoxEnable(this._infoBox,true);
				}
				this._onNameListSelectionChanged(null);
			}
		}
		[Action("ChildCareExp:")]
		private void _onModifyChildCareExp (NSObject sender)
		{
			int index = _curDepInfoIndex;			
			if(index==-1 )
				return;
			
			_ccTempDepInfo = this._dependents[index];
			_initChildCareExpList();
			
			NSApplication.SharedApplication.BeginSheet(this._expPanel, this._topWin);
			int rc = NSApplication.SharedApplication.RunModalForWindow (this._topWin);
		}
		private void _initChildCareExpList() 
		{
			
			((NSMutableArray)this._expArrayControler.Content).RemoveAllObjects();
			string[] strs = new string[3];
			strs[0] = string.Empty;
			strs[1] = string.Empty;
			strs[2] = string.Empty;
			int count = this._ccTempDepInfo.Expenses.Count;
			this._expRemoveBnt.Enabled = false;
			this._expModifyBnt.Enabled = false;
			for(int i = 0; i < count;i++)
			{
				strs[0] = (this._ccTempDepInfo.Expenses[i].Exp==0)?string.Empty:string.Format(TaxCst.FORMAT_DOUBLE, this._ccTempDepInfo.Expenses[i].Exp);
				strs[1] = this._ccTempDepInfo.Expenses[i].Org;
				strs[2] = (this._ccTempDepInfo.Expenses[i].Board)==0?string.Empty:Convert.ToString(this._ccTempDepInfo.Expenses[i].Board);
				NSMutableDictionary dc = NSMutableDictionary.FromObjectsAndKeys (
				                                                                 new NSString[] {
					new NSString(strs[0]),
					new NSString(strs[1]),
					new NSString(strs[2])
					}
				                                                                 , new NSString[] {
					new NSString("Exp"),
					new NSString("Org"),
					new NSString("Board")
					});
				this._expArrayControler.AddObject(dc);
				this._expRemoveBnt.Enabled = true;
				this._expModifyBnt.Enabled = true;
			}
		}
		[Action("ExpTabSelection:")]
		private void _onChildCareTabSelection (NSObject sender)
		{
			if(this._expArrayControler.SelectionIndex == -1)
			{
				this._expRemoveBnt.Enabled = false;
				this._expModifyBnt.Enabled = false;
			}
			else
			{
				this._expRemoveBnt.Enabled = true;
				this._expModifyBnt.Enabled = true;
			}
		}
		[Action("ExpAdd:")]
		private void _onCCPAdd (NSObject sender)
		{
			_expAddExp.StringValue = string.Empty;
			_expAddOrg.StringValue = string.Empty;
			_expAddBoard.StringValue = string.Empty;
			// modal for this panel
			NSApplication.SharedApplication.BeginSheet (this._expAddPanel, this._expPanel);
			int rc = NSApplication.SharedApplication.RunModalForWindow (this._expPanel);
		}
		[Action("ExpRemove:")]
		private void _onCCPRemove (NSObject sender)
		{
			if(this._expArrayControler.SelectionIndex == -1 ||
			   this._expArrayControler.SelectionIndexes.Count==0)
				return;
			
			this._ccTempDepInfo.Expenses.RemoveAt(this._expArrayControler.SelectionIndex);
			this._expArrayControler.RemoveAt (this._expArrayControler.SelectionIndex);
			if(this._expArrayControler.SelectionIndex == -1)
			{
				this._expRemoveBnt.Enabled = false;
				this._expModifyBnt.Enabled = false;
			}
		}
		[Action("ExpModify:")]
		private void _onCCPModify (NSObject sender)
		{
			_expAddExp.StringValue = string.Empty;
			_expAddOrg.StringValue = string.Empty;
			_expAddBoard.StringValue = string.Empty;
			_editChildCareExpIndex = this._expArrayControler.SelectionIndex;
			if(this._expArrayControler.SelectionIndex == -1 ||
			   this._expArrayControler.SelectionIndexes.Count==0)
				return;
			
			NSDictionary dc = this._expArrayControler.ArrangedObjects()[_editChildCareExpIndex] as NSDictionary;
			_expAddExp.StringValue = (string)(NSString)dc["Exp"].ToString();
			_expAddOrg.StringValue = (string)(NSString)dc["Org"].ToString();
			_expAddBoard.StringValue = (string)(NSString)dc["Board"].ToString();
			// modal for this panel
			NSApplication.SharedApplication.BeginSheet (this._expAddPanel, this._expPanel);
			int rc = NSApplication.SharedApplication.RunModalForWindow (this._expPanel);
		}
		private void _refreshChildCareExp()
		{
			int index = _curDepInfoIndex;
			if(index == -1)
				return;
			double count = 0 ;
			int j = this._dependents[index].Expenses.Count;
			for(int i = 0; i <j ;i++)
			{
				count += this._dependents[index].Expenses[i].Exp;
			}
			this._totalExp.StringValue = string.Format(TaxCst.FORMAT_DOUBLE,count);
		}
		[Action("ExpClose:")]
		private void _onCCPClose (NSObject sender)
		{
			_refreshChildCareExp();
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this._expPanel);
			this._expPanel.OrderOut (sender);	
		}
		[Action("ExpAddOK:")]
		private void _onCCPAddOK (NSObject sender)
		{
			double temp = 0;
			int t = 0 ;
			bool bModified = false;
			if(_editChildCareExpIndex != -1)
			{
				if(this._expAddExp.StringValue.Length > 0 )
				{
					if(Double.TryParse(this._expAddExp.StringValue,out temp) &&  temp > 0 )
					{
						if(this._expAddBoard.StringValue.Length==0 || Int32.TryParse(this._expAddBoard.StringValue,out t))
						{
							NSDictionary dc = this._expArrayControler.ArrangedObjects()[_editChildCareExpIndex] as NSDictionary;
							dc["Exp"] = new NSString(this._expAddExp.StringValue);
							dc["Org"] = new NSString(this._expAddOrg.StringValue);
							dc["Board"] = new NSString(this._expAddBoard.StringValue);
							
							this._ccTempDepInfo.Expenses[_editChildCareExpIndex].Org = this._expAddOrg.StringValue;
							this._ccTempDepInfo.Expenses[_editChildCareExpIndex].Exp = temp;
							this._ccTempDepInfo.Expenses[_editChildCareExpIndex].Board = t;

							this._expRemoveBnt.Enabled = true;
							this._expModifyBnt.Enabled = true;
							bModified = true;
						}
					}
				}
			}
			if(!bModified && this._expAddExp.StringValue.Length > 0)
			{
				if(Double.TryParse(this._expAddExp.StringValue,out temp) && temp > 0 )
				{
					if(this._expAddBoard.StringValue.Length==0 || Int32.TryParse(this._expAddBoard.StringValue,out t))
					{
						NSMutableDictionary dc = NSMutableDictionary.FromObjectsAndKeys (
						                                                                 new NSString[] {
							new NSString(this._expAddExp.StringValue),
							new NSString(this._expAddOrg.StringValue),
							new NSString(this._expAddBoard.StringValue)
							}
						                                                                 , new NSString[] {
							new NSString("Exp"),
							new NSString("Org"),
							new NSString("Board")
							});
						
						this._expArrayControler.AddObject(dc);
						this._ccTempDepInfo.Expenses.Add(new ChildCareExp(this._expAddOrg.StringValue,t,temp,0,0));
						this._expRemoveBnt.Enabled = true;
						this._expModifyBnt.Enabled = true;
						
					}
				}
			}
			this._editChildCareExpIndex = -1;
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this._expAddPanel);
			this._expAddPanel.OrderOut (sender);			
		}
		[Action("ExpCancel:")]
		private void _onCCPAddCancel (NSObject sender)
		{
			this._editChildCareExpIndex = -1;
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this._expAddPanel);
			this._expAddPanel.OrderOut (sender);
		}
		private void _editAddressFieldChanged(object sender, System.EventArgs e)
		{
			int index = _curDepInfoIndex;			
			if(index ==-1 ) return;		
			this._dependents[index].address = this._address.StringValue;
		}
		private void _editAdoptionExpChanged(object sender, System.EventArgs e)
		{
			if(this._nSelIndex == -1 ) return;			
			int index = _curDepInfoIndex;			
			if(index ==-1 ) return;	
			if(this._adoptionExp.StringValue.Length!=0)
			{
				this._dependents[index].adoption = AdditionInfo.ConvertToDouble(this._adoptionExp.StringValue);
			}
			else this._dependents[index].adoption = 0;
			this._dependents[index].adoptionP = this._dependents[index].adoption;
		}
		private void _editArtsChanged(object sender, System.EventArgs e)
		{
			if(this._nSelIndex == -1 ) return;			
			int index = _curDepInfoIndex;			
			if(index ==-1 ) return;		
			if(this._artsAmount.StringValue.Length!=0)
			{
				this._dependents[index].arts = AdditionInfo.ConvertToDouble(this._artsAmount.StringValue);
			}
			else this._dependents[index].arts = 0;
		}
		private void _editDobYearChanged(object sender, System.EventArgs e)
		{
			_onDOBChanged();
		}
		private void _editFitnessChanged(object sender, System.EventArgs e)
		{
			if(this._nSelIndex == -1 ) return;			
			int index = _curDepInfoIndex;			
			if(index ==-1 ) return;		
			if(this._fitnessAmount.StringValue.Length!=0)
			{
				this._dependents[index].fitness = AdditionInfo.ConvertToDouble(this._fitnessAmount.StringValue);
			}
			else this._dependents[index].fitness = 0;
		}
		private void _editNetIncomeChanged(object sender, System.EventArgs e)
		{
			if(this._nSelIndex == -1 ) return;			
			int index = _curDepInfoIndex;			
			if(index ==-1 ) return;		
			if(this._netIncome.StringValue.Length!=0)
			{
				this._dependents[index].netIncome = AdditionInfo.ConvertToDouble(this._netIncome.StringValue);
				this._updateDisabilityTransfer();
			}
			else 
			{
				this._dependents[index].netIncome = 0;
				this._updateDisabilityTransfer();
			}
		}
		private void _editSin1Changed(object sender, System.EventArgs e)
		{
			_onSinChanged();
		}
		private void _editSin2Changed(object sender, System.EventArgs e)
		{
			_onSinChanged();
		}
		private void _editSin3Changed(object sender, System.EventArgs e)
		{
			_onSinChanged();
		}
		private void _editFedTuitionChanged(object sender, System.EventArgs e)
		{
			if(this._nSelIndex == -1 ) return;			
			int index = _curDepInfoIndex;			
			if(index ==-1 ) return;		
			if(this._tuisFedTrs.StringValue.Length!=0)
			{
				this._dependents[index].tuitionTrsf = AdditionInfo.ConvertToDouble(this._tuisFedTrs.StringValue);
			}
			else this._dependents[index].tuitionTrsf = 0;
		}
		private void _editProvTuitionChanged(object sender, System.EventArgs e)
		{
			if(this._nSelIndex == -1 ) return;			
			int index = _curDepInfoIndex;			
			if(index ==-1 ) return;		
			if(this._tuisProvTrs.StringValue.Length!=0)
			{
				this._dependents[index].tuitionTrsf_P = AdditionInfo.ConvertToDouble(this._tuisProvTrs.StringValue);
			}
			else this._dependents[index].tuitionTrsf_P = 0;
		}
		private void _oncheckRadioHealthy(object sender, System.EventArgs e)
		{
			_oncheckInfirmType(1);
		}
		private void _oncheckRadioInfirm(object sender, System.EventArgs e)
		{
			_oncheckInfirmType(2);
		}
		private void _oncheckRadioDisabled(object sender, System.EventArgs e)
		{
			_oncheckInfirmType(3);
		}
		private void _oncheckClaimDisabilities(object sender, System.EventArgs e)
		{
			this._disabilityTransferBnt.Enabled = this._claimDisability.State == NSCellStateValue.On;
			int index = _curDepInfoIndex;			
			
			if(index==-1 )
				return;
			
			this._dependents[index].transfer.canClaimIt =  (this._claimDisability.State ==  NSCellStateValue.On);
		}
		private void _onEditTrsfFedLine6(object sender, System.EventArgs e)
		{
			_calDepFedTransferLine8();
		}
		private void _onEditTrsfFedLine4(object sender, System.EventArgs e)
		{
			_calDepFedTransferLine8();
		}
		private void _onEditTrsfFedLine2(object sender, System.EventArgs e)
		{
			_calDepFedTransferLine8();
		}
	
		private void _onEditTrsfProvLine4(object sender, System.EventArgs e)
		{
			_calDepProvTransferLine8();
		}
		private void _onEditTrsfProvLine2(object sender, System.EventArgs e)
		{
			_calDepProvTransferLine8();
		}
		private void _onEditMedAtt(object sender, System.EventArgs e)
		{
			_updateMedicalExpenseWnd(this._medAttend);
		}
		private void _onEditMedVan(object sender, System.EventArgs e)
		{
			_updateMedicalExpenseWnd(this._medVan);
		}
		private void _onEditMedMov(object sender, System.EventArgs e)
		{
			_updateMedicalExpenseWnd(this._medMov);
		}
		private void _onEditMedOth(object sender, System.EventArgs e)
		{
			_updateMedicalExpenseWnd(this._medOth);
		}
	}
}
