using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace A {
   /// <summary>
   /// The start page: links to start a new return, open a return file and reopen a recent file
   /// (JRM.KY), plus the update link. Each link raises the event the main form listens to.
   /// The static part describes the edition: HE (Studio, the office network edition) and ZE (its
   /// shared store) are off in this build, so the network members below are never reached and
   /// do nothing.
   /// </summary>
   public class SO : UserControl {
      public delegate void FG(bool useFirstItems);
      public delegate void UO(object sender, string value);
      public delegate void EO(object sender, bool value);
      public delegate void YO(object sender);
      public delegate void MO(object sender);
      public delegate void PO(object sender);
      public delegate void AO(object sender);

      /// <summary>Studio (office network) edition.</summary>
      public static bool HE { get; set; }
      /// <summary>Returns live in the shared store of the office network.</summary>
      public static bool ZE { get; set; }
      /// <summary>The shared store; null outside the network edition.</summary>
      public static DLM TE { get; set; }
      /// <summary>An extra page the edition adds beside the start page; none here.</summary>
      public static Control BE { get; set; }
      /// <summary>The network edition's dialog; none here.</summary>
      public static object FE { get; set; }
      /// <summary>Asks the main form for the first (true) or second menu set.</summary>
      public static event FG XE;

      /// <summary>A recent file was chosen.</summary>
      public event UO VE;
      /// <summary>New return.</summary>
      public event EO JE;
      /// <summary>Open a return file.</summary>
      public event YO CE;
      /// <summary>Show the forms of the return again.</summary>
      public event MO IE;
      /// <summary>Check for updates.</summary>
      public event PO NE;
      /// <summary>Show the second page of the main form.</summary>
      public event AO WE;

      private readonly HRM taxReturn;
      private readonly FlowLayoutPanel links = new FlowLayoutPanel();

      public SO(HRM taxReturn) {
         this.taxReturn = taxReturn;
         Dock = DockStyle.Fill;
         BackColor = Color.White;
         links.Dock = DockStyle.Fill;
         links.FlowDirection = FlowDirection.TopDown;
         links.WrapContents = false;
         links.Padding = new Padding(24);
         links.AutoScroll = true;
         Controls.Add(links);
         IY();
      }

      /// <summary>Builds the links again, in the current language and with the current recent files.</summary>
      public void IY() {
         links.SuspendLayout();
         links.Controls.Clear();
         AddLink(DO.M(19731), delegate { if (JE != null) JE(this, false); });
         AddLink(DO.M(19792), delegate { if (CE != null) CE(this); });
         foreach (string entry in JRM.KY) {
            // An entry is the return's title, DO.M(20287) and the file's path.
            int separator = entry.IndexOf(DO.M(20287));
            string path = entry.Substring(separator + DO.M(20287).Length);
            AddLink(entry.Substring(0, separator), delegate { if (VE != null) VE(this, path); });
         }
         links.ResumeLayout();
      }

      private void AddLink(string text, EventHandler click) {
         LinkLabel link = new LinkLabel();
         link.Text = text;
         link.AutoSize = true;
         link.Margin = new Padding(0, 0, 0, 12);
         link.Font = new Font(Font.FontFamily, 12f);
         link.Click += click;
         links.Controls.Add(link);
      }

      // The network edition's commands (HE/ZE only).
      public static void EY() {
      }

      public static void YY() {
      }

      public static void KY() {
      }

      public static void XY() {
      }

      public static void QM() {
      }

      public static void UY() {
      }
   }
}
