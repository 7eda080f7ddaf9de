/*
 * Paints a Button through XPThemeManager when the application is themed, and falls back to the
 * standard Button painting when it is not or when themed drawing throws. The mouse handlers keep
 * two flags, pressed and hovering, and GetCurrentState combines them with Enabled, IsDefault and
 * the cursor position into one push button state. OnPaint uses that state for the theme
 * background, the content rectangle that holds the text, and the image. The theme data is opened
 * with the "BUTTON" class at the start of themed drawing and closed at its end within the same
 * paint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace TalviVel.Windows.Forms
{
	/// <summary>
	/// XP Themed Button Control
	/// </summary>
	[ToolboxItem(true), Browsable(true)]
	public class XpButton : Button
	{
		/// <summary>
		/// Set by OnMouseDown and cleared by OnMouseUp; together with m_MouseOver it selects the
		/// Pressed state and the one-pixel text shift.
		/// </summary>
		private bool m_MouseDown;
		/// <summary>
		/// Set on enter and cleared on leave; OnMouseMove also updates it from the reported pointer
		/// position.
		/// </summary>
		private bool m_MouseOver;
		/// <summary>
		/// Created for this control in the constructor and released in Dispose; every themed call
		/// in this class goes through it.
		/// </summary>
		private XPThemeManager m_Manager;

		/// <summary>
		/// Creates a new XpButton object
		/// </summary>
		public XpButton()
		{
			SetStyle(ControlStyles.Opaque, false);
			SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // SupportsTransparentBackColor allows a BackColor with alpha below 255, which is what
            // sends OnPaintBackground down the parent-background path.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);

			m_Manager = new XPThemeManager(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Manager != null)
			{
				m_Manager.Dispose();
			}
			m_Manager = null;

			base.Dispose (disposing);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// When the application is themed and BackColor is not fully opaque, the manager draws
			// the parent's background so that what lies behind shows through; otherwise standard
			// background painting runs and any exception it raises is discarded.
			if (!XPThemeManager.IsAppThemed || this.BackColor.A == 255)
			{
                try
                {
			        base.OnPaintBackground (e);
                }
                catch{ }
			}
			else
			{
				m_Manager.OpenThemeData ("BUTTON");
				m_Manager.DrawThemeParentBackground (e.Graphics, base.ClientRectangle);
				m_Manager.CloseThemeData ();
			}
		}

		/// <summary>
		/// Overrides Paint event
		/// </summary>
		/// <param name="e">PaintEvnet object</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			PushButtonStates state = PushButtonStates.Normal;
            Rectangle rect, rect2;
            Image image = this.Image;
			
            try
            {
			    if (XPThemeManager.IsAppThemed)
			    {
				    // The background goes down first so the theme part is drawn over it; the state
				    // computed here is then used for the background, the content rectangle and the
				    // image.
				    this.OnPaintBackground (e);
				    state = GetCurrentState ();

				    try
				    {
						m_Manager.OpenThemeData("BUTTON");
						m_Manager.DrawThemeBackground(e.Graphics,(int)BUTTON_PARTS.BP_PUSHBUTTON,(int)state,base.ClientRectangle,e.ClipRectangle);
						rect = m_Manager.GetThemeBackgroundContentRect(e.Graphics,(int)BUTTON_PARTS.BP_PUSHBUTTON,(int)state,base.ClientRectangle);
						// rect2 keeps the content rectangle before the press and image shifts, so
						// the focus frame below does not move with the text.
						rect2 = rect;
						StringFormat fmt = GetStringFormat();

						using (Brush brush = new SolidBrush(this.ForeColor))
						{
							// Pressed while hovering moves the text one pixel right and down; for
							// example, a content rectangle at (3,3) draws text from (4,4).
							if (m_MouseDown && m_MouseOver)
								rect.Offset(1, 1);

							// With the image and the text both left aligned, the text moves right
							// by the image width plus one (a 16-pixel image gives 17) so the two
							// do not overlap; the right-aligned case below mirrors this.
							if (
								image != null && (
								ImageAlign == ContentAlignment.BottomLeft
								|| ImageAlign == ContentAlignment.MiddleLeft
								|| ImageAlign == ContentAlignment.TopLeft
							)){
								if (
									this.TextAlign == ContentAlignment.BottomLeft
									|| this.TextAlign == ContentAlignment.MiddleLeft
									|| this.TextAlign == ContentAlignment.TopLeft
								)
								{
									rect.X += image.Width + 1;
								}
							}
							if (
								image != null && (
								ImageAlign == ContentAlignment.BottomRight
								|| ImageAlign == ContentAlignment.MiddleRight
								|| ImageAlign == ContentAlignment.TopRight
							)){
								if (
									this.TextAlign == ContentAlignment.BottomRight
									|| this.TextAlign == ContentAlignment.MiddleRight
									|| this.TextAlign == ContentAlignment.TopRight
								)
								{
									rect.X -= image.Width + 1;
								}
							}

							if (this.Enabled) 
							{
								e.Graphics.DrawString(this.Text, this.Font, brush, rect, fmt);
							}
							else
							{
								ControlPaint.DrawStringDisabled(e.Graphics, this.Text, this.Font, this.BackColor, rect, fmt);
							}

						}
						fmt.Dispose();

						//Draw the image
						if(this.Image != null)
						{
							PaintImage(e, (int)state);
						}
                    
						if (this.Focused) 
						{
							ControlPaint.DrawFocusRectangle(e.Graphics, rect2);
						}

						m_Manager.CloseThemeData();
				    }
				    catch (Exception ex)
				    {
					    // Written to the debug output, as a box shown from paint would make the button
					    // paint again and fail again; the theme is closed before standard painting.
					    System.Diagnostics.Debug.WriteLine(ex.ToString());
					    if (m_Manager.HasOpenTheme)
					    {
						    m_Manager.CloseThemeData();
					    }
					    base.OnPaint(e);
				    }
			    }
			    else
			    {
					// Without a theme, a Region other than an infinite one is reset to an infinite
					// region before the standard drawing runs; setting it makes the button paint
					// again, so an infinite one is left as it is.
					if (this.Region != null && !this.Region.IsInfinite(e.Graphics))
					{
						Region region = new Region();
						region.MakeInfinite();
						Region = region;
					}
				    base.OnPaint (e);
			    }
            }
            catch
            {
                // Any exception outside the inner try, for example from background painting or
                // GetCurrentState, also falls back to standard painting.
                base.OnPaint(e);
            }
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			m_MouseDown = false;
			base.OnMouseUp (mevent);
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			m_MouseDown = true;
			base.OnMouseDown (mevent);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			m_MouseOver = true;
			base.OnMouseEnter (e);
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_MouseOver = false;
			base.OnMouseLeave (e);
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs mevent)
		{
			base.OnMouseMove (mevent);
			// A move reported outside ClientRectangle clears the hover flag, so GetCurrentState
			// stops returning Pressed until the pointer comes back; the control is repainted only
			// when the flag changes.
			if (ClientRectangle.Contains(mevent.X, mevent.Y)) 
			{
				if (!m_MouseOver) 
				{
					m_MouseOver = true;
					Invalidate();
				}
			}
			else
			{
				if (m_MouseOver)
				{
					m_MouseOver = false;
					Invalidate();
				}
			}
		}

		private void PaintImage(PaintEventArgs pe, int state)
		{
            try
            {
			    // The image is placed inside the theme content rectangle for this state; for
			    // example, with content at (3,3) sized 80x24 and a 16x16 image, MiddleCenter gives
			    // X 3+(80-16)/2=35 and Y 3+(24-16)/2=7.
			    Rectangle rect = m_Manager.GetThemeBackgroundContentRect(pe.Graphics, (int)BUTTON_PARTS.BP_PUSHBUTTON, state, ClientRectangle);

			    switch(ImageAlign)
			    {
                    case ContentAlignment.BottomCenter:
				        rect.Y = rect.Bottom - Image.Height;
				        rect.X = rect.Left + (rect.Width - Image.Width)/2; 
				        break;
			        case ContentAlignment.BottomLeft:
				        rect.Y = rect.Bottom - Image.Height;
				        break;
			        case ContentAlignment.BottomRight:
				        rect.Y = rect.Bottom - Image.Height;
				        rect.X = rect.Right - Image.Width;
				        break;
			        case ContentAlignment.MiddleRight:
				        rect.Y = rect.Top + (rect.Height - Image.Height)/2; 
				        rect.X = rect.Right - Image.Width;
				        break;
			        case ContentAlignment.MiddleCenter:
				        rect.Y = rect.Top + (rect.Height - Image.Height)/2;
				        rect.X = rect.Left + (rect.Width - Image.Width)/2;
				        break;
			        case ContentAlignment.MiddleLeft:
				        rect.Y = rect.Top + (rect.Height-Image.Height)/2;
				        break;
			        case ContentAlignment.TopCenter:
				        rect.X = rect.Left + (rect.Width - Image.Width)/2; 
				        break;
			        case ContentAlignment.TopLeft:
				        break;
			        case ContentAlignment.TopRight:
				        rect.X = rect.Right - Image.Width;
				        break;
			    }
            
			    // Drawn at the rectangle's location at the image's own size; any exception is
			    // discarded so that OnPaint can go on to draw the focus rectangle and close the
			    // theme.
			    pe.Graphics.DrawImageUnscaled(Image, rect);
            }
            catch{}
		}

		/// <summary>
		/// Converts TextAlign into the horizontal Alignment and vertical LineAlignment, with Left
		/// or Top as Near, Center or Middle as Center, and Right or Bottom as Far; the caller
		/// disposes the result.
		/// </summary>
		private StringFormat GetStringFormat()
		{
			StringFormat sTmp = new StringFormat();
			
            switch (this.TextAlign)
			{
				case ContentAlignment.BottomCenter: 
					sTmp.Alignment = StringAlignment.Center;
					sTmp.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.BottomLeft: 
					sTmp.Alignment = StringAlignment.Near;
					sTmp.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.BottomRight: 
					sTmp.Alignment = StringAlignment.Far;
					sTmp.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.MiddleCenter: 
					sTmp.Alignment = StringAlignment.Center;
					sTmp.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.MiddleLeft: 
					sTmp.Alignment = StringAlignment.Near;
					sTmp.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.MiddleRight: 
					sTmp.Alignment = StringAlignment.Far;
					sTmp.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.TopCenter: 
					sTmp.Alignment = StringAlignment.Center;
					sTmp.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopLeft: 
					sTmp.Alignment = StringAlignment.Near;
					sTmp.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopRight: 
					sTmp.Alignment = StringAlignment.Far;
					sTmp.LineAlignment = StringAlignment.Near;
					break;
			}
			return sTmp;
		}

		private PushButtonStates GetCurrentState()
		{
			// Defaulted is overridden by Pressed or Hot, and both require the cursor inside the
			// client area in screen coordinates. For example, a hovered default button gives Hot.
			// If it is pressed and the pointer is dragged out, it stays Defaulted.
			PushButtonStates state = PushButtonStates.Normal;
			if (!Enabled) 
			{
				state = PushButtonStates.Disabled;
			}
			else
			{
				Rectangle crect = RectangleToScreen(ClientRectangle);
				if (IsDefault)
				{
					state = PushButtonStates.Defaulted;
				}
				if (m_MouseDown && m_MouseOver && crect.Contains(Control.MousePosition)) 
				{
					state = PushButtonStates.Pressed;
				}
				else if (m_MouseOver || m_MouseDown)
				{
					if (crect.Contains(Control.MousePosition))
						state = PushButtonStates.Hot;
				}
			}
			return state;
		}
	}
}
