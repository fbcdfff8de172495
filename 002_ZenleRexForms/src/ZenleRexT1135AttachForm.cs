using System.Collections.Specialized;
using ZenleRex.Graphics;
namespace ZenleRex.Forms
{
	/// <summary>
	/// T1135 attachment form; each instance is identified by the
	/// index suffix passed to the constructor.
	/// </summary>
	public class ZenleRexT1135AttachForm : ZenleRexForm
	{
		/// <summary>
		/// Holds "s_" plus the constructor's idx, so the form name and its file name share one
		/// suffix.
		/// </summary>
		private string suffix;
		public ZenleRexT1135AttachForm(int index, string idx) :
			base(index, "t1135" + "s_", "Foreign Income Verification",
				"True - Fri Apr 25 16:44:11 EDT 2014", "T1135 informatiion",
				true)
		{
			// With idx "2", name becomes "t1135s_2" and the form file "t1135s_2.xml".
			suffix = "s_" + idx;
			name = "t1135" + this.suffix;
			formFiles = new string[] { "t1135" +this.suffix + ".xml" };
		}
		public override int[] AddPrintForms (StringCollection col)
		{
			// Returns an empty array, so this form never adds print forms of its own.
			return new int[] { };
		}
	}
}
