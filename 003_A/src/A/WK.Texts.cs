/*
 * Gives the form its display text and help behaviour: one method fills every control's caption
 * from numbered lookups through DO.M, adding HRM values to some of them. Another method opens a
 * help file whose path depends on JRM.C. Three read-only properties pass through JRM.IY and the
 * private fields SY and VY. Disposal releases HE before the base form's resources.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ZenleRex.TaxEngine;
namespace A {
	public partial class WK : Form {
		/// <summary>
		/// Fills control captions, subtitles and list items in one pass. Each value comes from DO.M
		/// with a fixed numeric key, and identical keys give matching text on different controls. A
		/// later assignment to the same control replaces an earlier one.
		/// </summary>
		private void BR() {
			AE.Text = DO.M(316863);
			DP.Text = DO.M(317089);
			YE.Text = DO.M(317433);
			ME.Text = DO.M(318041);
			IE.Text = DO.M(303853);
			JL.Text = DO.M(318265);
			EL.Text = DO.M(318473);
			VL.Text = DO.M(318611);
			XL.Text = DO.M(318959);
			SL.Text = DO.M(122197);
			PL.Text = DO.M(122190);
			ML.Text = DO.M(319000);
			YL.Text = DO.M(319436);
			RE.Text = DO.M(303641);
			OA.Text = DO.M(303641);
			// Clearing first means that running BR again replaces the three entries instead of
			// adding a second copy.
			OA.Items.Clear();
			var items = OA.Items;
			object[] entries = new object[3];
			entries[0] = DO.M(320168);
			entries[1] = DO.M(320173);
			entries[2] = DO.M(320180);
			items.AddRange(entries);
			KX.Text = DO.M(303641);
			BY.Text = DO.M(303641);
			UM.Text = DO.M(303641);
			ZM.Text = DO.M(303641);
			GY.Text = DO.M(303641);
			WC.Text = DO.M(303641);
			GC.Text = DO.M(320189);
			IE.Text = DO.M(320250);
			QE.Text = DO.M(320317);
			VX.Text = DO.M(320360);
			NE.Text = DO.M(320403);
			CE.Text = DO.M(320440);
			CE.Text = DO.M(320493);
			WN.Text = DO.M(320532);
			IN.Text = DO.M(320565);
			YV.Text = DO.M(320574);
			AV.Text = DO.M(320629);
			UX.Text = DO.M(320775);
			EX.Text = DO.M(321241);
			// FS is hidden and YX is shown here, so BR also sets which of the two is visible, not
			// just their text.
			FS.Visible = false;
			YX.Visible = true;
			EC.Text = DO.M(322031);
			TA.Text = DO.M(322122);
			BA.Text = DO.M(322249);
			O.SubTitle = DO.M(322433);
			Z.SubTitle = DO.M(322506);
			HA.Text = DO.M(322577);
			TX.Text = VE.Text = DO.M(322590);
			JE.Text = DO.M(322605);
			ZA.Text = DO.M(322626);
			EM.Text = DO.M(322647);
			YM.Text = DO.M(322690);
			JX.CaptionTitle = JX.SubTitle = DO.M(322735);
			// Some captions are built from a lookup, then HRM.A, then another lookup, so the value
			// of HRM.A when BR runs appears inside the text.
			FY.Text = DO.M(322756) + HRM.A + DO.M(322839);
			TY.Text = DO.M(322981);
			ZY.Text = DO.M(323191) + HRM.A;
			AW.Text = DO.M(323333) + HRM.A + DO.M(323456);
			MW.Text = DO.M(323539);
			YS.Text = DO.M(323693);
			LY.Text = DO.M(323698);
			XC.Text = DO.M(323707);
			DY.Text = DO.M(323754);
			OY.Text = DO.M(323767);
			HY.Text = DO.M(323814);
			WS.Text = DO.M(323839);
			EW.Text = RS.Text = DO.M(122190);
			YW.Text = LS.Text = DO.M(122197);
			QS.Text = DO.M(323900) + HRM.A + DO.M(324096);
			AP.Text = CX.Text = DO.M(324099);
			OS.Text = DO.M(324160);
			PM.Text = DO.M(324165) + HRM.A + DO.M(324226);
			WX.Text = DO.M(2505);
			QX.Text = DO.M(320360);
			RX.Text = DO.M(320403);
			DX.Text = DO.M(320317);
			BX.Text = DO.M(324229);
			IV.Text = DO.M(324238);
			CV.Text = DO.M(324301);
			OC.Text = DO.M(324398);
			HC.Text = DO.M(324431);
			IX.Text = DO.M(324492);
			JC.Text = DO.M(322735);
			NM.Text = DO.M(324575);
			WM.Text = DO.M(324624);
			TS.Text = DO.M(122190);
			BS.Text = DO.M(122197);
			MV.Text = DO.M(122190);
			PV.Text = DO.M(122197);
			CI.Text = DO.M(324701);
			RI.Text = DO.M(324750);
			II.Text = DO.M(324855);
			NI.Text = DO.M(324930);
			BK.SubTitle = DO.M(325126);
			w.Text = DO.M(325209);
			y.Text = DO.M(325459);
			z.Text = DO.M(325697);
			QK.Text = DO.M(326093);
			x.Text = DO.M(326471);
			JK.Text = HM.Text = DO.M(326679);
			IM.Text = DO.M(326740);
			RM.Text = DO.M(326823);
			DM.Text = DO.M(122190);
			GM.Text = DO.M(122197);
			OM.Text = DO.M(326862) + HRM.A + DO.M(324096);
			UI.Text = DO.M(327064);
			EI.Text = DO.M(327191);
			TC.Text = DO.M(327415);
			PI.Text = DO.M(327472);
			MI.Text = DO.M(327684);
			YI.Text = DO.M(327818);
			DA.Text = DO.M(327927);
			WA.Text = DO.M(328391);
			RA.Text = DO.M(328488);
			QA.Text = DO.M(328804) + HRM.A;
			// Appends one less than HRM.M, converted to a string: if HRM.M were 5, the caption
			// would end in "4".
			DK.Text = DO.M(329032) + Convert.ToString(HRM.M - 1);
			ZK.Text = DO.M(329302);
			TK.Text = DO.M(329335);
			XW.Text = DO.M(329374);
			KC.Text = DO.M(329532);
			XS.Text = DO.M(329651);
			VS.Text = DO.M(329752);
			CS.Text = DO.M(329851);
			HM.Text = DO.M(326679);
			XM.Text = DO.M(329956);
			DE.Text = DO.M(326471);
			GE.Text = DO.M(330152);
			Text = DO.M(330352);
			UV.Text = DO.M(330409);
			XK.Text = DO.M(330789);
			YK.Text = DO.M(331259);
			PK.Text = DO.M(331669);
			AK.Text = DO.M(331835);
			MK.Text = DO.M(332189);
			HV.SubTitle = DO.M(332258);
			GV.SubTitle = DO.M(332355);
			OV.SubTitle = DO.M(332452);
			VW.SubTitle = DO.M(332549);
			QV.Text = DO.M(38969);
			RV.Text = DO.M(142084);
			SJ.Text = DO.M(332670);
			EJ.Text = DO.M(332904);
			MJ.Text = DO.M(333116);
			AJ.Text = DO.M(333173);
			XJ.SubTitle = DO.M(142916);
			KQ.Text = DO.M(333264);
			JQ.Text = DO.M(333383);
			IQ.Text = DO.M(333492);
			NQ.Text = DO.M(122197);
			WQ.Text = DO.M(333559);
			QQ.Text = DO.M(122197);
			RQ.Text = DO.M(333666);
			KJ.Text = DO.M(333721) + HRM.A + DO.M(333855);
			IJ.Text = DO.M(333874);
			CJ.Text = DO.M(333915);
			FC.Text = DO.M(314030);
			EV.SubTitle = DO.M(314030);
			KW.Text = DO.M(333958);
			IW.Text = DO.M(334063);
			QW.Text = DO.M(334319);
			WW.Text = DO.M(334428);
			ZN.Text = DO.M(334660);
			// Sets the captions of R's five navigation buttons.
			R.NextButton.Text = DO.M(334864);
			R.CancelButton.Text = DO.M(68832);
			R.BackButton.Text = DO.M(334883);
			R.FinishButton.Text = DO.M(334906);
			R.HelpButton.Text = DO.M(22845);
			D.SubTitle = DO.M(334913);
			// A chained assignment, so all four of these properties get the same string from a
			// single lookup.
			XQ.SubTitle = XJ.SubTitle = IS.CaptionTitle = IS.SubTitle = DO.M(142916);
			B.SubTitle = DO.M(322735);
			KM.SubTitle = DO.M(335028);
			ZC.SubTitle = VM.SubTitle = DO.M(335067);
			PS.SubTitle = DO.M(335166);
			UE.SubTitle = DO.M(335223);
			OP.SubTitle = DO.M(335280);
			HP.SubTitle = DO.M(335339);
			ZP.SubTitle = DO.M(335398);
			TP.SubTitle = DO.M(335461);
			BP.SubTitle = DO.M(335524);
			FP.SubTitle = DO.M(335585);
			EA.SubTitle = DO.M(335654);
			YA.SubTitle = DO.M(335715);
			JM.SubTitle = DO.M(335772);
			CM.SubTitle = DO.M(213126);
			PA.SubTitle = DO.M(335815);
			NA.SubTitle = DO.M(335852);
			AS.SubTitle = DO.M(335925);
			EE.SubTitle = DO.M(335974);
			CC.Text = DO.M(336011);
			FV.SubTitle = DO.M(336283);
			DI.SubTitle = DO.M(336382);
			GI.SubTitle = DO.M(336481);
			DN.SubTitle = DO.M(336580);
			OI.SubTitle = DO.M(336679);
			HI.SubTitle = DO.M(336778);
			ZI.SubTitle = DO.M(336877);
			TI.SubTitle = DO.M(336978);
			BI.SubTitle = DO.M(337079);
			FI.SubTitle = DO.M(337180);
			QJ.SubTitle = DO.M(337281);
			RJ.Text = DO.M(337346);
			DJ.Text = DO.M(337461);
			GJ.Text = DO.M(337733);
			OJ.Text = DO.M(338031);
			HJ.Text = DO.M(338293);
			ZJ.Text = DO.M(338581);
			FJ.Text = DO.M(338739);
			HW.Text = TJ.Text = DO.M(338903);
			UC.Text = BJ.Text = DO.M(338956);
			NW.Text = DO.M(339005);
			IW.Text = DO.M(339539);
			QW.Text = DO.M(339711);
			WW.Text = DO.M(339905);
			DW.Text = DO.M(340097) + HRM.A + DO.M(340198);
			ZW.Text = DO.M(340239);
			YQ.Text = DO.M(340358);
			MQ.Text = DO.M(340496);
			GW.Text = DO.M(340621);
			FW.Text = ZQ.Text = OQ.Text = UQ.Text = DO.M(340650);
			CW.Text = DO.M(340761);
			FQ.Text = DO.M(340790);
			HS.SubTitle = DO.M(340889);
			IL.SubTitle = DO.M(60248);
			GS.Text = DO.M(340922) + HRM.A + DO.M(341015);
			HN.Text = DO.M(341064);
			SM.Text = DO.M(341123) + HRM.A;
		}
		/// <summary>
		/// Has an event-handler signature. It starts from the install directory and appends one of
		/// two relative paths, picking the first only when JRM.C equals BLM.PART11.
		/// </summary>
		private void FR(object sender, EventArgs args) {
			string helpFile = ApplicationStorage.InstallDir;
			if(JRM.C == BLM.PART11) {
				helpFile += DO.M(28896);
			}
			else {
				helpFile += DO.M(28945);
			}
			// Changes backslashes to the current platform's separator. On Windows the path is
			// unchanged; where the separator is '/', a path such as "docs\x" becomes "docs/x".
			helpFile = helpFile.Replace('\\', Path.DirectorySeparatorChar);
			// Opens the help file with this form as parent. A prefix string goes before the path,
			// and the topic is chosen by the identifier passed as the last argument, because the
			// navigator is TopicId.
			Help.ShowHelp(this, DO.M(28994) + helpFile, HelpNavigator.TopicId, DO.M(32317));
		}
		/// <summary>
		/// Gives the class access to the shared HRM instance held in JRM.IY.
		/// </summary>
		private HRM UD {
			get {
				return JRM.IY;
			}
		}
		/// <summary>
		/// Read-only public view of the SY field; nothing in this file changes SY.
		/// </summary>
		public bool ED {
			get {
				return SY;
			}
		}
		/// <summary>
		/// Read-only public view of the VY field.
		/// </summary>
		public bool YD {
			get {
				return VY;
			}
		}
		/// <summary>
		/// HE is disposed only when disposing is true, which is the explicit Dispose path, not
		/// finalization. The null check covers the case where HE was never created.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(HE != null) {
					HE.Dispose();
				}
			}
			// The base call runs after HE has been released, so the form's own resources are
			// released last.
			base.Dispose(disposing);
		}
	}
}
