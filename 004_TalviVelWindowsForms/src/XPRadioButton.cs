/*
 * Radio button that, while visual styles are on, draws its own glyph, text and image through an
 * XPThemeManager, and otherwise falls back to standard painting. The mouse handlers keep two
 * flags, pressed and hovering, and request repaints. OnPaint combines those flags with Checked and
 * Enabled into a RADIOBUTTON_STATES value, which selects the glyph. Layout runs in a fixed order:
 * the glyph is placed by CheckAlign, the text rectangle is moved clear of a glyph or image on the
 * same side, and then the image is placed by ImageAlign. Theme data is opened and closed within
 * each paint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace TalviVel.Windows.Forms
{
	[ToolboxItem(true)]
	[Browsable(true)]
	public class XPRadioButton : System.Windows.Forms.RadioButton
	{
		private XPThemeManager mgr;
		/// <summary>
		/// Set by OnMouseDown and cleared by OnMouseUp; together with mouseOver it chooses between
		/// the pressed and hot states.
		/// </summary>
		private bool mouseDown = false;
		/// <summary>
		/// Set on enter and cleared on leave; OnMouseMove also keeps it in step when moves outside
		/// the client area still reach the control, as during a press.
		/// </summary>
		private bool mouseOver = false;

		public XPRadioButton()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
			this.mgr = new XPThemeManager(this);
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			if(!XPThemeManager.IsAppThemed || this.BackColor.A == 255)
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
			RADIOBUTTON_STATES state = RADIOBUTTON_STATES.RBS_CHECKEDNORMAL;
			if(XPThemeManager.IsAppThemed)
			{
				this.OnPaintBackground(pe);

				// Disabled takes priority over mouse state. Pressed needs both flags, while either
				// flag alone gives hot, so a press dragged outside the button shows hot. Example:
				// checked, enabled, mouseDown true and mouseOver false give RBS_CHECKEDHOT.
				if(this.Checked)
				{
					if(!this.Enabled)
					{
						state = RADIOBUTTON_STATES.RBS_CHECKEDDISABLED;
					}
					else if(mouseOver && mouseDown)
					{
						state = RADIOBUTTON_STATES.RBS_CHECKEDPRESSED;
					}
					else if(mouseOver || mouseDown)
					{
						state = RADIOBUTTON_STATES.RBS_CHECKEDHOT;
					}
					else
					{
						state = RADIOBUTTON_STATES.RBS_CHECKEDNORMAL;
					}
				}
				else
				{
					if(!this.Enabled)
					{
						state = RADIOBUTTON_STATES.RBS_UNCHECKEDDISABLED;
					}
					else if(mouseOver && mouseDown)
					{
						state = RADIOBUTTON_STATES.RBS_UNCHECKEDPRESSED;
					}
					else if(mouseOver || mouseDown)
					{
						state = RADIOBUTTON_STATES.RBS_UNCHECKEDHOT;
					}
					else
					{
						state = RADIOBUTTON_STATES.RBS_UNCHECKEDNORMAL;
					}
				}

				try
				{
					mgr.OpenThemeData("BUTTON");
					mgr.DrawThemeParentBackground(pe.Graphics, this.ClientRectangle);

					// Asks the theme for the glyph's drawn size and places a rectangle of that
					// size by CheckAlign; the same rectangle later offsets the text and the image.
					Rectangle radioRect = GetBackgroundRectangle(mgr.GetThemePartSize(pe.Graphics, (int)BUTTON_PARTS.BP_RADIOBUTTON, (int)state, this.ClientRectangle, ThemeSize.TS_DRAW));
					mgr.DrawThemeBackground(pe.Graphics, (int)BUTTON_PARTS.BP_RADIOBUTTON, (int)state, radioRect, pe.ClipRectangle);
					
					// The text starts from the theme's content rectangle for the glyph part over
					// the whole client area. The steps below shift only its X, so its width stays
					// as the theme gave it.
					Rectangle textRect = mgr.GetThemeBackgroundContentRect(pe.Graphics, (int)BUTTON_PARTS.BP_RADIOBUTTON, (int)state, this.ClientRectangle);
					// Glyph and text both on the left: the text begins one pixel past the glyph.
					// Example: a 13-pixel glyph at X 0 has Right 13, so textRect.X becomes 14.
					if (this.CheckAlign == ContentAlignment.BottomLeft || this.CheckAlign == ContentAlignment.MiddleLeft || this.CheckAlign == ContentAlignment.TopLeft)
					{
						if (this.TextAlign == ContentAlignment.BottomLeft || this.TextAlign == ContentAlignment.MiddleLeft || this.TextAlign == ContentAlignment.TopLeft)
						{
							textRect.X = radioRect.Right + 1;
						}
					}

					// Glyph and text both on the right: the text moves left by the glyph width
					// plus one. A centered check or centered text gets no shift.
					if (this.CheckAlign == ContentAlignment.BottomRight || this.CheckAlign == ContentAlignment.MiddleRight || this.CheckAlign == ContentAlignment.TopRight)
					{
						if (this.TextAlign == ContentAlignment.BottomRight || this.TextAlign == ContentAlignment.MiddleRight || this.TextAlign == ContentAlignment.TopRight)
						{
							textRect.X -= radioRect.Width + 1;
						}
					}

					// A left-side image with left text pushes the text a further image width plus
					// one, added to the glyph shift above, so the text follows both glyph and
					// image.
					if (this.Image != null && (this.ImageAlign == ContentAlignment.BottomLeft || this.ImageAlign == ContentAlignment.MiddleLeft || this.ImageAlign == ContentAlignment.TopLeft))
					{
						if (this.TextAlign == ContentAlignment.BottomLeft || this.TextAlign == ContentAlignment.MiddleLeft || this.TextAlign == ContentAlignment.TopLeft)
						{
							textRect.X += this.Image.Width + 1;
						}
					}

					// Mirror case on the right: the text moves left by the image width plus one.
					if (this.Image != null && (this.ImageAlign == ContentAlignment.BottomRight || this.ImageAlign == ContentAlignment.MiddleRight || this.ImageAlign == ContentAlignment.TopRight))
					{
						if (this.TextAlign == ContentAlignment.BottomRight || this.TextAlign == ContentAlignment.MiddleRight || this.TextAlign == ContentAlignment.TopRight)
						{
							textRect.X -= this.Image.Width + 1;
						}
					}

					// Lines the text up inside textRect according to TextAlign; it is disposed
					// once the text is drawn.
					StringFormat sf = this.GetStringFormat();

					using(Brush brush = new SolidBrush(this.ForeColor))
					{
						if(Enabled)
						{
							pe.Graphics.DrawString(this.Text, this.Font, brush, textRect, sf);
						}
						else
						{
							// Disabled text takes the library's disabled look, derived from
							// BackColor rather than ForeColor.
							ControlPaint.DrawStringDisabled(pe.Graphics, this.Text, this.Font, this.BackColor, textRect, sf);
						}
					}
					sf.Dispose();
					if(this.Image != null)
					{
						// The image is drawn after the text, so it lies on top where the two
						// overlap; it receives the glyph rectangle so it can step past the glyph.
						this.PaintImage(pe, (int)state, radioRect);
					}
					// If drawing throws, the catch below closes the theme.
					mgr.CloseThemeData();
				}
				catch(Exception ex)
				{
					// Writes the full exception text to the debug output, as a box shown from paint
					// would make the button paint again and fail again, then falls back to standard
					// painting.
					System.Diagnostics.Debug.WriteLine(ex.ToString());
					// Closes the theme only if HasOpenTheme reports it still open, since the throw
					// may come before OpenThemeData succeeded or from CloseThemeData itself.
					if(mgr.HasOpenTheme)
					{
						mgr.CloseThemeData();
					}
					base.OnPaint(pe);
				}
			}
			else
			{
				// A Region other than an infinite one is reset to an infinite one; setting it makes
				// the button paint again, so an infinite one is left as it is.
				if(this.Region != null && !this.Region.IsInfinite(pe.Graphics))
				{
					Region region = new Region();
					region.MakeInfinite();
					this.Region = region;
				}
				base.OnPaint (pe);
			}
		}

		/// <summary>
		/// Places the image inside the theme's content rectangle by ImageAlign, then steps it past
		/// the glyph when both are on the same side; target is the glyph rectangle.
		/// </summary>
		private void PaintImage(PaintEventArgs pe, int state, Rectangle target)
		{
			Rectangle imageArea = mgr.GetThemeBackgroundContentRect(pe.Graphics, (int)BUTTON_PARTS.BP_RADIOBUTTON, state, this.ClientRectangle);
			switch(this.ImageAlign)
			{
				case ContentAlignment.TopLeft:
					break;
				case ContentAlignment.TopCenter:
					// Centering uses integer division. Example: a content area 80 wide at Left 20
					// with a 16-pixel image gives X = 20 + 32 = 52. An image wider than the area
					// gets a negative offset and spills past both edges.
					imageArea.X = imageArea.Left + (imageArea.Width - this.Image.Width) / 2;
					break;
				case ContentAlignment.TopRight:
					imageArea.X = imageArea.Right - this.Image.Width;
					break;
				case ContentAlignment.MiddleLeft:
					imageArea.Y = imageArea.Top + (imageArea.Height - this.Image.Height) / 2;
					break;
				case ContentAlignment.MiddleCenter:
					imageArea.Y = imageArea.Top + (imageArea.Height - this.Image.Height) / 2;
					imageArea.X = imageArea.Left + (imageArea.Width - this.Image.Width) / 2;
					break;
				case ContentAlignment.MiddleRight:
					imageArea.Y = imageArea.Top + (imageArea.Height - this.Image.Height) / 2;
					imageArea.X = imageArea.Right - this.Image.Width;
					break;
				case ContentAlignment.BottomLeft:
					imageArea.Y = imageArea.Bottom - this.Image.Height;
					break;
				case ContentAlignment.BottomCenter:
					imageArea.Y = imageArea.Bottom - this.Image.Height;
					imageArea.X = imageArea.Left + (imageArea.Width - this.Image.Width) / 2;
					break;
				case ContentAlignment.BottomRight:
					imageArea.Y = imageArea.Bottom - this.Image.Height;
					imageArea.X = imageArea.Right - this.Image.Width;
					break;
			}
			// Same-side shift as for the text: a left glyph 13 wide moves a left-aligned image 14
			// pixels right. Centered alignments get no shift.
			if(this.CheckAlign == ContentAlignment.BottomLeft || this.CheckAlign == ContentAlignment.MiddleLeft || this.CheckAlign == ContentAlignment.TopLeft)
			{
				if(this.ImageAlign == ContentAlignment.BottomLeft || this.ImageAlign == ContentAlignment.MiddleLeft || this.ImageAlign == ContentAlignment.TopLeft)
				{
					imageArea.X += target.Width + 1;
				}
			}
			if(this.CheckAlign == ContentAlignment.BottomRight || this.CheckAlign == ContentAlignment.MiddleRight || this.CheckAlign == ContentAlignment.TopRight)
			{
				if(this.ImageAlign == ContentAlignment.BottomRight || this.ImageAlign == ContentAlignment.MiddleRight || this.ImageAlign == ContentAlignment.TopRight)
				{
					imageArea.X -= target.Width + 1;
				}
			}

			// Only the rectangle's location is used; the image is drawn at its own size.
			pe.Graphics.DrawImageUnscaled(this.Image, imageArea);
		}

		/// <summary>
		/// No Invalidate here, unlike the enter and leave handlers, so the pressed look shows on
		/// whatever repaint comes next.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			mouseDown = false;
			base.OnMouseUp (mevent);
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			mouseDown = true;
			base.OnMouseDown (mevent);
		}

		/// <summary>
		/// Repaints at once so the hot state appears as soon as the pointer enters.
		/// </summary>
		protected override void OnMouseEnter(EventArgs eventargs)
		{
			mouseOver = true;
			base.OnMouseEnter (eventargs);
			this.Invalidate();
		}

		protected override void OnMouseLeave(EventArgs eventargs)
		{
			mouseOver = false;
			base.OnMouseLeave (eventargs);
			this.Invalidate();
		}

		/// <summary>
		/// Maps each of the nine ContentAlignment values to a horizontal and a vertical
		/// StringAlignment; the caller owns the result and disposes it.
		/// </summary>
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
			// Near means top or left and Far means bottom or right; BottomRight, for example,
			// gives Far and Far. A value outside the nine keeps the StringFormat default of Near
			// and Near.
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

		/// <summary>
		/// Returns a rectangle of the given size that starts at the client origin (0,0) and is then
		/// moved by CheckAlign; TopLeft keeps the origin.
		/// </summary>
		private Rectangle GetBackgroundRectangle(Size size)
		{
			Rectangle targetRect = new Rectangle(new Point(0,0), size);
			switch(this.CheckAlign)
			{
				case ContentAlignment.TopLeft:
					break;
				case ContentAlignment.TopCenter:
					targetRect.X = targetRect.Left + (this.ClientRectangle.Width - size.Width)/2;
					break;
				case ContentAlignment.TopRight:
					// Flush right: a client width of 100 and a 13-pixel glyph give X = 87.
					targetRect.X = this.ClientRectangle.Right - size.Width;
					break;
				case ContentAlignment.MiddleLeft:
					// Vertical centering uses integer division: a client height of 20 and a glyph
					// of 13 give Y = (20 - 13) / 2 = 3.
					targetRect.Y = targetRect.Top + (this.ClientRectangle.Height - size.Height)/2;
					break;
				case ContentAlignment.MiddleCenter:
					targetRect.Y = targetRect.Top + (this.ClientRectangle.Height - size.Height)/2;
					targetRect.X = targetRect.Left + (this.ClientRectangle.Width - size.Width)/2;
					break;
				case ContentAlignment.MiddleRight:
					targetRect.Y = targetRect.Top + (this.ClientRectangle.Height - size.Height)/2;
					targetRect.X = this.ClientRectangle.Right - size.Width;
					break;
				case ContentAlignment.BottomLeft:
					targetRect.Y = this.ClientRectangle.Bottom - size.Height;
					break;
				case ContentAlignment.BottomCenter:
					targetRect.Y = this.ClientRectangle.Bottom - size.Height;
					targetRect.X = targetRect.Left + (this.ClientRectangle.Width - size.Width)/2;
					break;
				case ContentAlignment.BottomRight:
					targetRect.Y = this.ClientRectangle.Bottom - size.Height;
					targetRect.X = this.ClientRectangle.Right - size.Width;
					break;
			}
			return targetRect;
		}

		/// <summary>
		/// The base handler runs first. The flag changes and a repaint is requested only when
		/// hovering actually flips, so moves within the button cause no extra paints.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs mevent)
		{
			base.OnMouseMove (mevent);
			if(this.ClientRectangle.Contains(mevent.X, mevent.Y))
			{
				if(!mouseOver)
				{
					mouseOver = true;
					this.Invalidate();
				}
			}
			else
			{
				if(mouseOver)
				{
					mouseOver = false;
					this.Invalidate();
				}
			}
		}

	}
}
