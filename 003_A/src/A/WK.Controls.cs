using System;
using System.Windows.Forms;

namespace A {
   public partial class WK {
      /// <summary>
      /// Bits of the return option flags kept in field 26/369547 (see GG and the pages that read
      /// them back): one bit per check box, in the order the pages list them.
      /// </summary>
      public static class CK {
         public const uint U = 1u << 0;
         public const uint M = 1u << 1;
         public const uint A = 1u << 2;
         public const uint S = 1u << 3;
         public const uint K = 1u << 4;
         public const uint V = 1u << 5;
         public const uint C = 1u << 6;
         public const uint N = 1u << 7;
         public const uint W = 1u << 8;
         public const uint Q = 1u << 9;
         public const uint L = 1u << 10;
         public const uint R = 1u << 11;
         public const uint D = 1u << 12;
         public const uint O = 1u << 13;
         public const uint Z = 1u << 14;
         public const uint RE = 1u << 15;
         public const uint SE = 1u << 16;
         public const uint XE = 1u << 17;
         public const uint KE = 1u << 18;
         public const uint VE = 1u << 19;
         public const uint JE = 1u << 20;
         public const uint CE = 1u << 21;
         public const uint IE = 1u << 22;
         public const uint NE = 1u << 23;
         public const uint WE = 1u << 24;
         public const uint QE = 1u << 25;
         public const uint B = 1u << 26;
         public const uint EE = 1u << 27;
         public const uint UE = 1u << 28;
         public const uint YE = 1u << 29;
         public const uint ME = 1u << 30;
         public const uint AE = 1u << 31;
      }
   

      /// <summary>
      /// The designer part of this wizard is not in the first commit. This creates its controls
      /// and puts the pages into the wizard in the order they are declared (UK first); the pages
      /// a return is made on get their controls and the handlers the designer wired (the other
      /// pages stay empty).
      /// </summary>
      private void MD() {
         this.R = new Crownwood.Magic.Controls.WizardControl();
         this.D = new Crownwood.Magic.Controls.WizardPage();
         this.O = new Crownwood.Magic.Controls.WizardPage();
         this.Z = new Crownwood.Magic.Controls.WizardPage();
         this.B = new Crownwood.Magic.Controls.WizardPage();
         this.UE = new Crownwood.Magic.Controls.WizardPage();
         this.EE = new Crownwood.Magic.Controls.WizardPage();
         this.YE = new System.Windows.Forms.Label();
         this.ME = new System.Windows.Forms.Label();
         this.AE = new System.Windows.Forms.Label();
         this.SE = new System.Windows.Forms.GroupBox();
         this.XE = new System.Windows.Forms.TextBox();
         this.KE = new System.Windows.Forms.TextBox();
         this.VE = new System.Windows.Forms.Label();
         this.JE = new System.Windows.Forms.Label();
         this.CE = new System.Windows.Forms.GroupBox();
         this.IE = new System.Windows.Forms.GroupBox();
         this.NE = new System.Windows.Forms.Label();
         this.WE = new System.Windows.Forms.TextBox();
         this.QE = new System.Windows.Forms.Label();
         this.RE = new System.Windows.Forms.ComboBox();
         this.DE = new System.Windows.Forms.Label();
         this.GE = new System.Windows.Forms.Label();
         this.ZE = new System.Windows.Forms.Panel();
         this.TE = new System.Windows.Forms.TextBox();
         this.BE = new System.Windows.Forms.TextBox();
         this.FE = new System.Windows.Forms.TextBox();
         this.NY = new Crownwood.Magic.Controls.WizardPage();
         this.WY = new System.Windows.Forms.GroupBox();
         this.QY = new System.Windows.Forms.TextBox();
         this.LY = new System.Windows.Forms.Label();
         this.RY = new System.Windows.Forms.TextBox();
         this.DY = new System.Windows.Forms.Label();
         this.GY = new System.Windows.Forms.ComboBox();
         this.OY = new System.Windows.Forms.Label();
         this.HY = new System.Windows.Forms.Label();
         this.ZY = new System.Windows.Forms.Label();
         this.TY = new System.Windows.Forms.Label();
         this.BY = new System.Windows.Forms.ComboBox();
         this.FY = new System.Windows.Forms.Label();
         this.UM = new System.Windows.Forms.ComboBox();
         this.EM = new System.Windows.Forms.Label();
         this.YM = new System.Windows.Forms.Label();
         this.PM = new System.Windows.Forms.Label();
         this.AM = new System.Windows.Forms.TextBox();
         this.SM = new System.Windows.Forms.CheckBox();
         this.XM = new System.Windows.Forms.Label();
         this.KM = new Crownwood.Magic.Controls.WizardPage();
         this.VM = new Crownwood.Magic.Controls.WizardPage();
         this.JM = new Crownwood.Magic.Controls.WizardPage();
         this.CM = new Crownwood.Magic.Controls.WizardPage();
         this.IM = new System.Windows.Forms.Label();
         this.NM = new System.Windows.Forms.GroupBox();
         this.WM = new System.Windows.Forms.Label();
         this.QM = new System.Windows.Forms.RadioButton();
         this.LM = new System.Windows.Forms.RadioButton();
         this.RM = new System.Windows.Forms.GroupBox();
         this.DM = new System.Windows.Forms.RadioButton();
         this.GM = new System.Windows.Forms.RadioButton();
         this.OM = new System.Windows.Forms.Label();
         this.HM = new System.Windows.Forms.Label();
         this.ZM = new System.Windows.Forms.ComboBox();
         this.TM = new System.Windows.Forms.TextBox();
         this.BM = new System.Windows.Forms.TextBox();
         this.FM = new System.Windows.Forms.TextBox();
         this.UP = new System.Windows.Forms.TextBox();
         this.EP = new System.Windows.Forms.TextBox();
         this.YP = new System.Windows.Forms.TextBox();
         this.MP = new System.Windows.Forms.TextBox();
         this.PP = new System.Windows.Forms.TextBox();
         this.AP = new System.Windows.Forms.GroupBox();
         this.XP = new System.Windows.Forms.Label();
         this.KP = new System.Windows.Forms.Label();
         this.VP = new System.Windows.Forms.Label();
         this.JP = new System.Windows.Forms.Label();
         this.IP = new System.Windows.Forms.Label();
         this.NP = new System.Windows.Forms.Label();
         this.WP = new System.Windows.Forms.Label();
         this.QP = new System.Windows.Forms.Label();
         this.LP = new System.Windows.Forms.Label();
         this.RP = new System.Windows.Forms.Label();
         this.DP = new System.Windows.Forms.Label();
         this.GP = new System.Windows.Forms.Label();
         this.OP = new Crownwood.Magic.Controls.WizardPage();
         this.HP = new Crownwood.Magic.Controls.WizardPage();
         this.ZP = new Crownwood.Magic.Controls.WizardPage();
         this.TP = new Crownwood.Magic.Controls.WizardPage();
         this.BP = new Crownwood.Magic.Controls.WizardPage();
         this.FP = new Crownwood.Magic.Controls.WizardPage();
         this.EA = new Crownwood.Magic.Controls.WizardPage();
         this.YA = new Crownwood.Magic.Controls.WizardPage();
         this.PA = new Crownwood.Magic.Controls.WizardPage();
         this.AA = new System.Windows.Forms.Panel();
         this.XA = new System.Windows.Forms.Panel();
         this.KA = new System.Windows.Forms.Panel();
         this.VA = new System.Windows.Forms.Panel();
         this.JA = new System.Windows.Forms.Panel();
         this.CA = new System.Windows.Forms.Panel();
         this.IA = new System.Windows.Forms.Panel();
         this.NA = new Crownwood.Magic.Controls.WizardPage();
         this.WA = new System.Windows.Forms.GroupBox();
         this.QA = new System.Windows.Forms.Label();
         this.RA = new System.Windows.Forms.Label();
         this.DA = new System.Windows.Forms.Label();
         this.GA = new System.Windows.Forms.PictureBox();
         this.OA = new System.Windows.Forms.ComboBox();
         this.HA = new System.Windows.Forms.Label();
         this.ZA = new System.Windows.Forms.Label();
         this.TA = new System.Windows.Forms.RadioButton();
         this.BA = new System.Windows.Forms.RadioButton();
         this.FA = new System.Windows.Forms.Label();
         this.ES = new System.Windows.Forms.TextBox();
         this.YS = new System.Windows.Forms.Label();
         this.MS = new System.Windows.Forms.TextBox();
         this.PS = new Crownwood.Magic.Controls.WizardPage();
         this.AS = new Crownwood.Magic.Controls.WizardPage();
         this.SS = new System.Windows.Forms.Panel();
         this.XS = new System.Windows.Forms.GroupBox();
         this.KS = new System.Windows.Forms.TextBox();
         this.VS = new System.Windows.Forms.Label();
         this.JS = new System.Windows.Forms.TextBox();
         this.CS = new System.Windows.Forms.Label();
         this.IS = new Crownwood.Magic.Controls.WizardPage();
         this.WS = new System.Windows.Forms.GroupBox();
         this.QS = new System.Windows.Forms.Label();
         this.LS = new System.Windows.Forms.CheckBox();
         this.RS = new System.Windows.Forms.CheckBox();
         this.GS = new System.Windows.Forms.CheckBox();
         this.OS = new System.Windows.Forms.Label();
         this.HS = new Crownwood.Magic.Controls.WizardPage();
         this.ZS = new System.Windows.Forms.GroupBox();
         this.TS = new System.Windows.Forms.RadioButton();
         this.BS = new System.Windows.Forms.RadioButton();
         this.FS = new System.Windows.Forms.Label();
         this.UX = new System.Windows.Forms.Label();
         this.EX = new System.Windows.Forms.Label();
         this.YX = new System.Windows.Forms.Label();
         this.MX = new System.Windows.Forms.PictureBox();
         this.PX = new System.Windows.Forms.Panel();
         this.AX = new System.Windows.Forms.GroupBox();
         this.SX = new System.Windows.Forms.GroupBox();
         this.XX = new System.Windows.Forms.Label();
         this.KX = new System.Windows.Forms.ComboBox();
         this.VX = new System.Windows.Forms.Label();
         this.JX = new Crownwood.Magic.Controls.WizardPage();
         this.CX = new System.Windows.Forms.GroupBox();
         this.IX = new System.Windows.Forms.CheckBox();
         this.NX = new System.Windows.Forms.ComboBox();
         this.WX = new System.Windows.Forms.ComboBox();
         this.QX = new System.Windows.Forms.Label();
         this.LX = new System.Windows.Forms.TextBox();
         this.RX = new System.Windows.Forms.Label();
         this.DX = new System.Windows.Forms.Label();
         this.GX = new System.Windows.Forms.TextBox();
         this.OX = new System.Windows.Forms.TextBox();
         this.HX = new System.Windows.Forms.TextBox();
         this.ZX = new System.Windows.Forms.TextBox();
         this.TX = new System.Windows.Forms.Label();
         this.BX = new System.Windows.Forms.Label();
         this.FX = new System.Windows.Forms.TextBox();
         this.UK = new Crownwood.Magic.Controls.WizardPage();
         this.EK = new System.Windows.Forms.GroupBox();
         this.YK = new System.Windows.Forms.Label();
         this.MK = new System.Windows.Forms.Label();
         this.PK = new System.Windows.Forms.Label();
         this.AK = new System.Windows.Forms.Label();
         this.XK = new System.Windows.Forms.Label();
         this.KK = new Crownwood.Magic.Controls.WizardPage();
         this.VK = new System.Windows.Forms.GroupBox();
         this.JK = new System.Windows.Forms.Label();
         this.w = new System.Windows.Forms.Label();
         this.x = new System.Windows.Forms.Label();
         this.y = new System.Windows.Forms.Label();
         this.z = new System.Windows.Forms.Label();
         this.QK = new System.Windows.Forms.Label();
         this.RK = new System.Windows.Forms.OpenFileDialog();
         this.DK = new System.Windows.Forms.Label();
         this.GK = new System.Windows.Forms.TextBox();
         this.HK = new System.Windows.Forms.TextBox();
         this.ZK = new System.Windows.Forms.Label();
         this.TK = new System.Windows.Forms.Label();
         this.BK = new Crownwood.Magic.Controls.WizardPage();
         this.FK = new Crownwood.Magic.Controls.WizardPage();
         this.UV = new System.Windows.Forms.Label();
         this.EV = new Crownwood.Magic.Controls.WizardPage();
         this.YV = new System.Windows.Forms.Label();
         this.MV = new System.Windows.Forms.RadioButton();
         this.PV = new System.Windows.Forms.RadioButton();
         this.AV = new System.Windows.Forms.Label();
         this.SV = new System.Windows.Forms.GroupBox();
         this.XV = new Crownwood.Magic.Controls.WizardPage();
         this.KV = new System.Windows.Forms.Panel();
         this.VV = new System.Windows.Forms.TextBox();
         this.JV = new System.Windows.Forms.TextBox();
         this.CV = new System.Windows.Forms.Label();
         this.IV = new System.Windows.Forms.Label();
         this.NV = new System.Windows.Forms.CheckedListBox();
         this.WV = new System.Windows.Forms.TabControl();
         this.QV = new System.Windows.Forms.TabPage();
         this.RV = new System.Windows.Forms.TabPage();
         this.DV = new System.Windows.Forms.CheckedListBox();
         this.GV = new Crownwood.Magic.Controls.WizardPage();
         this.OV = new Crownwood.Magic.Controls.WizardPage();
         this.HV = new Crownwood.Magic.Controls.WizardPage();
         this.ZV = new System.Windows.Forms.Panel();
         this.TV = new System.Windows.Forms.Panel();
         this.BV = new System.Windows.Forms.Panel();
         this.FV = new Crownwood.Magic.Controls.WizardPage();
         this.UJ = new System.Windows.Forms.Panel();
         this.EJ = new System.Windows.Forms.GroupBox();
         this.YJ = new System.Windows.Forms.TextBox();
         this.MJ = new System.Windows.Forms.Label();
         this.PJ = new System.Windows.Forms.TextBox();
         this.AJ = new System.Windows.Forms.Label();
         this.SJ = new System.Windows.Forms.GroupBox();
         this.XJ = new Crownwood.Magic.Controls.WizardPage();
         this.KJ = new System.Windows.Forms.GroupBox();
         this.VJ = new System.Windows.Forms.DateTimePicker();
         this.JJ = new System.Windows.Forms.DateTimePicker();
         this.CJ = new System.Windows.Forms.CheckBox();
         this.IJ = new System.Windows.Forms.CheckBox();
         this.NJ = new System.Windows.Forms.TextBox();
         this.WJ = new System.Windows.Forms.Label();
         this.QJ = new Crownwood.Magic.Controls.WizardPage();
         this.RJ = new System.Windows.Forms.GroupBox();
         this.DJ = new System.Windows.Forms.CheckBox();
         this.GJ = new System.Windows.Forms.CheckBox();
         this.OJ = new System.Windows.Forms.CheckBox();
         this.HJ = new System.Windows.Forms.CheckBox();
         this.ZJ = new System.Windows.Forms.GroupBox();
         this.TJ = new System.Windows.Forms.CheckBox();
         this.BJ = new System.Windows.Forms.CheckBox();
         this.FJ = new System.Windows.Forms.GroupBox();
         this.UC = new System.Windows.Forms.CheckBox();
         this.EC = new System.Windows.Forms.RadioButton();
         this.YC = new System.Windows.Forms.GroupBox();
         this.MC = new System.Windows.Forms.DateTimePicker();
         this.SC = new System.Windows.Forms.TextBox();
         this.XC = new System.Windows.Forms.Label();
         this.KC = new System.Windows.Forms.Label();
         this.VC = new System.Windows.Forms.PictureBox();
         this.JC = new System.Windows.Forms.GroupBox();
         this.CC = new System.Windows.Forms.CheckBox();
         this.NC = new System.Windows.Forms.Label();
         this.WC = new System.Windows.Forms.ComboBox();
         this.DC = new System.Windows.Forms.GroupBox();
         this.GC = new System.Windows.Forms.Label();
         this.OC = new System.Windows.Forms.Label();
         this.HC = new System.Windows.Forms.Label();
         this.ZC = new Crownwood.Magic.Controls.WizardPage();
         this.TC = new System.Windows.Forms.GroupBox();
         this.FC = new System.Windows.Forms.CheckBox();
         this.UI = new System.Windows.Forms.CheckBox();
         this.EI = new System.Windows.Forms.CheckBox();
         this.YI = new System.Windows.Forms.CheckBox();
         this.MI = new System.Windows.Forms.CheckBox();
         this.PI = new System.Windows.Forms.CheckBox();
         this.XI = new System.Windows.Forms.Label();
         this.KI = new System.Windows.Forms.Label();
         this.VI = new System.Windows.Forms.Label();
         this.JI = new System.Windows.Forms.GroupBox();
         this.CI = new System.Windows.Forms.GroupBox();
         this.II = new System.Windows.Forms.Label();
         this.NI = new System.Windows.Forms.Label();
         this.WI = new System.Windows.Forms.Button();
         this.QI = new System.Windows.Forms.Button();
         this.RI = new System.Windows.Forms.Label();
         this.DI = new Crownwood.Magic.Controls.WizardPage();
         this.GI = new Crownwood.Magic.Controls.WizardPage();
         this.OI = new Crownwood.Magic.Controls.WizardPage();
         this.HI = new Crownwood.Magic.Controls.WizardPage();
         this.ZI = new Crownwood.Magic.Controls.WizardPage();
         this.TI = new Crownwood.Magic.Controls.WizardPage();
         this.BI = new Crownwood.Magic.Controls.WizardPage();
         this.FI = new Crownwood.Magic.Controls.WizardPage();
         this.UN = new System.Windows.Forms.Panel();
         this.EN = new System.Windows.Forms.Panel();
         this.YN = new System.Windows.Forms.Panel();
         this.MN = new System.Windows.Forms.Panel();
         this.PN = new System.Windows.Forms.Panel();
         this.AN = new System.Windows.Forms.Panel();
         this.XN = new System.Windows.Forms.Panel();
         this.KN = new System.Windows.Forms.Panel();
         this.VN = new System.Windows.Forms.HelpProvider();
         this.JN = new System.Windows.Forms.TextBox();
         this.CN = new System.Windows.Forms.TextBox();
         this.IN = new System.Windows.Forms.Label();
         this.WN = new System.Windows.Forms.Label();
         this.QN = new System.Windows.Forms.TextBox();
         this.RN = new System.Windows.Forms.Label();
         this.DN = new Crownwood.Magic.Controls.WizardPage();
         this.GN = new System.Windows.Forms.Panel();
         this.HN = new System.Windows.Forms.Label();
         this.ZN = new Crownwood.Magic.Controls.GlassButton();
         this.TN = new System.Windows.Forms.CheckBox();
         this.FN = new System.Windows.Forms.CheckBox();
         this.UW = new System.Windows.Forms.CheckBox();
         this.EW = new System.Windows.Forms.RadioButton();
         this.YW = new System.Windows.Forms.RadioButton();
         this.MW = new System.Windows.Forms.Label();
         this.PW = new System.Windows.Forms.DateTimePicker();
         this.AW = new System.Windows.Forms.CheckBox();
         this.SW = new System.Windows.Forms.Label();
         this.XW = new System.Windows.Forms.Label();
         this.KW = new System.Windows.Forms.LinkLabel();
         this.VW = new Crownwood.Magic.Controls.WizardPage();
         this.JW = new System.Windows.Forms.Panel();
         this.CW = new System.Windows.Forms.GroupBox();
         this.IW = new System.Windows.Forms.Label();
         this.NW = new System.Windows.Forms.Label();
         this.WW = new System.Windows.Forms.Label();
         this.QW = new System.Windows.Forms.Label();
         this.LW = new System.Windows.Forms.TextBox();
         this.RW = new System.Windows.Forms.TextBox();
         this.DW = new System.Windows.Forms.GroupBox();
         this.GW = new System.Windows.Forms.CheckBox();
         this.OW = new System.Windows.Forms.DateTimePicker();
         this.HW = new System.Windows.Forms.CheckBox();
         this.ZW = new System.Windows.Forms.GroupBox();
         this.TW = new System.Windows.Forms.Label();
         this.BW = new System.Windows.Forms.CheckBox();
         this.FW = new System.Windows.Forms.Label();
         this.UQ = new System.Windows.Forms.Label();
         this.EQ = new System.Windows.Forms.CheckBox();
         this.YQ = new System.Windows.Forms.Label();
         this.MQ = new System.Windows.Forms.Label();
         this.AQ = new System.Windows.Forms.TextBox();
         this.SQ = new System.Windows.Forms.TextBox();
         this.XQ = new Crownwood.Magic.Controls.WizardPage();
         this.KQ = new System.Windows.Forms.GroupBox();
         this.VQ = new System.Windows.Forms.TextBox();
         this.JQ = new System.Windows.Forms.Label();
         this.CQ = new System.Windows.Forms.DateTimePicker();
         this.IQ = new System.Windows.Forms.Label();
         this.NQ = new System.Windows.Forms.CheckBox();
         this.WQ = new System.Windows.Forms.GroupBox();
         this.QQ = new System.Windows.Forms.CheckBox();
         this.LQ = new System.Windows.Forms.DateTimePicker();
         this.RQ = new System.Windows.Forms.Label();
         this.DQ = new System.Windows.Forms.Label();
         this.GQ = new System.Windows.Forms.Label();
         this.OQ = new System.Windows.Forms.Label();
         this.HQ = new System.Windows.Forms.CheckBox();
         this.ZQ = new System.Windows.Forms.Label();
         this.TQ = new System.Windows.Forms.CheckBox();
         this.BQ = new System.Windows.Forms.Label();
         this.FQ = new Crownwood.Magic.Controls.GlassButton();
         this.UL = new System.Windows.Forms.TextBox();
         this.EL = new System.Windows.Forms.GroupBox();
         this.YL = new System.Windows.Forms.Label();
         this.ML = new System.Windows.Forms.Label();
         this.PL = new System.Windows.Forms.RadioButton();
         this.SL = new System.Windows.Forms.RadioButton();
         this.XL = new System.Windows.Forms.Label();
         this.KL = new System.Windows.Forms.PictureBox();
         this.VL = new System.Windows.Forms.Label();
         this.JL = new System.Windows.Forms.LinkLabel();
         this.IL = new Crownwood.Magic.Controls.WizardPage();
         this.WL = new System.Windows.Forms.Panel();
         this.QL = new System.Windows.Forms.Panel();
         // UK opens the wizard: Next from it goes to the page at index 1 (see QD), the identification page D.
         this.R.WizardPages.Add(this.UK);
         foreach (System.Reflection.FieldInfo field in typeof(WK).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)) {
            Crownwood.Magic.Controls.WizardPage page = field.GetValue(this) as Crownwood.Magic.Controls.WizardPage;
            if (page != null && page != this.UK) {
               this.R.WizardPages.Add(page);
            }
         }
         this.R.Dock = System.Windows.Forms.DockStyle.Fill;
         this.R.WizardPageEnter += new Crownwood.Magic.Controls.WizardControl.WizardPageHandler(this.XD);
         this.R.NextClick += new System.ComponentModel.CancelEventHandler(this.QD);
         this.R.BackClick += new System.ComponentModel.CancelEventHandler(this.RD);
         this.Controls.Add(this.R);

         // The pages the return is made on, in their plainest layout: identification (D), payer
         // and form (NY), the form's questions (IS) and the return options (ZC).
         Place(D, XE, KE, TE, BE, FE, WE, KX, RE, TA, BA, EC, ES, OA);
         Place(NY, QY, RY, GY, JN, CN, MS, NJ, SC, FM, UP, YP, TM, MP, EP, BM, PP, QN, ZM, BY, UM, YW, EW, AW, PW);
         Place(IS, LS, RS, PX);
         Place(ZC, PI, MI, EI, UI, YI, FC);
         // The designer's lists: the days of a month and the payer's province (GY; the postal code
         // FM/UP takes the Canadian form).
         for (int day = 1; day <= 31; day++) {
            RE.Items.Add(day.ToString());
         }
         GY.Items.AddRange(new object[] { "AB", "BC", "MB", "NB", "NL", "NS", "NT", "NU", "ON", "PE", "QC", "SK", "YT" });
         this.D.Enter += new EventHandler(this.ZD);
         this.D.Leave += new EventHandler(this.BD);
         this.NY.Enter += new EventHandler(this.YG);
         this.NY.Leave += new EventHandler(this.FD);
         this.IS.Enter += new EventHandler(this.XZ);
         this.IS.Leave += new EventHandler(this.VZ);
         this.ZC.Enter += new EventHandler(this.DG);
         this.ZC.Leave += new EventHandler(this.OG);
         this.Load += new EventHandler(this.IZ);
         this.R.FinishClick += new EventHandler(this.WD);
         this.R.CancelClick += new EventHandler(this.DD);
         this.TA.CheckedChanged += new EventHandler(this.CH);
         this.BA.CheckedChanged += new EventHandler(this.IH);
         this.EC.CheckedChanged += new EventHandler(this.CH);
         this.KX.SelectedIndexChanged += new EventHandler(this.AZ);
         this.RE.SelectedIndexChanged += new EventHandler(this.SZ);
         this.WE.KeyPress += new KeyPressEventHandler(this.ND);
         this.RY.TextChanged += new EventHandler(this.VH);
         this.GY.SelectedIndexChanged += new EventHandler(this.JH);
         this.FM.TextChanged += new EventHandler(this.QH);
         this.UP.TextChanged += new EventHandler(this.QH);
         this.FM.KeyPress += new KeyPressEventHandler(this.XH);
         this.UP.KeyPress += new KeyPressEventHandler(this.KH);
         this.ZM.SelectedIndexChanged += new EventHandler(this.RH);
         this.LS.CheckedChanged += new EventHandler(this.JZ);
         this.RS.CheckedChanged += new EventHandler(this.CZ);
      }

      private static void Place(Crownwood.Magic.Controls.WizardPage page, params Control[] controls) {
         FlowLayoutPanel panel = new FlowLayoutPanel();
         panel.Dock = DockStyle.Fill;
         panel.AutoScroll = true;
         panel.Controls.AddRange(controls);
         page.Controls.Add(panel);
      }

      /// <summary>
      /// Asked before the wizard opens for a new return from the menu: the wizard may open.
      /// </summary>
      public bool MT() {
         return true;
      }

      /// <summary>
      /// Called after every change on the identification pages. The checks that decide the
      /// buttons run in the page handlers (QD, RD), so nothing more is refreshed here.
      /// </summary>
      private void LZ() {
      }
   }
}
