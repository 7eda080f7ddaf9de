using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace TalviVel.Windows.Forms
{
	/// <summary>
	/// Label that paints its own text over the parent's themed background when visual styles are
	/// on, so a translucent BackColor shows what lies beneath.
	/// </summary>
	[ToolboxItem(true)]
	[Browsable(true)]
	public class XPLabel : System.Windows.Forms.Label
	{
		private XPThemeManager mgr;
			
		public XPLabel()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
			this.mgr = new XPThemeManager(this);
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			// Only a BackColor with alpha below 255 needs the parent painted underneath; opaque
			// colours and unthemed apps use the standard fill.
			if (!XPThemeManager.IsAppThemed || this.BackColor.A == 255)
			{
				base.OnPaintBackground (pe);
				return;
			}

			mgr.OpenThemeData("BUTTON");
			// The BUTTON theme handle is opened just for this call and closed straight after, so
			// no handle outlives the paint.
			mgr.DrawThemeParentBackground(pe.Graphics, this.ClientRectangle);
			mgr.CloseThemeData();
		}


		protected override void OnPaint(PaintEventArgs pe)
		{
			if(XPThemeManager.IsAppThemed)
			{
				// The background is painted here by hand, so the text drawn after it lands on top.
				this.OnPaintBackground(pe);
	
				try
				{
					StringFormat sf = this.GetStringFormat();
					using(Brush brush = new SolidBrush(this.ForeColor))
					{
						if(Enabled)
						{
							pe.Graphics.DrawString(this.Text, this.Font, brush, this.ClientRectangle, sf);
						}
						else
						{
							ControlPaint.DrawStringDisabled(pe.Graphics, this.Text, this.Font, this.BackColor, this.ClientRectangle, sf);
						}
					}
					sf.Dispose();
				}
				catch(Exception)
				{
					// Any failure while drawing falls back to the standard label painting, so the
					// control still shows its text.
					base.OnPaint(pe);
				}
			}
			else
			{
				// With styles off, a Region other than an infinite one is reset to an infinite one
				// before standard painting; setting it makes the label paint again, so an infinite
				// one is left as it is.
				if(this.Region != null && !this.Region.IsInfinite(pe.Graphics))
				{
					Region region = new Region();
					region.MakeInfinite();
					this.Region = region;
				}
				base.OnPaint (pe);
			}
		}
		
		private StringFormat GetStringFormat()
		{
//			HORIZONTAL TEXT ORIENTATION VALUES
//					
//			DT_LEFT 
//			The text is left-aligned.
//			
//			DT_CENTER 
//			The text is centered horizontally.
//			
//			DT_RIGHT 
//			The text is right-aligned.
//			
//			VERTICAL TEXT ORIENTATION
//			
//			DT_TOP 
//			Vertical alignment: Top-aligns text on a single line only.
//			
//			DT_VCENTER 
//			Vertical alignment: Centers single line text.
//			
//			DT_BOTTOM 
//			Vertical alignment: Bottom-aligns text on a single line only.

			StringFormat sf = new StringFormat();
			// A TextAlign outside these nine cases leaves the default format, which is
			// near-aligned both ways.
			switch(this.TextAlign)
			{
				case ContentAlignment.BottomCenter: // DT_BOTTOM | DT_CENTER | DT_SINGLELINE
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.BottomLeft: // DT_BOTTOM | DT_LEFT | DT_SINGLELINE
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.BottomRight: // DT_BOTTOM | DT_RIGHT | DT_SINGLELINE
					sf.Alignment = StringAlignment.Far;
					sf.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.MiddleCenter: // DT_CENTER | DT_SINGLELINE | DT_VCENTER
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.MiddleLeft: // DT_LEFT | DT_SINGLELINE | DT_VCENTER
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.MiddleRight: // DT_RIGHT | DT_SINGLELINE | DT_VCENTER
					sf.Alignment = StringAlignment.Far;
					sf.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.TopCenter: // DT_CENTER | DT_SINGLELINE | DT_TOP
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopLeft: // DT_LEFT | DT_SINGLELINE | DT_TOP
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopRight: // DT_RIGHT | DT_SINGLELINE | DT_TOP
					sf.Alignment = StringAlignment.Far;
					sf.LineAlignment = StringAlignment.Near;
					break;
			}
			return sf;
		}
	}
}
