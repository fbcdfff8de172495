using System;
using System.Collections.Generic;
using MonoMac.Foundation;
using MonoMac.AppKit;
using ZenleRex.Forms;
using ZenleRex.Graphics;

namespace ElbeNor
{
	/// <summary>
	/// The tabs of a form set (federal schedules or provincial forms) in a tab view of the editor:
	/// the form sets add their pages here, and each page is listed in the forms explorer.
	/// </summary>
	public class TabGroupManager : TabPageColInterface
	{
		private readonly NSTabView _tabView;
		private readonly FormsExplorer _explorer;
		private readonly bool _federal;
		private readonly List<TabPageInterface> _pages = new List<TabPageInterface>();

		public TabGroupManager(NSTabView tabView, FormsExplorer explorer, bool federal)
		{
			_tabView = tabView;
			_explorer = explorer;
			_federal = federal;
			foreach (NSTabViewItem item in _tabView.Items)
				_tabView.Remove(item);
		}

		public TabPageInterface CreatePage(string name, TaxFormPage tfp)
		{
			return new TabPage(name, new TaxFormScrollableCanves(tfp));
		}

		public TabPageInterface CreatePage(string name, TaxFormPage[] tps)
		{
			return new TabPage(name, new TaxFormScrollableCanves(tps));
		}

		public TabPageInterface Add(TabPageInterface value)
		{
			_pages.Add(value);
			_tabView.Add((NSTabViewItem)value.Control);
			if (_federal)
				_explorer.AddFedForm(value.Name, value.Title);
			else
				_explorer.AddProvForm(value.Name, value.Title);
			return value;
		}

		public TabPageInterface Get(string name)
		{
			return _pages.Find(p => p.Name == name);
		}

		public TabPageInterface Get(int indx)
		{
			return _pages[indx];
		}

		public void UpdateLanguage(bool isFrensh)
		{
			foreach (TabPageInterface p in _pages)
				p.Reset();
		}

		public void Remove(TabPageInterface value)
		{
			_pages.Remove(value);
			_tabView.Remove((NSTabViewItem)value.Control);
			if (_federal)
				_explorer.RemoveFedForm(value.Name);
			else
				_explorer.RemoveProvForm(value.Name);
		}

		public bool Remove(string name)
		{
			TabPageInterface p = Get(name);
			if (p == null)
				return false;
			Remove(p);
			return true;
		}

		public int Count
		{
			get { return _pages.Count; }
		}

		/// <summary>Shows the tab of a form.</summary>
		public void GoToControl(string name)
		{
			TabPageInterface p = Get(name);
			if (p != null)
			{
				_tabView.Select((NSTabViewItem)p.Control);
				p.Selected = true;
			}
		}

		/// <summary>One tab: a scrollable canvas of the form's pages.</summary>
		private class TabPage : TabPageInterface
		{
			private readonly NSTabViewItem _item;
			private readonly TaxFormScrollableCanves _canvas;
			private TabPageCallbackInterface _callBack;

			public TabPage(string name, TaxFormScrollableCanves canvas)
			{
				_canvas = canvas;
				_item = new NSTabViewItem(new NSString(name));
				_item.Label = name;
				_item.View = canvas;
				Name = name;
			}

			public void InitCallBack(TabPageCallbackInterface callBack)
			{
				_callBack = callBack;
			}

			public object Tag { get; set; }

			public object Control
			{
				get { return _item; }
			}

			public string Name { get; set; }

			public string Title
			{
				get { return _item.Label; }
			}

			public bool Selected
			{
				set
				{
					if (value && _callBack != null)
					{
						_callBack.OnEnter(this);
						_callBack.OnGotFocus(this);
					}
				}
			}

			public void PreReset()
			{
			}

			public void Reset()
			{
				foreach (TaxFormPage p in _canvas.Pages)
					p.Reload();
				if (_callBack != null)
					_callBack.OnRepaint(this);
			}
		}
	}
}
