/*
 * Shows details of the running Windows installation as a grid of read-only labels inside one group
 * box. InitializeComponent lays out fixed caption labels and, beside each, a value label holding
 * placeholder text. OnLoad then replaces every placeholder once: platform and first version come
 * from Environment.OSVersion, and all other values come from a ComputerSystem object. The control
 * creates that object in its constructor and releases it in Dispose, so it must exist before the
 * control loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using TalviVel.Common;
using TalviVel.Windows.Forms;

namespace TalviVel.UI
{
  /// <summary>
  /// Displays information about the installed Windows operating system.
  /// </summary>
  public class WindowsInformationControl : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Parent of every other child control; it is the only control added straight to the
    /// UserControl, so moving or resizing it moves the whole grid.
    /// </summary>
    private TalviVel.Windows.Forms.XpGroupBox ContainerBox;

    /// <summary>
    /// Displays a 32x32 image read from the control's resources under the key "WindowsImage.Image".
    /// </summary>
    private System.Windows.Forms.PictureBox WindowsImage;
    /// <summary>
    /// Caption labels (numbered fields) keep fixed text; each lines up at the same Y as the value
    /// label it names.
    /// </summary>
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel1;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel2;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel3;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel4;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel5;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel6;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel7;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel8;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel9;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel10;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel11;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel12;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel13;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel14;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel15;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel16;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel18;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel19;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel20;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel21;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel22;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel23;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel24;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel25;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel26;
    private TalviVel.Windows.Forms.AntiAliasLabel antiAliasLabel27;
    /// <summary>
    /// Value labels are placed at X 152 (width 134) in the left column and X 434 (width 206) in the
    /// right, in rows 16 pixels apart from Y 18; their design-time text is overwritten in OnLoad.
    /// </summary>
    private TalviVel.Windows.Forms.AntiAliasLabel PlatformIdLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel FirstVersionLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel BuildNumberLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel BuildTypeLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel CreateClassLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel CsCreateClassName;
    private TalviVel.Windows.Forms.AntiAliasLabel CsdVersionLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel CsNameLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel PlusProdIdLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel PlusVersionLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel StatusVersionLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel DebugLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel OsLangLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel InstallLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel LastBootLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel OrgLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel SerialLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel SecondVersionLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel WinPathLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel SysPathLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel NumLicLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel SpMinorVerLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel SpMajorVerLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel OsProdSuiteLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel OsTypeLabel;
    private TalviVel.Windows.Forms.AntiAliasLabel RegUserLabel;
    /// <summary>
    /// Created in the constructor, read by OnLoad, disposed and set to null in Dispose.
    /// </summary>
    private ComputerSystem m_CompSys;
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Constructor
    /// </summary>
    public WindowsInformationControl()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      // Created after the designer setup, so it exists before OnLoad reads it without any null
      // check.
      this.m_CompSys = new ComputerSystem();
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Managed objects are released only on an explicit Dispose; the finalizer path skips them.
      if ( disposing )
      {
        if(this.m_CompSys != null)
        {
          this.m_CompSys.Dispose();
        }
        // Setting the field to null makes a second Dispose call skip the inner Dispose through the
        // null check above.
        this.m_CompSys = null;
        if(components != null)
        {
          components.Dispose();
        }
      }
      // The base class also disposes the child controls, ContainerBox and the labels in it.
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WindowsInformationControl));
      this.ContainerBox = new TalviVel.Windows.Forms.XpGroupBox();
      this.InstallLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.LastBootLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.OrgLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.SerialLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.RegUserLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.SecondVersionLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.WinPathLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.SysPathLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.NumLicLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.SpMinorVerLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.SpMajorVerLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.OsProdSuiteLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.OsTypeLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.OsLangLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.DebugLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.StatusVersionLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.PlusVersionLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.PlusProdIdLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.CsNameLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.CsdVersionLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.CsCreateClassName = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.CreateClassLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.BuildTypeLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.BuildNumberLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.FirstVersionLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.PlatformIdLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.WindowsImage = new System.Windows.Forms.PictureBox();
      this.antiAliasLabel27 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel26 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel25 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel24 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel23 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel22 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel21 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel20 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel19 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel18 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel16 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel15 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel14 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel13 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel12 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel11 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel10 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel9 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel8 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel7 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel6 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel5 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel4 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel3 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel2 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.antiAliasLabel1 = new TalviVel.Windows.Forms.AntiAliasLabel();
      this.ContainerBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // ContainerBox
      // 
      this.ContainerBox.Controls.Add(this.InstallLabel);
      this.ContainerBox.Controls.Add(this.LastBootLabel);
      this.ContainerBox.Controls.Add(this.OrgLabel);
      this.ContainerBox.Controls.Add(this.SerialLabel);
      this.ContainerBox.Controls.Add(this.RegUserLabel);
      this.ContainerBox.Controls.Add(this.SecondVersionLabel);
      this.ContainerBox.Controls.Add(this.WinPathLabel);
      this.ContainerBox.Controls.Add(this.SysPathLabel);
      this.ContainerBox.Controls.Add(this.NumLicLabel);
      this.ContainerBox.Controls.Add(this.SpMinorVerLabel);
      this.ContainerBox.Controls.Add(this.SpMajorVerLabel);
      this.ContainerBox.Controls.Add(this.OsProdSuiteLabel);
      this.ContainerBox.Controls.Add(this.OsTypeLabel);
      this.ContainerBox.Controls.Add(this.OsLangLabel);
      this.ContainerBox.Controls.Add(this.DebugLabel);
      this.ContainerBox.Controls.Add(this.StatusVersionLabel);
      this.ContainerBox.Controls.Add(this.PlusVersionLabel);
      this.ContainerBox.Controls.Add(this.PlusProdIdLabel);
      this.ContainerBox.Controls.Add(this.CsNameLabel);
      this.ContainerBox.Controls.Add(this.CsdVersionLabel);
      this.ContainerBox.Controls.Add(this.CsCreateClassName);
      this.ContainerBox.Controls.Add(this.CreateClassLabel);
      this.ContainerBox.Controls.Add(this.BuildTypeLabel);
      this.ContainerBox.Controls.Add(this.BuildNumberLabel);
      this.ContainerBox.Controls.Add(this.FirstVersionLabel);
      this.ContainerBox.Controls.Add(this.PlatformIdLabel);
      this.ContainerBox.Controls.Add(this.WindowsImage);
      this.ContainerBox.Controls.Add(this.antiAliasLabel27);
      this.ContainerBox.Controls.Add(this.antiAliasLabel26);
      this.ContainerBox.Controls.Add(this.antiAliasLabel25);
      this.ContainerBox.Controls.Add(this.antiAliasLabel24);
      this.ContainerBox.Controls.Add(this.antiAliasLabel23);
      this.ContainerBox.Controls.Add(this.antiAliasLabel22);
      this.ContainerBox.Controls.Add(this.antiAliasLabel21);
      this.ContainerBox.Controls.Add(this.antiAliasLabel20);
      this.ContainerBox.Controls.Add(this.antiAliasLabel19);
      this.ContainerBox.Controls.Add(this.antiAliasLabel18);
      this.ContainerBox.Controls.Add(this.antiAliasLabel16);
      this.ContainerBox.Controls.Add(this.antiAliasLabel15);
      this.ContainerBox.Controls.Add(this.antiAliasLabel14);
      this.ContainerBox.Controls.Add(this.antiAliasLabel13);
      this.ContainerBox.Controls.Add(this.antiAliasLabel12);
      this.ContainerBox.Controls.Add(this.antiAliasLabel11);
      this.ContainerBox.Controls.Add(this.antiAliasLabel10);
      this.ContainerBox.Controls.Add(this.antiAliasLabel9);
      this.ContainerBox.Controls.Add(this.antiAliasLabel8);
      this.ContainerBox.Controls.Add(this.antiAliasLabel7);
      this.ContainerBox.Controls.Add(this.antiAliasLabel6);
      this.ContainerBox.Controls.Add(this.antiAliasLabel5);
      this.ContainerBox.Controls.Add(this.antiAliasLabel4);
      this.ContainerBox.Controls.Add(this.antiAliasLabel3);
      this.ContainerBox.Controls.Add(this.antiAliasLabel2);
      this.ContainerBox.Controls.Add(this.antiAliasLabel1);
      this.ContainerBox.Location = new System.Drawing.Point(8, 2);
      this.ContainerBox.Name = "ContainerBox";
      this.ContainerBox.Size = new System.Drawing.Size(642, 236);
      this.ContainerBox.TabIndex = 0;
      this.ContainerBox.TabStop = false;
      this.ContainerBox.Text = "Windows Information:";
      // 
      // InstallLabel
      // 
      this.InstallLabel.AntiAlias = true;
      this.InstallLabel.Location = new System.Drawing.Point(434, 210);
      this.InstallLabel.Name = "InstallLabel";
      this.InstallLabel.Size = new System.Drawing.Size(206, 18);
      this.InstallLabel.TabIndex = 53;
      this.InstallLabel.Text = "antiAliasLabel17";
      this.InstallLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.InstallLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // LastBootLabel
      // 
      this.LastBootLabel.AntiAlias = true;
      this.LastBootLabel.Location = new System.Drawing.Point(434, 194);
      this.LastBootLabel.Name = "LastBootLabel";
      this.LastBootLabel.Size = new System.Drawing.Size(206, 18);
      this.LastBootLabel.TabIndex = 52;
      this.LastBootLabel.Text = "antiAliasLabel17";
      this.LastBootLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LastBootLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // OrgLabel
      // 
      this.OrgLabel.AntiAlias = true;
      this.OrgLabel.Location = new System.Drawing.Point(434, 178);
      this.OrgLabel.Name = "OrgLabel";
      this.OrgLabel.Size = new System.Drawing.Size(206, 18);
      this.OrgLabel.TabIndex = 51;
      this.OrgLabel.Text = "antiAliasLabel17";
      this.OrgLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.OrgLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // SerialLabel
      // 
      this.SerialLabel.AntiAlias = true;
      this.SerialLabel.Location = new System.Drawing.Point(434, 162);
      this.SerialLabel.Name = "SerialLabel";
      this.SerialLabel.Size = new System.Drawing.Size(206, 18);
      this.SerialLabel.TabIndex = 50;
      this.SerialLabel.Text = "antiAliasLabel17";
      this.SerialLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.SerialLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // RegUserLabel
      // 
      this.RegUserLabel.AntiAlias = true;
      this.RegUserLabel.Location = new System.Drawing.Point(434, 146);
      this.RegUserLabel.Name = "RegUserLabel";
      this.RegUserLabel.Size = new System.Drawing.Size(206, 18);
      this.RegUserLabel.TabIndex = 49;
      this.RegUserLabel.Text = "antiAliasLabel17";
      this.RegUserLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.RegUserLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // SecondVersionLabel
      // 
      this.SecondVersionLabel.AntiAlias = true;
      this.SecondVersionLabel.Location = new System.Drawing.Point(434, 130);
      this.SecondVersionLabel.Name = "SecondVersionLabel";
      this.SecondVersionLabel.Size = new System.Drawing.Size(206, 18);
      this.SecondVersionLabel.TabIndex = 48;
      this.SecondVersionLabel.Text = "antiAliasLabel17";
      this.SecondVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.SecondVersionLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // WinPathLabel
      // 
      this.WinPathLabel.AntiAlias = true;
      this.WinPathLabel.Location = new System.Drawing.Point(434, 114);
      this.WinPathLabel.Name = "WinPathLabel";
      this.WinPathLabel.Size = new System.Drawing.Size(206, 18);
      this.WinPathLabel.TabIndex = 47;
      this.WinPathLabel.Text = "antiAliasLabel17";
      this.WinPathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.WinPathLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // SysPathLabel
      // 
      this.SysPathLabel.AntiAlias = true;
      this.SysPathLabel.Location = new System.Drawing.Point(434, 98);
      this.SysPathLabel.Name = "SysPathLabel";
      this.SysPathLabel.Size = new System.Drawing.Size(206, 18);
      this.SysPathLabel.TabIndex = 46;
      this.SysPathLabel.Text = "antiAliasLabel17";
      this.SysPathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.SysPathLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // NumLicLabel
      // 
      this.NumLicLabel.AntiAlias = true;
      this.NumLicLabel.Location = new System.Drawing.Point(434, 82);
      this.NumLicLabel.Name = "NumLicLabel";
      this.NumLicLabel.Size = new System.Drawing.Size(206, 18);
      this.NumLicLabel.TabIndex = 45;
      this.NumLicLabel.Text = "antiAliasLabel17";
      this.NumLicLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.NumLicLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // SpMinorVerLabel
      // 
      this.SpMinorVerLabel.AntiAlias = true;
      this.SpMinorVerLabel.Location = new System.Drawing.Point(434, 66);
      this.SpMinorVerLabel.Name = "SpMinorVerLabel";
      this.SpMinorVerLabel.Size = new System.Drawing.Size(206, 18);
      this.SpMinorVerLabel.TabIndex = 44;
      this.SpMinorVerLabel.Text = "antiAliasLabel17";
      this.SpMinorVerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.SpMinorVerLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // SpMajorVerLabel
      // 
      this.SpMajorVerLabel.AntiAlias = true;
      this.SpMajorVerLabel.Location = new System.Drawing.Point(434, 50);
      this.SpMajorVerLabel.Name = "SpMajorVerLabel";
      this.SpMajorVerLabel.Size = new System.Drawing.Size(206, 18);
      this.SpMajorVerLabel.TabIndex = 43;
      this.SpMajorVerLabel.Text = "antiAliasLabel17";
      this.SpMajorVerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.SpMajorVerLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // OsProdSuiteLabel
      // 
      this.OsProdSuiteLabel.AntiAlias = true;
      this.OsProdSuiteLabel.Location = new System.Drawing.Point(434, 34);
      this.OsProdSuiteLabel.Name = "OsProdSuiteLabel";
      this.OsProdSuiteLabel.Size = new System.Drawing.Size(206, 18);
      this.OsProdSuiteLabel.TabIndex = 42;
      this.OsProdSuiteLabel.Text = "antiAliasLabel50";
      this.OsProdSuiteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.OsProdSuiteLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // OsTypeLabel
      // 
      this.OsTypeLabel.AntiAlias = true;
      this.OsTypeLabel.Location = new System.Drawing.Point(434, 18);
      this.OsTypeLabel.Name = "OsTypeLabel";
      this.OsTypeLabel.Size = new System.Drawing.Size(206, 18);
      this.OsTypeLabel.TabIndex = 41;
      this.OsTypeLabel.Text = "antiAliasLabel17";
      this.OsTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.OsTypeLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // OsLangLabel
      // 
      this.OsLangLabel.AntiAlias = true;
      this.OsLangLabel.Location = new System.Drawing.Point(152, 210);
      this.OsLangLabel.Name = "OsLangLabel";
      this.OsLangLabel.Size = new System.Drawing.Size(134, 18);
      this.OsLangLabel.TabIndex = 40;
      this.OsLangLabel.Text = "antiAliasLabel17";
      this.OsLangLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.OsLangLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // DebugLabel
      // 
      this.DebugLabel.AntiAlias = true;
      this.DebugLabel.Location = new System.Drawing.Point(152, 194);
      this.DebugLabel.Name = "DebugLabel";
      this.DebugLabel.Size = new System.Drawing.Size(134, 18);
      this.DebugLabel.TabIndex = 39;
      this.DebugLabel.Text = "antiAliasLabel17";
      this.DebugLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.DebugLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // StatusVersionLabel
      // 
      this.StatusVersionLabel.AntiAlias = true;
      this.StatusVersionLabel.Location = new System.Drawing.Point(152, 178);
      this.StatusVersionLabel.Name = "StatusVersionLabel";
      this.StatusVersionLabel.Size = new System.Drawing.Size(134, 18);
      this.StatusVersionLabel.TabIndex = 38;
      this.StatusVersionLabel.Text = "antiAliasLabel17";
      this.StatusVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.StatusVersionLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // PlusVersionLabel
      // 
      this.PlusVersionLabel.AntiAlias = true;
      this.PlusVersionLabel.Location = new System.Drawing.Point(152, 162);
      this.PlusVersionLabel.Name = "PlusVersionLabel";
      this.PlusVersionLabel.Size = new System.Drawing.Size(134, 18);
      this.PlusVersionLabel.TabIndex = 37;
      this.PlusVersionLabel.Text = "antiAliasLabel17";
      this.PlusVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.PlusVersionLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // PlusProdIdLabel
      // 
      this.PlusProdIdLabel.AntiAlias = true;
      this.PlusProdIdLabel.Location = new System.Drawing.Point(152, 146);
      this.PlusProdIdLabel.Name = "PlusProdIdLabel";
      this.PlusProdIdLabel.Size = new System.Drawing.Size(134, 18);
      this.PlusProdIdLabel.TabIndex = 36;
      this.PlusProdIdLabel.Text = "antiAliasLabel17";
      this.PlusProdIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.PlusProdIdLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // CsNameLabel
      // 
      this.CsNameLabel.AntiAlias = true;
      this.CsNameLabel.Location = new System.Drawing.Point(152, 130);
      this.CsNameLabel.Name = "CsNameLabel";
      this.CsNameLabel.Size = new System.Drawing.Size(134, 18);
      this.CsNameLabel.TabIndex = 35;
      this.CsNameLabel.Text = "antiAliasLabel17";
      this.CsNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.CsNameLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // CsdVersionLabel
      // 
      this.CsdVersionLabel.AntiAlias = true;
      this.CsdVersionLabel.Location = new System.Drawing.Point(152, 114);
      this.CsdVersionLabel.Name = "CsdVersionLabel";
      this.CsdVersionLabel.Size = new System.Drawing.Size(134, 18);
      this.CsdVersionLabel.TabIndex = 34;
      this.CsdVersionLabel.Text = "antiAliasLabel17";
      this.CsdVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.CsdVersionLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // CsCreateClassName
      // 
      this.CsCreateClassName.AntiAlias = true;
      this.CsCreateClassName.Location = new System.Drawing.Point(152, 98);
      this.CsCreateClassName.Name = "CsCreateClassName";
      this.CsCreateClassName.Size = new System.Drawing.Size(134, 18);
      this.CsCreateClassName.TabIndex = 33;
      this.CsCreateClassName.Text = "antiAliasLabel17";
      this.CsCreateClassName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.CsCreateClassName.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // CreateClassLabel
      // 
      this.CreateClassLabel.AntiAlias = true;
      this.CreateClassLabel.Location = new System.Drawing.Point(152, 82);
      this.CreateClassLabel.Name = "CreateClassLabel";
      this.CreateClassLabel.Size = new System.Drawing.Size(134, 18);
      this.CreateClassLabel.TabIndex = 32;
      this.CreateClassLabel.Text = "antiAliasLabel17";
      this.CreateClassLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.CreateClassLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // BuildTypeLabel
      // 
      this.BuildTypeLabel.AntiAlias = true;
      this.BuildTypeLabel.Location = new System.Drawing.Point(152, 66);
      this.BuildTypeLabel.Name = "BuildTypeLabel";
      this.BuildTypeLabel.Size = new System.Drawing.Size(134, 18);
      this.BuildTypeLabel.TabIndex = 31;
      this.BuildTypeLabel.Text = "antiAliasLabel17";
      this.BuildTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.BuildTypeLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // BuildNumberLabel
      // 
      this.BuildNumberLabel.AntiAlias = true;
      this.BuildNumberLabel.Location = new System.Drawing.Point(152, 50);
      this.BuildNumberLabel.Name = "BuildNumberLabel";
      this.BuildNumberLabel.Size = new System.Drawing.Size(134, 18);
      this.BuildNumberLabel.TabIndex = 30;
      this.BuildNumberLabel.Text = "antiAliasLabel17";
      this.BuildNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.BuildNumberLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // FirstVersionLabel
      // 
      this.FirstVersionLabel.AntiAlias = true;
      this.FirstVersionLabel.Location = new System.Drawing.Point(152, 34);
      this.FirstVersionLabel.Name = "FirstVersionLabel";
      this.FirstVersionLabel.Size = new System.Drawing.Size(134, 18);
      this.FirstVersionLabel.TabIndex = 29;
      this.FirstVersionLabel.Text = "antiAliasLabel17";
      this.FirstVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.FirstVersionLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // PlatformIdLabel
      // 
      this.PlatformIdLabel.AntiAlias = true;
      this.PlatformIdLabel.Location = new System.Drawing.Point(152, 18);
      this.PlatformIdLabel.Name = "PlatformIdLabel";
      this.PlatformIdLabel.Size = new System.Drawing.Size(134, 18);
      this.PlatformIdLabel.TabIndex = 28;
      this.PlatformIdLabel.Text = "antiAliasLabel17";
      this.PlatformIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.PlatformIdLabel.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // WindowsImage
      // 
      this.WindowsImage.Image = ((System.Drawing.Image)(resources.GetObject("WindowsImage.Image")));
      this.WindowsImage.Location = new System.Drawing.Point(8, 18);
      this.WindowsImage.Name = "WindowsImage";
      this.WindowsImage.Size = new System.Drawing.Size(32, 32);
      this.WindowsImage.TabIndex = 0;
      this.WindowsImage.TabStop = false;
      // 
      // antiAliasLabel27
      //
      this.antiAliasLabel27.AntiAlias = true;
      this.antiAliasLabel27.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel27.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel27.Location = new System.Drawing.Point(290, 82);
      this.antiAliasLabel27.Name = "antiAliasLabel27";
      this.antiAliasLabel27.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel27.TabIndex = 27;
      this.antiAliasLabel27.Text = "Number of Licensed Users:";
      this.antiAliasLabel27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel27.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel26
      // 
      this.antiAliasLabel26.AntiAlias = true;
      this.antiAliasLabel26.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel26.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel26.Location = new System.Drawing.Point(290, 66);
      this.antiAliasLabel26.Name = "antiAliasLabel26";
      this.antiAliasLabel26.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel26.TabIndex = 26;
      this.antiAliasLabel26.Text = "Service Pack Minor Version:";
      this.antiAliasLabel26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel26.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel25
      // 
      this.antiAliasLabel25.AntiAlias = true;
      this.antiAliasLabel25.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel25.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel25.Location = new System.Drawing.Point(290, 50);
      this.antiAliasLabel25.Name = "antiAliasLabel25";
      this.antiAliasLabel25.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel25.TabIndex = 25;
      this.antiAliasLabel25.Text = "Service Pack Major Version:";
      this.antiAliasLabel25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel25.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel24
      // 
      this.antiAliasLabel24.AntiAlias = true;
      this.antiAliasLabel24.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel24.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel24.Location = new System.Drawing.Point(290, 178);
      this.antiAliasLabel24.Name = "antiAliasLabel24";
      this.antiAliasLabel24.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel24.TabIndex = 24;
      this.antiAliasLabel24.Text = "Organization:";
      this.antiAliasLabel24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel24.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel23
      // 
      this.antiAliasLabel23.AntiAlias = true;
      this.antiAliasLabel23.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel23.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel23.Location = new System.Drawing.Point(290, 34);
      this.antiAliasLabel23.Name = "antiAliasLabel23";
      this.antiAliasLabel23.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel23.TabIndex = 23;
      this.antiAliasLabel23.Text = "OS Product Suite:";
      this.antiAliasLabel23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel23.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel22
      // 
      this.antiAliasLabel22.AntiAlias = true;
      this.antiAliasLabel22.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel22.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel22.Location = new System.Drawing.Point(290, 18);
      this.antiAliasLabel22.Name = "antiAliasLabel22";
      this.antiAliasLabel22.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel22.TabIndex = 22;
      this.antiAliasLabel22.Text = "OS Type:";
      this.antiAliasLabel22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel22.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel21
      // 
      this.antiAliasLabel21.AntiAlias = true;
      this.antiAliasLabel21.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel21.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel21.Location = new System.Drawing.Point(8, 210);
      this.antiAliasLabel21.Name = "antiAliasLabel21";
      this.antiAliasLabel21.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel21.TabIndex = 21;
      this.antiAliasLabel21.Text = "OS Language:";
      this.antiAliasLabel21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel21.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel20
      // 
      this.antiAliasLabel20.AntiAlias = true;
      this.antiAliasLabel20.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel20.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel20.Location = new System.Drawing.Point(290, 210);
      this.antiAliasLabel20.Name = "antiAliasLabel20";
      this.antiAliasLabel20.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel20.TabIndex = 20;
      this.antiAliasLabel20.Text = "Install Date:";
      this.antiAliasLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel20.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel19
      // 
      this.antiAliasLabel19.AntiAlias = true;
      this.antiAliasLabel19.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel19.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel19.Location = new System.Drawing.Point(290, 194);
      this.antiAliasLabel19.Name = "antiAliasLabel19";
      this.antiAliasLabel19.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel19.TabIndex = 19;
      this.antiAliasLabel19.Text = "Last Boot Time:";
      this.antiAliasLabel19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel19.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel18
      // 
      this.antiAliasLabel18.AntiAlias = true;
      this.antiAliasLabel18.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel18.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel18.Location = new System.Drawing.Point(8, 194);
      this.antiAliasLabel18.Name = "antiAliasLabel18";
      this.antiAliasLabel18.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel18.TabIndex = 18;
      this.antiAliasLabel18.Text = "Debug Version:";
      this.antiAliasLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel18.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel16
      // 
      this.antiAliasLabel16.AntiAlias = true;
      this.antiAliasLabel16.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel16.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel16.Location = new System.Drawing.Point(290, 130);
      this.antiAliasLabel16.Name = "antiAliasLabel16";
      this.antiAliasLabel16.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel16.TabIndex = 16;
      this.antiAliasLabel16.Text = "Version:";
      this.antiAliasLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel16.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel15
      // 
      this.antiAliasLabel15.AntiAlias = true;
      this.antiAliasLabel15.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel15.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel15.Location = new System.Drawing.Point(290, 114);
      this.antiAliasLabel15.Name = "antiAliasLabel15";
      this.antiAliasLabel15.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel15.TabIndex = 15;
      this.antiAliasLabel15.Text = "Windows Directory:";
      this.antiAliasLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel15.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel14
      // 
      this.antiAliasLabel14.AntiAlias = true;
      this.antiAliasLabel14.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel14.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel14.Location = new System.Drawing.Point(290, 98);
      this.antiAliasLabel14.Name = "antiAliasLabel14";
      this.antiAliasLabel14.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel14.TabIndex = 14;
      this.antiAliasLabel14.Text = "System Directory:";
      this.antiAliasLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel14.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel13
      // 
      this.antiAliasLabel13.AntiAlias = true;
      this.antiAliasLabel13.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel13.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel13.Location = new System.Drawing.Point(8, 178);
      this.antiAliasLabel13.Name = "antiAliasLabel13";
      this.antiAliasLabel13.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel13.TabIndex = 13;
      this.antiAliasLabel13.Text = "Status:";
      this.antiAliasLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel13.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel12
      // 
      this.antiAliasLabel12.AntiAlias = true;
      this.antiAliasLabel12.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel12.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel12.Location = new System.Drawing.Point(290, 162);
      this.antiAliasLabel12.Name = "antiAliasLabel12";
      this.antiAliasLabel12.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel12.TabIndex = 12;
      this.antiAliasLabel12.Text = "Serial Number:";
      this.antiAliasLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel12.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel11
      // 
      this.antiAliasLabel11.AntiAlias = true;
      this.antiAliasLabel11.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel11.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel11.Location = new System.Drawing.Point(290, 146);
      this.antiAliasLabel11.Name = "antiAliasLabel11";
      this.antiAliasLabel11.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel11.TabIndex = 11;
      this.antiAliasLabel11.Text = "Registered User:";
      this.antiAliasLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel11.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel10
      // 
      this.antiAliasLabel10.AntiAlias = true;
      this.antiAliasLabel10.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel10.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel10.Location = new System.Drawing.Point(8, 162);
      this.antiAliasLabel10.Name = "antiAliasLabel10";
      this.antiAliasLabel10.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel10.TabIndex = 10;
      this.antiAliasLabel10.Text = "Plus! Version Number:";
      this.antiAliasLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel10.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel9
      // 
      this.antiAliasLabel9.AntiAlias = true;
      this.antiAliasLabel9.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel9.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel9.Location = new System.Drawing.Point(8, 146);
      this.antiAliasLabel9.Name = "antiAliasLabel9";
      this.antiAliasLabel9.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel9.TabIndex = 9;
      this.antiAliasLabel9.Text = "Plus! Product ID:";
      this.antiAliasLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel9.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel8
      // 
      this.antiAliasLabel8.AntiAlias = true;
      this.antiAliasLabel8.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel8.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel8.Location = new System.Drawing.Point(8, 130);
      this.antiAliasLabel8.Name = "antiAliasLabel8";
      this.antiAliasLabel8.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel8.TabIndex = 8;
      this.antiAliasLabel8.Text = "CS Name:";
      this.antiAliasLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel8.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel7
      // 
      this.antiAliasLabel7.AntiAlias = true;
      this.antiAliasLabel7.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel7.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel7.Location = new System.Drawing.Point(8, 114);
      this.antiAliasLabel7.Name = "antiAliasLabel7";
      this.antiAliasLabel7.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel7.TabIndex = 7;
      this.antiAliasLabel7.Text = "CSD Version:";
      this.antiAliasLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel7.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel6
      // 
      this.antiAliasLabel6.AntiAlias = true;
      this.antiAliasLabel6.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel6.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel6.Location = new System.Drawing.Point(8, 98);
      this.antiAliasLabel6.Name = "antiAliasLabel6";
      this.antiAliasLabel6.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel6.TabIndex = 6;
      this.antiAliasLabel6.Text = "CS Creation Class Name:";
      this.antiAliasLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel6.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel5
      // 
      this.antiAliasLabel5.AntiAlias = true;
      this.antiAliasLabel5.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel5.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel5.Location = new System.Drawing.Point(8, 82);
      this.antiAliasLabel5.Name = "antiAliasLabel5";
      this.antiAliasLabel5.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel5.TabIndex = 5;
      this.antiAliasLabel5.Text = "Creation Class Name:";
      this.antiAliasLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel5.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel4
      // 
      this.antiAliasLabel4.AntiAlias = true;
      this.antiAliasLabel4.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel4.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel4.Location = new System.Drawing.Point(8, 66);
      this.antiAliasLabel4.Name = "antiAliasLabel4";
      this.antiAliasLabel4.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel4.TabIndex = 4;
      this.antiAliasLabel4.Text = "Build Type:";
      this.antiAliasLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel4.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel3
      // 
      this.antiAliasLabel3.AntiAlias = true;
      this.antiAliasLabel3.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel3.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel3.Location = new System.Drawing.Point(8, 50);
      this.antiAliasLabel3.Name = "antiAliasLabel3";
      this.antiAliasLabel3.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel3.TabIndex = 3;
      this.antiAliasLabel3.Text = "Build Number:";
      this.antiAliasLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel3.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel2
      // 
      this.antiAliasLabel2.AntiAlias = true;
      this.antiAliasLabel2.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel2.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel2.Location = new System.Drawing.Point(8, 34);
      this.antiAliasLabel2.Name = "antiAliasLabel2";
      this.antiAliasLabel2.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel2.TabIndex = 2;
      this.antiAliasLabel2.Text = "Version:";
      this.antiAliasLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel2.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // antiAliasLabel1
      // 
      this.antiAliasLabel1.AntiAlias = true;
      this.antiAliasLabel1.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.antiAliasLabel1.ForeColor = System.Drawing.SystemColors.Window;
      this.antiAliasLabel1.Location = new System.Drawing.Point(8, 18);
      this.antiAliasLabel1.Name = "antiAliasLabel1";
      this.antiAliasLabel1.Size = new System.Drawing.Size(143, 16);
      this.antiAliasLabel1.TabIndex = 1;
      this.antiAliasLabel1.Text = "Platform ID:";
      this.antiAliasLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.antiAliasLabel1.TextRenderQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
      // 
      // WindowsInformationControl
      // 
      this.Controls.Add(this.ContainerBox);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.Name = "WindowsInformationControl";
      this.Size = new System.Drawing.Size(660, 248);
      this.ContainerBox.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// Lets override this event so that
    /// we can start our class to work.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
      // Lets call the base class onload event first
      base.OnLoad (e);

      // base.OnLoad has already raised Load, so Load handlers still see the placeholder text.
      // Platform and first version come from Environment.OSVersion. SecondVersionLabel reads
      // m_CompSys.Version, so the two version rows can show different formats.
      this.PlatformIdLabel.Text = Environment.OSVersion.Platform.ToString();
      this.FirstVersionLabel.Text = Environment.OSVersion.Version.ToString();
      this.BuildNumberLabel.Text = this.m_CompSys.BuildNumber;
      this.BuildTypeLabel.Text = this.m_CompSys.BuildType;
      this.CreateClassLabel.Text = this.m_CompSys.CreationClassName;
      this.CsCreateClassName.Text = this.m_CompSys.CSCreationClassName;
      this.CsdVersionLabel.Text = this.m_CompSys.CSDVersion;
      this.CsNameLabel.Text = this.m_CompSys.CSName;
      this.PlusProdIdLabel.Text = this.m_CompSys.PlusProductID.ToString();
      this.PlusVersionLabel.Text = this.m_CompSys.PlusVersionNumber.ToString();
      this.StatusVersionLabel.Text = this.m_CompSys.Status;
      // The boolean is shown as "Yes" or "No" rather than True or False.
      if(this.m_CompSys.Debug == true)
      {
        this.DebugLabel.Text = "Yes";
      }
      else
      {
        this.DebugLabel.Text = "No";
      }
      this.OsLangLabel.Text = this.m_CompSys.OSLanguage.ToString();
      // The custom format puts the month first and drops the time of day. .NET replaces "/" with
      // the current culture's date separator, so the text can differ between machines.
      this.InstallLabel.Text = this.m_CompSys.InstallDate.ToString("MM/dd/yyyy");
      this.LastBootLabel.Text = this.m_CompSys.LastBootUpTime.ToString("MM/dd/yyyy");
      this.OrgLabel.Text = this.m_CompSys.Organization;
      this.SerialLabel.Text = this.m_CompSys.SerialNumber;
      this.SecondVersionLabel.Text = this.m_CompSys.Version;
      this.WinPathLabel.Text = this.m_CompSys.WindowsDirectory;
      this.SysPathLabel.Text = this.m_CompSys.SystemDirectory;
      // Numeric values are shown through their default ToString, with no grouping or padding.
      this.NumLicLabel.Text = this.m_CompSys.NumberOfLicensedUsers.ToString();
      this.SpMinorVerLabel.Text = this.m_CompSys.ServicePackMinorVersion.ToString();
      this.SpMajorVerLabel.Text = this.m_CompSys.ServicePackMajorVersion.ToString();
      this.OsProdSuiteLabel.Text = this.m_CompSys.OSProductSuite.ToString();
      this.OsTypeLabel.Text = this.m_CompSys.OSType.ToString();
      this.RegUserLabel.Text = this.m_CompSys.RegisteredUser;
    }
  }
}
