using System;
using System.Collections.Specialized;
using System.IO;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine2014;

namespace ZenleRex.Forms
{
	/// <summary>
	/// A set of forms of one return shown in one tab group: each loaded form is a tab page made of
	/// its form pages. Subclasses hold the registry (AllForms) and decide what prints.
	/// </summary>
	public abstract class ZenleRexForms : IDisposable
	{
		protected TaxEngineManager taxEngine;
		protected TabPageColInterface tabGroup;
		protected int deviceWidth;
		protected int deviceHeight;

		protected ZenleRexForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
		{
			this.taxEngine = taxEngine;
			this.tabGroup = tabG;
			this.deviceWidth = deviceWidth;
			this.deviceHeight = deviceHeight;
		}

		internal static bool IsFrench
		{
			get { return TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH; }
		}

		/// <summary>Every form of the set.</summary>
		public abstract ZenleRexForm[] AllForms { get; }

		/// <summary>
		/// Starts the set with every form closed and unmarked, except the forms that always stay in
		/// the set, which are marked loaded.
		/// </summary>
		public virtual void InitForms()
		{
			foreach (ZenleRexForm form in AllForms)
			{
				if (form != null)
				{
					form.changed = false;
					form.loaded = !form.removable;
				}
			}
		}

		/// <summary>Opens a tab page for every form marked loaded.</summary>
		public virtual void AddForms()
		{
			foreach (ZenleRexForm form in AllForms)
			{
				if (form != null && form.loaded)
				{
					AddPage(form);
				}
			}
		}

		/// <summary>Opens the named form in the tab group; false when the set has no such form.</summary>
		public virtual bool AddForm(string name)
		{
			ZenleRexForm form = FindForm(name);
			if (form == null)
			{
				return false;
			}

			if (!form.loaded)
			{
				AddPage(form);
				form.loaded = true;
			}

			return true;
		}

		/// <summary>Closes the named form's tab page.</summary>
		public virtual void RemoveForm(string name)
		{
			ZenleRexForm form = FindForm(name);
			if (form != null)
			{
				tabGroup.Remove(form.name);
				form.loaded = false;
			}
		}

		/// <summary>The form of the set with that name; null when there is none.</summary>
		public ZenleRexForm FindForm(string name)
		{
			foreach (ZenleRexForm form in AllForms)
			{
				if (form != null && form.name.Equals(name))
				{
					return form;
				}
			}

			return null;
		}

		/// <summary>
		/// Makes sure a form of this set is open before it is shown: false when the form is not in
		/// the set; refresh is true when the form had to be opened.
		/// </summary>
		public virtual bool GoToForms(string name, out bool refresh)
		{
			refresh = false;
			ZenleRexForm form = FindForm(name);
			if (form == null)
			{
				return false;
			}

			if (!form.loaded)
			{
				AddForm(name);
				refresh = true;
			}

			return true;
		}

		/// <summary>The forms that print for the return; by default the open forms.</summary>
		public virtual StringCollection GetPrintForms(TaxProcessor processor)
		{
			StringCollection forms = new StringCollection();
			foreach (ZenleRexForm form in AllForms)
			{
				if (form != null && form.loaded)
				{
					forms.Add(form.name);
				}
			}

			return forms;
		}

		/// <summary>The forms that print when the return prints in full (no condensed pages).</summary>
		public virtual StringCollection GetNonCondensedPrintForms(TaxProcessor processor)
		{
			return GetPrintForms(processor);
		}

		/// <summary>The forms that print on the copy for the taxpayer's records.</summary>
		public virtual StringCollection GetRecordPrintForms(TaxProcessor processor)
		{
			return GetPrintForms(processor);
		}

		/// <summary>Adds the condensed print pages of the set to the form manager; by default none.</summary>
		public virtual void BuildCondensedPrintForms(TaxProcessor processor, ZenleRexDynamicFormMgr frm)
		{
		}

		/// <summary>Closes every open form.</summary>
		public virtual void Dispose()
		{
			foreach (ZenleRexForm form in AllForms)
			{
				if (form != null && form.loaded)
				{
					RemoveForm(form.name);
				}
			}
		}

		/// <summary>Value of a field of the return.</summary>
		protected double GetValue(string table, string column)
		{
			return taxEngine.GetValue(table, column);
		}

		/// <summary>Whether a value is 0.001 or more away from zero, as the engine's processors count it.</summary>
		protected static bool Nzero(double value)
		{
			return !(value > -0.001) || !(value < 0.001);
		}

		private void AddPage(ZenleRexForm form)
		{
			TaxFormPage[] pages = new TaxFormPage[form.formFiles.Length];
			for (int i = 0; i < pages.Length; i++)
			{
				pages[i] = new TaxFormPage(taxEngine, form.index, deviceWidth, deviceHeight, 0,
					Path.Combine(ApplicationStorage.InstallDir, form.formFiles[i]), true);
			}

			TabPageInterface page = pages.Length == 1 ? tabGroup.CreatePage(form.name, pages[0]) : tabGroup.CreatePage(form.name, pages);
			tabGroup.Add(page);
		}
	}

	/// <summary>
	/// A provincial form set: besides its forms it names the provincial pages of the paper T1
	/// return and replaces federal forms that the province prints its own way.
	/// </summary>
	public abstract class ZenleRexProvForms : ZenleRexForms
	{
		protected ZenleRexProvForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
		}

		/// <summary>Page 1 of the paper return.</summary>
		public virtual string T1P1
		{
			get { return "t1_p1.tfc"; }
		}

		/// <summary>Page 2 of the paper return.</summary>
		public virtual string T1P2
		{
			get { return "t1_p2.tfc"; }
		}

		/// <summary>Page 3 of the paper return.</summary>
		public virtual string T1P3
		{
			get { return "t1_p3.tfc"; }
		}

		/// <summary>Page 4 of the paper return.</summary>
		public virtual string T1P4
		{
			get { return "t1_p4.tfc"; }
		}

		/// <summary>Page 2 of the paper return with the 2D barcode.</summary>
		public virtual string T1PD2
		{
			get { return "t1_pd2.tfc"; }
		}

		/// <summary>Page 3 of the paper return with the 2D barcode.</summary>
		public virtual string T1PD3
		{
			get { return "t1_pd3.tfc"; }
		}

		/// <summary>The areas of printed page 3 kept free for the barcode; by default none.</summary>
		public virtual BarCodeSpace[] BarCodeOffsetP3
		{
			get { return new BarCodeSpace[0]; }
		}

		/// <summary>The provincial forms printed ahead of the return's pages; by default none.</summary>
		public virtual StringCollection PrintForms
		{
			get { return new StringCollection(); }
		}

		/// <summary>Gives federal forms of the set their provincial pages; by default none change.</summary>
		public virtual void ReplaceFedForms(ZenleRexForms forms)
		{
		}

		/// <summary>Final changes to a provincial page before it prints; by default none.</summary>
		public virtual void TouchUpPage(string formName, TaxFormPage page, bool original)
		{
		}
	}
}
