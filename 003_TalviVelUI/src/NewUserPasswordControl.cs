/*
 * Collects a new password twice and checks it before the host uses it, and defines the help page
 * that explains the password rules. The host calls IsValid, shows ValidationMessage when it fails,
 * and reads NewPassword when it passes. The Help button opens a modal HelpDisplayDialog that shows
 * a PasswordWarningControl.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TalviVel.Windows.Forms;

namespace TalviVel.UI
{
	/// <summary>
	/// Puts an icon and two labels on the left and a Help button on the right. The two masked text
	/// boxes are stacked in the middle panel, which fills the space between.
	/// </summary>
	public class NewUserPasswordControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox PasswordImage;
		private System.Windows.Forms.TextBox PasswordTextA;
		private System.Windows.Forms.TextBox PasswordTextB;
		private System.Windows.Forms.Panel LeftPanel;
		private System.Windows.Forms.Panel RightPanel;
		private TalviVel.Windows.Forms.XpButton PwdHelpButton;
		private System.Windows.Forms.Panel TopPadPanel;
		private System.Windows.Forms.Panel SecondPadPanel;
		private TalviVel.Windows.Forms.AntiAliasLabel PasswordLabelA;
		private TalviVel.Windows.Forms.AntiAliasLabel PasswordLabelB;
		private System.Windows.Forms.Panel MidPanel;
		/// <summary>
		/// Reason the last IsValid call failed. It is empty before any call and after a passing
		/// call, and null after dispose.
		/// </summary>
		private string m_ValidationMessage = string.Empty;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public NewUserPasswordControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
				m_ValidationMessage = null;
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NewUserPasswordControl));
			this.PasswordImage = new System.Windows.Forms.PictureBox();
			this.PasswordLabelA = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.PasswordTextA = new System.Windows.Forms.TextBox();
			this.PasswordLabelB = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.PasswordTextB = new System.Windows.Forms.TextBox();
			this.LeftPanel = new System.Windows.Forms.Panel();
			this.RightPanel = new System.Windows.Forms.Panel();
			this.PwdHelpButton = new TalviVel.Windows.Forms.XpButton();
			this.MidPanel = new System.Windows.Forms.Panel();
			this.SecondPadPanel = new System.Windows.Forms.Panel();
			this.TopPadPanel = new System.Windows.Forms.Panel();
			this.LeftPanel.SuspendLayout();
			this.RightPanel.SuspendLayout();
			this.MidPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// PasswordImage
			// 
			this.PasswordImage.Image = ((System.Drawing.Image)(resources.GetObject("PasswordImage.Image")));
			this.PasswordImage.Location = new System.Drawing.Point(4, 4);
			this.PasswordImage.Name = "PasswordImage";
			this.PasswordImage.Size = new System.Drawing.Size(32, 32);
			this.PasswordImage.TabIndex = 0;
			this.PasswordImage.TabStop = false;
			// 
			// PasswordLabelA
			// 
			this.PasswordLabelA.AntiAlias = true;
			this.PasswordLabelA.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PasswordLabelA.Location = new System.Drawing.Point(36, 12);
			this.PasswordLabelA.Name = "PasswordLabelA";
			this.PasswordLabelA.Size = new System.Drawing.Size(136, 21);
			this.PasswordLabelA.TabIndex = 0;
			this.PasswordLabelA.Text = "Enter your new password:";
			this.PasswordLabelA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PasswordLabelA.TextRenderQuality = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// PasswordTextA
			// 
			this.PasswordTextA.Dock = System.Windows.Forms.DockStyle.Top;
			this.PasswordTextA.Location = new System.Drawing.Point(0, 12);
			this.PasswordTextA.Name = "PasswordTextA";
			this.PasswordTextA.PasswordChar = '*';
			this.PasswordTextA.Size = new System.Drawing.Size(270, 21);
			this.PasswordTextA.TabIndex = 1;
			this.PasswordTextA.Text = "";
			// 
			// PasswordLabelB
			// 
			this.PasswordLabelB.AntiAlias = true;
			this.PasswordLabelB.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PasswordLabelB.Location = new System.Drawing.Point(36, 38);
			this.PasswordLabelB.Name = "PasswordLabelB";
			this.PasswordLabelB.Size = new System.Drawing.Size(136, 21);
			this.PasswordLabelB.TabIndex = 2;
			this.PasswordLabelB.Text = "Confirm your password:";
			this.PasswordLabelB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PasswordLabelB.TextRenderQuality = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// PasswordTextB
			// 
			this.PasswordTextB.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PasswordTextB.Location = new System.Drawing.Point(0, 43);
			this.PasswordTextB.Name = "PasswordTextB";
			this.PasswordTextB.PasswordChar = '*';
			this.PasswordTextB.Size = new System.Drawing.Size(270, 21);
			this.PasswordTextB.TabIndex = 3;
			this.PasswordTextB.Text = "";
			// 
			// LeftPanel
			// 
			this.LeftPanel.Controls.Add(this.PasswordImage);
			this.LeftPanel.Controls.Add(this.PasswordLabelA);
			this.LeftPanel.Controls.Add(this.PasswordLabelB);
			this.LeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.LeftPanel.Location = new System.Drawing.Point(0, 0);
			this.LeftPanel.Name = "LeftPanel";
			this.LeftPanel.Size = new System.Drawing.Size(174, 66);
			this.LeftPanel.TabIndex = 5;
			// 
			// RightPanel
			// 
			this.RightPanel.Controls.Add(this.PwdHelpButton);
			this.RightPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.RightPanel.Location = new System.Drawing.Point(444, 0);
			this.RightPanel.Name = "RightPanel";
			this.RightPanel.Size = new System.Drawing.Size(44, 66);
			this.RightPanel.TabIndex = 6;
			// 
			// PwdHelpButton
			// 
			this.PwdHelpButton.Location = new System.Drawing.Point(2, 2);
			this.PwdHelpButton.Name = "PwdHelpButton";
			this.PwdHelpButton.Size = new System.Drawing.Size(40, 25);
			this.PwdHelpButton.TabIndex = 4;
			this.PwdHelpButton.Text = "Help";
			// 
			// MidPanel
			// 
			this.MidPanel.Controls.Add(this.PasswordTextB);
			this.MidPanel.Controls.Add(this.SecondPadPanel);
			this.MidPanel.Controls.Add(this.PasswordTextA);
			this.MidPanel.Controls.Add(this.TopPadPanel);
			this.MidPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MidPanel.Location = new System.Drawing.Point(174, 0);
			this.MidPanel.Name = "MidPanel";
			this.MidPanel.Size = new System.Drawing.Size(270, 66);
			this.MidPanel.TabIndex = 7;
			// 
			// SecondPadPanel
			// 
			this.SecondPadPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.SecondPadPanel.Location = new System.Drawing.Point(0, 33);
			this.SecondPadPanel.Name = "SecondPadPanel";
			this.SecondPadPanel.Size = new System.Drawing.Size(270, 10);
			this.SecondPadPanel.TabIndex = 3;
			// 
			// TopPadPanel
			// 
			this.TopPadPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.TopPadPanel.Location = new System.Drawing.Point(0, 0);
			this.TopPadPanel.Name = "TopPadPanel";
			this.TopPadPanel.Size = new System.Drawing.Size(270, 12);
			this.TopPadPanel.TabIndex = 0;
			// 
			// NewUserPasswordControl
			// 
			this.Controls.Add(this.MidPanel);
			this.Controls.Add(this.RightPanel);
			this.Controls.Add(this.LeftPanel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "NewUserPasswordControl";
			this.Size = new System.Drawing.Size(488, 66);
			this.LeftPanel.ResumeLayout(false);
			this.RightPanel.ResumeLayout(false);
			this.MidPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns the first box as typed and does not compare it with the second, so call IsValid
		/// first.
		/// </summary>
		public string NewPassword
		{
			get
			{
				return this.PasswordTextA.Text;
			}
		}

		public string ValidationMessage
		{
			get
			{
				return m_ValidationMessage;
			}
		}

		#region Event Handlers and Overrides
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// The Help button is wired here rather than in the constructor; a repeated Load event
			// replaces the handler instead of adding one more.
			this.PwdHelpButton.Click -= new EventHandler(HandleHelpClick);
			this.PwdHelpButton.Click += new EventHandler(HandleHelpClick);
		}

		/// <summary>
		/// Moving focus into the control puts the caret in the first password box.
		/// </summary>
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter (e);
			this.PasswordTextA.Focus();
		}

		/// <summary>
		/// Length is checked before the match, so a short pair that also differs reports only the
		/// length message. For example, "abcd1234" in both boxes passes: its length 8 is more than
		/// 7, and == finds the strings equal, comparing case-sensitively.
		/// </summary>
		public bool IsValid()
		{
			bool valid = false;

			// Cleared first, so a passing call leaves no stale message from an earlier failure.
			m_ValidationMessage = string.Empty;
			if(this.PasswordTextA.Text.Length > 7)
			{
				if(this.PasswordTextA.Text == this.PasswordTextB.Text)
				{
					valid = true;
				}
				else
				{
					m_ValidationMessage = "The supplied passwords do not match.";
				}
			}
			else
			{
				m_ValidationMessage = "Your password must be at least eight (8) characters long.";
			}

			return valid;
		}

		/// <summary>
		/// Shows the wait cursor while the dialog and help page are built. ShowDialog blocks until
		/// the user closes the dialog, which is then disposed before the default cursor comes back.
		/// </summary>
		private void HandleHelpClick(object sender, EventArgs e)
		{
			HelpDisplayDialog hdd = null;
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			hdd = new HelpDisplayDialog();
			hdd.ShowHelp(new PasswordWarningControl());
			hdd.ShowDialog();
			hdd.Dispose();
			hdd = null;
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}
		#endregion
	}

	/// <summary>
	/// Help page that states the rules IsValid applies (at least eight characters, entered twice,
	/// case-sensitive) and warns that a lost password cannot be recovered. Its HelpTopic is set to
	/// Passwords.
	/// </summary>
	public class PasswordWarningControl : BaseHelpControl
	{
		private System.Windows.Forms.PictureBox PasswordImage;
		private System.Windows.Forms.Label PasswordTextA;
		private System.Windows.Forms.Label PasswordTextB;
		private System.Windows.Forms.Label PasswordTextC;
		private System.Windows.Forms.Label PasswordTextD;
		private TalviVel.Windows.Forms.LineControl lineControl1;
		private System.Windows.Forms.Label PasswordTextE;
		private System.Windows.Forms.Label PasswordTextF;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PasswordWarningControl() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PasswordWarningControl));
			this.PasswordImage = new System.Windows.Forms.PictureBox();
			this.PasswordTextA = new System.Windows.Forms.Label();
			this.PasswordTextB = new System.Windows.Forms.Label();
			this.PasswordTextC = new System.Windows.Forms.Label();
			this.PasswordTextD = new System.Windows.Forms.Label();
			this.lineControl1 = new TalviVel.Windows.Forms.LineControl();
			this.PasswordTextE = new System.Windows.Forms.Label();
			this.PasswordTextF = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// PasswordImage
			// 
			this.PasswordImage.Image = ((System.Drawing.Image)(resources.GetObject("PasswordImage.Image")));
			this.PasswordImage.Location = new System.Drawing.Point(44, 42);
			this.PasswordImage.Name = "PasswordImage";
			this.PasswordImage.Size = new System.Drawing.Size(32, 32);
			this.PasswordImage.TabIndex = 3;
			this.PasswordImage.TabStop = false;
			// 
			// PasswordTextA
			// 
			this.PasswordTextA.Location = new System.Drawing.Point(78, 46);
			this.PasswordTextA.Name = "PasswordTextA";
			this.PasswordTextA.Size = new System.Drawing.Size(428, 26);
			this.PasswordTextA.TabIndex = 4;
			this.PasswordTextA.Text = "When creating a password, the new password must be at least eight (8) characters " +
				"long.  The password can contain any character available on the keyboard.";
			// 
			// PasswordTextB
			// 
			this.PasswordTextB.Location = new System.Drawing.Point(46, 76);
			this.PasswordTextB.Name = "PasswordTextB";
			this.PasswordTextB.Size = new System.Drawing.Size(464, 42);
			this.PasswordTextB.TabIndex = 5;
			this.PasswordTextB.Text = "When entering a new password, it must be entered twice, exactly as typed, to ensu" +
				"re the password is entered correctly.  Passwords are case-senstivie, meaning tha" +
				"t upper-case letters and lower-case letters are treated differently and are seen" +
				" as different letters.";
			// 
			// PasswordTextC
			// 
			this.PasswordTextC.AutoSize = true;
			this.PasswordTextC.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PasswordTextC.ForeColor = System.Drawing.Color.Red;
			this.PasswordTextC.Location = new System.Drawing.Point(46, 122);
			this.PasswordTextC.Name = "PasswordTextC";
			this.PasswordTextC.Size = new System.Drawing.Size(86, 22);
			this.PasswordTextC.TabIndex = 6;
			this.PasswordTextC.Text = "WARNING";
			// 
			// PasswordTextD
			// 
			this.PasswordTextD.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PasswordTextD.Location = new System.Drawing.Point(46, 148);
			this.PasswordTextD.Name = "PasswordTextD";
			this.PasswordTextD.Size = new System.Drawing.Size(462, 14);
			this.PasswordTextD.TabIndex = 7;
			this.PasswordTextD.Text = "Do NOT lose your password.";
			this.PasswordTextD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lineControl1
			// 
			this.lineControl1.GradientEndColor = System.Drawing.Color.Empty;
			this.lineControl1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.lineControl1.GradientStartColor = System.Drawing.Color.Empty;
			this.lineControl1.LineColor = System.Drawing.Color.Empty;
			this.lineControl1.Location = new System.Drawing.Point(46, 142);
			this.lineControl1.Name = "lineControl1";
			this.lineControl1.Size = new System.Drawing.Size(462, 2);
			this.lineControl1.Style = TalviVel.Windows.Forms.LineStyle.DualRaised;
			this.lineControl1.TabIndex = 0;
			this.lineControl1.TabStop = false;
			// 
			// PasswordTextE
			// 
			this.PasswordTextE.Location = new System.Drawing.Point(46, 164);
			this.PasswordTextE.Name = "PasswordTextE";
			this.PasswordTextE.Size = new System.Drawing.Size(458, 58);
			this.PasswordTextE.TabIndex = 8;
			this.PasswordTextE.Text = "Once entered, the password is never displayed again, nor is it actually stored on" +
				" disk.  Your password is used as part of the encryption process, and thus must b" +
				"e entered each time you log on in order to process data correctly.  Remember, yo" +
				"ur password is never stored in any way.";
			// 
			// PasswordTextF
			// 
			this.PasswordTextF.Location = new System.Drawing.Point(46, 222);
			this.PasswordTextF.Name = "PasswordTextF";
			this.PasswordTextF.Size = new System.Drawing.Size(460, 26);
			this.PasswordTextF.TabIndex = 9;
			this.PasswordTextF.Text = "Your password cannot be recovered if lost.  This means that you will not be able " +
				"to access your files if you lose or forget your password.";
			// 
			// PasswordWarningControl
			// 
			this.Controls.Add(this.PasswordTextF);
			this.Controls.Add(this.PasswordTextE);
			this.Controls.Add(this.lineControl1);
			this.Controls.Add(this.PasswordTextD);
			this.Controls.Add(this.PasswordTextC);
			this.Controls.Add(this.PasswordTextB);
			this.Controls.Add(this.PasswordTextA);
			this.Controls.Add(this.PasswordImage);
			this.HelpTopic = "Passwords";
			this.Name = "PasswordWarningControl";
			this.Size = new System.Drawing.Size(506, 286);
			this.Controls.SetChildIndex(this.PasswordImage, 0);
			this.Controls.SetChildIndex(this.PasswordTextA, 0);
			this.Controls.SetChildIndex(this.PasswordTextB, 0);
			this.Controls.SetChildIndex(this.PasswordTextC, 0);
			this.Controls.SetChildIndex(this.PasswordTextD, 0);
			this.Controls.SetChildIndex(this.lineControl1, 0);
			this.Controls.SetChildIndex(this.PasswordTextE, 0);
			this.Controls.SetChildIndex(this.PasswordTextF, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
