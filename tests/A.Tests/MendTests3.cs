using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static A.Tests.WindowDriver;

namespace A.Tests {
   /// <summary>
   /// Save As, the dependant's expense lists, the print dialog's scale and a field dialog's
   /// save on the running main window, as a user meets them.
   /// </summary>
   public class MendTests3 {
      private static IEnumerable<Control> All(Control parent) {
         foreach (Control child in parent.Controls) {
            yield return child;
            foreach (Control inner in All(child)) yield return inner;
         }
      }

      [Fact]
      public void SaveAsOffersTheReturnsNameInTheSaveFolder() {
         OnWindow((form, user) => {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string saved = Path.Combine(folder, "first.luc"), target = Path.Combine(folder, "second.luc");
            HRM taxReturn = NewReturn(form, user, "Roy", "Anne", "046454286");
            taxReturn.HP("NamesInformation", "FirstName", "Anne");
            taxReturn.HP("NamesInformation", "LastName", "Roy");
            // saved once (the first save is counted against the use limit: its steps behind the check)
            GLM storage = new GLM(saved, taxReturn.VM);
            storage.HE();
            taxReturn.DM(storage);
            Set(form, "KE", saved);
            // the folder is remembered as a file dialog gives it: no trailing separator
            string remembered = ZenleRex.TaxEngine.ApplicationStorage.TaxFileSaveDir;
            ZenleRex.TaxEngine.ApplicationStorage.TaxFileSaveDir = folder;
            string offered = null;
            user.Answer(f => f.GetType().Name == "DialogForm" && Get(f, "owner") is FileDialog, f => {
               offered = Get<FileDialog>(f, "owner").FileName;
               Get<ComboBox>(Get(f, "owner"), "fileNameComboBox").Text = target;
               Get<Button>(Get(f, "owner"), "openSaveButton").PerformClick();
            });
            Click(form, "GK");
            ZenleRex.TaxEngine.ApplicationStorage.TaxFileSaveDir = remembered;
            Assert.Equal(folder + Path.DirectorySeparatorChar + "AnneRoy.luc", offered);
            Assert.True(File.Exists(target), "Save As wrote nothing");
         });
      }

      [Fact]
      public void TheDependantsExpenseListsAddWithTheButtonCaptionedAdd() {
         OnWindow((form, user) => {
            foreach (bool provincial in new[] { true, false }) {
               BP dependant = new BP("Marc", "Roy");
               bool adding = false;
               user.Answer(f => f is STUDIO32.HQ || f is STUDIO32.OQ, f => {
                  All(f).OfType<Button>().Single(b => b.Text == "Add").PerformClick();
                  f.DialogResult = DialogResult.Cancel;
               });
               user.Answer(f => f is JK || f is XK, entry => { adding = true; entry.DialogResult = DialogResult.Cancel; });
               // the expenses dialog as the dependants page opens it (PK, ExpensesButtonClick)
               Form dialog = provincial ? (Form)new STUDIO32.HQ(dependant) : new STUDIO32.OQ(dependant);
               dialog.ShowDialog(form);
               dialog.Dispose();
               Assert.True(adding, (provincial ? "HQ" : "OQ") + ": the button captioned Add opened no entry");
               Assert.Empty(Enumerable.Range(0, dependant.DE.Count));
            }
         });
      }

      [Fact]
      public void AScaleTypedAsTextLeavesThePrintUnscaled() {
         OnWindow((form, user) => {
            NewReturn(form, user, "Roy", "Anne", "046454286");
            string horizontal = ZenleRex.TaxEngine.ApplicationStorage.Z(DO.M(419711)), vertical = ZenleRex.TaxEngine.ApplicationStorage.Z(DO.M(419734));
            float[] scales = null;
            user.In<UV>(dialog => {
               Crownwood.Magic.Controls.WizardControl control = Get<Crownwood.Magic.Controls.WizardControl>(dialog, "wizard");
               TextBox box = Get<TextBox>(dialog, "txtHorizontalScale");  // it opens on the adjust page
               box.Focus();
               box.Text = "abc";
               Get<TextBox>(dialog, "txtVerticalScale").Text = "98";
               control.NextButton.Focus();                                 // leaving the page
               control.NextButton.PerformClick();
               scales = new[] { Get<float>(dialog, "horizontalScale"), Get<float>(dialog, "verticalScale") };
               control.CancelButton.PerformClick();
            });
            UV output = new UV(JRM.IY, Get<TO>(form, "L"), Get<Z>(form, "GE"), Get<B>(form, "DE"), false, false);
            output.ShowDialog(form);
            output.Dispose();
            ZenleRex.TaxEngine.ApplicationStorage.B(DO.M(419711), horizontal);
            ZenleRex.TaxEngine.ApplicationStorage.B(DO.M(419734), vertical);
            Assert.Equal(new[] { 1f, 0.98f }, scales);
         });
      }

      [Fact]
      public void ARateTypedInItsFieldDialogIsSaved() {
         OnWindow((form, user) => {
            NewReturn(form, user, "Roy", "Anne", "046454286");
            // a field dialog's table (MK's layout): title row, a TAX_PERCENT row of year 0, no total row
            string[,] rows = { { "Rates", "", "", "", "", "" }, { "Rate", "", "Rates", "Rate", "TAX_PERCENT", "0" }, { "", "", "", "", "", "0" } };
            user.In<global::BLM.TD>(dialog => {
               Get<TextBox[]>(dialog, "m_textBoxes")[1].Text = "5";
               Get<Button>(Get(dialog, "fr"), "bt_ok").PerformClick();
            });
            Call(form, "BA", new object[] { rows });
            Assert.Equal("5", JRM.IY.HA("Rates", "Rate", 0));
         });
      }

      [Fact]
      public void TheDividendDialogInTheAlternateLanguageKeepsTheEligibleCaption() {
         OnWindow((form, user) => {
            BLM language = JRM.C;
            JRM.C = BLM.M;
            string caption = null;
            user.In<MG>(dialog => { caption = Get<Label>(dialog, "eligibleAmountLabel").Text; dialog.Close(); });
            try { Call(form, "AA"); } finally { JRM.C = language; }
            Assert.Equal(DO.M(646171), caption);
         });
      }

      [Fact]
      public void AnOverlayCellOnAW2RowOpensItsWindow() {
         OnWindow((form, user) => {
            ZenleRex.TableViewer viewer = new ZenleRex.TableViewer();
            string[,] table = new string[2, 7];
            table[0, 3] = "F1040 W2 Entry";                 // a W2 entry table whose one column is an overlay
            table[1, 6] = "Overlay";
            Set(viewer, "table", table);
            Call(viewer, "grid_CellClick", null, new DataGridViewCellEventArgs(1, 0));
            RS window = Application.OpenForms.OfType<RS>().SingleOrDefault();
            if (window != null) window.Dispose();
            viewer.Dispose();
            Assert.True(window != null, "no window for the W2 row");
         });
      }
   }
}
