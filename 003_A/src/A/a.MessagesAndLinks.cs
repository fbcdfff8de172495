/*
 * Implements the form's members for user interaction: the cursor, message and yes/no dialogs, a
 * text-input dialog, the title, and control labels. It also starts external processes with
 * arguments taken from DO.M. RM relabels AE and D from two conditions and stores a b pair in
 * D.Tag. ZC makes an HTTP GET in the background and writes an ApplicationStorage entry when the
 * reply is long enough. Exceptions from the process launches and from the HTTP call are caught and
 * discarded, so callers never see these failures.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Net.Http;
using ZenleRex.TaxEngine;

namespace A
{
    public partial class a : Form, CA, IA
    {
        public void VM(bool busy)
        {
            this.Cursor = (busy ? Cursors.WaitCursor : Cursors.Default);
        }

        private void YC(object sender, EventArgs e)
        {
            // Close releases the returned Process object without waiting for the started program.
            // If Process.Start returns null, the Close call throws, and that exception is
            // swallowed like any other.
            try
            {
                Process.Start(V, DO.M(40390)).Close();
            }
            catch (Exception)
            {
                //do nothing
            }
        }

        private void MC(object sender, EventArgs e)
        {
            try
            {
                Process.Start(V, DO.M(40411)).Close();
            }
            catch (Exception)
            {
                //do nothing
            }
        }

        /// <summary>
        /// Sleeps for ten seconds before launching, so calling this on the UI thread would freeze
        /// the form for that long. Because the method is static, V must be static or constant.
        /// </summary>
        private static void SC()
        {
            try
            {
                Thread.Sleep(10000);
                Process.Start(V, DO.M(40430)).Close();
            }
            catch (Exception)
            {
                //do nothing
            }
        }

        public FX SM
        {
            get
            { 
                return NE;
            }
        }

        /// <summary>
        /// Delegates to a JM overload that takes this form as the owner argument.
        /// </summary>
        public void JM(string text, string caption, RBY kind)
        {
            JM(this, text, caption, kind);
        }

        public bool XM
        {
            get
            {
                return SO.HE;
            }
        }

        /// <summary>
        /// Returns true only for Yes; No gives false.
        /// </summary>
        public bool CM(string text, string caption)
        {
            return DialogResult.Yes == MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public bool KM
        {
            get
            {
                return SO.ZE;
            }
        }

        /// <summary>
        /// Reports the outcome through result: Cancel gives 0 and an empty string, Retry gives 2
        /// and an empty string, and any other result gives 1 with the text from wL.L.
        /// </summary>
        public string IM(string title, string prompt, out int result)
        {
            WL wL = new WL();
            result = 0; wL.W = title; wL.Q = prompt;
            DialogResult dialogResult = wL.ShowDialog(this);
            if (dialogResult == DialogResult.Cancel)
            {
                wL.Dispose();
                return "";
            }
            if (dialogResult == DialogResult.Retry)
            {
                result = 2;
                return "";
            }
            result = 1; return wL.L;
        }

        public void NM()
        {
            this.SS();
        }

        public void WM(string title)
        {
            this.Text = title;
        }

        public void QM(bool clear)
        {
            LY.Enabled = true;
            this.VS(true);
            if (clear)
            {
                this.KE = null;
            }
        }

        public void LM(int index, TO target)
        {
            MJ(this, index, target);
        }

        /// <summary>
        /// Does nothing unless SO.HE is true. SO.QM runs before the labels change. In the first
        /// branch AE gets the same text in both languages and only D's text varies.
        /// </summary>
        public void RM()
        {
            if (SO.HE)
            {
                SO.QM();
                if (GA.AM.Equals(DO.M(24891)))
                {
                    if (JRM.C == BLM.French)
                    {
                        this.AE.Text = DO.M(40445);
                        D.Text = DO.M(40476);
                    }
                    else
                    {
                        this.AE.Text = DO.M(40445);
                        D.Text = DO.M(40533);
                    }
                    D.Tag = new b(DO.M(40584), DO.M(40476));
                }
                else
                {
                    if (JRM.C == BLM.French)
                    {
                        this.AE.Text = DO.M(38293);
                        this.D.Text = DO.M(22327);
                    }
                    else
                    {
                        this.AE.Text = DO.M(24404);
                        this.D.Text = DO.M(22298);
                    }
                    this.D.Tag = new b(DO.M(22298), DO.M(22327));
                }
            }
        }

        /// <summary>
        /// Holds the string pair that RM stores in D.Tag. In both branches, M is the same string as
        /// D's French text.
        /// </summary>
        private struct b
        {
            public string U;
            public string M;

            public b(string U, string M)
            {
                this.U = U;
                this.M = M;
            }
        }

        #region UPDATES

        /// <summary>
        /// async void, so no caller can observe a failure; the catch silences network and read
        /// errors. The using blocks dispose the content, then the response, then the client.
        /// </summary>
        private async void ZC()
        {
            try
            {
                using (HttpClient SAT_WebService = new HttpClient())
                using (HttpResponseMessage SAT_WebService_response =  await SAT_WebService.GetAsync(DO.M(668462)))
                using (HttpContent SAT_WebService_content = SAT_WebService_response.Content)
                {
                    string SAT_Text = await SAT_WebService_content.ReadAsStringAsync();
                    if (SAT_Text != null)
                    {
                        // Only a body of 30 or more characters triggers the storage write; a
                        // 29-character reply changes nothing.
                        if (SAT_Text.Length >= 30)
                        {
                            ApplicationStorage.B(DO.M(44390), DO.M(6381));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
		
        #endregion
    }
}
