/*
 * Shows a progress line made of an icon, a status text and a progress bar, and puts each change on
 * screen at once. Every property setter invalidates the control and pumps the message queue with
 * Application.DoEvents, so updates stay visible while a long task runs on the UI thread. Update
 * and HandleStatusEvent set the text and the percentage together.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TalviVel.Windows.Forms;

namespace TalviVel.UI
{
	public class StatusUpdateControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox ImageImage;
		private TalviVel.Windows.Forms.AntiAliasLabel StatusLabel;
		private System.Windows.Forms.ProgressBar prg;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public StatusUpdateControl()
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
			this.ImageImage = new System.Windows.Forms.PictureBox();
			this.StatusLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.prg = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// ImageImage
			// 
			this.ImageImage.Location = new System.Drawing.Point(4, 4);
			this.ImageImage.Name = "ImageImage";
			this.ImageImage.Size = new System.Drawing.Size(32, 32);
			this.ImageImage.TabIndex = 0;
			this.ImageImage.TabStop = false;
			// 
			// StatusLabel
			// 
			this.StatusLabel.AntiAlias = true;
			this.StatusLabel.AutoSize = true;
			this.StatusLabel.Location = new System.Drawing.Point(40, 4);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(90, 17);
			this.StatusLabel.TabIndex = 1;
			this.StatusLabel.Text = "[Text Goes Here]";
			this.StatusLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// prg
			// 
			this.prg.Location = new System.Drawing.Point(40, 20);
			this.prg.Name = "prg";
			this.prg.Size = new System.Drawing.Size(356, 14);
			this.prg.TabIndex = 2;
			// 
			// StatusUpdateControl
			// 
			this.Controls.Add(this.prg);
			this.Controls.Add(this.StatusLabel);
			this.Controls.Add(this.ImageImage);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "StatusUpdateControl";
			this.Size = new System.Drawing.Size(402, 40);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Properties
		[System.ComponentModel.Description("Sets the status text to be displayed.")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue("[Text Goes Here]")]
		public string Status
		{
			get
			{
				return this.StatusLabel.Text;
			}
			set
			{
				this.StatusLabel.Text = value;
				this.Invalidate();
				// Pumping messages here lets other queued events, clicks included, run before this
				// setter returns.
				System.Windows.Forms.Application.DoEvents();
			}
		}

		[System.ComponentModel.DefaultValue(0)]
		[System.ComponentModel.Description("Sets the percentage complete value for the progress bar.")]
		[System.ComponentModel.Browsable(true)]
		public int PercentComplete
		{
			get
			{
				return this.prg.Value;
			}

			set
			{
				// Values outside 0 to 100 are dropped without notice, so setting 150 leaves the
				// bar where it was. The bar keeps its default 0 to 100 range.
				if(value >= 0 && value <= 100)
				{
					this.prg.Value = value;
					this.Invalidate();
					System.Windows.Forms.Application.DoEvents();
				}
			}
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Sets the image to be displayed.")]
		public Image Image
		{
			get
			{
				return this.ImageImage.Image;
			}

			set
			{
				this.ImageImage.Image = value;
				this.Invalidate();
				System.Windows.Forms.Application.DoEvents();
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Overloads the parameterless Control.Update. It sets the text and percentage through the
		/// properties, so an out-of-range percentage is ignored here as well, and Refresh then
		/// repaints at once.
		/// </summary>
		public void Update(string text, int percentComplete)
		{
			this.Status = text;
			this.PercentComplete = percentComplete;
			this.Refresh();
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// Shows the status and percentage of a progress event, so the control can be hooked
		/// straight to an operation's Update event.
		/// </summary>
		public void HandleStatusEvent(object sender, TalviVel.Common.ProgressEventArgs e)
		{
			this.Update(e.Status, e.PercentComplete);
		}
		#endregion
	}
}
