/*
 * A help panel for encryption strength: InitializeComponent lays out two fixed text labels and
 * sets its help topic, and nothing else happens.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TalviVel.UI
{
	public class EncryptionStrengthHelpControl : TalviVel.UI.BaseHelpControl
	{
		private System.Windows.Forms.Label LabelA;
		private System.Windows.Forms.Label label1;

		private void InitializeComponent()
		{
			this.LabelA = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// LabelA
			// 
			this.LabelA.Location = new System.Drawing.Point(42, 40);
			this.LabelA.Name = "LabelA";
			this.LabelA.Size = new System.Drawing.Size(454, 54);
			this.LabelA.TabIndex = 3;
			this.LabelA.Text = "TalviVel provides four strengths of encryption using single-and multi-c" +
				"ycle encryption engines.  You may select a single, dual, triple, or quadruple-cy" +
				"cle encryption pass.  What this means is that the system will perform its encryp" +
				"tion process 1,2,3 or 4 times, based on your selection.";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(42, 102);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(454, 52);
			this.label1.TabIndex = 4;
			this.label1.Text = "For security reasons, each encryption cycle uses an entirely different set of key" +
				" information in order to provide greater security.  The trade-off for the increa" +
				"sed security, however, is that the time required to encrypt and decrypt the docu" +
				"ment archives increases significantly for each cryptographic cycle.";
			// 
			// EncryptionStrengthHelpControl
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.LabelA);
			this.HelpTopic = "Encryption Strength Cycles";
			this.Name = "EncryptionStrengthHelpControl";
			this.Size = new System.Drawing.Size(502, 200);
			this.Controls.SetChildIndex(this.LabelA, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.ResumeLayout(false);

		}

		public EncryptionStrengthHelpControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
	}
}
