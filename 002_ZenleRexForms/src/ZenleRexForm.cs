using System.Collections.Generic;
using System.Collections.Specialized;

namespace ZenleRex.Forms
{
	/// <summary>
	/// One form of a form set: its name, its pages (one layout file per page, which are also the
	/// pages it prints), the copy of the form it shows (index; -1 for a form with one copy) and its
	/// descriptions. loaded tells whether the form is open in its tab group; changed marks a form the
	/// user toggled in the forms dialog.
	/// </summary>
	public class ZenleRexForm
	{
		public int id;
		public string name;
		public int index;
		public string[] formFiles;
		public bool loaded;
		public bool changed;

		/// <summary>False for a form that always stays in its set (InitForms opens it).</summary>
		public bool removable;

		private string shortDescEnglish;
		private string shortDescFrench;
		private string descEnglish;
		private string descFrench;

		/// <summary>A one-page form whose layout file is named after it.</summary>
		public ZenleRexForm(int id, string name, string shortDesc, string desc, string descFrench)
			: this(id, name, shortDesc, desc, descFrench, true)
		{
		}

		public ZenleRexForm(int id, string name, string shortDesc, string desc, string descFrench, bool removable)
			: this(id, name, shortDesc, shortDesc, desc, descFrench, removable)
		{
		}

		/// <summary>A one-page form with an English and a French short description.</summary>
		public ZenleRexForm(int id, string name, string shortDesc, string shortDescFrench, string desc, string descFrench)
			: this(id, name, shortDesc, shortDescFrench, desc, descFrench, true)
		{
		}

		public ZenleRexForm(int id, string name, string shortDesc, string shortDescFrench, string desc, string descFrench, bool removable)
			: this(id, name, -1, new string[] { name + ".xml" }, desc, descFrench, removable)
		{
			shortDescEnglish = shortDesc;
			this.shortDescFrench = shortDescFrench;
		}

		/// <summary>Copy index of a form with several copies (-1: one copy) and its page files.</summary>
		public ZenleRexForm(int id, string name, int index, string[] pages, string desc, string descFrench)
			: this(id, name, index, pages, desc, descFrench, true)
		{
		}

		public ZenleRexForm(int id, string name, int index, string[] pages, string desc, string descFrench, bool removable)
		{
			this.id = id;
			this.name = name;
			this.index = index;
			this.formFiles = pages;
			this.descEnglish = desc;
			this.descFrench = descFrench;
			this.shortDescEnglish = desc;
			this.shortDescFrench = descFrench;
			this.removable = removable;
		}

		/// <summary>The pages of the form, printed in this order.</summary>
		public string[] TaxForms
		{
			get { return formFiles; }
			set { formFiles = value; }
		}

		/// <summary>The short description in the language of the forms.</summary>
		public string ShortDesc
		{
			get { return ZenleRexForms.IsFrench ? shortDescFrench : shortDescEnglish; }
		}

		/// <summary>The description in the language of the forms.</summary>
		public string Description
		{
			get { return ZenleRexForms.IsFrench ? descFrench : descEnglish; }
		}

		/// <summary>
		/// Appends the form's pages to a print list and returns, for each page appended, the copy
		/// of the form it prints.
		/// </summary>
		public virtual int[] AddPrintForms(StringCollection col)
		{
			List<int> pages = new List<int>();
			foreach (string page in TaxForms)
			{
				col.Add(page);
				pages.Add(index);
			}

			return pages.ToArray();
		}
	}

	/// <summary>A copy of the TP-128 (rental income) form.</summary>
	public class ZenleRexTP128Form : ZenleRexForm
	{
		public ZenleRexTP128Form(int id, string name, int copy, string desc, string descFrench)
			: base(id, name, copy, new string[] { name + ".xml" }, desc, descFrench)
		{
		}
	}

	/// <summary>A copy of the TP-80 (business income) form.</summary>
	public class ZenleRexTP80Form : ZenleRexForm
	{
		public ZenleRexTP80Form(int id, string name, int copy, string desc, string descFrench)
			: base(id, name, copy, new string[] { name + ".xml" }, desc, descFrench)
		{
		}
	}

	/// <summary>A copy of the farming income form.</summary>
	public class ZenleRexFarmingForm : ZenleRexForm
	{
		public ZenleRexFarmingForm(int id, string name, int copy, string desc, string descFrench)
			: base(id, name, copy, new string[] { name + ".xml" }, desc, descFrench)
		{
		}
	}

	/// <summary>A copy of the fishing income form.</summary>
	public class ZenleRexFishingForm : ZenleRexForm
	{
		public ZenleRexFishingForm(int id, string name, int copy, string desc, string descFrench)
			: base(id, name, copy, new string[] { name + ".xml" }, desc, descFrench)
		{
		}
	}
}
