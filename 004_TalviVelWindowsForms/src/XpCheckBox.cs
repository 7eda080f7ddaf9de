/*
 * Paints a CheckBox through XPThemeManager when the application is themed, and falls back to
 * standard painting otherwise or when themed drawing throws. OnPaint turns CheckState, Enabled and
 * the pressed and hover flags kept by the mouse handlers into one checkbox theme state. It asks
 * the theme for the box's drawn size, places the box by CheckAlign through GetBackgroundRectangle,
 * and moves the text rectangle away from the box and the image. The text is drawn next, then the
 * image through PaintImage, which is given the box rectangle so that it can keep clear of the box.
 * The "BUTTON" theme data is opened and closed within one paint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace TalviVel.Windows.Forms
{
	/// <summary>
	/// XP Themed Checkbox Class
	/// </summary>
	[ToolboxItem(true), Browsable(true)]
	public class XpCheckBox : CheckBox
	{
		/// <summary>
		/// Created for this control in the constructor; every themed call in this class goes
		/// through it.
		/// </summary>
		private XPThemeManager mgr;
        /// <summary>
        /// Set by OnMouseDown and cleared by OnMouseUp; used only to choose the pressed and hot
        /// theme states.
        /// </summary>
        private bool mouseDown;
        /// <summary>
        /// Set on enter and cleared on leave; OnMouseMove also updates it from the reported pointer
        /// position.
        /// </summary>
        private bool mouseOver;

		/// <summary>
		/// Creates a new XpCheckBox object
		/// </summary>
		public XpCheckBox() : base()
		{
			// SupportsTransparentBackColor allows a BackColor with alpha below 255, which is what
			// makes OnPaintBackground draw the parent's background through the theme.
			SetStyle(ControlStyles.AllPaintingInWmPaint |
				ControlStyles.SupportsTransparentBackColor, true);

			mgr = new XPThemeManager(this);
		}

        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            // An opaque BackColor or an unthemed application uses the standard background;
            // otherwise the parent background shows through the translucent color.
            if (!XPThemeManager.IsAppThemed || this.BackColor.A == 255)
            {
                base.OnPaintBackground(pe);
                return;
            }

            mgr.OpenThemeData("BUTTON");
            mgr.DrawThemeParentBackground(pe.Graphics, base.ClientRectangle);
            mgr.CloseThemeData();
        }

		protected override void OnPaint(PaintEventArgs pe)
		{
            // This starting value stays only if CheckState matches none of the cases below,
            // because each case assigns its own state.
            CHECKBOX_STATES state = CHECKBOX_STATES.CBS_MIXEDDISABLED; 

			if (XPThemeManager.IsAppThemed)
			{
				this.OnPaintBackground(pe);

                // Each branch tests the same way: disabled first, then pressed and hovering gives
                // pressed, either flag alone gives hot, and otherwise normal. Disabled therefore
                // wins even during a press; for example, a checked, enabled box under the pointer
                // but not pressed gives CBS_CHECKEDHOT.
                switch (this.CheckState)
                {
                    case (CheckState.Checked):
                        if (!this.Enabled)
                        {
                            state = CHECKBOX_STATES.CBS_CHECKEDDISABLED;
                        }
                        else if (mouseOver && mouseDown)
                        {
                            state = CHECKBOX_STATES.CBS_CHECKEDPRESSED;
                        }
                        else if (mouseOver || mouseDown)
                        {
                            state = CHECKBOX_STATES.CBS_CHECKEDHOT;
                        }
                        else
                        {
                            state = CHECKBOX_STATES.CBS_CHECKEDNORMAL;
                        }
                        break;
                    case (CheckState.Unchecked):
                        if (!this.Enabled)
                        {
                            state = CHECKBOX_STATES.CBS_UNCHECKEDDISABLED;
                        }
                        else if (mouseOver && mouseDown)
                        {
                            state = CHECKBOX_STATES.CBS_UNCHECKEDPRESSED;
                        }
                        else if (mouseOver || mouseDown)
                        {
                            state = CHECKBOX_STATES.CBS_UNCHECKEDHOT;
                        }
                        else
                        {
                            state = CHECKBOX_STATES.CBS_UNCHECKEDNORMAL;
                        }
                        break;
                    case (CheckState.Indeterminate):
                        if (!this.Enabled)
                        {
                            state = CHECKBOX_STATES.CBS_MIXEDDISABLED;
                        }
                        else if (mouseOver && mouseDown)
                        {
                            state = CHECKBOX_STATES.CBS_MIXEDPRESSED;
                        }
                        else if (mouseOver || mouseDown)
                        {
                            state = CHECKBOX_STATES.CBS_MIXEDHOT;
                        }
                        else
                        {
                            state = CHECKBOX_STATES.CBS_MIXEDNORMAL;
                        }
                        break;
                }

                try
                {
                    mgr.OpenThemeData("BUTTON");
                    mgr.DrawThemeParentBackground(pe.Graphics, base.ClientRectangle);

                    // The check box part is measured at its drawn size and placed by CheckAlign. The
                    // box keeps its theme size and is not stretched to the client area.
                    Rectangle backgroundRectangle = GetBackgroundRectangle(mgr.GetThemePartSize(pe.Graphics, (int)BUTTON_PARTS.BP_CHECKBOX, (int)state, base.ClientRectangle, ThemeSize.TS_DRAW));

                    mgr.DrawThemeBackground(pe.Graphics, (int)BUTTON_PARTS.BP_CHECKBOX, (int)state, backgroundRectangle, pe.ClipRectangle);
                    // The text layout starts from the content rectangle of the whole client area;
                    // the box is not cut out of it, so the adjustments below move the text clear
                    // of the box and the image.
                    Rectangle  rect = mgr.GetThemeBackgroundContentRect(pe.Graphics, (int)BUTTON_PARTS.BP_CHECKBOX, (int)state, base.ClientRectangle);

                    // With the check and the text both left aligned, the text's left edge is set
                    // one pixel past the box; for example, a 13-pixel box at X 0 starts the text
                    // at 14. It is assigned, not added, so the content rectangle's own left edge
                    // is replaced.
                    if (
                        CheckAlign == ContentAlignment.BottomLeft
                        || CheckAlign == ContentAlignment.MiddleLeft
                        || CheckAlign == ContentAlignment.TopLeft
                    ){
                        if (
                            TextAlign == ContentAlignment.BottomLeft
                            || TextAlign == ContentAlignment.MiddleLeft
                            || TextAlign == ContentAlignment.TopLeft
                        )
                        {
                            rect.X = backgroundRectangle.Right + 1;
                        }
                    }
                    // With the check and the text both right aligned, the text rectangle moves
                    // left by the box width plus one, such as 14 pixels for a 13-pixel box.
                    if (
                        CheckAlign == ContentAlignment.BottomRight
                        || CheckAlign == ContentAlignment.MiddleRight
                        || CheckAlign == ContentAlignment.TopRight
                    ){
                        if (
                            TextAlign == ContentAlignment.BottomRight
                            || TextAlign == ContentAlignment.MiddleRight
                            || TextAlign == ContentAlignment.TopRight
                        )
                        {
                            rect.X -= backgroundRectangle.Width + 1;
                        }
                    }

                    // A left image with left text adds the image width plus one on top of any box
                    // shift; for example, a 13-pixel box and a 16-pixel image move the text from
                    // 14 to 31.
                    if (
                        Image != null && (
                        ImageAlign == ContentAlignment.BottomLeft
                        || ImageAlign == ContentAlignment.MiddleLeft
                        || ImageAlign == ContentAlignment.TopLeft
                    )){
                        if (
                            TextAlign == ContentAlignment.BottomLeft
                            || TextAlign == ContentAlignment.MiddleLeft
                            || TextAlign == ContentAlignment.TopLeft
                        )
                        {
                            rect.X += Image.Width + 1;
                        }
                    }
                    if (
                        Image != null && (
                        ImageAlign == ContentAlignment.BottomRight
                        || ImageAlign == ContentAlignment.MiddleRight
                        || ImageAlign == ContentAlignment.TopRight
                    )){
                        if (
                            TextAlign == ContentAlignment.BottomRight
                            || TextAlign == ContentAlignment.MiddleRight
                            || TextAlign == ContentAlignment.TopRight
                        )
                        {
                            rect.X -= Image.Width + 1;
                        }
                    }
                    StringFormat fmt = GetStringFormat();

                    // The brush is disposed in the finally block, so it is released even when
                    // drawing the text throws.
                    Brush brush = new SolidBrush(ForeColor);

                    try
                    {
                        if (this.Enabled)
                        {
                            pe.Graphics.DrawString(this.Text, this.Font, brush, rect, fmt);
                        }
                        else
                        {
                            ControlPaint.DrawStringDisabled(pe.Graphics, this.Text, this.Font, this.BackColor, rect, fmt);
                        }
                    }
                    finally
                    {
                        if (brush != null) brush.Dispose();
                    }
                    fmt.Dispose();

                    if (this.Image != null)
                    {
                        // The image is drawn after the text and receives the box rectangle so that
                        // it is placed beside the box and not over it.
                        this.PaintImage(pe, (int)state, backgroundRectangle);
                    }
                    mgr.CloseThemeData();
                }
                catch (Exception ex)
                {
                    // Written to the debug output, as a box shown from paint would make the check
                    // box paint again and fail again; the theme is closed before standard painting.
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
				// A Region other than an infinite one is reset to an infinite one; setting it makes
				// the check box paint again, so an infinite one is left as it is.
				if (this.Region != null && !this.Region.IsInfinite(pe.Graphics))
				{
					Region region = new Region();
					region.MakeInfinite();
					Region = region;
				}
				base.OnPaint (pe);
			}
		}

        private void PaintImage(PaintEventArgs pe, int state, Rectangle target)
        {
            // The image is first aligned inside the content rectangle by ImageAlign, with the same
            // arithmetic as the button; for example, BottomRight in content ending at (90,20) with
            // a 16x16 image lands at (74,4).
            Rectangle rect = mgr.GetThemeBackgroundContentRect(pe.Graphics, (int)BUTTON_PARTS.BP_CHECKBOX, state, base.ClientRectangle);

            switch (ImageAlign)
            {
                case ContentAlignment.BottomCenter:
                    rect.Y = rect.Bottom - Image.Height;
                    rect.X = rect.Left + (rect.Width - Image.Width) / 2;
                    break;
                case ContentAlignment.BottomLeft:
                    rect.Y = rect.Bottom - Image.Height;
                    break;
                case ContentAlignment.BottomRight:
                    rect.Y = rect.Bottom - Image.Height;
                    rect.X = rect.Right - Image.Width;
                    break;
                case ContentAlignment.MiddleRight:
                    rect.Y = rect.Top + (rect.Height - Image.Height) / 2;
                    rect.X = rect.Right - Image.Width;
                    break;
                case ContentAlignment.MiddleCenter:
                    rect.Y = rect.Top + (rect.Height - Image.Height) / 2;
                    rect.X = rect.Left + (rect.Width - Image.Width) / 2;
                    break;
                case ContentAlignment.MiddleLeft:
                    rect.Y = rect.Top + (rect.Height - Image.Height) / 2;
                    break;
                case ContentAlignment.TopCenter:
                    rect.X = rect.Left + (rect.Width - Image.Width) / 2;
                    break;
                case ContentAlignment.TopLeft:
                    break;
                case ContentAlignment.TopRight:
                    rect.X = rect.Right - Image.Width;
                    break;
            }

            // When the image sits on the same side as the check, it moves past the box; for
            // example, a MiddleLeft check and a TopLeft image with a 13-pixel box add 14 to X, and
            // the right side mirrors this.
            if (
                CheckAlign == ContentAlignment.BottomLeft
                || CheckAlign == ContentAlignment.MiddleLeft
                || CheckAlign == ContentAlignment.TopLeft
            ){
                if (
                    ImageAlign == ContentAlignment.BottomLeft
                    || ImageAlign == ContentAlignment.MiddleLeft
                    || ImageAlign == ContentAlignment.TopLeft
                )
                {
                    rect.X += target.Width + 1;
                }
            }
            if (
                CheckAlign == ContentAlignment.BottomRight
                || CheckAlign == ContentAlignment.MiddleRight
                || CheckAlign == ContentAlignment.TopRight
            ){
                if (
                    ImageAlign == ContentAlignment.BottomRight
                    || ImageAlign == ContentAlignment.MiddleRight
                    || ImageAlign == ContentAlignment.TopRight
                )
                {
                    rect.X -= target.Width + 1;
                }
            }

            // Drawn at the rectangle's location at the image's own size; an exception here reaches
            // OnPaint's catch, which falls back to standard painting.
            pe.Graphics.DrawImageUnscaled(this.Image, rect);
        }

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
		protected override void OnMouseEnter(EventArgs eventargs)
		{
			mouseOver = true;
			base.OnMouseEnter (eventargs);
			// Repainting on enter lets the hot state be drawn; OnMouseLeave does the same so that
			// the box returns to normal.
			Invalidate();
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			mouseOver = false;
			base.OnMouseLeave (e);
			Invalidate();
		}
        /// <summary>
        /// Converts TextAlign into the horizontal Alignment and vertical LineAlignment, with Left
        /// or Top as Near, Center or Middle as Center, and Right or Bottom as Far; OnPaint disposes
        /// the result.
        /// </summary>
        private StringFormat GetStringFormat()
        {
            StringFormat strFmt = new StringFormat();

            switch (TextAlign)
            {
                case ContentAlignment.BottomCenter:
                    strFmt.Alignment = StringAlignment.Center;
                    strFmt.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomLeft:
                    strFmt.Alignment = StringAlignment.Near;
                    strFmt.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomRight:
                    strFmt.Alignment = StringAlignment.Far;
                    strFmt.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.MiddleCenter:
                    strFmt.Alignment = StringAlignment.Center;
                    strFmt.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleLeft:
                    strFmt.Alignment = StringAlignment.Near;
                    strFmt.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleRight:
                    strFmt.Alignment = StringAlignment.Far;
                    strFmt.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopCenter:
                    strFmt.Alignment = StringAlignment.Center;
                    strFmt.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopLeft:
                    strFmt.Alignment = StringAlignment.Near;
                    strFmt.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopRight:
                    strFmt.Alignment = StringAlignment.Far;
                    strFmt.LineAlignment = StringAlignment.Near;
                    break;
            }
            return strFmt;
        }

        /// <summary>
        /// Places a box of the theme's drawn size in the client area according to CheckAlign. The
        /// rectangle starts at (0,0), so Left alignments keep X at 0 and Top alignments keep Y at
        /// 0. For a 100x20 client and a 13x13 box, MiddleLeft gives (0,3), MiddleRight gives (87,3)
        /// and BottomCenter gives X (100-13)/2=43 and Y 20-13=7.
        /// </summary>
        private Rectangle GetBackgroundRectangle(Size size)
        {
            Rectangle rect = new Rectangle(new Point(0, 0), size);

            switch (CheckAlign)
            {
                case ContentAlignment.BottomCenter:
                    rect.Y = base.ClientRectangle.Bottom - size.Height;
                    rect.X = rect.Left + (base.ClientRectangle.Width - size.Width) / 2;
                    break;
                case ContentAlignment.BottomLeft:
                    rect.Y = base.ClientRectangle.Bottom - size.Height;
                    break;
                case ContentAlignment.BottomRight:
                    rect.Y = base.ClientRectangle.Bottom - size.Height;
                    rect.X = base.ClientRectangle.Right - size.Width;
                    break;
                case ContentAlignment.MiddleRight:
                    rect.Y = rect.Top + (base.ClientRectangle.Height - size.Height) / 2;
                    rect.X = base.ClientRectangle.Right - size.Width;
                    break;
                case ContentAlignment.MiddleCenter:
                    rect.Y = rect.Top + (base.ClientRectangle.Height - size.Height) / 2;
                    rect.X = rect.Left + (base.ClientRectangle.Width - size.Width) / 2;
                    break;
                case ContentAlignment.MiddleLeft:
                    rect.Y = rect.Top + (base.ClientRectangle.Height - size.Height) / 2;
                    break;
                case ContentAlignment.TopCenter:
                    rect.X = rect.Left + (base.ClientRectangle.Width - size.Width) / 2;
                    break;
                case ContentAlignment.TopLeft:
                    break;
                case ContentAlignment.TopRight:
                    rect.X = base.ClientRectangle.Right - size.Width;
                    break;
            }
            return rect;
        }

		/// <summary>
		/// A move reported outside ClientRectangle clears the hover flag, which turns a pressed
		/// state back to hot because mouseDown alone still counts. The control is repainted only
		/// when the flag changes.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs mevent)
		{
			base.OnMouseMove (mevent);
			if (ClientRectangle.Contains(mevent.X, mevent.Y)) 
			{
				if (!mouseOver) 
				{
					mouseOver = true;
					Invalidate();
				}
			}
			else
			{
				if (mouseOver) 
				{
					mouseOver = false;
					Invalidate();
				}
			}
		}
	}
}
