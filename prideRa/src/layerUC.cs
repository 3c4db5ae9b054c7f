/*
 * One row of a layer settings form: a label, a fixed-list layer-name drop-down, and buttons
 * showing colour and linetype. Picking a layer fills both buttons from that layer's record.
 * Clicking a button gets a new colour or linetype through aFormControls and pushes it, through
 * LayersSetArchForm.setColor or setLinetype, to every control in LayersSetArchForm.allUCs that
 * shows the same layer name.
 */
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.DatabaseServices.Filters;
using Autodesk.AutoCAD.Geometry;
using aCommon;

namespace prideRa
{
  public class layerUC : UserControl
  {
    public Label lblContent;
    public Button btnLinetype;
    public Button btnColor;
    public ComboBox cmbBxLayerName;

    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container only on an explicit Dispose, not from a finalizer.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    private void InitializeComponent()
    {
      this.lblContent = new Label();
      this.btnLinetype = new Button();
      this.btnColor = new Button();
      this.cmbBxLayerName = new ComboBox();
      this.SuspendLayout();

      // 
      // lblContent
      // 
      this.lblContent.AutoSize = true;
      this.lblContent.Location = new Point(3, 6);
      this.lblContent.Name = "lblContent";
      this.lblContent.Size = new Size(71, 13);
      this.lblContent.TabIndex = 82;
      this.lblContent.Text = "contentName"; ;
      // 
      // btnLinetype
      // 
      this.btnLinetype.Location = new Point(339, 0);
      this.btnLinetype.Name = "btnLinetype";
      this.btnLinetype.Size = new Size(137, 24);
      this.btnLinetype.TabIndex = 91;
      this.btnLinetype.Text = "linetype";
      this.btnLinetype.UseVisualStyleBackColor = true;
      this.btnLinetype.Click += new System.EventHandler(this.btnLinetype_Click);
      // 
      // btnColor
      // 
      this.btnColor.Location = new Point(227, 0);
      this.btnColor.Name = "btnColor";
      this.btnColor.Size = new Size(109, 24);
      this.btnColor.TabIndex = 90;
      this.btnColor.Text = "color";
      this.btnColor.UseVisualStyleBackColor = true;
      this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
      // 
      // cmbBxLayerName
      // 
      this.cmbBxLayerName.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cmbBxLayerName.FormattingEnabled = true;
      this.cmbBxLayerName.Location = new Point(112, 2);
      this.cmbBxLayerName.Name = "cmbBxLayerName";
      this.cmbBxLayerName.Size = new Size(109, 21);
      this.cmbBxLayerName.TabIndex = 89;
      this.cmbBxLayerName.SelectedIndexChanged += new System.EventHandler(this.cmbBxLayerName_SelectedIndexChanged);

      // 
      // layerUC
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;

      this.Controls.Add(this.btnLinetype);
      this.Controls.Add(this.btnColor);
      this.Controls.Add(this.cmbBxLayerName);
      this.Controls.Add(this.lblContent);

      this.Name = "layerUC";
      this.Size = new Size(477, 25);
      
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    public bool layerNameChanged = false;
    public LayersSetArchForm parentForm = null;
    /// <summary>
    /// clr and ltr hold this row's chosen values; the click handlers pass them in as the starting
    /// value and store the value that comes back.
    /// </summary>
    public Autodesk.AutoCAD.Colors.Color clr;
    public LinetypeTableRecord ltr;
    private static string sAr = prideRa.Properties.Settings.Default.sDoor;
    private static string sWall = prideRa.Properties.Settings.Default.sWall;
    private static string sDoor = prideRa.Properties.Settings.Default.sDoor;
    private static string sJambs = prideRa.Properties.Settings.Default.sJambs;
    private static string sWindow = prideRa.Properties.Settings.Default.sWindow;
    private static string sLines = prideRa.Properties.Settings.Default.sLines;
    private static string sGlass = prideRa.Properties.Settings.Default.sGlass;
    private static string sSill = prideRa.Properties.Settings.Default.sSill;
    /// <summary>
    /// The combined names are formed by concatenating two settings strings.
    /// </summary>
    private static string doorJambs = sDoor + sJambs;
    private static string windowJambs = sWindow + sJambs;
    private static string windowGlass = sWindow + sGlass;
    private static string windowSill = sWindow + sSill;

    public string regSubKey;

    public layerUC()
    {
      InitializeComponent();
    }

    private void cmbBxLayerName_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Looks up the layer by the drop-down text, so the listed items must be layer names that
      // getLayer can resolve.
      LayerTableRecord layer = layerTools.Methods.getLayer(this.cmbBxLayerName.Text);

      aFormControls.setButtonColorText(this.btnColor, layer.Color);

      aFormControls.setButtonLinetypeText(this.btnLinetype, aCommon.Linetypes.getLinetype(layer.LinetypeObjectId));
    }

    private void btnColor_Click(object sender, System.EventArgs e)
    {
      this.clr = aFormControls.colorButton(this.btnColor, this.clr);

      // Rows are matched by layer-name text, so every row sharing a layer stays in step, including
      // this one if it is in the array.
      for (int i = 0; i < LayersSetArchForm.allUCs.Length; i++)
      {
        if (LayersSetArchForm.allUCs[i].cmbBxLayerName.Text == this.cmbBxLayerName.Text)
        {
          LayersSetArchForm.allUCs[i].clr = this.clr;

          // The colour is passed as strings: colour method, colour index and the R, G and B
          // components.
          LayersSetArchForm.setColor(LayersSetArchForm.allUCs[i], this.clr.ColorMethod.ToString(), this.clr.ColorIndex.ToString(), 
                                     this.clr.ColorValue.R.ToString(), this.clr.ColorValue.G.ToString(), this.clr.ColorValue.B.ToString());
        }
      }
    }

    private void btnLinetype_Click(object sender, System.EventArgs e)
    {
      this.ltr = aFormControls.linetypeButton(this.btnLinetype, this.ltr);

      for (int i = 0; i < LayersSetArchForm.allUCs.Length; i++)
      {
        // Rows already on a linetype with the same name are skipped, so setLinetype runs only on
        // an actual change.
        if ((LayersSetArchForm.allUCs[i].cmbBxLayerName.Text == this.cmbBxLayerName.Text) && (LayersSetArchForm.allUCs[i].ltr.Name != this.ltr.Name))
        {
          LayersSetArchForm.allUCs[i].ltr = this.ltr;

          LayersSetArchForm.setLinetype(LayersSetArchForm.allUCs[i], this.ltr.Name);
        }
      }
    }
  }
}
