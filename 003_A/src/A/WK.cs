/*
 * Declares the fields, constructor and shared static arrays of a Windows Forms dialog whose body
 * is a Crownwood Magic WizardControl (R) holding many WizardPage instances. The constructor calls
 * MD first, then sets up the date pickers, removes up to two wizard pages depending on JRM.QE and
 * HA.A, and attaches handlers: VD for text changes, CD and ND for key presses, WZ for closing and
 * FR for the Help button. Whether the client is new is passed to the constructor and kept in CY.
 * That value decides whether the Finish button starts enabled and whether combo box WC can be
 * locked. The form is also shortened to fit the working area of its screen. The static arrays and
 * the color field are built once per type and shared by every instance, each array entry coming
 * from a DO.M call with an integer argument.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using Crownwood.Magic.Controls;

namespace A {
    /// <summary>
    /// Form for file information.
    /// </summary>
    public partial class WK : System.Windows.Forms.Form {
        /// <summary>
        /// Wizard host for the WizardPage fields of this class. The constructor removes pages from
        /// its WizardPages collection, sets the states of its Finish and Help buttons, attaches FR
        /// to its help button and gives its tab control the system control color.
        /// </summary>
        private Crownwood.Magic.Controls.WizardControl R;
        /// <summary>
        /// Of the WizardPage fields, only QJ and IL are removed inside the constructor, each under
        /// its own flag. The constructor leaves the other pages in R as they are.
        /// </summary>
        private Crownwood.Magic.Controls.WizardPage D;
        private Crownwood.Magic.Controls.WizardPage O;
        private Crownwood.Magic.Controls.WizardPage Z;
        private Crownwood.Magic.Controls.WizardPage B;
        private Crownwood.Magic.Controls.WizardPage UE;
        private Crownwood.Magic.Controls.WizardPage EE;
        private System.Windows.Forms.Label YE;
        private System.Windows.Forms.Label ME;
        private System.Windows.Forms.Label AE;
        private System.Windows.Forms.GroupBox SE;
        /// <summary>
        /// XE and KE share the ND key-press handler, not the CD handler used by TE, BE and FE.
        /// </summary>
        private System.Windows.Forms.TextBox XE;
        private System.Windows.Forms.TextBox KE;
        private System.Windows.Forms.Label VE;
        private System.Windows.Forms.Label JE;
        private System.Windows.Forms.GroupBox CE;
        private System.Windows.Forms.GroupBox IE;
        private System.Windows.Forms.Label NE;
        private System.Windows.Forms.TextBox WE;
        private System.Windows.Forms.Label QE;
        private System.Windows.Forms.ComboBox RE;
        private System.Windows.Forms.Label DE;
        private System.Windows.Forms.Label GE;
        private System.ComponentModel.Container HE;
        private System.Windows.Forms.Panel ZE;
        /// <summary>
        /// TE, BE and FE share one CD key-press handler instance. BE and FE also raise VD on every
        /// text change, so these two boxes pass through both handlers.
        /// </summary>
        private System.Windows.Forms.TextBox TE;
        private System.Windows.Forms.TextBox BE;
        private System.Windows.Forms.TextBox FE;
        private bool UY;
        private string EY;
        private string YY;
        private int MY;
        private int PY;
        private bool AY;
        private bool SY;
        private TO XY;
        private TO KY;
        /// <summary>
        /// Reset to false in the constructor only after every handler has been attached and the
        /// Finish button state has been chosen.
        /// </summary>
        private bool VY;
        private bool JY;
        /// <summary>
        /// Holds the constructor's isNewClient argument. While it is true the wizard's Finish
        /// button starts disabled; while it is false the button starts enabled.
        /// </summary>
        private bool CY;
        private YV IY;
        private Crownwood.Magic.Controls.WizardPage NY;
        private System.Windows.Forms.GroupBox WY;
        private System.Windows.Forms.TextBox QY;
        private System.Windows.Forms.Label LY;
        private System.Windows.Forms.TextBox RY;
        private System.Windows.Forms.Label DY;
        private System.Windows.Forms.ComboBox GY;
        private System.Windows.Forms.Label OY;
        private System.Windows.Forms.Label HY;
        private System.Windows.Forms.Label ZY;
        private System.Windows.Forms.Label TY;
        private System.Windows.Forms.ComboBox BY;
        private System.Windows.Forms.Label FY;
        private System.Windows.Forms.ComboBox UM;
        private System.Windows.Forms.Label EM;
        private System.Windows.Forms.Label YM;
        private System.Windows.Forms.Label PM;
        private System.Windows.Forms.TextBox AM;
        private System.Windows.Forms.CheckBox SM;
        private System.Windows.Forms.Label XM;
        private Crownwood.Magic.Controls.WizardPage KM;
        private Crownwood.Magic.Controls.WizardPage VM;
        /// <summary>
        /// JM and CM are host pages for controls created in the constructor: JM gets a new ND and
        /// CM gets a new PK, each added to the page's Controls collection after MD has run.
        /// </summary>
        private Crownwood.Magic.Controls.WizardPage JM;
        private Crownwood.Magic.Controls.WizardPage CM;
        private System.Windows.Forms.Label IM;
        private System.Windows.Forms.GroupBox NM;
        private System.Windows.Forms.Label WM;
        private System.Windows.Forms.RadioButton QM;
        private System.Windows.Forms.RadioButton LM;
        private System.Windows.Forms.GroupBox RM;
        private System.Windows.Forms.RadioButton DM;
        private System.Windows.Forms.RadioButton GM;
        private System.Windows.Forms.Label OM;
        private System.Windows.Forms.Label HM;
        private System.Windows.Forms.ComboBox ZM;
        private System.Windows.Forms.TextBox TM;
        private System.Windows.Forms.TextBox BM;
        private System.Windows.Forms.TextBox FM;
        private System.Windows.Forms.TextBox UP;
        private System.Windows.Forms.TextBox EP;
        private System.Windows.Forms.TextBox YP;
        private System.Windows.Forms.TextBox MP;
        private System.Windows.Forms.TextBox PP;
        private System.Windows.Forms.GroupBox AP;
        private System.Windows.Forms.Label XP;
        private System.Windows.Forms.Label KP;
        private System.Windows.Forms.Label VP;
        private System.Windows.Forms.Label JP;
        private System.Windows.Forms.Label IP;
        private System.Windows.Forms.Label NP;
        private System.Windows.Forms.Label WP;
        private System.Windows.Forms.Label QP;
        private System.Windows.Forms.Label LP;
        private System.Windows.Forms.Label RP;
        private System.Windows.Forms.Label DP;
        private System.Windows.Forms.Label GP;
        private Crownwood.Magic.Controls.WizardPage OP;
        private Crownwood.Magic.Controls.WizardPage HP;
        private Crownwood.Magic.Controls.WizardPage ZP;
        private Crownwood.Magic.Controls.WizardPage TP;
        private Crownwood.Magic.Controls.WizardPage BP;
        private Crownwood.Magic.Controls.WizardPage FP;
        private Crownwood.Magic.Controls.WizardPage EA;
        private Crownwood.Magic.Controls.WizardPage YA;
        private Crownwood.Magic.Controls.WizardPage PA;
        private System.Windows.Forms.Panel AA;
        private System.Windows.Forms.Panel XA;
        private System.Windows.Forms.Panel KA;
        private System.Windows.Forms.Panel VA;
        private System.Windows.Forms.Panel JA;
        private System.Windows.Forms.Panel CA;
        private System.Windows.Forms.Panel IA;
        private Crownwood.Magic.Controls.WizardPage NA;
        private System.Windows.Forms.GroupBox WA;
        private System.Windows.Forms.Label QA;
        private System.Windows.Forms.Label RA;
        private System.Windows.Forms.Label DA;
        private System.Windows.Forms.PictureBox GA;
        private System.Windows.Forms.ComboBox OA;
        private System.Windows.Forms.Label HA;
        private System.Windows.Forms.Label ZA;
        private System.Windows.Forms.RadioButton TA;
        private System.Windows.Forms.RadioButton BA;
        private System.Windows.Forms.Label FA;
        private System.Windows.Forms.TextBox ES;
        private System.Windows.Forms.Label YS;
        private System.Windows.Forms.TextBox MS;
        private Crownwood.Magic.Controls.WizardPage PS;
        private Crownwood.Magic.Controls.WizardPage AS;
        private System.Windows.Forms.Panel SS;
        private System.Windows.Forms.GroupBox XS;
        private System.Windows.Forms.TextBox KS;
        private System.Windows.Forms.Label VS;
        private System.Windows.Forms.TextBox JS;
        private System.Windows.Forms.Label CS;
        private Crownwood.Magic.Controls.WizardPage IS;
        private System.Windows.Forms.GroupBox WS;
        private System.Windows.Forms.Label QS;
        private System.Windows.Forms.CheckBox LS;
        private System.Windows.Forms.CheckBox RS;
        private System.Windows.Forms.CheckBox GS;
        private System.Windows.Forms.Label OS;
        private Crownwood.Magic.Controls.WizardPage HS;
        private System.Windows.Forms.GroupBox ZS;
        private System.Windows.Forms.RadioButton TS;
        private System.Windows.Forms.RadioButton BS;
        private System.Windows.Forms.Label FS;
        private System.Windows.Forms.Label UX;
        private System.Windows.Forms.Label EX;
        private System.Windows.Forms.Label YX;
        private System.Windows.Forms.PictureBox MX;
        private System.Windows.Forms.Panel PX;
        private System.Windows.Forms.GroupBox AX;
        private System.Windows.Forms.GroupBox SX;
        private System.Windows.Forms.Label XX;
        private System.Windows.Forms.ComboBox KX;
        private System.Windows.Forms.Label VX;
        private Crownwood.Magic.Controls.WizardPage JX;
        private System.Windows.Forms.GroupBox CX;
        private System.Windows.Forms.CheckBox IX;
        private System.Windows.Forms.ComboBox NX;
        private System.Windows.Forms.ComboBox WX;
        private System.Windows.Forms.Label QX;
        private System.Windows.Forms.TextBox LX;
        private System.Windows.Forms.Label RX;
        private System.Windows.Forms.Label DX;
        private System.Windows.Forms.TextBox GX;
        private System.Windows.Forms.TextBox OX;
        private System.Windows.Forms.TextBox HX;
        private System.Windows.Forms.TextBox ZX;
        private System.Windows.Forms.Label TX;
        private System.Windows.Forms.Label BX;
        private System.Windows.Forms.TextBox FX;
        private Crownwood.Magic.Controls.WizardPage UK;
        private System.Windows.Forms.GroupBox EK;
        private System.Windows.Forms.Label YK;
        private System.Windows.Forms.Label MK;
        private System.Windows.Forms.Label PK;
        private System.Windows.Forms.Label AK;
        private System.Windows.Forms.Label XK;
        private Crownwood.Magic.Controls.WizardPage KK;
        private System.Windows.Forms.GroupBox VK;
        private System.Windows.Forms.Label JK;
        private System.Windows.Forms.Label w;
        private System.Windows.Forms.Label x;
        private System.Windows.Forms.Label y;
        private System.Windows.Forms.Label z;
        private System.Windows.Forms.Label QK;
        private System.Windows.Forms.OpenFileDialog RK;
        private System.Windows.Forms.Label DK;
        private System.Windows.Forms.TextBox GK;
        private System.Windows.Forms.TextBox HK;
        private System.Windows.Forms.Label ZK;
        private System.Windows.Forms.Label TK;
        private Crownwood.Magic.Controls.WizardPage BK;
        private Crownwood.Magic.Controls.WizardPage FK;
        private System.Windows.Forms.Label UV;
        private Crownwood.Magic.Controls.WizardPage EV;
        private System.Windows.Forms.Label YV;
        private System.Windows.Forms.RadioButton MV;
        private System.Windows.Forms.RadioButton PV;
        private System.Windows.Forms.Label AV;
        private System.Windows.Forms.GroupBox SV;
        private Crownwood.Magic.Controls.WizardPage XV;
        private System.Windows.Forms.Panel KV;
        private System.Windows.Forms.TextBox VV;
        private System.Windows.Forms.TextBox JV;
        private System.Windows.Forms.Label CV;
        private System.Windows.Forms.Label IV;
        private System.Windows.Forms.CheckedListBox NV;
        private System.Windows.Forms.TabControl WV;
        private System.Windows.Forms.TabPage QV;
        private System.Windows.Forms.TabPage RV;
        private System.Windows.Forms.CheckedListBox DV;
        private Crownwood.Magic.Controls.WizardPage GV;
        private Crownwood.Magic.Controls.WizardPage OV;
        private Crownwood.Magic.Controls.WizardPage HV;
        private System.Windows.Forms.Panel ZV;
        private System.Windows.Forms.Panel TV;
        private System.Windows.Forms.Panel BV;
        private Crownwood.Magic.Controls.WizardPage FV;
        private System.Windows.Forms.Panel UJ;
        private System.Windows.Forms.GroupBox EJ;
        private System.Windows.Forms.TextBox YJ;
        private System.Windows.Forms.Label MJ;
        private System.Windows.Forms.TextBox PJ;
        private System.Windows.Forms.Label AJ;
        private System.Windows.Forms.GroupBox SJ;
        private Crownwood.Magic.Controls.WizardPage XJ;
        private System.Windows.Forms.GroupBox KJ;
        private System.Windows.Forms.DateTimePicker VJ;
        private System.Windows.Forms.DateTimePicker JJ;
        private System.Windows.Forms.CheckBox CJ;
        private System.Windows.Forms.CheckBox IJ;
        private System.Windows.Forms.TextBox NJ;
        private System.Windows.Forms.Label WJ;
        /// <summary>
        /// Removed from R in the constructor when JRM.QE is true. The field still refers to the
        /// page object after removal, but the wizard no longer steps through it.
        /// </summary>
        private Crownwood.Magic.Controls.WizardPage QJ;
        private System.Windows.Forms.GroupBox RJ;
        private System.Windows.Forms.CheckBox DJ;
        private System.Windows.Forms.CheckBox GJ;
        private System.Windows.Forms.CheckBox OJ;
        private System.Windows.Forms.CheckBox HJ;
        private System.Windows.Forms.GroupBox ZJ;
        private System.Windows.Forms.CheckBox TJ;
        private System.Windows.Forms.CheckBox BJ;
        private System.Windows.Forms.GroupBox FJ;
        private System.Windows.Forms.CheckBox UC;
        private System.Windows.Forms.RadioButton EC;
        private System.Windows.Forms.GroupBox YC;
        private System.Windows.Forms.DateTimePicker MC;
        private System.Windows.Forms.TextBox SC;
        private System.Windows.Forms.Label XC;
        private System.Windows.Forms.Label KC;
        private System.Windows.Forms.PictureBox VC;
        private System.Windows.Forms.GroupBox JC;
        private System.Windows.Forms.CheckBox CC;
        private System.Windows.Forms.Label NC;
        /// <summary>
        /// Disabled in the constructor only when an existing client is edited and UD.TY is true. In
        /// every other case the constructor leaves its Enabled state as it was after MD.
        /// </summary>
        private System.Windows.Forms.ComboBox WC;
        private System.Windows.Forms.GroupBox DC;
        private System.Windows.Forms.Label GC;
        private System.Windows.Forms.Label OC;
        private System.Windows.Forms.Label HC;
        private Crownwood.Magic.Controls.WizardPage ZC;
        private System.Windows.Forms.GroupBox TC;
        private System.Windows.Forms.CheckBox FC;
        private System.Windows.Forms.CheckBox UI;
        private System.Windows.Forms.CheckBox EI;
        private System.Windows.Forms.CheckBox YI;
        private System.Windows.Forms.CheckBox MI;
        private System.Windows.Forms.CheckBox PI;
        private WQ AI;
        private System.Windows.Forms.Label XI;
        private System.Windows.Forms.Label KI;
        private System.Windows.Forms.Label VI;
        private System.Windows.Forms.GroupBox JI;
        private System.Windows.Forms.GroupBox CI;
        private System.Windows.Forms.Label II;
        private System.Windows.Forms.Label NI;
        private System.Windows.Forms.Button WI;
        private System.Windows.Forms.Button QI;
        private System.Windows.Forms.Label RI;
        private Crownwood.Magic.Controls.WizardPage DI;
        private Crownwood.Magic.Controls.WizardPage GI;
        private Crownwood.Magic.Controls.WizardPage OI;
        private Crownwood.Magic.Controls.WizardPage HI;
        private Crownwood.Magic.Controls.WizardPage ZI;
        private Crownwood.Magic.Controls.WizardPage TI;
        private Crownwood.Magic.Controls.WizardPage BI;
        private Crownwood.Magic.Controls.WizardPage FI;
        private System.Windows.Forms.Panel UN;
        private System.Windows.Forms.Panel EN;
        private System.Windows.Forms.Panel YN;
        private System.Windows.Forms.Panel MN;
        private System.Windows.Forms.Panel PN;
        private System.Windows.Forms.Panel AN;
        private System.Windows.Forms.Panel XN;
        private System.Windows.Forms.Panel KN;
        private System.Windows.Forms.HelpProvider VN;
        private System.Windows.Forms.TextBox JN;
        private System.Windows.Forms.TextBox CN;
        private System.Windows.Forms.Label IN;
        private System.Windows.Forms.Label WN;
        private System.Windows.Forms.TextBox QN;
        private System.Windows.Forms.Label RN;
        private Crownwood.Magic.Controls.WizardPage DN;
        private System.Windows.Forms.Panel GN;
        private System.Windows.Forms.Label HN;
        private Crownwood.Magic.Controls.GlassButton ZN;
        private System.Windows.Forms.CheckBox TN;
        private System.Windows.Forms.CheckBox FN;
        private System.Windows.Forms.CheckBox UW;
        private System.Windows.Forms.RadioButton EW;
        private System.Windows.Forms.RadioButton YW;
        private System.Windows.Forms.Label MW;
        /// <summary>
        /// Limited in the constructor to the range from the first of January of year HRM.M up to
        /// today.
        /// </summary>
        private System.Windows.Forms.DateTimePicker PW;
        private System.Windows.Forms.CheckBox AW;
        private System.Windows.Forms.Label SW;
        private System.Windows.Forms.Label XW;
        private System.Windows.Forms.LinkLabel KW;
        private Crownwood.Magic.Controls.WizardPage VW;
        private System.Windows.Forms.Panel JW;
        private System.Windows.Forms.GroupBox CW;
        private System.Windows.Forms.Label IW;
        private System.Windows.Forms.Label NW;
        private System.Windows.Forms.Label WW;
        private System.Windows.Forms.Label QW;
        private System.Windows.Forms.TextBox LW;
        private System.Windows.Forms.TextBox RW;
        private System.Windows.Forms.GroupBox DW;
        private System.Windows.Forms.CheckBox GW;
        private System.Windows.Forms.DateTimePicker OW;
        private System.Windows.Forms.CheckBox HW;
        private System.Windows.Forms.GroupBox ZW;
        private System.Windows.Forms.Label TW;
        private System.Windows.Forms.CheckBox BW;
        private System.Windows.Forms.Label FW;
        private System.Windows.Forms.Label UQ;
        private System.Windows.Forms.CheckBox EQ;
        private System.Windows.Forms.Label YQ;
        private System.Windows.Forms.Label MQ;
        private System.Windows.Forms.TextBox AQ;
        private System.Windows.Forms.TextBox SQ;
        private Crownwood.Magic.Controls.WizardPage XQ;
        private System.Windows.Forms.GroupBox KQ;
        private System.Windows.Forms.TextBox VQ;
        private System.Windows.Forms.Label JQ;
        private System.Windows.Forms.DateTimePicker CQ;
        private System.Windows.Forms.Label IQ;
        private System.Windows.Forms.CheckBox NQ;
        private System.Windows.Forms.GroupBox WQ;
        private System.Windows.Forms.CheckBox QQ;
        /// <summary>
        /// Its latest selectable day is today. Unlike PW, the constructor gives it no lower bound.
        /// </summary>
        private System.Windows.Forms.DateTimePicker LQ;
        private System.Windows.Forms.Label RQ;
        private System.Windows.Forms.Label DQ;
        private System.Windows.Forms.Label GQ;
        private System.Windows.Forms.Label OQ;
        private System.Windows.Forms.CheckBox HQ;
        private System.Windows.Forms.Label ZQ;
        private System.Windows.Forms.CheckBox TQ;
        private System.Windows.Forms.Label BQ;
        private Crownwood.Magic.Controls.GlassButton FQ;
        private System.Windows.Forms.TextBox UL;
        private System.Windows.Forms.GroupBox EL;
        private System.Windows.Forms.Label YL;
        private System.Windows.Forms.Label ML;
        private System.Windows.Forms.RadioButton PL;
        private System.Windows.Forms.RadioButton SL;
        private System.Windows.Forms.Label XL;
        private System.Windows.Forms.PictureBox KL;
        private System.Windows.Forms.Label VL;
        private System.Windows.Forms.LinkLabel JL;
        /// <summary>
        /// Removed from R in the constructor when HA.A is true. Like QJ, it stays referenced by its
        /// field after removal.
        /// </summary>
        private Crownwood.Magic.Controls.WizardPage IL;
        private System.Windows.Forms.Panel WL;
        private System.Windows.Forms.Panel QL;
        private bool RL;
        private bool DL;
        private bool GL;
        private bool OL;
        private bool HL;
        private bool ZL;
        private bool TL;
        private uint BL;
        private bool FL;
        /// <summary>
        /// Created as an empty StringCollection near the end of the constructor, so it is non-null
        /// for any handler that runs after construction completes.
        /// </summary>
        private System.Collections.Specialized.StringCollection UR;
        private JX ER;
        private bool YR;
        private bool MR;
        private bool AR;
        private bool KR;
        private bool VR;
        private bool JR;
        private bool CR;
        private bool IR;
        private bool NR;
        private bool WR;
        private bool QR;
        private bool DR;
        private bool GR;
        private bool OR;
        private bool HR;
        private bool ZR;

        /// <summary>
        /// Flag if to ignore a zero value warning, true to ignore, false if not.
        /// </summary>
        private bool XR = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="isNewClient">Is new client.</param>
        public WK(bool isNewClient) {
            // The control fields used below have no initializers, so they must be assigned by the
            // time MD returns; otherwise the statements that follow throw NullReferenceException.
            MD();
            // Keeps this dialog from getting its own button in the Windows taskbar.
            ShowInTaskbar = false;

            //Last client date has to be from 1st day of the relevant year to today date.
            LQ.MaxDate = DateTime.Today;
            // DateTime.Today has a midnight time part, so today is still selectable but later days
            // are not. MinDate is set after MaxDate. If HRM.M were later than the current year,
            // MinDate would exceed MaxDate and DateTimePicker would throw
            // ArgumentOutOfRangeException. When HRM.M is the current year, PW accepts only days
            // from the first of January up to today.
            PW.MaxDate = DateTime.Today;
            PW.MinDate = new DateTime(HRM.M, 1, 1);

            // Set the Format type and the CustomFormat string.
            LQ.Format = CQ.Format = OW.Format = MC.Format = JJ.Format = VJ.Format = PW.Format = DateTimePickerFormat.Custom;
            // The chained assignment gives all seven pickers the same string from DO.M.
            // CustomFormat takes effect only while Format is Custom, which the statement above
            // sets for the same seven pickers.
            LQ.CustomFormat = CQ.CustomFormat = OW.CustomFormat = MC.CustomFormat = JJ.CustomFormat =
                              VJ.CustomFormat = PW.CustomFormat = global::A.DO.M(375969);

            // Remove disability stamps page.
            if (JRM.QE) {
                    // After removal the wizard's page sequence skips QJ, so its controls are not
                    // reachable through the Next and Back buttons.
                    R.WizardPages.Remove(QJ);
            }

            ((Control)this.R.TabControl).BackColor = System.Drawing.SystemColors.Control;
            // A fresh instance already has false in these bool fields, so these assignments only
            // matter if MD gave them another value; they overwrite it.
            this.SY = false;
            this.JY = false;
            this.UY = false;

            // Copied before the Finish button state is chosen below, because that choice reads CY.
            this.CY = isNewClient;

            // VD runs on every text change in BE and FE, whether the change comes from typing or
            // from code setting Text.
            this.BE.TextChanged += new EventHandler(this.VD);
            this.FE.TextChanged += new EventHandler(this.VD);

            // WZ receives a CancelEventArgs through the Closing event, so it can keep the form
            // open by setting Cancel to true.
            Closing += new System.ComponentModel.CancelEventHandler(this.WZ);

            // CD can tell which of the three boxes raised an event only through its sender
            // argument. KeyPress fires before the typed character reaches the box, so CD sees each
            // key before VD sees the text change.
            KeyPressEventHandler keyPressHandler = new KeyPressEventHandler(this.CD);
            this.TE.KeyPress += keyPressHandler;
            this.BE.KeyPress += keyPressHandler;
            this.FE.KeyPress += keyPressHandler;

            // ND is attached only to XE and KE, so keys typed in these two boxes follow ND's
            // handling instead of CD's.
            KeyPressEventHandler otherKeyPressHandler = new KeyPressEventHandler(this.ND);
            this.XE.KeyPress += otherKeyPressHandler;
            this.KE.KeyPress += otherKeyPressHandler;

            // The new ND and PK controls are added after MD, so they appear on top of anything MD
            // put on these pages and are owned by them.
            this.JM.Controls.Add(new global::A.ND());
            this.CM.Controls.Add(new global::A.PK());

            // Remove taks page if not allow.
            if (global::A.HA.A) {
                // The condition is written as global::A.HA.A because, inside this class, HA names
                // the Label field and A the static array, so the unqualified names would resolve
                // to those members.
                this.R.WizardPages.Remove(IL);
            }

            // A new client starts with Finish disabled, so the wizard cannot be completed from its
            // Finish button while the status stays No. An existing client can finish at once.
            if (CY) {
                this.R.EnableFinishButton = Crownwood.Magic.Controls.WizardControl.Status.No;
            }
            else {
                this.R.EnableFinishButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
            }

            // Initialize edit flag.
            VY = false;

            // WC is locked only in the existing-client branch and only when UD.TY is true. Nothing
            // in this constructor enables WC in the other cases.
            if (!isNewClient) {
                if (UD.TY) {
                    WC.Enabled = false;
                }
            }

            // Fix client window does not fit inside screen.
            //-----------------------------------------------
            try {
                // Screen.FromControl picks the display holding the largest part of the form, and
                // WorkingArea excludes taskbars and docked toolbars on that display.
                System.Drawing.Rectangle workingArea = Screen.FromControl(this).WorkingArea;
                // Only the height is checked. A form 900 pixels tall on a working area 768 high
                // becomes 748 high and is moved to the working area's top-left corner. The width
                // never changes, and nothing changes when the form already fits. Any exception
                // from this step is swallowed, leaving the size and location as they were.
                if (this.Size.Height > workingArea.Height) {
                    this.Size = new System.Drawing.Size(this.Width, workingArea.Height - 20);
                    // Using workingArea.X and Y keeps the form on the chosen display when that
                    // display, or a top or left taskbar, makes the working area start somewhere
                    // other than 0,0.
                    this.Location = new System.Drawing.Point(workingArea.X, workingArea.Y);
                }
            }
            catch (Exception) {
            }
            //-----------------------------------------------

            // Stamp duty methods
            UR = new System.Collections.Specialized.StringCollection();

            //------------------------------
            // Add help button Clcik handler
            this.R.EnableHelpButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
            // FR is reachable because the line above sets EnableHelpButton to Yes, which shows the
            // wizard's own Help button.
            this.R.HelpButton.Click += new System.EventHandler(this.FR);
            //------------------------------
        }

        /// <summary>
        /// U holds 16 entries, each the result of a DO.M call. It is static and internal, so it is
        /// built once for the type and readable by other classes in the assembly.
        /// </summary>
        internal static object[] U = new object[] { global::A.DO.M(375990), global::A.DO.M(376079), global::A.DO.M(376196), global::A.DO.M(376265), global::A.DO.M(376395), global::A.DO.M(376510), global::A.DO.M(376571), global::A.DO.M(376634), global::A.DO.M(376770), global::A.DO.M(376865), global::A.DO.M(376960), global::A.DO.M(377059), global::A.DO.M(377128), global::A.DO.M(377185), global::A.DO.M(377272), global::A.DO.M(377391) };
        /// <summary>
        /// M matches U in size, with 16 entries from DO.M calls and the same internal static
        /// sharing.
        /// </summary>
        internal static object[] M = new object[] { global::A.DO.M(377468), global::A.DO.M(377595), global::A.DO.M(377720), global::A.DO.M(377787), global::A.DO.M(377894), global::A.DO.M(378028), global::A.DO.M(378097), global::A.DO.M(378180), global::A.DO.M(378332), global::A.DO.M(378466), global::A.DO.M(378563), global::A.DO.M(378684), global::A.DO.M(378753), global::A.DO.M(378808), global::A.DO.M(378883), global::A.DO.M(379071) };
        /// <summary>
        /// A holds 10 entries from DO.M and is shared by all instances.
        /// </summary>
        internal static object[] A = new object[] { global::A.DO.M(379172), global::A.DO.M(379237), global::A.DO.M(379306), global::A.DO.M(379351), global::A.DO.M(379390), global::A.DO.M(379449), global::A.DO.M(379520), global::A.DO.M(379557), global::A.DO.M(379616), global::A.DO.M(379748) };
        /// <summary>
        /// S has the same length as A: 10 entries from DO.M.
        /// </summary>
        internal static object[] S = new object[] { global::A.DO.M(379827), global::A.DO.M(379906), global::A.DO.M(379975), global::A.DO.M(380026), global::A.DO.M(380067), global::A.DO.M(380128), global::A.DO.M(380215), global::A.DO.M(380264), global::A.DO.M(380321), global::A.DO.M(380455) };
        /// <summary>
        /// K holds 12 entries from DO.M calls with small arguments, in increasing order.
        /// </summary>
        internal static object[] K = new object[] { global::A.DO.M(3785), global::A.DO.M(3800), global::A.DO.M(3817), global::A.DO.M(3828), global::A.DO.M(3839), global::A.DO.M(3846), global::A.DO.M(3855), global::A.DO.M(3864), global::A.DO.M(3877), global::A.DO.M(3896), global::A.DO.M(3911), global::A.DO.M(3928) };
        /// <summary>
        /// V matches K in length with 12 entries. Its DO.M arguments also increase and start where
        /// K's end.
        /// </summary>
        internal static object[] V = new object[] { global::A.DO.M(3945), global::A.DO.M(3960), global::A.DO.M(3975), global::A.DO.M(3984), global::A.DO.M(3995), global::A.DO.M(4002), global::A.DO.M(4011), global::A.DO.M(4026), global::A.DO.M(4035), global::A.DO.M(4054), global::A.DO.M(4069), global::A.DO.M(4086) };
        /// <summary>
        /// C is private and holds 13 entries. It passes seven of the same DO.M arguments as N; the
        /// first and last entries match in position, while the others are shifted.
        /// </summary>
        private static object[] C = new object[] { global::A.DO.M(25548), global::A.DO.M(25563), global::A.DO.M(25948), global::A.DO.M(25873), global::A.DO.M(25637), global::A.DO.M(25819), global::A.DO.M(25990), global::A.DO.M(26095), global::A.DO.M(25533), global::A.DO.M(25735), global::A.DO.M(25935), global::A.DO.M(25965), global::A.DO.M(26084) };
        /// <summary>
        /// N has 13 entries like C. Its second, third, fifth, sixth, eleventh and twelfth arguments
        /// are not used in C.
        /// </summary>
        private static object[] N = new object[] { global::A.DO.M(25548), global::A.DO.M(25596), global::A.DO.M(25776), global::A.DO.M(25948), global::A.DO.M(25900), global::A.DO.M(25842), global::A.DO.M(26095), global::A.DO.M(25533), global::A.DO.M(25935), global::A.DO.M(25965), global::A.DO.M(25688), global::A.DO.M(26033), global::A.DO.M(26084) };
        /// <summary>
        /// W holds 6 entries from DO.M and is visible only inside this class.
        /// </summary>
        private static object[] W = new object[] { global::A.DO.M(380558), global::A.DO.M(380573), global::A.DO.M(380608), global::A.DO.M(380623), global::A.DO.M(380640), global::A.DO.M(380659) };
        /// <summary>
        /// Q matches W in length with 6 private entries from DO.M.
        /// </summary>
        private static object[] Q = new object[] { global::A.DO.M(380672), global::A.DO.M(380689), global::A.DO.M(380722), global::A.DO.M(380747), global::A.DO.M(380768), global::A.DO.M(380787) };
        /// <summary>
        /// Shared static reference to SystemColors.Window, the system color that text boxes use as
        /// their default background.
        /// </summary>
        private static System.Drawing.Color L = System.Drawing.SystemColors.Window;
    }
}
