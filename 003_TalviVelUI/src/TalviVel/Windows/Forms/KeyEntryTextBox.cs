/*
 * A text box that filters typed characters to hexadecimal digits and caps the text at KeySize
 * characters. OnKeyPress appends each accepted digit in uppercase while the text is shorter than
 * KeySize, and marks it handled so the TextBox does not insert it again. It marks every other
 * character as handled, except Backspace and character code 22, and then always passes the event
 * to the base TextBox.
 */
namespace TalviVel.Windows.Forms
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;

	public class KeyEntryTextBox : TextBox
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The default of 32 matches the DefaultValue attribute on KeySize, so the designer does
		/// not serialize it.
		/// </summary>
		private int m_KeySize = 32;

		public KeyEntryTextBox() : base()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Gets or sets the key size
		/// </summary>
		[DefaultValue(32)]
		[Browsable(true)]
		[Description("Sets the size of the key value that may be entered.")]
		public int KeySize
		{
			get {return m_KeySize;}
			set 
			{
				// Text already longer than a newly set smaller size is not trimmed; only later key
				// presses are limited.
				this.m_KeySize = value;
				this.Invalidate();
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Check our incoming key that we only accept hex values
			if(IsNumeric(e.KeyChar) || IsHexValue(e.KeyChar))
			{
				// For example, with KeySize 32 and 32 characters already entered, the digit is not
				// appended.
				if(this.Text.Length < this.m_KeySize)
				{
					// Abide by the numeric and hex value 
					this.Text = this.Text + e.KeyChar.ToString().ToUpper()[0];
				}
				e.Handled = true;
			}
			else
			{
				// Only characters outside the hex ranges reach here, and all of them except
				// Backspace and code 22 are blocked.
				if(e.KeyChar != (char)22 && e.KeyChar != (char)8)
					e.Handled = true;
			}

			// Fire the base implementation
			base.OnKeyPress (e);
		}

		private bool IsNumeric(char value)
		{
			return (value >= '0' && value <= '9');
		}

		private bool IsHexValue(char value)
		{
			// Each range is checked by character code, so only ASCII letters a to f count, in
			// either case.
			return ((value >= 'a' && value <= 'f') || (value >= 'A' && value <= 'F'));
		}
	}
}
