using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using Xunit;

// The jobs share the program's statics (the open returns, the active one), so they run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace A.Tests {
   /// <summary>
   /// A return's jobs driven on the running main window through its own handlers. Where a
   /// licence or use-count check stands first (XK, UE), the job starts at the first step behind it.
   /// The user's answers to the modal windows are played as each window opens.
   /// </summary>
   public class ReturnJobTests {
      private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

      private static object Get(object owner, string name) {
         Type type = owner.GetType();
         for (; type != null; type = type.BaseType) {
            FieldInfo field = type.GetField(name, Any);
            if (field != null) return field.GetValue(owner);
            PropertyInfo property = type.GetProperty(name, Any);
            if (property != null) return property.GetValue(owner, null);
         }
         throw new MissingMemberException(owner.GetType().Name, name);
      }

      private static T Get<T>(object owner, string name) {
         return (T)Get(owner, name);
      }

      private static object Call(object owner, string name, params object[] args) {
         MethodInfo method = owner.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length
            && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(args.Select(a => a == null ? typeof(object) : a.GetType()), new Assignable()));
         try {
            return method.Invoke(owner, args);
         } catch (TargetInvocationException ex) {
            throw new Exception(name + " failed", ex.InnerException);
         }
      }

      private class Assignable : IEqualityComparer<Type> {
         public bool Equals(Type parameter, Type argument) { return parameter.IsAssignableFrom(argument) || argument == typeof(object); }
         public int GetHashCode(Type type) { return 0; }
      }

      /// <summary>The user: each answer waits for the modal window it is meant for.</summary>
      private class User {
         private readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> answers = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
         private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
         public readonly List<string> Messages = new List<string>();
         public Exception Failure;

         public User() {
            timer.Interval = 50;
            timer.Tick += delegate {
               if (answers.Count == 0) return;
               var next = answers.Peek();
               Form window = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && next.Key(f));
               if (window == null) return;
               answers.Dequeue();
               // Played after this tick returns, so a window the answer opens is answered too.
               window.BeginInvoke((MethodInvoker)delegate {
                  try { next.Value(window); } catch (Exception ex) { Failure = Failure ?? ex; window.Dispose(); }
               });
            };
            timer.Start();
         }

         public void Answer(Func<Form, bool> window, Action<Form> answer) {
            answers.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(window, answer));
         }

         public void In<T>(Action<T> answer) where T : Form {
            answers.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T, f => answer((T)f)));
         }

         /// <summary>Answers the next message box, noting its text.</summary>
         public void Message(DialogResult answer) {
            answers.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f.GetType().Name == "MessageBoxForm", f => {
               Messages.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)) + " " + Get(f, "msgbox_text"));
               f.DialogResult = answer;
            }));
         }

         public void Done() {
            timer.Dispose();
            if (Failure != null) throw new Exception("while answering", Failure);
            Assert.Empty(answers);
         }
      }

      /// <summary>The program as it starts in a new process: no open return, no window listening.</summary>
      private static a Start() {
         foreach (FieldInfo field in typeof(JRM).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) {
            if (typeof(Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(null, null);
         }
         ((System.Collections.IList)typeof(JRM).GetField("returns", Any).GetValue(null)).Clear();
         JRM.IY = new HRM();
         // Main also sets the fonts of the PDF output
         if (PdfSharp.Fonts.GlobalFontSettings.FontResolver == null) PdfSharp.Fonts.GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
         return MainWindowTests.Start();
      }

      private static void Type(object owner, string name, string text) {
         Get<TextBox>(owner, name).Text = text;
      }

      /// <summary>The wizard's first pages as a user fills them: names, number, birth date, payer, form.</summary>
      private static void FillNewReturn(WK wizard, string lastName, string firstName, string number, string formTag) {
         WizardControl control = Get<WizardControl>(wizard, "R");
         control.NextButton.PerformClick();
         Type(wizard, "XE", lastName);
         Type(wizard, "KE", firstName);
         Type(wizard, "WE", "1970");
         Get<ComboBox>(wizard, "KX").SelectedIndex = 4;
         Get<ComboBox>(wizard, "RE").SelectedIndex = 9;
         Get<RadioButton>(wizard, "TA").Checked = true;
         Type(wizard, "TE", number.Substring(0, 3));
         Type(wizard, "BE", number.Substring(3, 3));
         Type(wizard, "FE", number.Substring(6, 3));
         Assert.True(control.NextButton.Enabled, "identification accepted");
         for (int i = 0; i < 20 && !control.TabControl.SelectedTab.Equals(Get(wizard, "NY")); i++) control.NextButton.PerformClick();
         Type(wizard, "RY", "1 Main Street");
         Get<ComboBox>(wizard, "GY").SelectedIndex = 8;
         Type(wizard, "FM", "K1A");
         Type(wizard, "UP", "0B1");
         Get<ComboBox>(wizard, "ZM").SelectedItem = formTag;
         Assert.True(control.NextButton.Enabled, "payer accepted");
         for (int i = 0; i < 100 && !control.FinishButton.Enabled && control.NextButton.Enabled; i++) control.NextButton.PerformClick();
         Assert.True(control.FinishButton.Enabled, "the wizard cannot finish");
         control.FinishButton.PerformClick();
      }

      /// <summary>
      /// New return (RX -> GX) from the first step behind the use-count check XK (which throws,
      /// as written): GX's steps in its order, the user playing the save prompt and the wizard.
      /// </summary>
      private static void NewReturn(a form, User user, string lastName, string firstName, string number, string formTag) {
         HRM active = JRM.IY;
         if (!active.BE) user.Message(DialogResult.No);
         user.In<WK>(w => FillNewReturn(w, lastName, firstName, number, formTag));
         if ((DialogResult)Call(form, "HX") == DialogResult.Cancel) return;
         typeof(a).GetField("YE", Any).SetValue(form, JRM.CY(true).HE);
         WK wizard = new WK(true);
         wizard.ShowDialog(form);
         Assert.False(wizard.YD, "the wizard was cancelled");
         wizard.Dispose();
         HRM taxReturn = JRM.IY;
         int companyId = Convert.ToInt32(taxReturn.HA(26, 19147));
         Assert.True(taxReturn.HA(26, 43).Length > 0 && taxReturn.HA(26, 65).Length > 0 && companyId != 0, "the wizard wrote no name or number");
         Call(form, "SS");
         taxReturn.FM(companyId);
         Call(form, "QX", true, false);
         taxReturn.EY();
         ZenleRex.NavigationPane pane = Get<ZenleRex.NavigationPane>(form, "NE");
         TO page = Get<TO>(form, "L");
         pane.AddVerfiedForm(taxReturn.HA(26, 43) + "-" + taxReturn.HA(26, 65), companyId, page);
         if (!page.IF) page.IG(true);
         Call(form, "ZV", null, null);
         Get<Control>(form, "LY").Enabled = true;
         Call(form, "VS", true);
      }

      [Fact]
      public void NewReturnThroughTheWizardKeepsItsNameNumberAndForm() {
         MainWindowTests.OnUiThread(delegate {
            a form = Start();
            User user = new User();
            NewReturn(form, user, "Roy", "Anne", "046454286", DO.M(25533));
            user.Done();
            HRM taxReturn = JRM.IY;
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
            form.Dispose();
         });
      }

      [Fact]
      public void ReturnSettingsReopenTheWizardOnTheReturn() {
         MainWindowTests.OnUiThread(delegate {
            a form = Start();
            User user = new User();
            NewReturn(form, user, "Roy", "Anne", "046454286", DO.M(25533));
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
            Call(form, "GV", null, EventArgs.Empty);
            user.Done();
            Assert.Equal("Roy", shownName);
            Assert.Equal("Marie", JRM.IY.HA(DO.M(26), DO.M(65)));
            Assert.Equal("Roy", JRM.IY.HA(DO.M(26), DO.M(43)));
            form.Dispose();
         });
      }

      [Fact]
      public void FormsTreeListsTheReturnsPagesAndSelectsOne() {
         MainWindowTests.OnUiThread(delegate {
            a form = Start();
            User user = new User();
            NewReturn(form, user, "Roy", "Anne", "046454286", DO.M(25533));
            user.Done();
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
            form.Dispose();
         });
      }

      [Fact]
      public void AddAndRemoveFormsChangesTheReturnsForms() {
         MainWindowTests.OnUiThread(delegate {
            a form = Start();
            User user = new User();
            NewReturn(form, user, "Roy", "Anne", "046454286", DO.M(25533));
            ListView available = null;
            user.In<FD>(dialog => {
               available = Get<ListView>(dialog, "listRightAvailable");
               Assert.Equal(2, available.Items.Count);
               available.Items[0].Selected = true;
               Get<Button>(dialog, "buttonAddRight").PerformClick();
               Get<Button>(Get(dialog, "enterExitPanel"), "bt_ok").PerformClick();
            });
            Call(form, "VK", null, EventArgs.Empty);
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
            Call(form, "VK", null, EventArgs.Empty);
            user.Done();
            Assert.Equal(new[] { false, false }, forms.VP.Select(p => p.NE));
            Assert.Empty(pane.m_FormsTree.Nodes[0].Nodes[1].Nodes.Cast<TreeNode>());
            form.Dispose();
         });
      }

      [Fact]
      public void LicenceDialogRefusesASerialWithTheProgramsNotice() {
         MainWindowTests.OnUiThread(delegate {
            a form = Start();
            User user = new User();
            user.In<LW>(dialog => {
               dialog.Controls.OfType<TextBox>().Single().Text = "1234-5678-9012";
               dialog.AcceptButton.PerformClick();
            });
            user.Message(DialogResult.OK);
            user.In<LW>(dialog => dialog.CancelButton.PerformClick());
            Call(form, "FK", null, EventArgs.Empty);
            user.Done();
            Assert.Contains(DO.M(33388), user.Messages.Single());
            Assert.True(ZenleRex.TaxEngine.ApplicationStorage.UE(), "the licence must stay refused");
            form.Dispose();
         });
      }

      [Fact]
      public void SaveAsPdfWritesTheReturnsPages() {
         MainWindowTests.OnUiThread(delegate {
            a form = Start();
            User user = new User();
            NewReturn(form, user, "Roy", "Anne", "046454286", DO.M(25533));
            // the return was saved (saving is a job of its own)
            JRM.IY.BE = true;
            string pdf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "return-" + Guid.NewGuid().ToString("N") + ".pdf");
            user.In<UV>(dialog => {
               WizardControl control = Get<WizardControl>(dialog, "wizard");
               for (int i = 0; i < 30 && control.NextButton.Enabled && control.NextButton.Visible; i++) control.NextButton.PerformClick();
               Assert.True(control.FinishButton.Enabled, "the output did not end");
               control.FinishButton.PerformClick();
            });
            // the save dialog: the file name, then Save
            user.Answer(f => f.GetType().Name == "DialogForm", f => {
               f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text.Length > 0).Text = pdf;
               (f.AcceptButton as Button ?? f.Controls.OfType<Button>().First(b => b.Text == "Save")).PerformClick();
            });
            // ShowReturnSelectionDialog (save only) behind the licence check UE(): its next steps
            Assert.Equal(DialogResult.Yes, Call(form, "HX"));
            Assert.False((bool)Get(form, "S"));
            UV output = new UV(JRM.IY, Get<TO>(form, "L"), Get<Z>(form, "GE"), Get<B>(form, "DE"), false, true);
            output.ShowDialog(form);
            output.Dispose();
            user.Done();
            Assert.True(System.IO.File.Exists(pdf), "no PDF written");
            byte[] bytes = System.IO.File.ReadAllBytes(pdf);
            Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(bytes, 0, 4));
            int pages = PdfSharp.Pdf.IO.PdfReader.Open(pdf, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount;
            // the form's pages it prints (LP, OP, GP; no generated pages) and the four statement pages
            Assert.Equal(3 + 4, pages);
            System.IO.File.Delete(pdf);
            form.Dispose();
         });
      }
   }
}
