using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace TalviVel.Windows.Forms
{
	/// <summary>
	/// XP Styled Groupbox
	/// </summary>
	[ToolboxItem(true), Browsable(true)]
	public class XpGroupBox : GroupBox
	{
		private XPThemeManager mgr;

		/// <summary>
		/// Creates a new XpGroupBox object
		/// </summary>
		public XpGroupBox() : base()
		{
			// User painting is set so OnPaint below draws the frame and caption.
			SetStyle(ControlStyles.DoubleBuffer |
				ControlStyles.SupportsTransparentBackColor |
				ControlStyles.UserPaint, true);

			mgr = new XPThemeManager(this);
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			if (!XPThemeManager.IsAppThemed || this.BackColor.A == 255)
			{
				base.OnPaintBackground (pe);
				return;
			}

			mgr.OpenThemeData ("BUTTON");
			mgr.DrawThemeParentBackground (pe.Graphics, base.ClientRectangle);
			mgr.CloseThemeData ();
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			if (XPThemeManager.IsAppThemed)
			{
				// The background is drawn first, so the frame and caption sit on the parent or
				// BackColor.
				this.OnPaintBackground(pe);
				GROUPBOX_STATES state = GROUPBOX_STATES.GBS_NORMAL;
				if (!Enabled) 
				{
					state = GROUPBOX_STATES.GBS_DISABLED;
				}

				try
				{
					mgr.OpenThemeData("BUTTON");
                    Rectangle rect = ClientRectangle;

					StringFormat sf = GetStringFormat();
					// A caption longer than the available width ends in an ellipsis.
					sf.Trimming = StringTrimming.EllipsisCharacter;

					// The horizontal alignment is always Near. Right-to-left placement is handled
					// by the format flag and by positioning textBounds manually.
					sf.Alignment = StringAlignment.Near;

					Rectangle captionArea = ClientRectangle;
					
					//Prepare text alignment
					captionArea.X += 8;
					// The caption area is inset 8px on each side, so the measured width is the
					// client width minus 16.
					captionArea.Width -= 16;

					if (RightToLeft == RightToLeft.Yes) {
						sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
					}

					//Calling Measure string with width constraints, don't need exact size
					SizeF size = pe.Graphics.MeasureString(Text, Font, captionArea.Size, sf);
					RectangleF textBounds;

					if (RightToLeft == RightToLeft.No) {
						textBounds = new RectangleF(new PointF(rect.Left + 8f, rect.Top), size);
					} else {
						// A right-to-left caption ends 8px from the right edge. With a width of
						// 200 and a caption 50 wide, it starts at X 142.
						textBounds = new RectangleF(new PointF(rect.Left + rect.Width - 8 - size.Width, rect.Top), size);
					}

					//Regions that will be drawn
					Rectangle rTopLeft = Rectangle.FromLTRB(rect.Left,
						rect.Top,
						(int)textBounds.Left,
						(int)textBounds.Bottom);

					// Three regions exclude the caption box, so the frame line is not drawn
					// through the text. Each region is clipped to the invalid area, and empty
					// regions are skipped.
					rTopLeft.Intersect(pe.ClipRectangle);

					Rectangle rTopRight = Rectangle.FromLTRB((int)textBounds.Right,
						rect.Top,
						rect.Right,
						(int)textBounds.Bottom);

					rTopRight.Intersect(pe.ClipRectangle);

					Rectangle rBottom = Rectangle.FromLTRB(rect.Left,
						(int)textBounds.Bottom,
						rect.Right,
						rect.Bottom);

					rBottom.Intersect(pe.ClipRectangle);

                    // The frame top moves down by half the font height so the top line runs
                    // through the middle of the caption. A 14px font gives a 7px shift.
                    rect.Y += Font.Height / 2;
                    rect.Height -= Font.Height / 2;

                    if (!rTopLeft.IsEmpty)
                    {
                        // The group box part is drawn over the full frame rectangle but clipped to one
                        // region, so separate calls join into one frame around the caption gap.
                        mgr.DrawThemeBackground(pe.Graphics, (int)BUTTON_PARTS.BP_GROUPBOX, (int)state, rect, rTopLeft);
                    }
                    if (!rTopRight.IsEmpty)
                    {
                        mgr.DrawThemeBackground(pe.Graphics, (int)BUTTON_PARTS.BP_GROUPBOX, (int)state, rect, rTopRight);
                    }
                    if (!rBottom.IsEmpty)
                    {
                        mgr.DrawThemeBackground(pe.Graphics, (int)BUTTON_PARTS.BP_GROUPBOX, (int)state, rect, rBottom);
                    }


                    if (Enabled)
                    {
                        using (Brush brush = new SolidBrush(ForeColor))
                        {
                            pe.Graphics.DrawString(Text, Font, brush, textBounds, sf);
                        }
                    }
                    else
                    {

                        ControlPaint.DrawStringDisabled(pe.Graphics, Text, Font, BackColor, textBounds, sf);
                    }

					mgr.CloseThemeData();
				
				}
				catch (Exception ex)
				{
					// Written to the debug output, as a box shown from paint would make the group box
					// paint again and fail again; the theme is closed before standard painting.
					System.Diagnostics.Debug.WriteLine(ex.ToString());
					if (mgr.HasOpenTheme)
					{
						mgr.CloseThemeData();
					}
					base.OnPaint(pe);
				}
			}
			else
			{
				base.OnPaint (pe);
			}
		}

		private StringFormat GetStringFormat()
		{
			return StringFormat.GenericDefault;
		}
	}
}
