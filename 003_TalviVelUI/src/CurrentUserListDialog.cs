/*
 * A small fixed dialog that lists the user IDs already held by the registry, so a new user can
 * pick one that is free. The list is filled when the dialog loads; Close closes it.
 */
namespace TalviVel.UI
{
	using System;
	using System.Windows.Forms;
	using TalviVel.Kernel;
	using TalviVel.Windows.Forms;

	public class CurrentUserListDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox UserList;
		private System.Windows.Forms.Panel BottomPanel;
		private TalviVel.Windows.Forms.XpButton CloseButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private RegistryInterface m_Registry;

		public CurrentUserListDialog()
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
			this.UserList = new System.Windows.Forms.ListBox();
			this.BottomPanel = new System.Windows.Forms.Panel();
			this.CloseButton = new TalviVel.Windows.Forms.XpButton();
			this.BottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// UserList
			// 
			this.UserList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UserList.Name = "UserList";
			this.UserList.Sorted = true;
			this.UserList.TabIndex = 0;
			// 
			// BottomPanel
			// 
			this.BottomPanel.Controls.Add(this.CloseButton);
			this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.BottomPanel.Name = "BottomPanel";
			this.BottomPanel.Size = new System.Drawing.Size(232, 32);
			this.BottomPanel.TabIndex = 1;
			// 
			// CloseButton
			// 
			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.CloseButton.Location = new System.Drawing.Point(146, 4);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(81, 25);
			this.CloseButton.TabIndex = 0;
			this.CloseButton.Text = "Close";
			// 
			// CurrentUserListDialog
			// 
			this.AcceptButton = this.CloseButton;
			this.CancelButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(232, 206);
			this.Controls.Add(this.UserList);
			this.Controls.Add(this.BottomPanel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CurrentUserListDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "User IDs In Use";
			this.BottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Gets/Sets the registry whose users are listed.
		/// </summary>
		public RegistryInterface Registry
		{
			set {m_Registry = value;}
			get {return m_Registry;}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			UserList.Items.Clear();
			UserList.Items.AddRange(m_Registry.GetUserList());
		}
	}
}
