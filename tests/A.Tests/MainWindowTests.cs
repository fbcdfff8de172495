using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static A.Tests.WindowDriver;

namespace A.Tests {
   /// <summary>The main window as A.a.Main builds it: visual styles, OBY.S, new a(args), its own message loop.</summary>
   public class MainWindowTests {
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
         ToolStripItemCollection items = Get<MenuStrip>(form, "HE").Items;
         return Find(items, DO.M(20247)) ?? Find(items, DO.M(20264)) ?? Find(items, DO.M(19925));
      }

      [Fact]
      public void MainWindowBuildsMenusToolbarAndStartPage() {
         OnWindow((form, user) => {
            MenuStrip menu = Get<MenuStrip>(form, "HE");
            Assert.Same(menu, form.MainMenuStrip ?? menu);
            Assert.True(menu.Items.Count >= 4, "menus: " + menu.Items.Count);
            ToolStripMenuItem file = (ToolStripMenuItem)menu.Items[0];
            Assert.NotEmpty(file.DropDownItems);
            Assert.NotNull(Exit(form));
            Control toolbar = Get<Control>(form, "LY");
            Assert.True(toolbar.Controls.OfType<GL>().Count() >= 2, "toolbar buttons");
            Assert.True(toolbar.Controls.OfType<GL>().All(b => b.Image != null));
            Control startTab = Get<Control>(form, "DY");
            Assert.Single(startTab.Controls.OfType<SO>());
         });
      }

      [Fact]
      public void FileExitClosesTheWindowOnceTheLicenceNoticeIsAccepted() {
         OnWindow((form, user) => {
            Assert.True(ZenleRex.TaxEngine.ApplicationStorage.UE(), "the licence must be refused");
            user.In<EV>(question => question.DialogResult = DialogResult.OK);  // asked by Exit, then
            user.In<EV>(question => question.DialogResult = DialogResult.OK);  // again as the window closes
            ToolStripMenuItem exit = Exit(form);
            Assert.NotNull(exit);
            form.BeginInvoke((Action)delegate { exit.PerformClick(); });
            Application.Run(form);
            Assert.True(form.IsDisposed, "the window is still open");
         });
      }

      [Fact]
      public void CancellingTheLicenceNoticeKeepsTheWindowOpen() {
         OnWindow((form, user) => {
            user.In<EV>(question => question.DialogResult = DialogResult.Cancel);
            form.Close();
            Application.DoEvents();
            Assert.True(form.Visible);
            Assert.False(form.IsDisposed);
         });
      }
   }
}
