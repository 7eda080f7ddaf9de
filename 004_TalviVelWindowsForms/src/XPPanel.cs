/*
 * Panel that, while visual styles are on, paints the parent's themed background behind itself and
 * then runs the usual Paint handlers. The theme is opened and closed within each background paint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace TalviVel.Windows.Forms
{
	[ToolboxItem(true)]
	[Browsable(true)]
	public class XPPanel : System.Windows.Forms.Panel
	{
		private XPThemeManager mgr;

		public XPPanel()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
			this.mgr = new XPThemeManager(this);
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			// An opaque BackColor (alpha 255) or no visual styles takes the standard fill, so only
			// a partly transparent color shows the parent through.
			if (!XPThemeManager.IsAppThemed || this.BackColor.A == 255)
			{
				base.OnPaintBackground (pe);
				return;
			}

			mgr.OpenThemeData("BUTTON");
			mgr.DrawThemeParentBackground(pe.Graphics, this.ClientRectangle);
			mgr.CloseThemeData();
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			if(!XPThemeManager.IsAppThemed)
			{
				base.OnPaint(pe);
				return;
			}

			// When themed, the background is painted here, then base.OnPaint runs the Paint handlers.
			this.OnPaintBackground(pe);
			base.OnPaint(pe);
		}

	}
}
