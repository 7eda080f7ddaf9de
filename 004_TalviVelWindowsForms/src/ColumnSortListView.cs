using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace TalviVel.Windows.Forms
{
	/// <summary>
	/// List view whose rows sort by the text of the column whose header is clicked; a second
	/// click on the same column reverses the order.
	/// </summary>
	[ToolboxItem(true)]
	public class ColumnSortListView : ListView
	{
		#region Fields
		private int m_SortColumn = -1;
		private SortOrder m_SortOrder = SortOrder.None;
		#endregion

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			if (e.Column == m_SortColumn)
			{
				m_SortOrder = (m_SortOrder == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
			}
			else
			{
				m_SortColumn = e.Column;
				m_SortOrder = SortOrder.Ascending;
			}
			this.ListViewItemSorter = new ColumnComparer(m_SortColumn, m_SortOrder);
			this.Sort();
			base.OnColumnClick(e);
		}

		/// <summary>
		/// Compares two rows by the text of one column; a row without that column counts as empty.
		/// </summary>
		private sealed class ColumnComparer : IComparer
		{
			private int m_Column;
			private SortOrder m_Order;

			public ColumnComparer(int column, SortOrder order)
			{
				m_Column = column;
				m_Order = order;
			}

			public int Compare(object x, object y)
			{
				int result = String.Compare(GetText((ListViewItem)x), GetText((ListViewItem)y), StringComparison.CurrentCultureIgnoreCase);
				return (m_Order == SortOrder.Descending) ? -result : result;
			}

			private string GetText(ListViewItem item)
			{
				return (m_Column < item.SubItems.Count) ? item.SubItems[m_Column].Text : String.Empty;
			}
		}
	}
}
