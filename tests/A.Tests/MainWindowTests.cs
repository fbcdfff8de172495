using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace A.Tests {
   /// <summary>
   /// The main window as A.a.Main builds it: the invariant number format aside, the same steps
   /// (visual styles, OBY.S, new a(args)), run on an STA thread with its own message loop.
   /// </summary>
   public class MainWindowTests {
      private static T Field<T>(object owner, string name) {
         return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
      }

      internal static void OnUiThread(Action action) {
         Exception failure = null;
         Thread thread = new Thread(delegate () {
            try { action(); } catch (Exception ex) { failure = ex; }
         });
         thread.SetApartmentState(ApartmentState.STA);
         thread.Start();
         Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "the window did not finish");
         if (failure != null) throw new Exception("on the UI thread", failure);
      }

      internal static a Start() {
         Application.EnableVisualStyles();
         OBY.S();
         a form = new a(new string[0]);
         form.Show();
         Application.DoEvents();
         return form;
      }

      private static ToolStripMenuItem Find(ToolStripItemCollection items, string text) {
         foreach (ToolStripItem item in items) {
            ToolStripMenuItem menuItem = item as ToolStripMenuItem;
            if (menuItem == null) continue;
            if (menuItem.Text == text) return menuItem;
            ToolStripMenuItem inner = Find(menuItem.DropDownItems, text);
            if (inner != null) return inner;
         }
         return null;
      }

      /// <summary>File > Exit: its text is one of its two language labels once the menus are relabelled.</summary>
      private static ToolStripMenuItem Exit(a form) {
         ToolStripItemCollection items = Field<MenuStrip>(form, "HE").Items;
         return Find(items, DO.M(20247)) ?? Find(items, DO.M(20264)) ?? Find(items, DO.M(19925));
      }

      /// <summary>Answers the not-licensed question asked on closing, once it shows.</summary>
      private static void Answer(DialogResult answer) {
         System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
         timer.Interval = 100;
         timer.Tick += delegate {
            Form question = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is EV);
            if (question != null) question.DialogResult = answer;
         };
         timer.Start();
      }

      [Fact]
      public void MainWindowBuildsMenusToolbarAndStartPage() {
         OnUiThread(delegate {
            a form = Start();
            MenuStrip menu = Field<MenuStrip>(form, "HE");
            Assert.Same(menu, form.MainMenuStrip ?? menu);
            Assert.True(menu.Items.Count >= 4, "menus: " + menu.Items.Count);
            ToolStripMenuItem file = (ToolStripMenuItem)menu.Items[0];
            Assert.NotEmpty(file.DropDownItems);
            Assert.NotNull(Exit(form));
            Control toolbar = Field<Control>(form, "LY");
            Assert.True(toolbar.Controls.OfType<GL>().Count() >= 2, "toolbar buttons");
            Assert.True(toolbar.Controls.OfType<GL>().All(b => b.Image != null));
            Control startTab = Field<Control>(form, "DY");
            Assert.Single(startTab.Controls.OfType<SO>());
            form.Dispose();
         });
      }

      [Fact]
      public void FileExitClosesTheWindowOnceTheLicenceNoticeIsAccepted() {
         OnUiThread(delegate {
            a form = Start();
            Assert.True(ZenleRex.TaxEngine.ApplicationStorage.UE(), "the licence must be refused");
            Answer(DialogResult.OK);
            ToolStripMenuItem exit = Exit(form);
            Assert.NotNull(exit);
            form.BeginInvoke((Action)delegate { exit.PerformClick(); });
            Application.Run(form);
            Assert.True(form.IsDisposed, "the window is still open");
         });
      }

      [Fact]
      public void CancellingTheLicenceNoticeKeepsTheWindowOpen() {
         OnUiThread(delegate {
            a form = Start();
            Answer(DialogResult.Cancel);
            form.Close();
            Application.DoEvents();
            Assert.True(form.Visible);
            Assert.False(form.IsDisposed);
            form.Dispose();
         });
      }
   }
}
