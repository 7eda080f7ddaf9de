/*
 * Builds a fixed help layout: a 40-pixel gradient strip docked left that holds a stretched 32x32
 * image, a bold shadowed topic heading with a divider docked at the top, and a bottom bar with a
 * Close button docked right. Callers change only the heading text, through HelpTopic. The Close
 * button's click handler is attached once the control loads, and it closes whichever form hosts
 * the control.
 */
namespace TalviVel.UI
{
    #region Using Directives

    using System.Windows.Forms;

    using TalviVel.Windows.Forms;

    #endregion

    /// <summary>
    /// Represents a <b>base</b> control used by all help controls.  It contains a
    /// heading at the top and a button that closes its parent form.
    /// </summary>    
    public class BaseHelpControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Docked left and 40 pixels wide; BaseHelpImage is added to its controls, so the image
        /// sits on top of its blue vertical gradient.
        /// </summary>
        private TalviVel.Windows.Forms.LineControl		BaseLeftLine;
        private System.Windows.Forms.PictureBox						BaseHelpImage;
        private TalviVel.Windows.Forms.AntiAliasLabel		BaseHelpTopicLabel;
        private TalviVel.Windows.Forms.LineControl		BaseTopDivider;
        private System.Windows.Forms.Panel							BaseBottomButtonPanel;
        private System.Windows.Forms.Panel							BaseClosePanel;
        /// <summary>
        /// Its Click is hooked in OnLoad rather than in the constructor, so the button closes
        /// nothing until the control has loaded.
        /// </summary>
        private TalviVel.Windows.Forms.XpButton			BaseCloseButton;

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose passes over it.
        /// </summary>
        private System.ComponentModel.Container						components = null;

        #region Constructors
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>        
        public BaseHelpControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>        
        protected override void Dispose( bool disposing ) 
        {
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BaseHelpControl));
            this.BaseLeftLine = new TalviVel.Windows.Forms.LineControl();
            this.BaseHelpImage = new System.Windows.Forms.PictureBox();
            this.BaseHelpTopicLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
            this.BaseTopDivider = new TalviVel.Windows.Forms.LineControl();
            this.BaseBottomButtonPanel = new System.Windows.Forms.Panel();
            this.BaseClosePanel = new System.Windows.Forms.Panel();
            this.BaseCloseButton = new TalviVel.Windows.Forms.XpButton();
            this.BaseLeftLine.SuspendLayout();
            this.BaseBottomButtonPanel.SuspendLayout();
            this.BaseClosePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BaseLeftLine
            // 
            this.BaseLeftLine.Controls.Add(this.BaseHelpImage);
            this.BaseLeftLine.Dock = System.Windows.Forms.DockStyle.Left;
            this.BaseLeftLine.GradientEndColor = System.Drawing.Color.DodgerBlue;
            this.BaseLeftLine.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.BaseLeftLine.GradientStartColor = System.Drawing.Color.Blue;
            this.BaseLeftLine.LineColor = System.Drawing.Color.Empty;
            this.BaseLeftLine.Location = new System.Drawing.Point(0, 0);
            this.BaseLeftLine.Name = "BaseLeftLine";
            this.BaseLeftLine.Size = new System.Drawing.Size(40, 454);
            this.BaseLeftLine.Style = TalviVel.Windows.Forms.LineStyle.Right;
            this.BaseLeftLine.TabIndex = 0;
            this.BaseLeftLine.TabStop = false;
            // 
            // BaseHelpImage
            // 
            this.BaseHelpImage.BackColor = System.Drawing.Color.Transparent;
            this.BaseHelpImage.Image = ((System.Drawing.Image)(resources.GetObject("BaseHelpImage.Image")));
            this.BaseHelpImage.Location = new System.Drawing.Point(4, 10);
            this.BaseHelpImage.Name = "BaseHelpImage";
            this.BaseHelpImage.Size = new System.Drawing.Size(32, 32);
            this.BaseHelpImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.BaseHelpImage.TabIndex = 0;
            this.BaseHelpImage.TabStop = false;
            // 
            // BaseHelpTopicLabel
            // 
            this.BaseHelpTopicLabel.AntiAlias = true;
            this.BaseHelpTopicLabel.BackColor = System.Drawing.Color.White;
            this.BaseHelpTopicLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.BaseHelpTopicLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.BaseHelpTopicLabel.Location = new System.Drawing.Point(40, 0);
            this.BaseHelpTopicLabel.Name = "BaseHelpTopicLabel";
            this.BaseHelpTopicLabel.Shadow = true;
            this.BaseHelpTopicLabel.ShadowDepth = 3;
            this.BaseHelpTopicLabel.Size = new System.Drawing.Size(462, 36);
            this.BaseHelpTopicLabel.TabIndex = 1;
            this.BaseHelpTopicLabel.Text = "[Help Topic]";
            this.BaseHelpTopicLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BaseHelpTopicLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // 
            // BaseTopDivider
            // 
            this.BaseTopDivider.Dock = System.Windows.Forms.DockStyle.Top;
            this.BaseTopDivider.GradientEndColor = System.Drawing.Color.Empty;
            this.BaseTopDivider.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.BaseTopDivider.GradientStartColor = System.Drawing.Color.Empty;
            this.BaseTopDivider.LineColor = System.Drawing.Color.Empty;
            this.BaseTopDivider.Location = new System.Drawing.Point(40, 36);
            this.BaseTopDivider.Name = "BaseTopDivider";
            this.BaseTopDivider.Size = new System.Drawing.Size(462, 2);
            this.BaseTopDivider.Style = TalviVel.Windows.Forms.LineStyle.Bottom;
            this.BaseTopDivider.TabIndex = 0;
            this.BaseTopDivider.TabStop = false;
            // 
            // BaseBottomButtonPanel
            // 
            this.BaseBottomButtonPanel.Controls.Add(this.BaseClosePanel);
            this.BaseBottomButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BaseBottomButtonPanel.Location = new System.Drawing.Point(40, 422);
            this.BaseBottomButtonPanel.Name = "BaseBottomButtonPanel";
            this.BaseBottomButtonPanel.Size = new System.Drawing.Size(462, 32);
            this.BaseBottomButtonPanel.TabIndex = 2;
            // 
            // BaseClosePanel
            // 
            this.BaseClosePanel.Controls.Add(this.BaseCloseButton);
            this.BaseClosePanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.BaseClosePanel.Location = new System.Drawing.Point(374, 0);
            this.BaseClosePanel.Name = "BaseClosePanel";
            this.BaseClosePanel.Size = new System.Drawing.Size(88, 32);
            this.BaseClosePanel.TabIndex = 0;
            // 
            // BaseCloseButton
            // 
            this.BaseCloseButton.Location = new System.Drawing.Point(2, 2);
            this.BaseCloseButton.Name = "BaseCloseButton";
            this.BaseCloseButton.Size = new System.Drawing.Size(81, 25);
            this.BaseCloseButton.TabIndex = 0;
            this.BaseCloseButton.Text = "Close";
            // 
            // BaseHelpControl
            // 
            this.Controls.Add(this.BaseBottomButtonPanel);
            this.Controls.Add(this.BaseTopDivider);
            this.Controls.Add(this.BaseHelpTopicLabel);
            this.Controls.Add(this.BaseLeftLine);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "BaseHelpControl";
            this.Size = new System.Drawing.Size(502, 454);
            this.BaseLeftLine.ResumeLayout(false);
            this.BaseBottomButtonPanel.ResumeLayout(false);
            this.BaseClosePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets/Sets the topic in the help topic label.
        /// </summary>
        public string HelpTopic
        {
            get
            {
                // The label itself holds the value, so until a caller sets it this returns the
                // designer placeholder text.
                return BaseHelpTopicLabel.Text;
            }
            set
            {
                // The label text changes first, and then Invalidate marks this whole control for
                // repaint.
                BaseHelpTopicLabel.Text = value;

                // repaint the label.
                this.Invalidate();
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Handles the OnLoad for this control and allows it to assign event handlers.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            // allow base to do its job.
            base.OnLoad (e);

            // handle the close button
            BaseCloseButton.Click += new System.EventHandler(HandleCloseClick);
        }

       /// <summary>
        /// Fires when the user clicks on close button.  This closes the parent form.
        /// </summary>
        private void HandleCloseClick(object sender, System.EventArgs e)
        {
            // let the user see we've done something.
            this.Cursor = Cursors.WaitCursor;

            // close the parent form.
            this.ParentForm.Close();
        }
        #endregion

    }
}
