// Stand-ins for the controls and dialogs the batch check-and-save wizard (AdditionalFormControl)
// uses from the program it comes from; the first commit does not hold them. Plain Windows Forms
// versions with only the members it calls: a list of a template's returns, field entries that write
// to the return, a checklist, a progress dialog and the dialog showing one return's check.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using HRM = A.HRM;

namespace ZenleRex.FormsManager
{
    /// <summary>Lists the returns of the current template; a double click picks one.</summary>
    public class ReturnBrowser : UserControl
    {
        public delegate void ReturnPickedHandler(ReturnEntry entry);
        public event ReturnPickedHandler ReturnPicked;

        private readonly ListBox list = new ListBox();
        private FormTemplate template;

        public ReturnBrowser()
        {
            list.Dock = DockStyle.Fill;
            list.SelectionMode = SelectionMode.MultiExtended;
            list.DoubleClick += delegate
            {
                ReturnEntry entry = list.SelectedItem as ReturnEntry;
                if (entry != null && ReturnPicked != null)
                    ReturnPicked(entry);
            };
            Controls.Add(list);
        }

        public FormTemplate CurrentTemplate
        {
            get { return template; }
            set
            {
                template = value;
                list.Items.Clear();
                if (value != null)
                    list.Items.AddRange(value.Returns.ToArray());
            }
        }

        public List<ReturnEntry> SelectedReturns
        {
            get
            {
                List<ReturnEntry> selected = new List<ReturnEntry>();
                foreach (ReturnEntry entry in list.SelectedItems)
                    selected.Add(entry);
                return selected;
            }
        }

        public void SelectReturn(int id)
        {
            for (int i = 0; i < list.Items.Count; i++)
            {
                if (((ReturnEntry)list.Items[i]).Id == id)
                    list.SetSelected(i, true);
            }
        }
    }

    /// <summary>A labelled entry for one field of a return: it shows the field and writes what is typed.</summary>
    public class InputField : UserControl
    {
        private readonly Label label = new Label();

        public InputField(HRM taxReturn, string section, string field, int instance, string defaultValue)
            : this(taxReturn, section, field, instance, new TextBox())
        {
            if (taxReturn.HA(section, field, instance).Length == 0)
                Controls[1].Text = defaultValue;
        }

        public InputField(HRM taxReturn, string section, string field, int instance, string[] choices)
            : this(taxReturn, section, field, instance, new ComboBox())
        {
            ((ComboBox)Controls[1]).Items.AddRange(choices);
        }

        private InputField(HRM taxReturn, string section, string field, int instance, Control entry)
        {
            label.SetBounds(0, 3, 200, 20);
            entry.SetBounds(204, 0, 150, 20);
            entry.Text = taxReturn.HA(section, field, instance);
            entry.TextChanged += delegate { taxReturn.HP(section, field, instance, entry.Text); };
            Controls.Add(label);
            Controls.Add(entry);
            Size = new System.Drawing.Size(360, 24);
        }

        public string Label
        {
            get { return label.Text; }
            set { label.Text = value; }
        }
    }

    /// <summary>A check box the check asks the user to answer.</summary>
    public class CheckBoxField : CheckBox
    {
        public CheckBoxField(HRM taxReturn)
        {
            TaxReturn = taxReturn;
            AutoSize = true;
        }

        public HRM TaxReturn { get; private set; }

        public string Label
        {
            get { return Text; }
            set { Text = value; }
        }
    }

    /// <summary>Shows the items of a checklist.</summary>
    public class QChecklistApp : UserControl
    {
        private readonly ListBox list = new ListBox();

        public QChecklistApp()
        {
            list.Dock = DockStyle.Fill;
            Controls.Add(list);
        }

        public void BeginGeneration(ArrayList items)
        {
            list.Items.Clear();
            foreach (object item in items)
                list.Items.Add(item);
        }
    }

    /// <summary>Shows the progress of a check or save; Cancel asks it to stop.</summary>
    public class ProgressDialog : Form
    {
        public delegate void CancelHandler(object sender);
        public event CancelHandler CancelRequested;

        private readonly Label status = new Label();
        private readonly ProgressBar bar = new ProgressBar();

        public ProgressDialog()
        {
            Button cancel = new Button();
            status.SetBounds(8, 8, 320, 32);
            bar.SetBounds(8, 44, 320, 20);
            cancel.SetBounds(253, 72, 75, 23);
            cancel.Text = "Cancel";
            cancel.Click += delegate { if (CancelRequested != null) CancelRequested(this); };
            Controls.AddRange(new Control[] { status, bar, cancel });
            ClientSize = new System.Drawing.Size(336, 104);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
        }

        public void SetMaximum(int maximum)
        {
            bar.Maximum = maximum;
        }

        public void UpdateStatus(string title, string text, int value)
        {
            Text = title;
            status.Text = text;
            bar.Value = Math.Min(value, bar.Maximum);
        }
    }

    /// <summary>Shows one return's check: its messages, or the fields to fill in.</summary>
    public class ReturnCheckDialog : Form
    {
        private readonly FlowLayoutPanel items = new FlowLayoutPanel();

        public ReturnCheckDialog()
        {
            Button ok = new Button();
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            ok.DialogResult = DialogResult.OK;
            items.Dock = DockStyle.Fill;
            items.FlowDirection = FlowDirection.TopDown;
            items.AutoScroll = true;
            Controls.Add(items);
            Controls.Add(ok);
            AcceptButton = ok;
            ClientSize = new System.Drawing.Size(400, 300);
            StartPosition = FormStartPosition.CenterParent;
        }

        public void LoadEntry(ReturnEntry entry)
        {
            Text = entry.ToString();
            items.Controls.Clear();
            if (entry.Messages == null)
                return;
            foreach (object item in entry.Messages)
            {
                Control field = item as Control;
                if (field == null)
                {
                    field = new Label();
                    field.Text = Convert.ToString(item);
                    ((Label)field).AutoSize = true;
                }
                items.Controls.Add(field);
            }
        }
    }
}
