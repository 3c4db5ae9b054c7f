/*
 * A WinForms dialog run inside AutoCAD shows one placed part's catalog data, options, tags,
 * iTexts, position, rotation and scale, all read from the static OptionView state. Load fills each
 * control from OptionView.ps, unless values saved by an earlier instance through getCurrentValues
 * exist; those are shown instead. The Re-Option and Move buttons save the edits in progress, mark
 * the close with DialogResult.Ignore and set optionViewCaseSwitch and keepGoing so the dialog can
 * be reopened afterwards. Apply checks the rotation and scale text first, then writes only the
 * changed tags and iTexts into OptionView.newTagValues and newITextValues with their update flags,
 * and sets newRotation and newScale. The other buttons close the dialog or run a command on the
 * part by its id, and leave their choice in the same static fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using aCommon;
using Common;
using Acad = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.DatabaseServices;
using blockTools;
using AcRx = Autodesk.AutoCAD.Runtime;
using psCommon;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace prideRa
{
  /// <summary>
  /// Dialog for one placed part, read from OptionView.ps. The buttons set
  /// OptionView.optionViewCaseSwitch and keepGoing, and the caller reads these after the dialog
  /// closes.
  /// </summary>
  public class optionViewForm : Form
  {
    [DllImport("user32.dll")]
    private static extern IntPtr SetFocus(IntPtr hWnd);
    /// <summary>
    /// Designer container released in Dispose; InitializeComponent here never assigns it, so it
    /// stays null.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// This is read once, when the type is first used, so a later registry change needs a restart
    /// to take effect.
    /// </summary>
    public static bool dev = registry.pmDebugMessagesValueGet();

    private System.Windows.Forms.Label lblEnterprise;
    private System.Windows.Forms.TextBox txtbxEnterprise;
    private System.Windows.Forms.TextBox txtbxPartNumber;
    private System.Windows.Forms.Label lblPartNumber;
    private System.Windows.Forms.TextBox txtbxGenericCode;
    private System.Windows.Forms.Label lblGenericCode;
    private System.Windows.Forms.TextBox txtbxPartDescription;
    private System.Windows.Forms.Label lblPartDescription;
    private System.Windows.Forms.TextBox txtbxCatalogCode;
    private System.Windows.Forms.Label lblCatalogCode;
    private System.Windows.Forms.TextBox txtbxcatalogName;
    private System.Windows.Forms.Label lblcatalogName;
    private System.Windows.Forms.TextBox txtbxWeight;
    private System.Windows.Forms.Label lblWeight;
    private System.Windows.Forms.TextBox txtbxVolume;
    private System.Windows.Forms.Label lblVolume;
    private System.Windows.Forms.TextBox txtbxPriceZone;
    private System.Windows.Forms.Label lblPriceZone;
    private System.Windows.Forms.TextBox txtbxListPrice;
    private System.Windows.Forms.Label lblListPrice;
    /// <summary>
    /// Read-only grid with four columns; Load adds one row per group of four entries in
    /// detailedOptions, and the user cannot add, delete or edit rows.
    /// </summary>
    private System.Windows.Forms.DataGridView dataGridOptions;
    private System.Windows.Forms.Button grphbtnReOptionPart;
    /// <summary>
    /// Editable one-column grid; Load always gives it five rows, and row i pairs with tag i+1,
    /// currentTagValues[i] and newTagValues[i].
    /// </summary>
    private System.Windows.Forms.DataGridView dataGridTags;
    /// <summary>
    /// Editable one-column grid with six rows; addiTextRow makes a row read-only when its value is
    /// empty, and row i pairs with iText i+1.
    /// </summary>
    private System.Windows.Forms.DataGridView dataGridiText;
    private System.Windows.Forms.GroupBox grpBxBlockLocation;
    private System.Windows.Forms.Button grphbtnMove;
    /// <summary>
    /// The X, Y and Z boxes are read-only; the position changes only through the Move button's
    /// case.
    /// </summary>
    private System.Windows.Forms.TextBox txtbxZ;
    private System.Windows.Forms.Label lblZ;
    private System.Windows.Forms.TextBox txtbxY;
    private System.Windows.Forms.Label lblY;
    private System.Windows.Forms.TextBox txtbxX;
    private System.Windows.Forms.Label lblX;
    /// <summary>
    /// Editable combo box; its free text is parsed with StringToAngle in Apply, and its item list
    /// holds preset angles built in Load.
    /// </summary>
    private System.Windows.Forms.ComboBox cmbbxRotate;
    /// <summary>
    /// Holds one uniform scale number or the OptionView.varies text, which Apply treats as "leave
    /// the scale alone".
    /// </summary>
    private System.Windows.Forms.TextBox txtbxScale;
    private System.Windows.Forms.Label lblScale;
    private System.Windows.Forms.Label lblRotation;
    private System.Windows.Forms.TextBox txtBxVersion;
    private System.Windows.Forms.CheckBox chkbxAllowTooltips;
    /// <summary>
    /// Set as AcceptButton below, so Enter in a control that does not handle Enter itself runs the
    /// Apply handler.
    /// </summary>
    private System.Windows.Forms.Button grphbtnApply;
    /// <summary>
    /// Set as CancelButton below, so Escape runs the Cancel handler as well as a click.
    /// </summary>
    private System.Windows.Forms.Button grphbtnCancel;
    private System.Windows.Forms.Button grphbtnTagBySelection;
    private System.Windows.Forms.Button grphbtnOptionCopy;
    private System.Windows.Forms.Button grphbtnMakeSpecial;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    private System.Windows.Forms.DataGridViewTextBoxColumn optionCodes;
    private System.Windows.Forms.DataGridViewTextBoxColumn optionDesc;
    private System.Windows.Forms.DataGridViewTextBoxColumn optionPrompt;
    private System.Windows.Forms.DataGridViewTextBoxColumn upcharge;

    /// <summary>
    /// Only builds the controls; all data is loaded in the Load event, so OptionView.ps must be set
    /// before the form is shown.
    /// </summary>
    public optionViewForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The designer container is disposed only when disposing is true and the container exists;
    /// base disposal always runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout code: the form's minimum and maximum size are both 608 by 670, so it cannot
    /// be resized. Each underlined label is wired to a click-to-copy handler, each button to its
    /// handler, and the form's Load event to optionViewForm_Load.
    /// </summary>
    private void InitializeComponent()
    {
      System.Windows.Forms.DataGridViewCellStyle optionsHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle optionsCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle optionsRowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle tagsHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle tagsCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle tagsRowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle iTextHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle iTextCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle iTextRowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(optionViewForm));
      this.lblEnterprise = new System.Windows.Forms.Label();
      this.txtbxEnterprise = new System.Windows.Forms.TextBox();
      this.txtbxPartNumber = new System.Windows.Forms.TextBox();
      this.lblPartNumber = new System.Windows.Forms.Label();
      this.txtbxGenericCode = new System.Windows.Forms.TextBox();
      this.lblGenericCode = new System.Windows.Forms.Label();
      this.txtbxPartDescription = new System.Windows.Forms.TextBox();
      this.lblPartDescription = new System.Windows.Forms.Label();
      this.txtbxCatalogCode = new System.Windows.Forms.TextBox();
      this.lblCatalogCode = new System.Windows.Forms.Label();
      this.txtbxcatalogName = new System.Windows.Forms.TextBox();
      this.lblcatalogName = new System.Windows.Forms.Label();
      this.txtbxWeight = new System.Windows.Forms.TextBox();
      this.lblWeight = new System.Windows.Forms.Label();
      this.txtbxVolume = new System.Windows.Forms.TextBox();
      this.lblVolume = new System.Windows.Forms.Label();
      this.txtbxPriceZone = new System.Windows.Forms.TextBox();
      this.lblPriceZone = new System.Windows.Forms.Label();
      this.txtbxListPrice = new System.Windows.Forms.TextBox();
      this.lblListPrice = new System.Windows.Forms.Label();
      this.dataGridOptions = new System.Windows.Forms.DataGridView();
      this.optionCodes = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.optionDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.optionPrompt = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.upcharge = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.grphbtnReOptionPart = new System.Windows.Forms.Button();
      this.dataGridTags = new System.Windows.Forms.DataGridView();
      this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridiText = new System.Windows.Forms.DataGridView();
      this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.grpBxBlockLocation = new System.Windows.Forms.GroupBox();
      this.cmbbxRotate = new System.Windows.Forms.ComboBox();
      this.txtbxScale = new System.Windows.Forms.TextBox();
      this.lblScale = new System.Windows.Forms.Label();
      this.lblRotation = new System.Windows.Forms.Label();
      this.txtbxZ = new System.Windows.Forms.TextBox();
      this.lblZ = new System.Windows.Forms.Label();
      this.txtbxY = new System.Windows.Forms.TextBox();
      this.lblY = new System.Windows.Forms.Label();
      this.txtbxX = new System.Windows.Forms.TextBox();
      this.lblX = new System.Windows.Forms.Label();
      this.grphbtnMove = new System.Windows.Forms.Button();
      this.txtBxVersion = new System.Windows.Forms.TextBox();
      this.chkbxAllowTooltips = new System.Windows.Forms.CheckBox();
      this.grphbtnApply = new System.Windows.Forms.Button();
      this.grphbtnCancel = new System.Windows.Forms.Button();
      this.grphbtnTagBySelection = new System.Windows.Forms.Button();
      this.grphbtnOptionCopy = new System.Windows.Forms.Button();
      this.grphbtnMakeSpecial = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridOptions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridTags)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridiText)).BeginInit();
      this.grpBxBlockLocation.SuspendLayout();
      this.SuspendLayout();
      //
      // lblEnterprise
      //
      this.lblEnterprise.AutoSize = true;
      this.lblEnterprise.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblEnterprise.Location = new System.Drawing.Point(9, 9);
      this.lblEnterprise.Margin = new System.Windows.Forms.Padding(0);
      this.lblEnterprise.Name = "lblEnterprise";
      this.lblEnterprise.Size = new System.Drawing.Size(54, 13);
      this.lblEnterprise.TabIndex = 0;
      this.lblEnterprise.Text = "Enterprise";
      this.lblEnterprise.Click += new System.EventHandler(this.lblEnterprise_Click);
      //
      // txtbxEnterprise
      //
      this.txtbxEnterprise.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.txtbxEnterprise.Location = new System.Drawing.Point(12, 25);
      this.txtbxEnterprise.Name = "txtbxEnterprise";
      this.txtbxEnterprise.ReadOnly = true;
      this.txtbxEnterprise.Size = new System.Drawing.Size(132, 20);
      this.txtbxEnterprise.TabIndex = 0;
      //
      // txtbxPartNumber
      //
      this.txtbxPartNumber.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.txtbxPartNumber.Location = new System.Drawing.Point(12, 64);
      this.txtbxPartNumber.Name = "txtbxPartNumber";
      this.txtbxPartNumber.ReadOnly = true;
      this.txtbxPartNumber.Size = new System.Drawing.Size(132, 20);
      this.txtbxPartNumber.TabIndex = 1;
      //
      // lblPartNumber
      //
      this.lblPartNumber.AutoSize = true;
      this.lblPartNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblPartNumber.Location = new System.Drawing.Point(9, 48);
      this.lblPartNumber.Name = "lblPartNumber";
      this.lblPartNumber.Size = new System.Drawing.Size(66, 13);
      this.lblPartNumber.TabIndex = 2;
      this.lblPartNumber.Text = "Part Number";
      this.lblPartNumber.Click += new System.EventHandler(this.lblPartNumber_Click);
      //
      // txtbxGenericCode
      //
      this.txtbxGenericCode.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.txtbxGenericCode.Location = new System.Drawing.Point(12, 103);
      this.txtbxGenericCode.Name = "txtbxGenericCode";
      this.txtbxGenericCode.ReadOnly = true;
      this.txtbxGenericCode.Size = new System.Drawing.Size(132, 20);
      this.txtbxGenericCode.TabIndex = 2;
      //
      // lblGenericCode
      //
      this.lblGenericCode.AutoSize = true;
      this.lblGenericCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblGenericCode.Location = new System.Drawing.Point(9, 87);
      this.lblGenericCode.Name = "lblGenericCode";
      this.lblGenericCode.Size = new System.Drawing.Size(72, 13);
      this.lblGenericCode.TabIndex = 4;
      this.lblGenericCode.Text = "Generic Code";
      this.lblGenericCode.Click += new System.EventHandler(this.lblGenericCode_Click);
      //
      // txtbxPartDescription
      //
      this.txtbxPartDescription.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.txtbxPartDescription.Location = new System.Drawing.Point(150, 64);
      this.txtbxPartDescription.Multiline = true;
      this.txtbxPartDescription.Name = "txtbxPartDescription";
      this.txtbxPartDescription.ReadOnly = true;
      this.txtbxPartDescription.Size = new System.Drawing.Size(280, 59);
      this.txtbxPartDescription.TabIndex = 5;
      //
      // lblPartDescription
      //
      this.lblPartDescription.AutoSize = true;
      this.lblPartDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblPartDescription.Location = new System.Drawing.Point(147, 48);
      this.lblPartDescription.Name = "lblPartDescription";
      this.lblPartDescription.Size = new System.Drawing.Size(82, 13);
      this.lblPartDescription.TabIndex = 8;
      this.lblPartDescription.Text = "Part Description";
      this.lblPartDescription.Click += new System.EventHandler(this.lblPartDescription_Click);
      //
      // txtbxCatalogCode
      //
      this.txtbxCatalogCode.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.txtbxCatalogCode.Location = new System.Drawing.Point(150, 25);
      this.txtbxCatalogCode.Name = "txtbxCatalogCode";
      this.txtbxCatalogCode.ReadOnly = true;
      this.txtbxCatalogCode.Size = new System.Drawing.Size(71, 20);
      this.txtbxCatalogCode.TabIndex = 3;
      //
      // lblCatalogCode
      //
      this.lblCatalogCode.AutoSize = true;
      this.lblCatalogCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCatalogCode.Location = new System.Drawing.Point(147, 9);
      this.lblCatalogCode.Margin = new System.Windows.Forms.Padding(0);
      this.lblCatalogCode.Name = "lblCatalogCode";
      this.lblCatalogCode.Size = new System.Drawing.Size(71, 13);
      this.lblCatalogCode.TabIndex = 6;
      this.lblCatalogCode.Text = "Catalog Code";
      this.lblCatalogCode.Click += new System.EventHandler(this.lblCatalogCode_Click);
      //
      // txtbxcatalogName
      //
      this.txtbxcatalogName.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.txtbxcatalogName.Location = new System.Drawing.Point(227, 25);
      this.txtbxcatalogName.Name = "txtbxcatalogName";
      this.txtbxcatalogName.ReadOnly = true;
      this.txtbxcatalogName.Size = new System.Drawing.Size(203, 20);
      this.txtbxcatalogName.TabIndex = 4;
      //
      // lblcatalogName
      //
      this.lblcatalogName.AutoSize = true;
      this.lblcatalogName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblcatalogName.Location = new System.Drawing.Point(224, 9);
      this.lblcatalogName.Margin = new System.Windows.Forms.Padding(0);
      this.lblcatalogName.Name = "lblcatalogName";
      this.lblcatalogName.Size = new System.Drawing.Size(67, 13);
      this.lblcatalogName.TabIndex = 10;
      this.lblcatalogName.Text = "Product Line";
      this.lblcatalogName.Click += new System.EventHandler(this.lblcatalogName_Click);
      //
      // txtbxWeight
      //
      this.txtbxWeight.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.txtbxWeight.Location = new System.Drawing.Point(436, 25);
      this.txtbxWeight.Name = "txtbxWeight";
      this.txtbxWeight.ReadOnly = true;
      this.txtbxWeight.Size = new System.Drawing.Size(71, 20);
      this.txtbxWeight.TabIndex = 6;
      //
      // lblWeight
      //
      this.lblWeight.AutoSize = true;
      this.lblWeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblWeight.Location = new System.Drawing.Point(436, 9);
      this.lblWeight.Margin = new System.Windows.Forms.Padding(0);
      this.lblWeight.Name = "lblWeight";
      this.lblWeight.Size = new System.Drawing.Size(41, 13);
      this.lblWeight.TabIndex = 12;
      this.lblWeight.Text = "Weight";
      this.lblWeight.Click += new System.EventHandler(this.lblWeight_Click);
      //
      // txtbxVolume
      //
      this.txtbxVolume.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.txtbxVolume.Location = new System.Drawing.Point(436, 64);
      this.txtbxVolume.Name = "txtbxVolume";
      this.txtbxVolume.ReadOnly = true;
      this.txtbxVolume.Size = new System.Drawing.Size(71, 20);
      this.txtbxVolume.TabIndex = 7;
      //
      // lblVolume
      //
      this.lblVolume.AutoSize = true;
      this.lblVolume.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblVolume.Location = new System.Drawing.Point(436, 48);
      this.lblVolume.Margin = new System.Windows.Forms.Padding(0);
      this.lblVolume.Name = "lblVolume";
      this.lblVolume.Size = new System.Drawing.Size(42, 13);
      this.lblVolume.TabIndex = 14;
      this.lblVolume.Text = "Volume";
      this.lblVolume.Click += new System.EventHandler(this.lblVolume_Click);
      //
      // txtbxPriceZone
      //
      this.txtbxPriceZone.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.txtbxPriceZone.Location = new System.Drawing.Point(436, 103);
      this.txtbxPriceZone.Name = "txtbxPriceZone";
      this.txtbxPriceZone.ReadOnly = true;
      this.txtbxPriceZone.Size = new System.Drawing.Size(71, 20);
      this.txtbxPriceZone.TabIndex = 8;
      this.txtbxPriceZone.Text = "N/A";
      //
      // lblPriceZone
      //
      this.lblPriceZone.AutoSize = true;
      this.lblPriceZone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblPriceZone.Location = new System.Drawing.Point(436, 87);
      this.lblPriceZone.Margin = new System.Windows.Forms.Padding(0);
      this.lblPriceZone.Name = "lblPriceZone";
      this.lblPriceZone.Size = new System.Drawing.Size(59, 13);
      this.lblPriceZone.TabIndex = 16;
      this.lblPriceZone.Text = "Price Zone";
      this.lblPriceZone.Click += new System.EventHandler(this.lblPriceZone_Click);
      //
      // txtbxListPrice
      //
      this.txtbxListPrice.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.txtbxListPrice.Location = new System.Drawing.Point(513, 25);
      this.txtbxListPrice.Name = "txtbxListPrice";
      this.txtbxListPrice.ReadOnly = true;
      this.txtbxListPrice.Size = new System.Drawing.Size(71, 20);
      this.txtbxListPrice.TabIndex = 9;
      //
      // lblListPrice
      //
      this.lblListPrice.AutoSize = true;
      this.lblListPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblListPrice.Location = new System.Drawing.Point(513, 9);
      this.lblListPrice.Margin = new System.Windows.Forms.Padding(0);
      this.lblListPrice.Name = "lblListPrice";
      this.lblListPrice.Size = new System.Drawing.Size(50, 13);
      this.lblListPrice.TabIndex = 18;
      this.lblListPrice.Text = "List Price";
      this.lblListPrice.Click += new System.EventHandler(this.lblListPrice_Click);
      //
      // dataGridOptions
      //
      this.dataGridOptions.AllowUserToAddRows = false;
      this.dataGridOptions.AllowUserToDeleteRows = false;
      this.dataGridOptions.AllowUserToResizeRows = false;
      this.dataGridOptions.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
      optionsHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      optionsHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
      optionsHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      optionsHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
      optionsHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      optionsHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      optionsHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridOptions.ColumnHeadersDefaultCellStyle = optionsHeaderStyle;
      this.dataGridOptions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.optionCodes,
            this.optionDesc,
            this.optionPrompt,
            this.upcharge});
      optionsCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      optionsCellStyle.BackColor = System.Drawing.SystemColors.AppWorkspace;
      optionsCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      optionsCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
      optionsCellStyle.SelectionBackColor = System.Drawing.SystemColors.AppWorkspace;
      optionsCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
      optionsCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dataGridOptions.DefaultCellStyle = optionsCellStyle;
      this.dataGridOptions.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
      this.dataGridOptions.Location = new System.Drawing.Point(12, 129);
      this.dataGridOptions.MultiSelect = false;
      this.dataGridOptions.Name = "dataGridOptions";
      this.dataGridOptions.ReadOnly = true;
      this.dataGridOptions.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
      optionsRowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      optionsRowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
      optionsRowHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      optionsRowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
      optionsRowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      optionsRowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      optionsRowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridOptions.RowHeadersDefaultCellStyle = optionsRowHeaderStyle;
      this.dataGridOptions.RowHeadersVisible = false;
      this.dataGridOptions.ShowCellErrors = false;
      this.dataGridOptions.ShowCellToolTips = false;
      this.dataGridOptions.ShowEditingIcon = false;
      this.dataGridOptions.ShowRowErrors = false;
      this.dataGridOptions.Size = new System.Drawing.Size(572, 174);
      this.dataGridOptions.TabIndex = 10;
      //
      // optionCodes
      //
      this.optionCodes.HeaderText = "Option Codes";
      this.optionCodes.Name = "optionCodes";
      this.optionCodes.ReadOnly = true;
      this.optionCodes.Width = 80;
      //
      // optionDesc
      //
      this.optionDesc.HeaderText = "Option Description";
      this.optionDesc.Name = "optionDesc";
      this.optionDesc.ReadOnly = true;
      this.optionDesc.Width = 240;
      //
      // optionPrompt
      //
      this.optionPrompt.HeaderText = "Option Prompt";
      this.optionPrompt.Name = "optionPrompt";
      this.optionPrompt.ReadOnly = true;
      this.optionPrompt.Width = 160;
      //
      // upcharge
      //
      this.upcharge.HeaderText = "Upcharge";
      this.upcharge.Name = "upcharge";
      this.upcharge.ReadOnly = true;
      this.upcharge.Width = 70;
      //
      // grphbtnReOptionPart
      //
      this.grphbtnReOptionPart.Image = global::prideRa.Properties.Resources.reOption;
      this.grphbtnReOptionPart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.grphbtnReOptionPart.Location = new System.Drawing.Point(12, 309);
      this.grphbtnReOptionPart.Name = "grphbtnReOptionPart";
      this.grphbtnReOptionPart.Size = new System.Drawing.Size(120, 40);
      this.grphbtnReOptionPart.TabIndex = 11;
      this.grphbtnReOptionPart.Text = "Re-Option Part";
      this.grphbtnReOptionPart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.grphbtnReOptionPart.UseVisualStyleBackColor = true;
      this.grphbtnReOptionPart.Click += new System.EventHandler(this.grphbtnReOptionPart_Click);
      //
      // dataGridTags
      //
      this.dataGridTags.AllowUserToAddRows = false;
      this.dataGridTags.AllowUserToDeleteRows = false;
      this.dataGridTags.AllowUserToResizeColumns = false;
      this.dataGridTags.AllowUserToResizeRows = false;
      this.dataGridTags.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
      tagsHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      tagsHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
      tagsHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      tagsHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
      tagsHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      tagsHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      tagsHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridTags.ColumnHeadersDefaultCellStyle = tagsHeaderStyle;
      this.dataGridTags.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridTags.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn2});
      tagsCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      tagsCellStyle.BackColor = System.Drawing.SystemColors.Window;
      tagsCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      tagsCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
      tagsCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      tagsCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      tagsCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dataGridTags.DefaultCellStyle = tagsCellStyle;
      this.dataGridTags.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
      this.dataGridTags.Location = new System.Drawing.Point(12, 355);
      this.dataGridTags.MultiSelect = false;
      this.dataGridTags.Name = "dataGridTags";
      this.dataGridTags.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
      tagsRowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      tagsRowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
      tagsRowHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      tagsRowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
      tagsRowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      tagsRowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      tagsRowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridTags.RowHeadersDefaultCellStyle = tagsRowHeaderStyle;
      this.dataGridTags.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.dataGridTags.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridTags.ShowCellErrors = false;
      this.dataGridTags.ShowCellToolTips = false;
      this.dataGridTags.ShowEditingIcon = false;
      this.dataGridTags.ShowRowErrors = false;
      this.dataGridTags.Size = new System.Drawing.Size(282, 154);
      this.dataGridTags.TabIndex = 12;
      //
      // dataGridViewTextBoxColumn2
      //
      this.dataGridViewTextBoxColumn2.HeaderText = "Tag Value";
      this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
      this.dataGridViewTextBoxColumn2.Width = 239;
      //
      // dataGridiText
      //
      this.dataGridiText.AllowUserToAddRows = false;
      this.dataGridiText.AllowUserToDeleteRows = false;
      this.dataGridiText.AllowUserToResizeColumns = false;
      this.dataGridiText.AllowUserToResizeRows = false;
      this.dataGridiText.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
      iTextHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      iTextHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
      iTextHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      iTextHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
      iTextHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      iTextHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      iTextHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridiText.ColumnHeadersDefaultCellStyle = iTextHeaderStyle;
      this.dataGridiText.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridiText.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn4});
      iTextCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      iTextCellStyle.BackColor = System.Drawing.SystemColors.Window;
      iTextCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      iTextCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
      iTextCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      iTextCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      iTextCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dataGridiText.DefaultCellStyle = iTextCellStyle;
      this.dataGridiText.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
      this.dataGridiText.Location = new System.Drawing.Point(302, 355);
      this.dataGridiText.MultiSelect = false;
      this.dataGridiText.Name = "dataGridiText";
      this.dataGridiText.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
      iTextRowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      iTextRowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
      iTextRowHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      iTextRowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
      iTextRowHeaderStyle.NullValue = null;
      iTextRowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      iTextRowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      iTextRowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridiText.RowHeadersDefaultCellStyle = iTextRowHeaderStyle;
      this.dataGridiText.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.dataGridiText.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridiText.ShowCellErrors = false;
      this.dataGridiText.ShowCellToolTips = false;
      this.dataGridiText.ShowEditingIcon = false;
      this.dataGridiText.ShowRowErrors = false;
      this.dataGridiText.Size = new System.Drawing.Size(282, 154);
      this.dataGridiText.TabIndex = 13;
      //
      // dataGridViewTextBoxColumn4
      //
      this.dataGridViewTextBoxColumn4.HeaderText = "iText Value";
      this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
      this.dataGridViewTextBoxColumn4.Width = 239;
      //
      // grpBxBlockLocation
      //
      this.grpBxBlockLocation.Controls.Add(this.cmbbxRotate);
      this.grpBxBlockLocation.Controls.Add(this.txtbxScale);
      this.grpBxBlockLocation.Controls.Add(this.lblScale);
      this.grpBxBlockLocation.Controls.Add(this.lblRotation);
      this.grpBxBlockLocation.Controls.Add(this.txtbxZ);
      this.grpBxBlockLocation.Controls.Add(this.lblZ);
      this.grpBxBlockLocation.Controls.Add(this.txtbxY);
      this.grpBxBlockLocation.Controls.Add(this.lblY);
      this.grpBxBlockLocation.Controls.Add(this.txtbxX);
      this.grpBxBlockLocation.Controls.Add(this.lblX);
      this.grpBxBlockLocation.Controls.Add(this.grphbtnMove);
      this.grpBxBlockLocation.Location = new System.Drawing.Point(12, 515);
      this.grpBxBlockLocation.Name = "grpBxBlockLocation";
      this.grpBxBlockLocation.Size = new System.Drawing.Size(572, 67);
      this.grpBxBlockLocation.TabIndex = 26;
      this.grpBxBlockLocation.TabStop = false;
      this.grpBxBlockLocation.Text = "Block Location and Properties";
      //
      // cmbbxRotate
      //
      this.cmbbxRotate.FormattingEnabled = true;
      this.cmbbxRotate.Location = new System.Drawing.Point(363, 37);
      this.cmbbxRotate.Name = "cmbbxRotate";
      this.cmbbxRotate.Size = new System.Drawing.Size(80, 21);
      this.cmbbxRotate.TabIndex = 4;
      //
      // txtbxScale
      //
      this.txtbxScale.Location = new System.Drawing.Point(486, 38);
      this.txtbxScale.Name = "txtbxScale";
      this.txtbxScale.Size = new System.Drawing.Size(80, 20);
      this.txtbxScale.TabIndex = 5;
      //
      // lblScale
      //
      this.lblScale.AutoSize = true;
      this.lblScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblScale.Location = new System.Drawing.Point(483, 23);
      this.lblScale.Margin = new System.Windows.Forms.Padding(0);
      this.lblScale.Name = "lblScale";
      this.lblScale.Size = new System.Drawing.Size(34, 13);
      this.lblScale.TabIndex = 35;
      this.lblScale.Text = "Scale";
      this.lblScale.Click += new System.EventHandler(this.lblScale_Click);
      //
      // lblRotation
      //
      this.lblRotation.AutoSize = true;
      this.lblRotation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblRotation.Location = new System.Drawing.Point(360, 22);
      this.lblRotation.Margin = new System.Windows.Forms.Padding(0);
      this.lblRotation.Name = "lblRotation";
      this.lblRotation.Size = new System.Drawing.Size(47, 13);
      this.lblRotation.TabIndex = 33;
      this.lblRotation.Text = "Rotation";
      this.lblRotation.Click += new System.EventHandler(this.lblRotation_Click);
      //
      // txtbxZ
      //
      this.txtbxZ.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.txtbxZ.Location = new System.Drawing.Point(245, 38);
      this.txtbxZ.Name = "txtbxZ";
      this.txtbxZ.ReadOnly = true;
      this.txtbxZ.Size = new System.Drawing.Size(80, 20);
      this.txtbxZ.TabIndex = 3;
      //
      // lblZ
      //
      this.lblZ.AutoSize = true;
      this.lblZ.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblZ.Location = new System.Drawing.Point(242, 23);
      this.lblZ.Margin = new System.Windows.Forms.Padding(0);
      this.lblZ.Name = "lblZ";
      this.lblZ.Size = new System.Drawing.Size(14, 13);
      this.lblZ.TabIndex = 31;
      this.lblZ.Text = "Z";
      this.lblZ.Click += new System.EventHandler(this.lblZ_Click);
      //
      // txtbxY
      //
      this.txtbxY.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.txtbxY.Location = new System.Drawing.Point(159, 39);
      this.txtbxY.Name = "txtbxY";
      this.txtbxY.ReadOnly = true;
      this.txtbxY.Size = new System.Drawing.Size(80, 20);
      this.txtbxY.TabIndex = 2;
      //
      // lblY
      //
      this.lblY.AutoSize = true;
      this.lblY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblY.Location = new System.Drawing.Point(156, 23);
      this.lblY.Margin = new System.Windows.Forms.Padding(0);
      this.lblY.Name = "lblY";
      this.lblY.Size = new System.Drawing.Size(14, 13);
      this.lblY.TabIndex = 29;
      this.lblY.Text = "Y";
      this.lblY.Click += new System.EventHandler(this.lblY_Click);
      //
      // txtbxX
      //
      this.txtbxX.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.txtbxX.Location = new System.Drawing.Point(73, 39);
      this.txtbxX.Name = "txtbxX";
      this.txtbxX.ReadOnly = true;
      this.txtbxX.Size = new System.Drawing.Size(80, 20);
      this.txtbxX.TabIndex = 1;
      //
      // lblX
      //
      this.lblX.AutoSize = true;
      this.lblX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblX.Location = new System.Drawing.Point(70, 23);
      this.lblX.Margin = new System.Windows.Forms.Padding(0);
      this.lblX.Name = "lblX";
      this.lblX.Size = new System.Drawing.Size(14, 13);
      this.lblX.TabIndex = 27;
      this.lblX.Text = "X";
      this.lblX.Click += new System.EventHandler(this.lblX_Click);
      //
      // grphbtnMove
      //
      this.grphbtnMove.Image = global::prideRa.Properties.Resources.move;
      this.grphbtnMove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.grphbtnMove.Location = new System.Drawing.Point(6, 19);
      this.grphbtnMove.Name = "grphbtnMove";
      this.grphbtnMove.Size = new System.Drawing.Size(61, 40);
      this.grphbtnMove.TabIndex = 0;
      this.grphbtnMove.Text = "Move";
      this.grphbtnMove.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.grphbtnMove.UseVisualStyleBackColor = true;
      this.grphbtnMove.Click += new System.EventHandler(this.grphbtnMove_Click);
      //
      // txtBxVersion
      //
      this.txtBxVersion.BackColor = System.Drawing.SystemColors.Control;
      this.txtBxVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.txtBxVersion.Location = new System.Drawing.Point(12, 608);
      this.txtBxVersion.Name = "txtBxVersion";
      this.txtBxVersion.Size = new System.Drawing.Size(100, 13);
      this.txtBxVersion.TabIndex = 31;
      this.txtBxVersion.Text = "Version 0.00";
      //
      // chkbxAllowTooltips
      //
      this.chkbxAllowTooltips.AutoSize = true;
      this.chkbxAllowTooltips.Location = new System.Drawing.Point(12, 588);
      this.chkbxAllowTooltips.Name = "chkbxAllowTooltips";
      this.chkbxAllowTooltips.Size = new System.Drawing.Size(91, 17);
      this.chkbxAllowTooltips.TabIndex = 30;
      this.chkbxAllowTooltips.Text = "Allow Tooltips";
      this.chkbxAllowTooltips.UseVisualStyleBackColor = true;
      this.chkbxAllowTooltips.Visible = false;
      //
      // grphbtnApply
      //
      this.grphbtnApply.Image = global::prideRa.Properties.Resources.Apply;
      this.grphbtnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.grphbtnApply.Location = new System.Drawing.Point(508, 585);
      this.grphbtnApply.Margin = new System.Windows.Forms.Padding(0);
      this.grphbtnApply.Name = "grphbtnApply";
      this.grphbtnApply.Size = new System.Drawing.Size(76, 40);
      this.grphbtnApply.TabIndex = 18;
      this.grphbtnApply.Text = "Apply";
      this.grphbtnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.grphbtnApply.UseVisualStyleBackColor = true;
      this.grphbtnApply.Click += new System.EventHandler(this.grphbtnApply_Click);
      //
      // grphbtnCancel
      //
      this.grphbtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.grphbtnCancel.Image = global::prideRa.Properties.Resources.Cancel;
      this.grphbtnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.grphbtnCancel.Location = new System.Drawing.Point(429, 585);
      this.grphbtnCancel.Name = "grphbtnCancel";
      this.grphbtnCancel.Size = new System.Drawing.Size(76, 40);
      this.grphbtnCancel.TabIndex = 17;
      this.grphbtnCancel.Text = "Cancel";
      this.grphbtnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.grphbtnCancel.UseVisualStyleBackColor = true;
      this.grphbtnCancel.Click += new System.EventHandler(this.grphbtnCancel_Click);
      //
      // grphbtnTagBySelection
      //
      this.grphbtnTagBySelection.Image = global::prideRa.Properties.Resources.SetTagBySelection32wTrans;
      this.grphbtnTagBySelection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.grphbtnTagBySelection.Location = new System.Drawing.Point(314, 585);
      this.grphbtnTagBySelection.Name = "grphbtnTagBySelection";
      this.grphbtnTagBySelection.Size = new System.Drawing.Size(92, 40);
      this.grphbtnTagBySelection.TabIndex = 16;
      this.grphbtnTagBySelection.Text = "Tag by Selection";
      this.grphbtnTagBySelection.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.grphbtnTagBySelection.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.grphbtnTagBySelection.UseVisualStyleBackColor = true;
      this.grphbtnTagBySelection.Click += new System.EventHandler(this.grphbtnTagBySelection_Click);
      //
      // grphbtnOptionCopy
      //
      this.grphbtnOptionCopy.Image = global::prideRa.Properties.Resources.OptionCopy32;
      this.grphbtnOptionCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.grphbtnOptionCopy.Location = new System.Drawing.Point(216, 585);
      this.grphbtnOptionCopy.Name = "grphbtnOptionCopy";
      this.grphbtnOptionCopy.Size = new System.Drawing.Size(92, 40);
      this.grphbtnOptionCopy.TabIndex = 15;
      this.grphbtnOptionCopy.Text = "Option Copy";
      this.grphbtnOptionCopy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.grphbtnOptionCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.grphbtnOptionCopy.UseVisualStyleBackColor = true;
      this.grphbtnOptionCopy.Click += new System.EventHandler(this.grphbtnOptionCopy_Click);
      //
      // grphbtnMakeSpecial
      //
      this.grphbtnMakeSpecial.Image = global::prideRa.Properties.Resources.Star;
      this.grphbtnMakeSpecial.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.grphbtnMakeSpecial.Location = new System.Drawing.Point(118, 585);
      this.grphbtnMakeSpecial.Name = "grphbtnMakeSpecial";
      this.grphbtnMakeSpecial.Size = new System.Drawing.Size(92, 40);
      this.grphbtnMakeSpecial.TabIndex = 14;
      this.grphbtnMakeSpecial.Text = "Make Special";
      this.grphbtnMakeSpecial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.grphbtnMakeSpecial.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.grphbtnMakeSpecial.UseVisualStyleBackColor = true;
      this.grphbtnMakeSpecial.Click += new System.EventHandler(this.grphbtnMakeSpecial_Click);
      //
      // optionViewForm
      //
      this.AcceptButton = this.grphbtnApply;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.grphbtnCancel;
      this.ClientSize = new System.Drawing.Size(592, 632);
      this.Controls.Add(this.grphbtnMakeSpecial);
      this.Controls.Add(this.grphbtnOptionCopy);
      this.Controls.Add(this.txtBxVersion);
      this.Controls.Add(this.chkbxAllowTooltips);
      this.Controls.Add(this.grphbtnApply);
      this.Controls.Add(this.grphbtnCancel);
      this.Controls.Add(this.grphbtnTagBySelection);
      this.Controls.Add(this.grpBxBlockLocation);
      this.Controls.Add(this.dataGridiText);
      this.Controls.Add(this.dataGridTags);
      this.Controls.Add(this.grphbtnReOptionPart);
      this.Controls.Add(this.dataGridOptions);
      this.Controls.Add(this.txtbxListPrice);
      this.Controls.Add(this.lblListPrice);
      this.Controls.Add(this.txtbxPriceZone);
      this.Controls.Add(this.lblPriceZone);
      this.Controls.Add(this.txtbxVolume);
      this.Controls.Add(this.lblVolume);
      this.Controls.Add(this.txtbxWeight);
      this.Controls.Add(this.lblWeight);
      this.Controls.Add(this.txtbxcatalogName);
      this.Controls.Add(this.lblcatalogName);
      this.Controls.Add(this.txtbxPartDescription);
      this.Controls.Add(this.lblPartDescription);
      this.Controls.Add(this.txtbxCatalogCode);
      this.Controls.Add(this.lblCatalogCode);
      this.Controls.Add(this.txtbxGenericCode);
      this.Controls.Add(this.lblGenericCode);
      this.Controls.Add(this.txtbxPartNumber);
      this.Controls.Add(this.lblPartNumber);
      this.Controls.Add(this.txtbxEnterprise);
      this.Controls.Add(this.lblEnterprise);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(608, 670);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(608, 670);
      this.Name = "optionViewForm";
      this.ShowIcon = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Load += new System.EventHandler(this.optionViewForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridOptions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridTags)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridiText)).EndInit();
      this.grpBxBlockLocation.ResumeLayout(false);
      this.grpBxBlockLocation.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// This fills the read-only fields from OptionView.ps, and the editable fields from values
    /// saved earlier when those exist.
    /// </summary>
    private void optionViewForm_Load(object sender, EventArgs e)
    {
      //populate the top half of the manager.
      if (Common.valid.notNull(OptionView.ps.enterpriseName)) this.txtbxEnterprise.Text = OptionView.ps.enterpriseName;
      // A field whose source fails valid.notNull keeps its designer text, which is empty; the
      // price zone box is never filled here and keeps "N/A".
      if (Common.valid.notNull(OptionView.ps.partNumber)) this.txtbxPartNumber.Text = OptionView.ps.partNumber;
      if (Common.valid.notNull(OptionView.ps.genericCode)) this.txtbxGenericCode.Text = OptionView.ps.genericCode;
      if (Common.valid.notNull(OptionView.ps.catalogCode)) this.txtbxCatalogCode.Text = OptionView.ps.catalogCode;
      if (Common.valid.notNull(OptionView.ps.catalogName)) this.txtbxcatalogName.Text = OptionView.ps.catalogName;
      if (Common.valid.notNull(OptionView.ps.partDescription)) this.txtbxPartDescription.Text = OptionView.ps.partDescription;
      if (Common.valid.notNull(OptionView.ps.weight)) this.txtbxWeight.Text = OptionView.ps.weight;
      if (Common.valid.notNull(OptionView.ps.volume)) this.txtbxVolume.Text = OptionView.ps.volume;
      // valid.str gates the price, while the text fields above use valid.notNull.
      if (Common.valid.str(OptionView.ps.listPrice))
      {
        // A listPrice that fails to convert is shown as zero.
        decimal tmpdec = 0;
        // A listPrice that Convert.ToDecimal cannot parse throws, and the empty catch leaves
        // tmpdec at 0.
        try
        {
          // Parsing uses the current culture, so "12.50" and "12,50" can give different results on
          // different machines.
          tmpdec = Convert.ToDecimal(OptionView.ps.listPrice);
        }
        catch { }
        // The "c" format uses the current culture's currency pattern, for example 12.5 gives
        // "$12.50" under en-US before the replace below.
        string listPrice = String.Format("{0:c}", tmpdec);
        // Every occurrence of the first character of the culture's currency string becomes "$", so
        // "£12.50" shows as "$12.50".
        listPrice = listPrice.Replace(listPrice.Substring(0, 1), "$");
        this.txtbxListPrice.Text = listPrice;
      }
      else { this.txtbxListPrice.Text = "$0.00"; }

      // Length must be at least 4 so that one full group exists; a null array or one with fewer
      // than four entries leaves the grid empty.
      if (OptionView.ps.detailedOptions != null && OptionView.ps.detailedOptions.Length > 3)
      {
        // dgRow is the grid row being filled and dsItem is the index of that row's first entry in
        // detailedOptions.
        int dgRow = 0;
        int dsItem = 0;
        // detailedOptions is a flat array of groups of four (code, description, prompt, upcharge).
        // The loop stops once dgRow * 4 reaches Length. With Length 8, rows 0 and 1 are filled,
        // and dgRow 2 gives 8, which ends the loop. The four reads need Length to be a multiple of
        // 4.
        for (; dsItem < OptionView.ps.detailedOptions.Length; dgRow++)
        {
          // Each grid row starts four entries further on: row 0 reads entries 0 to 3, row 1 reads
          // entries 4 to 7.
          dsItem = dgRow * 4;
          // On the last pass dsItem reaches Length, and this check stops a row from being added
          // past the end of the array.
          if (dsItem < OptionView.ps.detailedOptions.Length)
          {
            // The grid is empty when Load starts, so the row appended here always has index dgRow.
            this.dataGridOptions.Rows.Add(1);
            this.dataGridOptions.Rows[dgRow].Cells[0].Value = OptionView.ps.detailedOptions[dsItem];
            this.dataGridOptions.Rows[dgRow].Cells[1].Value = OptionView.ps.detailedOptions[dsItem + 1];
            this.dataGridOptions.Rows[dgRow].Cells[2].Value = OptionView.ps.detailedOptions[dsItem + 2];
            this.dataGridOptions.Rows[dgRow].Cells[3].Value = OptionView.ps.detailedOptions[dsItem + 3];
          }
        }
        int i = 0;
        // Programmatic sort mode turns off header-click sorting, so rows stay in the order of
        // detailedOptions.
        for (; i < this.dataGridOptions.Columns.Count; i++)
          this.dataGridOptions.Columns[i].SortMode = DataGridViewColumnSortMode.Programmatic;
      }
      //populate the tag bottom left
      if (Common.valid.notNull(OptionView.currentTagValues[0]) || Common.valid.notNull(OptionView.currentTagValues[1]) ||
        Common.valid.notNull(OptionView.currentTagValues[2]) || Common.valid.notNull(OptionView.currentTagValues[3]) ||
        Common.valid.notNull(OptionView.currentTagValues[4]))
      {
        //this code ensures the tags remain in the input fields if the form is recreated.
        addTagRow(OptionView.currentTagValues[0]);
        addTagRow(OptionView.currentTagValues[1]);
        addTagRow(OptionView.currentTagValues[2]);
        addTagRow(OptionView.currentTagValues[3]);
        addTagRow(OptionView.currentTagValues[4]);
      }
      else
      {
        // All five tag rows are always added, even empty ones, so tag row i lines up with tag i+1.
        addTagRow(OptionView.ps.tag1);
        addTagRow(OptionView.ps.tag2);
        addTagRow(OptionView.ps.tag3);
        addTagRow(OptionView.ps.tag4);
        addTagRow(OptionView.ps.tag5);
      }

      //populate the iText bottom right
      if (Common.valid.notNull(OptionView.currentITextValues[0]) || Common.valid.notNull(OptionView.currentITextValues[1]) || Common.valid.notNull(OptionView.currentITextValues[2]) || Common.valid.notNull(OptionView.currentITextValues[3]) || Common.valid.notNull(OptionView.currentITextValues[4]) || Common.valid.notNull(OptionView.currentITextValues[5]))
      {
        // All six iText rows are always added, even empty ones, so iText row i always lines up
        // with iText i+1.
        addiTextRow(OptionView.currentITextValues[0]);
        addiTextRow(OptionView.currentITextValues[1]);
        addiTextRow(OptionView.currentITextValues[2]);
        addiTextRow(OptionView.currentITextValues[3]);
        addiTextRow(OptionView.currentITextValues[4]);
        addiTextRow(OptionView.currentITextValues[5]);
      }
      else
      {
        // With no saved iText edits, the part's own six iText values fill the rows, and empty ones
        // become read-only grey rows.
        addiTextRow(OptionView.ps.iText1);
        addiTextRow(OptionView.ps.iText2);
        addiTextRow(OptionView.ps.iText3);
        addiTextRow(OptionView.ps.iText4);
        addiTextRow(OptionView.ps.iText5);
        addiTextRow(OptionView.ps.iText6);
      }
      // Coordinates use the default double ToString of the current culture, with no rounding to
      // the drawing's unit precision.
      this.txtbxX.Text = OptionView.ps.position.X.ToString();
      this.txtbxY.Text = OptionView.ps.position.Y.ToString();
      this.txtbxZ.Text = OptionView.ps.position.Z.ToString();

      // A rotation saved from an earlier form instance takes precedence over the part's stored
      // rotation.
      if (Common.valid.str(OptionView.currentRotation))
        this.cmbbxRotate.Text = OptionView.currentRotation;
      else this.cmbbxRotate.Text = Angles.Degrees_Radians_Conversion(OptionView.ps.rotation, true).ToString();

      // package holds the value returned by Methods.getAUPrec, which picks the preset spacing
      // below.
      int package = Methods.getAUPrec();
      int[] preselect;
      // AutoCAD's angle precision picks the spacing of the preset list. Below 2 gives 90 degrees,
      // 2 to 3 gives 45, 4 to 7 gives 30, and 8 or more gives 15.
      if (package < 2) preselect = Methods.getAnglesAt90IncrementsInts();
      else if (package < 4) preselect = Methods.getAnglesAt45IncrementsInts();
      else if (package < 8) preselect = Methods.getAnglesAt30IncrementsInts();
      else preselect = Methods.getAnglesAt15IncrementsInts();

      // The presets are formatted with AngleToString, so they follow the drawing's current angle
      // units, the same ones StringToAngle parses in Apply.
      foreach (int angle in preselect)
        cmbbxRotate.Items.Add(Autodesk.AutoCAD.Runtime.Converter.AngleToString(
          Angles.Degrees_Radians_Conversion(Convert.ToDouble(angle), false)));

      // A scale saved from an earlier instance takes precedence, including a saved "varies" text.
      if (Common.valid.str(OptionView.currentScale))
        this.txtbxScale.Text = OptionView.currentScale;
      else
      {
        // A non-uniform scale cannot be shown as one number, so the "varies" text is shown
        // instead. Apply relies on that same text to leave the scale alone.
        if (OptionView.ps.scale.IsProportional())
          this.txtbxScale.Text = OptionView.ps.scale.X.ToString();
        else this.txtbxScale.Text = OptionView.varies;
      }

      // The window title and the version line come from OptionView statics and replace the
      // designer text.
      this.Text = OptionView.title;
      this.txtBxVersion.Text = OptionView.version;
    }

    //controls for click to copy in the top half of the manager.
    private void lblEnterprise_Click(object sender, EventArgs e) { Clipboard.SetDataObject(this.txtbxEnterprise.Text, true); }
    /// <summary>
    /// Passing true to SetDataObject keeps the copied text on the clipboard after the application
    /// exits.
    /// </summary>
    private void lblPartNumber_Click(object sender, EventArgs e) { Clipboard.SetDataObject(this.txtbxPartNumber.Text, true); }
    private void lblGenericCode_Click(object sender, EventArgs e) { Clipboard.SetDataObject(this.txtbxGenericCode.Text, true); }
    private void lblCatalogCode_Click(object sender, EventArgs e) { Clipboard.SetDataObject(this.txtbxCatalogCode.Text, true); }
    private void lblPartDescription_Click(object sender, EventArgs e) { Clipboard.SetDataObject(this.txtbxPartDescription.Text, true); }
    private void lblcatalogName_Click(object sender, EventArgs e) { Clipboard.SetDataObject(this.txtbxcatalogName.Text, true); }
    private void lblWeight_Click(object sender, EventArgs e) { Clipboard.SetDataObject(this.txtbxWeight.Text, true); }
    private void lblVolume_Click(object sender, EventArgs e) { Clipboard.SetDataObject(this.txtbxVolume.Text, true); }
    private void lblPriceZone_Click(object sender, EventArgs e) { Clipboard.SetDataObject(this.txtbxPriceZone.Text, true); }
    private void lblListPrice_Click(object sender, EventArgs e) { Clipboard.SetDataObject(this.txtbxListPrice.Text, true); }

    /// <summary>
    /// The X, Y and Z labels all copy the full position as "x, y, z".
    /// </summary>
    private void lblX_Click(object sender, EventArgs e)
    { Clipboard.SetDataObject(this.txtbxX.Text + ", " + this.txtbxY.Text + ", " + this.txtbxZ.Text, true); }
    /// <summary>
    /// Same as lblX_Click, so the three labels give the same clipboard text.
    /// </summary>
    private void lblY_Click(object sender, EventArgs e)
    { Clipboard.SetDataObject(this.txtbxX.Text + ", " + this.txtbxY.Text + ", " + this.txtbxZ.Text, true); }
    private void lblZ_Click(object sender, EventArgs e)
    { Clipboard.SetDataObject(this.txtbxX.Text + ", " + this.txtbxY.Text + ", " + this.txtbxZ.Text, true); }
    /// <summary>
    /// The rotation is copied exactly as typed or picked in the combo box, without parsing.
    /// </summary>
    private void lblRotation_Click(object sender, EventArgs e) { Clipboard.SetDataObject(this.cmbbxRotate.Text, true); }
    private void lblScale_Click(object sender, EventArgs e) { Clipboard.SetDataObject(this.txtbxScale.Text, true); }

    private void grphbtnReOptionPart_Click(object sender, EventArgs e)
    {
      // Ignore marks the close as a detour rather than Apply or Cancel. The values are saved
      // before the form is hidden, so the reopened form shows the same edits.
      DialogResult = DialogResult.Ignore;
      getCurrentValues();
      // The form is hidden, not closed, before the command runs; the case and keepGoing values are
      // only set after RunCmd returns.
      this.Hide();
      Editor ed = AcAp.DocumentManager.MdiActiveDocument.Editor;
      // The command name uses AutoCAD's "._" prefix, which asks for the built-in, English-named
      // form of the command, and the part's object id is passed with it.
      PromptStatus ps = Methods.RunCmd(ed, "._PSREOPT", OptionView.ps.id);
      // Case 0 with keepGoing true tells the caller to reopen the dialog after the re-option
      // command.
      OptionView.optionViewCaseSwitch = 0;
      OptionView.keepGoing = true;
    }

    private void grphbtnMove_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Ignore;
      // Saving before Close means the reopened form's Load finds the edited tags, iTexts, rotation
      // and scale in the current* arrays and strings.
      getCurrentValues();
      this.Close();
      // Case 1 tells the caller to run the move, and keepGoing true brings the dialog back
      // afterwards.
      OptionView.optionViewCaseSwitch = 1;
      OptionView.keepGoing = true;
    }

    /// <summary>
    /// This path saves no current values and leaves DialogResult and keepGoing as they were.
    /// </summary>
    private void grphbtnMakeSpecial_Click(object sender, EventArgs e)
    {
      // The dialog is hidden while the ._SPECIAL command runs on the part, then closed once RunCmd
      // returns.
      this.Hide();
      Editor ed = AcAp.DocumentManager.MdiActiveDocument.Editor;
      PromptStatus ps = Methods.RunCmd(ed, "._SPECIAL", OptionView.ps.id);
      this.Close();
    }

    /// <summary>
    /// Edits in the grids are not saved here, and keepGoing keeps whatever value it already had.
    /// </summary>
    private void grphbtnOptionCopy_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Ignore;
      Close();
      // Case 2 selects the option-copy action for whatever reads optionViewCaseSwitch after the
      // dialog closes.
      OptionView.optionViewCaseSwitch = 2;
    }

    /// <summary>
    /// Like Option Copy, this path does not call getCurrentValues and leaves keepGoing unchanged.
    /// </summary>
    private void grphbtnTagBySelection_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Ignore;
      Close();
      // Case 3 selects the tag-by-selection action.
      OptionView.optionViewCaseSwitch = 3;
    }

    private void grphbtnCancel_Click(object sender, EventArgs e)
    {
      // The button's own DialogResult is already Cancel; setting it here also covers any other
      // route into this handler.
      DialogResult = DialogResult.Cancel;
      Close();
      // keepGoing false tells the caller not to reopen the dialog.
      OptionView.keepGoing = false;
    }

    private void grphbtnApply_Click(object sender, EventArgs e)
    {
      // val is reused for each tag and iText row in turn.
      string val = null;
      try
      {
        // A rotation or scale that is not a number keeps the dialog open to be corrected.
        Autodesk.AutoCAD.Runtime.Converter.StringToAngle(this.cmbbxRotate.Text);
        // Only the parse result matters here; a failure in either conversion jumps to the message
        // and returns without closing or setting any result.
        if (this.txtbxScale.Text != OptionView.varies) Convert.ToDouble(this.txtbxScale.Text);
      }
      catch (Exception)
      {
        MessageBox.Show("Enter a number for the rotation and the scale.", OptionView.title);
        return;
      }
      // The OK result is set first, then each changed tag or iText is copied into OptionView for
      // the caller to apply.
      DialogResult = DialogResult.OK;//the following lines find any changes and store the changes if they exist.
      //tags
      val = this.getTagValue(0);
      // A change is recorded only when the part already has a non-empty tag1. A tag that is blank
      // on the part cannot be set from this dialog.
      if (Common.valid.str(OptionView.ps.tag1) && OptionView.ps.tag1 != val)
      {
        // The flag is only ever raised here, never cleared, so one changed tag is enough to mark
        // all of them for update.
        if (!OptionView.updateTags) OptionView.updateTags = true;
        // Example: tag1 is "A" and row 0 now reads "B", so updateTags becomes true and
        // newTagValues[0] is "B"; clearing the row to empty records "" in the same way.
        OptionView.newTagValues[0] = val;
      }
      val = this.getTagValue(1);
      if (Common.valid.str(OptionView.ps.tag2) && OptionView.ps.tag2 != val)
      {
        if (!OptionView.updateTags) OptionView.updateTags = true;
        OptionView.newTagValues[1] = val;
      }
      val = this.getTagValue(2);
      if (Common.valid.str(OptionView.ps.tag3) && OptionView.ps.tag3 != val)
      {
        if (!OptionView.updateTags) OptionView.updateTags = true;
        OptionView.newTagValues[2] = val;
      }
      val = this.getTagValue(3);
      if (Common.valid.str(OptionView.ps.tag4) && OptionView.ps.tag4 != val)
      {
        if (!OptionView.updateTags) OptionView.updateTags = true;
        OptionView.newTagValues[3] = val;
      }
      val = this.getTagValue(4);
      if (Common.valid.str(OptionView.ps.tag5) && OptionView.ps.tag5 != val)
      {
        if (!OptionView.updateTags) OptionView.updateTags = true;
        OptionView.newTagValues[4] = val;
      }
      //iTexts.
      val = this.getITextValue(0);
      // The iText rules match the tags: only an iText that is non-empty on the part can record a
      // change, into newITextValues at the same 0-based index.
      if (Common.valid.str(OptionView.ps.iText1) && OptionView.ps.iText1 != val)
      {
        if (!OptionView.updateIText) OptionView.updateIText = true;
        OptionView.newITextValues[0] = val;
      }
      val = this.getITextValue(1);
      if (Common.valid.str(OptionView.ps.iText2) && OptionView.ps.iText2 != val)
      {
        if (!OptionView.updateIText) OptionView.updateIText = true;
        OptionView.newITextValues[1] = val;
      }
      val = this.getITextValue(2);
      if (Common.valid.str(OptionView.ps.iText3) && OptionView.ps.iText3 != val)
      {
        if (!OptionView.updateIText) OptionView.updateIText = true;
        OptionView.newITextValues[2] = val;
      }
      val = this.getITextValue(3);
      if (Common.valid.str(OptionView.ps.iText4) && OptionView.ps.iText4 != val)
      {
        if (!OptionView.updateIText) OptionView.updateIText = true;
        OptionView.newITextValues[3] = val;
      }
      val = this.getITextValue(4);
      if (Common.valid.str(OptionView.ps.iText5) && OptionView.ps.iText5 != val)
      {
        if (!OptionView.updateIText) OptionView.updateIText = true;
        OptionView.newITextValues[4] = val;
      }
      val = this.getITextValue(5);
      if (Common.valid.str(OptionView.ps.iText6) && OptionView.ps.iText6 != val)
      {
        if (!OptionView.updateIText) OptionView.updateIText = true;
        OptionView.newITextValues[5] = val;
      }
      //rotation
      OptionView.newRotation = Autodesk.AutoCAD.Runtime.Converter.StringToAngle(this.cmbbxRotate.Text);
      //scale
      if (this.txtbxScale.Text != OptionView.varies && OptionView.ps.scale.X != Convert.ToDouble(this.txtbxScale.Text))
        OptionView.newScale = Convert.ToDouble(this.txtbxScale.Text);
      else OptionView.newScale = 0;
      // By now newRotation is set on every Apply, even when unchanged, while newScale is 0 when
      // there is no change; for example scale.X 1 with text "2" gives 2, and text "1" gives 0.
      this.Close();
      // As with Cancel, keepGoing false means the dialog is not reopened after Apply.
      OptionView.keepGoing = false;
    }

    //these methods are called to update the iText and Tag input tables
    private void addTagRow(string value)
    {
      // This appends one row with its 1-based number in the row header.
      this.dataGridTags.Rows.Add(1);
      // The row header is the row number counted from 1.
      this.dataGridTags.Rows[this.dataGridTags.Rows.Count - 1].HeaderCell.Value = this.dataGridTags.Rows.Count.ToString();
      this.dataGridTags.Rows[this.dataGridTags.Rows.Count - 1].Cells[0].Value = value;
    }
    /// <summary>
    /// A row with no value is made read-only and grey, so only iTexts the part already has can be
    /// edited.
    /// </summary>
    private void addiTextRow(string value)
    {
      // Rows are always appended, so calls must come in iText order for row i to match iText i+1.
      this.dataGridiText.Rows.Add(1);
      this.dataGridiText.Rows[this.dataGridiText.Rows.Count - 1].HeaderCell.Value = this.dataGridiText.Rows.Count.ToString();
      this.dataGridiText.Rows[this.dataGridiText.Rows.Count - 1].Cells[0].Value = value;
      // A value that fails valid.notNull gives a locked DarkGray row, and any other value gives an
      // editable White row.
      if (Common.valid.notNull(value))
      {
        this.dataGridiText.Rows[this.dataGridiText.Rows.Count - 1].Cells[0].ReadOnly = false;
        this.dataGridiText.Rows[this.dataGridiText.Rows.Count - 1].DefaultCellStyle.BackColor = Color.White;
      }
      else
      {
        this.dataGridiText.Rows[this.dataGridiText.Rows.Count - 1].Cells[0].ReadOnly = true;
        this.dataGridiText.Rows[this.dataGridiText.Rows.Count - 1].DefaultCellStyle.BackColor = Color.DarkGray;
      }
    }
    /// <summary>
    /// This saves the edits in progress so the next form load can show them again. A null cell
    /// leaves the earlier saved value in place.
    /// </summary>
    private void getCurrentValues()
    {
      // Each loop is bounded by both the saved array's length and the grid's row count, so a grid
      // with fewer rows only updates its leading entries.
      int i = 0;
      for (; i < OptionView.currentTagValues.Length; i++)
        if (dataGridTags.Rows.Count > i)
          if (dataGridTags.Rows[i].Cells[0].Value != null)
            OptionView.currentTagValues[i] = dataGridTags.Rows[i].Cells[0].Value.ToString();

      i = 0;
      for (; i < OptionView.currentITextValues.Length; i++)
        if (dataGridiText.Rows.Count > i)
          if (dataGridiText.Rows[i].Cells[0].Value != null)
              OptionView.currentITextValues[i] = dataGridiText.Rows[i].Cells[0].Value.ToString();

      // Rotation and scale are kept as raw text, so the next Load shows exactly what was typed,
      // even if it is not yet a valid number.
      OptionView.currentRotation = cmbbxRotate.Text.ToString();
      OptionView.currentScale = txtbxScale.Text.ToString();
    }
    /// <summary>
    /// A missing row or a null cell returns "". This lets Apply compare against the part's tag
    /// without a null check.
    /// </summary>
    private string getTagValue(int row)
    {
      string val = null;
      try
      {
        // An index past the last row throws ArgumentOutOfRangeException and a null cell value
        // throws NullReferenceException; the catch turns both into "".
        val = this.dataGridTags.Rows[row].Cells[0].Value.ToString();
      }
      catch { val = ""; }
      return val;
    }
    /// <summary>
    /// A missing row or a null cell returns "", the same as getTagValue.
    /// </summary>
    private string getITextValue(int row)
    {
      string val = null;
      try
      {
        // Same lookup as getTagValue but on the iText grid, so a missing or null cell also returns
        // "".
        val = this.dataGridiText.Rows[row].Cells[0].Value.ToString();
      }
      catch { val = ""; }
      return val;
    }
  }
}
