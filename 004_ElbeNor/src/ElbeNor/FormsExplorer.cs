using System;
using System.Collections.Generic;
using MonoMac.Foundation;
using MonoMac.AppKit;

namespace ElbeNor
{
	public enum FormType { FEDERAL, PROVINCIAL, TSLIP }

	/// <summary>An entry of the forms outline: the form's name, the title shown and its group.</summary>
	public class Form : NSObject
	{
		public Form(string formName, string title, FormType type)
		{
			FormName = formName;
			Title = title;
			Type = type;
		}

		public string FormName { get; private set; }
		public string Title { get; private set; }
		public FormType Type { get; private set; }
	}

	public delegate void FormSelectionChangedHandler(object sender, Form form);

	/// <summary>
	/// The forms of the current return in the left outline, federal, provincial and slips in that
	/// order. Selecting an entry raises SelectionChanged with its Form.
	/// </summary>
	public class FormsExplorer
	{
		private readonly NSOutlineView _view;
		private readonly List<Form> _forms = new List<Form>();

		public event FormSelectionChangedHandler SelectionChanged;

		public FormsExplorer(NSOutlineView view)
		{
			_view = view;
			_view.DataSource = new FormsSource(this);
			_view.Delegate = new FormsDelegate(this);
		}

		public IList<Form> Forms
		{
			get { return _forms.AsReadOnly(); }
		}

		private void Add(string name, string title, FormType type)
		{
			if (_forms.Exists(f => f.Type == type && f.FormName == name))
				return;
			// The groups stay in order: a form goes after the last one of its group or of the groups before it.
			int at = _forms.FindLastIndex(f => f.Type <= type) + 1;
			_forms.Insert(at, new Form(name, title, type));
			Refresh();
		}

		private void Remove(string name, FormType type)
		{
			_forms.RemoveAll(f => f.Type == type && f.FormName == name);
			Refresh();
		}

		public void AddFedForm(string name, string title) { Add(name, title, FormType.FEDERAL); }
		public void AddProvForm(string name, string title) { Add(name, title, FormType.PROVINCIAL); }
		public void AddTslip(string name, string title) { Add(name, title, FormType.TSLIP); }
		public void RemoveFedForm(string name) { Remove(name, FormType.FEDERAL); }
		public void RemoveProvForm(string name) { Remove(name, FormType.PROVINCIAL); }

		public void Clear()
		{
			_forms.Clear();
			Refresh();
		}

		public void Refresh()
		{
			_view.ReloadData();
		}

		/// <summary>Selects the entry of a form, as a click on it would.</summary>
		public void Select(string name)
		{
			int i = _forms.FindIndex(f => f.FormName == name);
			if (i >= 0)
				_view.SelectRow(_view.RowForItem(_forms[i]), false);
		}

		private class FormsSource : NSOutlineViewDataSource
		{
			private readonly FormsExplorer _owner;

			public FormsSource(FormsExplorer owner) { _owner = owner; }

			public override int GetChildrenCount(NSOutlineView outlineView, NSObject item)
			{
				return item == null ? _owner._forms.Count : 0;
			}

			public override NSObject GetChild(NSOutlineView outlineView, int childIndex, NSObject ofItem)
			{
				return _owner._forms[childIndex];
			}

			public override NSObject GetObjectValue(NSOutlineView outlineView, NSTableColumn forTableColumn, NSObject byItem)
			{
				return new NSString(((Form)byItem).Title);
			}
		}

		private class FormsDelegate : NSOutlineViewDelegate
		{
			private readonly FormsExplorer _owner;

			public FormsDelegate(FormsExplorer owner) { _owner = owner; }

			public override void SelectionDidChange(NSNotification notification)
			{
				FormSelectionChangedHandler h = _owner.SelectionChanged;
				if (h != null)
					h(_owner, _owner._view.ItemAtRow(_owner._view.SelectedRow) as Form);
			}
		}
	}
}
