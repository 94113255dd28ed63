namespace ReaderPlus.OdczytZMiernika {
    partial class controlCustomReadConfig {
        /// <summary> 
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta składników

        /// <summary> 
        /// Wymagana metoda obsługi projektanta — nie należy modyfikować 
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(controlCustomReadConfig));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.kryptonGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelInfo = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonBorderEdge1 = new ComponentFactory.Krypton.Toolkit.KryptonBorderEdge();
            this.kryptonGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupLogger = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonReadLogger = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.buttonSpecHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.dataGridViewLogger = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.groupCients = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonReadClients = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.buttonSpecHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.dataGridViewClients = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.groupSnapShot = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonReadSnapShot = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.buttonSpecHeaderGroup4 = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.dataGridViewSnapShot = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.groupMemory = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonReadMemory = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.buttonSpecHeaderGroup5 = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.dataGridViewMemory = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.buttonReadCustom = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroup1.Panel)).BeginInit();
            this.kryptonGroup1.Panel.SuspendLayout();
            this.kryptonGroup1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroup2.Panel)).BeginInit();
            this.kryptonGroup2.Panel.SuspendLayout();
            this.kryptonGroup2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupLogger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupLogger.Panel)).BeginInit();
            this.groupLogger.Panel.SuspendLayout();
            this.groupLogger.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLogger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupCients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupCients.Panel)).BeginInit();
            this.groupCients.Panel.SuspendLayout();
            this.groupCients.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewClients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSnapShot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSnapShot.Panel)).BeginInit();
            this.groupSnapShot.Panel.SuspendLayout();
            this.groupSnapShot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSnapShot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupMemory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupMemory.Panel)).BeginInit();
            this.groupMemory.Panel.SuspendLayout();
            this.groupMemory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMemory)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonGroup1
            // 
            this.kryptonGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonGroup1.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlPanel;
            this.kryptonGroup1.Location = new System.Drawing.Point(0, 5);
            this.kryptonGroup1.Name = "kryptonGroup1";
            // 
            // kryptonGroup1.Panel
            // 
            this.kryptonGroup1.Panel.Controls.Add(this.tableLayoutPanel1);
            this.kryptonGroup1.Size = new System.Drawing.Size(668, 568);
            this.kryptonGroup1.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.labelInfo, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.kryptonBorderEdge1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.kryptonGroup2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonReadCustom, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(664, 564);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(3, 3);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(58, 20);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Tag = "labelInfo";
            this.labelInfo.Values.Text = "labelInfo";
            // 
            // kryptonBorderEdge1
            // 
            this.kryptonBorderEdge1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.kryptonBorderEdge1, 2);
            this.kryptonBorderEdge1.Location = new System.Drawing.Point(3, 47);
            this.kryptonBorderEdge1.Name = "kryptonBorderEdge1";
            this.kryptonBorderEdge1.Size = new System.Drawing.Size(658, 1);
            this.kryptonBorderEdge1.Text = "kryptonBorderEdge1";
            // 
            // kryptonGroup2
            // 
            this.kryptonGroup2.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.kryptonGroup2, 2);
            this.kryptonGroup2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonGroup2.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlPanel;
            this.kryptonGroup2.Location = new System.Drawing.Point(3, 54);
            this.kryptonGroup2.Name = "kryptonGroup2";
            // 
            // kryptonGroup2.Panel
            // 
            this.kryptonGroup2.Panel.Controls.Add(this.tableLayoutPanel2);
            this.kryptonGroup2.Size = new System.Drawing.Size(658, 472);
            this.kryptonGroup2.TabIndex = 6;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.groupLogger, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.groupCients, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.groupSnapShot, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.groupMemory, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 5;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(654, 468);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // groupLogger
            // 
            this.groupLogger.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupLogger.AutoSize = true;
            this.groupLogger.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonReadLogger,
            this.buttonSpecHeaderGroup1});
            this.groupLogger.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlPanel;
            this.groupLogger.HeaderVisibleSecondary = false;
            this.groupLogger.Location = new System.Drawing.Point(3, 237);
            this.groupLogger.Name = "groupLogger";
            // 
            // groupLogger.Panel
            // 
            this.groupLogger.Panel.Controls.Add(this.dataGridViewLogger);
            this.groupLogger.Size = new System.Drawing.Size(326, 111);
            this.groupLogger.TabIndex = 5;
            this.groupLogger.Tag = "groupLogger";
            this.groupLogger.ValuesPrimary.Heading = "groupLogger";
            this.groupLogger.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("groupLogger.ValuesPrimary.Image")));
            // 
            // buttonReadLogger
            // 
            this.buttonReadLogger.Checked = ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked;
            this.buttonReadLogger.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Near;
            this.buttonReadLogger.Tag = "buttonReadLogger";
            this.buttonReadLogger.Text = "buttonReadLogger";
            this.buttonReadLogger.UniqueName = "buttonReadLogger";
            this.buttonReadLogger.Click += new System.EventHandler(this.buttonReadLogger_Click);
            // 
            // buttonSpecHeaderGroup1
            // 
            this.buttonSpecHeaderGroup1.Style = ComponentFactory.Krypton.Toolkit.PaletteButtonStyle.ButtonSpec;
            this.buttonSpecHeaderGroup1.Type = ComponentFactory.Krypton.Toolkit.PaletteButtonSpecStyle.ArrowLeft;
            this.buttonSpecHeaderGroup1.UniqueName = "4F8C84A5F0CA4E72DBA27E5651531448";
            // 
            // dataGridViewLogger
            // 
            this.dataGridViewLogger.AllowUserToAddRows = false;
            this.dataGridViewLogger.AllowUserToDeleteRows = false;
            this.dataGridViewLogger.AllowUserToResizeColumns = false;
            this.dataGridViewLogger.AllowUserToResizeRows = false;
            this.dataGridViewLogger.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewLogger.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewLogger.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridViewLogger.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.List;
            this.dataGridViewLogger.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ListControl;
            this.dataGridViewLogger.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Standalone;
            this.dataGridViewLogger.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Standalone;
            this.dataGridViewLogger.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Standalone;
            this.dataGridViewLogger.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewLogger.MultiSelect = false;
            this.dataGridViewLogger.Name = "dataGridViewLogger";
            this.dataGridViewLogger.RowHeadersWidth = 4;
            this.dataGridViewLogger.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewLogger.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewLogger.Size = new System.Drawing.Size(322, 80);
            this.dataGridViewLogger.TabIndex = 0;
            // 
            // groupCients
            // 
            this.groupCients.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupCients.AutoSize = true;
            this.groupCients.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.groupCients.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonReadClients,
            this.buttonSpecHeaderGroup3});
            this.groupCients.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlPanel;
            this.groupCients.HeaderVisibleSecondary = false;
            this.groupCients.Location = new System.Drawing.Point(3, 120);
            this.groupCients.Name = "groupCients";
            // 
            // groupCients.Panel
            // 
            this.groupCients.Panel.Controls.Add(this.dataGridViewClients);
            this.groupCients.Size = new System.Drawing.Size(326, 111);
            this.groupCients.TabIndex = 6;
            this.groupCients.Tag = "groupCients";
            this.groupCients.ValuesPrimary.Heading = "groupCients";
            this.groupCients.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("groupCients.ValuesPrimary.Image")));
            // 
            // buttonReadClients
            // 
            this.buttonReadClients.Checked = ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked;
            this.buttonReadClients.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Near;
            this.buttonReadClients.Tag = "buttonReadClients";
            this.buttonReadClients.Text = "buttonReadClients";
            this.buttonReadClients.UniqueName = "buttonReadClients";
            this.buttonReadClients.Click += new System.EventHandler(this.buttonReadClients_Click);
            // 
            // buttonSpecHeaderGroup3
            // 
            this.buttonSpecHeaderGroup3.Style = ComponentFactory.Krypton.Toolkit.PaletteButtonStyle.ButtonSpec;
            this.buttonSpecHeaderGroup3.Type = ComponentFactory.Krypton.Toolkit.PaletteButtonSpecStyle.ArrowLeft;
            this.buttonSpecHeaderGroup3.UniqueName = "4F8C84A5F0CA4E72DBA27E5651531448";
            // 
            // dataGridViewClients
            // 
            this.dataGridViewClients.AllowUserToAddRows = false;
            this.dataGridViewClients.AllowUserToDeleteRows = false;
            this.dataGridViewClients.AllowUserToResizeColumns = false;
            this.dataGridViewClients.AllowUserToResizeRows = false;
            this.dataGridViewClients.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewClients.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewClients.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridViewClients.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.List;
            this.dataGridViewClients.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ListControl;
            this.dataGridViewClients.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Standalone;
            this.dataGridViewClients.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Standalone;
            this.dataGridViewClients.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Standalone;
            this.dataGridViewClients.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewClients.MultiSelect = false;
            this.dataGridViewClients.Name = "dataGridViewClients";
            this.dataGridViewClients.RowHeadersWidth = 4;
            this.dataGridViewClients.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewClients.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewClients.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewClients.Size = new System.Drawing.Size(322, 80);
            this.dataGridViewClients.TabIndex = 0;
            // 
            // groupSnapShot
            // 
            this.groupSnapShot.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSnapShot.AutoSize = true;
            this.groupSnapShot.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonReadSnapShot,
            this.buttonSpecHeaderGroup4});
            this.groupSnapShot.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlPanel;
            this.groupSnapShot.HeaderVisibleSecondary = false;
            this.groupSnapShot.Location = new System.Drawing.Point(3, 354);
            this.groupSnapShot.Name = "groupSnapShot";
            // 
            // groupSnapShot.Panel
            // 
            this.groupSnapShot.Panel.Controls.Add(this.dataGridViewSnapShot);
            this.groupSnapShot.Size = new System.Drawing.Size(326, 111);
            this.groupSnapShot.TabIndex = 7;
            this.groupSnapShot.Tag = "groupSnapShot";
            this.groupSnapShot.ValuesPrimary.Heading = "groupSnapShot";
            this.groupSnapShot.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("groupSnapShot.ValuesPrimary.Image")));
            // 
            // buttonReadSnapShot
            // 
            this.buttonReadSnapShot.Checked = ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked;
            this.buttonReadSnapShot.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Near;
            this.buttonReadSnapShot.Tag = "buttonReadSnapShot";
            this.buttonReadSnapShot.Text = "buttonReadSnapShot";
            this.buttonReadSnapShot.UniqueName = "buttonReadSnapShot";
            this.buttonReadSnapShot.Click += new System.EventHandler(this.buttonReadSnapShot_Click);
            // 
            // buttonSpecHeaderGroup4
            // 
            this.buttonSpecHeaderGroup4.Style = ComponentFactory.Krypton.Toolkit.PaletteButtonStyle.ButtonSpec;
            this.buttonSpecHeaderGroup4.Type = ComponentFactory.Krypton.Toolkit.PaletteButtonSpecStyle.ArrowLeft;
            this.buttonSpecHeaderGroup4.UniqueName = "4F8C84A5F0CA4E72DBA27E5651531448";
            // 
            // dataGridViewSnapShot
            // 
            this.dataGridViewSnapShot.AllowUserToAddRows = false;
            this.dataGridViewSnapShot.AllowUserToDeleteRows = false;
            this.dataGridViewSnapShot.AllowUserToResizeColumns = false;
            this.dataGridViewSnapShot.AllowUserToResizeRows = false;
            this.dataGridViewSnapShot.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewSnapShot.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewSnapShot.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridViewSnapShot.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.List;
            this.dataGridViewSnapShot.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ListControl;
            this.dataGridViewSnapShot.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Standalone;
            this.dataGridViewSnapShot.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Standalone;
            this.dataGridViewSnapShot.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Standalone;
            this.dataGridViewSnapShot.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewSnapShot.MultiSelect = false;
            this.dataGridViewSnapShot.Name = "dataGridViewSnapShot";
            this.dataGridViewSnapShot.RowHeadersWidth = 4;
            this.dataGridViewSnapShot.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewSnapShot.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewSnapShot.Size = new System.Drawing.Size(322, 80);
            this.dataGridViewSnapShot.TabIndex = 0;
            // 
            // groupMemory
            // 
            this.groupMemory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupMemory.AutoSize = true;
            this.groupMemory.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonReadMemory,
            this.buttonSpecHeaderGroup5});
            this.groupMemory.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlPanel;
            this.groupMemory.HeaderVisibleSecondary = false;
            this.groupMemory.Location = new System.Drawing.Point(3, 3);
            this.groupMemory.Name = "groupMemory";
            // 
            // groupMemory.Panel
            // 
            this.groupMemory.Panel.Controls.Add(this.dataGridViewMemory);
            this.groupMemory.Size = new System.Drawing.Size(326, 111);
            this.groupMemory.TabIndex = 8;
            this.groupMemory.Tag = "groupMemory";
            this.groupMemory.ValuesPrimary.Heading = "groupMemory";
            this.groupMemory.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("groupMemory.ValuesPrimary.Image")));
            // 
            // buttonReadMemory
            // 
            this.buttonReadMemory.Checked = ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked;
            this.buttonReadMemory.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Near;
            this.buttonReadMemory.Tag = "buttonReadMemory";
            this.buttonReadMemory.Text = "buttonReadMemory";
            this.buttonReadMemory.UniqueName = "buttonReadLogger";
            this.buttonReadMemory.Click += new System.EventHandler(this.buttonReadMemory_Click);
            // 
            // buttonSpecHeaderGroup5
            // 
            this.buttonSpecHeaderGroup5.Style = ComponentFactory.Krypton.Toolkit.PaletteButtonStyle.ButtonSpec;
            this.buttonSpecHeaderGroup5.Type = ComponentFactory.Krypton.Toolkit.PaletteButtonSpecStyle.ArrowLeft;
            this.buttonSpecHeaderGroup5.UniqueName = "4F8C84A5F0CA4E72DBA27E5651531448";
            // 
            // dataGridViewMemory
            // 
            this.dataGridViewMemory.AllowUserToAddRows = false;
            this.dataGridViewMemory.AllowUserToDeleteRows = false;
            this.dataGridViewMemory.AllowUserToResizeColumns = false;
            this.dataGridViewMemory.AllowUserToResizeRows = false;
            this.dataGridViewMemory.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewMemory.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewMemory.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridViewMemory.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.List;
            this.dataGridViewMemory.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ListControl;
            this.dataGridViewMemory.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Standalone;
            this.dataGridViewMemory.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Standalone;
            this.dataGridViewMemory.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Standalone;
            this.dataGridViewMemory.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewMemory.MultiSelect = false;
            this.dataGridViewMemory.Name = "dataGridViewMemory";
            this.dataGridViewMemory.RowHeadersWidth = 4;
            this.dataGridViewMemory.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewMemory.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMemory.Size = new System.Drawing.Size(322, 80);
            this.dataGridViewMemory.TabIndex = 0;
            // 
            // buttonReadCustom
            // 
            this.buttonReadCustom.AutoSize = true;
            this.buttonReadCustom.Location = new System.Drawing.Point(511, 3);
            this.buttonReadCustom.Name = "buttonReadCustom";
            this.buttonReadCustom.Size = new System.Drawing.Size(150, 38);
            this.buttonReadCustom.TabIndex = 3;
            this.buttonReadCustom.Tag = "buttonReadCustom";
            this.buttonReadCustom.Values.Image = ((System.Drawing.Image)(resources.GetObject("buttonReadCustom.Values.Image")));
            this.buttonReadCustom.Values.Text = "buttonReadCustom";
            this.buttonReadCustom.Click += new System.EventHandler(this.buttonReadCustom_Click);
            // 
            // controlCustomReadConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.kryptonGroup1);
            this.Name = "controlCustomReadConfig";
            this.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.Size = new System.Drawing.Size(668, 573);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroup1.Panel)).EndInit();
            this.kryptonGroup1.Panel.ResumeLayout(false);
            this.kryptonGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroup1)).EndInit();
            this.kryptonGroup1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroup2.Panel)).EndInit();
            this.kryptonGroup2.Panel.ResumeLayout(false);
            this.kryptonGroup2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroup2)).EndInit();
            this.kryptonGroup2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupLogger.Panel)).EndInit();
            this.groupLogger.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupLogger)).EndInit();
            this.groupLogger.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLogger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupCients.Panel)).EndInit();
            this.groupCients.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupCients)).EndInit();
            this.groupCients.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewClients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSnapShot.Panel)).EndInit();
            this.groupSnapShot.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupSnapShot)).EndInit();
            this.groupSnapShot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSnapShot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupMemory.Panel)).EndInit();
            this.groupMemory.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupMemory)).EndInit();
            this.groupMemory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMemory)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
        private ComponentFactory.Krypton.Toolkit.KryptonGroup kryptonGroup1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonGroup kryptonGroup2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private ComponentFactory.Krypton.Toolkit.KryptonButton buttonReadCustom;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup groupLogger;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonReadLogger;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView dataGridViewLogger;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup groupSnapShot;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonReadSnapShot;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroup4;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView dataGridViewSnapShot;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup groupMemory;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonReadMemory;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroup5;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView dataGridViewMemory;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel labelInfo;
        private ComponentFactory.Krypton.Toolkit.KryptonBorderEdge kryptonBorderEdge1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup groupCients;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonReadClients;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView dataGridViewClients;
    }
}
