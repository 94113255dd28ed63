/*
 * A user control that shows two lists of names, object names and test-point names, taken from a
 * caller's result dictionary. The user can add, edit and delete entries, and save or load the
 * selected list as a text file. On send, both lists are packed back into that same dictionary and
 * handed to the next step. The constructor stores the manager, meter, language and dictionary,
 * applies palette colours and text, then PrepareData binds each grid directly to its list. From
 * then on, the grid handlers change those lists in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ReaderPlus.Konfiguracja
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ReaderPlus.DostawcaDanych;
    using ReaderPlus.OdczytZMiernika;

    partial class controlConfigurationMPI530 : baseControlReadFromMeter
    {
        #region Zmienne prywatne
        /// <summary>
        /// Meter passed through to the send step; its serial number and port name also go into the
        /// title text.
        /// </summary>
        private ClassManagerFietchera.MeterDevice _meter;
        /// <summary>
        /// Dictionary owned by the caller, keyed by the parser's type constants; PrepareData reads
        /// it and buttonSend_Click clears and refills it.
        /// </summary>
        private Dictionary<string, object> _result;
        #endregion

        /// <summary>
        /// Only builds the child controls; _meter, _result and the language stay unset, so no grid
        /// is bound.
        /// </summary>
        public controlConfigurationMPI530()
        {
            InitializeComponent();
        }

        #region Zmienne wewnętrzne
        /// <summary>
        /// The order matters: kryptonManager must be set before the colour lines, and lang and
        /// _meter before the title and PrepareData, which read from them.
        /// </summary>
        internal controlConfigurationMPI530(ComponentFactory.Krypton.Toolkit.KryptonManager managerKryptona, Lang lang, ClassManagerFietchera managerFietchera, ClassManagerFietchera.MeterDevice meter, Dictionary<string, object> result)
        {
            InitializeComponent();
            // In the designer the arguments carry no real data, so setup stops after the controls
            // are built.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            kryptonManager = managerKryptona;
            _meter = meter;
            _result = result;
            this.BackColor = kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.GridBackgroundList, PaletteState.Normal);
            tableLayoutPanel1.BackColor = tableLayoutPanel2.BackColor = tableLayoutPanel3.BackColor = kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlClient, PaletteState.Normal);
            telbetorFetcher = managerFietchera;
            this.lang = lang;
            lang.WczytajAutoDlaKontenera(this.Controls, false, "controlConfigurationMPI530");
            // The localised title template gets %1% replaced by the meter's serial number and %2%
            // by its port name, e.g. serial 123 on COM3 fills those two spots.
            _titleLabel = lang.ReadString("controlConfigurationMPI530", "labelTitle", "labelTitle").Replace("%1%", _meter.serialNumber).Replace("%2%", _meter.comPort.PortName);
            PrepareData();
        }

        /// <summary>
        /// The designer creates the save and load buttons hidden; a host calls this to offer file
        /// import and export.
        /// </summary>
        internal void ShowFileOptions()
        {
            buttonSave.Visible = true;
            buttonLoad.Visible = true;
        }

        /// <summary>
        /// For each of the two known keys whose value is a List&lt;NameList&gt;, adds one text
        /// column bound to the Text property and binds the caller's list itself as DataSource, so
        /// grid edits land in that list. Other keys, or values of another type, are skipped and
        /// leave that grid with no column or data. The test-point page is set visible only when its
        /// list is present.
        /// </summary>
        private void PrepareData()
        {
            foreach (KeyValuePair<string, object> data in _result)
                if (data.Key == xmlTelbetorFietcherMPI530ConfigurationParser.typDanychObiekty)
                {
                    if (data.Value is List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)
                    {
                        // With auto-generation off, only the single Text column appears, not every
                        // public property of NameList.
                        dataGridViewObiects.AutoGenerateColumns = false;
                        DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                        col.Name = "Text";
                        col.DataPropertyName = "Text";
                        col.HeaderText = lang.ReadString("controlConfigurationMPI530", "columnText", "columnText");
                        dataGridViewObiects.Columns.Add(col);

                        dataGridViewObiects.DataSource = (List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)data.Value;
                    }
                }
                else if (data.Key == xmlTelbetorFietcherMPI530ConfigurationParser.typDanychPunktyPomiarowe)
                {
                    if (data.Value is List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)
                    {
                        dataGridViewPointName.AutoGenerateColumns = false;
                        DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                        col.Name = "Text";
                        col.DataPropertyName = "Text";
                        col.HeaderText = lang.ReadString("controlConfigurationMPI530", "columnText", "columnText");
                        dataGridViewPointName.Columns.Add(col);

                        dataGridViewPointName.DataSource = (List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)data.Value;
                        pageTestPointName.Visible = true;
                    }
                }
        }

        /// <summary>
        /// Disables the navigator so the lists can't be edited further, then rebuilds _result from
        /// whatever each grid is bound to, which may be a list loaded from file rather than the
        /// original one.
        /// </summary>
        private void buttonSend_Click(object sender, EventArgs e)
        {
            kryptonNavigator1.Enabled = false;
            // Dictionary.Add throws on a key that already exists, and both keys usually are
            // present from the caller, so the dictionary is emptied first.
            _result.Clear();
            _result.Add(xmlTelbetorFietcherMPI530ConfigurationParser.typDanychObiekty, (List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)dataGridViewObiects.DataSource);
            _result.Add(xmlTelbetorFietcherMPI530ConfigurationParser.typDanychPunktyPomiarowe, (List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)dataGridViewPointName.DataSource);
            OpenSendControl(_result);
        }

        /// <summary>
        /// Chooses the next step by the type of the hosting form: a configuration form gets a new
        /// send control added and started, a read-from-meter form loads its own send view with
        /// _meter and _result. Any other host gets nothing.
        /// </summary>
        private void OpenSendControl(Dictionary<string, object> result)
        {
            if (FindForm() is frmKonfiguracja)
            {
                var tmpControl = new controlSendMeterConfiguration(kryptonManager, lang, telbetorFetcher, _meter, result);
                ((frmKonfiguracja)Parent.FindForm()).AddControl(tmpControl);
                tmpControl.Start();
            }
            else if (FindForm() is OdczytZMiernika.frmReadFromMeter)
            {
                ((OdczytZMiernika.frmReadFromMeter)FindForm()).LoadSendConfigurationMPI530form(_meter, _result);
            }
        }
        #endregion

        #region Nazwy obiektów
        /// <summary>
        /// Appends an empty NameList to the bound list and rebinds. A plain List&lt;T&gt; raises no
        /// change events, so setting DataSource to null and back is what makes the grid show the
        /// new row. Then it selects that row's cell in the first displayed column and opens the
        /// editor so the name can be typed at once.
        /// </summary>
        private void buttonAddObiectName_Click(object sender, EventArgs e)
        {
            if (dataGridViewObiects.DataSource is List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)
            {
                dataGridViewObiects.SuspendLayout();
                List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList> _tmp = (List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)dataGridViewObiects.DataSource;
                _tmp.Add(new xmlTelbetorFietcherMPI530ConfigurationParser.NameList() { });
                dataGridViewObiects.DataSource = null;
                dataGridViewObiects.DataSource = _tmp;

                dataGridViewObiects.CurrentCell = dataGridViewObiects.Rows[dataGridViewObiects.Rows.Count - 1].Cells[dataGridViewObiects.FirstDisplayedCell.ColumnIndex];
                dataGridViewObiects.CurrentCell.Selected = true;
                dataGridViewObiects.BeginEdit(true);
                dataGridViewObiects.ResumeLayout();
            }
        }

        /// <summary>
        /// Opens the editor on the selected cell; does nothing when no cell is current.
        /// </summary>
        private void buttonEditObiectName_Click(object sender, EventArgs e)
        {
            if (dataGridViewObiects.CurrentCell != null)
                dataGridViewObiects.BeginEdit(true);
        }

        /// <summary>
        /// Removes the list item at the current row, rebinds, then clamps the selection. Example: 3
        /// rows, delete index 2 → RowCount 2 → rowId becomes 1, the new last row. If the list
        /// becomes empty, rowId is -1 and nothing is selected.
        /// </summary>
        private void buttonDeleteObuectName_Click(object sender, EventArgs e)
        {
            if (dataGridViewObiects.CurrentCell != null && dataGridViewObiects.DataSource is List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)
            {
                int rowId = dataGridViewObiects.CurrentCell.RowIndex;
                dataGridViewObiects.SuspendLayout();
                List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList> _tmp = (List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)dataGridViewObiects.DataSource;
                _tmp.RemoveAt(rowId);
                dataGridViewObiects.DataSource = null;
                dataGridViewObiects.DataSource = _tmp;
                if (rowId > dataGridViewObiects.RowCount - 1)
                    rowId = dataGridViewObiects.RowCount - 1;
                if (rowId > -1)
                {
                    dataGridViewObiects.CurrentCell = dataGridViewObiects.Rows[rowId].Cells[dataGridViewObiects.FirstDisplayedCell.ColumnIndex];
                    dataGridViewObiects.CurrentCell.Selected = true;
                }
                dataGridViewObiects.ResumeLayout();
            }
        }
        #endregion

        #region Punkty badawcze
        /// <summary>
        /// Same add steps as the object-name handler, applied to the test-point grid.
        /// </summary>
        private void buttonAddPointName_Click(object sender, EventArgs e)
        {
            if (dataGridViewPointName.DataSource is List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)
            {
                dataGridViewPointName.SuspendLayout();
                List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList> _tmp = (List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)dataGridViewPointName.DataSource;
                _tmp.Add(new xmlTelbetorFietcherMPI530ConfigurationParser.NameList() { });
                dataGridViewPointName.DataSource = null;
                dataGridViewPointName.DataSource = _tmp;

                dataGridViewPointName.CurrentCell = dataGridViewPointName.Rows[dataGridViewPointName.Rows.Count - 1].Cells[dataGridViewPointName.FirstDisplayedCell.ColumnIndex];
                dataGridViewPointName.CurrentCell.Selected = true;
                dataGridViewPointName.BeginEdit(true);
                dataGridViewPointName.ResumeLayout();
            }
        }

        private void editPointName_Click(object sender, EventArgs e)
        {
            if (dataGridViewPointName.CurrentCell != null)
                dataGridViewPointName.BeginEdit(true);
        }

        /// <summary>
        /// Same delete-and-clamp steps as the object-name handler, applied to the test-point grid.
        /// </summary>
        private void buttonDeletePointName_Click(object sender, EventArgs e)
        {
            if (dataGridViewPointName.CurrentCell != null && dataGridViewPointName.DataSource is List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)
            {
                int rowId = dataGridViewPointName.CurrentCell.RowIndex;
                dataGridViewPointName.SuspendLayout();
                List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList> _tmp = (List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)dataGridViewPointName.DataSource;
                _tmp.RemoveAt(rowId);
                dataGridViewPointName.DataSource = null;
                dataGridViewPointName.DataSource = _tmp;
                if (rowId > dataGridViewPointName.RowCount - 1)
                    rowId = dataGridViewPointName.RowCount - 1;
                if (rowId > -1)
                {
                    dataGridViewPointName.CurrentCell = dataGridViewPointName.Rows[rowId].Cells[dataGridViewPointName.FirstDisplayedCell.ColumnIndex];
                    dataGridViewPointName.CurrentCell.Selected = true;
                }
                dataGridViewPointName.ResumeLayout();
            }
        }
        #endregion

        #region Operacje na plikach konfiguracja
        /// <summary>
        /// Writes the list on the selected page to the chosen file, one Text value per line. The
        /// suggested file name is the page's tab text. If the selected page is neither known page,
        /// it returns without writing.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = lang.ReadString("controlConfigurationMPI530", "fileTxtFilter", "fileTxtFilter");
            saveFileDialog.FileName = kryptonNavigator1.SelectedPage.Text;

            if (saveFileDialog.ShowDialog(FindForm()) == DialogResult.OK)
            {
                IList<xmlTelbetorFietcherMPI530ConfigurationParser.NameList> lista = null;
                if (kryptonNavigator1.SelectedPage == pageTestPointName)
                    lista = (List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)dataGridViewPointName.DataSource;
                else if (kryptonNavigator1.SelectedPage == pageObictName)
                    lista = (List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)dataGridViewObiects.DataSource;
                else
                    return;
                var sw = new System.IO.StreamWriter(saveFileDialog.FileName);
                try
                {
                    for (int i = 0; i < lista.Count; i++)
                        sw.WriteLine(lista[i].Text);
                }
                finally
                {
                    // Closing in finally releases the file even when a write throws partway
                    // through.
                    sw.Close();
                }
                sw.Dispose();
                sw = null;
            }
        }

        /// <summary>
        /// Reads the chosen file line by line into a new list and binds it to the grid of the
        /// selected page. This replaces the list rather than merging into it. The caller's original
        /// list is left untouched, and the new one only reaches _result when Send rebuilds the
        /// dictionary from the grids.
        /// </summary>
        private void buttonLoad_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = lang.ReadString("controlConfigurationMPI530", "fileTxtFilter", "fileTxtFilter");
            openFileDialog.FileName = kryptonNavigator1.SelectedPage.Text;

            if (openFileDialog.ShowDialog(FindForm()) == DialogResult.OK)
            {
                var _lista = new List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>();
                var sr = new System.IO.StreamReader(openFileDialog.FileName);
                while (true)
                {
                    var _tmp = new xmlTelbetorFietcherMPI530ConfigurationParser.NameList();
                    _tmp.Text = sr.ReadLine();
                    // Each item's nr is its zero-based line position, e.g. lines "A" and "B" give
                    // nr 0 and 1. The end-of-file item also gets a number, but the null check
                    // below discards it.
                    _tmp.nr = _lista.Count;
                    if (_tmp.Text == null)
                        break;
                    _lista.Add(_tmp);
                }
                sr.Close();
                sr.Dispose();
                sr = null;
                if (kryptonNavigator1.SelectedPage == pageTestPointName)
                    dataGridViewPointName.DataSource = _lista;
                else if (kryptonNavigator1.SelectedPage == pageObictName)
                    dataGridViewObiects.DataSource = _lista;
            }
        }
        #endregion
    }
}
