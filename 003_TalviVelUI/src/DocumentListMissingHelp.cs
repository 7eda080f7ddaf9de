/*
 * A help panel that explains missing archives, deleting one archive record and clearing the whole
 * history, using fixed text, an image from the class's resources and etched separator lines. All
 * layout is built by InitializeComponent when the panel is constructed, and the panel has no
 * behavior of its own.
 */
namespace TalviVel.UI
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using TalviVel.Windows.Forms;
	using TalviVel.Kernel;

	public class DocumentListMissingHelp : BaseHelpControl
	{
		private TalviVel.Windows.Forms.LineControl lineControl1;
		private TalviVel.Windows.Forms.AntiAliasLabel HelpLabelB;
		private System.Windows.Forms.Label HelpLabelC;
		private System.Windows.Forms.Label TopLabel;
		private System.Windows.Forms.PictureBox ArchiveImage;
		private TalviVel.Windows.Forms.LineControl lineControl2;
		private TalviVel.Windows.Forms.AntiAliasLabel HelpLabelD;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DocumentListMissingHelp() : base()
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
			// The base call always runs, even when disposing is false, and the base control also
			// releases the child labels, lines and picture added to Controls.
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DocumentListMissingHelp));
			this.lineControl1 = new TalviVel.Windows.Forms.LineControl();
			this.HelpLabelB = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.HelpLabelC = new System.Windows.Forms.Label();
			this.TopLabel = new System.Windows.Forms.Label();
			this.ArchiveImage = new System.Windows.Forms.PictureBox();
			this.lineControl2 = new TalviVel.Windows.Forms.LineControl();
			this.HelpLabelD = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.label1 = new System.Windows.Forms.Label();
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
			this.HelpLabelB.Text = "Deleting An Archive";
			// 
			// HelpLabelC
			// 
			this.HelpLabelC.Location = new System.Drawing.Point(46, 134);
			this.HelpLabelC.Name = "HelpLabelC";
			this.HelpLabelC.Size = new System.Drawing.Size(526, 66);
			this.HelpLabelC.TabIndex = 10;
			this.HelpLabelC.Text = "If and when it becomes neccessary to delete a TalviVel Archive, your fil" +
				"e creation information will remain in TalviVel event after you delete" +
				" the physical file from disk.  To delete this information, select the correct f" +
				"ile name in the Missing Archives list, and click the \"Delete\" button.  This fil" +
				"e entry will be removed.  After this point, it will no longer be possible to de" +
				"crypt the original file, even if the physical file is restored.";
			// 
			// TopLabel
			// 
			this.TopLabel.Location = new System.Drawing.Point(80, 44);
			this.TopLabel.Name = "TopLabel";
			this.TopLabel.Size = new System.Drawing.Size(482, 68);
			this.TopLabel.TabIndex = 9;
			this.TopLabel.Text = @"Each time you create a new archive, the file location is remembered by TalviVel.  This is neccessary for security purposes to ensure no one else may access your data.  It is possible to create an archive, and have it moved or deleted.  The list of files, if any, on the bottom half of this dialog show all the files that were once created by you but are now missing.";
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
			// lineControl2
			// 
			this.lineControl2.GradientEndColor = System.Drawing.Color.Empty;
			this.lineControl2.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.lineControl2.GradientStartColor = System.Drawing.Color.Empty;
			this.lineControl2.LineColor = System.Drawing.Color.Empty;
			this.lineControl2.Location = new System.Drawing.Point(46, 222);
			this.lineControl2.Name = "lineControl2";
			this.lineControl2.Size = new System.Drawing.Size(522, 2);
			this.lineControl2.Style = TalviVel.Windows.Forms.LineStyle.Etched;
			this.lineControl2.TabIndex = 12;
			this.lineControl2.TabStop = false;
			// 
			// HelpLabelD
			// 
			this.HelpLabelD.AntiAlias = true;
			this.HelpLabelD.AutoSize = true;
			this.HelpLabelD.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(0)));
			this.HelpLabelD.Location = new System.Drawing.Point(46, 206);
			this.HelpLabelD.Name = "HelpLabelD";
			this.HelpLabelD.Size = new System.Drawing.Size(126, 17);
			this.HelpLabelD.TabIndex = 14;
			this.HelpLabelD.Text = "Clearing Your History";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(46, 228);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(526, 56);
			this.label1.TabIndex = 13;
			this.label1.Text = "After some time of usage, you may find that you have several old file entries tha" +
				"t are no longer present on disk, and will never be used again.  Instead of delet" +
				"eing each entry one at the time, you may clear the entire list of invalid archiv" +
				"e files by clicking the \"Clear History\" button.  Once done, it will no longer b" +
				"e possible to decrypt the original file entries, even if the physical files are" +
				" restored.";
			// 
			// DocumentListMissingHelp
			// 
			this.Controls.Add(this.lineControl2);
			this.Controls.Add(this.HelpLabelD);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lineControl1);
			this.Controls.Add(this.HelpLabelB);
			this.Controls.Add(this.HelpLabelC);
			this.Controls.Add(this.TopLabel);
			this.Controls.Add(this.ArchiveImage);
			this.HelpTopic = "Missing TalviVel Archives";
			this.Name = "DocumentListMissingHelp";
			this.Size = new System.Drawing.Size(578, 320);
			this.Controls.SetChildIndex(this.ArchiveImage, 0);
			this.Controls.SetChildIndex(this.TopLabel, 0);
			this.Controls.SetChildIndex(this.HelpLabelC, 0);
			this.Controls.SetChildIndex(this.HelpLabelB, 0);
			this.Controls.SetChildIndex(this.lineControl1, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.HelpLabelD, 0);
			this.Controls.SetChildIndex(this.lineControl2, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
