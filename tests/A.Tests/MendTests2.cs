using System;
using System.Windows.Forms;
using STUDIO32;
using Xunit;
using static A.Tests.WindowDriver;

namespace A.Tests {
   /// <summary>
   /// The dependants screen of the estimator (QJ -> GQ -> PK), driven through its own buttons and
   /// dialogs on a new return.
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
   }
}
