/*
 * A help panel that explains the list of available archives and how to open one, using fixed
 * text, an image from the class's resources and an etched separator line. All layout is built by
 * InitializeComponent when the panel is constructed, and the panel has no behavior of its own.
 */
namespace TalviVel.UI
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using TalviVel.Windows.Forms;

	public class DocumentListAvailableHelp : BaseHelpControl
	{
		private TalviVel.Windows.Forms.LineControl lineControl1;
		private TalviVel.Windows.Forms.AntiAliasLabel HelpLabelB;
		private System.Windows.Forms.Label HelpLabelC;
		private System.Windows.Forms.Label TopLabel;
		private System.Windows.Forms.PictureBox ArchiveImage;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DocumentListAvailableHelp() : base()
		{
			//
			// This call is required by the Windows.Forms Designer.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DocumentListAvailableHelp));
			this.lineControl1 = new TalviVel.Windows.Forms.LineControl();
			this.HelpLabelB = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.HelpLabelC = new System.Windows.Forms.Label();
			this.TopLabel = new System.Windows.Forms.Label();
			this.ArchiveImage = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// lineControl1
			// 
			this.lineControl1.GradientEndColor = System.Drawing.Color.Empty;
			this.lineControl1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.lineControl1.GradientStartColor = System.Drawing.Color.Empty;
			this.lineControl1.LineColor = System.Drawing.Color.Empty;
			this.lineControl1.Location = new System.Drawing.Point(46, 128);
			this.lineControl1.Name = "lineControl1";
			this.lineControl1.Size = new System.Drawing.Size(524, 2);
			this.lineControl1.Style = TalviVel.Windows.Forms.LineStyle.Etched;
			this.lineControl1.TabIndex = 7;
			this.lineControl1.TabStop = false;
			// 
			// HelpLabelB
			// 
			this.HelpLabelB.AntiAlias = true;
			this.HelpLabelB.AutoSize = true;
			this.HelpLabelB.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(0)));
			this.HelpLabelB.Location = new System.Drawing.Point(44, 112);
			this.HelpLabelB.Name = "HelpLabelB";
			this.HelpLabelB.Size = new System.Drawing.Size(116, 17);
			this.HelpLabelB.TabIndex = 11;
			this.HelpLabelB.Text = "Opening An Archive";
			// 
			// HelpLabelC
			// 
			this.HelpLabelC.Location = new System.Drawing.Point(46, 134);
			this.HelpLabelC.Name = "HelpLabelC";
			this.HelpLabelC.Size = new System.Drawing.Size(526, 54);
			this.HelpLabelC.TabIndex = 10;
			this.HelpLabelC.Text = "To open an archive, select its file name in the Available Archives list and click " +
				"the \"Open\" button.  The archive is opened with your User ID and password, so only " +
				"you can read the files it holds.";
			// 
			// TopLabel
			// 
			this.TopLabel.Location = new System.Drawing.Point(80, 44);
			this.TopLabel.Name = "TopLabel";
			this.TopLabel.Size = new System.Drawing.Size(482, 68);
			this.TopLabel.TabIndex = 9;
			this.TopLabel.Text = @"Each time you create a new archive, the file location is remembered by TalviVel.  The list of files on the bottom half of this dialog shows all the archives that you have created and that are still present on the system, with their size, date and location.";
			// 
			// ArchiveImage
			// 
			this.ArchiveImage.Image = ((System.Drawing.Image)(resources.GetObject("ArchiveImage.Image")));
			this.ArchiveImage.Location = new System.Drawing.Point(44, 42);
			this.ArchiveImage.Name = "ArchiveImage";
			this.ArchiveImage.Size = new System.Drawing.Size(32, 32);
			this.ArchiveImage.TabIndex = 8;
			this.ArchiveImage.TabStop = false;
			// 
			// DocumentListAvailableHelp
			// 
			this.Controls.Add(this.lineControl1);
			this.Controls.Add(this.HelpLabelB);
			this.Controls.Add(this.HelpLabelC);
			this.Controls.Add(this.TopLabel);
			this.Controls.Add(this.ArchiveImage);
			this.HelpTopic = "Available TalviVel Archives";
			this.Name = "DocumentListAvailableHelp";
			this.Size = new System.Drawing.Size(578, 236);
			this.Controls.SetChildIndex(this.ArchiveImage, 0);
			this.Controls.SetChildIndex(this.TopLabel, 0);
			this.Controls.SetChildIndex(this.HelpLabelC, 0);
			this.Controls.SetChildIndex(this.HelpLabelB, 0);
			this.Controls.SetChildIndex(this.lineControl1, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
