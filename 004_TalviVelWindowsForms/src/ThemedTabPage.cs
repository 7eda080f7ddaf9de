/*
 * Tab page that, while visual styles are on, paints its client area from the "TAB" theme class
 * through an XPThemeManager; otherwise it paints normally.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace TalviVel.Windows.Forms
{
	[ToolboxItem(true)]
	[Browsable(true)]
	public class ThemedTabPage : System.Windows.Forms.TabPage
	{
		private XPThemeManager mgr;
		
		public ThemedTabPage()
		{
			// Repaints the whole page on resize, so the themed background fits the new size.
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.mgr = new XPThemeManager(this);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if(XPThemeManager.IsAppThemed)
			{
				mgr.OpenThemeData("TAB");
				mgr.DrawThemeBackground(e.Graphics, 10, 1, this.ClientRectangle, e.ClipRectangle);
				mgr.CloseThemeData();
			}
			else
				base.OnPaintBackground (e);
		}
	}
}
