using HydroMeshSetup.Controls;
namespace HydroMeshSetup
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miOpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpTopicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.topContainer = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.patchController = new HydroMeshSetup.PatchController();
            this.splitLineController = new HydroMeshSetup.SplitLineController();
            this.panel1 = new System.Windows.Forms.Panel();
            this.circleCenterGroupBox = new System.Windows.Forms.GroupBox();
            this.structureCenterRadioButton = new System.Windows.Forms.RadioButton();
            this.atZeroRadioButton = new System.Windows.Forms.RadioButton();
            this.channelSizeGroupBox = new System.Windows.Forms.GroupBox();
            this.depthLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.depthTextBox = new HydroMeshSetup.Controls.DoubleTextBox();
            this.widthTextBox = new HydroMeshSetup.Controls.DoubleTextBox();
            this.lengthTextBox = new HydroMeshSetup.Controls.DoubleTextBox();
            this.SymmetrySettingGroupBox = new System.Windows.Forms.GroupBox();
            this.doubleSymmetryRadioButton = new System.Windows.Forms.RadioButton();
            this.yzSymmetricRadioButton = new System.Windows.Forms.RadioButton();
            this.offSymmetricRadioButton = new System.Windows.Forms.RadioButton();
            this.xzSymmetricRadioButton = new System.Windows.Forms.RadioButton();
            this.aspectRatioGroupBox = new System.Windows.Forms.GroupBox();
            this.checkAspectRatioButton = new System.Windows.Forms.Button();
            this.aspectRatioTextBox = new HydroMeshSetup.Controls.DoubleTextBox();
            this.channelMeshResolutionGroupBox = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.girthwiseNumberBox = new HydroMeshSetup.Controls.IntegerTextBox();
            this.longitudinalNumberBox = new HydroMeshSetup.Controls.IntegerTextBox();
            this.boundaryShapeGroupBox = new System.Windows.Forms.GroupBox();
            this.circularRadioButton = new System.Windows.Forms.RadioButton();
            this.rectangularRadioButton = new System.Windows.Forms.RadioButton();
            this.surfaceSizeGroupBox = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.radiusTextBox = new HydroMeshSetup.Controls.DoubleTextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.surfaceEditor = new HydroMeshSetup.SurfaceEditor();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.helpMesssageStatusBarLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.coordinateXStatusBarLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.coordinateYStatusBarLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.coordinateZStatusBarLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.openFileToolBarButton = new System.Windows.Forms.ToolStripButton();
            this.saveFileToolBarButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.selectCurveToolBarButton = new System.Windows.Forms.ToolStripButton();
            this.switchActiveArea = new System.Windows.Forms.ToolStripButton();
            this.selectPatchToolBarButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.drawLinesToolBarButton = new System.Windows.Forms.ToolStripButton();
            this.drawEllipticalCurveButton = new System.Windows.Forms.ToolStripButton();
            this.createPatchToolBarButton = new System.Windows.Forms.ToolStripButton();
            this.mergeToolBarButton = new System.Windows.Forms.ToolStripButton();
            this.unmergeToolBarButton = new System.Windows.Forms.ToolStripButton();
            this.eraseToolBarButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomToFitToolBarButton = new System.Windows.Forms.ToolStripButton();
            this.mirrorModelToolBarButton = new System.Windows.Forms.ToolStripButton();
            this.clearMeshToolBarButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.surfaceSelectionComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.ExportSurfaceMesh = new System.Windows.Forms.Button();
            this.femFilePrefixTextBox = new HydroMeshSetup.Controls.IntegerTextBox();
            this.menuStrip.SuspendLayout();
            this.topContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.circleCenterGroupBox.SuspendLayout();
            this.channelSizeGroupBox.SuspendLayout();
            this.SymmetrySettingGroupBox.SuspendLayout();
            this.aspectRatioGroupBox.SuspendLayout();
            this.channelMeshResolutionGroupBox.SuspendLayout();
            this.boundaryShapeGroupBox.SuspendLayout();
            this.surfaceSizeGroupBox.SuspendLayout();
            this.panel3.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Padding = new System.Windows.Forms.Padding(8, 3, 0, 3);
            this.menuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip.Size = new System.Drawing.Size(1405, 30);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miOpenFile,
            this.saveFileMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(46, 24);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // miOpenFile
            // 
            this.miOpenFile.Name = "miOpenFile";
            this.miOpenFile.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.miOpenFile.Size = new System.Drawing.Size(190, 26);
            this.miOpenFile.Text = "&Open...";
            this.miOpenFile.Click += new System.EventHandler(this.OpenFileMenuItem_Click);
            // 
            // saveFileMenuItem
            // 
            this.saveFileMenuItem.Name = "saveFileMenuItem";
            this.saveFileMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveFileMenuItem.Size = new System.Drawing.Size(190, 26);
            this.saveFileMenuItem.Text = "&Save";
            this.saveFileMenuItem.Click += new System.EventHandler(this.SaveFileMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(187, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(190, 26);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.helpTopicToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(55, 24);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(164, 26);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // helpTopicToolStripMenuItem
            // 
            this.helpTopicToolStripMenuItem.Name = "helpTopicToolStripMenuItem";
            this.helpTopicToolStripMenuItem.Size = new System.Drawing.Size(164, 26);
            this.helpTopicToolStripMenuItem.Text = "Help &Topic";
            this.helpTopicToolStripMenuItem.Click += new System.EventHandler(this.HelpTopicToolStripMenuItem_Click);
            // 
            // topContainer
            // 
            this.topContainer.Controls.Add(this.splitContainer1);
            this.topContainer.Controls.Add(this.statusBar);
            this.topContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topContainer.Location = new System.Drawing.Point(0, 58);
            this.topContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.topContainer.Name = "topContainer";
            this.topContainer.Size = new System.Drawing.Size(1405, 1165);
            this.topContainer.TabIndex = 3;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.panel2);
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1.Margin = new System.Windows.Forms.Padding(7, 8, 0, 8);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(7, 8, 0, 8);
            this.splitContainer1.Panel1MinSize = 200;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel3);
            this.splitContainer1.Panel2.Margin = new System.Windows.Forms.Padding(0, 8, 7, 8);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(7, 8, 7, 8);
            this.splitContainer1.Size = new System.Drawing.Size(1405, 1143);
            this.splitContainer1.SplitterDistance = 425;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.patchController);
            this.panel2.Controls.Add(this.splitLineController);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(7, 618);
            this.panel2.Margin = new System.Windows.Forms.Padding(7, 8, 7, 8);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(7, 8, 7, 8);
            this.panel2.Size = new System.Drawing.Size(418, 517);
            this.panel2.TabIndex = 16;
            // 
            // patchController
            // 
            this.patchController.Dock = System.Windows.Forms.DockStyle.Fill;
            this.patchController.Enabled = false;
            this.patchController.Location = new System.Drawing.Point(7, 8);
            this.patchController.Margin = new System.Windows.Forms.Padding(7, 8, 7, 8);
            this.patchController.Name = "patchController";
            this.patchController.Size = new System.Drawing.Size(400, 497);
            this.patchController.TabIndex = 19;
            this.patchController.Visible = false;
            // 
            // splitLineController
            // 
            this.splitLineController.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitLineController.Location = new System.Drawing.Point(7, 8);
            this.splitLineController.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.splitLineController.Name = "splitLineController";
            this.splitLineController.Size = new System.Drawing.Size(400, 497);
            this.splitLineController.TabIndex = 18;
            this.splitLineController.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.CausesValidation = false;
            this.panel1.Controls.Add(this.circleCenterGroupBox);
            this.panel1.Controls.Add(this.channelSizeGroupBox);
            this.panel1.Controls.Add(this.SymmetrySettingGroupBox);
            this.panel1.Controls.Add(this.aspectRatioGroupBox);
            this.panel1.Controls.Add(this.channelMeshResolutionGroupBox);
            this.panel1.Controls.Add(this.boundaryShapeGroupBox);
            this.panel1.Controls.Add(this.surfaceSizeGroupBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(7, 8);
            this.panel1.Margin = new System.Windows.Forms.Padding(7, 8, 7, 8);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(7, 8, 7, 8);
            this.panel1.Size = new System.Drawing.Size(418, 610);
            this.panel1.TabIndex = 14;
            // 
            // circleCenterGroupBox
            // 
            this.circleCenterGroupBox.Controls.Add(this.structureCenterRadioButton);
            this.circleCenterGroupBox.Controls.Add(this.atZeroRadioButton);
            this.circleCenterGroupBox.Location = new System.Drawing.Point(7, 292);
            this.circleCenterGroupBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.circleCenterGroupBox.Name = "circleCenterGroupBox";
            this.circleCenterGroupBox.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.circleCenterGroupBox.Size = new System.Drawing.Size(396, 62);
            this.circleCenterGroupBox.TabIndex = 14;
            this.circleCenterGroupBox.TabStop = false;
            this.circleCenterGroupBox.Text = "Location of center of circle";
            // 
            // structureCenterRadioButton
            // 
            this.structureCenterRadioButton.AutoSize = true;
            this.structureCenterRadioButton.Location = new System.Drawing.Point(19, 22);
            this.structureCenterRadioButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.structureCenterRadioButton.Name = "structureCenterRadioButton";
            this.structureCenterRadioButton.Size = new System.Drawing.Size(169, 24);
            this.structureCenterRadioButton.TabIndex = 12;
            this.structureCenterRadioButton.Text = "At center of structure";
            this.structureCenterRadioButton.UseVisualStyleBackColor = true;
            // 
            // atZeroRadioButton
            // 
            this.atZeroRadioButton.AutoSize = true;
            this.atZeroRadioButton.Location = new System.Drawing.Point(189, 22);
            this.atZeroRadioButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.atZeroRadioButton.Name = "atZeroRadioButton";
            this.atZeroRadioButton.Size = new System.Drawing.Size(78, 24);
            this.atZeroRadioButton.TabIndex = 13;
            this.atZeroRadioButton.Text = "At (0,0)";
            this.atZeroRadioButton.UseVisualStyleBackColor = true;
            // 
            // channelSizeGroupBox
            // 
            this.channelSizeGroupBox.Controls.Add(this.depthLabel);
            this.channelSizeGroupBox.Controls.Add(this.label4);
            this.channelSizeGroupBox.Controls.Add(this.label3);
            this.channelSizeGroupBox.Controls.Add(this.depthTextBox);
            this.channelSizeGroupBox.Controls.Add(this.widthTextBox);
            this.channelSizeGroupBox.Controls.Add(this.lengthTextBox);
            this.channelSizeGroupBox.Enabled = false;
            this.channelSizeGroupBox.Location = new System.Drawing.Point(7, 352);
            this.channelSizeGroupBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.channelSizeGroupBox.Name = "channelSizeGroupBox";
            this.channelSizeGroupBox.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.channelSizeGroupBox.Size = new System.Drawing.Size(396, 143);
            this.channelSizeGroupBox.TabIndex = 22;
            this.channelSizeGroupBox.TabStop = false;
            this.channelSizeGroupBox.Text = "Channel Size (vessel lengths)";
            this.channelSizeGroupBox.Visible = false;
            // 
            // depthLabel
            // 
            this.depthLabel.AutoSize = true;
            this.depthLabel.BackColor = System.Drawing.Color.White;
            this.depthLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.depthLabel.Location = new System.Drawing.Point(16, 102);
            this.depthLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.depthLabel.Name = "depthLabel";
            this.depthLabel.Size = new System.Drawing.Size(50, 17);
            this.depthLabel.TabIndex = 19;
            this.depthLabel.Text = "Depth:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label4.Location = new System.Drawing.Point(15, 65);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 17);
            this.label4.TabIndex = 20;
            this.label4.Text = "Width:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label3.Location = new System.Drawing.Point(16, 31);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 17);
            this.label3.TabIndex = 17;
            this.label3.Text = "Length:";
            // 
            // depthTextBox
            // 
            this.depthTextBox.EditingControlDataGridView = null;
            this.depthTextBox.EditingControlFormattedValue = "";
            this.depthTextBox.EditingControlRowIndex = 0;
            this.depthTextBox.EditingControlValueChanged = false;
            this.depthTextBox.ErrorMessage = null;
            this.depthTextBox.Location = new System.Drawing.Point(241, 102);
            this.depthTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.depthTextBox.Name = "depthTextBox";
            this.depthTextBox.Predicate = null;
            this.depthTextBox.Size = new System.Drawing.Size(145, 27);
            this.depthTextBox.TabIndex = 21;
            // 
            // widthTextBox
            // 
            this.widthTextBox.EditingControlDataGridView = null;
            this.widthTextBox.EditingControlFormattedValue = "";
            this.widthTextBox.EditingControlRowIndex = 0;
            this.widthTextBox.EditingControlValueChanged = false;
            this.widthTextBox.ErrorMessage = null;
            this.widthTextBox.Location = new System.Drawing.Point(241, 60);
            this.widthTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.widthTextBox.Name = "widthTextBox";
            this.widthTextBox.Predicate = null;
            this.widthTextBox.Size = new System.Drawing.Size(145, 27);
            this.widthTextBox.TabIndex = 18;
            // 
            // lengthTextBox
            // 
            this.lengthTextBox.EditingControlDataGridView = null;
            this.lengthTextBox.EditingControlFormattedValue = "";
            this.lengthTextBox.EditingControlRowIndex = 0;
            this.lengthTextBox.EditingControlValueChanged = false;
            this.lengthTextBox.ErrorMessage = null;
            this.lengthTextBox.Location = new System.Drawing.Point(241, 20);
            this.lengthTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.lengthTextBox.Name = "lengthTextBox";
            this.lengthTextBox.Predicate = null;
            this.lengthTextBox.Size = new System.Drawing.Size(145, 27);
            this.lengthTextBox.TabIndex = 16;
            // 
            // SymmetrySettingGroupBox
            // 
            this.SymmetrySettingGroupBox.Controls.Add(this.doubleSymmetryRadioButton);
            this.SymmetrySettingGroupBox.Controls.Add(this.yzSymmetricRadioButton);
            this.SymmetrySettingGroupBox.Controls.Add(this.offSymmetricRadioButton);
            this.SymmetrySettingGroupBox.Controls.Add(this.xzSymmetricRadioButton);
            this.SymmetrySettingGroupBox.Location = new System.Drawing.Point(7, 63);
            this.SymmetrySettingGroupBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.SymmetrySettingGroupBox.Name = "SymmetrySettingGroupBox";
            this.SymmetrySettingGroupBox.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.SymmetrySettingGroupBox.Size = new System.Drawing.Size(396, 89);
            this.SymmetrySettingGroupBox.TabIndex = 21;
            this.SymmetrySettingGroupBox.TabStop = false;
            this.SymmetrySettingGroupBox.Text = "Symmetry Setting";
            // 
            // doubleSymmetryRadioButton
            // 
            this.doubleSymmetryRadioButton.AutoSize = true;
            this.doubleSymmetryRadioButton.Location = new System.Drawing.Point(19, 52);
            this.doubleSymmetryRadioButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.doubleSymmetryRadioButton.Name = "doubleSymmetryRadioButton";
            this.doubleSymmetryRadioButton.Size = new System.Drawing.Size(153, 24);
            this.doubleSymmetryRadioButton.TabIndex = 14;
            this.doubleSymmetryRadioButton.Text = "Double-symmetric";
            this.doubleSymmetryRadioButton.UseVisualStyleBackColor = true;
            // 
            // yzSymmetricRadioButton
            // 
            this.yzSymmetricRadioButton.AutoSize = true;
            this.yzSymmetricRadioButton.Location = new System.Drawing.Point(189, 52);
            this.yzSymmetricRadioButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.yzSymmetricRadioButton.Name = "yzSymmetricRadioButton";
            this.yzSymmetricRadioButton.Size = new System.Drawing.Size(123, 24);
            this.yzSymmetricRadioButton.TabIndex = 15;
            this.yzSymmetricRadioButton.TabStop = true;
            this.yzSymmetricRadioButton.Text = "YZ-Symmetric";
            this.yzSymmetricRadioButton.UseVisualStyleBackColor = true;
            // 
            // offSymmetricRadioButton
            // 
            this.offSymmetricRadioButton.AutoSize = true;
            this.offSymmetricRadioButton.Location = new System.Drawing.Point(19, 25);
            this.offSymmetricRadioButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.offSymmetricRadioButton.Name = "offSymmetricRadioButton";
            this.offSymmetricRadioButton.Size = new System.Drawing.Size(51, 24);
            this.offSymmetricRadioButton.TabIndex = 12;
            this.offSymmetricRadioButton.Text = "Off";
            this.offSymmetricRadioButton.UseVisualStyleBackColor = true;
            // 
            // xzSymmetricRadioButton
            // 
            this.xzSymmetricRadioButton.AutoSize = true;
            this.xzSymmetricRadioButton.Location = new System.Drawing.Point(189, 25);
            this.xzSymmetricRadioButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.xzSymmetricRadioButton.Name = "xzSymmetricRadioButton";
            this.xzSymmetricRadioButton.Size = new System.Drawing.Size(124, 24);
            this.xzSymmetricRadioButton.TabIndex = 13;
            this.xzSymmetricRadioButton.Text = "XZ-Symmetric";
            this.xzSymmetricRadioButton.UseVisualStyleBackColor = true;
            // 
            // aspectRatioGroupBox
            // 
            this.aspectRatioGroupBox.Controls.Add(this.checkAspectRatioButton);
            this.aspectRatioGroupBox.Controls.Add(this.aspectRatioTextBox);
            this.aspectRatioGroupBox.Location = new System.Drawing.Point(7, 151);
            this.aspectRatioGroupBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.aspectRatioGroupBox.Name = "aspectRatioGroupBox";
            this.aspectRatioGroupBox.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.aspectRatioGroupBox.Size = new System.Drawing.Size(396, 74);
            this.aspectRatioGroupBox.TabIndex = 7;
            this.aspectRatioGroupBox.TabStop = false;
            this.aspectRatioGroupBox.Text = "Minimum Aspect Ratio";
            // 
            // checkAspectRatioButton
            // 
            this.checkAspectRatioButton.Location = new System.Drawing.Point(241, 25);
            this.checkAspectRatioButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.checkAspectRatioButton.Name = "checkAspectRatioButton";
            this.checkAspectRatioButton.Size = new System.Drawing.Size(100, 35);
            this.checkAspectRatioButton.TabIndex = 14;
            this.checkAspectRatioButton.Text = "Check";
            this.checkAspectRatioButton.UseVisualStyleBackColor = true;
            this.checkAspectRatioButton.Click += new System.EventHandler(this.checkAspectRatioButton_Click);
            // 
            // aspectRatioTextBox
            // 
            this.aspectRatioTextBox.EditingControlDataGridView = null;
            this.aspectRatioTextBox.EditingControlFormattedValue = "";
            this.aspectRatioTextBox.EditingControlRowIndex = 0;
            this.aspectRatioTextBox.EditingControlValueChanged = false;
            this.aspectRatioTextBox.ErrorMessage = null;
            this.aspectRatioTextBox.Location = new System.Drawing.Point(19, 29);
            this.aspectRatioTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.aspectRatioTextBox.Name = "aspectRatioTextBox";
            this.aspectRatioTextBox.Predicate = null;
            this.aspectRatioTextBox.Size = new System.Drawing.Size(141, 27);
            this.aspectRatioTextBox.TabIndex = 13;
            // 
            // channelMeshResolutionGroupBox
            // 
            this.channelMeshResolutionGroupBox.Controls.Add(this.label8);
            this.channelMeshResolutionGroupBox.Controls.Add(this.label7);
            this.channelMeshResolutionGroupBox.Controls.Add(this.girthwiseNumberBox);
            this.channelMeshResolutionGroupBox.Controls.Add(this.longitudinalNumberBox);
            this.channelMeshResolutionGroupBox.Location = new System.Drawing.Point(7, 495);
            this.channelMeshResolutionGroupBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.channelMeshResolutionGroupBox.Name = "channelMeshResolutionGroupBox";
            this.channelMeshResolutionGroupBox.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.channelMeshResolutionGroupBox.Size = new System.Drawing.Size(396, 105);
            this.channelMeshResolutionGroupBox.TabIndex = 6;
            this.channelMeshResolutionGroupBox.TabStop = false;
            this.channelMeshResolutionGroupBox.Text = "Channel Mesh Resolution";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.White;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label8.Location = new System.Drawing.Point(13, 68);
            this.label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(198, 17);
            this.label8.TabIndex = 22;
            this.label8.Text = "Number of girthwise elements:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.White;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label7.Location = new System.Drawing.Point(13, 34);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(215, 17);
            this.label7.TabIndex = 20;
            this.label7.Text = "Number of longitudinal elements:";
            // 
            // girthwiseNumberBox
            // 
            this.girthwiseNumberBox.EditingControlDataGridView = null;
            this.girthwiseNumberBox.EditingControlFormattedValue = "";
            this.girthwiseNumberBox.EditingControlRowIndex = 0;
            this.girthwiseNumberBox.EditingControlValueChanged = false;
            this.girthwiseNumberBox.ErrorMessage = null;
            this.girthwiseNumberBox.Location = new System.Drawing.Point(237, 63);
            this.girthwiseNumberBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.girthwiseNumberBox.Name = "girthwiseNumberBox";
            this.girthwiseNumberBox.Predicate = null;
            this.girthwiseNumberBox.Size = new System.Drawing.Size(145, 27);
            this.girthwiseNumberBox.TabIndex = 21;
            // 
            // longitudinalNumberBox
            // 
            this.longitudinalNumberBox.EditingControlDataGridView = null;
            this.longitudinalNumberBox.EditingControlFormattedValue = "";
            this.longitudinalNumberBox.EditingControlRowIndex = 0;
            this.longitudinalNumberBox.EditingControlValueChanged = false;
            this.longitudinalNumberBox.ErrorMessage = null;
            this.longitudinalNumberBox.Location = new System.Drawing.Point(237, 23);
            this.longitudinalNumberBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.longitudinalNumberBox.Name = "longitudinalNumberBox";
            this.longitudinalNumberBox.Predicate = null;
            this.longitudinalNumberBox.Size = new System.Drawing.Size(145, 27);
            this.longitudinalNumberBox.TabIndex = 19;
            // 
            // boundaryShapeGroupBox
            // 
            this.boundaryShapeGroupBox.Controls.Add(this.circularRadioButton);
            this.boundaryShapeGroupBox.Controls.Add(this.rectangularRadioButton);
            this.boundaryShapeGroupBox.Location = new System.Drawing.Point(7, 3);
            this.boundaryShapeGroupBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.boundaryShapeGroupBox.Name = "boundaryShapeGroupBox";
            this.boundaryShapeGroupBox.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.boundaryShapeGroupBox.Size = new System.Drawing.Size(396, 62);
            this.boundaryShapeGroupBox.TabIndex = 4;
            this.boundaryShapeGroupBox.TabStop = false;
            this.boundaryShapeGroupBox.Text = "Surface Boundary Shape";
            // 
            // circularRadioButton
            // 
            this.circularRadioButton.AutoSize = true;
            this.circularRadioButton.Location = new System.Drawing.Point(19, 22);
            this.circularRadioButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.circularRadioButton.Name = "circularRadioButton";
            this.circularRadioButton.Size = new System.Drawing.Size(80, 24);
            this.circularRadioButton.TabIndex = 12;
            this.circularRadioButton.Text = "Circular";
            this.circularRadioButton.UseVisualStyleBackColor = true;
            // 
            // rectangularRadioButton
            // 
            this.rectangularRadioButton.AutoSize = true;
            this.rectangularRadioButton.Location = new System.Drawing.Point(189, 22);
            this.rectangularRadioButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rectangularRadioButton.Name = "rectangularRadioButton";
            this.rectangularRadioButton.Size = new System.Drawing.Size(109, 24);
            this.rectangularRadioButton.TabIndex = 13;
            this.rectangularRadioButton.Text = "Rectangular";
            this.rectangularRadioButton.UseVisualStyleBackColor = true;
            // 
            // surfaceSizeGroupBox
            // 
            this.surfaceSizeGroupBox.Controls.Add(this.label5);
            this.surfaceSizeGroupBox.Controls.Add(this.radiusTextBox);
            this.surfaceSizeGroupBox.Location = new System.Drawing.Point(7, 223);
            this.surfaceSizeGroupBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.surfaceSizeGroupBox.Name = "surfaceSizeGroupBox";
            this.surfaceSizeGroupBox.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.surfaceSizeGroupBox.Size = new System.Drawing.Size(396, 69);
            this.surfaceSizeGroupBox.TabIndex = 4;
            this.surfaceSizeGroupBox.TabStop = false;
            this.surfaceSizeGroupBox.Text = "Surface Size (vessel lengths)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label5.Location = new System.Drawing.Point(17, 25);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 17);
            this.label5.TabIndex = 16;
            this.label5.Text = "Radius:";
            // 
            // radiusTextBox
            // 
            this.radiusTextBox.EditingControlDataGridView = null;
            this.radiusTextBox.EditingControlFormattedValue = "";
            this.radiusTextBox.EditingControlRowIndex = 0;
            this.radiusTextBox.EditingControlValueChanged = false;
            this.radiusTextBox.ErrorMessage = null;
            this.radiusTextBox.Location = new System.Drawing.Point(241, 25);
            this.radiusTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.radiusTextBox.Name = "radiusTextBox";
            this.radiusTextBox.Predicate = null;
            this.radiusTextBox.Size = new System.Drawing.Size(145, 27);
            this.radiusTextBox.TabIndex = 11;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.surfaceEditor);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(7, 8);
            this.panel3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(961, 1127);
            this.panel3.TabIndex = 0;
            // 
            // surfaceEditor
            // 
            this.surfaceEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.surfaceEditor.Location = new System.Drawing.Point(0, 0);
            this.surfaceEditor.Margin = new System.Windows.Forms.Padding(13, 15, 13, 15);
            this.surfaceEditor.Name = "surfaceEditor";
            this.surfaceEditor.SelectedPatchEdgeIndex = -1;
            this.surfaceEditor.Size = new System.Drawing.Size(957, 1123);
            this.surfaceEditor.TabIndex = 2;
            this.surfaceEditor.TabStop = false;
            // 
            // statusBar
            // 
            this.statusBar.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpMesssageStatusBarLabel,
            this.coordinateXStatusBarLabel,
            this.coordinateYStatusBarLabel,
            this.coordinateZStatusBarLabel});
            this.statusBar.Location = new System.Drawing.Point(0, 1143);
            this.statusBar.Name = "statusBar";
            this.statusBar.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusBar.Size = new System.Drawing.Size(1405, 22);
            this.statusBar.TabIndex = 0;
            // 
            // helpMesssageStatusBarLabel
            // 
            this.helpMesssageStatusBarLabel.Name = "helpMesssageStatusBarLabel";
            this.helpMesssageStatusBarLabel.Size = new System.Drawing.Size(1115, 16);
            this.helpMesssageStatusBarLabel.Spring = true;
            this.helpMesssageStatusBarLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // coordinateXStatusBarLabel
            // 
            this.coordinateXStatusBarLabel.AutoSize = false;
            this.coordinateXStatusBarLabel.Name = "coordinateXStatusBarLabel";
            this.coordinateXStatusBarLabel.Size = new System.Drawing.Size(90, 16);
            this.coordinateXStatusBarLabel.Text = "X=";
            this.coordinateXStatusBarLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // coordinateYStatusBarLabel
            // 
            this.coordinateYStatusBarLabel.AutoSize = false;
            this.coordinateYStatusBarLabel.Name = "coordinateYStatusBarLabel";
            this.coordinateYStatusBarLabel.Size = new System.Drawing.Size(90, 16);
            this.coordinateYStatusBarLabel.Text = "Y=";
            this.coordinateYStatusBarLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // coordinateZStatusBarLabel
            // 
            this.coordinateZStatusBarLabel.AutoSize = false;
            this.coordinateZStatusBarLabel.Name = "coordinateZStatusBarLabel";
            this.coordinateZStatusBarLabel.Size = new System.Drawing.Size(90, 16);
            this.coordinateZStatusBarLabel.Text = "Z=";
            this.coordinateZStatusBarLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label1.Location = new System.Drawing.Point(707, 42);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(212, 17);
            this.label1.TabIndex = 16;
            this.label1.Text = "Exported FEM file prefix number:";
            // 
            // openFileToolBarButton
            // 
            this.openFileToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openFileToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("openFileToolBarButton.Image")));
            this.openFileToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openFileToolBarButton.Name = "openFileToolBarButton";
            this.openFileToolBarButton.Size = new System.Drawing.Size(29, 25);
            this.openFileToolBarButton.ToolTipText = "Open the mesh file";
            this.openFileToolBarButton.Click += new System.EventHandler(this.OpenFileToolBarButton_Click);
            // 
            // saveFileToolBarButton
            // 
            this.saveFileToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveFileToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("saveFileToolBarButton.Image")));
            this.saveFileToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveFileToolBarButton.Name = "saveFileToolBarButton";
            this.saveFileToolBarButton.Size = new System.Drawing.Size(29, 25);
            this.saveFileToolBarButton.ToolTipText = "Save free surface mesh";
            this.saveFileToolBarButton.Click += new System.EventHandler(this.SaveFileToolBarButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 28);
            // 
            // selectCurveToolBarButton
            // 
            this.selectCurveToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.selectCurveToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("selectCurveToolBarButton.Image")));
            this.selectCurveToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.selectCurveToolBarButton.Name = "selectCurveToolBarButton";
            this.selectCurveToolBarButton.Size = new System.Drawing.Size(29, 25);
            this.selectCurveToolBarButton.Text = "toolStripButton1";
            this.selectCurveToolBarButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.selectCurveToolBarButton.ToolTipText = "(S) Select patch splitting curves ";
            this.selectCurveToolBarButton.Click += new System.EventHandler(this.SelectSplittingCurveToolBarButton_Click);
            // 
            // switchActiveArea
            // 
            this.switchActiveArea.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.switchActiveArea.Image = ((System.Drawing.Image)(resources.GetObject("switchActiveArea.Image")));
            this.switchActiveArea.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.switchActiveArea.Name = "switchActiveArea";
            this.switchActiveArea.Size = new System.Drawing.Size(29, 25);
            this.switchActiveArea.ToolTipText = "(A) Switch Active Area ";
            this.switchActiveArea.Click += new System.EventHandler(this.SwitchActiveAreaToolBarButton_Click);
            // 
            // selectPatchToolBarButton
            // 
            this.selectPatchToolBarButton.CheckOnClick = true;
            this.selectPatchToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.selectPatchToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("selectPatchToolBarButton.Image")));
            this.selectPatchToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.selectPatchToolBarButton.Name = "selectPatchToolBarButton";
            this.selectPatchToolBarButton.Size = new System.Drawing.Size(29, 25);
            this.selectPatchToolBarButton.Text = "toolStripButton3";
            this.selectPatchToolBarButton.ToolTipText = "(P) Select Patch";
            this.selectPatchToolBarButton.Click += new System.EventHandler(this.SelectToolBarButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 28);
            // 
            // drawLinesToolBarButton
            // 
            this.drawLinesToolBarButton.CheckOnClick = true;
            this.drawLinesToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.drawLinesToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("drawLinesToolBarButton.Image")));
            this.drawLinesToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.drawLinesToolBarButton.Name = "drawLinesToolBarButton";
            this.drawLinesToolBarButton.Size = new System.Drawing.Size(29, 25);
            this.drawLinesToolBarButton.ToolTipText = "(D) Draw lines";
            this.drawLinesToolBarButton.Click += new System.EventHandler(this.DrawLinesToolBarButton_Click);
            // 
            // drawEllipticalCurveButton
            // 
            this.drawEllipticalCurveButton.CheckOnClick = true;
            this.drawEllipticalCurveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.drawEllipticalCurveButton.Image = ((System.Drawing.Image)(resources.GetObject("drawEllipticalCurveButton.Image")));
            this.drawEllipticalCurveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.drawEllipticalCurveButton.Name = "drawEllipticalCurveButton";
            this.drawEllipticalCurveButton.Size = new System.Drawing.Size(29, 25);
            this.drawEllipticalCurveButton.ToolTipText = "[V] Draw elliptical arc";
            this.drawEllipticalCurveButton.Click += new System.EventHandler(this.DrawEllipticalCurveButton_Click);
            // 
            // createPatchToolBarButton
            // 
            this.createPatchToolBarButton.CheckOnClick = true;
            this.createPatchToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.createPatchToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("createPatchToolBarButton.Image")));
            this.createPatchToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.createPatchToolBarButton.Name = "createPatchToolBarButton";
            this.createPatchToolBarButton.Size = new System.Drawing.Size(29, 25);
            this.createPatchToolBarButton.ToolTipText = "(C) Create Patch";
            this.createPatchToolBarButton.Click += new System.EventHandler(this.CreatePatchToolBarButton_Click);
            // 
            // mergeToolBarButton
            // 
            this.mergeToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mergeToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("mergeToolBarButton.Image")));
            this.mergeToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mergeToolBarButton.Name = "mergeToolBarButton";
            this.mergeToolBarButton.Size = new System.Drawing.Size(29, 25);
            this.mergeToolBarButton.ToolTipText = "(G) Merge selected patches";
            this.mergeToolBarButton.Click += new System.EventHandler(this.MergeToolBarButton_Click);
            // 
            // unmergeToolBarButton
            // 
            this.unmergeToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.unmergeToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("unmergeToolBarButton.Image")));
            this.unmergeToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.unmergeToolBarButton.Name = "unmergeToolBarButton";
            this.unmergeToolBarButton.Size = new System.Drawing.Size(29, 25);
            this.unmergeToolBarButton.Text = "toolStripButton1";
            this.unmergeToolBarButton.ToolTipText = "(U) Unmerge selected patch";
            this.unmergeToolBarButton.Click += new System.EventHandler(this.UnmergeToolBarButton_Click);
            // 
            // eraseToolBarButton
            // 
            this.eraseToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.eraseToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("eraseToolBarButton.Image")));
            this.eraseToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.eraseToolBarButton.Name = "eraseToolBarButton";
            this.eraseToolBarButton.Size = new System.Drawing.Size(29, 25);
            this.eraseToolBarButton.Text = "Erase";
            this.eraseToolBarButton.ToolTipText = "(E) Erase selected object";
            this.eraseToolBarButton.Click += new System.EventHandler(this.DeleteToolBarButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 28);
            // 
            // zoomToFitToolBarButton
            // 
            this.zoomToFitToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomToFitToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("zoomToFitToolBarButton.Image")));
            this.zoomToFitToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zoomToFitToolBarButton.Name = "zoomToFitToolBarButton";
            this.zoomToFitToolBarButton.Size = new System.Drawing.Size(29, 25);
            this.zoomToFitToolBarButton.Text = "toolStripButton1";
            this.zoomToFitToolBarButton.ToolTipText = "(F) Scale content to fit window";
            this.zoomToFitToolBarButton.Click += new System.EventHandler(this.ZoomToFitToolBarButton_Click);
            // 
            // mirrorModelToolBarButton
            // 
            this.mirrorModelToolBarButton.CheckOnClick = true;
            this.mirrorModelToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mirrorModelToolBarButton.Enabled = false;
            this.mirrorModelToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("mirrorModelToolBarButton.Image")));
            this.mirrorModelToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mirrorModelToolBarButton.Name = "mirrorModelToolBarButton";
            this.mirrorModelToolBarButton.Size = new System.Drawing.Size(29, 25);
            this.mirrorModelToolBarButton.ToolTipText = "(M) Mirror the patches";
            this.mirrorModelToolBarButton.Click += new System.EventHandler(this.MirrorModelToolBarButton_Click);
            // 
            // clearMeshToolBarButton
            // 
            this.clearMeshToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.clearMeshToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("clearMeshToolBarButton.Image")));
            this.clearMeshToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.clearMeshToolBarButton.Name = "clearMeshToolBarButton";
            this.clearMeshToolBarButton.Size = new System.Drawing.Size(29, 25);
            this.clearMeshToolBarButton.ToolTipText = "(L) Reload as new database";
            this.clearMeshToolBarButton.Click += new System.EventHandler(this.ClearMeshToolBarButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 28);
            // 
            // surfaceSelectionComboBox1
            // 
            this.surfaceSelectionComboBox1.Name = "surfaceSelectionComboBox1";
            this.surfaceSelectionComboBox1.Size = new System.Drawing.Size(199, 28);
            this.surfaceSelectionComboBox1.Text = "Surface Selection";
            this.surfaceSelectionComboBox1.ToolTipText = "Select external or one tank internal freesurface";
            // 
            // toolStrip
            // 
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openFileToolBarButton,
            this.saveFileToolBarButton,
            this.clearMeshToolBarButton,
            this.toolStripSeparator1,
            this.selectCurveToolBarButton,
            this.switchActiveArea,
            this.selectPatchToolBarButton,
            this.toolStripSeparator3,
            this.drawLinesToolBarButton,
            this.drawEllipticalCurveButton,
            this.createPatchToolBarButton,
            this.mergeToolBarButton,
            this.unmergeToolBarButton,
            this.eraseToolBarButton,
            this.toolStripSeparator2,
            this.zoomToFitToolBarButton,
            this.mirrorModelToolBarButton,
            this.toolStripSeparator4,
            this.surfaceSelectionComboBox1});
            this.toolStrip.Location = new System.Drawing.Point(0, 30);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(1405, 28);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // ExportSurfaceMesh
            // 
            this.ExportSurfaceMesh.Location = new System.Drawing.Point(963, 37);
            this.ExportSurfaceMesh.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ExportSurfaceMesh.Name = "ExportSurfaceMesh";
            this.ExportSurfaceMesh.Size = new System.Drawing.Size(155, 35);
            this.ExportSurfaceMesh.TabIndex = 15;
            this.ExportSurfaceMesh.Text = "Export Surface Mesh";
            this.ExportSurfaceMesh.UseVisualStyleBackColor = true;
            this.ExportSurfaceMesh.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ExportSurfaceMesh_MouseClick);
            // 
            // femFilePrefixTextBox
            // 
            this.femFilePrefixTextBox.BackColor = System.Drawing.Color.White;
            this.femFilePrefixTextBox.EditingControlDataGridView = null;
            this.femFilePrefixTextBox.EditingControlFormattedValue = "73";
            this.femFilePrefixTextBox.EditingControlRowIndex = 0;
            this.femFilePrefixTextBox.EditingControlValueChanged = true;
            this.femFilePrefixTextBox.ErrorMessage = null;
            this.femFilePrefixTextBox.Location = new System.Drawing.Point(923, 40);
            this.femFilePrefixTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.femFilePrefixTextBox.Name = "femFilePrefixTextBox";
            this.femFilePrefixTextBox.Predicate = null;
            this.femFilePrefixTextBox.Size = new System.Drawing.Size(32, 27);
            this.femFilePrefixTextBox.TabIndex = 17;
            this.femFilePrefixTextBox.Text = "73";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1405, 1223);
            this.Controls.Add(this.ExportSurfaceMesh);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.femFilePrefixTextBox);
            this.Controls.Add(this.topContainer);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "MainForm";
            this.Text = "HydroMesh";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.topContainer.ResumeLayout(false);
            this.topContainer.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.circleCenterGroupBox.ResumeLayout(false);
            this.circleCenterGroupBox.PerformLayout();
            this.channelSizeGroupBox.ResumeLayout(false);
            this.channelSizeGroupBox.PerformLayout();
            this.SymmetrySettingGroupBox.ResumeLayout(false);
            this.SymmetrySettingGroupBox.PerformLayout();
            this.aspectRatioGroupBox.ResumeLayout(false);
            this.aspectRatioGroupBox.PerformLayout();
            this.channelMeshResolutionGroupBox.ResumeLayout(false);
            this.channelMeshResolutionGroupBox.PerformLayout();
            this.boundaryShapeGroupBox.ResumeLayout(false);
            this.boundaryShapeGroupBox.PerformLayout();
            this.surfaceSizeGroupBox.ResumeLayout(false);
            this.surfaceSizeGroupBox.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miOpenFile;
        private System.Windows.Forms.ToolStripMenuItem saveFileMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolTip errorToolTip;
        private System.Windows.Forms.Panel topContainer;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label5;
        private Controls.DoubleTextBox radiusTextBox;
        private System.Windows.Forms.Panel panel3;
        private SurfaceEditor surfaceEditor;
        private System.Windows.Forms.StatusStrip statusBar;
        private System.Windows.Forms.ToolStripStatusLabel helpMesssageStatusBarLabel;
        private System.Windows.Forms.ToolStripStatusLabel coordinateYStatusBarLabel;
        private System.Windows.Forms.ToolStripStatusLabel coordinateXStatusBarLabel;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpTopicToolStripMenuItem;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox surfaceSizeGroupBox;
        private System.Windows.Forms.GroupBox boundaryShapeGroupBox;
        private System.Windows.Forms.RadioButton rectangularRadioButton;
        private System.Windows.Forms.RadioButton circularRadioButton;
        private System.Windows.Forms.GroupBox channelMeshResolutionGroupBox;
        private PatchController patchController;
        private SplitLineController splitLineController;
        private System.Windows.Forms.GroupBox aspectRatioGroupBox;
        private Controls.DoubleTextBox aspectRatioTextBox;
        private System.Windows.Forms.Button checkAspectRatioButton;
        private System.Windows.Forms.ToolStripStatusLabel coordinateZStatusBarLabel;
        private System.Windows.Forms.Label label1;
        private IntegerTextBox femFilePrefixTextBox;
        private System.Windows.Forms.ToolStripButton openFileToolBarButton;
        private System.Windows.Forms.ToolStripButton saveFileToolBarButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton selectCurveToolBarButton;
        private System.Windows.Forms.ToolStripButton switchActiveArea;
        private System.Windows.Forms.ToolStripButton selectPatchToolBarButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton drawLinesToolBarButton;
        private System.Windows.Forms.ToolStripButton drawEllipticalCurveButton;
        private System.Windows.Forms.ToolStripButton createPatchToolBarButton;
        private System.Windows.Forms.ToolStripButton mergeToolBarButton;
        private System.Windows.Forms.ToolStripButton unmergeToolBarButton;
        private System.Windows.Forms.ToolStripButton eraseToolBarButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton zoomToFitToolBarButton;
        private System.Windows.Forms.ToolStripButton mirrorModelToolBarButton;
        private System.Windows.Forms.ToolStripButton clearMeshToolBarButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripComboBox surfaceSelectionComboBox1;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.Button ExportSurfaceMesh;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.GroupBox SymmetrySettingGroupBox;
        private System.Windows.Forms.GroupBox channelSizeGroupBox;
        private System.Windows.Forms.Label depthLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private Controls.DoubleTextBox depthTextBox;
        private Controls.DoubleTextBox widthTextBox;
        private Controls.DoubleTextBox lengthTextBox;
        private System.Windows.Forms.RadioButton doubleSymmetryRadioButton;
        private System.Windows.Forms.RadioButton yzSymmetricRadioButton;
        private System.Windows.Forms.RadioButton offSymmetricRadioButton;
        private System.Windows.Forms.RadioButton xzSymmetricRadioButton;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private IntegerTextBox girthwiseNumberBox;
        private IntegerTextBox longitudinalNumberBox;
        private System.Windows.Forms.GroupBox circleCenterGroupBox;
        private System.Windows.Forms.RadioButton structureCenterRadioButton;
        private System.Windows.Forms.RadioButton atZeroRadioButton;
    }
}
