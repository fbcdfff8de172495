/*
 * A print preview dialog that hides one of the base dialog's own toolbar buttons through
 * reflection as soon as it is built; its click handler lets the user choose a printer before
 * printing.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace A
{
    public class LQ : PrintPreviewDialog
    {
        private ToolStripButton printButton = null;

        public LQ():base()
        {
            Type t = typeof(PrintPreviewDialog);
            // Fields are looked up on PrintPreviewDialog, not LQ, because reflection does not
            // return private fields declared on a base type.
            FieldInfo field = t.GetField(DO.M(596386), BindingFlags.Instance | BindingFlags.NonPublic);
            FieldInfo field2 = t.GetField(DO.M(596407), BindingFlags.Instance | BindingFlags.NonPublic);
            ToolStrip ts = (ToolStrip)field.GetValue(this);
            ToolStripButton button =(ToolStripButton)field2.GetValue(this);
            button.Visible = false;
        }

        void PreimButton_Click(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == printButton)
            {
                PrintDialog dialog = new PrintDialog();
                dialog.Document = Document;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Document.Print();
                }
                dialog.Dispose();
            }
        }

    }
}
