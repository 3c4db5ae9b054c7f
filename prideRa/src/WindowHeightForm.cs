/*
 * Designer-built dialog with two owner-drawn list-style combo boxes, both labelled "Window
 * Height", plus Apply and Cancel buttons, a hidden tooltip checkbox and a borderless version box.
 * Cancel closes the dialog with DialogResult.Cancel, while Apply sets no result.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace prideRa
{
  public class WindowHeightForm : Form
  {
    private IContainer components;
    private ComboBox cmbbxHeader;
    private Label lblHeader;
    private TextBox txtBxVersion;
    private CheckBox chkbxAllowTooltips;
    private Button btnApply;
    private Button btnCancel;
    private ComboBox cmbbxHeight;
    private Label lblHeight;

    public WindowHeightForm()
    {
      this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (WindowHeightForm));
            this.cmbbxHeader = new ComboBox();
            this.lblHeader = new Label();
            this.txtBxVersion = new TextBox();
            this.chkbxAllowTooltips = new CheckBox();
            this.btnApply = new Button();
            this.btnCancel = new Button();
            this.cmbbxHeight = new ComboBox();
            this.lblHeight = new Label();
            this.SuspendLayout();
            // 
            // cmbbxHeader
            // 
            this.cmbbxHeader.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbbxHeader.DropDownHeight = 600;
            this.cmbbxHeader.DropDownStyle = ComboBoxStyle.Simple;
            this.cmbbxHeader.FormattingEnabled = true;
            this.cmbbxHeader.IntegralHeight = false;
            this.cmbbxHeader.Location = new Point(98, 9);
            this.cmbbxHeader.MaxDropDownItems = 10;
            this.cmbbxHeader.Name = "cmbbxHeader";
            this.cmbbxHeader.Size = new Size(139, 100);
            this.cmbbxHeader.TabIndex = 0;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Location = new Point(12, 14);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(80, 13);
            this.lblHeader.TabIndex = 63;
            this.lblHeader.Text = "Window Height";
            // 
            // txtBxVersion
            // 
            this.txtBxVersion.BackColor = SystemColors.Control;
            this.txtBxVersion.BorderStyle = BorderStyle.None;
            this.txtBxVersion.Location = new Point(137, 275);
            this.txtBxVersion.Name = "txtBxVersion";
            this.txtBxVersion.Size = new Size(100, 13);
            this.txtBxVersion.TabIndex = 62;
            this.txtBxVersion.TabStop = false;
            // 
            // chkbxAllowTooltips
            // 
            this.chkbxAllowTooltips.AutoSize = true;
            this.chkbxAllowTooltips.Location = new Point(12, 271);
            this.chkbxAllowTooltips.Name = "chkbxAllowTooltips";
            this.chkbxAllowTooltips.Size = new Size(91, 17);
            this.chkbxAllowTooltips.TabIndex = 61;
            this.chkbxAllowTooltips.TabStop = false;
            this.chkbxAllowTooltips.Text = "Allow Tooltips";
            this.chkbxAllowTooltips.UseVisualStyleBackColor = true;
            this.chkbxAllowTooltips.Visible = false;
            // 
            // btnApply
            // 
            this.btnApply.Image = (Image)Properties.Resources.Apply;
            this.btnApply.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnApply.Location = new Point(151, 225);
            this.btnApply.Margin = new Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(86, 40);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "Apply";
            this.btnApply.TextAlign = ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Image = (Image)Properties.Resources.Cancel;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(12, 225);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(86, 40);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // cmbbxHeight
            // 
            this.cmbbxHeight.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbbxHeight.DropDownHeight = 600;
            this.cmbbxHeight.DropDownStyle = ComboBoxStyle.Simple;
            this.cmbbxHeight.FormattingEnabled = true;
            this.cmbbxHeight.IntegralHeight = false;
            this.cmbbxHeight.Location = new Point(98, 115);
            this.cmbbxHeight.MaxDropDownItems = 10;
            this.cmbbxHeight.Name = "cmbbxHeight";
            this.cmbbxHeight.Size = new Size(139, 100);
            this.cmbbxHeight.TabIndex = 1;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new Point(12, 120);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new Size(80, 13);
            this.lblHeight.TabIndex = 65;
            this.lblHeight.Text = "Window Height";
            // 
            // WindowHeightForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(252, 300);
            this.Controls.Add(this.cmbbxHeight);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.cmbbxHeader);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.txtBxVersion);
            this.Controls.Add(this.chkbxAllowTooltips);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WindowHeightForm";
            this.Text = "Window Height";
            this.ResumeLayout(false);
            this.PerformLayout();
    }
  }
}
