/*
 * Lets the user browse the characters of an installed font and build up a string to copy. The
 * constructor fills FontList with installed family names, builds the first font directly, and only
 * then wires events. From then on, any change of family, size, bold or italic rebuilds one Font,
 * where the family has that style, and hands it to Symbols. When Symbols raises SymbolSelected,
 * the chosen character is shown in SelectedChar using that same font. Select appends it to
 * CopyText, and Copy puts CopyText's whole text on the clipboard. Dispose unhooks every handler
 * that AssignEventHandlers attached.
 */
namespace TalviVel.UI
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Drawing.Text;
    using System.ComponentModel;
    using System.Windows.Forms;
    
    using TalviVel.Kernel;
    using TalviVel.Windows.Forms;
    
    #endregion

    /// <summary>
    /// Represents the character selection control.  This control enables users
    /// select characters from an installed font to copy and paste inside other
    /// applications.
    /// </summary>    
    public class CharacterSelection : System.Windows.Forms.UserControl
    {
        #region Variables

        private System.Windows.Forms.Panel					TopPanel;
        private System.Windows.Forms.Panel					ContainerPanel;
        private System.Windows.Forms.Panel					BottomPanel;
        private TalviVel.Windows.Forms.AntiAliasLabel FontLabel;
        /// <summary>
        /// A DropDownList, so its items are only the family names added in LoadFonts, and
        /// HandleFontItemChange can cast the selected one straight to string.
        /// </summary>
        private System.Windows.Forms.ComboBox					FontList;
        private TalviVel.Windows.Forms.AntiAliasLabel SizeLabel;
        /// <summary>
        /// Starts at 12 and is read as the point size of every font built for Symbols.
        /// </summary>
        private System.Windows.Forms.NumericUpDown				SizeValue;
        private TalviVel.Windows.Forms.XpCheckBox		BoldCheck;
        private TalviVel.Windows.Forms.XpCheckBox		ItalicCheck;
        /// <summary>
        /// Receives each rebuilt Font and raises SymbolSelected; HandleSymbolSelection copies its
        /// current Font onto SelectedChar.
        /// </summary>
        private SymbolList										Symbols;
        private TalviVel.Windows.Forms.LineControl	BottomLine;
        private System.Windows.Forms.Panel						SelectedCharPanel;
        /// <summary>
        /// Shows the last picked character; it starts empty, so pressing Select before any pick
        /// appends nothing to CopyText.
        /// </summary>
        private TalviVel.Windows.Forms.AntiAliasLabel	SelectedChar;
        private TalviVel.Windows.Forms.AntiAliasLabel	CopyLabel;
        /// <summary>
        /// Editable by the user; the Copy button sends its whole current text, typed or appended,
        /// to the clipboard.
        /// </summary>
        private System.Windows.Forms.TextBox					CopyText;
        private TalviVel.Windows.Forms.XpButton		SelectButton;
        private TalviVel.Windows.Forms.XpButton		CopyButton;
        private System.Windows.Forms.Panel						CharContainerPanel;

        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public CharacterSelection()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // load the fonts.
            LoadFonts();

            // assign event handlers to appropriate controls.
            AssignEventHandlers();
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) 
        {
            // remove event handlers before disposing of this control.
            if (disposing)
            {
                // remove event handlers
                RemoveEventHandlers();

                // InitializeComponent never assigns components, so it stays null here and this
                // branch is skipped.
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // dispose of the base.
            base.Dispose( disposing );
        }
        #endregion

        #region Upgrade Generated Code
        /// <summary>
        /// This method is required for Windows.Forms Designer support. Do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CharacterSelection));
            this.TopPanel = new System.Windows.Forms.Panel();
            this.ItalicCheck = new TalviVel.Windows.Forms.XpCheckBox();
            this.BoldCheck = new TalviVel.Windows.Forms.XpCheckBox();
            this.SizeValue = new System.Windows.Forms.NumericUpDown();
            this.SizeLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
            this.FontList = new System.Windows.Forms.ComboBox();
            this.FontLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
            this.ContainerPanel = new System.Windows.Forms.Panel();
            this.Symbols = new SymbolList();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.CopyButton = new TalviVel.Windows.Forms.XpButton();
            this.SelectButton = new TalviVel.Windows.Forms.XpButton();
            this.CopyText = new System.Windows.Forms.TextBox();
            this.CopyLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
            this.BottomLine = new TalviVel.Windows.Forms.LineControl();
            this.SelectedCharPanel = new System.Windows.Forms.Panel();
            this.CharContainerPanel = new System.Windows.Forms.Panel();
            this.SelectedChar = new TalviVel.Windows.Forms.AntiAliasLabel();
            this.TopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SizeValue)).BeginInit();
            this.ContainerPanel.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            this.SelectedCharPanel.SuspendLayout();
            this.CharContainerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.ItalicCheck);
            this.TopPanel.Controls.Add(this.BoldCheck);
            this.TopPanel.Controls.Add(this.SizeValue);
            this.TopPanel.Controls.Add(this.SizeLabel);
            this.TopPanel.Controls.Add(this.FontList);
            this.TopPanel.Controls.Add(this.FontLabel);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.DockPadding.Bottom = 2;
            this.TopPanel.DockPadding.Top = 2;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(716, 24);
            this.TopPanel.TabIndex = 0;
            // 
            // ItalicCheck
            // 
            this.ItalicCheck.Dock = System.Windows.Forms.DockStyle.Left;
            this.ItalicCheck.Location = new System.Drawing.Point(422, 2);
            this.ItalicCheck.Name = "ItalicCheck";
            this.ItalicCheck.Size = new System.Drawing.Size(58, 20);
            this.ItalicCheck.TabIndex = 6;
            this.ItalicCheck.Text = "Italic";
            // 
            // BoldCheck
            // 
            this.BoldCheck.Dock = System.Windows.Forms.DockStyle.Left;
            this.BoldCheck.Location = new System.Drawing.Point(368, 2);
            this.BoldCheck.Name = "BoldCheck";
            this.BoldCheck.Size = new System.Drawing.Size(54, 20);
            this.BoldCheck.TabIndex = 5;
            this.BoldCheck.Text = "Bold";
            // 
            // SizeValue
            // 
            this.SizeValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.SizeValue.Location = new System.Drawing.Point(302, 2);
            this.SizeValue.Minimum = new System.Decimal(new int[] {
                                                                    1,
                                                                    0,
                                                                    0,
                                                                    0});
            this.SizeValue.Name = "SizeValue";
            this.SizeValue.Size = new System.Drawing.Size(66, 21);
            this.SizeValue.TabIndex = 3;
            this.SizeValue.Value = new System.Decimal(new int[] {
                                                                    12,
                                                                    0,
                                                                    0,
                                                                    0});
            // 
            // SizeLabel
            // 
            this.SizeLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.SizeLabel.Location = new System.Drawing.Point(270, 2);
            this.SizeLabel.Name = "SizeLabel";
            this.SizeLabel.Size = new System.Drawing.Size(32, 20);
            this.SizeLabel.TabIndex = 2;
            this.SizeLabel.Text = "Size:";
            this.SizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FontList
            // 
            this.FontList.Dock = System.Windows.Forms.DockStyle.Left;
            this.FontList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FontList.Location = new System.Drawing.Point(66, 2);
            this.FontList.Name = "FontList";
            this.FontList.Size = new System.Drawing.Size(204, 21);
            this.FontList.TabIndex = 1;
            // 
            // FontLabel
            // 
            this.FontLabel.AntiAlias = true;
            this.FontLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.FontLabel.Location = new System.Drawing.Point(0, 2);
            this.FontLabel.Name = "FontLabel";
            this.FontLabel.Size = new System.Drawing.Size(66, 20);
            this.FontLabel.TabIndex = 0;
            this.FontLabel.Text = "Select Font:";
            this.FontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ContainerPanel
            // 
            this.ContainerPanel.AutoScroll = true;
            this.ContainerPanel.Controls.Add(this.Symbols);
            this.ContainerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContainerPanel.Location = new System.Drawing.Point(0, 24);
            this.ContainerPanel.Name = "ContainerPanel";
            this.ContainerPanel.Size = new System.Drawing.Size(716, 472);
            this.ContainerPanel.TabIndex = 1;
            // 
            // Symbols
            // 
            this.Symbols.AutoScroll = true;
            this.Symbols.Location = new System.Drawing.Point(0, 0);
            this.Symbols.Name = "Symbols";
            this.Symbols.Size = new System.Drawing.Size(220, 572);
            this.Symbols.TabIndex = 0;
            // 
            // BottomPanel
            // 
            this.BottomPanel.Controls.Add(this.CopyButton);
            this.BottomPanel.Controls.Add(this.SelectButton);
            this.BottomPanel.Controls.Add(this.CopyText);
            this.BottomPanel.Controls.Add(this.CopyLabel);
            this.BottomPanel.Controls.Add(this.BottomLine);
            this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomPanel.Location = new System.Drawing.Point(0, 496);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(716, 34);
            this.BottomPanel.TabIndex = 2;
            // 
            // CopyButton
            // 
            this.CopyButton.Image = ((System.Drawing.Image)(resources.GetObject("CopyButton.Image")));
            this.CopyButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CopyButton.Location = new System.Drawing.Point(630, 4);
            this.CopyButton.Name = "CopyButton";
            this.CopyButton.Size = new System.Drawing.Size(81, 25);
            this.CopyButton.TabIndex = 4;
            this.CopyButton.Text = "Copy";
            // 
            // SelectButton
            // 
            this.SelectButton.Image = ((System.Drawing.Image)(resources.GetObject("SelectButton.Image")));
            this.SelectButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SelectButton.Location = new System.Drawing.Point(546, 4);
            this.SelectButton.Name = "SelectButton";
            this.SelectButton.Size = new System.Drawing.Size(81, 25);
            this.SelectButton.TabIndex = 3;
            this.SelectButton.Text = "Select";
            // 
            // CopyText
            // 
            this.CopyText.Location = new System.Drawing.Point(120, 6);
            this.CopyText.Name = "CopyText";
            this.CopyText.Size = new System.Drawing.Size(426, 21);
            this.CopyText.TabIndex = 2;
            this.CopyText.Text = "";
            // 
            // CopyLabel
            // 
            this.CopyLabel.AntiAlias = true;
            this.CopyLabel.AutoSize = true;
            this.CopyLabel.Location = new System.Drawing.Point(6, 8);
            this.CopyLabel.Name = "CopyLabel";
            this.CopyLabel.Size = new System.Drawing.Size(106, 17);
            this.CopyLabel.TabIndex = 1;
            this.CopyLabel.Text = "Characters To Copy:";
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
            this.BottomLine.Size = new System.Drawing.Size(716, 2);
            this.BottomLine.Style = TalviVel.Windows.Forms.LineStyle.Bottom;
            this.BottomLine.TabIndex = 0;
            this.BottomLine.TabStop = false;
            // 
            // SelectedCharPanel
            // 
            this.SelectedCharPanel.Controls.Add(this.CharContainerPanel);
            this.SelectedCharPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.SelectedCharPanel.Location = new System.Drawing.Point(578, 24);
            this.SelectedCharPanel.Name = "SelectedCharPanel";
            this.SelectedCharPanel.Size = new System.Drawing.Size(138, 472);
            this.SelectedCharPanel.TabIndex = 3;
            // 
            // CharContainerPanel
            // 
            this.CharContainerPanel.Controls.Add(this.SelectedChar);
            this.CharContainerPanel.Location = new System.Drawing.Point(6, 8);
            this.CharContainerPanel.Name = "CharContainerPanel";
            this.CharContainerPanel.Size = new System.Drawing.Size(124, 170);
            this.CharContainerPanel.TabIndex = 0;
            // 
            // SelectedChar
            // 
            this.SelectedChar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectedChar.Location = new System.Drawing.Point(0, 0);
            this.SelectedChar.Name = "SelectedChar";
            this.SelectedChar.Shadow = true;
            this.SelectedChar.ShadowDepth = 3;
            this.SelectedChar.Size = new System.Drawing.Size(124, 170);
            this.SelectedChar.TabIndex = 0;
            this.SelectedChar.Text = "";
            this.SelectedChar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CharacterSelection
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.ContainerPanel);
            this.Controls.Add(this.SelectedCharPanel);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.TopPanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "CharacterSelection";
            this.Size = new System.Drawing.Size(716, 530);
            this.TopPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SizeValue)).EndInit();
            this.ContainerPanel.ResumeLayout(false);
            this.BottomPanel.ResumeLayout(false);
            this.SelectedCharPanel.ResumeLayout(false);
            this.CharContainerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Support Methods
        /// <summary>
        /// Loads a list of installed fonts and assigns them to the font list.
        /// </summary>        
        private void LoadFonts()
        {
            // get a list of installed fonts
            InstalledFontCollection installedFonts = null;
            
            // create the font collection.
            installedFonts = new InstalledFontCollection();

            // go through the list of installed fonts and add them to
            // the FontList combo box.
            foreach (FontFamily fontFamily in installedFonts.Families)
            {
                // Only the name string is stored, so the items remain usable after installedFonts
                // is disposed below. The SelectedIndex = 0 that follows needs at least one
                // installed family. Because this runs in the constructor before
                // AssignEventHandlers, setting SelectedIndex does not reach HandleFontItemChange,
                // which is why that handler is called directly afterwards.
                FontList.Items.Add(fontFamily.Name);
            }

            // select the first font in the list
            FontList.SelectedIndex = 0;

            // trigger event.
            HandleFontItemChange(this, EventArgs.Empty);

            // dispose of the resources.
            installedFonts.Dispose();
            installedFonts = null;
        }

        /// <summary>
        /// Assigns event handlers to appropriatate controls.  This method should be
        /// called after all controls have been instantiated.
        /// </summary>
        private void AssignEventHandlers()
        {
            // handle changes to the FontList
            FontList.SelectedIndexChanged += new EventHandler(HandleFontItemChange);
            // Family, size, bold and italic all share one handler because it rebuilds the whole
            // font from the current state of all four controls, not from the sender.
            SizeValue.ValueChanged += new EventHandler(HandleFontItemChange);
            BoldCheck.CheckedChanged += new EventHandler(HandleFontItemChange);
            ItalicCheck.CheckedChanged += new EventHandler(HandleFontItemChange);

            // handle symbol selection
            Symbols.SymbolSelected += new SymbolSelectedEventHandler(HandleSymbolSelection);

            // handle selection button clicks
            SelectButton.Click += new EventHandler(HandleSelectButtonClick);

            // handle copy button clicks
            CopyButton.Click += new EventHandler(HandleCopyClick);
        }

        /// <summary>
        /// Removes event handlers from appropriatate controls.  This method removes
        /// all hooked event handlers.  You should call this method before disposing 
        /// of a control.
        /// </summary>
        private void RemoveEventHandlers()
        {
            // handle changes to the FontList
            if (FontList != null)
            {
                // Unsubscribing with a newly created delegate works because delegates compare
                // equal when they wrap the same method on the same instance; the null checks let
                // any control field that is null be skipped.
                FontList.SelectedIndexChanged -= new EventHandler(HandleFontItemChange);
            }
            
            if (SizeValue != null)
            {
                SizeValue.ValueChanged -= new EventHandler(HandleFontItemChange);
            }
           
            if (BoldCheck != null)
            {
                BoldCheck.CheckedChanged -= new EventHandler(HandleFontItemChange);
            }
            
            if (ItalicCheck != null)
            {
                ItalicCheck.CheckedChanged -= new EventHandler(HandleFontItemChange);
            }

            // handle symbol selection
            if (Symbols != null)
            {
                // Detaches this control from the list, so a later SymbolSelected no longer calls
                // HandleSymbolSelection.
                Symbols.SymbolSelected -= new SymbolSelectedEventHandler(HandleSymbolSelection);
            }

            // handle selection button clicks
            if (SelectButton != null)
            {
                SelectButton.Click -= new EventHandler(HandleSelectButtonClick);
            }
            
            if (CopyButton != null)
            {
                // Last of the handlers attached in AssignEventHandlers; every one added there has
                // a matching removal here.
                CopyButton.Click -= new EventHandler(HandleCopyClick);
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Handles the changes to the font item that is selected.  This looks up the font in the list and
        /// assigns it to the symbol list.
        /// </summary>        
        private void HandleFontItemChange(object sender, System.EventArgs e)
        {
            // get the font style
            FontStyle fontStyle = FontStyle.Regular;

            // Example: with BoldCheck and ItalicCheck both checked and SizeValue at 12, fontStyle
            // becomes Bold | Italic and Symbols gets a 12-point Font in the selected family; with
            // neither box checked it stays Regular.
            string fontName = string.Empty;

            // set the bold
            if (BoldCheck.Checked)
            {
                // Flags are OR-ed so that bold and italic can be combined.
                fontStyle |= FontStyle.Bold;
            }

            // set the italic
            if (ItalicCheck.Checked)
            {
                fontStyle |= FontStyle.Italic;
            }

            // get the font name.
            fontName = (string) FontList.Items[FontList.SelectedIndex];

            // set the font on the symbol list, where the family has the chosen style.
            using (FontFamily fontFamily = new FontFamily(fontName))
            {
                if (fontFamily.IsStyleAvailable(fontStyle))
                {
                    Symbols.Font = new Font(fontName, Convert.ToSingle(SizeValue.Value), fontStyle);
                }
            }
        }

        /// <summary>
        /// Fires when the user selects a character from the symbol list.
        /// </summary>        
        private void HandleSymbolSelection(object sender, SymbolSelectedEventArgs e)
        {
            // assign the font.
            SelectedChar.Font = Symbols.Font;

            // set the text
            SelectedChar.Text = e.SelectedCharacter;
        }

        /// <summary>
        /// Fires when the user clicks on the select button.
        /// </summary>
        private void HandleSelectButtonClick(object sender, System.EventArgs e)
        {
            // set the text.
            CopyText.Text += SelectedChar.Text;
        }

        /// <summary>
        /// Fires when the user clicks on the copy button
        /// </summary>
        private void HandleCopyClick(object sender, EventArgs e)
        {
            // add characters to clip.
            Clipboard.SetDataObject(CopyText.Text);
        }

        #endregion
    }
}
