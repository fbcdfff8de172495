using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static A.Tests.WindowDriver;

namespace A.Tests {
   /// <summary>
   /// Save, close, open, Save As, password and couple through the main window's handlers, on
   /// returns made through the wizard. A new return's first save is counted against the use limit
   /// (XK, which stays as written and throws), so a new return is saved from the first step behind
   /// that check: the steps Save As (GK) takes after it.
   /// </summary>
   public class ReturnStoreTests {
      private static string TempFile() {
         return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".luc");
      }

      /// <summary>Save As (GK) from the first step behind its use-count check.</summary>
      private static void SaveBehindTheCheck(a form, string path) {
         HRM taxReturn = JRM.IY;
         GLM storage = new GLM(path, taxReturn.VM);
         storage.HE();
         taxReturn.DM(storage);
         Set(form, "KE", path);
         taxReturn.UY(path);
      }

      [Fact]
      public void AReturnSavedClosedAndOpenedBackKeepsItsFields() {
         OnWindow((form, user) => {
            string path = TempFile();
            HRM saved = NewReturn(form, user, "Roy", "Anne", "123456782");
            SaveBehindTheCheck(form, path);
            saved.HP(DO.M(26), DO.M(43), "Roy-Martin");        // a change, then Save
            Click(form, "CK");
            Assert.True(saved.BE, "saved");

            Click(form, "FX");                                  // close: nothing asked, it was saved
            Assert.Equal(-1, saved.HE);
            Assert.Null(JRM.GY(123456782));

            user.Choose(path);
            Click(form, "BX");
            HRM opened = JRM.IY;
            Assert.NotSame(saved, opened);
            Assert.Equal(123456782, opened.GE);
            Assert.Equal("Roy-Martin", opened.HA(DO.M(26), DO.M(43)));
            Assert.Equal("Anne", opened.HA(DO.M(26), DO.M(65)));
            Assert.Equal(123456782, opened.OA(DO.M(26), DO.M(19147)));
            Assert.True(opened.BE, "an opened return has nothing to save");
            Assert.Equal("Roy-Martin" + DO.M(62) + "Anne" + DO.M(20287) + path, JRM.KY[0]);
         });
      }

      [Fact]
      public void SaveAsOntoAnExistingFileLeavesItReadableWithTheReturn() {
         OnWindow((form, user) => {
            string path = TempFile(), target = TempFile();
            HRM saved = NewReturn(form, user, "Roy", "Anne", "333333334");
            SaveBehindTheCheck(form, path);
            File.Copy(path, target);                            // an earlier copy is there
            saved.HP(DO.M(26), DO.M(65), "Anne-Marie");

            user.Choose(target);
            user.Message(DialogResult.OK); // replace it
            Click(form, "GK");
            user.Message(DialogResult.No); // close without saving again
            Click(form, "FX");

            user.Choose(target);
            Click(form, "BX");
            Assert.Equal(333333334, JRM.IY.GE);
            Assert.Equal("Anne-Marie", JRM.IY.HA(DO.M(26), DO.M(65)));
         });
      }

      [Fact]
      public void AWrongPasswordIsRefusedAndTheRightOneOpensTheReturn() {
         OnWindow((form, user) => {
            string path = TempFile();
            NewReturn(form, user, "Roy", "Anne", "444444442");
            SaveBehindTheCheck(form, path);
            user.Enter<IL>("secret", DialogResult.OK); // File > password: the file is written again, encrypted
            Click(form, "BV");
            Click(form, "FX");

            List<string> prompts = new List<string>();
            user.Choose(path);
            user.Enter<WL>("guess", DialogResult.OK, dialog => prompts.Add(dialog.W));
            user.Enter<WL>("", DialogResult.Cancel, dialog => prompts.Add(dialog.W));
            Click(form, "BX");
            Assert.Equal(new[] { "", DO.M(233912) }, prompts);   // asked, then told the password is wrong
            Assert.Null(JRM.GY(444444442));

            user.Choose(path);
            user.Enter<WL>("secret", DialogResult.OK);
            Click(form, "BX");
            Assert.Equal("Anne", JRM.GY(444444442).HA(DO.M(26), DO.M(65)));
         });
      }

      [Fact]
      public void TwoOpenReturnsAreCoupledAndUncoupled() {
         OnWindow((form, user) => {
            string secondPath = TempFile();
            NewReturn(form, user, "Roy", "Marc", "222222226").HP("NamesInformation", "PackageTaxReturn", 111111118);
            SaveBehindTheCheck(form, secondPath);
            user.Message(DialogResult.No);
            Click(form, "FX");
            NewReturn(form, user, "Roy", "Anne", "111111118").HP("NamesInformation", "PackageTaxReturn", 222222226);
            user.Choose(secondPath);                            // open the spouse's return beside the new one
            Click(form, "BX");
            HRM first = JRM.GY(111111118), second = JRM.GY(222222226);
            Assert.Same(second, JRM.IY);
            ZenleRex.NavigationPane pane = Get<ZenleRex.NavigationPane>(form, "NE");
            TreeNodeCollection list = pane.treeViewRootMenu.Nodes[0].Nodes;
            pane.treeViewRootMenu.SelectedNode = list[1];        // pick the opened return in the list: it keeps its file
            Assert.Same(second, JRM.IY);
            Assert.Equal(secondPath, Get(form, "KE"));
            second.HP(DO.M(26), DO.M(65), "Marc-Andre");
            Click(form, "CK");                                  // Save writes its file without asking
            Assert.True(second.BE, "saved");
            pane.treeViewRootMenu.SelectedNode = list[0];        // the new return has no file
            Assert.Same(first, JRM.IY);
            Assert.Equal("", Get(form, "KE"));

            Click(form, "QK");                                  // couple the active return with the one it names
            Assert.True(first.TY && second.TY, "coupled");
            Assert.Same(first, second.FY);
            Assert.Same(second, first.FY);
            Assert.Equal(secondPath, Assert.Single(list.Cast<TreeNode>()).Text);  // the pair's node is named by the file

            Click(form, "WK");                                  // uncouple
            Assert.False(first.TY || second.TY, "uncoupled");
            Assert.Null(first.FY);
            Assert.Null(second.FY);
            Assert.Equal(2, list.Count);

            user.In<EV>(notice => notice.DialogResult = DialogResult.OK);   // File > Exit: the licence notice,
            user.Message(DialogResult.No);                                  // the new return is not saved,
            user.In<EV>(notice => notice.DialogResult = DialogResult.OK);   // the notice again as the window closes
            form.BeginInvoke((Action)delegate { Click(form, "TK"); });
            Application.Run(form);
            Assert.True(form.IsDisposed, "the window is still open");
            GLM file = new GLM(secondPath);                     // the opened return's file holds what Save wrote
            file.YE();
            Assert.Equal("Marc-Andre", JRM.DY(JRM.ZY(file, file.SE(null)[0])).HA(DO.M(26), DO.M(65)));
         });
      }
   }
}
