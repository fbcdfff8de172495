// Stand-in for MonoMac (MonoMac.AppKit): table and outline views that ask their data source for rows and items at
// ReloadData; an outline view tells its delegate when the selection changes. Nothing is drawn.
using System;
using System.Collections.Generic;
using MonoMac.Foundation;

namespace MonoMac.AppKit
{
	public class NSTableColumn : NSObject
	{
		public string Identifier { get; set; }
	}

	public class NSTableViewDataSource : NSObject
	{
		public virtual int GetRowCount(NSTableView tableView) { return 0; }

		public virtual NSObject GetObjectValue(NSTableView tableView, NSTableColumn tableColumn, int row) { return null; }
	}

	/// <summary>Rows, as many as the data source gives at ReloadData, and the selected row (-1: none).</summary>
	public class NSTableView : NSControl
	{
		int selectedRow = -1;
		int rowCount;

		public NSTableViewDataSource DataSource { get; set; }

		public virtual int RowCount { get { return rowCount; } }

		/// <summary>Asks the data source again; a selection past the last row is dropped.</summary>
		public virtual void ReloadData()
		{
			rowCount = DataSource == null ? 0 : DataSource.GetRowCount(this);
			if (selectedRow >= rowCount)
				SetSelected(-1);
		}

		public int SelectedRow { get { return selectedRow; } }

		/// <summary>Selects a row and tells the delegate when the selection changed.</summary>
		public void SelectRow(int row, bool byExtendingSelection)
		{
			if (row >= 0 && row < RowCount)
				SetSelected(row);
		}

		protected void SetSelected(int row)
		{
			if (row == selectedRow)
				return;
			selectedRow = row;
			OnSelectionDidChange(new NSNotification("NSTableViewSelectionDidChangeNotification", this));
		}

		protected virtual void OnSelectionDidChange(NSNotification n) { }
	}

	public class NSOutlineViewDataSource : NSObject
	{
		public virtual int GetChildrenCount(NSOutlineView outlineView, NSObject item) { return 0; }

		public virtual NSObject GetChild(NSOutlineView outlineView, int childIndex, NSObject ofItem) { return null; }

		public virtual bool ItemExpandable(NSOutlineView outlineView, NSObject item) { return false; }

		public virtual NSObject GetObjectValue(NSOutlineView outlineView, NSTableColumn forTableColumn, NSObject byItem) { return null; }
	}

	public class NSOutlineViewDelegate : NSObject
	{
		public virtual void SelectionDidChange(NSNotification notification) { }
	}

	/// <summary>
	/// An outline: its rows are the data source's root items and, under each expanded item, that item's children. The
	/// items are asked for again at ReloadData, as Cocoa does; the selection stays on its item while that item is shown.
	/// </summary>
	public class NSOutlineView : NSTableView
	{
		readonly List<NSObject> rows = new List<NSObject>();
		readonly HashSet<NSObject> expanded = new HashSet<NSObject>();

		public new NSOutlineViewDataSource DataSource { get; set; }

		public NSOutlineViewDelegate Delegate { get; set; }

		public override int RowCount { get { return rows.Count; } }

		public override void ReloadData()
		{
			NSObject sel = ItemAtRow(SelectedRow);
			rows.Clear();
			if (DataSource != null)
				AddChildren(null);
			SetSelected(sel == null ? -1 : rows.IndexOf(sel));
		}

		void AddChildren(NSObject item)
		{
			int n = DataSource.GetChildrenCount(this, item);
			for (int i = 0; i < n; i++)
			{
				NSObject child = DataSource.GetChild(this, i, item);
				rows.Add(child);
				if (expanded.Contains(child) && DataSource.ItemExpandable(this, child))
					AddChildren(child);
			}
		}

		/// <summary>Shows the item's children under it, when the data source says it has some.</summary>
		public void ExpandItem(NSObject item)
		{
			if (DataSource == null || !DataSource.ItemExpandable(this, item))
				return;
			expanded.Add(item);
			ReloadData();
		}

		public NSObject ItemAtRow(int row) { return row >= 0 && row < rows.Count ? rows[row] : null; }

		public int RowForItem(NSObject item) { return rows.IndexOf(item); }

		protected override void OnSelectionDidChange(NSNotification n)
		{
			if (Delegate != null)
				Delegate.SelectionDidChange(n);
		}
	}
}
