/*
 * The main application window: it sizes itself to the screen, wires handlers to static events of
 * other types and to the start page, builds the menus, sets up the serial and usage objects, and
 * starts a delayed background check. A return is opened either from an existing entry (AS) or
 * through a new-return wizard (PS). Both load the record, call SS to swap the start layout for the
 * work tabs, and register the return with the navigation pane NE. MS removes a return and, when
 * none remain, XS restores the start layout. The WE flag pairs SS with XS: SS does its layout work
 * only while WE is true and clears it, and XS sets it again.
 */
using BLM;
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Threading.Tasks;

using SeriousBit.Licensing;
using ZenleRex.TaxEngine;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using DialogResult = System.Windows.Forms.DialogResult;

namespace A {
   public partial class a : Form, CA, IA {
      
      private static bool A = false, S = false;
      /// <summary>
      /// RA and DA keep no state of their own; they read and write JRM.C and VLS.XE, so a change
      /// made here is seen by every other reader of those statics.
      /// </summary>
      public static BLM RA { get { return JRM.C; }
         set { JRM.C = value; } }
      public static int DA { get { return VLS.XE; }
         set { VLS.XE = value; } }

      private static bool K = false;
      const string U = "CheckVerUpdatesEnt"; 
      const string M = "http://updates.example/ver15/CheckVerUpdatesEnt.txt";
      static string V;

      private int C;
      private TO L;
      private GL[] R;
      private ToolStripMenuItem D;
      private int O, Z;
      private bool B;

      private string UE;
      private SerialsManager EE;
      private int YE;
      private GL ME, AE, SE;
      private JX XE;
      private Crownwood.Magic.Docking.DockingManager VE;
      private UsageBomb JE;
      private bool CE;
      private float IE;
      private ZenleRex.NavigationPane NE;
      private bool WE;
      private int QE;
      private SG RE;
      private Pen N = new Pen(Color.Yellow);
      private SolidBrush W = new SolidBrush(Color.Yellow);
      private SolidBrush[] Q = new SolidBrush[3];
      private string KE = "";
      private B DE;
      private Z GE;
      private System.Windows.Forms.MenuStrip HE;
      private ToolStripMenuItem[] ZE;
      private ToolStripMenuItem TE, BE, FE, UY, EY;
      private StatusBar YY;
      private Crownwood.Magic.Controls.TabControl MY;
      private Crownwood.Magic.Controls.TabPage PY, AY, SY, XY;
      private Crownwood.Magic.Controls.TabbedGroups KY, VY, JY;
      private System.Windows.Forms.MainMenu CY;
      private ImageList IY;
      private SaveFileDialog NY;
      private OpenFileDialog WY;
      private System.Windows.Forms.Timer QY;
      private TL LY;
      private GroupBox RY;
      private Crownwood.Magic.Controls.TabPage DY, GY, OY;
      private CheckBox HY;
      private GroupBox ZY;
      private TabControl TY;
      private TabPage BY;
      private SplitContainer FY;
      private RichTextBox UM;
      private IContainer EM;
      private ToolStripItem[] YM, PM;
      private StringCollection AM;

      /// <summary>
      /// GA is not cached: each access returns JRM.IY at that moment, so after calls that switch
      /// the active record (GA.FM, JRM.ZY) it refers to the newly active one.
      /// </summary>
      private HRM GA {
         get { return JRM.IY; }
      }

      public a(string[] args) {
          // The same offset is added inside RK and subtracted afterwards, so with offset 4, C ends
          // up as RK(4) minus 4.
          int offset = 4; JRM.C = UJ;
         RE = new SG();
         SV();
         OA();
         if (SO.HE) {
            Text = DO.M(18904) + HRM.A;
         }
         System.Reflection.Assembly me = 
            System.Reflection.Assembly.GetExecutingAssembly();
         Stream s = me.GetManifestResourceStream(
            me.GetName().Name + 
               DO.M(40635)
         );
         Icon = new Icon(s);
         Rectangle myMonitor = new Rectangle();

            Screen myScreen = Screen.FromControl(this);
            myMonitor = myScreen.WorkingArea;            

         int w, h;
         string[] keyParts = new string[] {
             DO.M(40664),
             DO.M(40677),
             DO.M(40690),
             DO.M(40703),
             DO.M(40716)};
         // Only the width is centred. A 1200-pixel-wide form on a 1024-pixel working area is cut
         // to 1024 and placed at Left 0, while an 800-pixel form gets Left (1024 - 800) / 2 = 112.
         // The height is only clipped, and Top is always 0.
         w = Size.Width;
         h = Size.Height;
         if (w > myMonitor.Width) {
            w = myMonitor.Width;
            this.Left = 0;
         } else {
            this.Left = (myMonitor.Width - w) / 2;
         }
         if (h > myMonitor.Height) {
            h = myMonitor.Height;
         }
         this.Top = 0;
         C = (int) RK(offset) - offset;
         Size = new Size(w,h);
         Closing += new CancelEventHandler(NJ);
         
         Q[0] = new SolidBrush(Color.Blue);
         Q[1] = new SolidBrush(Color.Green);
         Q[2] = new SolidBrush(Color.Pink);
         
         YY.DrawItem += 
            new StatusBarDrawItemEventHandler(JJ);
         ZE = new ToolStripMenuItem[10];
         // R gets one extra slot (13 instead of 12) when SO.HE is set.
         if (SO.HE) {
            R = new GL[13];
         } else {
            R = new GL[12];
         }
         ApplicationStorage.GE(DO.M(40727));
         B = false;
         SO startPage = new SO(GA);
         SO.XE += new SO.FG(ES);
         // The start layout shows only DY, plus OY when SO.BE supplies a control, which is then
         // docked to fill OY.
         MY.TabPages.Clear();
         Control extraControl = SO.BE;
         // The right-hand panel holding UM stays collapsed until SS opens it for a loaded return.
         FY.Panel2Collapsed = true;
         if (extraControl != null) {
            OY.Dock = DockStyle.Fill;
            OY.Controls.Add(extraControl);
            MY.TabPages.AddRange(
               new Crownwood.Magic.Controls.TabPage[] {
                  DY, OY }
            );
         } else {
            MY.TabPages.AddRange(
               new Crownwood.Magic.Controls.TabPage[] { DY }
            );
         }
         JRM.O += new JRM.ERM(AK);
         JRM.B += new JRM.YRM(JM);
         JRM.EE += new JRM.PRM(KJ);
         global::A.MK.U += new global::A.MK.EK(BA);
         global::A.MK.M += new global::A.MK.YK(FA);
         Graphics graphics = CreateGraphics();
         // O and Z are a page of 8.5 by 11 inches in device pixels at the current DPI; at 96 DPI
         // that is 816 by 1056.
         O = (int) (8.5 * graphics.DpiX);
         Z = (int) (11 * graphics.DpiY);
         IE = 1.0F;
         if (null != graphics) {
            // Any horizontal DPI other than 96 raises a notice through JM; the layout is not
            // rescaled here.
            if (96 != (int) graphics.DpiX) {
               JM(this, DO.M(40800), DO.M(41202), 
                  RBY.Notify
               );
            }
         }
         UE = ApplicationStorage.InstallDir + DO.M(41686);
         DY.Controls.Add(startPage);
         startPage.VE += new SO.UO(SJ);
         startPage.JE += new SO.EO(AJ);
         startPage.CE += new SO.YO(PJ);
         startPage.IE += new SO.MO(VJ);
         startPage.NE += new SO.PO(OJ);
         startPage.WE += new SO.AO(YS);
         QW.U += new QW.CW(AS);
         QW.A += new QW.NW(PS);
         QW.M += new QW.IW(MS);
         KS();
         WE = true;
         string serialKey = "";
         // The serial key is the five stored values for keyParts joined in array order, and
         // SerialsManager is built from it with DO.M(41715).
         foreach (string part in keyParts) {
            serialKey += 
               ApplicationStorage.D(part);
         }
         EE = new SerialsManager(DO.M(41715), serialKey);
         EE.PublicKey = DO.M(41752);
         
         // CE records whether ApplicationStorage.EE succeeded; on an exception JE becomes null and
         // CE false. PS depends on this pair: with CE false only the return-count limit applies,
         // and with CE true the trial and tamper flags of JE can also block.
         CE = true;
         try {
            JE = ApplicationStorage.EE(EE);
         } catch (Exception) {
            JE = null;
            CE = false;
         }
         XY.AutoScroll = true;
         XE = new JX(GA, XY);
         VS(false);
         // The test font is created with family DO.M(2207) and an explicit charset byte, then
         // disposed at once. A failure is reported at Error level through JM, and construction
         // continues.
         try {
            Font testFont = new Font(new FontFamily(
               DO.M(2207)), 10, 
               FontStyle.Regular, 
               GraphicsUnit.Point, ((Byte)(204)));
            testFont.Dispose();
         } catch (Exception ex) {
            JM(this, DO.M(41847) + ex.Message, 
               DO.M(42237) + ex.Message, RBY.Error);
         }
       try {
          // HO.C is read as a fixed-layout date: characters 0-1 are the day, 3-4 the month and 6-9
          // the year. If the current time is earlier than that date, an error box is shown whose
          // text depends on whether the level is Basic. A short or non-numeric string throws and
          // is silently ignored by the empty catch.
          string day = HO.C.Substring(0, 2);
          string month = HO.C.Substring(3, 2);
          string year = HO.C.Substring(6, 4);
          if (DateTime.Now < new DateTime(
             Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day))) {
               if (JRM.C == BLM.Basic) {
                   DialogResult result = MessageBox.Show(DO.M(42589),
                      DO.M(15070) + HRM.A,
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
               } else {
                   MessageBox.Show(DO.M(42875),
                      DO.M(15070) + HRM.A,
                      MessageBoxButtons.OK, MessageBoxIcon.Error);
               }
         }
       } catch (Exception) { }
       // When A is set and the current date is past a fixed day in February of the year after
       // HRM.M, a warning is shown and MC is invoked with null arguments.
       if (A) {
           if (DateTime.Now > new DateTime(Convert.ToInt32(HRM.M+1), 
               Convert.ToInt32(2), Convert.ToInt32(25)))
           {
               if (JRM.C == BLM.Basic) {
                   MessageBox.Show(DO.M(43211),
                      DO.M(15070) + HRM.A,
                      MessageBoxButtons.OK, MessageBoxIcon.Warning);
               } else {
                   DialogResult result = MessageBox.Show(DO.M(43731),
                       DO.M(15070) + HRM.A,
                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
               }
               MC(null, null);
           }
       }
         Process currentProcess = Process.GetCurrentProcess();
         ProcessModule mainModule = 
            currentProcess.MainModule;
         // V becomes the folder of the main module, taken up to its last backslash, plus the
         // DO.M(44345) suffix. When no backslash is found past index 0, V keeps its previous value
         // and only the suffix is appended.
         int lastSlash = mainModule.FileName.LastIndexOf('\\');
         if (lastSlash > 0) {
            V = mainModule.FileName.Substring(0, lastSlash);
         }
         V = V + DO.M(44345);
         try {
            string setting = ApplicationStorage.Z(DO.M(44390));
            // The background task TA is started unless the stored setting equals DO.M(6381); a
            // missing (null) setting counts as not matching. Errors from this block and from ZA
            // are swallowed, so they never stop the window from opening.
            if (setting == null || !setting.Equals(DO.M(6381))) {
               Task startupTask = 
                  new Task(TA);
               startupTask.Start();
            }
         } catch (Exception) { }
         try {
            ZA();
         } catch (Exception) { }
      }

      private void OA() {
         // The menu strip uses image 12 of RE.Q, so that list must hold at least 13 images. LY
         // takes its background from an embedded resource stream.
         HE.BackgroundImage = RE.Q.Images[12];
         HE.BackgroundImageLayout = ImageLayout.Stretch;
         
         System.Reflection.Assembly me = 
            System.Reflection.Assembly.GetExecutingAssembly();
            Stream s = me.GetManifestResourceStream(
               me.GetName().Name + DO.M(17811)
            );
            LY.BackgroundImage = (Bitmap) Image.FromStream(s);
            LY.BackgroundImageLayout = ImageLayout.Stretch;
      }
      /// <summary>
      /// HA writes a result list into UM. An empty collection yields a single blue bold line and
      /// returns early. Otherwise a header is written in red when hasErrors is set, or in blue when
      /// it is not, followed by each item as a black bullet. When SO.HE is set, the error header
      /// gets two text substitutions. Every exception is swallowed, so a failure can leave UM
      /// partly filled.
      /// </summary>
      private void HA(StringCollection items, bool hasErrors) {
         try {
            UM.Clear();
            UM.BulletIndent = 15;
            if (items.Count == 0) {
               UM.SelectionColor = System.Drawing.Color.Blue;
               UM.SelectionFont = new Font(DO.M(2207), 
                  9, FontStyle.Bold);
               UM.SelectedText += DO.M(17846) +
                  OBY.W(DBY.SecDef06);
               return;
            }
            UM.SelectionFont = new Font(DO.M(2207), 
               9, FontStyle.Bold);
            if (hasErrors) {
               UM.SelectionColor = System.Drawing.Color.Red;
               if (SO.HE) {
                  UM.SelectedText += OBY.W(DBY.SecDef07).Replace(DO.M(17849),
                     DO.M(17864)).Replace(DO.M(17875),
                     DO.M(17892));
               } else {
                  UM.SelectedText += OBY.W(DBY.SecDef07); 
               }
            } else {
               UM.SelectionColor = System.Drawing.Color.Blue;
               UM.SelectedText += OBY.W(DBY.SecDef08); 
            }
            Font itemFont = new Font(DO.M(2207), 9, 
               FontStyle.Regular);
            UM.SelectionColor = System.Drawing.Color.Black;
            UM.SelectionBullet = true;
            foreach (string item in items) {
               UM.SelectionFont = itemFont;
               UM.SelectedText += item + DO.M(17846);
            }
            UM.SelectionBullet = false;
         } catch (Exception) { }
      }
      public void ZA() {
         bool isBasic = (JRM.C == BLM.Basic);
         // Processes are scanned until the first one whose name contains DO.M(17899). The break
         // means at most one message box is shown, no matter how many processes match.
         foreach (Process process in System.Diagnostics.Process.GetProcesses()) {
            if (process.ProcessName.Contains(DO.M(17899))) {
              MessageBox.Show(this,
                (isBasic) ? DO.M(18472) : DO.M(17928),
                DO.M(15070) + HRM.A,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
               break;
            }
         }
      }
       /// <summary>
       /// TA waits 3 seconds, sets DA to 1 and calls MK.IA(false). The application exits only if DA
       /// no longer holds 1 after that call. Because this is async void with an empty catch, every
       /// failure, including inside MK.IA, is silent.
       /// </summary>
       private async static void TA() {try {
         await Task.Delay(3000);
         DA = 1;
          global::A.MK.IA(false);
          if (DA != 1) {
             System.Windows.Forms.Application.Exit();
          }
       } catch (Exception) { } }
      /// <summary>
      /// BA and FA, subscribed to MK.U and MK.M in the constructor, show TD modally over this
      /// window for the given grid of rows (FA also passes a starting index) and dispose it once it
      /// closes.
      /// </summary>
      private void BA(string[,] rows) {
         TD dialog = new TD(rows);
         dialog.ShowDialog(this);
         dialog.Dispose();
      }
      private void FA(string[,] rows, int index) {
         TD dialog = new TD(rows, index);
         dialog.ShowDialog(this);
         dialog.Dispose();
      }
      /// <summary>
      /// ES is the SO.XE handler. It replaces the first top-level menu's drop-down with either YM
      /// or PM, then refreshes state through VS(false).
      /// </summary>
      private void ES(bool useFirstItems) {
         ToolStripMenuItem firstMenu = HE.Items[0] as ToolStripMenuItem;
         firstMenu.DropDownItems.Clear();
         if (useFirstItems) {
            firstMenu.DropDownItems.AddRange(YM); 
         } else {
            firstMenu.DropDownItems.AddRange(PM); 
         }
         VS(false);
      }
      private void YS(object sender) {
         MY.SelectedTab = GY;
      }
      private void MS(DLM manager, int returnId) {
         // Nothing happens when GA.BM() is 0. The early returns inside the try still pass through
         // finally, which restores the cursor.
         if (GA.BM() == 0) { return; }
         Cursor = Cursors.WaitCursor;
         try {
            HRM record = JRM.GY(returnId);
            if (record == null) { return; }
            // ZM runs on the record before NE drops its form, and NE being null skips the form
            // removal and layout reset entirely.
            record.ZM();
            if (NE == null) {
               return;
            }
            NE.DeleteForm(returnId);
            // NE.VerifiedFormCount of 0 means no returns remain open, so the window reverts to the start layout
            // and the dialogs are released; otherwise the first remaining return is selected.
            if (NE.VerifiedFormCount == 0) {
               Crownwood.Magic.Controls.TabControl.
                  ThemeColor = Color.LightSkyBlue;
               XS();
               if (SO.HE) {
                  Text = DO.M(18904) + HRM.A;
               } else {
                  Text = DO.M(15070) + HRM.A;
               }
                KE = "";
               if (GE != null) { GE.DA(); }
               if (DE != null) { DE.DA(); }
               // The dialogs are released through DA before their references are cleared, matching
               // what XS does.
               GE = null;  DE = null;
            } else {
               NE.SelectLastVerifiedForm(0);
            }
         } catch (Exception) {
         } finally {
            Cursor = Cursors.Default;
         }
      }
      private void PS(DLM manager) {
         // Opening a new return is refused with an error naming the limit in three cases: QE has
         // reached XK(), or, when CE is true, JE reports an inactive trial or tampering. When CE
         // is true but JE is null, the whole check is skipped.
         int limit = XK();
         string limitText;
         if (!CE || (JE != null)) {
            if ((QE >= limit) ||
               (CE && !JE.IsTrialActive) ||
               (CE && JE.IsHacked)) {
               limitText = Convert.ToString(limit);
               JM(this, DO.M(18947) + limitText +
                  DO.M(19024), DO.M(19049) + limitText +
                  DO.M(19120), RBY.Error
               );
               return;
            }
         }
         // The year and YE of the currently open return are remembered so that, if the wizard
         // reports YD, GA.FM can switch back to that return and reselect it in NE.
         int previousYear = 0;
         int previousIndex = -1;
         if (GA.BM() != 0) {
            previousYear = System.Convert.ToInt32(GA.HA(DO.M(26), DO.M(19147)));
            previousIndex = YE;
         }
         YE = JRM.CY(true).HE;
         WK wizard = new WK(true);
         DialogResult result = wizard.ShowDialog(this);
         if (wizard.YD) {
            GA.ZM();
            if (previousYear != 0 && previousIndex != -1) {
               GA.FM(previousYear);
               YE = previousIndex;
               if (GA.BM() != 0 && NE != null) {
                  if (NE.VerifiedFormCount > 0) {
                     NE.SelectLastVerifiedForm(0);
                  }
               }
            }
            wizard.Dispose();
            GC.Collect();
            return;
         }
         // HG is read before the wizard is disposed. These keys are removed from the loaded data
         // through GA.DP after the return is registered, and from the linked previous record as
         // well.
         System.Collections.Specialized.StringCollection keysToDrop = wizard.HG;
         wizard.Dispose();
         GC.Collect();
         int fileYear = Convert.ToInt32(GA.HA(
            DO.M(26), DO.M(19147)));
         // The new return is not opened when either name field is empty or the year is 0; nothing
         // is reset in that case.
         if (GA.HA(DO.M(26), DO.M(43)).ToString().Length == 0 ||
            GA.HA(DO.M(26), DO.M(65)).ToString().Length == 0 ||
            fileYear == 0) {
            return;
         }
         GA.ZE = manager; 
         try {
            Cursor = Cursors.WaitCursor;
            SS();
            double jobTime = 0;
            int previousRecord;
            string previousName;
            // For a linked return (GA.TY), the previous record GA.BY is activated and registered
            // in NE first, and its job time is read so it can be copied into the new record after
            // GA.FM switches back.
            if (GA.TY) {
               previousRecord = GA.BY;
               previousName = GA.HA(previousRecord, DO.M(26), DO.M(43)) + DO.M(62) +
                  GA.HA(previousRecord, DO.M(26), DO.M(65));
               int previousFileYear = Convert.ToInt32(GA.HA(previousRecord, DO.M(26), DO.M(19147)));
               GA.FM(previousFileYear);
               GA.ZE = manager; 
               NE.AddVerfiedForm(previousName, previousFileYear, LX(true, previousRecord, false));
               jobTime = GA.WA(DO.M(19154), DO.M(19181));
               L.NG(true);
               L.BYE = true;
               if (keysToDrop != null) {
                  foreach (string key in keysToDrop) {
                     GA.DP(key);
                  }
               }
            }
            int currentYear = GA.FM(fileYear);
            if (GA.TY) {
               GA.HP(DO.M(26), DO.M(19196), jobTime);
            }
            QX(true, false);
            String returnName = 
               GA.HA(DO.M(26), DO.M(43)) + DO.M(62) +
               GA.HA(DO.M(26), DO.M(65));
            Text = (SO.HE) ?
               DO.M(18904) + HRM.A + DO.M(19227) + returnName :
               DO.M(15070) + HRM.A + DO.M(19227) + returnName ;
            // AddVerifiedForm, which takes GA.YY, is used for linked returns, and AddVerfiedForm
            // for single ones.
            GA.EY();
            if (GA.TY) {
               GA.FY.EY();
               NE.AddVerifiedForm(GA.YY, returnName, fileYear, L);
            } else {
               NE.AddVerfiedForm(returnName, fileYear, L);
            }       
            if (!L.IF) {
               L.IG(true);
            }
            if (keysToDrop != null) {
               foreach (string key in keysToDrop) {
                  GA.DP(key);
               }
            }
            L.BYE = true;
            LY.Enabled = true;
            VS(true);
            KE = null;
            // After loading, the previous record's job time is written back to it. If the new
            // record's value is larger, L.NG(true) flags a change.
            if (GA.TY) {
               double currentJobTime = GA.WA(DO.M(19154), 
                  DO.M(19181));
               GA.HP(GA.BY, DO.M(26), DO.M(19196), 
                  jobTime);
               if (currentJobTime > jobTime) {
                  L.NG(true);
               }
            }
            // Each of the two sections is removed as a whole when any of the tested fields in it
            // is positive.
            if (GA.WA(DO.M(19234), DO.M(19249)) > 0 ||
               GA.WA(DO.M(19234), DO.M(19262)) > 0) {
               GA.DP(DO.M(19234));
            }
            if (GA.WA(DO.M(19275),DO.M(19290)) > 0) {
               GA.DP(DO.M(19275));
            }
            // A Yes answer runs CK straight away with null arguments.
            if (MessageBox.Show(this, 
                  OBY.W(DBY.Other20),
                  DO.M(15070) + HRM.A,
                  MessageBoxButtons.YesNo, 
                  MessageBoxIcon.Information) == 
                  DialogResult.Yes) {
               CK(null, null);
            }
         } finally {
            // This finally runs even on the early exceptions above, so the cursor is always
            // restored, the window repainted and ZV called.
            Cursor = Cursors.Default;
            Refresh();
            ZV(null, null);
         }
      }
      private void AS(DLM manager, HLM entry) {
         // AS opens an existing entry. If NE already holds entry.C, an error is reported and
         // nothing is loaded, so the same return cannot be open twice.
         try {
            Cursor = Cursors.WaitCursor;
            if (NE != null) {
               if (NE.DoesTaxReturnExists(entry.C)) {
                  Cursor = Cursors.Default;
                  GA.VS(RBY.Error, DBY.SecDef081);
                  return;
               }
            }
            YE = JRM.ZY(manager, entry);
            HRM record = JRM.GY(entry.C);
            string linkFlag = record.GA(DO.M(26), DO.M(19303));
            // When the link flag equals DO.M(6381), the linked entry is looked up by id in
            // manager.SE(null). If it is found, it is loaded and the two records exchange their GE
            // values. If it is not, the link is cleared on this record, both in TY and in the
            // stored flag.
            if (linkFlag.Equals(DO.M(6381))) {
               int linkedId = Convert.ToInt32(record.HA(DO.M(26), 
                  DO.M(19328))); 
               HLM linkedEntry = null; 
               List < HLM > entries = manager.SE(null); 
               foreach (HLM candidate in entries) { 
                  if (candidate.C == linkedId) { 
                     linkedEntry = candidate; 
                     break; 
                  } 
               } 
               if (linkedEntry != null) { 
                  int linkedIndex = JRM.ZY(manager, linkedEntry); 
                  HRM linkedRecord = JRM.DY(linkedIndex); 
                  linkedRecord.UM(record.GE); 
                  record.UM(linkedRecord.GE); 
               } else { 
                  record.TY = false; 
                  record.HP(DO.M(26), DO.M(19303), DO.M(19347)); 
               } 
            } 
            int entryIndex = JRM.OY(entry.C);
            SS();
            String returnName = 
               GA.HA(DO.M(26), DO.M(43)) + DO.M(62) +
               GA.HA(DO.M(26), DO.M(65));
            Text = DO.M(18904) + HRM.A + DO.M(19227) + returnName;
            int fileYear = Convert.ToInt32(GA.HA(DO.M(26), DO.M(19147)));
            if (GA.TY) {
               int previousRecord = GA.BY;
               // A linked record whose BY is -1 is treated as unlinked by clearing TY, so the
               // second GA.TY test below takes the single-return path.
               if (previousRecord != -1) {
                     String previousName =
                        GA.HA(previousRecord, DO.M(26), DO.M(43)) + DO.M(62) +
                        GA.HA(previousRecord, DO.M(26), DO.M(65));
                   int previousFileYear = Convert.ToInt32(GA.HA(previousRecord, DO.M(26), DO.M(19147)));
                   YE = GA.FM(previousFileYear);
                   int linkedYear = Convert.ToInt32(GA.HA(DO.M(26), 
                      DO.M(19328)));
                   // The stored linked year is rewritten only when it differs from this return's
                   // year.
                   if (linkedYear != fileYear) {
                      GA.HP(DO.M(26), DO.M(19328),
                         fileYear);
                   }
                   QX(false, false);
                   NE.AddVerfiedForm(previousName, previousFileYear, L);
                   L.BYE = false;
               } else { 
                  GA.TY = false;
               }
            }
            YE = GA.FM(fileYear);
            QX(false, false);
            if (GA.TY) {
               fileYear = GA.GE;
               NE.AddVerifiedForm(GA.YY, returnName, fileYear, L);
               int linkedYear = Convert.ToInt32(GA.HA(DO.M(26), 
                  DO.M(19328)));
               // The year distance comes from the positions JRM.OY gives the two years.
               int yearDistance = JRM.OY(linkedYear) - JRM.OY(fileYear);
            } else {
               NE.AddVerfiedForm(returnName, fileYear, L);
            }
            L.BYE = false;
            LY.Enabled = true;
            VS(true);
         } catch (ArgumentException) {
         } finally {
            Cursor = Cursors.Default;
         }
      }
      private void SS() {
         // WE is cleared before any layout work, so SS runs at most once until XS sets WE again,
         // even if the work below throws.
         if (!WE) { return; }
         try {
            WE = false;
            int width = Size.Width;
            int height = Size.Height;
            // The stored width and height apply only when present and parseable; otherwise the
            // current size is kept.
            string setting = ApplicationStorage.Z(DO.M(19352));
            int storedWidth;
            if (!String.IsNullOrEmpty(setting)) {
                if (int.TryParse(setting, out storedWidth)) {
                    width = storedWidth;
                }
            }
            setting = ApplicationStorage.Z(DO.M(19367));
            int storedHeight;
            if (!String.IsNullOrEmpty(setting)) {
                if (int.TryParse(setting, out storedHeight)) {
                    height = storedHeight;
                }
            }
            Size = new Size(width, height);
            MY.TabPages.Clear();
            // OY joins the work tabs only when it actually holds a control.
            if (OY.Controls.Count != 0) {
               MY.TabPages.AddRange(
                  new Crownwood.Magic.Controls.TabPage[] {
                     PY, AY, SY, XY, OY }
               );
            } else {
               MY.TabPages.AddRange(
                  new Crownwood.Magic.Controls.TabPage[] {
                     PY, AY, SY, XY }
               );
            }
            FY.Panel2Collapsed = false;
            UM.Clear(); UM.SelectionColor = System.Drawing.Color.Blue;
            UM.SelectionFont = new Font(DO.M(2207), 
               10, FontStyle.Regular);
            UM.SelectedText += DO.M(19382) + 
               OBY.W(DBY.SecDef12);
            OS();
            PX();
            try {
                setting = ApplicationStorage.Z(DO.M(19387));
                int splitterDistance;
                if (!String.IsNullOrEmpty(setting)) {
                    // A stored splitter distance that fails to parse is ignored, and one the
                    // control rejects is swallowed by the inner catch.
                    if (int.TryParse(setting, out splitterDistance)) {
                        FY.SplitterDistance = splitterDistance;
                    }
                }
            } catch (Exception) { }
            GC.Collect();
         } catch (Exception ex) {
            bool isBasic = (JRM.C == BLM.Basic);
            // Only an exception whose message contains DO.M(19416) is shown to the user; the text
            // depends on the Basic level, and the non-Basic text includes details from UK.L. All
            // other exceptions leave the layout partly switched without notice.
            if (ex.Message.Contains(DO.M(19416))) {
               DialogResult result = MessageBox.Show(this,
                  (isBasic) ? DO.M(19506) :
                     DO.M(19445) + global::A.UK.L(ex), 
                  DO.M(15070) + HRM.A,
                  MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
         }
      }
      private void XS() {
         // XS undoes SS: it re-arms WE, releases the dialogs, calls AX, restores the start tabs,
         // collapses the UM panel and hides all docked contents.
         WE = true;
         if (GE != null) { GE.DA(); }
         if (DE != null) { DE.DA(); }
         AX();
         MY.TabPages.Clear();
         GE = null;  DE = null;
         FY.Panel2Collapsed = true;
         // Unlike the constructor, which adds OY when SO.BE is non-null, this chooses the start
         // tabs by SO.HE.
         if (SO.HE) {
            MY.TabPages.AddRange(
               new Crownwood.Magic.Controls.TabPage[] {
                  DY, OY }
            );
         } else {
            MY.TabPages.AddRange(
               new Crownwood.Magic.Controls.TabPage[] { DY }
            );
         }
         VS(false); 
         VE.HideAllContents();
         GC.Collect();
      }
      protected void KS() {
         // The menus are created in the order JS, CS, RS, IS, GS but added to HE as first, second,
         // third (IS), fourth (RS) and last.
         ToolStripMenuItem firstMenu = JS();
         ToolStripMenuItem secondMenu = CS();
         ToolStripMenuItem fourthMenu = RS();
         ToolStripMenuItem thirdMenu = IS();
         ToolStripMenuItem lastMenu = GS();
         HE.Items.AddRange(new ToolStripMenuItem[] {
             firstMenu, secondMenu, thirdMenu, fourthMenu, lastMenu });
         BS(true);
         // ZY is made 50 pixels shorter than RY's current height.
         ZY.Size = new Size(ZY.Size.Width, RY.Size.Height - 50);
         YX();
         VS(false);
      }
   }
}
