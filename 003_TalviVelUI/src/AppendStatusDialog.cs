/*
 * A fixed, top-most tool window with no taskbar entry, showing a main status line and bar, plus a
 * second pair hidden until UpdateSub first runs. Callers drive it from the thread doing the work:
 * each call sets text and value, repaints, and pumps pending messages so the window redraws even
 * though the work blocks the message loop. ClearSubStatus hides the second pair again.
 */
namespace TalviVel.UI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using TalviVel.Windows.Forms;

	public class AppendStatusDialog : System.Windows.Forms.Form
	{
		private AntiAliasLabel StatusLabel;
		private AntiAliasLabel SubStatusLabel;
		private System.Windows.Forms.ProgressBar StatusProgress;
		private System.Windows.Forms.ProgressBar SubStatusProgress;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AppendStatusDialog()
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
				if (components != null) 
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
			this.StatusLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.SubStatusLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.StatusProgress = new System.Windows.Forms.ProgressBar();
			this.SubStatusProgress = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// StatusLabel
			// 
			this.StatusLabel.AntiAlias = true;
			this.StatusLabel.AutoSize = true;
			this.StatusLabel.Location = new System.Drawing.Point(4, 4);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(62, 17);
			this.StatusLabel.TabIndex = 0;
			this.StatusLabel.Text = "Preparing...";
			this.StatusLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// SubStatusLabel
			// 
			this.SubStatusLabel.AntiAlias = true;
			this.SubStatusLabel.AutoSize = true;
			this.SubStatusLabel.Location = new System.Drawing.Point(4, 38);
			this.SubStatusLabel.Name = "SubStatusLabel";
			this.SubStatusLabel.Size = new System.Drawing.Size(78, 17);
			this.SubStatusLabel.TabIndex = 1;
			this.SubStatusLabel.Text = "antiAliasLabel2";
			this.SubStatusLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.SubStatusLabel.Visible = false;
			// 
			// StatusProgress
			// 
			this.StatusProgress.Location = new System.Drawing.Point(4, 20);
			this.StatusProgress.Name = "StatusProgress";
			this.StatusProgress.Size = new System.Drawing.Size(426, 14);
			this.StatusProgress.TabIndex = 2;
			// 
			// SubStatusProgress
			// 
			this.SubStatusProgress.Location = new System.Drawing.Point(4, 54);
			this.SubStatusProgress.Name = "SubStatusProgress";
			this.SubStatusProgress.Size = new System.Drawing.Size(426, 14);
			this.SubStatusProgress.TabIndex = 3;
			this.SubStatusProgress.Visible = false;
			// 
			// AppendStatusDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(436, 74);
			this.ControlBox = false;
			this.Controls.Add(this.SubStatusProgress);
			this.Controls.Add(this.StatusProgress);
			this.Controls.Add(this.SubStatusLabel);
			this.Controls.Add(this.StatusLabel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "AppendStatusDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Appending Selected Files...";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The bar keeps its default 0 to 100 range, so percentComplete outside it makes the Value
		/// setter throw.
		/// </summary>
		public void Update ( string status, int percentComplete ) 
		{
			// Update status
			StatusLabel.Text = status;
			// Update progress
			StatusProgress.Value = percentComplete;
			Invalidate();
			Refresh();
			// Pumping messages here lets other queued events, including input to other windows,
			// run before this returns.
			Application.DoEvents();
			Application.DoEvents();
		}

		public void ClearSubStatus ( ) 
		{
			SubStatusLabel.Visible = false;
			SubStatusProgress.Visible = false;
			Refresh();
			Application.DoEvents();
			Application.DoEvents();
		}

		public void UpdateSub ( string status, int percentComplete ) 
		{
			// Update status
			SubStatusLabel.Text = status;
			// Update progress
			SubStatusProgress.Value = percentComplete;
			// The second pair is shown only after its text and value are set, so it never appears
			// with stale values.
			SubStatusLabel.Visible = true;
			SubStatusProgress.Visible = true;
			Invalidate();
			Refresh();
			Application.DoEvents();
			Application.DoEvents();
		}
	}
}
