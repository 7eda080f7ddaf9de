/*
 * Help page for the "User ID" topic: an icon, four fixed-text labels and a divider line laid out
 * on a BaseHelpControl. The login control passes a new instance of it to a help dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TalviVel.Windows.Forms;

namespace TalviVel.UI
{
	public class UserIdHelpControl : BaseHelpControl
	{
		private System.Windows.Forms.PictureBox UserImage;
		private System.Windows.Forms.Label UserIdTextLabelA;
		private System.Windows.Forms.Label UserIdTextLabelB;
		private System.Windows.Forms.Label UserIdTextLabelC;
		private System.Windows.Forms.Label UserIdTextLabelD;
		private LineControl lineControl1;
		private System.ComponentModel.Container components = null;

		public UserIdHelpControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The designer container is released only when called with disposing true, not from a
		/// finalizer.
		/// </summary>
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserIdHelpControl));
			this.UserImage = new System.Windows.Forms.PictureBox();
			this.UserIdTextLabelA = new System.Windows.Forms.Label();
			this.UserIdTextLabelB = new System.Windows.Forms.Label();
			this.UserIdTextLabelC = new System.Windows.Forms.Label();
			this.UserIdTextLabelD = new System.Windows.Forms.Label();
			this.lineControl1 = new TalviVel.Windows.Forms.LineControl();
			this.SuspendLayout();
			//
			// UserImage
			//
			this.UserImage.Image = ((System.Drawing.Image)(resources.GetObject("UserImage.Image")));
			this.UserImage.Location = new System.Drawing.Point(46, 42);
			this.UserImage.Name = "UserImage";
			this.UserImage.Size = new System.Drawing.Size(32, 32);
			this.UserImage.TabIndex = 3;
			this.UserImage.TabStop = false;
			//
			// UserIdTextLabelA
			//
			this.UserIdTextLabelA.Location = new System.Drawing.Point(84, 46);
			this.UserIdTextLabelA.Name = "UserIdTextLabelA";
			this.UserIdTextLabelA.Size = new System.Drawing.Size(344, 26);
			this.UserIdTextLabelA.TabIndex = 4;
			this.UserIdTextLabelA.Text = "In order to secure your data, you must creat and use a unique name as a User ID, just the same way as is done with Windows.";
			//
			// UserIdTextLabelB
			//
			this.UserIdTextLabelB.Location = new System.Drawing.Point(50, 80);
			this.UserIdTextLabelB.Name = "UserIdTextLabelB";
			this.UserIdTextLabelB.Size = new System.Drawing.Size(358, 70);
			this.UserIdTextLabelB.TabIndex = 5;
			this.UserIdTextLabelB.Text = "This application does not use Windows User IDs for security reasons.  Once logged into Windows, any person with access to the computer may attempt to access this application.  This, your custom TalviVel User ID and password must be entered to protect your data from access by other persons.";
			//
			// UserIdTextLabelC
			//
			this.UserIdTextLabelC.AutoSize = true;
			this.UserIdTextLabelC.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.UserIdTextLabelC.Location = new System.Drawing.Point(52, 152);
			this.UserIdTextLabelC.Name = "UserIdTextLabelC";
			this.UserIdTextLabelC.Size = new System.Drawing.Size(97, 17);
			this.UserIdTextLabelC.TabIndex = 6;
			this.UserIdTextLabelC.Text = "Unique User IDs";
			//
			// UserIdTextLabelD
			//
			this.UserIdTextLabelD.Location = new System.Drawing.Point(56, 172);
			this.UserIdTextLabelD.Name = "UserIdTextLabelD";
			this.UserIdTextLabelD.Size = new System.Drawing.Size(348, 80);
			this.UserIdTextLabelD.TabIndex = 7;
			this.UserIdTextLabelD.Text = "This system supports usage by multiple persons.  This means that your user ID must be different from everyone else\'s.  When creating your user profile, if the User ID you have entered is not unique, you will be prompted to enter a new ID until you enter one that no one else is using.  To see the list of current IDs in use, click the ellipse (...) button next to the User ID text box.";
			//
			// lineControl1
			//
			this.lineControl1.GradientEndColor = System.Drawing.Color.Empty;
			this.lineControl1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.lineControl1.GradientStartColor = System.Drawing.Color.Empty;
			this.lineControl1.LineColor = System.Drawing.Color.Empty;
			this.lineControl1.Location = new System.Drawing.Point(54, 166);
			this.lineControl1.Name = "lineControl1";
			this.lineControl1.Size = new System.Drawing.Size(332, 2);
			this.lineControl1.Style = TalviVel.Windows.Forms.LineStyle.Indented;
			this.lineControl1.TabIndex = 0;
			this.lineControl1.TabStop = false;
			//
			// UserIdHelpControl
			//
			this.Controls.Add(this.lineControl1);
			this.Controls.Add(this.UserIdTextLabelD);
			this.Controls.Add(this.UserIdTextLabelC);
			this.Controls.Add(this.UserIdTextLabelB);
			this.Controls.Add(this.UserIdTextLabelA);
			this.Controls.Add(this.UserImage);
			this.HelpTopic = "User ID";
			this.Name = "UserIdHelpControl";
			this.Size = new System.Drawing.Size(414, 284);
			this.Controls.SetChildIndex(this.UserImage, 0);
			this.Controls.SetChildIndex(this.UserIdTextLabelA, 0);
			this.Controls.SetChildIndex(this.UserIdTextLabelB, 0);
			this.Controls.SetChildIndex(this.UserIdTextLabelC, 0);
			this.Controls.SetChildIndex(this.UserIdTextLabelD, 0);
			this.Controls.SetChildIndex(this.lineControl1, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
