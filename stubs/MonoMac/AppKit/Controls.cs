// Stand-in for MonoMac (MonoMac.AppKit): pop-ups, boxes, image views, tab views, text views, progress indicators,
// date pickers, matrices, scroll views and array controllers, each keeping its items and selection; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MonoMac.Foundation;
using MonoMac.ObjCRuntime;

namespace MonoMac.AppKit
{
	public class NSMenuItem : NSObject
	{
		public NSMenuItem() { Enabled = true; }

		public NSMenuItem(string title) { Title = title; Enabled = true; }

		public string Title { get; set; }

		public bool Enabled { get; set; }

		public bool Hidden { get; set; }

		public int Tag { get; set; }

		public Selector Action { get; set; }

		public NSObject Target { get; set; }

		/// <summary>Raised when the item is chosen.</summary>
		public event EventHandler Activated;

		/// <summary>As choosing the item from its menu: raises Activated and sends the action to the target.</summary>
		public void PerformClick(NSObject sender)
		{
			if (!Enabled || Hidden)
				return;
			EventHandler h = Activated;
			if (h != null)
				h(this, EventArgs.Empty);
			if (Action != null && Target != null)
				NSApplication.SharedApplication.SendAction(Action, Target, this);
		}
	}

	/// <summary>A pop-up: a list of titled items, one of them selected (index -1: none).</summary>
	public class NSPopUpButton : NSButton
	{
		readonly List<NSMenuItem> items = new List<NSMenuItem>();
		int selected = -1;

		public void AddItem(string title)
		{
			// Cocoa keeps titles unique: an item with the same title is removed first.
			int old = IndexOfItem(title);
			if (old >= 0)
				RemoveItem(old);
			items.Add(new NSMenuItem(title));
			if (selected < 0)
				selected = 0;
		}

		internal void AddItem(NSMenuItem item)
		{
			items.Add(item);
			if (selected < 0)
				selected = 0;
		}

		public void AddItems(string[] titles)
		{
			foreach (string t in titles)
				AddItem(t);
		}

		void RemoveItem(int index)
		{
			items.RemoveAt(index);
			if (selected == index)
				selected = items.Count > 0 ? 0 : -1;
			else if (selected > index)
				selected--;
		}

		public void RemoveAllItems()
		{
			items.Clear();
			selected = -1;
		}

		public int IndexOfItem(string title)
		{
			return items.FindIndex(i => i.Title == title);
		}

		/// <summary>Selects the item at index; -1 (or any index out of range) clears the selection.</summary>
		public void SelectItem(int index)
		{
			selected = index >= 0 && index < items.Count ? index : -1;
		}

		/// <summary>Selects the item with that title; no such item clears the selection.</summary>
		public void SelectItem(string title)
		{
			selected = IndexOfItem(title);
		}

		public int IndexOfSelectedItem { get { return selected; } }

		public NSMenuItem SelectedItem { get { return selected >= 0 ? items[selected] : null; } }

		/// <summary>The selected item's title.</summary>
		public new string Title
		{
			get { return selected >= 0 ? items[selected].Title : string.Empty; }
		}
	}

	public class NSBox : NSView
	{
		public NSColor FillColor { get; set; }
	}

	public class NSImageView : NSControl
	{
		public NSImage Image { get; set; }
	}

	public class NSTabViewItem : NSObject
	{
		public NSTabViewItem() { }

		public NSTabViewItem(NSObject identifier) { Identifier = identifier; }

		public NSObject Identifier { get; set; }

		public string Label { get; set; }

		public NSView View { get; set; }
	}

	public class NSTabView : NSView
	{
		readonly List<NSTabViewItem> items = new List<NSTabViewItem>();

		public NSTabViewItem[] Items { get { return items.ToArray(); } }

		public NSTabViewItem Selected { get; private set; }

		public void Add(NSTabViewItem item)
		{
			items.Add(item);
			if (Selected == null)
				Selected = item;
		}

		public void Remove(NSTabViewItem item)
		{
			int i = items.IndexOf(item);
			if (i < 0)
				return;
			items.RemoveAt(i);
			if (Selected == item)
				Selected = items.Count > 0 ? items[Math.Min(i, items.Count - 1)] : null;
		}

		/// <summary>Selects one of this tab view's items; an item of another tab view is ignored.</summary>
		public void Select(NSTabViewItem item)
		{
			if (items.Contains(item))
				Selected = item;
		}
	}

	/// <summary>Text of a text view, kept as an attributed string.</summary>
	public class NSTextStorage : NSMutableAttributedString
	{
		public void SetString(NSAttributedString str)
		{
			text.Length = 0;
			attributes.Clear();
			text.Append(str.Value);
		}

		internal void Insert(string s) { text.Append(s); }
	}

	public class NSTextView : NSView
	{
		readonly NSTextStorage storage = new NSTextStorage();

		public NSTextStorage TextStorage { get { return storage; } }

		public bool RichText { get; set; }

		/// <summary>Inserts a string or attributed string at the insertion point (the end of the text).</summary>
		public void InsertText(NSObject insertString)
		{
			storage.Insert(insertString.ToString());
		}

		/// <summary>Nothing is shown, so there is nothing to scroll.</summary>
		public void ScrollPoint(PointF point) { }
	}

	public class NSScrollView : NSView
	{
	}

	public class NSProgressIndicator : NSView
	{
		/// <summary>Nothing is shown, so nothing spins.</summary>
		public void StartAnimation(NSObject sender) { }

		public void StopAnimation(NSObject sender) { }
	}

	public class NSDatePicker : NSControl
	{
		public NSDatePicker() { DateValue = DateTime.Now; }

		public NSDate DateValue { get; set; }
	}

	/// <summary>A grid of cells (radio groups); the selected cell is the one last clicked.</summary>
	public class NSMatrix : NSControl
	{
		readonly List<NSCell> cells = new List<NSCell>();

		internal void AddCell(NSCell cell) { cells.Add(cell); }

		public NSCell SelectedCell { get; private set; }

		/// <summary>Selects a cell; in a radio matrix it is turned on and the others off.</summary>
		public void SelectCell(NSCell cell)
		{
			SelectedCell = cell;
			foreach (NSCell c in cells)
				c.State = c == cell ? NSCellStateValue.On : NSCellStateValue.Off;
		}
	}

	/// <summary>Holds a content array and a selection, as bound table views show them.</summary>
	public class NSArrayController : NSObject
	{
		readonly NSMutableArray content = new NSMutableArray();
		int selection = -1;

		public NSObject Content { get { return content; } }

		public NSArray ArrangedObjects() { return new NSArray(Enumerable.Range(0, content.Count).Select(i => content[i])); }

		/// <summary>Index of the selected object, -1 when none (or when the content no longer holds it).</summary>
		public int SelectionIndex
		{
			get { return selection >= 0 && selection < content.Count ? selection : -1; }
			set { selection = value >= 0 && value < content.Count ? value : -1; }
		}

		public NSIndexSet SelectionIndexes
		{
			get { return SelectionIndex < 0 ? new NSIndexSet() : new NSIndexSet(SelectionIndex); }
		}

		/// <summary>Adds an object at the end and selects it.</summary>
		public void AddObject(NSObject obj)
		{
			content.Add(obj);
			selection = content.Count - 1;
		}

		/// <summary>Removes the object at index; the selection moves to the object now at that place, else the last one.</summary>
		public void RemoveAt(int index)
		{
			content.RemoveObject(index);
			if (selection >= content.Count)
				selection = content.Count - 1;
		}
	}
}
