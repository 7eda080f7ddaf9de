/*
 * A fixed-border dialog with no control box that hosts one help panel and sizes itself around it.
 * ShowHelp places the panel at the top-left corner of the client area. It then sets the form's
 * outer size from the panel's size plus the measured frame height. Because the panel is added
 * to Controls, disposing the form disposes it with the form's other children.
 */
namespace TalviVel.UI
{
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;
	using TalviVel.Windows.Forms;
	using TalviVel.UI;

	public class HelpDisplayDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private BaseHelpControl control = null;

		public HelpDisplayDialog() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Set up the form
			//
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			// These are set again after InitializeComponent, so the fixed dialog style holds
			// whatever the designer code says.
			this.ControlBox = false;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(control != null)
					control.Dispose();
				control = null;

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(292, 271);
			this.ControlBox = false;
			this.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HelpDisplayDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TalviVel Help";
		}
		#endregion

		public void ShowHelp(BaseHelpControl newControl)
		{
			// Add the control on
			this.Controls.Add(newControl);
			newControl.Name = "HelpControl";
			// Pinning the panel at (0,0) lets the form size below be taken straight from the
			// panel's size.
			newControl.Top = 0;
			newControl.Left = 0;

			// Resize the form to fit
			this.Height = 2 + newControl.Height + this.CalculateTitleBarHeight(newControl);
			// For example, a 578-wide panel gives a form width of 585.
			this.Width = newControl.Width + 7;
		}

		private int CalculateTitleBarHeight(BaseHelpControl control)
		{
			int hi = 0;

			// The frame around the client area: title bar and borders
			hi = this.Height - this.ClientSize.Height;

			return hi;
		}
	}
}
