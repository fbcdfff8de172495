/*
 * A user control that shows a return's payments, credits and balance, filled from JRM.IY. QE loads
 * the boxes from taxReturn lookups and hooks the payment panel's change event. UpdateTotals
 * recomputes total payments, caps amount owed and overpayment at what remains, and writes the
 * balance. Edits to the three editable boxes and changes in taxPayment1 all lead back to
 * UpdateTotals. GE saves the results between taxReturn.LP and RP.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
	public class WQ : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set only by QE, from JRM.IY; UpdateTotals returns early while it is null, whereas GE
		/// uses it without a check.
		/// </summary>
		private HRM taxReturn;
		private System.ComponentModel.IContainer components;

		public WQ()
		{
			InitializeComponent();
		}

		private void WQ_Load(object sender, System.EventArgs e)
		{
			if (this.DesignMode)
				return;

			QE();
		}

		public void QE()
		{
			taxReturn = JRM.IY;
			if (null == taxReturn)
				return;

			// The total-payments button and the due box stay visible only when AM equals this
			// lookup; UpdateTotals fills txtDue under the same test.
			if (!taxReturn.AM.Equals(DO.M(24891)))
			{
				btnTotalPayments.Visible = false;
				txtDue.Visible = false;
			}

			//Set Form values here
			if (JRM.C == BLM.Studio8)
			{
				label1.Text = DO.M(593687);
				label2.Text = DO.M(593869);
				label3.Text = DO.M(594013);
				label4.Text = DO.M(594118);
				label5.Text = DO.M(594227);
				label7.Text = DO.M(594254);
				label8.Text = DO.M(594351)+HRM.A;
				label10.Text = DO.M(594440)+HRM.A;
				btnTotalPayments.Text = DO.M(594513);
			}
			else
			{
				label7.Text = DO.M(594636);
				label8.Text = DO.M(594747)+HRM.A+DO.M(594796);
				label10.Text = DO.M(594811)+HRM.A+DO.M(594796);
			}

			taxPayment1.UE = DO.M(451184);
			double d = taxReturn.YS(DO.M(24695), DO.M(146748)) + taxReturn.YS(DO.M(19234), DO.M(146748)) + taxReturn.YS(DO.M(24849), DO.M(183409));
            txtOtherPayments.Text = String.Format(DO.M(307), d);

            taxPayment1.ME(0.0);
            // QE is public, so each further call subscribes again, and the handler then runs once
            // per subscription.
            taxPayment1.V += new FQ.BQ(taxPayment1_EstimatedValues_Changed);

			d = taxReturn.WA(DO.M(244439), DO.M(594872));
			txtChildTaxCredit.Text = String.Format(DO.M(307), d);

			d = taxReturn.WA(DO.M(244439), DO.M(452396));
			// Setting this box, and below txtAmountOwed and txtOverpayment, raises TextChanged
			// when the text differs, so UpdateTotals runs here while later boxes still hold
			// earlier text; the explicit call further down uses the full set.
			txtTotalCredits.Text = String.Format(DO.M(307), d);

			double genBal = taxReturn.WA(DO.M(244439), DO.M(305601));
			txtBalance.Text = String.Format(DO.M(307), genBal);

			double amt = taxReturn.WA(DO.M(244439), DO.M(594885));
			txtAmountOwed.Text = String.Format(DO.M(307), amt);
			double valueAdjs = taxReturn.WA(DO.M(244439), DO.M(594894));

            txtOverpayment.Text = String.Format(DO.M(307), valueAdjs);

			// Emptied boxes fail TryParse, so UpdateTotals then adds no child credit and skips the
			// amount-owed step, and GE saves 0 for amount owed.
			if (!taxReturn.TY)
			{
			    txtAmountOwed.Text = "";
			    txtChildTaxCredit.Text = "";
				label2.Visible = false;
				txtAmountOwed.Visible = false;
				label4.Visible = false;
				txtChildTaxCredit.Visible = false;
			}

			UpdateTotals();

			double tbal = 0;
			if (Double.TryParse(txtTotalPayments.Text, out tbal))
			{
				// Example: payments of 500, with balance, owed and overpayment all 0, show 500 as
				// the balance instead of 0.
				if (tbal > 0 && genBal <= 0 && amt <= 0 && valueAdjs <= 0)
				{
					txtBalance.Text = String.Format(DO.M(307), tbal);
				}
			}
		}

		private void taxPayment1_EstimatedValues_Changed(object sender)
		{
			UpdateTotals();
		}

		/// <summary>
		/// Total payments is taxPayment1.SE, plus the child credit and total credits boxes when
		/// they parse, plus one WA lookup. Amount owed and then overpayment are taken out in turn,
		/// each capped at what remains. With payments 1000, owed 300 and overpayment 900, owed
		/// leaves 700, overpayment is cut to 700 and the balance is 0.
		/// </summary>
		private void UpdateTotals()
		{
			if (null == taxReturn)
				return;

			double tv = 0;

			double amt = taxPayment1.SE;

			if (double.TryParse(this.txtChildTaxCredit.Text, out tv))
			{
				amt += tv;
			}

			if (double.TryParse(this.txtTotalCredits.Text, out tv))
			{
				amt += tv;
			}

			amt += taxReturn.WA(DO.M(244439), DO.M(244466));

			//Plug result to txtTotalPayments
			txtTotalPayments.Text = String.Format(DO.M(307), amt);

			// Capping rewrites the box, which raises its TextChanged and re-enters UpdateTotals
			// when the formatted text differs from what was there.
			if (double.TryParse(this.txtAmountOwed.Text, out tv))
			{
				if (tv < amt)
				{
					amt = amt - tv;
				}
				else
				{
					tv = amt;
					amt = 0;
                    this.txtAmountOwed.Text = String.Format(DO.M(307), tv);
				}
			}

            if (double.TryParse(this.txtOverpayment.Text, out tv))
			{
				if (tv < amt)
				{
					amt = amt - tv;
				}
				else
				{
					tv = amt;
                    amt = 0;
					this.txtOverpayment.Text = String.Format(DO.M(307), tv);
				}
			}

			txtBalance.Text = String.Format(DO.M(307), amt);
            if (taxReturn.AM.Equals(DO.M(24891)))
            {
                double balance = amt;
                tv = taxReturn.WA(DO.M(244439), DO.M(296264));
                balance -= tv;
                if (balance < 0)
                    balance = 0;

                txtBalance.Text = String.Format(DO.M(307), balance);

                tv = taxReturn.WA(DO.M(17), DO.M(296453));
                // txtDue starts again from the amount left after owed and overpayment, not from
                // the balance just shown. For example, 800 less 200 gives a due of 600, and
                // anything past 800 gives 0.
                amt -= tv;
                if (amt < 0)
                    amt = 0;
                txtDue.Text = String.Format(DO.M(307), amt);
            }
		}

		/// <summary>
		/// Saves total credits, amount owed and overpayment. A box that does not parse saves 0. RP
		/// sits in the finally block, so it follows LP even when a write throws; the failure is
		/// passed on to the caller.
		/// </summary>
		public void GE()
		{
			// LP is inside the try, so RP in the finally runs even when LP itself throws.
			try
			{
                taxReturn.LP();
                taxPayment1.YE();
				//Save back to the form
				double tv = 0;
				if (double.TryParse(this.txtTotalCredits.Text, out tv))
				{
                    taxReturn.HP(DO.M(244439), DO.M(452396), tv);
				}
				else
				{
                    taxReturn.HP(DO.M(244439), DO.M(452396), 0d);
				}

                if ( double.TryParse(this.txtAmountOwed.Text, out tv) )
				{
				    if (taxReturn.TY)
				    {
                        // When TY holds, the owed value is also written through the overload that
                        // takes BY, under a second key; a box that does not parse writes 0 both
                        // ways.
                        taxReturn.HP(taxReturn.BY, DO.M(244439), DO.M(594872), tv);
				    }
                    taxReturn.HP(DO.M(244439), DO.M(594885), tv);
				}
				else
				{
				    if (taxReturn.TY)
				    {
                        taxReturn.HP(taxReturn.BY, DO.M(244439), DO.M(594872), 0d);
				    }
                    taxReturn.HP(DO.M(244439), DO.M(594885), 0d);
				}

                if (double.TryParse(this.txtOverpayment.Text, out tv))
                {
                    taxReturn.HP(DO.M(244439), DO.M(594894), tv);
                }
                else
                {
                    taxReturn.HP(DO.M(244439), DO.M(594894), 0d);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                taxReturn.RP();
            }
		}

		private void txtTotalCredits_TextChanged(object sender, System.EventArgs e)
		{
			UpdateTotals();
		}

		private void txtAmountOwed_TextChanged(object sender, System.EventArgs e)
		{
			UpdateTotals();
		}

		private void txtOverpayment_TextChanged(object sender, System.EventArgs e)
		{
			UpdateTotals();
		}

		private void btnTotalPayments_Click(object sender, System.EventArgs e)
		{
			// UpdateTotals runs after MK.OP returns, whatever it returns, so the boxes are
			// recomputed from current values.
			bool b = MK.OP(DO.M(237374));
			UpdateTotals();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.txtOtherPayments = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtChildTaxCredit = new System.Windows.Forms.TextBox();
            this.txtTotalCredits = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtOverpayment = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtAmountOwed = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBalance = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtTotalPayments = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDue = new System.Windows.Forms.TextBox();
            this.btnTotalPayments = new Crownwood.Magic.Controls.GlassButton();
            this.taxPayment1 = new A.FQ();
            this.gb3_141c = new A.AA();
            this.gb3_216c = new A.AA();
            this.gb3_043c = new A.AA();
            this.gb1_71c = new A.AA();
            this.gb1_60c = new A.AA();
            this.gb1_45c = new A.AA();
            this.gb1_14c = new A.AA();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtOtherPayments
            // 
            this.txtOtherPayments.BackColor = System.Drawing.SystemColors.Window;
            this.txtOtherPayments.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtOtherPayments.Location = new System.Drawing.Point(387, 16);
            this.txtOtherPayments.Name = DO.M(594909);
            this.txtOtherPayments.ReadOnly = true;
            this.txtOtherPayments.Size = new System.Drawing.Size(100, 20);
            this.txtOtherPayments.TabIndex = 2;
            this.txtOtherPayments.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(6, 17);
            this.label5.Name = DO.M(1419);
            this.label5.Size = new System.Drawing.Size(84, 16);
            this.label5.TabIndex = 3;
            this.label5.Text = DO.M(594930);
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gb3_043c);
            this.groupBox1.Controls.Add(this.gb3_216c);
            this.groupBox1.Controls.Add(this.gb3_141c);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtChildTaxCredit);
            this.groupBox1.Controls.Add(this.txtTotalCredits);
            this.groupBox1.Controls.Add(this.txtOtherPayments);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(3, 2);
            this.groupBox1.Name = DO.M(324);
            this.groupBox1.Size = new System.Drawing.Size(490, 113);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(6, 46);
            this.label4.Name = DO.M(594955);
            this.label4.Size = new System.Drawing.Size(226, 16);
            this.label4.TabIndex = 5;
            this.label4.Text = DO.M(594986);
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtChildTaxCredit
            // 
            this.txtChildTaxCredit.BackColor = System.Drawing.SystemColors.Window;
            this.txtChildTaxCredit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtChildTaxCredit.Location = new System.Drawing.Point(386, 45);
            this.txtChildTaxCredit.Name = DO.M(595059);
            this.txtChildTaxCredit.ReadOnly = true;
            this.txtChildTaxCredit.Size = new System.Drawing.Size(100, 20);
            this.txtChildTaxCredit.TabIndex = 4;
            this.txtChildTaxCredit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtTotalCredits
            // 
            this.txtTotalCredits.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.txtTotalCredits.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTotalCredits.Location = new System.Drawing.Point(386, 72);
            this.txtTotalCredits.Name = DO.M(595088);
            this.txtTotalCredits.Size = new System.Drawing.Size(100, 20);
            this.txtTotalCredits.TabIndex = 2;
            this.txtTotalCredits.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTotalCredits.TextChanged += new System.EventHandler(this.txtTotalCredits_TextChanged);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(6, 64);
            this.label7.Name = DO.M(1360);
            this.label7.Size = new System.Drawing.Size(374, 34);
            this.label7.TabIndex = 3;
            this.label7.Text = DO.M(595121);
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gb1_14c);
            this.groupBox2.Controls.Add(this.gb1_45c);
            this.groupBox2.Controls.Add(this.gb1_60c);
            this.groupBox2.Controls.Add(this.gb1_71c);
            this.groupBox2.Controls.Add(this.txtOverpayment);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.txtAmountOwed);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.txtBalance);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.txtTotalPayments);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.ForeColor = System.Drawing.Color.Black;
            this.groupBox2.Location = new System.Drawing.Point(3, 343);
            this.groupBox2.Name = DO.M(3077);
            this.groupBox2.Size = new System.Drawing.Size(490, 136);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            // 
            // txtOverpayment
            // 
            this.txtOverpayment.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.txtOverpayment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtOverpayment.Location = new System.Drawing.Point(383, 47);
            this.txtOverpayment.Name = DO.M(595246);
            this.txtOverpayment.Size = new System.Drawing.Size(100, 20);
            this.txtOverpayment.TabIndex = 9;
            this.txtOverpayment.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtOverpayment.TextChanged += new System.EventHandler(this.txtOverpayment_TextChanged);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(6, 39);
            this.label3.Name = DO.M(305219);
            this.label3.Size = new System.Drawing.Size(371, 35);
            this.label3.TabIndex = 8;
            this.label3.Text = DO.M(595283);
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtAmountOwed
            // 
            this.txtAmountOwed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.txtAmountOwed.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAmountOwed.Location = new System.Drawing.Point(383, 75);
            this.txtAmountOwed.Name = DO.M(595404);
            this.txtAmountOwed.Size = new System.Drawing.Size(100, 20);
            this.txtAmountOwed.TabIndex = 7;
            this.txtAmountOwed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAmountOwed.TextChanged += new System.EventHandler(this.txtAmountOwed_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 76);
            this.label2.Name = DO.M(433829);
            this.label2.Size = new System.Drawing.Size(297, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = DO.M(433852);
            // 
            // txtBalance
            // 
            this.txtBalance.BackColor = System.Drawing.SystemColors.Window;
            this.txtBalance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBalance.Location = new System.Drawing.Point(383, 104);
            this.txtBalance.Name = DO.M(595429);
            this.txtBalance.ReadOnly = true;
            this.txtBalance.Size = new System.Drawing.Size(100, 20);
            this.txtBalance.TabIndex = 5;
            this.txtBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(6, 106);
            this.label8.Name = DO.M(1334);
            this.label8.Size = new System.Drawing.Size(218, 16);
            this.label8.TabIndex = 4;
            this.label8.Text = DO.M(595452);
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTotalPayments
            // 
            this.txtTotalPayments.BackColor = System.Drawing.SystemColors.Window;
            this.txtTotalPayments.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTotalPayments.Location = new System.Drawing.Point(384, 15);
            this.txtTotalPayments.Name = DO.M(595523);
            this.txtTotalPayments.ReadOnly = true;
            this.txtTotalPayments.Size = new System.Drawing.Size(100, 20);
            this.txtTotalPayments.TabIndex = 2;
            this.txtTotalPayments.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(6, 16);
            this.label10.Name = DO.M(1347);
            this.label10.Size = new System.Drawing.Size(248, 16);
            this.label10.TabIndex = 3;
            this.label10.Text = DO.M(595560);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font(DO.M(2207), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(6, 132);
            this.label1.Name = DO.M(595643);
            this.label1.Size = new System.Drawing.Size(480, 21);
            this.label1.TabIndex = 7;
            this.label1.Text = DO.M(595664);
            // 
            // txtDue
            // 
            this.txtDue.BackColor = System.Drawing.SystemColors.Window;
            this.txtDue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDue.Location = new System.Drawing.Point(386, 485);
            this.txtDue.Name = DO.M(595820);
            this.txtDue.ReadOnly = true;
            this.txtDue.Size = new System.Drawing.Size(100, 20);
            this.txtDue.TabIndex = 26;
            this.txtDue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnTotalPayments
            // 
            this.btnTotalPayments.AlternativeFocusBorderColor = System.Drawing.Color.DodgerBlue;
            this.btnTotalPayments.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnTotalPayments.ForeColor = System.Drawing.Color.Black;
            this.btnTotalPayments.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnTotalPayments.InnerBorderColor = System.Drawing.Color.Khaki;
            this.btnTotalPayments.Location = new System.Drawing.Point(3, 485);
            this.btnTotalPayments.Name = DO.M(595849);
            this.btnTotalPayments.ShineColor = System.Drawing.Color.Snow;
            this.btnTotalPayments.Size = new System.Drawing.Size(377, 22);
            this.btnTotalPayments.TabIndex = 25;
            this.btnTotalPayments.Text = DO.M(595888);
            this.btnTotalPayments.Click += new System.EventHandler(this.btnTotalPayments_Click);
            // 
            // taxPayment1
            // 
            this.taxPayment1.BackColor = System.Drawing.SystemColors.Control;
            this.taxPayment1.ForeColor = System.Drawing.Color.Black;
            this.taxPayment1.Location = new System.Drawing.Point(0, 145);
            this.taxPayment1.Name = DO.M(595989);
            this.taxPayment1.Size = new System.Drawing.Size(501, 201);
            this.taxPayment1.TabIndex = 0;
            // 
            // gb3_141c
            // 
            this.gb3_141c.S = System.Drawing.Color.Black;
            this.gb3_141c.Location = new System.Drawing.Point(9, 35);
            this.gb3_141c.Name = DO.M(433612);
            this.gb3_141c.Size = new System.Drawing.Size(365, 1);
            this.gb3_141c.TabIndex = 6;
            this.gb3_141c.Text = DO.M(433612);
            // 
            // gb3_216c
            // 
            this.gb3_216c.S = System.Drawing.Color.Black;
            this.gb3_216c.Location = new System.Drawing.Point(9, 64);
            this.gb3_216c.Name = DO.M(433581);
            this.gb3_216c.Size = new System.Drawing.Size(365, 1);
            this.gb3_216c.TabIndex = 7;
            this.gb3_216c.Text = DO.M(433581);
            // 
            // gb3_043c
            // 
            this.gb3_043c.S = System.Drawing.Color.Black;
            this.gb3_043c.Location = new System.Drawing.Point(9, 91);
            this.gb3_043c.Name = DO.M(434344);
            this.gb3_043c.Size = new System.Drawing.Size(365, 1);
            this.gb3_043c.TabIndex = 8;
            this.gb3_043c.Text = DO.M(434344);
            // 
            // gb1_71c
            // 
            this.gb1_71c.S = System.Drawing.Color.Black;
            this.gb1_71c.Location = new System.Drawing.Point(9, 34);
            this.gb1_71c.Name = DO.M(433798);
            this.gb1_71c.Size = new System.Drawing.Size(365, 1);
            this.gb1_71c.TabIndex = 10;
            this.gb1_71c.Text = DO.M(433798);
            // 
            // gb1_60c
            // 
            this.gb1_60c.S = System.Drawing.Color.Black;
            this.gb1_60c.Location = new System.Drawing.Point(9, 66);
            this.gb1_60c.Name = DO.M(433767);
            this.gb1_60c.Size = new System.Drawing.Size(365, 1);
            this.gb1_60c.TabIndex = 11;
            this.gb1_60c.Text = DO.M(433767);
            // 
            // gb1_45c
            // 
            this.gb1_45c.S = System.Drawing.Color.Black;
            this.gb1_45c.Location = new System.Drawing.Point(9, 94);
            this.gb1_45c.Name = DO.M(433736);
            this.gb1_45c.Size = new System.Drawing.Size(365, 1);
            this.gb1_45c.TabIndex = 12;
            this.gb1_45c.Text = DO.M(433736);
            // 
            // gb1_14c
            // 
            this.gb1_14c.S = System.Drawing.Color.Black;
            this.gb1_14c.Location = new System.Drawing.Point(9, 123);
            this.gb1_14c.Name = DO.M(433550);
            this.gb1_14c.Size = new System.Drawing.Size(365, 1);
            this.gb1_14c.TabIndex = 13;
            this.gb1_14c.Text = DO.M(433550);
            // 
            // WQ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtDue);
            this.Controls.Add(this.btnTotalPayments);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.taxPayment1);
            this.Name = DO.M(596028);
            this.Size = new System.Drawing.Size(500, 515);
            this.Load += new System.EventHandler(this.WQ_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private FQ taxPayment1;
        private System.Windows.Forms.TextBox txtOtherPayments;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtTotalCredits;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtBalance;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtTotalPayments;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtOverpayment;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtAmountOwed;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtChildTaxCredit;
        private System.Windows.Forms.Label label1;
        private Crownwood.Magic.Controls.GlassButton btnTotalPayments;
        private System.Windows.Forms.TextBox txtDue;
        private A.AA gb3_043c;
        private A.AA gb3_216c;
        private A.AA gb3_141c;
        private A.AA gb1_14c;
        private A.AA gb1_45c;
        private A.AA gb1_60c;
        private A.AA gb1_71c;

    }
}
