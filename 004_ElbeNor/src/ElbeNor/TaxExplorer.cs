using System;
using System.Collections.Generic;
using MonoMac.Foundation;
using MonoMac.AppKit;
using ZenleRex;
using ZenleRex.TaxEngine2014;

namespace ElbeNor
{
	public delegate void TaxSelectionChangedHandler(object sender, TaxPayer tax);

	/// <summary>
	/// The open returns in the left outline: one row per return, a linked spouse under its partner.
	/// Selecting a row raises SelectionChanged with its TaxPayer.
	/// </summary>
	public class TaxExplorer : ITaxExplorer
	{
		private readonly NSOutlineView _view;
		private readonly List<TaxPayer> _returns = new List<TaxPayer>();

		public event TaxSelectionChangedHandler SelectionChanged;

		public TaxExplorer(NSOutlineView view)
		{
			_view = view;
			_view.DataSource = new ReturnsSource(this);
			_view.Delegate = new ReturnsDelegate(this);
		}

		/// <summary>Number of returns at the top of the outline (a linked spouse counts with its partner).</summary>
		public int ReturnsCount
		{
			get { return _returns.Count; }
		}

		private static TaxPayer NewPayer(string name, int sin, TaxProcessor proc)
		{
			name = (name ?? string.Empty).Trim();
			int sp = name.IndexOf(' ');
			return sp < 0 ? new TaxPayer(name, string.Empty, sin, proc) : new TaxPayer(name.Substring(0, sp), name.Substring(sp + 1).Trim(), sin, proc);
		}

		public void AddReturn(string name, int sin, TaxProcessor proc)
		{
			_returns.Add(NewPayer(name, sin, proc));
			Refresh();
		}

		/// <summary>Adds a return and puts its spouse, already listed, under it.</summary>
		public void LinkReturn(string returnName, string name, int sin, TaxProcessor proc)
		{
			TaxPayer payer = NewPayer(name, sin, proc);
			_returns.Add(payer);
			TaxEngineManager mgr = TaxApplication.Engine(sin);
			if (mgr != null && mgr.IsLinkedReturns && mgr.SpouseEngineMgr != null)
				MoveUnder(payer, mgr.SpouseEngineMgr.SIN);
			Refresh();
		}

		/// <summary>Puts the return of spouseSin under the current return.</summary>
		public void LinkReturn(string returnName, int spouseSin)
		{
			TaxPayer current = TPforSIN(TaxApplication.CurrentEngineManager.SIN);
			if (current != null)
				MoveUnder(current, spouseSin);
			Refresh();
		}

		private void MoveUnder(TaxPayer payer, int spouseSin)
		{
			TaxPayer spouse = _returns.Find(p => p.SIN == spouseSin && p != payer);
			if (spouse == null)
				return;
			_returns.Remove(spouse);
			payer.Children.Add(spouse);
		}

		/// <summary>Every spouse listed under a return goes back to the top.</summary>
		public void UnlinkReturns()
		{
			foreach (TaxPayer p in _returns.ToArray())
			{
				_returns.AddRange(p.Children);
				p.Children.Clear();
			}
			Refresh();
		}

		public bool SinExists(int sin)
		{
			return TPforSIN(sin) != null;
		}

		public TaxPayer TPforSIN(int sin)
		{
			foreach (TaxPayer p in _returns)
			{
				if (p.SIN == sin)
					return p;
				foreach (TaxPayer c in p.Children)
					if (c.SIN == sin)
						return c;
			}
			return null;
		}

		/// <summary>Removes a return and the spouse listed under it.</summary>
		public void RemoveReturn(int sin)
		{
			TaxPayer p = TPforSIN(sin);
			if (p == null)
				return;
			if (!_returns.Remove(p))
				foreach (TaxPayer r in _returns)
					r.Children.Remove(p);
			Refresh();
		}

		/// <summary>Selects the index-th return at the top of the outline.</summary>
		public void Select(int index)
		{
			if (index < 0 || index >= _returns.Count)
				return;
			int row = _view.RowForItem(_returns[index]);
			if (row == _view.SelectedRow)
				OnSelection(_returns[index]);
			else
				_view.SelectRow(row, false);
		}

		public void UpdateCurrentReturn(int sin, TaxProcessor proc)
		{
			TaxPayer p = TPforSIN(sin);
			if (p != null)
				p.Processor = proc;
		}

		/// <summary>Gives the selected return its new SIN.</summary>
		public void UpdateCurrentReturnSin(int newSin)
		{
			TaxPayer p = _view.ItemAtRow(_view.SelectedRow) as TaxPayer;
			if (p != null)
				p.SIN = newSin;
		}

		public void UpdateSin(int oldSin, int newSin)
		{
			TaxPayer p = TPforSIN(oldSin);
			if (p != null)
				p.SIN = newSin;
		}

		public void Refresh()
		{
			_view.ReloadData();
			foreach (TaxPayer p in _returns)
				if (p.Children.Count > 0)
					_view.ExpandItem(p);
		}

		private void OnSelection(TaxPayer payer)
		{
			TaxSelectionChangedHandler h = SelectionChanged;
			if (h != null && payer != null)
				h(this, payer);
		}

		private class ReturnsSource : NSOutlineViewDataSource
		{
			private readonly TaxExplorer _owner;

			public ReturnsSource(TaxExplorer owner) { _owner = owner; }

			public override int GetChildrenCount(NSOutlineView outlineView, NSObject item)
			{
				TaxPayer p = item as TaxPayer;
				return p == null ? _owner._returns.Count : p.Children.Count;
			}

			public override NSObject GetChild(NSOutlineView outlineView, int childIndex, NSObject ofItem)
			{
				TaxPayer p = ofItem as TaxPayer;
				return p == null ? _owner._returns[childIndex] : p.Children[childIndex];
			}

			public override bool ItemExpandable(NSOutlineView outlineView, NSObject item)
			{
				TaxPayer p = item as TaxPayer;
				return p != null && p.Children.Count > 0;
			}

			public override NSObject GetObjectValue(NSOutlineView outlineView, NSTableColumn forTableColumn, NSObject byItem)
			{
				TaxPayer p = (TaxPayer)byItem;
				return new NSString(p.FirstName + " " + p.LastName);
			}
		}

		private class ReturnsDelegate : NSOutlineViewDelegate
		{
			private readonly TaxExplorer _owner;

			public ReturnsDelegate(TaxExplorer owner) { _owner = owner; }

			public override void SelectionDidChange(NSNotification notification)
			{
				_owner.OnSelection(_owner._view.ItemAtRow(_owner._view.SelectedRow) as TaxPayer);
			}
		}
	}
}
