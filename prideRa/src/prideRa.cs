/*
 * Builds a closed rectangular jamb outline and runs two small dialogs whose answers the caller
 * reads back afterwards. A JambClass constructor stores the width, depth and layer first.
 * createJamb2d then draws the four-vertex polyline, and setPoints reads the corners and side
 * midpoints from it, so the outline must exist before the points are taken. chooseLayerColor
 * builds its controls only when the two colours differ, and it reports the choice through static
 * flags that outlive the form. WallHeightForm fills its list when it loads, saves the picked
 * height on Apply or on a double-click, and exposes that height in wallHeight along with an OK
 * result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;

using Common;
using psCommon;
using psAcCommon;

using aCommon;
using blockTools;
using layerTools;
using scaleTools;
using selectionSetTools;
using dictionaryTools;
using textTools;




namespace prideRa
{
    public class JambClass
    {
        double _jambWidth;
        public double jambWidth 
        {
            get { return _jambWidth; }
            set { _jambWidth = value; }
        }

        double _jambDepth;
        public double jambDepth
        {
            get { return _jambDepth; }
            set { _jambDepth = value; }
        }

        /// <summary>
        /// Only the layer's Name is used, and only while the outline is built, so assigning a new
        /// layer later does not change jamb2d's layer.
        /// </summary>
        LayerTableRecord _jambLayer;
        public LayerTableRecord jambLayer
        {
            get { return _jambLayer; }
            set { _jambLayer = value; }
        }

        Point3d _basePoint;
        /// <summary>
        /// Private, so a caller can give a base point only through the first constructor; the
        /// second constructor uses the origin. Changing it after construction does not move jamb2d.
        /// </summary>
        Point3d basePoint
        {
            get { return _basePoint; }
            set { _basePoint = value; }
        }

        /// <summary>
        /// setPoints is private and runs only from the constructors, so assigning a new polyline
        /// here leaves the six point properties describing the old outline.
        /// </summary>
        Polyline _jamb2d;
        public Polyline jamb2d
        {
            get { return _jamb2d; }
            set { _jamb2d = value; }
        }

        Point3d _leftBotPoint;
        public Point3d leftBotPoint
        {
            get { return _leftBotPoint; }
            set { _leftBotPoint = value; }
        }

        Point3d _leftMidPoint;
        public Point3d leftMidPoint
        {
            get { return _leftMidPoint; }
            set { _leftMidPoint = value; }
        }

        Point3d _leftTopPoint;
        public Point3d leftTopPoint
        {
            get { return _leftTopPoint; }
            set { _leftTopPoint = value; }
        }

        Point3d _rightBotPoint;
        public Point3d rightBotPoint
        {
            get { return _rightBotPoint; }
            set { _rightBotPoint = value; }
        }

        Point3d _rightMidPoint;
        public Point3d rightMidPoint
        {
            get { return _rightMidPoint; }
            set { _rightMidPoint = value; }
        }

        Point3d _rightTopPoint;
        public Point3d rightTopPoint
        {
            get { return _rightTopPoint; }
            set { _rightTopPoint = value; }
        }

        /// <summary>
        /// The XY plane through the origin, used only to turn the 3D base point into the outline's
        /// first 2D vertex.
        /// </summary>
        Plane planeXY = new Plane(
            new Point3d(0.0, 0.0, 0.0),
            Vector3d.ZAxis);

        /// <summary>
        /// The fields are set before createJamb2d because it reads jambWidth, jambDepth and
        /// jambLayer. setPoints runs right after it and reads jamb2d, so the width and depth given
        /// here must both be positive for jamb2d to be set.
        /// </summary>
        public JambClass(Point3d _basePoint, double _jambWidth, double _jambDepth, LayerTableRecord _jambLayer)
        {
            basePoint = _basePoint;
            jambWidth = _jambWidth;
            jambDepth = _jambDepth;
            jambLayer = _jambLayer;

            jamb2d = createJamb2d(basePoint);
            setPoints();
        }

        /// <summary>
        /// jambLayer is left null, so createJamb2d skips the layer assignment. As in the other
        /// constructor, setPoints reads jamb2d right away, so both sizes must be positive.
        /// </summary>
        public JambClass(double _jambWidth, double _jambDepth)
        {
            jambWidth = _jambWidth;
            jambDepth = _jambDepth;

            basePoint = Point3d.Origin;

            jamb2d = createJamb2d(basePoint);
            setPoints();
        }

        /// <summary>
        /// Returns null unless both width and depth are positive. Vertices run counter-clockwise
        /// from the base point; with base (0,0), width 2 and depth 4 they are (0,0), (2,0), (2,4),
        /// (0,4).
        /// </summary>
        private Polyline createJamb2d(Point3d basePoint)
        {
            if (jambWidth > 0 && jambDepth > 0)
            {
                Polyline tempPL = new Polyline(4);
                // Converting onto the XY plane drops the base point's Z, so the outline always
                // lies at elevation 0.
                tempPL.AddVertexAt(0, basePoint.Convert2d(planeXY), 0.0, 0.0, 0.0);
                tempPL.AddVertexAt(1, tempPL.GetPoint2dAt(0).Polar(0.0, jambWidth), 0.0, 0.0, 0.0);
                tempPL.AddVertexAt(2, tempPL.GetPoint2dAt(1).Polar(Angles.Degrees_Radians_Conversion(90.0, false), jambDepth), 0.0, 0.0, 0.0);
                // Vertex 3 is measured up from vertex 0, just as vertex 2 is measured up from
                // vertex 1, so the two sides have the same length, jambDepth.
                tempPL.AddVertexAt(3, tempPL.GetPoint2dAt(0).Polar(Angles.Degrees_Radians_Conversion(90.0, false), jambDepth), 0.0, 0.0, 0.0);
                // Closing adds segment 3, from vertex 3 back to vertex 0, which setPoints reads
                // for the left midpoint.
                tempPL.Closed = true;
                if (jambLayer != null)
                    tempPL.Layer = jambLayer.Name;
                return tempPL;
            }
            else
                return null;
        }

        /// <summary>
        /// Reads the corners and side midpoints from jamb2d, so it must run after createJamb2d.
        /// With width 2 and depth 4 at the origin, the left midpoint is (0,2) and the right
        /// midpoint is (2,2).
        /// </summary>
        private void setPoints()
        {
            leftBotPoint = jamb2d.GetPoint3dAt(0);
            // Segment 3 runs from vertex 3 down to vertex 0, so its midpoint lies halfway up the
            // left side.
            leftMidPoint = jamb2d.GetLineSegmentAt(3).MidPoint;
            leftTopPoint = jamb2d.GetPoint3dAt(3);
            rightBotPoint = jamb2d.GetPoint3dAt(1);
            // Segment 1 runs from vertex 1 up to vertex 2, which is the right side.
            rightMidPoint = jamb2d.GetLineSegmentAt(1).MidPoint;
            rightTopPoint = jamb2d.GetPoint3dAt(2);
        }
        /// <summary>
        /// Standard sizes offered to the user. Every entry is positive, so any of them passes the
        /// check in createJamb2d.
        /// </summary>
        public static double[] defaultJambWidths = { 1.0, 1.5, 2.0, 2.5, 3.0 };
        /// <summary>
        /// Like the widths, each depth is positive and the values step by 0.5, here from 1.0 to
        /// 6.0.
        /// </summary>
        public static double[] defaultJambDepths = { 1.0, 1.5, 2.0, 2.5, 3.0, 3.5, 4.0, 4.5, 5.0, 5.5, 6.0 };
    }

    /// <summary>
    /// Asks the user to pick between a standard layer colour and the drawing's colour. The result
    /// is returned through static flags, so only one dialog's answer is held at a time.
    /// </summary>
    public class chooseLayerColor : Form
    {
        /// <summary>
        /// The three values are written into static fields, so building another instance replaces
        /// the layer name and colours that any earlier instance's Load handler would read.
        /// </summary>
        public chooseLayerColor(string _layerName, Autodesk.AutoCAD.Colors.Color _standardLayerColor, Autodesk.AutoCAD.Colors.Color _drawingLayerColor)
        {
            layerName = _layerName;
            standardLayerColor = _standardLayerColor;
            drawingLayerColor = _drawingLayerColor;

            // The two choice flags are reset for each prompt. applyColorResolutionToAll is not
            // reset, so an "Apply to All" answer carries over to later prompts.
            chooseLayerColor.applyStandardColor = false;
            chooseLayerColor.applyDrawingColor = false;

            // The controls are built only when both colours are given and differ. In every other
            // case the form has no controls, and both choice flags stay false.
            if (standardLayerColor != null && drawingLayerColor != null && standardLayerColor != drawingLayerColor)
                InitializeComponent();
        }

        /// <summary>
        /// The Load handler is wired inside InitializeComponent, so a form built without controls
        /// never runs it.
        /// </summary>
        private void chooseLayerColor_Load(object sender, EventArgs e)
        {
            this.Text = string.Format("Choose Layer {0} Color", layerName.ToUpper());

            // The button text must be set before the labels below are centred on the buttons.
            aCommon.aFormControls.setButtonColorText(btnStandard, standardLayerColor);
            aCommon.aFormControls.setButtonColorText(btnDrawing, drawingLayerColor);
            
            // Centres the label over its button using integer division. With the designer sizes,
            // 12 + 137/2 - 93/2 = 12 + 68 - 46 = 34.
            lblStandardLayer.Location = new System.Drawing.Point(
                btnStandard.Location.X + btnStandard.Width / 2 - lblStandardLayer.Width / 2,
                lblStandardLayer.Location.Y);
            lblDrawingLayer.Location = new System.Drawing.Point(
                btnDrawing.Location.X + btnDrawing.Width / 2 - lblDrawingLayer.Width / 2,
                lblDrawingLayer.Location.Y);
            // This uses the form's outer Width, which the size limits fix at 321, not ClientSize.
            // With a checkbox width of 78 it gives 160 - 39 = 121.
            chkBxApplyToAll.Location = new System.Drawing.Point(
                this.Width / 2 - chkBxApplyToAll.Width / 2,
                chkBxApplyToAll.Location.Y);
        }

        /// <summary>
        /// btnStandard is also the AcceptButton, so pressing Enter picks the standard colour.
        /// Setting DialogResult closes the modal form.
        /// </summary>
        private void btnStandard_Click(object sender, EventArgs e)
        {
            chooseLayerColor.applyStandardColor = true;
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// btnDrawing is the form's CancelButton, so pressing Escape also runs this handler and
        /// chooses the drawing colour (the caller keeps the drawing's colour on any result but OK).
        /// </summary>
        private void btnDrawing_Click(object sender, EventArgs e)
        {
            chooseLayerColor.applyDrawingColor = true;
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void chkBxApplyToAll_CheckedChanged(object sender, EventArgs e)
        {
            // The value is stored statically, so it remains after the form is disposed.
            chooseLayerColor.applyColorResolutionToAll = chkBxApplyToAll.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs only from the constructor, and only when the two colours differ. Besides placing
        /// the controls, it wires the Load, click and checkbox handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtBxMessage = new System.Windows.Forms.TextBox();
            this.btnDrawing = new System.Windows.Forms.Button();
            this.btnStandard = new System.Windows.Forms.Button();
            this.chkBxApplyToAll = new System.Windows.Forms.CheckBox();
            this.lblDrawingLayer = new System.Windows.Forms.Label();
            this.lblStandardLayer = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtBxMessage
            // 
            this.txtBxMessage.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxMessage.HideSelection = false;
            this.txtBxMessage.Location = new System.Drawing.Point(12, 12);
            this.txtBxMessage.Multiline = true;
            this.txtBxMessage.Name = "txtBxMessage";
            this.txtBxMessage.Size = new System.Drawing.Size(280, 35);
            this.txtBxMessage.TabIndex = 0;
            this.txtBxMessage.TabStop = false;
            this.txtBxMessage.Text = "The standard layer color does not match the current drawing's layer color.  Select which color to use.";
            this.txtBxMessage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnDrawing
            // 
            this.btnDrawing.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDrawing.Location = new System.Drawing.Point(155, 67);
            this.btnDrawing.Name = "btnDrawing";
            this.btnDrawing.Size = new System.Drawing.Size(137, 40);
            this.btnDrawing.TabIndex = 24;
            this.btnDrawing.Text = "Drawing";
            this.btnDrawing.UseVisualStyleBackColor = true;
            this.btnDrawing.Click += new System.EventHandler(this.btnDrawing_Click);
            // 
            // btnStandard
            // 
            this.btnStandard.Location = new System.Drawing.Point(12, 67);
            this.btnStandard.Name = "btnStandard";
            this.btnStandard.Size = new System.Drawing.Size(137, 40);
            this.btnStandard.TabIndex = 23;
            this.btnStandard.Text = "Standard";
            this.btnStandard.UseVisualStyleBackColor = true;
            this.btnStandard.Click += new System.EventHandler(this.btnStandard_Click);
            // 
            // chkBxApplyToAll
            // 
            this.chkBxApplyToAll.AutoSize = true;
            this.chkBxApplyToAll.Location = new System.Drawing.Point(112, 113);
            this.chkBxApplyToAll.Name = "chkBxApplyToAll";
            this.chkBxApplyToAll.Size = new System.Drawing.Size(78, 17);
            this.chkBxApplyToAll.TabIndex = 25;
            this.chkBxApplyToAll.Text = "Apply to All";
            this.chkBxApplyToAll.UseVisualStyleBackColor = true;
            this.chkBxApplyToAll.CheckedChanged += new System.EventHandler(this.chkBxApplyToAll_CheckedChanged);
            // 
            // lblDrawingLayer
            // 
            this.lblDrawingLayer.AutoSize = true;
            this.lblDrawingLayer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDrawingLayer.Location = new System.Drawing.Point(180, 50);
            this.lblDrawingLayer.Name = "lblDrawingLayer";
            this.lblDrawingLayer.Size = new System.Drawing.Size(88, 13);
            this.lblDrawingLayer.TabIndex = 26;
            this.lblDrawingLayer.Text = "Drawing Layer";
            this.lblDrawingLayer.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lblStandardLayer
            // 
            this.lblStandardLayer.AutoSize = true;
            this.lblStandardLayer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStandardLayer.Location = new System.Drawing.Point(35, 50);
            this.lblStandardLayer.Name = "lblStandardLayer";
            this.lblStandardLayer.Size = new System.Drawing.Size(93, 13);
            this.lblStandardLayer.TabIndex = 27;
            this.lblStandardLayer.Text = "Standard Layer";
            this.lblStandardLayer.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // chooseLayerColor
            // 
            this.AcceptButton = this.btnStandard;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnDrawing;
            this.ClientSize = new System.Drawing.Size(305, 142);
            this.Controls.Add(this.lblStandardLayer);
            this.Controls.Add(this.lblDrawingLayer);
            this.Controls.Add(this.chkBxApplyToAll);
            this.Controls.Add(this.btnDrawing);
            this.Controls.Add(this.btnStandard);
            this.Controls.Add(this.txtBxMessage);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(321, 178);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(321, 178);
            this.Name = "chooseLayerColor";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose Layer Color";
            this.Load += new System.EventHandler(this.chooseLayerColor_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtBxMessage;
        private System.Windows.Forms.Button btnDrawing;
        private System.Windows.Forms.Button btnStandard;
        public System.Windows.Forms.CheckBox chkBxApplyToAll;
        private System.Windows.Forms.Label lblDrawingLayer;
        private System.Windows.Forms.Label lblStandardLayer;

        static string layerName;
        static Autodesk.AutoCAD.Colors.Color standardLayerColor;
        static Autodesk.AutoCAD.Colors.Color drawingLayerColor;
        /// <summary>
        /// Each click handler sets one of these two flags. If the form is closed from its title
        /// bar, neither handler runs and both flags stay false.
        /// </summary>
        public static bool applyStandardColor = false;
        public static bool applyDrawingColor = false;
        /// <summary>
        /// Set only by the checkbox handler, and nothing in this class clears it.
        /// </summary>
        public static bool applyColorResolutionToAll = false;
    }
    
    /// <summary>
    /// Lets the user pick a wall height and saves it. The caller reads wallHeight, and DialogResult
    /// is OK only when that height is positive.
    /// </summary>
    public class WallHeightForm : Form
    {
        /// <summary>
        /// passedWallHeights stays null with this constructor, and that null is what Load hands to
        /// loadWallHeights.
        /// </summary>
        public WallHeightForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The heights passed in here are handed to loadWallHeights when the form loads.
        /// </summary>
        public WallHeightForm(double[] _passedWallHeights)
        {
            InitializeComponent();

            passedWallHeights = _passedWallHeights;
        }

        /// <summary>
        /// Gives the list control, Wall.regFolder and passedWallHeights to Methods.loadWallHeights.
        /// The title then comes from Commands.psChangeWallHeightTitle and replaces the designer's
        /// title.
        /// </summary>
        private void WallHeightForm_Load(object sender, EventArgs e)
        {
            Methods.loadWallHeights(Wall.regFolder, cmbbxHeight, passedWallHeights);

            this.Text = Commands.psChangeWallHeightTitle;
        }

        /// <summary>
        /// Double-clicking the list applies the choice, the same way the Apply button does.
        /// </summary>
        private void cmbbxHeight_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click sets no DialogResult of its own, so when validateApply returns false
            // the form stays open for another choice.
            if (validateApply())
                Close();
        }

        /// <summary>
        /// A button's own DialogResult, here Cancel, is applied to the form before Click is raised,
        /// so validateApply only needs to raise it to OK. A non-positive height still leaves the
        /// form closing with Cancel.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (validateApply())
                Close();
        }

        /// <summary>
        /// btnCancel's DialogResult of Cancel closes the form. wallHeight stays 0.0 unless an
        /// earlier validateApply call set it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Saves before checking the height. DialogResult becomes OK only when the saved height is
        /// positive; otherwise it keeps the Cancel result set on btnApply.
        /// </summary>
        private bool validateApply()
        {
            // The save runs on every attempt, whether or not the height is positive, and its
            // return value becomes wallHeight.
            wallHeight = Methods.saveWallHeights(Wall.regFolder, cmbbxHeight);

            if (wallHeight > 0)
            {
                // apply is never reset, so once a positive height has been accepted it stays true
                // for this form instance.
                apply = true;
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }

            return apply;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WallHeightForm));
            this.cmbbxHeight = new System.Windows.Forms.ComboBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.txtBxVersion = new System.Windows.Forms.TextBox();
            this.chkbxAllowTooltips = new System.Windows.Forms.CheckBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmbbxHeight
            // 
            this.cmbbxHeight.DropDownHeight = 600;
            this.cmbbxHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cmbbxHeight.IntegralHeight = false;
            this.cmbbxHeight.Location = new System.Drawing.Point(98, 9);
            this.cmbbxHeight.MaxDropDownItems = 10;
            this.cmbbxHeight.Name = "cmbbxHeight";
            this.cmbbxHeight.Size = new System.Drawing.Size(139, 210);
            this.cmbbxHeight.TabIndex = 0;
            this.cmbbxHeight.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.cmbbxHeight_MouseDoubleClick);
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(12, 14);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(62, 13);
            this.lblHeight.TabIndex = 51;
            this.lblHeight.Text = "Wall Height";
            // 
            // txtBxVersion
            // 
            this.txtBxVersion.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxVersion.Location = new System.Drawing.Point(137, 275);
            this.txtBxVersion.Name = "txtBxVersion";
            this.txtBxVersion.Size = new System.Drawing.Size(100, 13);
            this.txtBxVersion.TabIndex = 50;
            this.txtBxVersion.TabStop = false;
            // 
            // chkbxAllowTooltips
            // 
            this.chkbxAllowTooltips.AutoSize = true;
            this.chkbxAllowTooltips.Location = new System.Drawing.Point(12, 271);
            this.chkbxAllowTooltips.Name = "chkbxAllowTooltips";
            this.chkbxAllowTooltips.Size = new System.Drawing.Size(91, 17);
            this.chkbxAllowTooltips.TabIndex = 49;
            this.chkbxAllowTooltips.TabStop = false;
            this.chkbxAllowTooltips.Text = "Allow Tooltips";
            this.chkbxAllowTooltips.UseVisualStyleBackColor = true;
            this.chkbxAllowTooltips.Visible = false;
            // 
            // btnApply
            // 
            this.btnApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnApply.Image = Properties.Resources.Apply;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(151, 225);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "Apply";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = Properties.Resources.Cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(12, 225);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // WallHeightForm
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(252, 300);
            this.Controls.Add(this.cmbbxHeight);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.txtBxVersion);
            this.Controls.Add(this.chkbxAllowTooltips);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(268, 336);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(268, 336);
            this.Name = "WallHeightForm";
            this.Text = "Wall Height";
            this.Load += new System.EventHandler(this.WallHeightForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cmbbxHeight;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.TextBox txtBxVersion;
        private System.Windows.Forms.CheckBox chkbxAllowTooltips;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;

        double[] defaultWallHeights = Wall.defaultWallHeights;
        double[] passedWallHeights;

        bool apply = false;
        /// <summary>
        /// Stays 0.0 until validateApply runs.
        /// </summary>
        public double wallHeight = 0.0;
    }
}
