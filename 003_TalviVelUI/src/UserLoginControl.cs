/*
 * Login panel that checks a typed user ID and password through an assigned RegistryInterface. The
 * host sets Registry, calls IsValid and, on failure, reads ValidationMessage. Enter in the user ID
 * box moves focus to the password box, and Enter there raises ReturnPressed. The two "?" buttons
 * each open a modal help dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TalviVel.Windows.Forms;
using TalviVel.Kernel;


namespace TalviVel.UI
{
	/// <summary>
	/// UserLoginControl - Login control used to enter and validate a user ID and password.
	/// </summary>
	public sealed class UserLoginControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Raised from IsValid only when a non-empty user ID fails TestLogin, never for an empty
		/// ID.
		/// </summary>
		public event EventHandler BadLogin;
		public event EventHandler ReturnPressed;

		#region Designer generated code
		private TalviVel.Windows.Forms.LoginDialogHeader DialogHeader;
		private System.Windows.Forms.PictureBox KeyBox;
		private System.Windows.Forms.PictureBox LockBox;
		private System.Windows.Forms.Label InstructLabel;
		private System.Windows.Forms.Label UserIdLabel;
		private System.Windows.Forms.Label PasswordLabel;
		private System.Windows.Forms.TextBox UserIdText;
		private System.Windows.Forms.TextBox PasswordText;
		private TalviVel.Windows.Forms.XpButton UserIdHelpButton;
		private TalviVel.Windows.Forms.XpButton PasswordHelpButton;
		private TalviVel.Windows.Forms.LineControl LoginBottomLine;
		private System.ComponentModel.Container components = null;
		#endregion

		/// <summary>
		/// Must be assigned before IsValid is called with a non-empty user ID, or the TestLogin
		/// call throws NullReferenceException.
		/// </summary>
		private RegistryInterface m_Registry;
		/// <summary>
		/// Only IsValid sets this, and a successful check leaves it unchanged.
		/// </summary>
		private string m_ValidationMessage = String.Empty;

		public UserLoginControl()
		{
			InitializeComponent();			
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserLoginControl));
			this.DialogHeader = new LoginDialogHeader();
			this.KeyBox = new System.Windows.Forms.PictureBox();
			this.LockBox = new System.Windows.Forms.PictureBox();
			this.InstructLabel = new System.Windows.Forms.Label();
			this.UserIdLabel = new System.Windows.Forms.Label();
			this.PasswordLabel = new System.Windows.Forms.Label();
			this.UserIdText = new System.Windows.Forms.TextBox();
			this.PasswordText = new System.Windows.Forms.TextBox();
			this.UserIdHelpButton = new XpButton();
			this.PasswordHelpButton = new XpButton();
			this.LoginBottomLine = new LineControl();
			this.SuspendLayout();
			//
			// DialogHeader
			//
			this.DialogHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.DialogHeader.Location = new System.Drawing.Point(0, 0);
			this.DialogHeader.Name = "DialogHeader";
			this.DialogHeader.Size = new System.Drawing.Size(374, 62);
			this.DialogHeader.TabIndex = 0;
			//
			// KeyBox
			//
			this.KeyBox.Image = ((System.Drawing.Image)(resources.GetObject("KeyBox.Image")));
			this.KeyBox.Location = new System.Drawing.Point(6, 86);
			this.KeyBox.Name = "KeyBox";
			this.KeyBox.Size = new System.Drawing.Size(32, 32);
			this.KeyBox.TabIndex = 1;
			this.KeyBox.TabStop = false;
			//
			// LockBox
			//
			this.LockBox.Image = ((System.Drawing.Image)(resources.GetObject("LockBox.Image")));
			this.LockBox.Location = new System.Drawing.Point(6, 126);
			this.LockBox.Name = "LockBox";
			this.LockBox.Size = new System.Drawing.Size(32, 32);
			this.LockBox.TabIndex = 2;
			this.LockBox.TabStop = false;
			//
			// InstructLabel
			//
			this.InstructLabel.AutoSize = true;
			this.InstructLabel.Location = new System.Drawing.Point(6, 68);
			this.InstructLabel.Name = "InstructLabel";
			this.InstructLabel.Size = new System.Drawing.Size(208, 17);
			this.InstructLabel.TabIndex = 3;
			this.InstructLabel.Text = "Enter your User ID and password below:";
			//
			// UserIdLabel
			//
			this.UserIdLabel.Location = new System.Drawing.Point(40, 86);
			this.UserIdLabel.Name = "UserIdLabel";
			this.UserIdLabel.Size = new System.Drawing.Size(60, 32);
			this.UserIdLabel.TabIndex = 4;
			this.UserIdLabel.Text = "&User ID:";
			this.UserIdLabel.TextAlign = ContentAlignment.MiddleRight;
			//
			// PasswordLabel
			//
			this.PasswordLabel.Location = new System.Drawing.Point(40, 126);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size(60, 32);
			this.PasswordLabel.TabIndex = 5;
			this.PasswordLabel.Text = "&Password:";
			this.PasswordLabel.TextAlign = ContentAlignment.MiddleRight;
			//
			// UserIdText
			//
			this.UserIdText.Location = new System.Drawing.Point(106, 92);
			this.UserIdText.Name = "UserIdText";
			this.UserIdText.Size = new System.Drawing.Size(190, 21);
			this.UserIdText.TabIndex = 6;
			this.UserIdText.Text = "";
			//
			// PasswordText
			//
			this.PasswordText.Location = new System.Drawing.Point(106, 130);
			this.PasswordText.Name = "PasswordText";
			this.PasswordText.PasswordChar = '*';
			this.PasswordText.Size = new System.Drawing.Size(188, 21);
			this.PasswordText.TabIndex = 7;
			this.PasswordText.Text = "";
			//
			// UserIdHelpButton
			//
			this.UserIdHelpButton.Location = new System.Drawing.Point(296, 92);
			this.UserIdHelpButton.Name = "UserIdHelpButton";
			this.UserIdHelpButton.Size = new System.Drawing.Size(40, 22);
			this.UserIdHelpButton.TabIndex = 8;
			this.UserIdHelpButton.Text = "?";
			//
			// PasswordHelpButton
			//
			this.PasswordHelpButton.Location = new System.Drawing.Point(296, 130);
			this.PasswordHelpButton.Name = "PasswordHelpButton";
			this.PasswordHelpButton.Size = new System.Drawing.Size(40, 22);
			this.PasswordHelpButton.TabIndex = 9;
			this.PasswordHelpButton.Text = "?";
			//
			// LoginBottomLine
			//
			this.LoginBottomLine.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.LoginBottomLine.GradientEndColor = System.Drawing.Color.Empty;
			this.LoginBottomLine.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.LoginBottomLine.GradientStartColor = System.Drawing.Color.Empty;
			this.LoginBottomLine.LineColor = System.Drawing.Color.Empty;
			this.LoginBottomLine.Location = new System.Drawing.Point(0, 164);
			this.LoginBottomLine.Name = "LoginBottomLine";
			this.LoginBottomLine.Size = new System.Drawing.Size(374, 2);
			this.LoginBottomLine.Style = TalviVel.Windows.Forms.LineStyle.Indented;
			this.LoginBottomLine.TabIndex = 0;
			this.LoginBottomLine.TabStop = false;
			//
			// UserLoginControl
			//
			this.Controls.Add(this.LoginBottomLine);
			this.Controls.Add(this.PasswordHelpButton);
			this.Controls.Add(this.UserIdHelpButton);
			this.Controls.Add(this.PasswordText);
			this.Controls.Add(this.UserIdText);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.UserIdLabel);
			this.Controls.Add(this.InstructLabel);
			this.Controls.Add(this.LockBox);
			this.Controls.Add(this.KeyBox);
			this.Controls.Add(this.DialogHeader);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "UserLoginControl";
			this.Size = new System.Drawing.Size(374, 166);
			this.ResumeLayout(false);
		}
		#endregion

		public RegistryInterface Registry
		{
			get { return m_Registry; }
			set { m_Registry = value; }
		}

		public string UserId
		{
			get { return UserIdText.Text; }
		}

		public string ValidationMessage
		{
			get { return m_ValidationMessage; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			this.UserIdHelpButton.Click += new EventHandler(HandleUserIdHelpClick);
			this.PasswordHelpButton.Click += new EventHandler(HandlePasswordHelpClick);

			this.UserIdText.KeyPress += new KeyPressEventHandler(HandleUserIdKeyPress);
			this.PasswordText.KeyPress += new KeyPressEventHandler(HandlePasswordKeyPress);
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			UserIdText.Focus();
		}

		public bool IsValid()
		{
			bool isValid = false;

			if (UserIdText.Text.Length > 0) //user name must be 1 char or more
			{
				// The password may be empty; only the user ID length is checked before this call.
				isValid = m_Registry.TestLogin( UserIdText.Text, PasswordText.Text );

				if (!isValid)
				{
					// BadLogin fires before the message below is set, so a handler reading
					// ValidationMessage still sees the previous text.
					OnBadLogin( EventArgs.Empty );
					m_ValidationMessage = "You have entered a bad user ID and password combinbation.";
				}
			}
			else
			{
				m_ValidationMessage = "Please enter a User ID.";
			}

			return isValid;
		}

		private void OnBadLogin(EventArgs e)
		{
			if ( BadLogin != null )
				BadLogin( this, e );
		}

		private void OnReturnPressed(EventArgs e)
		{
			if ( ReturnPressed != null )
				ReturnPressed( this, e );
		}

		private void HandleUserIdHelpClick(object sender, EventArgs e)
		{
			HelpDisplayDialog dialog = null;
            // The wait cursor covers building the dialog. ShowDialog blocks until the dialog
            // closes; then it is disposed and the cursor is restored.
            Cursor = Cursors.WaitCursor;
			dialog = new HelpDisplayDialog();
			dialog.ShowHelp( new UserIdHelpControl() );
			dialog.ShowDialog();
			dialog.Dispose();
			dialog = null;
            Cursor = Cursors.Default;
		}


		private void HandlePasswordHelpClick(object sender, EventArgs e)
		{
			HelpDisplayDialog dialog = null;
            Cursor = Cursors.WaitCursor;
			dialog = new HelpDisplayDialog();
			dialog.ShowHelp( new PasswordWarningControl() );
			dialog.ShowDialog();
			dialog.Dispose();
			dialog = null;
            Cursor = Cursors.Default;
		}
		private void HandleUserIdKeyPress(object sender, KeyPressEventArgs e)
		{
			// Keys.Enter is 13, the carriage return a TextBox reports for the Enter key. Setting
			// Handled stops the box from processing that key.
			if ( e.KeyChar == System.Convert.ToChar( System.Windows.Forms.Keys.Enter ))
			{
				e.Handled = true;
				PasswordText.Focus();
			}
			
			// Forwards every key typed in the box, Enter included, to this control's own KeyPress
			// subscribers, with Handled already set for Enter.
			base.OnKeyPress (e);
		}

		private void HandlePasswordKeyPress (object sender, KeyPressEventArgs e)
		{			
			if ( e.KeyChar == System.Convert.ToChar( System.Windows.Forms.Keys.Enter ))
			{
				e.Handled = true;
				PasswordText.Focus();
				OnReturnPressed( System.EventArgs.Empty );
			}
			
			base.OnKeyPress (e);
		}
	}
}
