using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace A.Tests {
   /// <summary>
   /// Save, close, open, Save As, password and couple through the main window's handlers. A new
   /// return's first save is counted against the use limit (XK, which stays as written and
   /// throws), so a new return is saved from the first step behind that check: the steps Save
   /// As (GK) takes after it.
   /// </summary>
   [Collection("main window")]
   public class ReturnStoreTests {
      private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

      private static void Click(a form, string handler) {
         typeof(a).GetMethod(handler, Any, null, new[] { typeof(object), typeof(EventArgs) }, null).Invoke(form, new object[] { null, EventArgs.Empty });
      }

      private static void Set(object owner, string name, object value) {
         owner.GetType().GetField(name, Any).SetValue(owner, value);
      }

      /// <summary>A private field of a file dialog, declared on it or a base class.</summary>
      private static T Inner<T>(FileDialog dialog, string name) {
         for (Type type = dialog.GetType(); type != null; type = type.BaseType) {
            FieldInfo field = type.GetField(name, Any | BindingFlags.DeclaredOnly);
            if (field != null) return (T)field.GetValue(dialog);
         }
         throw new MissingFieldException(name);
      }

      private static string TempFile() {
         return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".luc");
      }

      /// <summary>The user's next answers, each to the next modal window that shows; false while a step waits for its window.</summary>
      private static readonly Queue<Func<Form, bool>> user = new Queue<Func<Form, bool>>();
      /// <summary>The program's messages (UL) the user has read and closed with OK.</summary>
      private static readonly List<string> messages = new List<string>();
      private static Timer timer;

      private static void Then(Func<Form, bool> step) {
         user.Enqueue(step);
      }

      /// <summary>An error a window's handler lets escape is read and passed over, as the Windows Forms error dialog's Continue does.</summary>
      private static void Continue(object sender, System.Threading.ThreadExceptionEventArgs e) {
         messages.Add(e.Exception.Message);
      }

      /// <summary>
      /// Starts answering: the queued steps first; a message nobody waits for is read and closed.
      /// The answers run as posted calls, not inside the timer's tick (a tick does not come again
      /// while it runs, so a window a step opens would wait for ever).
      /// </summary>
      private static void Answering(a form) {
         user.Clear();
         messages.Clear();
         Application.ThreadException -= Continue;
         Application.ThreadException += Continue;
         timer = new Timer();
         timer.Interval = 50;
         timer.Tick += delegate { if (!form.IsDisposed) form.BeginInvoke((Action)Answer); };
         timer.Start();
      }

      private static void Answer() {
         foreach (Form shown in Application.OpenForms.Cast<Form>().ToList()) {
            if (!shown.Visible || !shown.Modal) continue;
            if (user.Count != 0 && user.Peek()(shown)) {
               user.Dequeue();
            } else if (shown is UL) {
               messages.Add(shown.Controls.OfType<TextBox>().Single().Text);
               shown.DialogResult = DialogResult.OK;
            } else if (shown.GetType().Name == "MessageBoxForm" && shown.Controls.Count == 1) {
               messages.Add((string)shown.GetType().GetField("msgbox_text", Any).GetValue(shown));
               ((Button)shown.Controls[0]).PerformClick();
            }
         }
      }

      /// <summary>Presses a button of a message box.</summary>
      private static Func<Form, bool> Press(string button) {
         return shown => {
            Button found = shown.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == button);
            if (found == null) return false;
            found.PerformClick();
            return true;
         };
      }

      /// <summary>Types a path into a file dialog of the window and presses Open/Save.</summary>
      private static Func<Form, bool> Choose(a form, string dialog, string path) {
         return shown => {
            FileDialog fileDialog = MainWindowTests.Field<FileDialog>(form, dialog);
            if (Inner<Form>(fileDialog, "form") != shown) return false;
            Inner<ComboBox>(fileDialog, "fileNameComboBox").Text = path;
            Inner<Button>(fileDialog, "openSaveButton").PerformClick();
            return true;
         };
      }

      /// <summary>A new return as the code behind the wizard makes it: registered and active, name and number written.</summary>
      private static HRM NewReturn(a form, string first, string last, int number) {
         HRM taxReturn = JRM.CY(true);
         Set(form, "YE", taxReturn.HE);
         taxReturn.GE = number;
         taxReturn.HP(DO.M(26), DO.M(19147), 0, number);
         taxReturn.HP(DO.M(26), DO.M(43), 0, first);
         taxReturn.HP(DO.M(26), DO.M(65), 0, last);
         taxReturn.HP(DO.M(26), DO.M(25516), 0, DO.M(25533));
         form.NM();                                       // SS, the window's first step after the wizard
         Set(form, "L", new AFY(taxReturn, taxReturn.HE)); // its page, as UK.W builds it for this form tag
         return taxReturn;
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

      /// <summary>Types into the first text box of a dialog of type T and presses OK or Cancel; what it showed goes to seen.</summary>
      private static Func<Form, bool> Type<T>(string text, DialogResult answer, Action<T> seen = null) where T : Form {
         return shown => {
            if (!(shown is T)) return false;
            if (seen != null) seen((T)shown);
            shown.Controls.OfType<TextBox>().First().Text = text;
            shown.Controls.OfType<Button>().Single(b => b.DialogResult == answer).PerformClick();
            return true;
         };
      }

      [Fact]
      public void AReturnSavedClosedAndOpenedBackKeepsItsFields() {
         MainWindowTests.OnUiThread(delegate {
            a form = MainWindowTests.Start();
            Answering(form);
            string path = TempFile();
            HRM saved = NewReturn(form, "Anne", "Roy", 123456782);
            SaveBehindTheCheck(form, path);
            saved.HP(DO.M(26), DO.M(65), "Roy-Martin");        // a change, then Save
            Click(form, "CK");
            Assert.True(saved.BE, "saved");

            Click(form, "FX");                                  // close: nothing asked, it was saved
            Assert.Equal(-1, saved.HE);
            Assert.Null(JRM.GY(123456782));

            Then(Choose(form, "WY", path));
            Click(form, "BX");
            HRM opened = JRM.IY;
            Assert.NotSame(saved, opened);
            Assert.Equal(123456782, opened.GE);
            Assert.Equal("Anne", opened.HA(DO.M(26), DO.M(43)));
            Assert.Equal("Roy-Martin", opened.HA(DO.M(26), DO.M(65)));
            Assert.Equal(123456782, opened.OA(DO.M(26), DO.M(19147)));
            Assert.True(opened.BE, "an opened return has nothing to save");
            Assert.Equal("Anne" + DO.M(62) + "Roy-Martin" + DO.M(20287) + path, JRM.KY[0]);
            form.Dispose();
         });
      }

      [Fact]
      public void SaveAsOntoAnExistingFileLeavesItReadableWithTheReturn() {
         MainWindowTests.OnUiThread(delegate {
            a form = MainWindowTests.Start();
            Answering(form);
            string path = TempFile(), target = TempFile();
            HRM saved = NewReturn(form, "Anne", "Roy", 333333334);
            SaveBehindTheCheck(form, path);
            File.Copy(path, target);                            // an earlier copy is there
            saved.HP(DO.M(26), DO.M(43), "Anne-Marie");

            Then(Choose(form, "NY", target));
            Then(Press("OK"));                                  // replace it
            Click(form, "GK");
            Then(Press("No"));                                  // close without saving again
            Click(form, "FX");

            Then(Choose(form, "WY", target));
            Click(form, "BX");
            Assert.Equal(333333334, JRM.IY.GE);
            Assert.Equal("Anne-Marie", JRM.IY.HA(DO.M(26), DO.M(43)));
            form.Dispose();
         });
      }

      [Fact]
      public void AWrongPasswordIsRefusedAndTheRightOneOpensTheReturn() {
         MainWindowTests.OnUiThread(delegate {
            a form = MainWindowTests.Start();
            Answering(form);
            string path = TempFile();
            NewReturn(form, "Anne", "Roy", 444444440);
            SaveBehindTheCheck(form, path);
            Then(Type<IL>("secret", DialogResult.OK));         // File > password: the file is written again, encrypted
            Click(form, "BV");
            Click(form, "FX");

            List<string> prompts = new List<string>();
            Then(Choose(form, "WY", path));
            Then(Type<WL>("guess", DialogResult.OK, dialog => prompts.Add(dialog.W)));
            Then(Type<WL>("", DialogResult.Cancel, dialog => prompts.Add(dialog.W)));
            Click(form, "BX");
            Assert.Equal(new[] { "", DO.M(233912) }, prompts);   // asked, then told the password is wrong
            Assert.Null(JRM.GY(444444440));

            Then(Choose(form, "WY", path));
            Then(Type<WL>("secret", DialogResult.OK));
            Click(form, "BX");
            Assert.Equal("Roy", JRM.GY(444444440).HA(DO.M(26), DO.M(65)));
            form.Dispose();
         });
      }

      [Fact]
      public void TwoOpenReturnsAreCoupledAndUncoupled() {
         MainWindowTests.OnUiThread(delegate {
            a form = MainWindowTests.Start();
            Answering(form);
            string secondPath = TempFile();
            NewReturn(form, "Marc", "Roy", 222222226).HP("NamesInformation", "PackageTaxReturn", 111111118);
            SaveBehindTheCheck(form, secondPath);
            Then(Press("No"));
            Click(form, "FX");
            NewReturn(form, "Anne", "Roy", 111111118).HP("NamesInformation", "PackageTaxReturn", 222222226);
            Then(Choose(form, "WY", secondPath));              // open the spouse's return beside the new one
            Click(form, "BX");
            HRM first = JRM.GY(111111118), second = JRM.GY(222222226);
            Assert.Same(second, JRM.IY);

            Click(form, "QK");                                  // couple the active return with the one it names
            Assert.True(first.TY && second.TY, "coupled");
            Assert.Same(first, second.FY);
            Assert.Same(second, first.FY);

            Click(form, "WK");                                  // uncouple
            Assert.False(first.TY || second.TY, "uncoupled");
            Assert.Null(first.FY);
            Assert.Null(second.FY);
            form.Dispose();
         });
      }
   }
}
