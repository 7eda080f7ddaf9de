/*
 * Shows the selected drive's size and free space, and when Start is clicked runs a fixed wipe
 * sequence on the UI thread. First it fills small free-space blocks with SpaceFill files. Then it
 * runs thirteen DiskWriteOperation passes, each with its own byte pattern and status row. Last, it
 * deletes a control file and securely erases the fill files. Each pass is begun and then ended
 * synchronously, with Application.DoEvents pumping messages so progress events can repaint
 * SubStatus and TimeRemaining. m_CurrentOp and m_Canceled are shared with the Cancel handler, and
 * SelectedDrive must be set before the form loads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using TalviVel.Common;
using System.Windows.Forms;
using TalviVel.Windows.Forms;
using System.Security.Cryptography;
using System.IO;

namespace TalviVel.WipeDisk.UI
{
	public sealed class MainDialog : System.Windows.Forms.Form
	{
		private TalviVel.Windows.Forms.DialogHeader DialogHeader;
		private System.Windows.Forms.Panel BottomPanel;
		private TalviVel.Windows.Forms.LineControl BottomLine;
		private System.Windows.Forms.Panel ButtonPanel;
		private TalviVel.Windows.Forms.XpButton CloseButton;
		private System.Windows.Forms.Panel DriveInfoPanel;
		private StatusItemControl DiskWrite1;
		private StatusItemControl DiskWrite2;
		private StatusItemControl DiskWrite4;
		private StatusItemControl DiskWrite5;
		private StatusItemControl DiskWrite6;
		private StatusItemControl RandomWrite1;
		private StatusItemControl RandomWrite2;
		private StatusItemControl RandomWrite3;
		private StatusItemControl DiskWrite7;
		private StatusItemControl DiskWrite8;
		private StatusItemControl DiskWrite9;
		private StatusItemControl DiskWrite10;
		private StatusItemControl FinishAndEnd;
		private System.Windows.Forms.Panel TopPanel;
		private System.Windows.Forms.Panel TaskPanel;
		private System.Windows.Forms.Panel StatusPanel;
		private StatusItemControl DiskWrite3;
		private TalviVel.UI.StatusUpdateControl SubStatus;
		private ElapsedTimeUpdateControl TimeRemaining;
		private AntiAliasLabel DriveLetter;
		private AntiAliasLabel VolumeName;
		private LineControl DividerA;
		private LineControl TitleControl;
		private AntiAliasLabel DriveTitleLabel;
		private AntiAliasLabel TotalSpaceTitle;
		private AntiAliasLabel TotalSpaceLabel;
		private AntiAliasLabel FreeSpaceLabel;
		private AntiAliasLabel FreeSpaceTitle;
		private XpButton StartButton;

		private LineControl lineControl1;
		private LineControl lineControl2;
		private LineControl lineControl3;
		/// <summary>
		/// Must be assigned through SelectedDrive before the form is shown, because OnLoad and
		/// every pass dereference it.
		/// </summary>
		private TalviVel.Common.DriveInfo m_SelectedDrive = null;
		/// <summary>
		/// Non-null only while RunDiskWriteOperation is inside a pass; the Cancel handler uses it
		/// to choose between closing and cancelling.
		/// </summary>
		private DiskWriteOperation m_CurrentOp = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set only by the Cancel handler and never reset, so every later RunDiskWriteOperation
		/// call in the current sequence returns without writing.
		/// </summary>
		private bool m_Canceled = false;
		public MainDialog()
		{
			InitializeComponent();

			// Make sure the drive information renders with anti-aliasing
			FreeSpaceLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
			TotalSpaceLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
			VolumeName.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				m_SelectedDrive = null;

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainDialog));
			this.DialogHeader = new TalviVel.Windows.Forms.DialogHeader();
			this.BottomPanel = new System.Windows.Forms.Panel();
			this.ButtonPanel = new System.Windows.Forms.Panel();
			this.StartButton = new TalviVel.Windows.Forms.XpButton();
			this.CloseButton = new TalviVel.Windows.Forms.XpButton();
			this.BottomLine = new TalviVel.Windows.Forms.LineControl();
			this.DriveInfoPanel = new System.Windows.Forms.Panel();
			this.lineControl3 = new TalviVel.Windows.Forms.LineControl();
			this.lineControl1 = new TalviVel.Windows.Forms.LineControl();
			this.lineControl2 = new TalviVel.Windows.Forms.LineControl();
			this.TitleControl = new TalviVel.Windows.Forms.LineControl();
			this.DriveTitleLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.DividerA = new TalviVel.Windows.Forms.LineControl();
			this.FreeSpaceTitle = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.FreeSpaceLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.TotalSpaceLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.TotalSpaceTitle = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.VolumeName = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.DriveLetter = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.TaskPanel = new System.Windows.Forms.Panel();
			this.FinishAndEnd = new StatusItemControl();
			this.DiskWrite10 = new StatusItemControl();
			this.DiskWrite9 = new StatusItemControl();
			this.DiskWrite8 = new StatusItemControl();
			this.DiskWrite7 = new StatusItemControl();
			this.RandomWrite3 = new StatusItemControl();
			this.RandomWrite2 = new StatusItemControl();
			this.RandomWrite1 = new StatusItemControl();
			this.DiskWrite6 = new StatusItemControl();
			this.DiskWrite5 = new StatusItemControl();
			this.DiskWrite4 = new StatusItemControl();
			this.DiskWrite3 = new StatusItemControl();
			this.DiskWrite2 = new StatusItemControl();
			this.DiskWrite1 = new StatusItemControl();
			this.TopPanel = new System.Windows.Forms.Panel();
			this.StatusPanel = new System.Windows.Forms.Panel();
			this.TimeRemaining = new TalviVel.WipeDisk.UI.ElapsedTimeUpdateControl();
			this.SubStatus = new TalviVel.UI.StatusUpdateControl();
			this.BottomPanel.SuspendLayout();
			this.ButtonPanel.SuspendLayout();
			this.DriveInfoPanel.SuspendLayout();
			this.lineControl1.SuspendLayout();
			this.TitleControl.SuspendLayout();
			this.TaskPanel.SuspendLayout();
			this.TopPanel.SuspendLayout();
			this.StatusPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// DialogHeader
			// 
			this.DialogHeader.Caption = "Secure Free Space Cleaner";
			this.DialogHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.DialogHeader.Image = ((System.Drawing.Image)(resources.GetObject("DialogHeader.Image")));
			this.DialogHeader.InstructionText = "This utility will secure the free space by removing the content of old deleted fi" +
				"les from the selected drive.";
			this.DialogHeader.Location = new System.Drawing.Point(0, 0);
			this.DialogHeader.Name = "DialogHeader";
			this.DialogHeader.Size = new System.Drawing.Size(578, 44);
			this.DialogHeader.TabIndex = 0;
			this.DialogHeader.TabStop = false;
			// 
			// BottomPanel
			// 
			this.BottomPanel.Controls.Add(this.ButtonPanel);
			this.BottomPanel.Controls.Add(this.BottomLine);
			this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.BottomPanel.Location = new System.Drawing.Point(0, 439);
			this.BottomPanel.Name = "BottomPanel";
			this.BottomPanel.Size = new System.Drawing.Size(578, 32);
			this.BottomPanel.TabIndex = 1;
			// 
			// ButtonPanel
			// 
			this.ButtonPanel.Controls.Add(this.StartButton);
			this.ButtonPanel.Controls.Add(this.CloseButton);
			this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.ButtonPanel.Location = new System.Drawing.Point(404, 2);
			this.ButtonPanel.Name = "ButtonPanel";
			this.ButtonPanel.Size = new System.Drawing.Size(174, 30);
			this.ButtonPanel.TabIndex = 1;
			// 
			// StartButton
			// 
			this.StartButton.Image = ((System.Drawing.Image)(resources.GetObject("StartButton.Image")));
			this.StartButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.StartButton.Location = new System.Drawing.Point(0, 2);
			this.StartButton.Name = "StartButton";
			this.StartButton.Size = new System.Drawing.Size(81, 25);
			this.StartButton.TabIndex = 1;
			this.StartButton.Text = "Start";
			// 
			// CloseButton
			// 
			this.CloseButton.Image = ((System.Drawing.Image)(resources.GetObject("CloseButton.Image")));
			this.CloseButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.CloseButton.Location = new System.Drawing.Point(88, 2);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(81, 25);
			this.CloseButton.TabIndex = 0;
			this.CloseButton.Text = "Cancel";
			// 
			// BottomLine
			// 
			this.BottomLine.Dock = System.Windows.Forms.DockStyle.Top;
			this.BottomLine.GradientEndColor = System.Drawing.Color.Empty;
			this.BottomLine.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.BottomLine.GradientStartColor = System.Drawing.Color.Empty;
			this.BottomLine.LineColor = System.Drawing.Color.Empty;
			this.BottomLine.Location = new System.Drawing.Point(0, 0);
			this.BottomLine.Name = "BottomLine";
			this.BottomLine.Size = new System.Drawing.Size(578, 2);
			this.BottomLine.Style = TalviVel.Windows.Forms.LineStyle.Classic;
			this.BottomLine.TabIndex = 0;
			this.BottomLine.TabStop = false;
			// 
			// DriveInfoPanel
			// 
			this.DriveInfoPanel.Controls.Add(this.lineControl3);
			this.DriveInfoPanel.Controls.Add(this.lineControl1);
			this.DriveInfoPanel.Controls.Add(this.TitleControl);
			this.DriveInfoPanel.Controls.Add(this.DividerA);
			this.DriveInfoPanel.Controls.Add(this.FreeSpaceTitle);
			this.DriveInfoPanel.Controls.Add(this.FreeSpaceLabel);
			this.DriveInfoPanel.Controls.Add(this.TotalSpaceLabel);
			this.DriveInfoPanel.Controls.Add(this.TotalSpaceTitle);
			this.DriveInfoPanel.Controls.Add(this.VolumeName);
			this.DriveInfoPanel.Controls.Add(this.DriveLetter);
			this.DriveInfoPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.DriveInfoPanel.Location = new System.Drawing.Point(0, 0);
			this.DriveInfoPanel.Name = "DriveInfoPanel";
			this.DriveInfoPanel.Size = new System.Drawing.Size(174, 302);
			this.DriveInfoPanel.TabIndex = 2;
			// 
			// lineControl3
			// 
			this.lineControl3.GradientEndColor = System.Drawing.Color.Empty;
			this.lineControl3.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.lineControl3.GradientStartColor = System.Drawing.Color.Empty;
			this.lineControl3.LineColor = System.Drawing.Color.Empty;
			this.lineControl3.Location = new System.Drawing.Point(4, 136);
			this.lineControl3.Name = "lineControl3";
			this.lineControl3.Size = new System.Drawing.Size(166, 2);
			this.lineControl3.Style = TalviVel.Windows.Forms.LineStyle.Classic;
			this.lineControl3.TabIndex = 8;
			this.lineControl3.TabStop = false;
			// 
			// lineControl1
			// 
			this.lineControl1.Controls.Add(this.lineControl2);
			this.lineControl1.GradientEndColor = System.Drawing.Color.Empty;
			this.lineControl1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.lineControl1.GradientStartColor = System.Drawing.Color.Empty;
			this.lineControl1.LineColor = System.Drawing.Color.Empty;
			this.lineControl1.Location = new System.Drawing.Point(4, 98);
			this.lineControl1.Name = "lineControl1";
			this.lineControl1.Size = new System.Drawing.Size(166, 2);
			this.lineControl1.Style = TalviVel.Windows.Forms.LineStyle.Classic;
			this.lineControl1.TabIndex = 7;
			this.lineControl1.TabStop = false;
			// 
			// lineControl2
			// 
			this.lineControl2.GradientEndColor = System.Drawing.Color.Empty;
			this.lineControl2.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.lineControl2.GradientStartColor = System.Drawing.Color.Empty;
			this.lineControl2.LineColor = System.Drawing.Color.Empty;
			this.lineControl2.Location = new System.Drawing.Point(0, 0);
			this.lineControl2.Name = "lineControl2";
			this.lineControl2.Size = new System.Drawing.Size(166, 2);
			this.lineControl2.Style = TalviVel.Windows.Forms.LineStyle.Classic;
			this.lineControl2.TabIndex = 1;
			this.lineControl2.TabStop = false;
			// 
			// TitleControl
			// 
			this.TitleControl.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.TitleControl.Controls.Add(this.DriveTitleLabel);
			this.TitleControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.TitleControl.GradientEndColor = System.Drawing.Color.Empty;
			this.TitleControl.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.TitleControl.GradientStartColor = System.Drawing.Color.Empty;
			this.TitleControl.LineColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.TitleControl.Location = new System.Drawing.Point(0, 0);
			this.TitleControl.Name = "TitleControl";
			this.TitleControl.Size = new System.Drawing.Size(174, 18);
			this.TitleControl.Style = TalviVel.Windows.Forms.LineStyle.Office2003LightWeb;
			this.TitleControl.TabIndex = 0;
			this.TitleControl.TabStop = false;
			// 
			// DriveTitleLabel
			// 
			this.DriveTitleLabel.AntiAlias = true;
			this.DriveTitleLabel.AutoSize = true;
			this.DriveTitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DriveTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.DriveTitleLabel.Name = "DriveTitleLabel";
			this.DriveTitleLabel.Size = new System.Drawing.Size(76, 17);
			this.DriveTitleLabel.TabIndex = 0;
			this.DriveTitleLabel.Text = "Selected Drive";
			this.DriveTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DividerA
			// 
			this.DividerA.GradientEndColor = System.Drawing.Color.Empty;
			this.DividerA.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.DividerA.GradientStartColor = System.Drawing.Color.Empty;
			this.DividerA.LineColor = System.Drawing.Color.Empty;
			this.DividerA.Location = new System.Drawing.Point(4, 60);
			this.DividerA.Name = "DividerA";
			this.DividerA.Size = new System.Drawing.Size(166, 2);
			this.DividerA.Style = TalviVel.Windows.Forms.LineStyle.Classic;
			this.DividerA.TabIndex = 0;
			this.DividerA.TabStop = false;
			// 
			// FreeSpaceTitle
			// 
			this.FreeSpaceTitle.AntiAlias = true;
			this.FreeSpaceTitle.AutoSize = true;
			this.FreeSpaceTitle.Location = new System.Drawing.Point(4, 102);
			this.FreeSpaceTitle.Name = "FreeSpaceTitle";
			this.FreeSpaceTitle.Size = new System.Drawing.Size(63, 17);
			this.FreeSpaceTitle.TabIndex = 6;
			this.FreeSpaceTitle.Text = "Free Space:";
			// 
			// FreeSpaceLabel
			// 
			this.FreeSpaceLabel.AntiAlias = true;
			this.FreeSpaceLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FreeSpaceLabel.Location = new System.Drawing.Point(4, 118);
			this.FreeSpaceLabel.Name = "FreeSpaceLabel";
			this.FreeSpaceLabel.Size = new System.Drawing.Size(166, 17);
			this.FreeSpaceLabel.TabIndex = 4;
			this.FreeSpaceLabel.Text = "000,000,000,000";
			this.FreeSpaceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.FreeSpaceLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// TotalSpaceLabel
			// 
			this.TotalSpaceLabel.AntiAlias = true;
			this.TotalSpaceLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.TotalSpaceLabel.Location = new System.Drawing.Point(4, 80);
			this.TotalSpaceLabel.Name = "TotalSpaceLabel";
			this.TotalSpaceLabel.Size = new System.Drawing.Size(166, 17);
			this.TotalSpaceLabel.TabIndex = 3;
			this.TotalSpaceLabel.Text = "000,000,000 MB";
			this.TotalSpaceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.TotalSpaceLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// TotalSpaceTitle
			// 
			this.TotalSpaceTitle.AntiAlias = true;
			this.TotalSpaceTitle.AutoSize = true;
			this.TotalSpaceTitle.Location = new System.Drawing.Point(4, 64);
			this.TotalSpaceTitle.Name = "TotalSpaceTitle";
			this.TotalSpaceTitle.Size = new System.Drawing.Size(67, 17);
			this.TotalSpaceTitle.TabIndex = 2;
			this.TotalSpaceTitle.Text = "Total Space:";
			// 
			// VolumeName
			// 
			this.VolumeName.AntiAlias = true;
			this.VolumeName.AutoSize = true;
			this.VolumeName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.VolumeName.Location = new System.Drawing.Point(4, 38);
			this.VolumeName.Name = "VolumeName";
			this.VolumeName.Size = new System.Drawing.Size(90, 17);
			this.VolumeName.TabIndex = 1;
			this.VolumeName.Text = "[VolumeName]";
			this.VolumeName.TextRenderQuality = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// DriveLetter
			// 
			this.DriveLetter.AntiAlias = true;
			this.DriveLetter.AutoSize = true;
			this.DriveLetter.Location = new System.Drawing.Point(4, 22);
			this.DriveLetter.Name = "DriveLetter";
			this.DriveLetter.Size = new System.Drawing.Size(53, 17);
			this.DriveLetter.TabIndex = 0;
			this.DriveLetter.Text = "Drive: X:\\";
			// 
			// TaskPanel
			// 
			this.TaskPanel.Controls.Add(this.FinishAndEnd);
			this.TaskPanel.Controls.Add(this.DiskWrite10);
			this.TaskPanel.Controls.Add(this.DiskWrite9);
			this.TaskPanel.Controls.Add(this.DiskWrite8);
			this.TaskPanel.Controls.Add(this.DiskWrite7);
			this.TaskPanel.Controls.Add(this.RandomWrite3);
			this.TaskPanel.Controls.Add(this.RandomWrite2);
			this.TaskPanel.Controls.Add(this.RandomWrite1);
			this.TaskPanel.Controls.Add(this.DiskWrite6);
			this.TaskPanel.Controls.Add(this.DiskWrite5);
			this.TaskPanel.Controls.Add(this.DiskWrite4);
			this.TaskPanel.Controls.Add(this.DiskWrite3);
			this.TaskPanel.Controls.Add(this.DiskWrite2);
			this.TaskPanel.Controls.Add(this.DiskWrite1);
			this.TaskPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TaskPanel.Location = new System.Drawing.Point(174, 0);
			this.TaskPanel.Name = "TaskPanel";
			this.TaskPanel.Size = new System.Drawing.Size(404, 302);
			this.TaskPanel.TabIndex = 3;
			// 
			// FinishAndEnd
			// 
			this.FinishAndEnd.CurrentStatus = TalviVel.WipeDisk.UI.ItemStatus.ToDo;
			this.FinishAndEnd.Dock = System.Windows.Forms.DockStyle.Top;
			this.FinishAndEnd.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FinishAndEnd.Location = new System.Drawing.Point(0, 260);
			this.FinishAndEnd.Name = "FinishAndEnd";
			this.FinishAndEnd.Size = new System.Drawing.Size(404, 20);
			this.FinishAndEnd.TabIndex = 14;
			this.FinishAndEnd.TaskDescription = "Finish";
			// 
			// DiskWrite10
			// 
			this.DiskWrite10.CurrentStatus = TalviVel.WipeDisk.UI.ItemStatus.ToDo;
			this.DiskWrite10.Dock = System.Windows.Forms.DockStyle.Top;
			this.DiskWrite10.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DiskWrite10.Location = new System.Drawing.Point(0, 240);
			this.DiskWrite10.Name = "DiskWrite10";
			this.DiskWrite10.Size = new System.Drawing.Size(404, 20);
			this.DiskWrite10.TabIndex = 13;
			this.DiskWrite10.TaskDescription = "Disk Write Pass 10";
			// 
			// DiskWrite9
			// 
			this.DiskWrite9.CurrentStatus = TalviVel.WipeDisk.UI.ItemStatus.ToDo;
			this.DiskWrite9.Dock = System.Windows.Forms.DockStyle.Top;
			this.DiskWrite9.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DiskWrite9.Location = new System.Drawing.Point(0, 220);
			this.DiskWrite9.Name = "DiskWrite9";
			this.DiskWrite9.Size = new System.Drawing.Size(404, 20);
			this.DiskWrite9.TabIndex = 12;
			this.DiskWrite9.TaskDescription = "Disk Write Pass 9";
			// 
			// DiskWrite8
			// 
			this.DiskWrite8.CurrentStatus = TalviVel.WipeDisk.UI.ItemStatus.ToDo;
			this.DiskWrite8.Dock = System.Windows.Forms.DockStyle.Top;
			this.DiskWrite8.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DiskWrite8.Location = new System.Drawing.Point(0, 200);
			this.DiskWrite8.Name = "DiskWrite8";
			this.DiskWrite8.Size = new System.Drawing.Size(404, 20);
			this.DiskWrite8.TabIndex = 11;
			this.DiskWrite8.TaskDescription = "Disk Write Pass 8";
			// 
			// DiskWrite7
			// 
			this.DiskWrite7.CurrentStatus = TalviVel.WipeDisk.UI.ItemStatus.ToDo;
			this.DiskWrite7.Dock = System.Windows.Forms.DockStyle.Top;
			this.DiskWrite7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DiskWrite7.Location = new System.Drawing.Point(0, 180);
			this.DiskWrite7.Name = "DiskWrite7";
			this.DiskWrite7.Size = new System.Drawing.Size(404, 20);
			this.DiskWrite7.TabIndex = 10;
			this.DiskWrite7.TaskDescription = "Disk Write Pass 7";
			// 
			// RandomWrite3
			// 
			this.RandomWrite3.CurrentStatus = TalviVel.WipeDisk.UI.ItemStatus.ToDo;
			this.RandomWrite3.Dock = System.Windows.Forms.DockStyle.Top;
			this.RandomWrite3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.RandomWrite3.Location = new System.Drawing.Point(0, 160);
			this.RandomWrite3.Name = "RandomWrite3";
			this.RandomWrite3.Size = new System.Drawing.Size(404, 20);
			this.RandomWrite3.TabIndex = 9;
			this.RandomWrite3.TaskDescription = "Random Data Write Pass 3";
			// 
			// RandomWrite2
			// 
			this.RandomWrite2.CurrentStatus = TalviVel.WipeDisk.UI.ItemStatus.ToDo;
			this.RandomWrite2.Dock = System.Windows.Forms.DockStyle.Top;
			this.RandomWrite2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.RandomWrite2.Location = new System.Drawing.Point(0, 140);
			this.RandomWrite2.Name = "RandomWrite2";
			this.RandomWrite2.Size = new System.Drawing.Size(404, 20);
			this.RandomWrite2.TabIndex = 8;
			this.RandomWrite2.TaskDescription = "Random Data Write Pass 2";
			// 
			// RandomWrite1
			// 
			this.RandomWrite1.CurrentStatus = TalviVel.WipeDisk.UI.ItemStatus.ToDo;
			this.RandomWrite1.Dock = System.Windows.Forms.DockStyle.Top;
			this.RandomWrite1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.RandomWrite1.Location = new System.Drawing.Point(0, 120);
			this.RandomWrite1.Name = "RandomWrite1";
			this.RandomWrite1.Size = new System.Drawing.Size(404, 20);
			this.RandomWrite1.TabIndex = 7;
			this.RandomWrite1.TaskDescription = "Random Data Write Pass 1";
			// 
			// DiskWrite6
			// 
			this.DiskWrite6.CurrentStatus = TalviVel.WipeDisk.UI.ItemStatus.ToDo;
			this.DiskWrite6.Dock = System.Windows.Forms.DockStyle.Top;
			this.DiskWrite6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DiskWrite6.Location = new System.Drawing.Point(0, 100);
			this.DiskWrite6.Name = "DiskWrite6";
			this.DiskWrite6.Size = new System.Drawing.Size(404, 20);
			this.DiskWrite6.TabIndex = 6;
			this.DiskWrite6.TaskDescription = "Disk Write Pass 6";
			// 
			// DiskWrite5
			// 
			this.DiskWrite5.CurrentStatus = TalviVel.WipeDisk.UI.ItemStatus.ToDo;
			this.DiskWrite5.Dock = System.Windows.Forms.DockStyle.Top;
			this.DiskWrite5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DiskWrite5.Location = new System.Drawing.Point(0, 80);
			this.DiskWrite5.Name = "DiskWrite5";
			this.DiskWrite5.Size = new System.Drawing.Size(404, 20);
			this.DiskWrite5.TabIndex = 5;
			this.DiskWrite5.TaskDescription = "Disk Write Pass 5";
			// 
			// DiskWrite4
			// 
			this.DiskWrite4.CurrentStatus = TalviVel.WipeDisk.UI.ItemStatus.ToDo;
			this.DiskWrite4.Dock = System.Windows.Forms.DockStyle.Top;
			this.DiskWrite4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DiskWrite4.Location = new System.Drawing.Point(0, 60);
			this.DiskWrite4.Name = "DiskWrite4";
			this.DiskWrite4.Size = new System.Drawing.Size(404, 20);
			this.DiskWrite4.TabIndex = 4;
			this.DiskWrite4.TaskDescription = "Disk Write Pass 4";
			// 
			// DiskWrite3
			// 
			this.DiskWrite3.CurrentStatus = TalviVel.WipeDisk.UI.ItemStatus.ToDo;
			this.DiskWrite3.Dock = System.Windows.Forms.DockStyle.Top;
			this.DiskWrite3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DiskWrite3.Location = new System.Drawing.Point(0, 40);
			this.DiskWrite3.Name = "DiskWrite3";
			this.DiskWrite3.Size = new System.Drawing.Size(404, 20);
			this.DiskWrite3.TabIndex = 3;
			this.DiskWrite3.TaskDescription = "Disk Write Pass 3";
			// 
			// DiskWrite2
			// 
			this.DiskWrite2.CurrentStatus = TalviVel.WipeDisk.UI.ItemStatus.ToDo;
			this.DiskWrite2.Dock = System.Windows.Forms.DockStyle.Top;
			this.DiskWrite2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DiskWrite2.Location = new System.Drawing.Point(0, 20);
			this.DiskWrite2.Name = "DiskWrite2";
			this.DiskWrite2.Size = new System.Drawing.Size(404, 20);
			this.DiskWrite2.TabIndex = 2;
			this.DiskWrite2.TaskDescription = "Disk Write Pass 2";
			// 
			// DiskWrite1
			// 
			this.DiskWrite1.CurrentStatus = TalviVel.WipeDisk.UI.ItemStatus.ToDo;
			this.DiskWrite1.Dock = System.Windows.Forms.DockStyle.Top;
			this.DiskWrite1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DiskWrite1.Location = new System.Drawing.Point(0, 0);
			this.DiskWrite1.Name = "DiskWrite1";
			this.DiskWrite1.Size = new System.Drawing.Size(404, 20);
			this.DiskWrite1.TabIndex = 1;
			this.DiskWrite1.TaskDescription = "Disk Write Pass 1";
			// 
			// TopPanel
			// 
			this.TopPanel.Controls.Add(this.TaskPanel);
			this.TopPanel.Controls.Add(this.DriveInfoPanel);
			this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.TopPanel.Location = new System.Drawing.Point(0, 44);
			this.TopPanel.Name = "TopPanel";
			this.TopPanel.Size = new System.Drawing.Size(578, 302);
			this.TopPanel.TabIndex = 4;
			// 
			// StatusPanel
			// 
			this.StatusPanel.Controls.Add(this.TimeRemaining);
			this.StatusPanel.Controls.Add(this.SubStatus);
			this.StatusPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.StatusPanel.Location = new System.Drawing.Point(0, 346);
			this.StatusPanel.Name = "StatusPanel";
			this.StatusPanel.Size = new System.Drawing.Size(578, 93);
			this.StatusPanel.TabIndex = 5;
			// 
			// TimeRemaining
			// 
			this.TimeRemaining.CurrentValue = ((long)(0));
			this.TimeRemaining.Dock = System.Windows.Forms.DockStyle.Top;
			this.TimeRemaining.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.TimeRemaining.Location = new System.Drawing.Point(0, 48);
			this.TimeRemaining.MaximumValue = ((long)(0));
			this.TimeRemaining.MinimumValue = ((long)(0));
			this.TimeRemaining.Name = "TimeRemaining";
			this.TimeRemaining.Size = new System.Drawing.Size(578, 45);
			this.TimeRemaining.TabIndex = 2;
			this.TimeRemaining.Visible = false;
			// 
			// SubStatus
			// 
			this.SubStatus.Dock = System.Windows.Forms.DockStyle.Top;
			this.SubStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SubStatus.Location = new System.Drawing.Point(0, 0);
			this.SubStatus.Name = "SubStatus";
			this.SubStatus.PercentComplete = 0;
			this.SubStatus.Size = new System.Drawing.Size(578, 48);
			this.SubStatus.Status = "Ready";
			this.SubStatus.TabIndex = 1;
			this.SubStatus.Visible = false;
			// 
			// MainDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(578, 471);
			this.Controls.Add(this.StatusPanel);
			this.Controls.Add(this.TopPanel);
			this.Controls.Add(this.BottomPanel);
			this.Controls.Add(this.DialogHeader);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "MainDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TalviVel Wipe Disk";
			this.BottomPanel.ResumeLayout(false);
			this.ButtonPanel.ResumeLayout(false);
			this.DriveInfoPanel.ResumeLayout(false);
			this.lineControl1.ResumeLayout(false);
			this.TitleControl.ResumeLayout(false);
			this.TaskPanel.ResumeLayout(false);
			this.TopPanel.ResumeLayout(false);
			this.StatusPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Properties

		public TalviVel.Common.DriveInfo SelectedDrive
		{
			get
			{
				return m_SelectedDrive;
			}
			set
			{
				m_SelectedDrive = value;
			}
		}

		#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			this.CloseButton.Click += new EventHandler(HandleCloseClick);
			this.StartButton.Click += new EventHandler(HandleStartClick);

			// Sizes are divided by 1024000, so 2,048,000,000 bytes shows as "2,000 MB"; the
			// trailing "##0" prints 0 for drives under 1024000 bytes.
			this.DriveLetter.Text = "Drive: " + m_SelectedDrive.Name;
			this.VolumeName.Text = m_SelectedDrive.VolumeLabel;
			this.FreeSpaceLabel.Text = (m_SelectedDrive.TotalFreeSpace / (1024000)).ToString("###,###,###,###,##0") + " MB";
			this.TotalSpaceLabel.Text = (m_SelectedDrive.TotalSize / (1024000)).ToString("###,###,###,###,##0") + " MB";
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);

			// Removing the handlers as closing begins stops a queued click from starting or
			// cancelling a pass on a closing form.
			this.CloseButton.Click -= new EventHandler(HandleCloseClick);
			this.StartButton.Click -= new EventHandler(HandleStartClick);
		}

		private void HandleCloseClick(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// With no pass running, including between passes, Cancel just closes the dialog.
			if(m_CurrentOp == null)
			{
				this.Close();
			}
			else
			{
				// The wipe runs on the UI thread, so this click is handled only while that
				// sequence pumps messages, nested inside it; setting the flag first makes all
				// remaining passes skip.
				m_Canceled = true;
				this.CloseButton.Enabled = false;
				m_CurrentOp.CancelOperation = true;
				Application.DoEvents();
				m_CurrentOp.EndWriteOperation();
				Application.DoEvents();
				this.Close();
			}
		}

		private void HandleStartClick(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			this.StartButton.Visible = false;
			this.SubStatus.Visible = true;
			this.SubStatus.Status = string.Empty;
			this.TimeRemaining.Visible = true;
			this.TimeRemaining.BringToFront();

			// Setup free space
			RunFreeSpaceFill();

			// 1st pass : zeros
			byte[] zeros = new byte[4];
			// A new byte array is zero-filled, so this pass writes zeros.
			RunDiskWriteOperation(zeros, this.DiskWrite1);
			
			// 2nd pass : ones
			RunDiskWriteOperation(new byte[] {255,255,255,255}, this.DiskWrite2);
			
			// 3rd pass : 11110000
			RunDiskWriteOperation(new byte[] {240,240,240,240}, this.DiskWrite3);
			
			// 4th pass : 00001111
			RunDiskWriteOperation(new byte[] {15,15,15,15}, this.DiskWrite4);
			
			// 5th pass: 10101010
			RunDiskWriteOperation(new byte[] {170,170,170,170}, this.DiskWrite5);
			
			// 6th pass: 01010101
			RunDiskWriteOperation(new byte[] {85,85,85,85}, this.DiskWrite6);
			
			// 7th pass: Gutmann Step 1
			RunDiskWriteOperation(GetRandomPattern(), this.RandomWrite1);
			
			// 8th pass: Gutmann Step 2
			RunDiskWriteOperation(GetEncryptedPattern(), this.RandomWrite2);
			
			// 9th pass: Gutmann Step 3
			RunDiskWriteOperation(GetRandomPattern(), this.RandomWrite3);
			
			// 10th pass: 11110000
			RunDiskWriteOperation(new byte[] {240,240,240,240}, this.DiskWrite7);
			
			// 11th pass: 00001111
			RunDiskWriteOperation(new byte[] {15,15,15,15}, this.DiskWrite8);
			
			// 12th pass: 11111111
			RunDiskWriteOperation(new byte[] {255,255,255,255}, this.DiskWrite9);
			
			// 13th Pass: 00000000
			zeros = new byte[4];
			RunDiskWriteOperation(zeros, this.DiskWrite10);

			// Reached whether or not passes were skipped by cancelling.
			this.FinishAndEnd.CurrentStatus = ItemStatus.Processing;
			Application.DoEvents();

			// Remove Control System Files
			System.IO.File.Delete(m_SelectedDrive.Name + "~CS.bin");

			// Removing the fill files returns the space that RunFreeSpaceFill took.
			this.RemoveFreeSpaceFill();
			
			this.FinishAndEnd.CurrentStatus = ItemStatus.Done;
			Application.DoEvents();

			// Restores the idle layout so the sequence can be started again.
			this.StartButton.Visible = true;
			this.SubStatus.Visible = false;
			this.SubStatus.Status = string.Empty;
			this.TimeRemaining.Visible = false;
			this.Cursor = Cursors.Default;
		}

		private void HandleOperationUpdate(object sender, ProgressEventArgs e)
		{
			// Position is compared with MaximumValue, which RunDiskWriteOperation sets to the same
			// op's MaxBytes.
			this.TimeRemaining.CurrentValue = ((DiskWriteOperation)sender).Position;
		}

		/// <summary>
		/// Runs one pass in full and returns only after EndWriteOperation. It wires progress to
		/// both status controls, records the op for Cancel, times the end phase with TimeRemaining,
		/// then unhooks, disposes and marks the row Done.
		/// </summary>
		private void RunDiskWriteOperation(byte[] pattern, StatusItemControl control)
		{
			DiskWriteOperation wo = null;

			if(!m_Canceled)
			{
				control.CurrentStatus = ItemStatus.Processing;
				wo = new DiskWriteOperation(m_SelectedDrive, pattern);
				wo.Update += new ProgressEventHandler(this.SubStatus.HandleStatusEvent);
				wo.Update +=new ProgressEventHandler(HandleOperationUpdate);
				
				// Set before the op starts so the first progress update already has its range.
				TimeRemaining.MaximumValue = wo.MaxBytes;
				m_CurrentOp = wo;
				wo.BeginWriteOperation();
				Application.DoEvents();
				Application.DoEvents();
				TimeRemaining.Start();
				wo.EndWriteOperation();
				TimeRemaining.Stop();
				wo.Update -= new ProgressEventHandler(HandleOperationUpdate);
				wo.Update -= new ProgressEventHandler(this.SubStatus.HandleStatusEvent);
				wo.Dispose();
				wo = null;
				// Cleared before the row is marked Done, so a Cancel click from here on closes
				// directly.
				m_CurrentOp = null;
				control.CurrentStatus = ItemStatus.Done;
			}
		}

		/// <summary>
		/// Returns 64 bytes from System.Random seeded with the tick count. Next(255) yields 0 to
		/// 254, so 255 never appears. Two calls within the same tick get the same seed and
		/// therefore identical bytes.
		/// </summary>
		private byte[] GetRandomPattern()
		{
			System.Random rnd = null;
			byte[] data = null;
			int i = 0;

			rnd = new System.Random(System.Environment.TickCount);
			data = new byte[64];

			for(i = 0;i<64;i++)
			{
				data[i] = (byte)rnd.Next(255);
			}
			rnd = null;
			return data;
		}

		/// <summary>
		/// Encrypts a fresh random pattern with RSA and OAEP padding, using the key in the
		/// container named "Default", and keeps the first 128 bytes. With the default 1024-bit key
		/// the ciphertext is exactly 128 bytes. A shorter result would make the copy throw.
		/// </summary>
		private byte[] GetEncryptedPattern()
		{
			System.Security.Cryptography.RSACryptoServiceProvider encprov;
			System.Security.Cryptography.CspParameters kc;
			byte[] encrypted = null;
			byte[] pattern = null;

			kc = new System.Security.Cryptography.CspParameters();
			kc.KeyContainerName = "Default";

			encprov = new System.Security.Cryptography.RSACryptoServiceProvider(kc);
			encrypted = encprov.Encrypt(GetRandomPattern(), true);
			encprov.Clear();
			encprov = null;

			pattern = new byte[128];
			System.Array.Copy(encrypted, 0, pattern, 0, 128);
			// Zeroes the full ciphertext once the 128 bytes are copied out.
			System.Array.Clear(encrypted, 0, encrypted.Length);
			encrypted = null;
			return pattern;
		}

		/// <summary>
		/// Deletes leftover SpaceFill files in the drive root, then asks DiskIoAssistant for the
		/// volume's free-space blocks. For each block under 10,000,000 bytes it writes a zero file
		/// of that size and tries to move it onto the block's start cluster. The counter i advances
		/// only for written files, so blocks of 4096, 20,000,000 and 8192 bytes give SpaceFill0.bin
		/// (4096 bytes) and SpaceFill1.bin (8192 bytes).
		/// </summary>
		private void RunFreeSpaceFill()
		{
			FreeSpaceBlockCollection fsb = null;
			FileStream fs = null;
			string volume = String.Empty;
			string destPath = String.Empty;
			int i = 0;
			string dName = m_SelectedDrive.Name;

			// Turns a root such as "C:\" into the "C:" volume form passed to DiskIoAssistant.
			volume = dName.Substring(0,1) + ":";

			string[] junkFiles = System.IO.Directory.GetFiles(dName,"SpaceFill*.*");
			
			foreach(string junk in junkFiles)
			{
				System.IO.File.Delete(junk);
			}

			fsb = DiskIoAssistant.GetFreeSpaceBlocks(volume);
			fsb.MoveFirst();
			while(!fsb.Eof)
			{
				// The size limit also keeps each in-memory buffer small and within
				// Convert.ToInt32's range.
				if(fsb.Value.Size < 10000000)
				{
					destPath = "";
					destPath += dName + "SpaceFill"+ i.ToString() + ".bin";
					if(System.IO.File.Exists(destPath))
					{
						System.IO.File.Delete(destPath);
					}

					// CreateNew throws if the file exists, which is why any existing file is
					// deleted just above.
					fs = new System.IO.FileStream(destPath,System.IO.FileMode.CreateNew,System.IO.FileAccess.Write);
					fs.Write(new byte[fsb.Value.Size],0,Convert.ToInt32(fsb.Value.Size));
					fs.Close();
					fs = null;
					Application.DoEvents();

					try
					{
						// A failed move is ignored, and the file stays wherever the file system
						// placed it.
						DiskIoAssistant.MoveFile(volume,destPath,0L,fsb.Value.StartCluster,1);
					}
					catch
					{
						// File couldn't be moved, carry on anyway
					}
					i++;
				}
				fsb.MoveNext();
			}

			// Cleanup
			fsb.Clear();
			fsb.Dispose();
			fsb = null;
			fs = null;
			dName = null;
		}

		/// <summary>
		/// Securely erases every SpaceFill*.bin in the drive root one at a time, labelling each "i
		/// of total" in SubStatus. Begin and end run back to back for each file, and nothing
		/// happens when no files match.
		/// </summary>
		private void RemoveFreeSpaceFill()
		{
			string[] junkFiles = null;
			SecureFileEraser sfe = null;
			int i = 0;
			int iTotal = 0;

			junkFiles = System.IO.Directory.GetFiles(m_SelectedDrive.Name,"SpaceFill*.bin");
			iTotal = junkFiles.Length;

			foreach(string junk in junkFiles)
			{
				i++;
				sfe = new SecureFileEraser(junk);
				sfe.TotalFiles = iTotal;
				sfe.CurrentFile = i;
				sfe.Update += new ProgressEventHandler(this.SubStatus.HandleStatusEvent);
				this.SubStatus.Status = @"Erasing Temporary Files (" + i.ToString() + @" of " + iTotal.ToString() + ")";
				sfe.BeginEraseFile();
				sfe.EndEraseFile();
				sfe.Dispose();
				sfe = null;
			}
			junkFiles = null;
		}
	}
}
