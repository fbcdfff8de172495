using System;
using System.Windows.Forms;
using STUDIO32;
using Xunit;
using static A.Tests.WindowDriver;

namespace A.Tests {
   /// <summary>
   /// The dependants screen of the estimator (QJ -> GQ -> PK), driven through its own buttons and
   /// dialogs on a new return; and File > Open of a return whose form the program does not know.
   /// </summary>
   public class MendTests2 {
      private static void Ok(object dialog, string bar) {
         Get<Button>(Get(dialog, bar), "bt_ok").PerformClick();
      }

      /// <summary>Adds a dependant through the name prompt.</summary>
      private static void AddDependant(User user, PK panel, string firstName, string lastName) {
         user.In<RQ>(prompt => {
            Get<TextBox>(prompt, "txt1").Text = firstName;
            Get<TextBox>(prompt, "txt2").Text = lastName;
            Ok(prompt, "_btnOkCancel");
         });
         Get<Button>(panel, "addButton").PerformClick();
      }

      [Fact]
      public void ADependantsExpenseRowKeepsTheDependantsLastName() {
         OnWindow((form, user) => {
            NewReturn(form, user, "Roy", "Anne", "046454286");
            user.In<GQ>(estimator => {
               PK panel = Get<PK>(estimator, "estimatorPanel");
               AddDependant(user, panel, "Marc", "Tremblay");
               user.In<OQ>(expenses => {
                  user.In<XK>(entry => {
                     Get<TextBox>(entry, "amountTextBox").Text = "500";
                     Get<TextBox>(entry, "descriptionTextBox").Text = "Daycare";
                     Ok(entry, "buttonBar");
                  });
                  Get<Button>(expenses, "addButton").PerformClick();
                  Get<Button>(Get(expenses, "header"), "bt_continue").PerformClick();
               });
               Get<Button>(panel, "expensesButton").PerformClick();
               Ok(estimator, "header");
            });
            Click(form, "QJ");
            HRM taxReturn = JRM.IY;
            Assert.Equal("Marc", taxReturn.HA(DO.M(306774), DO.M(231064), 0));
            Assert.Equal("Tremblay", taxReturn.HA(DO.M(306774), DO.M(231096), 0));
            Assert.Equal(500.0, taxReturn.WA(DO.M(306774), DO.M(306793), 0));
         });
      }

      [Fact]
      public void ARemovedDependantLeavesTheReturnAfterTheExpensesDialogIsLeftUnchanged() {
         OnWindow((form, user) => {
            NewReturn(form, user, "Roy", "Anne", "046454286");
            user.In<GQ>(estimator => {
               PK panel = Get<PK>(estimator, "estimatorPanel");
               AddDependant(user, panel, "Marc", "Tremblay");
               AddDependant(user, panel, "Julie", "Tremblay");
               Ok(estimator, "header");
            });
            Click(form, "QJ");
            Assert.Equal("Julie", JRM.IY.HA(DO.M(30514), DO.M(231064), 1));
            user.In<GQ>(estimator => {
               PK panel = Get<PK>(estimator, "estimatorPanel");
               Get<ListBox>(panel, "dependantsListBox").SelectedIndex = 0;
               Get<Button>(panel, "removeButton").PerformClick();
               // the expenses dialog left with no change
               user.In<OQ>(expenses => Get<Button>(Get(expenses, "header"), "bt_continue").PerformClick());
               Get<Button>(panel, "expensesButton").PerformClick();
               Ok(estimator, "header");
            });
            Click(form, "QJ");
            HRM taxReturn = JRM.IY;
            Assert.Equal("Julie", taxReturn.HA(DO.M(30514), DO.M(231064), 0));
            Assert.Equal("", taxReturn.HA(DO.M(30514), DO.M(231064), 1));
         });
      }

      [Fact]
      public void OpeningAReturnOfAnUnknownFormEndsWithTheMessageNamingTheForm() {
         OnWindow((form, user) => {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".luc");
            HRM taxReturn = NewReturn(form, user, "Roy", "Anne", "123456782");
            taxReturn.HP(DO.M(26), DO.M(25516), "9999");      // a form this program has no page for
            GLM storage = new GLM(path, taxReturn.VM);         // saved (the steps behind the use-count check)
            storage.HE();
            taxReturn.DM(storage);
            user.Message(DialogResult.No);
            Click(form, "FX");
            string text = null;
            user.Choose(path);
            for (int i = 0; i < 2; i++) {                     // the pages' notice, then the open's
               user.Answer(f => f is UL || f.GetType().Name == "MessageBoxForm", f => {
                  text = f is UL ? f.Controls[1].Text : (string)Get(f, "msgbox_text");
                  f.DialogResult = DialogResult.OK;
               });
            }
            Click(form, "BX");
            Assert.Equal(DO.M(26192) + "9999" + DO.M(26239), text);
         });
      }
   }
}
