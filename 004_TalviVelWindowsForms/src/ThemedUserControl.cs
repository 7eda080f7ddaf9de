using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace TalviVel.Windows.Forms {
	// This control listens for theme changes...
	[ToolboxItem(false)]
	[Browsable(false)]
	public class ThemedUserControl : UserControl	{
		
		/// <summary>
		/// Opened and closed on every background paint, and never disposed here.
		/// </summary>
		private XPThemeManager mgr;

		//=============================================
		// C-TOR
		public ThemedUserControl() {
			
			// Set styles...
			this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
			
			// Create theme-manager object...
			this.mgr = new XPThemeManager (this);
		}
		
		//=============================================
		// Overrides

		protected override void OnPaintBackground(PaintEventArgs pe) {

			// Draw own themed background...
			if (!XPThemeManager.IsAppThemed || this.BackColor.A == 255) { 
				// The themed parent background is only drawn when the back color has some
				// transparency.
				base.OnPaintBackground(pe);
				return; 
			}

			// Open theme...
			this.mgr.OpenThemeData ("BUTTON");			
			
			// Handle paint...
			this.mgr.DrawThemeParentBackground(pe.Graphics, this.ClientRectangle);
			
			// Close theme...
			this.mgr.CloseThemeData();
		}
		
		/// <summary>
		/// When themed, the background is drawn here, then base painting runs the Paint handlers.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe) {
			
			// Draw own themed background...
			if (!XPThemeManager.IsAppThemed) { 
				base.OnPaint(pe);
				return; 
			}

			// Handle painting of background...
			this.OnPaintBackground(pe);
			base.OnPaint(pe);
		}
	}
}
