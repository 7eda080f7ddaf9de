/*
 * Shows a fixed-size panel explaining the application identity and, once that identity reports a
 * new ID, reveals a bottom panel with the new ID and name. Assigning AppId subscribes
 * HandleNewIdCreate to the identity's NewIdCreated event. The handler only records the event in a
 * volatile flag and invalidates the control; the next OnPaint copies ApplicationId and Name into
 * the labels and makes the panel visible. Dispose removes that subscription, and AppId must be set
 * before the event fires for the panel ever to appear.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Text;

using TalviVel.Kernel;
using TalviVel.Windows.Forms;

namespace TalviVel.UI
{
	public sealed class NewApplicationIdentityControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox IdImage;
		/// <summary>
		/// Written by HandleNewIdCreate and read by OnPaint; volatile so a write made on the
		/// event's thread is seen by the paint pass on the UI thread. Nothing resets it, so the
		/// reveal happens at most once.
		/// </summary>
		private volatile bool m_DoneFlag = false;
		private TalviVel.Windows.Forms.AntiAliasLabel TitleLabel;
		private TalviVel.Windows.Forms.AntiAliasLabel DescriptionLabel;
		private TalviVel.Windows.Forms.AntiAliasLabel WayTitleLabel;
		private TalviVel.Windows.Forms.AntiAliasLabel WhyDescLabel;
		private TalviVel.Windows.Forms.LineControl TopLine;
		private TalviVel.Windows.Forms.LineControl WhyLine;
		private System.Windows.Forms.Panel BottomPanel;
		private TalviVel.Windows.Forms.AntiAliasLabel NewIdTitleLabel;
		private TalviVel.Windows.Forms.LineControl NewIdLine;
		private TalviVel.Windows.Forms.AntiAliasLabel NewNameTitleLabel;
		private TalviVel.Windows.Forms.AntiAliasLabel NewUniqueIdTitleLabel;
		private TalviVel.Windows.Forms.AntiAliasLabel IdLabel;
		private TalviVel.Windows.Forms.AntiAliasLabel NameLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NewApplicationIdentityControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The designer leaves both text labels at the placeholder "AntiAliasLabel"; the real
			// explanatory text is set here, after InitializeComponent has created the labels.
			DescriptionLabel.Text = "This application creates and maintains a unique application "
				+ "identity.  This identity is unique for each and every installation of the "
				+ "application.  This identity is used in various ways, from helping to secure and "
				+ "authenticate data to identifying the application and installation for registration "
				+ "and purchashed product use.  For registered versions, the application identity is "
				+ "stored with the Quillmark server in case of machine failure, so your "
				+ "access to your protected documents may be restored.";

			WhyDescLabel.Text = "In order to perfectly protect your data, the application "
				+ "generates and utilizes several secret cryptographic keys used not to encrypt data, "
				+ "but rather to encrypt the items that are used to encrypt data - this is "
				+ "referred to as the key protection scheme.  The key protection scheme "
				+ "for this application uses a complex series of operations which depend "
				+ "upon values derived from the current Windows installation.  If the "
				+ "Windows installation fails or Windows is re-installed, these values "
				+ "may be lost.  Storing the application identity on the "
				+ "Quillmark server allows the user to restore the application "
				+ "information after Windows is re-installed.  (The use of Windows-installation-"
				+ "specific values does not compromise application or data security in any way.)";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Detaching the handler stops the identity object from holding this control and
				// calling Invalidate on it after disposal.
				if(m_Id != null)
					m_Id.NewIdCreated -= new NewIdentityEventHandler(HandleNewIdCreate);

				if(components != null)
				{
					components.Dispose();
				}

				m_Id = null;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NewApplicationIdentityControl));
			this.IdImage = new System.Windows.Forms.PictureBox();
			this.TitleLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.TopLine = new TalviVel.Windows.Forms.LineControl();
			this.DescriptionLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.WayTitleLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.WhyDescLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.WhyLine = new TalviVel.Windows.Forms.LineControl();
			this.BottomPanel = new System.Windows.Forms.Panel();
			this.NameLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.IdLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.NewUniqueIdTitleLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.NewNameTitleLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.NewIdLine = new TalviVel.Windows.Forms.LineControl();
			this.NewIdTitleLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.BottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// IdImage
			// 
			this.IdImage.Image = (System.Drawing.Image)(resources.GetObject("IdImage.Image"));
			this.IdImage.Location = new System.Drawing.Point(4, 4);
			this.IdImage.Name = "IdImage";
			this.IdImage.Size = new System.Drawing.Size(32, 32);
			this.IdImage.TabIndex = 0;
			this.IdImage.TabStop = false;
			// 
			// TitleLabel
			// 
			this.TitleLabel.AntiAlias = true;
			this.TitleLabel.AutoSize = true;
			this.TitleLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TitleLabel.Location = new System.Drawing.Point(40, 6);
			this.TitleLabel.Name = "TitleLabel";
			this.TitleLabel.Shadow = true;
			this.TitleLabel.ShadowDepth = 3;
			this.TitleLabel.Size = new System.Drawing.Size(159, 22);
			this.TitleLabel.TabIndex = 1;
			this.TitleLabel.Text = "Application Identity";
			this.TitleLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			// 
			// TopLine
			// 
			this.TopLine.GradientEndColor = System.Drawing.Color.Empty;
			this.TopLine.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.TopLine.GradientStartColor = System.Drawing.Color.Empty;
			this.TopLine.LineColor = System.Drawing.Color.Empty;
			this.TopLine.Location = new System.Drawing.Point(30, 30);
			this.TopLine.Name = "TopLine";
			this.TopLine.Size = new System.Drawing.Size(544, 2);
			this.TopLine.Style = TalviVel.Windows.Forms.LineStyle.Ridge;
			this.TopLine.TabIndex = 0;
			this.TopLine.TabStop = false;
			// 
			// DescriptionLabel
			// 
			this.DescriptionLabel.AntiAlias = true;
			this.DescriptionLabel.Location = new System.Drawing.Point(4, 36);
			this.DescriptionLabel.Name = "DescriptionLabel";
			this.DescriptionLabel.Size = new System.Drawing.Size(570, 72);
			this.DescriptionLabel.TabIndex = 2;
			this.DescriptionLabel.Text = "AntiAliasLabel";
			this.DescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.DescriptionLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// WayTitleLabel
			// 
			this.WayTitleLabel.AntiAlias = true;
			this.WayTitleLabel.AutoSize = true;
			this.WayTitleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.WayTitleLabel.Location = new System.Drawing.Point(4, 112);
			this.WayTitleLabel.Name = "WayTitleLabel";
			this.WayTitleLabel.Size = new System.Drawing.Size(140, 16);
			this.WayTitleLabel.TabIndex = 3;
			this.WayTitleLabel.Text = "Why Is This Neccessary?";
			this.WayTitleLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			// 
			// WhyDescLabel
			// 
			this.WhyDescLabel.AntiAlias = true;
			this.WhyDescLabel.Location = new System.Drawing.Point(4, 128);
			this.WhyDescLabel.Name = "WhyDescLabel";
			this.WhyDescLabel.Size = new System.Drawing.Size(570, 102);
			this.WhyDescLabel.TabIndex = 4;
			this.WhyDescLabel.Text = "AntiAliasLabel";
			this.WhyDescLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.WhyDescLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// WhyLine
			// 
			this.WhyLine.GradientEndColor = System.Drawing.Color.Empty;
			this.WhyLine.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.WhyLine.GradientStartColor = System.Drawing.Color.Empty;
			this.WhyLine.LineColor = System.Drawing.Color.Empty;
			this.WhyLine.Location = new System.Drawing.Point(4, 126);
			this.WhyLine.Name = "WhyLine";
			this.WhyLine.Size = new System.Drawing.Size(570, 2);
			this.WhyLine.Style = TalviVel.Windows.Forms.LineStyle.Ridge;
			this.WhyLine.TabIndex = 0;
			this.WhyLine.TabStop = false;
			// 
			// BottomPanel
			// 
			this.BottomPanel.Controls.Add(this.NameLabel);
			this.BottomPanel.Controls.Add(this.IdLabel);
			this.BottomPanel.Controls.Add(this.NewUniqueIdTitleLabel);
			this.BottomPanel.Controls.Add(this.NewNameTitleLabel);
			this.BottomPanel.Controls.Add(this.NewIdLine);
			this.BottomPanel.Controls.Add(this.NewIdTitleLabel);
			this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.BottomPanel.Location = new System.Drawing.Point(0, 228);
			this.BottomPanel.Name = "BottomPanel";
			this.BottomPanel.Size = new System.Drawing.Size(574, 72);
			this.BottomPanel.TabIndex = 5;
			this.BottomPanel.Visible = false;
			// 
			// NameLabel
			// 
			this.NameLabel.AntiAlias = true;
			this.NameLabel.Location = new System.Drawing.Point(126, 51);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(200, 18);
			this.NameLabel.TabIndex = 4;
			this.NameLabel.Text = "[New Name]";
			this.NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.NameLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
			// 
			// IdLabel
			// 
			this.IdLabel.AntiAlias = true;
			this.IdLabel.Location = new System.Drawing.Point(126, 31);
			this.IdLabel.Name = "IdLabel";
			this.IdLabel.Size = new System.Drawing.Size(300, 18);
			this.IdLabel.TabIndex = 3;
			this.IdLabel.Text = "[New ID]";
			this.IdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.IdLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
			// 
			// NewUniqueIdTitleLabel
			// 
			this.NewUniqueIdTitleLabel.AntiAlias = true;
			this.NewUniqueIdTitleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.NewUniqueIdTitleLabel.Location = new System.Drawing.Point(20, 30);
			this.NewUniqueIdTitleLabel.Name = "NewUniqueIdTitleLabel";
			this.NewUniqueIdTitleLabel.Size = new System.Drawing.Size(100, 18);
			this.NewUniqueIdTitleLabel.TabIndex = 2;
			this.NewUniqueIdTitleLabel.Text = "New Unique ID:";
			this.NewUniqueIdTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.NewUniqueIdTitleLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			// 
			// NewNameTitleLabel
			// 
			this.NewNameTitleLabel.AntiAlias = true;
			this.NewNameTitleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.NewNameTitleLabel.Location = new System.Drawing.Point(20, 50);
			this.NewNameTitleLabel.Name = "NewNameTitleLabel";
			this.NewNameTitleLabel.Size = new System.Drawing.Size(100, 18);
			this.NewNameTitleLabel.TabIndex = 1;
			this.NewNameTitleLabel.Text = "New Name:";
			this.NewNameTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.NewNameTitleLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			// 
			// NewIdLine
			// 
			this.NewIdLine.GradientEndColor = System.Drawing.Color.Empty;
			this.NewIdLine.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.NewIdLine.GradientStartColor = System.Drawing.Color.Empty;
			this.NewIdLine.LineColor = System.Drawing.Color.Empty;
			this.NewIdLine.Location = new System.Drawing.Point(4, 22);
			this.NewIdLine.Name = "NewIdLine";
			this.NewIdLine.Size = new System.Drawing.Size(570, 2);
			this.NewIdLine.Style = TalviVel.Windows.Forms.LineStyle.Ridge;
			this.NewIdLine.TabIndex = 0;
			this.NewIdLine.TabStop = false;
			// 
			// NewIdTitleLabel
			// 
			this.NewIdTitleLabel.AntiAlias = true;
			this.NewIdTitleLabel.AutoSize = true;
			this.NewIdTitleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.NewIdTitleLabel.Location = new System.Drawing.Point(4, 4);
			this.NewIdTitleLabel.Name = "NewIdTitleLabel";
			this.NewIdTitleLabel.Size = new System.Drawing.Size(168, 16);
			this.NewIdTitleLabel.TabIndex = 0;
			this.NewIdTitleLabel.Text = "Your New Application Identity:";
			this.NewIdTitleLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			// 
			// NewApplicationIdentityControl
			// 
			this.Controls.Add(this.BottomPanel);
			this.Controls.Add(this.WhyLine);
			this.Controls.Add(this.WhyDescLabel);
			this.Controls.Add(this.WayTitleLabel);
			this.Controls.Add(this.DescriptionLabel);
			this.Controls.Add(this.TopLine);
			this.Controls.Add(this.TitleLabel);
			this.Controls.Add(this.IdImage);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "NewApplicationIdentityControl";
			this.Size = new System.Drawing.Size(574, 300);
			this.BottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private TalviVel.Kernel.ApplicationIdentity m_Id;
		public TalviVel.Kernel.ApplicationIdentity AppId
		{
			set
			{
				// A null value is ignored and the current identity is kept; each non-null
				// assignment adds one more handler to the identity assigned.
				if(value != null)
				{
					m_Id = value;
					m_Id.NewIdCreated += new NewIdentityEventHandler(HandleNewIdCreate);
				}
			}
			get
			{
				return m_Id;
			}
		}

		/// <summary>
		/// Runs on whatever thread raises the event, so it only sets a flag and asks for a repaint;
		/// the labels are filled later on the UI thread in OnPaint.
		/// </summary>
		private void HandleNewIdCreate(object sender, NewIdentityEventArgs e)
		{
			m_DoneFlag = true;
			this.Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			// Any resize snaps back to the designer size of 574 by 300, which fits the description
			// area plus the 72-pixel bottom panel docked at y 228 (228 + 72 = 300).
			Height = 300;
			Width = 574;
			base.OnResize (e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			// Checking Visible makes this block run once: the first paint after the flag is set
			// fills the labels and shows the panel, and later paints skip it. AppId is non-null
			// here because only its own event sets the flag.
			if(m_DoneFlag && !BottomPanel.Visible)
			{
				IdLabel.Text = AppId.ApplicationId;
				NameLabel.Text = AppId.Name;

				BottomPanel.Visible = true;
				BottomPanel.Height = 72;
				BottomPanel.Dock = DockStyle.Bottom;

				// Showing the panel changes the layout, so the control is invalidated again and
				// DoEvents pumps pending messages so the new labels are drawn before this paint
				// returns.
				Invalidate();
				System.Windows.Forms.Application.DoEvents();
			}
		}
	}
}
