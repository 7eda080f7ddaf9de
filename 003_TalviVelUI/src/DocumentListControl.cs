/*
 * Shows the remembered archives in one of two modes, available or missing, and turns the user's
 * button clicks into events for the host. The host assigns FileList and ShowAvailable, and each
 * assignment runs SetFileList, which sets the title, shows the matching button panel, rebuilds the
 * rows and selects the first one. Open and Delete Entry copy the selected row's name and path
 * columns into a DocumentItemEventArgs, while Clear History is passed straight on. Button handlers
 * are attached in OnLoad, so clicks do nothing before the control has loaded.
 */
namespace TalviVel.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Resources;
    using System.Windows.Forms;
    using TalviVel.Windows.Forms;

    public sealed class DocumentListControl : UserControl
    {
        /// <summary>
        /// Raised with the Clear History button's own click arguments; no row data is passed.
        /// </summary>
        public event EventHandler ClearHistory;
        /// <summary>
        /// Raised from the Open button, which is visible only in available mode, and only while a
        /// row is selected.
        /// </summary>
        public event DocumentItemEventHandler OpenFile;
        public event DocumentItemEventHandler DeleteEntry;

        #region Designer Code

        private Panel TitlePanel;
        private Panel BottomPanel;
        private Panel DataPanel;
        private Panel AvailablePanel;
        private Panel MissingPanel;
        private PictureBox DocumentsImage;
        private AntiAliasLabel TitleLabel;
        private AntiAliasLabel DescriptionLabel;
        private LineControl ControlTopLine;
        private XpButton OpenButton;
        private XpButton DeleteItemButton;
        private XpButton ClearHistoryButton;
        private ImageList ItemImages;
        private ColumnSortListView FileListView;
        private System.ComponentModel.IContainer components;

        public DocumentListControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DocumentListControl));
            this.components = new System.ComponentModel.Container();
            this.TitlePanel = new System.Windows.Forms.Panel();
            this.ControlTopLine = new TalviVel.Windows.Forms.LineControl();
            this.DescriptionLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
            this.TitleLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
            this.DocumentsImage = new System.Windows.Forms.PictureBox();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.MissingPanel = new System.Windows.Forms.Panel();
            this.ClearHistoryButton = new TalviVel.Windows.Forms.XpButton();
            this.DeleteItemButton = new TalviVel.Windows.Forms.XpButton();
            this.AvailablePanel = new System.Windows.Forms.Panel();
            this.OpenButton = new TalviVel.Windows.Forms.XpButton();
            this.ListBottomLine = new TalviVel.Windows.Forms.LineControl();
            this.HelpButton = new TalviVel.Windows.Forms.XpButton();
            this.DataPanel = new System.Windows.Forms.Panel();
            this.FileListView = new TalviVel.Windows.Forms.ColumnSortListView();
            this.NameCol = new System.Windows.Forms.ColumnHeader();
            this.SizeCol = new System.Windows.Forms.ColumnHeader();
            this.DateCol = new System.Windows.Forms.ColumnHeader();
            this.PathCol = new System.Windows.Forms.ColumnHeader();
            this.ItemImages = new System.Windows.Forms.ImageList(this.components);
            this.IconList = new System.Windows.Forms.ImageList(this.components);
            this.TitlePanel.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            this.MissingPanel.SuspendLayout();
            this.AvailablePanel.SuspendLayout();
            this.DataPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TitlePanel
            // 
            this.TitlePanel.Controls.Add(this.ControlTopLine);
            this.TitlePanel.Controls.Add(this.DescriptionLabel);
            this.TitlePanel.Controls.Add(this.TitleLabel);
            this.TitlePanel.Controls.Add(this.DocumentsImage);
            this.TitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TitlePanel.Location = new System.Drawing.Point(0, 0);
            this.TitlePanel.Name = "TitlePanel";
            this.TitlePanel.Size = new System.Drawing.Size(680, 48);
            this.TitlePanel.TabIndex = 0;
            // 
            // ControlTopLine
            // 
            this.ControlTopLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ControlTopLine.GradientEndColor = System.Drawing.Color.FromArgb(((System.Byte)(2)), ((System.Byte)(49)), ((System.Byte)(159)));
            this.ControlTopLine.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.ControlTopLine.GradientStartColor = System.Drawing.Color.FromArgb(((System.Byte)(106)), ((System.Byte)(196)), ((System.Byte)(208)));
            this.ControlTopLine.LineColor = System.Drawing.Color.Empty;
            this.ControlTopLine.Location = new System.Drawing.Point(0, 45);
            this.ControlTopLine.Name = "ControlTopLine";
            this.ControlTopLine.Size = new System.Drawing.Size(680, 3);
            this.ControlTopLine.Style = TalviVel.Windows.Forms.LineStyle.Gradient;
            this.ControlTopLine.TabIndex = 0;
            this.ControlTopLine.TabStop = false;
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.AntiAlias = true;
            this.DescriptionLabel.AutoSize = true;
            this.DescriptionLabel.Location = new System.Drawing.Point(2, 32);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(78, 17);
            this.DescriptionLabel.TabIndex = 2;
            this.DescriptionLabel.Text = "antiAliasLabel2";
            // 
            // TitleLabel
            // 
            this.TitleLabel.AntiAlias = true;
            this.TitleLabel.Font = new System.Drawing.Font("Trebuchet MS", 12.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.TitleLabel.Location = new System.Drawing.Point(40, 0);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(630, 32);
            this.TitleLabel.TabIndex = 1;
            this.TitleLabel.Text = "[Title Goes Here]";
            this.TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TitleLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // 
            // DocumentsImage
            // 
            this.DocumentsImage.Image = ((System.Drawing.Image)(resources.GetObject("DocumentsImage.Image")));
            this.DocumentsImage.Location = new System.Drawing.Point(0, 0);
            this.DocumentsImage.Name = "DocumentsImage";
            this.DocumentsImage.Size = new System.Drawing.Size(32, 32);
            this.DocumentsImage.TabIndex = 0;
            this.DocumentsImage.TabStop = false;
            // 
            // BottomPanel
            // 
            this.BottomPanel.Controls.Add(this.MissingPanel);
            this.BottomPanel.Controls.Add(this.AvailablePanel);
            this.BottomPanel.Controls.Add(this.ListBottomLine);
            this.BottomPanel.Controls.Add(this.HelpButton);
            this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomPanel.Location = new System.Drawing.Point(0, 358);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(680, 34);
            this.BottomPanel.TabIndex = 1;
            // 
            // MissingPanel
            // 
            this.MissingPanel.Controls.Add(this.ClearHistoryButton);
            this.MissingPanel.Controls.Add(this.DeleteItemButton);
            this.MissingPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.MissingPanel.Location = new System.Drawing.Point(396, 0);
            this.MissingPanel.Name = "MissingPanel";
            this.MissingPanel.Size = new System.Drawing.Size(194, 32);
            this.MissingPanel.TabIndex = 1;
            this.MissingPanel.Visible = false;
            // 
            // ClearHistoryButton
            // 
            this.ClearHistoryButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ClearHistoryButton.Location = new System.Drawing.Point(100, 4);
            this.ClearHistoryButton.Name = "ClearHistoryButton";
            this.ClearHistoryButton.Size = new System.Drawing.Size(90, 25);
            this.ClearHistoryButton.TabIndex = 1;
            this.ClearHistoryButton.Text = "Clear History";
            // 
            // DeleteItemButton
            // 
            this.DeleteItemButton.Image = (System.Drawing.Image)(resources.GetObject("DeleteItemButton.Image"));
            this.DeleteItemButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.DeleteItemButton.Location = new System.Drawing.Point(4, 4);
            this.DeleteItemButton.Name = "DeleteItemButton";
            this.DeleteItemButton.Size = new System.Drawing.Size(90, 25);
            this.DeleteItemButton.TabIndex = 0;
            this.DeleteItemButton.Text = "Delete Entry";
            this.DeleteItemButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // AvailablePanel
            // 
            this.AvailablePanel.Controls.Add(this.OpenButton);
            this.AvailablePanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.AvailablePanel.Location = new System.Drawing.Point(590, 0);
            this.AvailablePanel.Name = "AvailablePanel";
            this.AvailablePanel.Size = new System.Drawing.Size(90, 32);
            this.AvailablePanel.TabIndex = 0;
            this.AvailablePanel.Visible = false;
            // 
            // OpenButton
            // 
            this.OpenButton.Image = (System.Drawing.Image)(resources.GetObject("OpenButton.Image"));
            this.OpenButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OpenButton.Location = new System.Drawing.Point(4, 4);
            this.OpenButton.Name = "OpenButton";
            this.OpenButton.Size = new System.Drawing.Size(81, 25);
            this.OpenButton.TabIndex = 0;
            this.OpenButton.Text = "Open";
            // 
            // ListBottomLine
            // 
            this.ListBottomLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ListBottomLine.GradientEndColor = System.Drawing.Color.Empty;
            this.ListBottomLine.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.ListBottomLine.GradientStartColor = System.Drawing.Color.Empty;
            this.ListBottomLine.LineColor = System.Drawing.Color.Empty;
            this.ListBottomLine.Location = new System.Drawing.Point(0, 32);
            this.ListBottomLine.Name = "ListBottomLine";
            this.ListBottomLine.Size = new System.Drawing.Size(680, 2);
            this.ListBottomLine.Style = TalviVel.Windows.Forms.LineStyle.Solid;
            this.ListBottomLine.TabIndex = 0;
            this.ListBottomLine.TabStop = false;
            // 
            // HelpButton
            // 
            this.HelpButton.Image = (System.Drawing.Image)(resources.GetObject("HelpButton.Image"));
            this.HelpButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.HelpButton.Location = new System.Drawing.Point(4, 4);
            this.HelpButton.Name = "HelpButton";
            this.HelpButton.Size = new System.Drawing.Size(81, 25);
            this.HelpButton.TabIndex = 2;
            this.HelpButton.Text = "Help";
            // 
            // DataPanel
            // 
            this.DataPanel.Controls.Add(this.FileListView);
            this.DataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataPanel.Location = new System.Drawing.Point(0, 48);
            this.DataPanel.Name = "DataPanel";
            this.DataPanel.Size = new System.Drawing.Size(680, 310);
            this.DataPanel.TabIndex = 2;
            // 
            // FileListView
            // 
            this.FileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                     this.NameCol,
                                                                     this.SizeCol,
                                                                     this.DateCol,
                                                                     this.PathCol});
            this.FileListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FileListView.FullRowSelect = true;
            this.FileListView.GridLines = true;
            this.FileListView.HideSelection = false;
            this.FileListView.LargeImageList = this.ItemImages;
            this.FileListView.Location = new System.Drawing.Point(0, 0);
            this.FileListView.MultiSelect = false;
            this.FileListView.Name = "FileListView";
            this.FileListView.Size = new System.Drawing.Size(680, 310);
            this.FileListView.SmallImageList = this.ItemImages;
            this.FileListView.TabIndex = 0;
            this.FileListView.View = System.Windows.Forms.View.Details;
            // 
            // NameCol
            // 
            this.NameCol.Text = "File Name";
            this.NameCol.Width = 150;
            // 
            // SizeCol
            // 
            this.SizeCol.Text = "File Size";
            this.SizeCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SizeCol.Width = 80;
            // 
            // DateCol
            // 
            this.DateCol.Text = "File Date";
            this.DateCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.DateCol.Width = 90;
            // 
            // PathCol
            // 
            this.PathCol.Text = "Path";
            this.PathCol.Width = 600;
            // 
            // ItemImages
            // 
            this.ItemImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ItemImages.ImageSize = new System.Drawing.Size(16, 16);
            this.ItemImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ItemImages.ImageStream")));
            this.ItemImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // IconList
            // 
            this.IconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.IconList.ImageSize = new System.Drawing.Size(32, 32);
            this.IconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IconList.ImageStream")));
            this.IconList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // DocumentListControl
            // 
            this.Controls.Add(this.DataPanel);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.TitlePanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "DocumentListControl";
            this.Size = new System.Drawing.Size(680, 392);
            this.TitlePanel.ResumeLayout(false);
            this.BottomPanel.ResumeLayout(false);
            this.MissingPanel.ResumeLayout(false);
            this.AvailablePanel.ResumeLayout(false);
            this.DataPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Assigning a collection, or null for an empty list, rebuilds the rows at once. Building
        /// the rows moves the collection's own cursor, which afterwards sits at Eof.
        /// </summary>
        public TalviVel.Kernel.FileInfoEntryCollection FileList
        {
            set
            {
                this.m_FileList = value;
                this.SetFileList();
                this.Invalidate();
            }
            get { return m_FileList; }
        }

        private TalviVel.Kernel.FileInfoEntryCollection m_FileList;
        private bool m_ShowAvailable;

        /// <summary>
        /// True lists entries with a non-empty FileSize and shows the Open panel. False lists
        /// entries with an empty FileSize and shows the Delete Entry and Clear History panel.
        /// Setting it rebuilds the rows from the current FileList.
        /// </summary>
        public bool ShowAvailable
        {
            set
            {
                this.m_ShowAvailable = value;
                this.SetFileList();
                this.Invalidate();
            }
            get { return m_ShowAvailable; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
            #region Event Handler Hookup

            this.OpenButton.Click += new System.EventHandler(this.HandleOpenClick);
            this.DeleteItemButton.Click += new System.EventHandler(this.HandleDeleteItemClick);
            this.ClearHistoryButton.Click += new System.EventHandler(this.HandleClearHistClick);
            this.HelpButton.Click += new System.EventHandler(this.HandleHelpClick);

            #endregion
        }

        private void OnClearHistory(EventArgs e)
        {
            if (ClearHistory != null)
            {
                ClearHistory(this, e);
            }
        }

        private void OnOpenFile(DocumentItemEventArgs e)
        {
            if (OpenFile != null)
            {
                OpenFile(this, e);
            }
        }

        private void OnDeleteEntry(DocumentItemEventArgs e)
        {
            if (DeleteEntry != null)
            {
                DeleteEntry(this, e);
            }
        }

        /// <summary>
        /// SetListOfFiles must run before the count checks below, because they look at the freshly
        /// built rows. With no matching entries, the mode's buttons are disabled. Otherwise the
        /// first row is selected, so Open or Delete Entry works without a click in the list.
        /// </summary>
        private void SetFileList()
        {
            SetTitle();
            ShowButtons();
            SetListOfFiles();
            if (m_ShowAvailable)
            {
                if (FileListView.Items.Count > 0)
                {
                    FileListView.Items[0].Selected = true;
                    OpenButton.Enabled = true;
                }
                else
                {
                    OpenButton.Enabled = false;
                }
            }
            else
            {
                if (FileListView.Items.Count > 0)
                {
                    FileListView.Items[0].Selected = true;
                    DeleteItemButton.Enabled = true;
                    ClearHistoryButton.Enabled = true;
                }
                else
                {
                    DeleteItemButton.Enabled = false;
                    ClearHistoryButton.Enabled = false;
                }
            }
        }

        private void SetTitle()
        {
            if (m_ShowAvailable)
            {
                TitleLabel.Text = "Available Digital Stronghild Archives";
                DescriptionLabel.Text = "Select an archive from the list below to open.";
                // Available mode uses IconList index 0 and missing mode uses index 1, so the image
                // stream must hold at least two images.
                DocumentsImage.Image = IconList.Images[0];
            }
            else
            {
                TitleLabel.Text = "Missing TalviVel Archives";
                DescriptionLabel.Text = "The following archives were created but are no longer present on the system.";
                DocumentsImage.Image = IconList.Images[1];
            }
        }

        private void ShowButtons()
        {
            AvailablePanel.Visible = m_ShowAvailable;
            MissingPanel.Visible = !m_ShowAvailable;
        }

        /// <summary>
        /// Rows are chosen by the FileSize text: an entry with a size counts as present and one
        /// with an empty size counts as missing. Columns are added as name, size, date, path, and
        /// the click handlers read sub-items 0 and 3 on that basis.
        /// </summary>
        private void SetListOfFiles()
        {
            ListViewItem newItem = null;

            FileListView.Items.Clear();
            if (null != m_FileList)
            {
                m_FileList.MoveFirst();
                while (!m_FileList.Eof)
                {
                    if (m_ShowAvailable && m_FileList.Value.FileSize.Length > 0)
                    {
                        // Every row in both modes uses image 0 from ItemImages.
                        newItem = FileListView.Items.Add(m_FileList.Value.FileName, 0);
                        newItem.SubItems.Add(m_FileList.Value.FileSize);
                        newItem.SubItems.Add(m_FileList.Value.FileDate);
                        newItem.SubItems.Add(m_FileList.Value.FilePath);
                    }
                    else if (!m_ShowAvailable && m_FileList.Value.FileSize.Length == 0)
                    {
                        newItem = FileListView.Items.Add(m_FileList.Value.FileName, 0);
                        // A missing entry gets a blank size cell so that its path still lands in
                        // sub-item 3.
                        newItem.SubItems.Add(String.Empty);
                        newItem.SubItems.Add(m_FileList.Value.FileDate);
                        newItem.SubItems.Add(m_FileList.Value.FilePath);
                    }
                    m_FileList.MoveNext();
                }
            }
            newItem = null;
        }

        private void HandleOpenClick(object sender, EventArgs e)
        {
            DocumentItemEventArgs itemArgs = null;
            ListViewItem item = null;
            // MultiSelect is off, so at most one row is selected. With none selected, no event is
            // raised.
            if (FileListView.SelectedItems.Count > 0)
            {
                item = FileListView.SelectedItems[0];
                itemArgs = new DocumentItemEventArgs(item.SubItems[0].Text, item.SubItems[3].Text, true, false);
                OnOpenFile(itemArgs);
            }
            item = null;
            itemArgs = null;
        }

        private void HandleDeleteItemClick(object sender, EventArgs e)
        {
            DocumentItemEventArgs itemArgs = null;
            ListViewItem item = null;
            if (FileListView.SelectedItems.Count > 0)
            {
                item = FileListView.SelectedItems[0];
                // Uses the same columns as Open, with open false and delete true.
                itemArgs = new DocumentItemEventArgs(item.SubItems[0].Text, item.SubItems[3].Text, false, true);
                OnDeleteEntry(itemArgs);
            }
            item = null;
            itemArgs = null;
        }

        private void HandleClearHistClick(object sender, EventArgs e)
        {
            OnClearHistory(e);
        }

        /// <summary>
        /// Shows a modal help dialog whose panel depends on the mode, with a wait cursor while it
        /// is built. The dialog is disposed before the cursor is restored.
        /// </summary>
        private void HandleHelpClick(object sender, EventArgs e)
        {
            HelpDisplayDialog helpDlg = null;

            this.Cursor = Cursors.WaitCursor;
            helpDlg = new HelpDisplayDialog();
            if (m_ShowAvailable)
            {
                helpDlg.ShowHelp(new TalviVel.UI.DocumentListAvailableHelp());
            }
            else
            {
                helpDlg.ShowHelp(new TalviVel.UI.DocumentListMissingHelp());
            }
            helpDlg.ShowDialog();
            helpDlg.Dispose();
            helpDlg = null;
            this.Cursor = Cursors.Default;
        }
        
        private ColumnHeader NameCol;

        private ColumnHeader SizeCol;

        private ColumnHeader DateCol;

        private ColumnHeader PathCol;

        private XpButton HelpButton;

        private LineControl ListBottomLine;

        private ImageList IconList;
    }
}
