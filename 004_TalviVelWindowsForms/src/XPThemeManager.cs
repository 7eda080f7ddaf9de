using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace TalviVel.Windows.Forms {
	/// <summary>
	/// Wraps one theme handle opened against a single control's window and reopens it when that
	/// control's handle or system colors change. Only one handle is held at a time, and this object
	/// must be disposed to close it and unhook the control events.
	/// </summary>
	public class XPThemeManager : IDisposable {

		private IntPtr themeHandle = IntPtr.Zero;
		private Control activeControl = null;
		/// <summary>
		/// Empty means no class list is wanted, so the event handlers skip reopening the theme.
		/// </summary>
		private string activeClassList = "";

		public XPThemeManager (Control control) {
			
			// Cache the control we think is active...
			this.activeControl = control;

			// Attach to events...
			AttachToControl (control);
		}

		// Theme color helpers...

		public static Color AlternatingColor {
			// Blends 90% window color with 10% highlight. For example, a white window (255) and a
			// highlight red of 0 give 229.5, which is truncated to 229.
			get { return Color.FromArgb((int)(SystemColors.Window.R * 0.9 + SystemColors.Highlight.R * 0.1), (int)(SystemColors.Window.G * 0.9 + SystemColors.Highlight.G * 0.1), (int)(SystemColors.Window.B * 0.9 + SystemColors.Highlight.B * 0.1)); }
		}

		// Theme detection helpers...

		public static bool IsAppThemed {
			get { 
				// Any failure of the native call, such as the theming library being absent, is
				// reported as "not themed" instead of being thrown.
				try { return XPApi.IsAppThemed(); }
				catch (Exception) {
					return false; 
				}
			}
		}

		public static bool IsThemeActive {
			get { 
				try { return XPApi.IsThemeActive(); }
				catch (Exception) { 
					return false; 
				}
			}
		}

		// OpenTheme related object...

		public bool HasOpenTheme { get { return this.themeHandle != IntPtr.Zero; } }

		// Theme the part in question...
		public void OpenThemeData (string classList) {
		
			// Call the OpenTheme call...
			OpenTheme (classList);
			
			// Cache the class list for later use...
			this.activeClassList = classList;
		}
		
		/// <summary>
		/// Throws if no theme is open, because CloseTheme rejects a zero handle.
		/// </summary>
		public void CloseThemeData () {

			// Close the theme...
			CloseTheme ();

			// Clear the cached class list...
			this.activeClassList = "";
		}

		// GDI+ drawing methods...
		public void DrawThemeBackground (Graphics graphics, int partId, int stateId, Rectangle targetRect, Rectangle clip) {

			// Validte..
			if (!this.HasOpenTheme) { throw new XPThemeException(); }

			// Get the GDI context...
			IntPtr hdc = graphics.GetHdc();
			
			// Convert the rectangles...
			XPApi.RECT rect = XPApi.FromRectangle(targetRect);
			// The native call takes both rectangles by reference, so they are converted into
			// locals first.
			XPApi.RECT clipRect = XPApi.FromRectangle(clip);
			
			// Call the method...
			if (XPApi.DrawThemeBackground (this.themeHandle, hdc, partId, stateId, ref rect, ref clipRect) != 0) {
				
				// Something wrong...
				graphics.ReleaseHdc (hdc);
				throw new XPThemeException();
			}
			
			// Make sure we don't get trigger happy...
			GC.KeepAlive(rect);
			// The HDC is obtained before the native call and released at the end, or before the
			// exception when the call fails.
			GC.KeepAlive(clipRect);
			
			// Make sure we don't get trigger happy...
			GC.KeepAlive(hdc);

			// Release the GDI context...
			graphics.ReleaseHdc (hdc);
		}

		/// <summary>
		/// The caller owns the returned Region. Region.FromHrgn copies the native region, whose
		/// handle is then deleted here.
		/// </summary>
		public Region GetThemeBackgroundRegion (Graphics graphics, int partId, int stateId, Rectangle targetRect) {
			
			// Validte..
			if (!this.HasOpenTheme) { throw new XPThemeException(); }

			// Get the GDI context...
			IntPtr hdc = graphics.GetHdc();
			
			// Convert the rectangles...
			XPApi.RECT rect = XPApi.FromRectangle(targetRect);
			
			// This will hold our region...
			IntPtr hRegion = IntPtr.Zero;
			
			// Call the method...
			if (XPApi.GetThemeBackgroundRegion (this.themeHandle, hdc, partId, stateId, ref rect, ref hRegion) != 0) {
			
				// Something wrong...
				graphics.ReleaseHdc (hdc);
				throw new XPThemeException();
			}
			
			// Make sure we don't get trigger happy...
			GC.KeepAlive(rect);
			GC.KeepAlive(hdc);
			GC.KeepAlive(hRegion);

			// Release the GDI context...
			graphics.ReleaseHdc (hdc);
			
			// Return .NET version of the region...
			Region region = Region.FromHrgn(hRegion);
			XPApi.DeleteObject(hRegion);
			return region;
		}

		/// <summary>
		/// An empty rectangle makes the overload below pass a null bounding rectangle to the native
		/// call.
		/// </summary>
		public Rectangle GetThemeTextExtent (Graphics graphics, int partId, int stateId, string text, StringFormat format) {
			
			// Return a default...
			return this.GetThemeTextExtent (graphics, partId, stateId, text, format, Rectangle.Empty);
		}

		/// <summary>
		/// Throws if no theme is open or if the native call returns a nonzero HRESULT. The text
		/// must not be null, because its Length is read.
		/// </summary>
		public Rectangle GetThemeTextExtent (Graphics graphics, int partId, int stateId, string text, StringFormat format, Rectangle bounds) {

			// Validte..
			if (!this.HasOpenTheme) { throw new XPThemeException(); }

			// Get the GDI context...
			IntPtr hdc = graphics.GetHdc();

			// Convert the rectangles...
			XPApi.RECT rect = XPApi.FromRectangle(bounds);

			// Get the flags list...
			int formatFlags = this.GetFlagsFor(format);

			// This will be our return value...
			XPApi.RECT result = new XPApi.RECT();

			// Call the method...
			int hr = 0;
			// Rectangle.Empty selects the overload that takes a null pointer, so the text is
			// measured without bounds.
			if (bounds.IsEmpty)	{ 
				hr = XPApi.GetThemeTextExtent (this.themeHandle, hdc, partId, stateId, text, text.Length, formatFlags, IntPtr.Zero, ref result); 
			} else { 
				hr = XPApi.GetThemeTextExtent (this.themeHandle, hdc, partId, stateId, text, text.Length, formatFlags, ref rect, ref result); 
			}

			// Check the return value...
			if (hr != 0) { graphics.ReleaseHdc (hdc); throw new XPThemeException(); }

			// Make sure we don't get trigger happy...
			GC.KeepAlive(rect);
			GC.KeepAlive(hdc);
			GC.KeepAlive(result);

			// Release the GDI context...
			graphics.ReleaseHdc (hdc);
			
			// Return the result...
			return XPApi.FromRECT(result);
		}
		
		/// <summary>
		/// The disabled flag is passed as 1 when the text is not enabled and as 0 otherwise.
		/// </summary>
		public void DrawThemeText (Graphics graphics, int partId, int stateId, string text, StringFormat format, bool enabled, Rectangle bounds) {

			// Validte..
			if (!this.HasOpenTheme) { throw new XPThemeException(); }
			
			// Get the GDI context...
			IntPtr hdc = graphics.GetHdc();
			
			// Convert the rectangles...
			XPApi.RECT rect = XPApi.FromRectangle(bounds);
			
			// Get the flags list...
			int formatFlags = this.GetFlagsFor(format);
			
			// Call the method...
			int hr = XPApi.DrawThemeText (this.themeHandle, hdc, partId, stateId, text, text.Length, formatFlags, (enabled ? 0 : 1), ref rect);
			// Any nonzero HRESULT is treated as failure, including other success codes.
			if (hr != 0) { graphics.ReleaseHdc (hdc); throw new XPThemeException(); }

			// Make sure we don't get trigger happy...
			GC.KeepAlive(rect);
			GC.KeepAlive(hdc);

			// Release the GDI context...
			graphics.ReleaseHdc (hdc);
		}

		/// <summary>
		/// Returns the inner content area of the part within the given bounds.
		/// </summary>
		public Rectangle GetThemeBackgroundContentRect(Graphics graphics, int partId, int stateId, Rectangle bounds) {

			// Validte..
			if (!this.HasOpenTheme) { throw new XPThemeException(); }
			
			// Get the GDI context...
			IntPtr hdc = graphics.GetHdc();

			// Convert the bounds...
			XPApi.RECT boundsRect = XPApi.FromRectangle(bounds);
			
			// This will be our return value...
			XPApi.RECT result = new XPApi.RECT();
			
			// Call the method...
			int hr = XPApi.GetThemeBackgroundContentRect (this.themeHandle, hdc, partId, stateId, ref boundsRect, ref result);
			if (hr != 0) { graphics.ReleaseHdc (hdc); throw new XPThemeException(); }

			// Make sure we don't get trigger happy...
			GC.KeepAlive(boundsRect);
			GC.KeepAlive(hdc);
			GC.KeepAlive(result);

			// Release the GDI context...
			graphics.ReleaseHdc (hdc);
			
			// Return the result...
			return XPApi.FromRECT(result);
		}

		/// <summary>
		/// Returns the outer rectangle needed for the part to hold the given content bounds.
		/// </summary>
		public Rectangle GetThemeBackgroundExtent(Graphics graphics, int partId, int stateId, Rectangle bounds) {

			// Validte..
			if (!this.HasOpenTheme) { throw new XPThemeException(); }

			// Get the GDI context...
			IntPtr hdc = graphics.GetHdc();

			// Convert the bounds...
			XPApi.RECT boundsRect = XPApi.FromRectangle(bounds);
			
			// This will be our return value...
			XPApi.RECT result = new XPApi.RECT();
			
			// Call the method...
			int hr = XPApi.GetThemeBackgroundExtent (this.themeHandle, hdc, partId, stateId, ref boundsRect, ref result);
			if (hr != 0) { graphics.ReleaseHdc (hdc); throw new XPThemeException(); }

			// Make sure we don't get trigger happy...
			GC.KeepAlive(boundsRect);
			GC.KeepAlive(hdc);
			GC.KeepAlive(result);

			// Release the GDI context...
			graphics.ReleaseHdc (hdc);
			
			// Return the result...
			return XPApi.FromRECT(result);
		}
		
		/// <summary>
		/// The ThemeSize value is cast straight to its integer for the native size-kind argument.
		/// </summary>
		public Size GetThemePartSize(Graphics graphics, int partId, int stateId, Rectangle bounds, ThemeSize size) {

			// Validte..
			if (!this.HasOpenTheme) { throw new XPThemeException(); }
			
			// Get the GDI context...
			IntPtr hdc = graphics.GetHdc();
			
			// Convert the bounds...
			XPApi.RECT boundsRect = XPApi.FromRectangle(bounds);
			
			// This will be our return value...
			XPApi.SIZE result = new XPApi.SIZE();
			
			// Call the method...
			int hr = XPApi.GetThemePartSize (this.themeHandle, hdc, partId, stateId, ref boundsRect, (int)size, ref result);
			if (hr != 0) { graphics.ReleaseHdc (hdc); throw new XPThemeException(); }

			// Make sure we don't get trigger happy...
			GC.KeepAlive(boundsRect);
			GC.KeepAlive(hdc);
			GC.KeepAlive(result);

			// Release the GDI context...
			graphics.ReleaseHdc (hdc);
			
			// Return the result...
			return XPApi.FromSIZE(result);
		}

		/// <summary>
		/// Uses the managed control's window handle, so reading Handle may create it. Requires an
		/// open theme, even though the native call itself does not take the theme handle.
		/// </summary>
		public void DrawThemeParentBackground (Graphics graphics, Rectangle bounds)	{
			
			// Validte..
			if (!this.HasOpenTheme) { throw new XPThemeException(); }

			// Get the GDI context...
			IntPtr hdc = graphics.GetHdc();
			
			// Get the window handle...
			IntPtr hWnd = this.activeControl.Handle;

			// Convert the bounds...
			XPApi.RECT boundsRect = XPApi.FromRectangle(bounds);

			// Call the method...
			int hr = XPApi.DrawThemeParentBackground (hWnd, hdc, ref boundsRect);
			// Any nonzero HRESULT raises an exception, once the HDC is released.
			if (hr != 0) { graphics.ReleaseHdc (hdc); throw new XPThemeException(); }
			
			// Make sure we don't get trigger happy...
			GC.KeepAlive(boundsRect);
			GC.KeepAlive(hdc);
			GC.KeepAlive(hWnd);

			// Release the GDI context...
			graphics.ReleaseHdc (hdc);
		}

		// Methods for custom themed elements...
		public static void DrawGraduatedWizardBackground (Rectangle rcl, Graphics g, Rectangle clip, Color sourceColor) {

			// Is there anything to draw...
			if (!clip.IsEmpty) {

				// Grab system colors as working copy...
				Color adjCaption = SystemColors.ActiveCaption;

				// Stronger adjust to create illusion of overlay...
				Color midColor = Color.FromArgb((int)Math.Min(255, (adjCaption.R + SystemColors.Window.R) / 2.5), (int)Math.Min(255, (adjCaption.G + SystemColors.Window.G) / 2.5), (int)Math.Min(255, (adjCaption.B + SystemColors.Window.B) / 2.5));

				// Create new gradient brush...
				LinearGradientBrush gblAdjCaption = new LinearGradientBrush(rcl, midColor, sourceColor, LinearGradientMode.Vertical);  
				// The gradient spans rcl, but only the clip area is filled. midColor divides the
				// sum by 2.5, so it is darker than the average of the two colors. For example, 100
				// and 255 give 142.
				g.FillRectangle(gblAdjCaption, clip);			
				gblAdjCaption.Dispose();
			}
		}
		
		/// <summary>
		/// An empty clip still reaches FillRectangle. Only a zero-size control skips drawing.
		/// </summary>
		public static void DrawGraduatedWizardBackground (Control control, Graphics g, Rectangle clip) {

			// Create the rect to work from...
			Rectangle rcl = new Rectangle(0, 0, control.Width, control.Height);
			
			// Is there anything to draw...
			if (!rcl.IsEmpty) {

				// Grab system colors as working copy...
				Color adjCaption = SystemColors.ActiveCaption;
				// Adding 255 before dividing by 2.5 caps each channel at 204. For example, a
				// caption channel of 100 gives 142.
				Color adjInactiveCaption = SystemColors.InactiveCaption;
				
				// Stronger adjust to create illusion of overlay...
				Color midColor = Color.FromArgb((int)Math.Min(255, (adjCaption.R + 255) / 2.5), (int)Math.Min(255, (adjCaption.G + 255) / 2.5), (int)Math.Min(255, (adjCaption.B + 255) / 2.5));
				
				// Create new gradient brush...
				LinearGradientBrush gblAdjCaption = new LinearGradientBrush(rcl, adjInactiveCaption, midColor, LinearGradientMode.ForwardDiagonal);
				g.FillRectangle(gblAdjCaption, clip);
				gblAdjCaption.Dispose();
			}
		}

		// Handle events...
		private void ControlColorsChanged(object sender, EventArgs e) {

			// Close theme...
			if (this.HasOpenTheme) { CloseTheme(); }
			
			// Open theme...
			if (IsAppThemed && activeClassList.Length > 0) { 
				// Reopens with the cached class list so that new system colors or theme data take
				// effect.
				OpenTheme(activeClassList); 
			}
		}
		/// <summary>
		/// The theme handle is bound to the window, so it is closed when that window goes away.
		/// </summary>
		private void ControlHandleDestroyed(object sender, EventArgs e)	{
			
			// Close theme...
			if (this.HasOpenTheme) { CloseTheme(); }
		}
		/// <summary>
		/// OpenTheme reads activeControl.Handle, so the theme can only be reopened once the handle
		/// exists.
		/// </summary>
		private void ControlHandleCreated(object sender, EventArgs e)	{

			// Open theme...
			if (IsAppThemed && activeClassList.Length > 0) { 
				OpenTheme(activeClassList); 
			}
		}

		// Control handler helpers...
		private void AttachToControl (Control control) {

			// Hook events...
			control.SystemColorsChanged += new EventHandler(ControlColorsChanged);
			// Attached in the constructor and detached in Dispose. The control keeps this object
			// alive until then.
			control.HandleDestroyed += new EventHandler(ControlHandleDestroyed);
			control.HandleCreated += new EventHandler(ControlHandleCreated);
		}
		private void DetachFromControl (Control control) {
			
			// Detach from event...
			control.SystemColorsChanged -= new EventHandler(ControlColorsChanged);
			// Removing a new delegate works because delegate equality compares the target and the
			// method.
			control.HandleDestroyed -= new EventHandler(ControlHandleDestroyed);
			control.HandleCreated -= new EventHandler(ControlHandleCreated);
		}

		/// <summary>
		/// Throws when nothing is open, so callers check HasOpenTheme first.
		/// </summary>
		private void CloseTheme () {

			// Validte..
			if (themeHandle == IntPtr.Zero) { throw new XPThemeException(); }

			// Close the theme...
			if (XPApi.CloseThemeData (themeHandle) != 0) {
				
				// Error occured...
				throw new XPThemeException();
			}
			
			// Make sure we don't get trigger happy...
			GC.KeepAlive(themeHandle);
			
			// This now in theory available...
			themeHandle = IntPtr.Zero;
		}

		/// <summary>
		/// Throws if a handle is already open, so a class list cannot be reopened without closing
		/// the theme first.
		/// </summary>
		private void OpenTheme (string className) {
			
			// Validte..
			if (themeHandle != IntPtr.Zero) { throw new XPThemeException(); }
			// Reading Handle on a control without a window creates one, so this check does not
			// fail for a valid control.
			if (activeControl.Handle == IntPtr.Zero) { throw new XPThemeException(); }
			
			// Open the theme...
			themeHandle = XPApi.OpenThemeData (activeControl.Handle, className);

			// Make sure we don't get trigger happy...
			GC.KeepAlive(activeControl.Handle);
			// If the native call returns a zero handle, it is reported as an exception.
			GC.KeepAlive(className);

			// Validaate..
			if (themeHandle == IntPtr.Zero) { throw new XPThemeException(); }
		}

		/// <summary>
		/// Maps a StringFormat onto DrawText style bits. The values are single bits, so adding them
		/// works the same as OR-ing them.
		/// </summary>
		private int GetFlagsFor(StringFormat format) {

			// Start...
			int formatFlags = 0;

			// Stating alignment...
			switch (format.Alignment) {
				// Only the alignment values listed here are mapped. Any other value adds nothing.
				case StringAlignment.Center: formatFlags += 0x1; break;		// DT_CENTER
				case StringAlignment.Far: formatFlags += 0x2; break;		// DT_RIGHT
				case StringAlignment.Near: break;							// DT_LEFT
			}

			// Include right-to-left support...
			if ((format.FormatFlags & StringFormatFlags.DirectionRightToLeft) == StringFormatFlags.DirectionRightToLeft) { 
				// Only the RTL, NoClip and NoWrap format flags are translated. Other StringFormat
				// flags are ignored.
				formatFlags += 0x20000;		// DT_RTLREADING
			}

			// Include no-clip support...
			if ((format.FormatFlags & StringFormatFlags.NoClip) == StringFormatFlags.NoClip) { 
				formatFlags += 0x100;		// DT_NOCLIP
			}

			// Include single-line support...
			if ((format.FormatFlags & StringFormatFlags.NoWrap) == StringFormatFlags.NoWrap) { 
				formatFlags += 0x20;		// DT_SINGLELINE
			}

			// Vertical alignment panel...
			switch (format.LineAlignment) {
				// These vertical flags only take effect together with single-line text in
				// DrawText.
				case StringAlignment.Center: formatFlags += 0x4; break;		// DT_VCENTER
				case StringAlignment.Far: formatFlags += 0x8; break;		// DT_BOTTOM
				case StringAlignment.Near: break;							// DT_TOP
			}
			
			// Trimming support...
			switch (format.Trimming) {
				// StringTrimming.None and Character add no flag.
				case StringTrimming.EllipsisCharacter: formatFlags += 0x8000; break;	// DT_END_ELLIPSIS
				case StringTrimming.EllipsisPath: formatFlags += 0x4000; break;			// DT_PATH_ELLIPSIS
				case StringTrimming.EllipsisWord: formatFlags += 0x40000; break;		// DT_WORD_ELLIPSIS
				case StringTrimming.Word: formatFlags += 0x10; break;					// DT_WORDBREAK
			}
			
			// Return results...
			return formatFlags;
		}

		// Dispose method...
		public void Dispose() {

			// Clean-up theme handle...
			if (HasOpenTheme) { CloseTheme(); }

			// Disconnect from control...
			if (this.activeControl != null && !this.activeControl.IsDisposed) { 
				// A disposed control no longer raises events, so it is left attached.
				DetachFromControl(activeControl); 
			}
		}
	}
}
