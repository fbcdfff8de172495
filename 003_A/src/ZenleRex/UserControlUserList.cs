/*
 * Shows users from a manager object in a read-only grid, filtered by the field, match type and
 * keyword picked in the search box. Setting List stores the source and calls RefreshList, which
 * clears the grid, fetches all users into m_listUsers and adds a row for each user that passes
 * chkConditionSatisfied; the Search button and ReloadList rerun the same pass. Rows are mapped
 * back to user objects through the value in the colPvalName column, looked up in m_listUsers.
 * Double-click selection, selectedRow and setCellColor therefore depend on RefreshList having run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenleRex
{
using UserInfo = global::A.HLM;
using UserManager = global::A.DLM;
//UserList 用户列表控件
public partial class UserControlUserList : UserControl
{
	/// <summary>
	/// 选择用户
	/// </summary>
	public delegate void selectUser(UserInfo user);
	/// <summary>
	/// Multicast delegate built by the select event accessors; it is null while nobody subscribes,
	/// which the double-click handler checks before invoking.
	/// </summary>
	private selectUser selectHandle;
	// 用户来源
	private UserManager m_userManager;
	// 用户列表
	private List<UserInfo> m_listUsers;

	/// <summary>
	/// Constructor
	/// </summary>
	public UserControlUserList()
	{
		m_userManager = null;
		m_listUsers = null;
		InitializeComponent();
		// Must run after InitializeComponent, because InitializeLang overwrites the texts and
		// combo items that the designer code has just created.
		if (global::A.JRM.C == global::A.BLM.chinese)
		{
			InitializeLang();
		}

	}

	/// <summary>
	/// 改变默认语言支持
	/// </summary>
	private void InitializeLang()
	{
		groupBoxSearch.Text = StrRes.LblFilter;
		btnSearch.Text = StrRes.BtnSearch;
		label4.Text = StrRes.LblFindOptions;
		label5.Text = StrRes.LblMatch;
		label3.Text = StrRes.LblKeyWord;

		// The replacement lists must keep the same order and count, because chkConditionSatisfied
		// switches on SelectedIndex and not on the item text.
		comboBoxSearchType.Items.Clear();
		comboBoxSearchType.Items.AddRange(new object[] {
											StrRes.CmbFilterOutUsers,
											StrRes.CmbNotEqual,
											StrRes.CmbFilterIn,
											StrRes.CmbNotFilterIn,
											StrRes.CmbStartWith,
											StrRes.CmbEndWith});

		comboBoxCondition.Items.Clear();
		comboBoxCondition.Items.AddRange(new object[] {
											StrRes.CmbUsername,
											StrRes.CmbEmail,
											StrRes.CmbStatus,
											StrRes.CmbID,
											StrRes.CmbExpireDate});
	}

	/// <summary>
	/// 选择用户事件
	/// </summary>
	public event selectUser select
	{
		add
		{
			this.selectHandle = (selectUser)Delegate.Combine(this.selectHandle, value);
		}
		remove
		{
			this.selectHandle = (selectUser)Delegate.Remove(this.selectHandle, value);
		}
	}

	// 设置用户来源并刷新列表
	public UserManager List
	{
		set
		{
			// There is no getter; assigning null empties the grid, since RefreshList removes every
			// row and then skips loading.
			this.m_userManager = value;
			RefreshList();
		}
	}

	/// <summary>
	/// 双击列表区域时不做处理
	/// </summary>
	/// <param name="sender"></param>
	private void dataGridViewUserList_DoubleClick(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// 基于判断true或false的条件找到用户
	/// </summary>
	/// <param name="user"></param>
	/// <returns></returns>
	private bool chkConditionSatisfied(UserInfo user)
	{
		// If no match type, no field or no keyword is chosen, filtering is off and every user
		// passes.
		if (comboBoxSearchType.SelectedIndex == -1 || comboBoxCondition.SelectedIndex == -1 || textBoxKey.Text.Length == 0)
		{
			return true;
		}

		// The expiry rule matches the label the grid shows for the date (RefreshList), not the
		// stored date, so the keyword must be typed against that label text.
		string expDate = (user.K.Length <= 8) ? BasConst.neverExpire : BasConst.date;
		// The outer index is the match type in combo order (equals, not equal, contains, not
		// contain, starts, ends) and the inner index is the field (U, M, S, C as text, expiry
		// label); for example, type 2 with field 1 and keyword "abc" keeps users whose M contains
		// "abc". Any other index returns false.
		switch (comboBoxSearchType.SelectedIndex)
		{
			case 0:
				switch (comboBoxCondition.SelectedIndex)
				{
					case 0:
						return (user.U.Equals(textBoxKey.Text));
					case 1:
						return (user.M.Equals(textBoxKey.Text));
					case 2:
						return (user.S.Equals(textBoxKey.Text));
					case 3:
						// C is compared as text, so with Starts with and keyword "4" a user whose
						// C is 42 matches.
						return (Convert.ToString(user.C).Equals(textBoxKey.Text));
					case 4:
						return (expDate.Equals(textBoxKey.Text));
					default:
						return false;
				}
			case 1:
				switch (comboBoxCondition.SelectedIndex)
				{
					case 0:
						return (!user.U.Equals(textBoxKey.Text));
					case 1:
						return (!user.M.Equals(textBoxKey.Text));
					case 2:
						return (!user.S.Equals(textBoxKey.Text));
					case 3:
						return (!Convert.ToString(user.C).Equals(textBoxKey.Text));
					case 4:
						return (!expDate.Equals(textBoxKey.Text));
					default:
						return false;
				}
			case 2:
				switch (comboBoxCondition.SelectedIndex)
				{
					case 0:
						return (user.U.Contains(textBoxKey.Text));
					case 1:
						return (user.M.Contains(textBoxKey.Text));
					case 2:
						return (user.S.Contains(textBoxKey.Text));
					case 3:
						return (Convert.ToString(user.C).Contains(textBoxKey.Text));
					case 4:
						return (expDate.Contains(textBoxKey.Text));
					default:
						return false;
				}
			case 3:
				switch (comboBoxCondition.SelectedIndex)
				{
					case 0:
						return (!user.U.Contains(textBoxKey.Text));
					case 1:
						return (!user.M.Contains(textBoxKey.Text));
					case 2:
						return (!user.S.Contains(textBoxKey.Text));
					case 3:
						return (!Convert.ToString(user.C).Contains(textBoxKey.Text));
					case 4:
						return (!expDate.Contains(textBoxKey.Text));
					default:
						return false;
				}
			case 4:
				switch (comboBoxCondition.SelectedIndex)
				{
					case 0:
						return (user.U.StartsWith(textBoxKey.Text));
					case 1:
						return (user.M.StartsWith(textBoxKey.Text));
					case 2:
						return (user.S.StartsWith(textBoxKey.Text));
					case 3:
						return (Convert.ToString(user.C).StartsWith(textBoxKey.Text));
					case 4:
						return (expDate.StartsWith(textBoxKey.Text));
					default:
						return false;
				}
			case 5:
				switch (comboBoxCondition.SelectedIndex)
				{
					case 0:
						return (user.U.EndsWith(textBoxKey.Text));
					case 1:
						return (user.M.EndsWith(textBoxKey.Text));
					case 2:
						return (user.S.EndsWith(textBoxKey.Text));
					case 3:
						return (Convert.ToString(user.C).EndsWith(textBoxKey.Text));
					case 4:
						return (expDate.EndsWith(textBoxKey.Text));
					default:
						return false;
				}
		}
		return false;
	}

	// 在datagrid上显示UserList
	private void RefreshList()
	{
		try
		{
			// Rows are removed from the last one backwards, so each removal leaves the indices
			// still to be visited unchanged.
			for (int i = dataGridViewUserList.RowCount - 1; i >= 0; i--)
			{
				dataGridViewUserList.Rows.Remove(dataGridViewUserList.Rows[i]);
			}

			if (this.m_userManager != null)
			{
				// The whole list is fetched again on every refresh and filtered here; m_listUsers
				// keeps every user, including those the filter hides.
				this.m_listUsers = this.m_userManager.SE("");
				foreach (UserInfo user in this.m_listUsers)
					if (this.chkConditionSatisfied(user))
					{
						int index = dataGridViewUserList.Rows.Add();
						DataGridViewRow tr = dataGridViewUserList.Rows[index];
						tr.Cells[resUserCol.colNmName].Value = user.U;
						tr.Cells[resUserCol.coleMailName].Value = user.M;
						tr.Cells[resUserCol.colPvalName].Value = user.C;
						// Uses the same length test on K as expDate in chkConditionSatisfied, so
						// the filter and the grid show the same label.
						tr.Cells[resUserCol.colExpName].Value = (user.K.Length <= 8) ? BasConst.neverExpire : BasConst.date;
					}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// 重新加载列表
	/// </summary>
	public void ReloadList()
	{
		RefreshList();
	}

	private void btnSearch_Click(object sender, EventArgs e)
	{
		RefreshList();
	}

	/// <summary>
	/// 双击单元格时选择该行的用户
	/// </summary>
	/// <param name="sender"></param>
	private void dataGridViewUserList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
	{
		// A RowIndex of -1 means the header row, which selects nothing. If no user matches the
		// row's value, subscribers receive null.
		if (this.selectHandle != null && e.RowIndex >= 0)
		{
			this.selectHandle(getUserPerPval(Convert.ToInt32(dataGridViewUserList.Rows[e.RowIndex].Cells[resUserCol.colPvalName].Value)));
		}
	}

	/// <summary>
	/// 通过PVAL获取指派用户信息
	/// </summary>
	/// <param name="pVal"></param>
	/// <returns></returns>
	private UserInfo getUserPerPval(int pVal)
	{
		// A linear scan that returns the first user whose C equals pVal, so with duplicate values
		// the earliest wins; it returns null when nothing matches.
		foreach (UserInfo user in this.m_listUsers)
		{
			if (user.C == pVal)
			{
				return user;
			}
		}

		return null;
	}

	/// <summary>
	/// 获取列表被选择的时候
	/// </summary>
	public List<UserInfo> selectedRow
	{
		get
		{
			List<UserInfo> tmpList = new List<UserInfo>();

			// Adds one entry per selected row, in the order of the SelectedRows collection; an
			// entry is null when the lookup finds no user.
			foreach (DataGridViewRow row in dataGridViewUserList.SelectedRows)
			{
				tmpList.Add(getUserPerPval(Convert.ToInt32(dataGridViewUserList.Rows[row.Index].Cells[resUserCol.colPvalName].Value)));
			}

			return tmpList;

		}
	}

	/// <summary>
	/// 改变背景颜色
	/// </summary>
	/// <param name="index"></param>
	public void setCellColor(int index)
	{
		foreach (DataGridViewRow row in dataGridViewUserList.Rows)
		{
			// Only the first row whose value equals index is greyed, then the loop stops. The
			// selection colour is set as well so that the grey stays visible on a selected row.
			// RefreshList recreates the rows, which drops the colouring.
			if (Convert.ToInt32(dataGridViewUserList.Rows[row.Index].Cells[resUserCol.colPvalName].Value) == index)
			{
				row.DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
				row.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LightGray;
				break;
			}
		}
	}

	private void UserControlUserList_Resize(object sender, EventArgs e)
	{
		// Below 200 px the grid keeps its size. Otherwise only its height follows the control,
		// leaving 80 px for the search box above; for example, 340 becomes 260.
		if (this.Size.Height > 200)
		{
			dataGridViewUserList.Size = new System.Drawing.Size(dataGridViewUserList.Size.Width, this.Size.Height - 80);
		}
	}
}
}
