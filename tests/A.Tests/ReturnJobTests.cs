using System;
using System.Linq;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using Xunit;
using static A.Tests.WindowDriver;

namespace A.Tests {
   /// <summary>
   /// A return's jobs driven on the running main window through its own handlers. Where a
   /// licence or use-count check stands first (XK, UE), the job starts at the first step behind it.
   /// The user's answers to the modal windows are played as each window opens.
   /// </summary>
   public class ReturnJobTests {
      [Fact]
      public void NewReturnThroughTheWizardKeepsItsNameNumberAndForm() {
         OnWindow((form, user) => {
            HRM taxReturn = NewReturn(form, user, "Roy", "Anne", "046454286");
            Assert.Equal("Roy", taxReturn.HA(DO.M(26), DO.M(43)));
            Assert.Equal("Anne", taxReturn.HA(DO.M(26), DO.M(65)));
            Assert.Equal("46454286", taxReturn.HA(DO.M(26), DO.M(19147)));
            Assert.Equal(46454286, taxReturn.GE);
            // birth date: year, month, day; one-digit parts get the program's prefix DO.M(2461)
            Assert.Equal("1970" + DO.M(2461) + "5" + "10", taxReturn.HA(DO.M(26), DO.M(368933)));
            Assert.Equal(DO.M(25533), taxReturn.HA(DO.M(26), DO.M(25516)));
            Assert.IsType<AFY>(Get(form, "L"));
            Assert.IsType<CE>(Get(form, "DE"));
            Assert.Equal(1, taxReturn.BM());
         });
      }

      [Fact]
      public void ReturnSettingsReopenTheWizardOnTheReturn() {
         OnWindow((form, user) => {
            NewReturn(form, user, "Roy", "Anne", "046454286");
            string shownName = null;
            user.In<WK>(wizard => {
               WizardControl control = Get<WizardControl>(wizard, "R");
               control.NextButton.PerformClick();
               shownName = Get<TextBox>(wizard, "XE").Text;
               TextBox firstName = Get<TextBox>(wizard, "KE");
               firstName.Focus();
               firstName.Text = "Marie";
               control.FinishButton.Focus();
               control.FinishButton.PerformClick();
            });
            Click(form, "GV");
            // after the new return's wizard and this one the window's menus and toolbar answer again
            Assert.True(Get<MenuStrip>(form, "HE").Enabled && Get<Control>(form, "LY").Enabled, "the main window stays disabled");
            Assert.Equal("Roy", shownName);
            Assert.Equal("Marie", JRM.IY.HA(DO.M(26), DO.M(65)));
            Assert.Equal("Roy", JRM.IY.HA(DO.M(26), DO.M(43)));
         });
      }

      [Fact]
      public void FormsTreeListsTheReturnsPagesAndSelectsOne() {
         OnWindow((form, user) => {
            NewReturn(form, user, "Roy", "Anne", "046454286");
            ZenleRex.NavigationPane pane = Get<ZenleRex.NavigationPane>(form, "NE");
            Assert.Equal("Roy-Anne", pane.treeViewRootMenu.Nodes[0].Nodes[0].Text);
            TreeNode pages = pane.m_FormsTree.Nodes[0].Nodes[0];
            Assert.Equal(4, pages.Nodes.Count);
            // the forms tree keeps its states node last, after the state entries
            TreeNode states = pane.m_FormsTree.Nodes[0].Nodes[2];
            Assert.Equal(18, states.Nodes.Count);
            Assert.Equal(1, states.Nodes[17].Nodes.Count);
            var main = Get<Crownwood.Magic.Controls.TabControl>(form, "MY");
            var formsView = Get<Crownwood.Magic.Controls.TabPage>(form, "AY");
            main.SelectedTab = Get<Crownwood.Magic.Controls.TabPage>(form, "SY");
            pane.m_FormsTree.SelectedNode = pages.Nodes[1];
            Assert.Same(formsView, main.SelectedTab);
            Assert.Equal(DO.M(25533) + ".2", pages.Nodes[1].Tag);
         });
      }

      [Fact]
      public void AddAndRemoveFormsChangesTheReturnsForms() {
         OnWindow((form, user) => {
            NewReturn(form, user, "Roy", "Anne", "046454286");
            ListView available = null;
            user.In<FD>(dialog => {
               available = Get<ListView>(dialog, "listRightAvailable");
               Assert.Equal(2, available.Items.Count);
               available.Items[0].Selected = true;
               Get<Button>(dialog, "buttonAddRight").PerformClick();
               Get<Button>(Get(dialog, "enterExitPanel"), "bt_ok").PerformClick();
            });
            Click(form, "VK");
            ZenleRex.NavigationPane pane = Get<ZenleRex.NavigationPane>(form, "NE");
            B forms = Get<B>(form, "DE");
            Assert.Equal(new[] { true, false }, forms.VP.Select(p => p.NE));
            Assert.Equal(1, pane.m_FormsTree.Nodes[0].Nodes[1].Nodes.Count);
            Assert.Equal(forms.OP, pane.m_FormsTree.Nodes[0].Nodes[1].Nodes[0].Tag);
            user.In<FD>(dialog => {
               ListView selected = Get<ListView>(dialog, "listRightSelected");
               Assert.Single(selected.Items.Cast<ListViewItem>());
               selected.Items[0].Selected = true;
               Get<Button>(dialog, "buttonRemoveRight").PerformClick();
               Get<Button>(Get(dialog, "enterExitPanel"), "bt_ok").PerformClick();
            });
            Click(form, "VK");
            Assert.Equal(new[] { false, false }, forms.VP.Select(p => p.NE));
            Assert.Empty(pane.m_FormsTree.Nodes[0].Nodes[1].Nodes.Cast<TreeNode>());
         });
      }

      [Fact]
      public void LicenceDialogRefusesASerialWithTheProgramsNotice() {
         OnWindow((form, user) => {
            user.In<LW>(dialog => {
               dialog.Controls.OfType<TextBox>().Single().Text = "1234-5678-9012";
               dialog.AcceptButton.PerformClick();
            });
            user.Message(DialogResult.OK);
            user.In<LW>(dialog => dialog.CancelButton.PerformClick());
            Click(form, "FK");
            Assert.Contains(DO.M(33388), user.Messages.Single());
            Assert.True(ZenleRex.TaxEngine.ApplicationStorage.UE(), "the licence must stay refused");
         });
      }

      [Fact]
      public void SaveAsPdfWritesTheReturnsPages() {
         OnWindow((form, user) => {
            NewReturn(form, user, "Roy", "Anne", "046454286");
            // the return was saved (saving is a job of its own)
            JRM.IY.BE = true;
            string pdf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "return-" + Guid.NewGuid().ToString("N") + ".pdf");
            user.In<UV>(dialog => {
               WizardControl control = Get<WizardControl>(dialog, "wizard");
               for (int i = 0; i < 30 && control.NextButton.Enabled && control.NextButton.Visible; i++) control.NextButton.PerformClick();
               Assert.True(control.FinishButton.Enabled, "the output did not end");
               control.FinishButton.PerformClick();
            });
            user.Choose(pdf);                                 // the save dialog
            // ShowReturnSelectionDialog (save only) behind the licence check UE(): its next steps
            Assert.Equal(DialogResult.Yes, Call(form, "HX"));
            Assert.False((bool)Get(form, "S"));
            UV output = new UV(JRM.IY, Get<TO>(form, "L"), Get<Z>(form, "GE"), Get<B>(form, "DE"), false, true);
            output.ShowDialog(form);
            output.Dispose();
            Assert.True(Get<MenuStrip>(form, "HE").Enabled && Get<Control>(form, "LY").Enabled, "the main window stays disabled");
            Assert.True(System.IO.File.Exists(pdf), "no PDF written");
            byte[] bytes = System.IO.File.ReadAllBytes(pdf);
            Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(bytes, 0, 4));
            int pages = PdfSharp.Pdf.IO.PdfReader.Open(pdf, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount;
            // the form's pages it prints (LP, OP, GP; no generated pages) and the four statement pages
            Assert.Equal(3 + 4, pages);
            System.IO.File.Delete(pdf);
         });
      }
   }
}
