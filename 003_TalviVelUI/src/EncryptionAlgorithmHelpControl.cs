/*
 * A help panel that shows two fixed paragraphs about encryption algorithms and a link. Clicking
 * the link shows a wait cursor and starts a browser under the Program Files folder, passing it a
 * help page address.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TalviVel.UI
{
	public class EncryptionAlgorithmHelpControl : TalviVel.UI.BaseHelpControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.LinkLabel EncyrptionLink;

		public EncryptionAlgorithmHelpControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.EncyrptionLink = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(42, 38);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(454, 82);
			this.label1.TabIndex = 3;
			this.label1.Text = "There have been many ways devised to perform cryptographic operations.  Each meth" +
				"od, called an algorithm, uses similar principles but different techniques in eac" +
				"h case to perform the cryptographic operations.  Using multiple algorithms provi" +
				"des greater security.  Those seeking to break the encryption must know the algor" +
				"ithms used, and in which sequence, in order to crack the protected information." +
				"  Using multiple algorithms - each with its own key information - makes this task " +
				"nrealy exponentially impossible.";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(42, 122);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(454, 26);
			this.label2.TabIndex = 4;
			this.label2.Text = "For more information on each type of encryption algorithm, please see the Adaptiv" +
				"e Intelligence TalviVel website at the link below:";
			// 
			// EncyrptionLink
			// 
			this.EncyrptionLink.AutoSize = true;
			this.EncyrptionLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.EncyrptionLink.Location = new System.Drawing.Point(178, 154);
			this.EncyrptionLink.Name = "EncyrptionLink";
			this.EncyrptionLink.Size = new System.Drawing.Size(140, 17);
			this.EncyrptionLink.TabIndex = 5;
			this.EncyrptionLink.TabStop = true;
			this.EncyrptionLink.Text = "Encryption Algorithms Help";
			this.EncyrptionLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EncyrptionLink_LinkClicked);
			// 
			// EncryptionAlgorithmHelpControl
			// 
			this.Controls.Add(this.EncyrptionLink);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.HelpTopic = "Encryption Algorithms";
			this.Name = "EncryptionAlgorithmHelpControl";
			this.Size = new System.Drawing.Size(502, 204);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.EncyrptionLink, 0);
			this.ResumeLayout(false);

		}

		private void EncyrptionLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string homedir = string.Empty;

			Cursor = System.Windows.Forms.Cursors.WaitCursor;
		
			homedir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);

			System.Diagnostics.Process browser = new System.Diagnostics.Process();
			
			browser.StartInfo = new System.Diagnostics.ProcessStartInfo(homedir + "\\Internet Explorer\\iexplore.exe","http://www.taltevex.example/TalviVelHelp/EncryptionAlgorithms.aspx");
			
			// Any exception from starting the browser is ignored, so the cursor set above is still
			// put back to the default at the end.
			try
			{
				browser.Start();
			}
			catch {}
			browser.Dispose();

			Cursor = System.Windows.Forms.Cursors.Default;
		}
	}
}
