/*
 * Builds a dialog that shows two sets of values, read from the TVE rows of the controller JRM.IY
 * and of the controller JRM.DY returns for it, before and after the three input pages placed on it
 * run their work. OnLoad creates the pages, stacks them in the scrolling panel, records each
 * side's original TE minus ZE and fills the "before" boxes through ResetTotals. CalcMatch, wired
 * to the calculate button, calls each page whose RP is true, fills the "after" boxes and the
 * per-side and combined differences, and then calls OP on those pages. The pages report progress
 * through their U events, which advance one shared progress bar. The static CY can be read without
 * an instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Crownwood.Magic.Controls;

using ZenleRex.TaxEngine.TaxDataRep;
namespace A
{
    public class IV : Form
    {
        /// <summary>
        /// Row 0 of each controller's PP table, assigned in OnLoad; the `as` cast gives null when
        /// the row is not a TVE, and every total and "before"/"after" box reads these fields
        /// directly.
        /// </summary>
        private TVE primaryTaxVars;
        private TVE spouseTaxVars;

        private double priOrigRO;//This is the original Refund or Balance from the form 1040 for the primary
        private double spoOrigRO;//This is the original Refund or Balance from the form 1040 for the spouse

        /// <summary>
        /// Created in OnLoad; CalcMatch and resetInputs check each page for null and for RP before
        /// calling it.
        /// </summary>
        private RK stPage;
        private CV crPage;
        private NV ncPage;
        /// <summary>
        /// Set in OnLoad from JRM.C; each caption that has two variants takes the first string of
        /// its ternary when this is true.
        /// </summary>
        private bool rxSkin;

        private IContainer components;
        private FR m_main;
        private GroupBox grpInputs;
        private GroupBox grpResults;
        private ProgressBar prBar;
        private GlassButton btnReset;
        private GlassButton btnCalculate;
        private Panel pnl;
        private Panel pnlResults;
        private GroupBox txtMatch;
        private Label lblDescription;
        private TextBox yMat;
        private Label lblTotalChange;
        private TextBox txtNewTotal;
        private Label lblNewTotal;
        private TextBox txtOrigTotal;
        private Label lblOrigTotal;
        private Label lblCombined;
        private GroupBox lab;
        private Label lblSpoDifference;
        private TextBox nDif;
        private TextBox spoOwingAfter;
        private TextBox spoOwingBefore;
        private Label lblSpoOwing;
        private TextBox spoRefundAfter;
        private TextBox spoRefundBefore;
        private Label lblSpoRefund;
        private Label lblSpoAfter;
        private Label lblSpoBefore;
        private GroupBox foils;
        private TextBox tDif;
        private Label lblPriDifference;
        private TextBox priOwingAfter;
        private TextBox priOwingBefore;
        private Label lblPriOwing;
        private TextBox priRefundAfter;
        private TextBox priRefundBefore;
        private Label lblPriRefund;
        private Label lblPriAfter;
        private Label lblPriBefore;
        private GlassButton btnDone;

        public IV()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Overwrites the default captions from InitializeComponent with a second set of strings,
        /// and matching primary and spouse labels share one string. OnLoad calls it only when
        /// rxSkin is true, and before ResetTotals, which sets lblOrigTotal again.
        /// </summary>
        private void loadRxText()
        {
            this.grpInputs.Text = DO.M(451678);
            this.grpResults.Text = DO.M(451727);
            this.lblTotalChange.Text = DO.M(1617);
            this.lblNewTotal.Text = DO.M(451074);
            this.lblOrigTotal.Text = DO.M(1671);
            this.lblCombined.Text = DO.M(1706);
            this.lblSpoDifference.Text=this.lblPriDifference.Text = DO.M(1752);
            this.lblSpoOwing.Text=this.lblPriOwing.Text = DO.M(451126);
            this.lblSpoRefund.Text=this.lblPriRefund.Text = DO.M(451744);
            this.lblSpoAfter.Text=this.lblPriAfter.Text=DO.M(1799);
            lblSpoBefore.Text=this.lblPriBefore.Text = DO.M(1810);
            this.btnReset.Text = DO.M(451771);
            this.btnCalculate.Text= DO.M(451788);
            this.txtMatch.Text = DO.M(451835);
            this.btnDone.Text = DO.M(451858);
            Text = DO.M(451895);
            this.lblDescription.Text = DO.M(451946);
        }

        /// <summary>
        /// Returns false at once when TY of the current controller is false. Otherwise it adds
        /// three YS values for each side, every WA row of one table and one further WA value, and
        /// returns true if that sum is above zero, if another WA value summed over both sides is
        /// above zero, or if ZY on the primary controller is true.
        /// </summary>
        public static Boolean CY
        {
            get
            {
                HRM taxPrepController = JRM.IY;
                if (!taxPrepController.TY)
                    return false;

                HRM spouseTaxPrepController = JRM.DY(taxPrepController.BY);
                double priChildCare = taxPrepController.YS(DO.M(24695), DO.M(146748));
                double priEIC = taxPrepController.YS(DO.M(19234), DO.M(146748));
                double priRefund = taxPrepController.YS(DO.M(24849), DO.M(183409));

                // Rows are read from index 0 while below the count TP reports, so a table with no
                // rows adds nothing.
                int i = 0;
                while (i < taxPrepController.TP(DO.M(451184)))
                {
                    priRefund += taxPrepController.WA(DO.M(451184), DO.M(46630), i);
                    ++i;
                }
                priRefund += taxPrepController.WA(DO.M(244439), DO.M(452396));
                double totalExp = priChildCare + priEIC + priRefund
                + spouseTaxPrepController.YS(DO.M(24695), DO.M(146748))
                + spouseTaxPrepController.YS(DO.M(19234), DO.M(146748))
                + spouseTaxPrepController.YS(DO.M(24849), DO.M(183409));

                int j = 0;
                while (j < spouseTaxPrepController.TP(DO.M(451184)))
                {
                    totalExp += spouseTaxPrepController.WA(DO.M(451184), DO.M(46630), j);
                    ++j;
                }
                double sum = totalExp + (spouseTaxPrepController.WA(DO.M(244439), DO.M(452396)));

                // A sum of exactly zero or below falls through to the two later checks.
                if (sum > 0) return true;
                if(taxPrepController.WA(DO.M(230754), DO.M(452415)) +
                    spouseTaxPrepController.WA(DO.M(230754), DO.M(452415)) > 0) return true;
                if (taxPrepController.ZY(DO.M(219200), DO.M(219218))) return true;
                            
                return false;
            }
        }

        private void OnLoad(object sender, System.EventArgs e)
        {
            HRM prepController = JRM.IY;
            HRM spouseController = JRM.DY(prepController.BY);

            // Both rows must be assigned before anything reads priTaxDifference, spoTaxDifference
            // or the before boxes.
            primaryTaxVars = prepController.PP[DO.M(248298)].Rows[0] as ZenleRex.TaxEngine.TaxDataRep.TVE;
            spouseTaxVars = spouseController.PP[DO.M(248298)].Rows[0] as ZenleRex.TaxEngine.TaxDataRep.TVE;

            // Each group caption joins two GA values of its side with a separator string.
            foils.Text = prepController.GA(DO.M(26), DO.M(43)) + DO.M(62) + prepController.GA(DO.M(26), DO.M(65));
            this.lab.Text = spouseController.GA(DO.M(26), DO.M(43)) + DO.M(62) + spouseController.GA(DO.M(26), DO.M(65));

            m_main.O = true;

            //Primary taxpayer stuff
            stPage = new RK();
            stPage.U += new CO(stPage_OnWorking);
            // Maximum is assigned from the first page and then raised by each later page's LP, so
            // this assignment must come first; LP values of 10, 5 and 5 give a 20-step bar.
            this.prBar.Maximum = stPage.LP;
            this.pnl.Controls.Add(this.stPage);
            System.Drawing.Point loc = stPage.Location;
            int locX = loc.X;
            // Each page sits directly under the previous one: crPage starts at the bottom edge of
            // stPage and ncPage at the bottom of crPage, so the panel's AutoScroll can reach all
            // three.
            int locY = stPage.Location.Y + stPage.Size.Height;

            //Secondary taxpayer stuff
            crPage = new CV();
            crPage.Location = new Point(locX, locY);
            crPage.U += new CO(crPage_OnWorking);
            this.pnl.Controls.Add(this.crPage);
            prBar.Maximum += crPage.LP;

            locY += crPage.Height;
            ncPage = new NV();
            ncPage.Location = new Point(locX, locY);
            ncPage.U += new CO(ncPage_OnWorking);
            this.pnl.Controls.Add(this.ncPage);
            prBar.Maximum += ncPage.LP;

            // TE 500 and ZE 0 give 500; TE 0 and ZE 300 give -300. CalcMatch subtracts this from
            // the recalculated value to show each side's change.
            priOrigRO = primaryTaxVars.TE;
            priOrigRO -= primaryTaxVars.ZE;

            spoOrigRO = spouseTaxVars.TE;
            spoOrigRO -= spouseTaxVars.ZE;

            // Must be set before ResetTotals, which picks the label text by it.
            rxSkin = JRM.C == BLM.Rx;
            if (rxSkin)
            {
                loadRxText();
            }

            // Must run after both TVE rows are assigned, because it reads them directly, and after
            // the skin's captions, so the original-total label keeps its refund/owing text.
            ResetTotals();
        }

        /// <summary>
        /// Adds one step, or wraps to 0 when the bar is already full, so a page reporting more
        /// steps than its LP cycles the bar instead of passing Maximum. DoEvents lets the form
        /// repaint while the page works on the UI thread.
        /// </summary>
        private void ncPage_OnWorking(object sender, int val)
        {
            if (this.prBar.Value == this.prBar.Maximum) this.prBar.Value = 0;
            else this.prBar.Value += 1;
            Application.DoEvents();
        }

        /// <summary>
        /// Fills the "before" column and the original combined total and blanks every "after" and
        /// difference box. A negative combined value switches lblOrigTotal to its other caption and
        /// is shown as its absolute value: primary 500 and spouse -800 give -300, shown as 300.
        /// </summary>
        private void ResetTotals()
        {
            double value = priTaxDifference + spoTaxDifference;
            if (value < 0)
            {
                this.lblOrigTotal.Text = rxSkin ? DO.M(452430) : DO.M(87);
                value *= -1;
            }
            else
            {
                this.lblOrigTotal.Text = rxSkin ? DO.M(452463) : DO.M(165);
            }
            this.txtOrigTotal.Text = GetFormattedDollars(value);

            priRefundBefore.Text = GetFormattedDollars(primaryTaxVars.TE);
            priOwingBefore.Text = GetFormattedDollars(primaryTaxVars.ZE);

            spoRefundBefore.Text = GetFormattedDollars(spouseTaxVars.TE);
            spoOwingBefore.Text = GetFormattedDollars(spouseTaxVars.ZE);

            priRefundAfter.Text = priOwingAfter.Text =
            spoRefundAfter.Text = spoOwingAfter.Text =
            tDif.Text = nDif.Text = string.Empty;
        }

        /// <summary>
        /// Same step-and-wrap logic as ncPage_OnWorking, for crPage's U event.
        /// </summary>
        private void crPage_OnWorking(object sender, int val)
        {
            if (this.prBar.Value == this.prBar.Maximum) this.prBar.Value = 0;
            else this.prBar.Value += 1;
            Application.DoEvents();
        }

        /// <summary>
        /// Same step-and-wrap logic, for stPage's U event.
        /// </summary>
        private void stPage_OnWorking(object sender, int val)
        {
            if (this.prBar.Value == this.prBar.Maximum) this.prBar.Value = 0;
            else this.prBar.Value += 1;
            Application.DoEvents();
        }

        /// <summary>
        /// Signed value of one side: TE when TE exceeds ZE, otherwise minus ZE. TE 700 and ZE 0
        /// give 700; TE 0 and ZE 250 give -250; equal values give minus ZE. It is read fresh on
        /// each access, so it reflects what the pages have changed.
        /// </summary>
        private double priTaxDifference
        {
            get
            {
                double diff=0;
                if(primaryTaxVars.TE > primaryTaxVars.ZE)
                {
                    diff += primaryTaxVars.TE;
                }
                else
                {
                    diff -= primaryTaxVars.ZE;
                }
                return diff;
            }
        }

        /// <summary>
        /// Same rule as priTaxDifference, applied to spouseTaxVars.
        /// </summary>
        private double spoTaxDifference
        {
            get
            {
                double diff = 0;
                if (spouseTaxVars.TE > spouseTaxVars.ZE)
                {
                    diff += spouseTaxVars.TE;
                }
                else
                {
                    diff -= spouseTaxVars.ZE;
                }
                return diff;
            }
        }

        /// <summary>
        /// JRM.KE stays true for the whole run and is cleared in finally, so it is reset even when
        /// a page call throws. The pages run in a fixed order, stPage, crPage, then ncPage; stPage
        /// gets DP and GP, the others BP, DP and GP. Each caption change is followed by DoEvents so
        /// it paints before that page starts.
        /// </summary>
        private void CalcMatch(Object sender , EventArgs e)
        {
            try
            {
                JRM.KE = true ;
                prBar.Value = 0 ;

                if (this.stPage != null)
                {
                    if (this.stPage.RP)
                    {
                        this.txtMatch.Text = rxSkin ? DO.M(452611) : DO.M(452506);
                        Application.DoEvents();
                        this.stPage.DP();
                        this.stPage.GP();
                    }
                }
                if (this.crPage != null)
                {
                    if (this.crPage.RP)
                    {
                        this.txtMatch.Text = rxSkin ? DO.M(452870) : DO.M(452781);
                        Application.DoEvents();
                        this.crPage.BP();
                        this.crPage.DP();
                        this.crPage.GP();
                    }
                }
                if (this.ncPage != null)
                {
                    if (this.ncPage.RP)
                    {
                        this.txtMatch.Text = rxSkin ? DO.M(453076) : DO.M(452995);
                        Application.DoEvents();
                        this.ncPage.BP();
                        this.ncPage.DP();
                        this.ncPage.GP();
                    }
                }

                // Read only after every page has run, so these boxes show the combined effect.
                priRefundAfter.Text = GetFormattedDollars(primaryTaxVars.TE);
                priOwingAfter.Text = GetFormattedDollars(primaryTaxVars.ZE);

                spoRefundAfter.Text = GetFormattedDollars(spouseTaxVars.TE);
                spoOwingAfter.Text = GetFormattedDollars(spouseTaxVars.ZE);

                // Change per side against the value stored at load: an original 500 and a new 700
                // give 200.
                tDif.Text =  GetFormattedDollars(priTaxDifference - priOrigRO);
                nDif.Text = GetFormattedDollars(spoTaxDifference - spoOrigRO);

                // Same sign handling as ResetTotals, applied to the new combined total and
                // lblNewTotal.
                double value = priTaxDifference + spoTaxDifference ;
                if (value < 0)
                {
                    this.lblNewTotal.Text = rxSkin ? DO.M(453187) : DO.M(229);
                    value *= -1;
                }
                else
                {
                    this.lblNewTotal.Text = rxSkin ? DO.M(453220) : DO.M(270);
                }
                this.txtNewTotal.Text = GetFormattedDollars(value);

                // Change of the signed combined value, not of the absolute value shown in
                // txtNewTotal: an original -300 and a new 100 give 400.
                yMat.Text = GetFormattedDollars((priTaxDifference + spoTaxDifference) - (priOrigRO + spoOrigRO));

                // OP runs on the same pages, and only after every result box is filled.
                if (this.stPage != null)
                {
                    if (this.stPage.RP)
                    {
                        this.stPage.OP();
                    }
                }
                if (this.crPage != null)
                {
                    if (this.crPage.RP)
                        this.crPage.OP();
                }
                if (this.ncPage != null)
                {
                    if (this.ncPage.RP)
                        this.ncPage.OP();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                JRM.KE = false;

                // The bar is left full and the caption restored whether the run finished or
                // stopped early.
                prBar.Value = prBar.Maximum;
                this.txtMatch.Text = rxSkin ? DO.M(453270) : DO.M(453261);
            }
        }

        /// <summary>
        /// Zero gets its own fixed string; any other amount, negative included, goes through
        /// String.Format with the DO.M(307) pattern.
        /// </summary>
        private String GetFormattedDollars(double amt)
        {
            if (amt == 0) return DO.M(300);
            return String.Format(DO.M(307), amt);
        }

        /// <summary>
        /// Calls HP on each page that exists and whose RP is true; both the reset and done buttons
        /// use it.
        /// </summary>
        private void resetInputs()
        {
            if (this.stPage != null)
            {
                if (this.stPage.RP)
                {
                    this.stPage.HP();
                }
            }
            if (this.crPage != null && this.crPage.RP)
            {
                this.crPage.HP();
            }
            if (this.ncPage != null && this.ncPage.RP)
            {
                this.ncPage.HP();
            }
        }

        private void resetPriAndSpou(Object sender, EventArgs e)
        {
            resetInputs();
        }

        /// <summary>
        /// Hide leaves the form undisposed, so its pages and the originals stored at load stay for
        /// a later Show, and Load does not run again.
        /// </summary>
        private void btnClose(Object sender, EventArgs e)
        {
            resetInputs();
            this.DialogResult = DialogResult.Cancel; // as Hide() gives it; under Mono it also gives the owner back
            this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout and wires the handlers: reset to resetPriAndSpou, calculate to
        /// CalcMatch, done to btnClose and Load to OnLoad. Captions set here are defaults that
        /// loadRxText may overwrite, and the three pages are added to pnl later, in OnLoad.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IV));
            this.m_main = new FR();
            this.grpInputs = new GroupBox();
            this.pnl = new Panel();
            this.grpResults = new GroupBox();
            this.pnlResults = new Panel();
            this.yMat = new TextBox();
            this.lblTotalChange = new Label();
            this.txtNewTotal = new TextBox();
            this.lblNewTotal = new Label();
            this.txtOrigTotal = new TextBox();
            this.lblOrigTotal = new Label();
            this.lblCombined = new Label();
            this.lab = new GroupBox();
            this.lblSpoDifference = new Label();
            this.nDif = new TextBox();
            this.spoOwingAfter = new TextBox();
            this.spoOwingBefore = new TextBox();
            this.lblSpoOwing = new Label();
            this.spoRefundAfter = new TextBox();
            this.spoRefundBefore = new TextBox();
            this.lblSpoRefund = new Label();
            this.lblSpoAfter = new Label();
            this.lblSpoBefore = new Label();
            this.foils = new GroupBox();
            this.tDif = new TextBox();
            this.lblPriDifference = new Label();
            this.priOwingAfter = new TextBox();
            this.priOwingBefore = new TextBox();
            this.lblPriOwing = new Label();
            this.priRefundAfter = new TextBox();
            this.priRefundBefore = new TextBox();
            this.lblPriRefund = new Label();
            this.lblPriAfter = new Label();
            this.lblPriBefore = new Label();
            this.prBar = new ProgressBar();
            this.btnReset = new GlassButton();
            this.btnCalculate = new GlassButton();
            this.txtMatch = new GroupBox();
            this.lblDescription = new Label();
            this.btnDone = new GlassButton();
            this.grpInputs.SuspendLayout();
            this.grpResults.SuspendLayout();
            this.pnlResults.SuspendLayout();
            this.lab.SuspendLayout();
            this.foils.SuspendLayout();
            this.txtMatch.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_main
            // 
            this.m_main.BackColor = Color.DeepSkyBlue;
            this.m_main.BorderStyle = BorderStyle.FixedSingle;
            this.m_main.Dock = DockStyle.Bottom;
            this.m_main.Location = new Point(0, 464);
            this.m_main.Name = DO.M(3058);
            this.m_main.Size = new Size(864, 46);
            this.m_main.TabIndex = 0;
            // 
            // grpInputs
            // 
            this.grpInputs.Controls.Add(this.pnl);
            this.grpInputs.ForeColor = SystemColors.WindowText;
            this.grpInputs.Location = new Point(12, 58);
            this.grpInputs.Name = DO.M(324);
            this.grpInputs.Size = new Size(435, 363);
            this.grpInputs.TabIndex = 1;
            this.grpInputs.TabStop = false;
            this.grpInputs.Text = DO.M(453285);
            // 
            // pnl
            // 
            this.pnl.AutoScroll = true;
            this.pnl.AutoScrollMargin = new Size(10, 0);
            this.pnl.Location = new Point(6, 19);
            this.pnl.Name = DO.M(453332);
            this.pnl.Size = new Size(420, 338);
            this.pnl.TabIndex = 0;
            // 
            // grpResults
            // 
            this.grpResults.Controls.Add(this.pnlResults);
            this.grpResults.ForeColor = SystemColors.WindowText;
            this.grpResults.Location = new Point(453, 58);
            this.grpResults.Name = DO.M(8262);
            this.grpResults.Size = new Size(411, 363);
            this.grpResults.TabIndex = 2;
            this.grpResults.TabStop = false;
            this.grpResults.Text = DO.M(453359);
            // 
            // pnlResults
            // 
            this.pnlResults.Controls.Add(this.yMat);
            this.pnlResults.Controls.Add(this.lblTotalChange);
            this.pnlResults.Controls.Add(this.txtNewTotal);
            this.pnlResults.Controls.Add(this.lblNewTotal);
            this.pnlResults.Controls.Add(this.txtOrigTotal);
            this.pnlResults.Controls.Add(this.lblOrigTotal);
            this.pnlResults.Controls.Add(this.lblCombined);
            this.pnlResults.Controls.Add(this.lab);
            this.pnlResults.Controls.Add(this.foils);
            this.pnlResults.Location = new Point(6, 19);
            this.pnlResults.Name = DO.M(453372);
            this.pnlResults.Size = new Size(400, 338);
            this.pnlResults.TabIndex = 0;
            // 
            // yMat
            // 
            this.yMat.BackColor = SystemColors.Window;
            this.yMat.BorderStyle = BorderStyle.FixedSingle;
            this.yMat.Location = new Point(297, 240);
            this.yMat.Name = DO.M(515);
            this.yMat.ReadOnly = true;
            this.yMat.Size = new Size(95, 20);
            this.yMat.TabIndex = 36;
            this.yMat.TextAlign = HorizontalAlignment.Right;
            // 
            // lblTotalChange
            // 
            this.lblTotalChange.Location = new Point(141, 243);
            this.lblTotalChange.Name = DO.M(538);
            this.lblTotalChange.Size = new Size(153, 13);
            this.lblTotalChange.TabIndex = 35;
            this.lblTotalChange.Text = DO.M(553);
            this.lblTotalChange.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtNewTotal
            // 
            this.txtNewTotal.BackColor = SystemColors.Window;
            this.txtNewTotal.BorderStyle = BorderStyle.FixedSingle;
            this.txtNewTotal.Location = new Point(297, 218);
            this.txtNewTotal.Name = DO.M(572);
            this.txtNewTotal.ReadOnly = true;
            this.txtNewTotal.Size = new Size(95, 20);
            this.txtNewTotal.TabIndex = 34;
            this.txtNewTotal.TextAlign = HorizontalAlignment.Right;
            // 
            // lblNewTotal
            // 
            this.lblNewTotal.Location = new Point(141, 221);
            this.lblNewTotal.Name = DO.M(593);
            this.lblNewTotal.Size = new Size(153, 13);
            this.lblNewTotal.TabIndex = 33;
            this.lblNewTotal.Text = DO.M(612);
            this.lblNewTotal.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtOrigTotal
            // 
            this.txtOrigTotal.BackColor = SystemColors.Window;
            this.txtOrigTotal.BorderStyle = BorderStyle.FixedSingle;
            this.txtOrigTotal.Location = new Point(297, 195);
            this.txtOrigTotal.Name = DO.M(655);
            this.txtOrigTotal.ReadOnly = true;
            this.txtOrigTotal.Size = new Size(95, 20);
            this.txtOrigTotal.TabIndex = 32;
            this.txtOrigTotal.TextAlign = HorizontalAlignment.Right;
            // 
            // lblOrigTotal
            // 
            this.lblOrigTotal.Location = new Point(152, 198);
            this.lblOrigTotal.Name = DO.M(676);
            this.lblOrigTotal.Size = new Size(142, 13);
            this.lblOrigTotal.TabIndex = 31;
            this.lblOrigTotal.Text = DO.M(695);
            this.lblOrigTotal.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblCombined
            // 
            this.lblCombined.AutoSize = true;
            this.lblCombined.Font = new Font(DO.M(404), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCombined.Location = new Point(3, 197);
            this.lblCombined.Name = DO.M(740);
            this.lblCombined.Size = new Size(143, 13);
            this.lblCombined.TabIndex = 30;
            this.lblCombined.Text = DO.M(755);
            // 
            // lab
            // 
            this.lab.Controls.Add(this.lblSpoDifference);
            this.lab.Controls.Add(this.nDif);
            this.lab.Controls.Add(this.spoOwingAfter);
            this.lab.Controls.Add(this.spoOwingBefore);
            this.lab.Controls.Add(this.lblSpoOwing);
            this.lab.Controls.Add(this.spoRefundAfter);
            this.lab.Controls.Add(this.spoRefundBefore);
            this.lab.Controls.Add(this.lblSpoRefund);
            this.lab.Controls.Add(this.lblSpoAfter);
            this.lab.Controls.Add(this.lblSpoBefore);
            this.lab.Location = new Point(200, 59);
            this.lab.Name = DO.M(802);
            this.lab.Size = new Size(195, 111);
            this.lab.TabIndex = 29;
            this.lab.TabStop = false;
            this.lab.Text = DO.M(823);
            // 
            // lblSpoDifference
            // 
            this.lblSpoDifference.Location = new Point(11, 80);
            this.lblSpoDifference.Name = DO.M(836);
            this.lblSpoDifference.Size = new Size(108, 13);
            this.lblSpoDifference.TabIndex = 20;
            this.lblSpoDifference.Text = DO.M(853);
            this.lblSpoDifference.TextAlign = ContentAlignment.MiddleRight;
            // 
            // nDif
            // 
            this.nDif.BackColor = SystemColors.Window;
            this.nDif.BorderStyle = BorderStyle.FixedSingle;
            this.nDif.Location = new Point(125, 77);
            this.nDif.Name = DO.M(876);
            this.nDif.ReadOnly = true;
            this.nDif.Size = new Size(68, 20);
            this.nDif.TabIndex = 19;
            this.nDif.TextAlign = HorizontalAlignment.Right;
            // 
            // spoOwingAfter
            // 
            this.spoOwingAfter.BackColor = SystemColors.Window;
            this.spoOwingAfter.BorderStyle = BorderStyle.FixedSingle;
            this.spoOwingAfter.Location = new Point(125, 56);
            this.spoOwingAfter.Name = DO.M(895);
            this.spoOwingAfter.ReadOnly = true;
            this.spoOwingAfter.Size = new Size(68, 20);
            this.spoOwingAfter.TabIndex = 16;
            this.spoOwingAfter.TextAlign = HorizontalAlignment.Right;
            // 
            // spoOwingBefore
            // 
            this.spoOwingBefore.BackColor = SystemColors.Window;
            this.spoOwingBefore.BorderStyle = BorderStyle.FixedSingle;
            this.spoOwingBefore.Location = new Point(56, 56);
            this.spoOwingBefore.Name = DO.M(916);
            this.spoOwingBefore.ReadOnly = true;
            this.spoOwingBefore.Size = new Size(68, 20);
            this.spoOwingBefore.TabIndex = 15;
            this.spoOwingBefore.TextAlign = HorizontalAlignment.Right;
            // 
            // lblSpoOwing
            // 
            this.lblSpoOwing.AutoSize = true;
            this.lblSpoOwing.Location = new Point(11, 58);
            this.lblSpoOwing.Name = DO.M(937);
            this.lblSpoOwing.Size = new Size(37, 13);
            this.lblSpoOwing.TabIndex = 14;
            this.lblSpoOwing.Text = DO.M(451350);
            // 
            // spoRefundAfter
            // 
            this.spoRefundAfter.BackColor = SystemColors.Window;
            this.spoRefundAfter.BorderStyle = BorderStyle.FixedSingle;
            this.spoRefundAfter.Location = new Point(125, 35);
            this.spoRefundAfter.Name = DO.M(963);
            this.spoRefundAfter.ReadOnly = true;
            this.spoRefundAfter.Size = new Size(68, 20);
            this.spoRefundAfter.TabIndex = 13;
            this.spoRefundAfter.TextAlign = HorizontalAlignment.Right;
            // 
            // spoRefundBefore
            // 
            this.spoRefundBefore.BackColor = SystemColors.Window;
            this.spoRefundBefore.BorderStyle = BorderStyle.FixedSingle;
            this.spoRefundBefore.Location = new Point(56, 35);
            this.spoRefundBefore.Name = DO.M(984);
            this.spoRefundBefore.ReadOnly = true;
            this.spoRefundBefore.Size = new Size(68, 20);
            this.spoRefundBefore.TabIndex = 12;
            this.spoRefundBefore.TextAlign = HorizontalAlignment.Right;
            // 
            // lblSpoRefund
            // 
            this.lblSpoRefund.AutoSize = true;
            this.lblSpoRefund.Location = new Point(11, 38);
            this.lblSpoRefund.Name = DO.M(1005);
            this.lblSpoRefund.Size = new Size(42, 13);
            this.lblSpoRefund.TabIndex = 11;
            this.lblSpoRefund.Text = DO.M(451361);
            // 
            // lblSpoAfter
            // 
            this.lblSpoAfter.AutoSize = true;
            this.lblSpoAfter.Location = new Point(135, 16);
            this.lblSpoAfter.Name = DO.M(1033);
            this.lblSpoAfter.Size = new Size(42, 13);
            this.lblSpoAfter.TabIndex = 10;
            this.lblSpoAfter.Text = DO.M(1048);
            // 
            // lblSpoBefore
            // 
            this.lblSpoBefore.AutoSize = true;
            this.lblSpoBefore.Location = new Point(64, 16);
            this.lblSpoBefore.Name = DO.M(1059);
            this.lblSpoBefore.Size = new Size(50, 13);
            this.lblSpoBefore.TabIndex = 9;
            this.lblSpoBefore.Text = DO.M(1074);
            // 
            // foils
            // 
            this.foils.Controls.Add(this.tDif);
            this.foils.Controls.Add(this.lblPriDifference);
            this.foils.Controls.Add(this.priOwingAfter);
            this.foils.Controls.Add(this.priOwingBefore);
            this.foils.Controls.Add(this.lblPriOwing);
            this.foils.Controls.Add(this.priRefundAfter);
            this.foils.Controls.Add(this.priRefundBefore);
            this.foils.Controls.Add(this.lblPriRefund);
            this.foils.Controls.Add(this.lblPriAfter);
            this.foils.Controls.Add(this.lblPriBefore);
            this.foils.Location = new Point(3, 59);
            this.foils.Name = DO.M(1167);
            this.foils.Size = new Size(195, 111);
            this.foils.TabIndex = 28;
            this.foils.TabStop = false;
            this.foils.Text = DO.M(1188);
            // 
            // tDif
            // 
            this.tDif.BackColor = SystemColors.Window;
            this.tDif.BorderStyle = BorderStyle.FixedSingle;
            this.tDif.Location = new Point(124, 77);
            this.tDif.Name = DO.M(1201);
            this.tDif.ReadOnly = true;
            this.tDif.Size = new Size(68, 20);
            this.tDif.TabIndex = 19;
            this.tDif.TextAlign = HorizontalAlignment.Right;
            // 
            // lblPriDifference
            // 
            this.lblPriDifference.Location = new Point(9, 80);
            this.lblPriDifference.Name = DO.M(1220);
            this.lblPriDifference.Size = new Size(108, 13);
            this.lblPriDifference.TabIndex = 17;
            this.lblPriDifference.Text = DO.M(853);
            this.lblPriDifference.TextAlign = ContentAlignment.MiddleRight;
            // 
            // priOwingAfter
            // 
            this.priOwingAfter.BackColor = SystemColors.Window;
            this.priOwingAfter.BorderStyle = BorderStyle.FixedSingle;
            this.priOwingAfter.Location = new Point(124, 56);
            this.priOwingAfter.Name = DO.M(1237);
            this.priOwingAfter.ReadOnly = true;
            this.priOwingAfter.Size = new Size(68, 20);
            this.priOwingAfter.TabIndex = 16;
            this.priOwingAfter.TextAlign = HorizontalAlignment.Right;
            // 
            // priOwingBefore
            // 
            this.priOwingBefore.BackColor = SystemColors.Window;
            this.priOwingBefore.BorderStyle = BorderStyle.FixedSingle;
            this.priOwingBefore.Location = new Point(55, 56);
            this.priOwingBefore.Name = DO.M(1258);
            this.priOwingBefore.ReadOnly = true;
            this.priOwingBefore.Size = new Size(68, 20);
            this.priOwingBefore.TabIndex = 15;
            this.priOwingBefore.TextAlign = HorizontalAlignment.Right;
            // 
            // lblPriOwing
            // 
            this.lblPriOwing.AutoSize = true;
            this.lblPriOwing.Location = new Point(9, 58);
            this.lblPriOwing.Name = DO.M(1279);
            this.lblPriOwing.Size = new Size(40, 13);
            this.lblPriOwing.TabIndex = 14;
            this.lblPriOwing.Text = DO.M(950);
            // 
            // priRefundAfter
            // 
            this.priRefundAfter.BackColor = SystemColors.Window;
            this.priRefundAfter.BorderStyle = BorderStyle.FixedSingle;
            this.priRefundAfter.Location = new Point(124, 35);
            this.priRefundAfter.Name = DO.M(1292);
            this.priRefundAfter.ReadOnly = true;
            this.priRefundAfter.Size = new Size(68, 20);
            this.priRefundAfter.TabIndex = 13;
            this.priRefundAfter.TextAlign = HorizontalAlignment.Right;
            // 
            // priRefundBefore
            // 
            this.priRefundBefore.BackColor = SystemColors.Window;
            this.priRefundBefore.BorderStyle = BorderStyle.FixedSingle;
            this.priRefundBefore.Location = new Point(55, 35);
            this.priRefundBefore.Name = DO.M(1313);
            this.priRefundBefore.ReadOnly = true;
            this.priRefundBefore.Size = new Size(68, 20);
            this.priRefundBefore.TabIndex = 12;
            this.priRefundBefore.TextAlign = HorizontalAlignment.Right;
            // 
            // lblPriRefund
            // 
            this.lblPriRefund.AutoSize = true;
            this.lblPriRefund.Location = new Point(9, 38);
            this.lblPriRefund.Name = DO.M(1334);
            this.lblPriRefund.Size = new Size(45, 13);
            this.lblPriRefund.TabIndex = 11;
            this.lblPriRefund.Text = DO.M(1018);
            // 
            // lblPriAfter
            // 
            this.lblPriAfter.AutoSize = true;
            this.lblPriAfter.Location = new Point(138, 16);
            this.lblPriAfter.Name = DO.M(1347);
            this.lblPriAfter.Size = new Size(42, 13);
            this.lblPriAfter.TabIndex = 10;
            this.lblPriAfter.Text = DO.M(1048);
            // 
            // lblPriBefore
            // 
            this.lblPriBefore.AutoSize = true;
            this.lblPriBefore.Location = new Point(64, 16);
            this.lblPriBefore.Name = DO.M(1360);
            this.lblPriBefore.Size = new Size(50, 13);
            this.lblPriBefore.TabIndex = 9;
            this.lblPriBefore.Text = DO.M(1074);
            // 
            // prBar
            // 
            this.prBar.Location = new Point(6, 15);
            this.prBar.Name = DO.M(16542);
            this.prBar.Size = new Size(361, 22);
            this.prBar.TabIndex = 3;
            // 
            // btnReset
            // 
            this.btnReset.BackColor = Color.MidnightBlue;
            this.btnReset.Font = new Font(DO.M(404), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnReset.ForeColor = Color.Black;
            this.btnReset.GlowColor = Color.Red;
            this.btnReset.Location = new Point(474, 427);
            this.btnReset.Name = DO.M(453395);
            this.btnReset.Size = new Size(120, 31);
            this.btnReset.TabIndex = 4;
            this.btnReset.Text = DO.M(453420);
            this.btnReset.Click += new EventHandler(this.resetPriAndSpou);
            // 
            // btnCalculate
            // 
            this.btnCalculate.BackColor = Color.MidnightBlue;
            this.btnCalculate.Font = new Font(DO.M(404), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnCalculate.ForeColor = Color.Black;
            this.btnCalculate.GlowColor = Color.Red;
            this.btnCalculate.Location = new Point(131, 427);
            this.btnCalculate.Name = DO.M(453433);
            this.btnCalculate.Size = new Size(204, 31);
            this.btnCalculate.TabIndex = 5;
            this.btnCalculate.Text = DO.M(453456);
            this.btnCalculate.Click += new EventHandler(this.CalcMatch);
            // 
            // txtMatch
            // 
            this.txtMatch.Controls.Add(this.prBar);
            this.txtMatch.ForeColor = SystemColors.WindowText;
            this.txtMatch.Location = new Point(453, 5);
            this.txtMatch.Name = DO.M(453491);
            this.txtMatch.Size = new Size(373, 47);
            this.txtMatch.TabIndex = 6;
            this.txtMatch.TabStop = false;
            this.txtMatch.Text = DO.M(453520);
            // 
            // lblDescription
            // 
            this.lblDescription.ForeColor = SystemColors.WindowText;
            this.lblDescription.Location = new Point(13, 13);
            this.lblDescription.Name = DO.M(453537);
            this.lblDescription.Size = new Size(434, 39);
            this.lblDescription.TabIndex = 7;
            this.lblDescription.Text = resources.GetString(DO.M(453554));
            // 
            // btnDone
            // 
            this.btnDone.BackColor = Color.MidnightBlue;
            this.btnDone.Font = new Font(DO.M(404), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnDone.ForeColor = Color.Black;
            this.btnDone.GlowColor = Color.Red;
            this.btnDone.Location = new Point(716, 427);
            this.btnDone.Name = DO.M(453581);
            this.btnDone.Size = new Size(120, 31);
            this.btnDone.TabIndex = 8;
            this.btnDone.Text = DO.M(453622);
            this.btnDone.Click += new EventHandler(this.btnClose);
            // 
            // IV
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(864, 510);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtMatch);
            this.Controls.Add(this.btnCalculate);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.grpResults);
            this.Controls.Add(this.grpInputs);
            this.Controls.Add(this.m_main);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = DO.M(453655);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = DO.M(453678);
            this.Load += new EventHandler(this.OnLoad);
            this.grpInputs.ResumeLayout(false);
            this.grpResults.ResumeLayout(false);
            this.pnlResults.ResumeLayout(false);
            this.pnlResults.PerformLayout();
            this.lab.ResumeLayout(false);
            this.lab.PerformLayout();
            this.foils.ResumeLayout(false);
            this.foils.PerformLayout();
            this.txtMatch.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
