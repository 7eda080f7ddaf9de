/*
 * Collects a new user ID in a text box and checks it against a RegistryInterface that callers
 * supply through Registry before validating or using the "..." button. IsValid accepts only a
 * non-empty ID that the registry reports as unused, and otherwise leaves the reason in
 * ValidationMessage. The button is wired in OnLoad and opens a modal CurrentUserListDialog over
 * the same registry.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TalviVel.Kernel;
using TalviVel.Windows.Forms;

namespace TalviVel.UI
{
	public sealed class NewUserIdControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox UserIdImage;
		private TalviVel.Windows.Forms.XpButton UserEllipseButton;
		private System.Windows.Forms.Panel LeftPanel;
		private System.Windows.Forms.Panel RightPanel;
		private System.Windows.Forms.Panel TextPanel;
		private TalviVel.Windows.Forms.AntiAliasLabel UserIdLabel;
		private System.Windows.Forms.TextBox NewUserIdText;
		private System.Windows.Forms.Panel PadPanel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private RegistryInterface m_Registry;
        private string m_ValidationMessage = String.Empty;

		public NewUserIdControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				m_Registry = null;
                m_ValidationMessage = null;

				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NewUserIdControl));
            this.UserIdImage = new System.Windows.Forms.PictureBox();
            this.UserIdLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
            this.NewUserIdText = new System.Windows.Forms.TextBox();
            this.UserEllipseButton = new TalviVel.Windows.Forms.XpButton();
            this.LeftPanel = new System.Windows.Forms.Panel();
            this.RightPanel = new System.Windows.Forms.Panel();
            this.TextPanel = new System.Windows.Forms.Panel();
            this.PadPanel = new System.Windows.Forms.Panel();
            this.LeftPanel.SuspendLayout();
            this.RightPanel.SuspendLayout();
            this.TextPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // UserIdImage
            // 
            this.UserIdImage.Image = ((System.Drawing.Image)(resources.GetObject("UserIdImage.Image")));
            this.UserIdImage.Location = new System.Drawing.Point(4, 4);
            this.UserIdImage.Name = "UserIdImage";
            this.UserIdImage.Size = new System.Drawing.Size(32, 32);
            this.UserIdImage.TabIndex = 0;
            this.UserIdImage.TabStop = false;
            // 
            // UserIdLabel
            // 
            this.UserIdLabel.AntiAlias = true;
            this.UserIdLabel.Location = new System.Drawing.Point(38, 3);
            this.UserIdLabel.Name = "UserIdLabel";
            this.UserIdLabel.Size = new System.Drawing.Size(106, 32);
            this.UserIdLabel.TabIndex = 0;
            this.UserIdLabel.Text = "Enter New User ID:";
            this.UserIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.UserIdLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // 
            // NewUserIdText
            // 
            this.NewUserIdText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NewUserIdText.Location = new System.Drawing.Point(0, 10);
            this.NewUserIdText.Name = "NewUserIdText";
            this.NewUserIdText.Size = new System.Drawing.Size(328, 21);
            this.NewUserIdText.TabIndex = 1;
            this.NewUserIdText.Text = "";
            // 
            // UserEllipseButton
            // 
            this.UserEllipseButton.Location = new System.Drawing.Point(2, 8);
            this.UserEllipseButton.Name = "UserEllipseButton";
            this.UserEllipseButton.Size = new System.Drawing.Size(25, 25);
            this.UserEllipseButton.TabIndex = 2;
            this.UserEllipseButton.Text = "...";
            // 
            // LeftPanel
            // 
            this.LeftPanel.Controls.Add(this.UserIdImage);
            this.LeftPanel.Controls.Add(this.UserIdLabel);
            this.LeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftPanel.Location = new System.Drawing.Point(0, 0);
            this.LeftPanel.Name = "LeftPanel";
            this.LeftPanel.Size = new System.Drawing.Size(144, 38);
            this.LeftPanel.TabIndex = 4;
            // 
            // RightPanel
            // 
            this.RightPanel.Controls.Add(this.UserEllipseButton);
            this.RightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightPanel.Location = new System.Drawing.Point(472, 0);
            this.RightPanel.Name = "RightPanel";
            this.RightPanel.Size = new System.Drawing.Size(28, 38);
            this.RightPanel.TabIndex = 5;
            // 
            // TextPanel
            // 
            this.TextPanel.Controls.Add(this.NewUserIdText);
            this.TextPanel.Controls.Add(this.PadPanel);
            this.TextPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextPanel.Location = new System.Drawing.Point(144, 0);
            this.TextPanel.Name = "TextPanel";
            this.TextPanel.Size = new System.Drawing.Size(328, 38);
            this.TextPanel.TabIndex = 6;
            // 
            // PadPanel
            // 
            this.PadPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.PadPanel.Location = new System.Drawing.Point(0, 0);
            this.PadPanel.Name = "PadPanel";
            this.PadPanel.Size = new System.Drawing.Size(328, 10);
            this.PadPanel.TabIndex = 3;
            // 
            // NewUserIdControl
            // 
            this.Controls.Add(this.TextPanel);
            this.Controls.Add(this.RightPanel);
            this.Controls.Add(this.LeftPanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "NewUserIdControl";
            this.Size = new System.Drawing.Size(500, 38);
            this.LeftPanel.ResumeLayout(false);
            this.RightPanel.ResumeLayout(false);
            this.TextPanel.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion

		public RegistryInterface Registry
		{
			set {m_Registry = value;}
			get {return m_Registry;}
		}

		/// <summary>
		/// Returns the raw text box contents with no trimming, which is the same value that IsValid
		/// checks.
		/// </summary>
		public string NewUserId
		{
			get {return NewUserIdText.Text;}
		}

        public string ValidationMessage
        {
            get {return m_ValidationMessage;}
        }

        /// <summary>
        /// The click handler is attached when the control loads; HandleUserEllipseClick passes
        /// m_Registry to the dialog, so Registry should be set before the button is used.
        /// </summary>
        protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			this.UserEllipseButton.Click += new EventHandler(HandleUserEllipseClick);
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter (e);
			this.NewUserIdText.Focus();
		}

        /// <summary>
        /// Returns true only for non-empty text that m_Registry.UserExists reports as absent. For
        /// example, an empty box yields false with "Please enter a User ID.", and a taken ID yields
        /// false with the in-use message. A passing check leaves ValidationMessage as it was, and a
        /// null Registry makes the lookup throw for non-empty text.
        /// </summary>
        public bool IsValid()
        {
            bool IsValidFlag = false;

            if(this.NewUserIdText.Text.Length > 0)
            {
                if(!m_Registry.UserExists(this.NewUserIdText.Text))
                    IsValidFlag = true;
                else
                    m_ValidationMessage = "That User ID is already in use.";
            }
            else
            {
                m_ValidationMessage = "Please enter a User ID.";
            }
            
            return IsValidFlag;
        }

		private void HandleUserEllipseClick(object sender, EventArgs e)
		{
			// The wait cursor covers building and showing the modal dialog. ShowDialog blocks
			// until the dialog closes, after which the dialog is disposed and the default cursor
			// is restored.
			this.Cursor = Cursors.WaitCursor;

			CurrentUserListDialog CuList = new CurrentUserListDialog();
			CuList.Registry = m_Registry;
			CuList.ShowDialog();
			CuList.Dispose();
			CuList = null;

			this.Cursor = Cursors.Default;
		}
	}
}
