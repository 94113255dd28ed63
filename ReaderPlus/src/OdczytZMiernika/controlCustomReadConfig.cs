/*
 * Builds a read-configuration panel from the results of a prior meter memory analysis and turns
 * the user's choices into a narrowed read request. The constructor stores the analysis in
 * _readConfig and calls prepareControl, which shows one header group per memory kind (regular or
 * shared memory, logger, clients, snapshot) and fills its grid through PrepareDataGridView. Each
 * group's header toggle enables or disables its panel and, through UpdateButtonReadCustom, the
 * main read button. buttonReadCustom_Click reads the grids back by column name, builds a new
 * readConfigClass holding only the checked ranges, and hands it to the parent form. The column
 * names created in PrepareDataGridView are shared by prepareControl and the click handler, so they
 * must stay in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ReaderPlus.OdczytZMiernika {
    internal partial class controlCustomReadConfig : baseControlReadFromMeter {
        /// <summary>
        /// Language source for every caption and message; set only by the runtime constructor, so
        /// it stays null after the parameterless one.
        /// </summary>
        private Lang _lang;
        private ClassManagerFietchera _managerFietchera;
        private ComponentFactory.Krypton.Toolkit.KryptonManager _kryptonManager;
        /// <summary>
        /// Analysis result that drives the panel: its Storage list pairs each memory kind with its
        /// result, and Meter supplies the name and the bank offset.
        /// </summary>
        private ClassManagerFietchera.readConfigClass _readConfig;

        #region Konstruktor
        /// <summary>
        /// Parameterless constructor used by the designer; it sets up the controls but none of the
        /// fields, so prepareControl must not run from here.
        /// </summary>
        public controlCustomReadConfig() : base() {
            InitializeComponent();
        }

        /// <summary>
        /// Runtime constructor; the order matters because prepareControl and PrepareDataGridView
        /// read _lang and _readConfig, which must be assigned before it runs.
        /// </summary>
        internal controlCustomReadConfig(ComponentFactory.Krypton.Toolkit.KryptonManager managerKryptona, Lang lang, ClassManagerFietchera managerFietchera, ClassManagerFietchera.readConfigClass readConfig)
            : base() {
            InitializeComponent();
            // The body is skipped at design time, where the manager, language and config arguments
            // are not set.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime) {
                _kryptonManager = managerKryptona;
                // Background colours come from the Krypton global palette so the plain WinForms
                // table panel matches the themed controls around it.
                this.BackColor = _kryptonManager.GlobalPalette.GetBackColor1(ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient, ComponentFactory.Krypton.Toolkit.PaletteState.Normal);
                tableLayoutPanel1.BackColor = _kryptonManager.GlobalPalette.GetBackColor1(ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ListControl, ComponentFactory.Krypton.Toolkit.PaletteState.Normal);
                _managerFietchera = managerFietchera;
                _readConfig = readConfig;
                _lang = lang;
                // Loads translated texts for the controls in this container before the title and
                // grids are built, so later ReadString calls and the loaded captions use the same
                // section name.
                _lang.WczytajAutoDlaKontenera(this.Controls, false, "controlCustomReadConfig");
                // The "%1%" placeholder in the title text is replaced with the meter name, for
                // example "Read %1%" becomes "Read M1" for a meter named M1.
                _titleLabel = _lang.ReadString("controlCustomReadConfig", "labelTitle", "labelTitle").Replace("%1%", _readConfig.Meter.MeterName);
                prepareControl();
                // Resizes the outer group to its preferred size after the grids have been sized,
                // so the group fits their final heights.
                kryptonGroup1.Size = kryptonGroup1.GetPreferredSize(new System.Drawing.Size());
            }
        }
        #endregion

        #region Metody
        /// <summary>
        /// Rebuilds a grid with six fixed columns (ID, Checked, Name, Start, End, Info); callers
        /// and buttonReadCustom_Click find cells by these names, not by position.
        /// </summary>
        private void PrepareDataGridView(ComponentFactory.Krypton.Toolkit.KryptonDataGridView dgv) {
            dgv.SuspendLayout();
            // Turning off auto-generation keeps only the columns added here, and the clear removes
            // any columns from an earlier call on the same grid.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // 0 - id - widoczność false
            ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn column0 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            column0.Name = "ID";
            // The hidden ID column holds the zero-based position in the analysis arrays; the click
            // handler maps it back to a bank number or a folder name.
            column0.ValueType = typeof(int);
            column0.Visible = false;
            column0.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgv.Columns.Add(column0);
            // 1 - checkBox
            ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn column1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn();
            column1.Name = "Checked";
            column1.HeaderText = "";
            column1.ValueType = typeof(bool);
            column1.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgv.Columns.Add(column1);
            // 2 - name
            ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn column2 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            column2.Name = "Name";
            column2.HeaderText = _lang.ReadString("controlCustomReadConfig", "columnName", "columnName");
            column2.ReadOnly = true;
            column2.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgv.Columns.Add(column2);
            // 3 - start
            ComponentFactory.Krypton.Toolkit.KryptonDataGridViewNumericUpDownColumn column3 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewNumericUpDownColumn();
            column3.Name = "Start";
            column3.HeaderText = _lang.ReadString("controlCustomReadConfig", "columnStart", "columnStart");
            column3.ValueType = typeof(int);
            column3.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgv.Columns.Add(column3);
            // 4 - end
            ComponentFactory.Krypton.Toolkit.KryptonDataGridViewNumericUpDownColumn column4 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewNumericUpDownColumn();
            column4.Name = "End";
            column4.HeaderText = _lang.ReadString("controlCustomReadConfig", "columnEnd", "columnEnd");
            column4.SortMode = DataGridViewColumnSortMode.NotSortable;
            column4.ValueType = typeof(int);
            dgv.Columns.Add(column4);
            // 5 - info
            ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn column5 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            column5.Name = "Info";
            column5.HeaderText = _lang.ReadString("controlCustomReadConfig", "columnInfo", "columnInfo");
            column5.ReadOnly = true;
            column5.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgv.Columns.Add(column5);
            dgv.ResumeLayout();
            // Row headers are auto-sized here, but prepareControl later forces RowHeadersWidth
            // back to 4 after filling rows.
            dgv.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
        }
        /// <summary>
        /// Hides all four groups first, then shows only those for which the analysis has an entry;
        /// a kind absent from Storage keeps its group hidden and so is never offered for reading.
        /// </summary>
        private void prepareControl() {
            groupMemory.Visible = false;
            groupLogger.Visible = false;
            groupCients.Visible = false;
            groupSnapShot.Visible = false;
            int size = 0;
            ///odczyt pamięci
            for (int i = 0; i < _readConfig.Storage.Count; i++) {
                switch (_readConfig.Storage[i].Key) {
                    case Telbetor.MemoryType.REGULAR:
                    case Telbetor.MemoryType.WSPOLNA:
                        // A resultID of 0 or more marks a failed analysis: the group's panel
                        // content is replaced by a label that shows the result code in place of
                        // "%1%", so the grid is no longer inside the panel.
                        if (_readConfig.Storage[i].Value.resultID > -1) {
                            ComponentFactory.Krypton.Toolkit.KryptonLabel label = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
                            label.Text = _lang.ReadString("controlCustomReadConfig", "errorInfo", "errorInfo").Replace("%1%", _readConfig.Storage[i].Value.resultID.ToString());
                            label.Dock = DockStyle.Fill;
                            groupMemory.Panel.Controls.Clear();
                            groupMemory.Panel.Controls.Add(label);
                        } else {
                            // On success the group's toggle starts checked, so its data is
                            // included in the read unless the user turns it off.
                            buttonReadMemory.Checked = ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked;
                            groupMemory.ValuesPrimary.Description = _lang.ReadString("controlCustomReadConfig", "labelInfoOK", "labelInfoOK");
                            PrepareDataGridView(dataGridViewMemory);
                            //(banki)
                            for (int bankNo = 0; bankNo < _readConfig.Storage[i].Value.lastCell.Length; bankNo++) {
                                // Only banks with at least one filled cell get a row; a bank with
                                // lastCell 0 is left out entirely.
                                if (_readConfig.Storage[i].Value.lastCell[bankNo] > 0) {
                                    DataGridViewRow row = dataGridViewMemory.Rows[dataGridViewMemory.Rows.Add()];
                                    row.Cells["ID"].Value = bankNo;
                                    row.Cells["Checked"].Value = true;
                                    // The row's ID stays zero-based while the shown bank number
                                    // adds the meter's BankStart, e.g. index 2 with BankStart 1 is
                                    // shown as bank 3.
                                    row.Cells["Name"].Value = _lang.ReadString("controlCustomReadConfig", "bankText", "bankText").Replace("%1%", (bankNo + _readConfig.Meter.BankStart).ToString());
                                    // Rows start with the full range, from cell 1 up to the last
                                    // filled cell, and End cannot be raised beyond that last cell.
                                    row.Cells["Start"].Value = 1;
                                    row.Cells["End"].Value = _readConfig.Storage[i].Value.lastCell[bankNo];
                                    ((ComponentFactory.Krypton.Toolkit.KryptonDataGridViewNumericUpDownCell)row.Cells["End"]).Maximum = _readConfig.Storage[i].Value.lastCell[bankNo];
                                    row.Cells["Info"].Value = _lang.ReadString("controlCustomReadConfig", "lastCellText", "lastCellText").Replace("%1%", (_readConfig.Storage[i].Value.lastCell[bankNo]).ToString());
                                }
                            }
                            dataGridViewMemory.AutoResizeColumns();
                            dataGridViewMemory.RowHeadersWidth = 4;
                            // The grid height is set by hand from the column header plus each
                            // row's preferred height, e.g. a header of 23 and two rows of 22 give
                            // 23 + 44 + 1 = 68 pixels of client area.
                            size = dataGridViewMemory.ColumnHeadersHeight;
                            for (int r = 0; r < dataGridViewMemory.Rows.Count; r++) {
                                size += dataGridViewMemory.Rows[r].GetPreferredHeight(r, DataGridViewAutoSizeRowMode.AllCells, false);
                            }
                            // The extra pixel and the preferred width make the grid fit its rows
                            // with no empty area below them.
                            dataGridViewMemory.ClientSize = new System.Drawing.Size(dataGridViewMemory.PreferredSize.Width, size + 1);
                        }
                        groupMemory.Visible = true;
                        break;
                    // Logger registers work as memory banks, but the shown number is simply the
                    // index plus one, with no BankStart offset.
                    case Telbetor.MemoryType.LOGGER:
                        if (_readConfig.Storage[i].Value.resultID > -1) {
                            ComponentFactory.Krypton.Toolkit.KryptonLabel label = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
                            label.Text = _lang.ReadString("controlCustomReadConfig", "errorInfo", "errorInfo").Replace("%1%", _readConfig.Storage[i].Value.resultID.ToString());
                            label.Dock = DockStyle.Fill;
                            groupLogger.Panel.Controls.Clear();
                            groupLogger.Panel.Controls.Add(label);
                        } else {
                            buttonReadLogger.Checked = ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked;
                            groupLogger.ValuesPrimary.Description = _lang.ReadString("controlCustomReadConfig", "labelInfoOK", "labelInfoOK");
                            PrepareDataGridView(dataGridViewLogger);
                            //(loggery)
                            for (int bankNo = 0; bankNo < _readConfig.Storage[i].Value.lastCell.Length; bankNo++) {
                                if (_readConfig.Storage[i].Value.lastCell[bankNo] > 0) {
                                    DataGridViewRow row = dataGridViewLogger.Rows[dataGridViewLogger.Rows.Add()];
                                    row.Cells["ID"].Value = bankNo;
                                    row.Cells["Checked"].Value = true;
                                    row.Cells["Name"].Value = _lang.ReadString("controlCustomReadConfig", "rejestrText", "rejestrText").Replace("%1%", (bankNo + 1).ToString());
                                    row.Cells["Start"].Value = 1;
                                    row.Cells["End"].Value = _readConfig.Storage[i].Value.lastCell[bankNo];
                                    ((ComponentFactory.Krypton.Toolkit.KryptonDataGridViewNumericUpDownCell)row.Cells["End"]).Maximum = _readConfig.Storage[i].Value.lastCell[bankNo];
                                    row.Cells["Info"].Value = _lang.ReadString("controlCustomReadConfig", "lastCellText", "lastCellText").Replace("%1%", (_readConfig.Storage[i].Value.lastCell[bankNo]).ToString());
                                }
                            }
                            // When no register has data the group is hidden, its toggle unchecked
                            // and its columns removed, so UpdateButtonReadCustom and the click
                            // handler both ignore it.
                            if (dataGridViewLogger.Rows.Count == 0) {
                                buttonReadLogger.Checked = ComponentFactory.Krypton.Toolkit.ButtonCheckState.Unchecked;
                                groupLogger.Visible = false;
                                dataGridViewLogger.DataSource = null;
                                dataGridViewLogger.Columns.Clear();
                            } else {
                                groupLogger.Visible = true;
                                dataGridViewLogger.AutoResizeColumns();
                                dataGridViewLogger.RowHeadersWidth = 4;
                                size = dataGridViewLogger.ColumnHeadersHeight;
                                for (int r = 0; r < dataGridViewLogger.Rows.Count; r++) {
                                    size += dataGridViewLogger.Rows[r].GetPreferredHeight(r, DataGridViewAutoSizeRowMode.AllCells, false);
                                }
                                dataGridViewLogger.ClientSize = new System.Drawing.Size(dataGridViewLogger.PreferredSize.Width, size + 1);
                            }
                        }
                        break;
                    // Client rows have no range to edit, so Start and End are hidden and each
                    // checked row selects a whole client.
                    case Telbetor.MemoryType.CLIENTS:
                        if (_readConfig.Storage[i].Value.resultID > -1) {
                            ComponentFactory.Krypton.Toolkit.KryptonLabel label = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
                            label.Text = _lang.ReadString("controlCustomReadConfig", "errorInfo", "errorInfo").Replace("%1%", _readConfig.Storage[i].Value.resultID.ToString());
                            label.Dock = DockStyle.Fill;
                            groupCients.Panel.Controls.Clear();
                            groupCients.Panel.Controls.Add(label);
                        } else {
                            buttonReadClients.Checked = ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked;
                            groupCients.ValuesPrimary.Description = _lang.ReadString("controlCustomReadConfig", "labelInfoOK", "labelInfoOK");
                            PrepareDataGridView(dataGridViewClients);
                            dataGridViewClients.Columns["Start"].Visible = false;
                            dataGridViewClients.Columns["End"].Visible = false;
                            for (int clientNo = 0; clientNo < _readConfig.Storage[i].Value.lastCell.Length; clientNo++) {
                                // Here lastCell holds a per-client count, shown as the test count;
                                // clients with a count of 0 are not listed.
                                if (_readConfig.Storage[i].Value.lastCell[clientNo] > 0) {
                                    DataGridViewRow row = dataGridViewClients.Rows[dataGridViewClients.Rows.Add()];
                                    row.Cells["ID"].Value = clientNo;
                                    row.Cells["Checked"].Value = true;
                                    // The name and address fields come from the matching entry of
                                    // the clients list, which is read at the same index as
                                    // lastCell.
                                    row.Cells["Name"].Value = _readConfig.Storage[i].Value.clients[clientNo][ClassManagerFietchera.ClientsParameter.name];
                                    // The Info text spans three lines (address, zip code with
                                    // city, test count); the client grid's default cell style
                                    // wraps text, so the rows grow to fit.
                                    row.Cells["Info"].Value = _readConfig.Storage[i].Value.clients[clientNo][ClassManagerFietchera.ClientsParameter.address] + "\n" + _readConfig.Storage[i].Value.clients[clientNo][ClassManagerFietchera.ClientsParameter.zipcode] + " " + _readConfig.Storage[i].Value.clients[clientNo][ClassManagerFietchera.ClientsParameter.city] + "\n" + _lang.ReadString("controlCustomReadConfig", "testCount", "testCount") + " " + _readConfig.Storage[i].Value.lastCell[clientNo];
                                }
                            }
                            dataGridViewClients.AutoResizeColumns();
                            dataGridViewClients.RowHeadersWidth = 4;
                            size = dataGridViewClients.ColumnHeadersHeight;
                            for (int r = 0; r < dataGridViewClients.Rows.Count; r++) {
                                size += dataGridViewClients.Rows[r].GetPreferredHeight(r, DataGridViewAutoSizeRowMode.AllCells, false);
                            }
                            dataGridViewClients.ClientSize = new System.Drawing.Size(dataGridViewClients.PreferredSize.Width, size + 1);
                        }
                        groupCients.Visible = true;
                        break;
                    case Telbetor.MemoryType.SNAPSHOT:
                        if (_readConfig.Storage[i].Value.resultID > -1) {
                            ComponentFactory.Krypton.Toolkit.KryptonLabel label = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
                            label.Text = _lang.ReadString("controlCustomReadConfig", "errorInfo", "errorInfo").Replace("%1%", _readConfig.Storage[i].Value.resultID.ToString());
                            label.Dock = DockStyle.Fill;
                            groupSnapShot.Panel.Controls.Clear();
                            groupSnapShot.Panel.Controls.Add(label);
                        } else {
                            buttonReadSnapShot.Checked = ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked;
                            groupSnapShot.ValuesPrimary.Description = _lang.ReadString("controlCustomReadConfig", "labelInfoOK", "labelInfoOK");
                            PrepareDataGridView(dataGridViewSnapShot);
                            // The snapshot row has no visible checkbox but its Checked value is
                            // still set true, because the click handler requires it to be true.
                            dataGridViewSnapShot.Columns["Checked"].Visible = false;
                            //(banki)
                            for (int bankNo = 0; bankNo < _readConfig.Storage[i].Value.lastCell.Length; bankNo++) {
                                if (_readConfig.Storage[i].Value.lastCell[bankNo] > 0) {
                                    DataGridViewRow row = dataGridViewSnapShot.Rows[dataGridViewSnapShot.Rows.Add()];
                                    row.Cells["ID"].Value = bankNo;
                                    row.Cells["Checked"].Value = true;
                                    row.Cells["Name"].Value = _lang.ReadString("controlCustomReadConfig", "SnapShotText", "SnapShotText");
                                    row.Cells["Start"].Value = 1;
                                    row.Cells["End"].Value = _readConfig.Storage[i].Value.lastCell[bankNo];
                                    ((ComponentFactory.Krypton.Toolkit.KryptonDataGridViewNumericUpDownCell)row.Cells["End"]).Maximum = _readConfig.Storage[i].Value.lastCell[bankNo];
                                    // Info shows the highest cell the user may pick, which is also
                                    // the End maximum.
                                    row.Cells["Info"].Value = "max: " + (_readConfig.Storage[i].Value.lastCell[bankNo]).ToString();
                                }
                            }
                        }
                        // This check runs after both branches; after a failed analysis the grid
                        // was never filled, so its row count is 0 and the group is hidden along
                        // with the error label.
                        if (dataGridViewSnapShot.Rows.Count == 0) {
                            buttonReadSnapShot.Checked = ComponentFactory.Krypton.Toolkit.ButtonCheckState.Unchecked;
                            groupSnapShot.Visible = false;
                            dataGridViewSnapShot.DataSource = null;
                            dataGridViewSnapShot.Columns.Clear();
                        } else {
                            dataGridViewSnapShot.AutoResizeColumns();
                            dataGridViewSnapShot.RowHeadersWidth = 4;
                            size = dataGridViewSnapShot.ColumnHeadersHeight;
                            for (int r = 0; r < dataGridViewSnapShot.Rows.Count; r++) {
                                size += dataGridViewSnapShot.Rows[r].GetPreferredHeight(r, DataGridViewAutoSizeRowMode.AllCells, false);
                            }
                            dataGridViewSnapShot.ClientSize = new System.Drawing.Size(dataGridViewSnapShot.PreferredSize.Width, size + 1);
                            groupSnapShot.Visible = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Only passes the call to the base class.
        /// </summary>
        protected override void DestroyHandle() {
            base.DestroyHandle();
        }

        /// <summary>
        /// Empty override: this panel starts no background work of its own to stop.
        /// </summary>
        internal override void BreakAllAction() {
        }
        #endregion

        #region Zdarzenia
        /// <summary>
        /// Copies the meter and save option into a new config and builds a new Storage list, so
        /// removing entries below leaves the list in _readConfig untouched, while changes to an
        /// entry's Value reach the same objects that list holds.
        /// </summary>
        private void buttonReadCustom_Click(object sender, EventArgs e) {
            ClassManagerFietchera.readConfigClass config = new ClassManagerFietchera.readConfigClass();
            config.Meter = _readConfig.Meter;
            config.SaveAsNewFile = _readConfig.SaveAsNewFile;
            config.Storage = new List<KeyValuePair<Telbetor.MemoryType, ClassManagerFietchera.AnalisingMemoryMeterResult>>(_readConfig.Storage);
            int ind;
            List<int> banks, firstCell, lastCell;
            List<string> folders;
            // Walks the list from the end so that RemoveAt(i) never shifts an entry that has not
            // been visited yet.
            for (int i = config.Storage.Count - 1; i > -1; i--) {
                switch (config.Storage[i].Key) {
                    case Telbetor.MemoryType.REGULAR:
                    case Telbetor.MemoryType.WSPOLNA:
                        // A kind is kept only if its group is visible and its toggle checked;
                        // otherwise its entry is removed from the request.
                        if ((groupMemory.Visible) && (buttonReadMemory.Checked == ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked)) {
                            banks = new List<int>();
                            firstCell = new List<int>();
                            lastCell = new List<int>();
                            for (ind = 0; ind < dataGridViewMemory.Rows.Count; ind++) {
                                // Every checked row contributes one bank with its own first and
                                // last cell, in grid order, so the three arrays stay the same
                                // length.
                                if ((bool)dataGridViewMemory.Rows[ind].Cells["Checked"].Value) {
                                    // Values are parsed from their text, and a row whose ID, Start
                                    // or End does not parse is skipped rather than failing the
                                    // whole read.
                                    if (int.TryParse(dataGridViewMemory.Rows[ind].Cells["ID"].Value.ToString(), out int bankNr))
                                        if (int.TryParse(dataGridViewMemory.Rows[ind].Cells["Start"].Value.ToString(), out int first))
                                            if (int.TryParse(dataGridViewMemory.Rows[ind].Cells["End"].Value.ToString(), out int last)) {
                                                // BankStart is added back to the zero-based ID, so a
                                                // row with ID 0 and BankStart 1 requests bank 1,
                                                // matching the number shown in the Name column.
                                                banks.Add((int)(bankNr + _readConfig.Meter.BankStart));
                                                firstCell.Add(first);
                                                lastCell.Add(last);
                                            }
                                }
                            }
                            // If no row is checked the entry is removed, so an enabled but empty
                            // group does not produce a request for that kind.
                            if (banks.Count > 0) {
                                config.Storage[i].Value.banks = banks.ToArray();
                                config.Storage[i].Value.firstCell = firstCell.ToArray();
                                config.Storage[i].Value.lastCell = lastCell.ToArray();
                            } else {
                                config.Storage.RemoveAt(i);
                            }
                        } else
                            config.Storage.RemoveAt(i);
                        break;
                    case Telbetor.MemoryType.LOGGER:
                        if ((groupLogger.Visible) && (buttonReadLogger.Checked == ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked)) {
                            banks = new List<int>();
                            firstCell = new List<int>();
                            lastCell = new List<int>();
                            for (ind = 0; ind < dataGridViewLogger.RowCount; ind++) {
                                if ((bool)dataGridViewLogger.Rows[ind].Cells["Checked"].Value) {
                                    // Logger cells are unboxed directly as int, relying on the int
                                    // values prepareControl stored; the register index is passed
                                    // as is, without an offset.
                                    banks.Add((int)dataGridViewLogger.Rows[ind].Cells["ID"].Value);
                                    firstCell.Add((int)dataGridViewLogger.Rows[ind].Cells["Start"].Value);
                                    lastCell.Add((int)dataGridViewLogger.Rows[ind].Cells["End"].Value);
                                }
                            }
                            if (banks.Count > 0) {
                                config.Storage[i].Value.banks = banks.ToArray();
                                config.Storage[i].Value.firstCell = firstCell.ToArray();
                                config.Storage[i].Value.lastCell = lastCell.ToArray();
                            } else {
                                config.Storage.RemoveAt(i);
                            }
                        } else
                            config.Storage.RemoveAt(i);
                        break;
                    case Telbetor.MemoryType.SNAPSHOT:
                        if ((groupSnapShot.Visible) && (buttonReadSnapShot.Checked == ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked)) {
                            banks = new List<int>();
                            firstCell = new List<int>();
                            lastCell = new List<int>();
                            // Only a grid with exactly one checked row yields a range; that row is
                            // always bank 0.
                            if ((dataGridViewSnapShot.Rows.Count == 1) && (bool)dataGridViewSnapShot.Rows[0].Cells["Checked"].Value) {
                                int start = (int)dataGridViewSnapShot.Rows[0].Cells["Start"].Value;
                                int end = (int)dataGridViewSnapShot.Rows[0].Cells["End"].Value;
                                banks.Add(0);
                                // The shown range starts at 1, but the request uses zero-based
                                // cells, so Start 1 and End 10 become firstCell 0 and lastCell 9.
                                firstCell.Add(start - 1);
                                lastCell.Add(end - 1);
                            }
                            if (banks.Count > 0) {
                                config.Storage[i].Value.banks = banks.ToArray();
                                config.Storage[i].Value.firstCell = firstCell.ToArray();
                                config.Storage[i].Value.lastCell = lastCell.ToArray();
                            } else {
                                config.Storage.RemoveAt(i);
                            }
                        } else
                            config.Storage.RemoveAt(i);
                        break;
                    case Telbetor.MemoryType.CLIENTS:
                        if ((groupCients.Visible) && (buttonReadClients.Checked == ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked)) {
                            folders = new List<string>();
                            for (ind = 0; ind < dataGridViewClients.Rows.Count; ind++) {
                                // The checkbox value is compared through its text with true's
                                // text, so any value whose text matches true's counts as checked.
                                if ((dataGridViewClients.Rows[ind].Cells["Checked"].Value.ToString() == true.ToString())) {
                                    // The zero-based client ID is turned into a three-digit folder
                                    // name, e.g. ID 7 becomes "Customer_007".
                                    folders.Add("Customer_" + ((int)dataGridViewClients.Rows[ind].Cells["ID"].Value).ToString("000"));
                                }
                            }
                            if (folders.Count > 0) {
                                // Range arrays are cleared for clients, and the client list is
                                // replaced by one dictionary per chosen folder holding only its
                                // path.
                                config.Storage[i].Value.banks = null;
                                config.Storage[i].Value.firstCell = null;
                                config.Storage[i].Value.lastCell = null;
                                config.Storage[i].Value.clients = new List<Dictionary<ClassManagerFietchera.ClientsParameter, string>>(folders.Count);
                                for (int j = 0; j < folders.Count; j++) {
                                    config.Storage[i].Value.clients.Add(new Dictionary<ClassManagerFietchera.ClientsParameter, string>());
                                    config.Storage[i].Value.clients[j].Add(ClassManagerFietchera.ClientsParameter.path, folders[j]);
                                }
                            } else {
                                config.Storage.RemoveAt(i);
                            }
                        } else
                            config.Storage.RemoveAt(i);
                        break;
                }
            }
            // The request is passed on only when at least one kind is left and the parent is a
            // frmReadFromMeter; with any other parent nothing happens.
            if (config.Storage.Count > 0) {
                if (this.Parent is frmReadFromMeter) {
                    (this.Parent as frmReadFromMeter).LoadReadDataControl(config);
                }
            } else {
                // When every kind was dropped, the user is told that nothing is selected and the
                // panel stays as it is.
                ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(this.FindForm(), _lang.ReadString("controlCustomReadConfig", "noSelectDataToRead", "noSelectDataToRead"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The read button is enabled while at least one visible group has its toggle checked;
        /// hidden groups never count, even if their toggle is checked.
        /// </summary>
        private void UpdateButtonReadCustom() {
            buttonReadCustom.Enabled = (((groupCients.Visible) && (buttonReadClients.Checked == ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked)) ||
                ((groupLogger.Visible) && (buttonReadLogger.Checked == ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked)) ||
                ((groupMemory.Visible) && (buttonReadMemory.Checked == ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked)) ||
                ((groupSnapShot.Visible) && (buttonReadSnapShot.Checked == ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked)));
        }

        /// <summary>
        /// Each header toggle enables or disables its group's panel to match its checked state,
        /// then refreshes the read button.
        /// </summary>
        private void buttonReadLogger_Click(object sender, EventArgs e) {
            groupLogger.Panel.Enabled = (buttonReadLogger.Checked == ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked);
            UpdateButtonReadCustom();
        }

        private void buttonReadMemory_Click(object sender, EventArgs e) {
            groupMemory.Panel.Enabled = (buttonReadMemory.Checked == ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked);
            UpdateButtonReadCustom();
        }

        private void buttonReadClients_Click(object sender, EventArgs e) {
            groupCients.Panel.Enabled = (buttonReadClients.Checked == ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked);
            UpdateButtonReadCustom();
        }

        private void buttonReadSnapShot_Click(object sender, EventArgs e) {
            groupSnapShot.Panel.Enabled = (buttonReadSnapShot.Checked == ComponentFactory.Krypton.Toolkit.ButtonCheckState.Checked);
            UpdateButtonReadCustom();
        }
        #endregion
    }
}
