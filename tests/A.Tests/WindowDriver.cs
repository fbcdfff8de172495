using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using Xunit;

// The jobs share the program's statics (the open returns, the active one), so they run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace A.Tests {
   /// <summary>
   /// The running main window, driven as a user would: started as A.a.Main starts it (the
   /// invariant number format aside) on an STA thread of its own, its handlers clicked, and a new
   /// return made through the wizard from the first step behind the use-count check XK.
   /// </summary>
   internal static class WindowDriver {
      internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

      /// <summary>A field or property of owner, declared on its type or a base type.</summary>
      internal static object Get(object owner, string name) {
         for (Type type = owner.GetType(); type != null; type = type.BaseType) {
            FieldInfo field = type.GetField(name, Any);
            if (field != null) return field.GetValue(owner);
            PropertyInfo property = type.GetProperty(name, Any);
            if (property != null) return property.GetValue(owner, null);
         }
         throw new MissingMemberException(owner.GetType().Name, name);
      }

      internal static T Get<T>(object owner, string name) {
         return (T)Get(owner, name);
      }

      internal static void Set(object owner, string name, object value) {
         owner.GetType().GetField(name, Any).SetValue(owner, value);
      }

      internal static object Call(object owner, string name, params object[] args) {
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

      /// <summary>Clicks a menu or button handler of the window.</summary>
      internal static void Click(a form, string handler) {
         Call(form, handler, null, EventArgs.Empty);
      }

      /// <summary>
      /// The program as it starts in a new process (no open return, no window listening), on a UI
      /// thread of its own; the job gets the window and its user, who must have answered every window.
      /// </summary>
      internal static void OnWindow(Action<a, User> job) {
         Exception failure = null;
         Thread thread = new Thread(delegate () {
            try {
               a form = Start();
               User user = new User();
               job(form, user);
               user.Done();
               form.Dispose();
            } catch (Exception ex) { failure = ex; }
         });
         thread.SetApartmentState(ApartmentState.STA);
         thread.Start();
         Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "the window did not finish");
         if (failure != null) throw new Exception("on the UI thread", failure);
      }

      private static a Start() {
         foreach (FieldInfo field in typeof(JRM).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) {
            if (typeof(Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(null, null);
         }
         ((System.Collections.IList)typeof(JRM).GetField("returns", Any).GetValue(null)).Clear();
         JRM.IY = new HRM();
         // Main also sets the fonts of the PDF output
         if (PdfSharp.Fonts.GlobalFontSettings.FontResolver == null) PdfSharp.Fonts.GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
         Application.EnableVisualStyles();
         OBY.S();
         a form = new a(new string[0]);
         form.Show();
         Application.DoEvents();
         return form;
      }

      private static void Type(object owner, string name, string text) {
         Get<TextBox>(owner, name).Text = text;
      }

      /// <summary>The wizard's first pages as a user fills them: names, number, birth date, payer, form DO.M(25533).</summary>
      private static void FillNewReturn(WK wizard, string lastName, string firstName, string number) {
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
         Get<ComboBox>(wizard, "ZM").SelectedItem = DO.M(25533);
         Assert.True(control.NextButton.Enabled, "payer accepted");
         for (int i = 0; i < 100 && !control.FinishButton.Enabled && control.NextButton.Enabled; i++) control.NextButton.PerformClick();
         Assert.True(control.FinishButton.Enabled, "the wizard cannot finish");
         control.FinishButton.PerformClick();
      }

      /// <summary>
      /// New return (RX -> GX) from the first step behind the use-count check XK (which throws,
      /// as written): GX's steps in its order, the user playing the save prompt and the wizard.
      /// </summary>
      internal static HRM NewReturn(a form, User user, string lastName, string firstName, string number) {
         HRM active = JRM.IY;
         if (!active.BE) user.Message(DialogResult.No);
         user.In<WK>(w => FillNewReturn(w, lastName, firstName, number));
         Assert.NotEqual(DialogResult.Cancel, Call(form, "HX"));
         Set(form, "YE", JRM.CY(true).HE);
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
         return taxReturn;
      }
   }

   /// <summary>The user: each answer waits for the modal window it is meant for.</summary>
   internal class User {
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
         Answer(f => f is T, f => answer((T)f));
      }

      /// <summary>Answers the next message box, noting its text.</summary>
      public void Message(DialogResult answer) {
         Answer(f => f.GetType().Name == "MessageBoxForm", f => {
            Messages.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)) + " " + WindowDriver.Get(f, "msgbox_text"));
            f.DialogResult = answer;
         });
      }

      /// <summary>Types a path into the next file dialog and presses Open or Save.</summary>
      public void Choose(string path) {
         Answer(f => f.GetType().Name == "DialogForm" && WindowDriver.Get(f, "owner") is FileDialog, f => {
            object dialog = WindowDriver.Get(f, "owner");
            WindowDriver.Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
            WindowDriver.Get<Button>(dialog, "openSaveButton").PerformClick();
         });
      }

      /// <summary>Types into the first text box of the next dialog T and presses the button that gives answer.</summary>
      public void Enter<T>(string text, DialogResult answer, Action<T> seen = null) where T : Form {
         In<T>(dialog => {
            if (seen != null) seen(dialog);
            dialog.Controls.OfType<TextBox>().First().Text = text;
            dialog.Controls.OfType<Button>().Single(b => b.DialogResult == answer).PerformClick();
         });
      }

      public void Done() {
         timer.Dispose();
         if (Failure != null) throw new Exception("while answering", Failure);
         Assert.Empty(answers);
      }
   }
}
