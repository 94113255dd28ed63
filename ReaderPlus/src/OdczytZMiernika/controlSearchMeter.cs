/*
 * Runs a chain of asynchronous steps: each step starts through the fetcher with a callback to the
 * next handler, going from search to listing, connection test, optional PIN, memory or
 * configuration analysis and finally a hand-off to the owning frmReadFromMeter. The MeterDevice
 * travels between steps in the checked button's Tag, and the later callbacks read it back from
 * there instead of receiving it. When a start call returns false or throws, the matching end
 * handler is called directly with nulls, so failures are reported in one place. Controls are
 * locked while a meter is processed, and Unlock restores them on failure or when the page is shown
 * again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Telbetor;

namespace ReaderPlus.OdczytZMiernika
{
    /// <summary>
    /// First page of the read dialog: searches the ports (all, or one) for meters (any, or one
    /// model), lists them, tests the connection to the one clicked, asks for its PIN where it
    /// wants one and analyses its memory, then opens the choice of what to read. A meter that
    /// holds only its configuration opens its configuration editor instead.
    /// </summary>
    internal class controlSearchMeter : baseControlReadFromMeter
    {
        /// <summary>
        /// Text is rebuilt once a second by timer1 with the current port count.
        /// </summary>
        private readonly KryptonLabel labelCOMCount = new KryptonLabel { Tag = "labelCOMCount", Name = "labelCOMCount" };
        private readonly KryptonLabel labelMeterModel = new KryptonLabel { Tag = "labelMeterModel", Name = "labelMeterModel", Text = "labelMeterModel" };
        private readonly KryptonComboBox comboBoxMeterModel = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200, Name = "comboBoxMeterModel" };
        private readonly KryptonComboBox comboBoxComPort = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200, Name = "comboBoxComPort" };
        private readonly KryptonButton buttonStartSearch = new KryptonButton { Tag = "buttonStartSearch", Name = "buttonStartSearch", Text = "buttonStartSearch", AutoSize = true };
        private readonly KryptonLabel labelFoundedMeter = new KryptonLabel { Tag = "labelFoundedMeter", Name = "labelFoundedMeter", Text = "labelFoundedMeter" };
        private readonly FlowLayoutPanel foundListPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, Name = "foundListPanel" };
        /// <summary>
        /// Status panel filled by SetState; hidden until the first search or test.
        /// </summary>
        private readonly progressControlClass groupSearching = new progressControlClass { Visible = false, Name = "groupSearching" };
        /// <summary>
        /// Groups the found meters' buttons so at most one is checked; a change of the checked
        /// button starts the connection test.
        /// </summary>
        private readonly KryptonCheckSet checkMeterButton = new KryptonCheckSet();
        /// <summary>
        /// Icons keyed by meter name; cleared at the start of every search together with the
        /// buttons that use them.
        /// </summary>
        private readonly ImageList meterIconList = new ImageList { ImageSize = new Size(32, 32), ColorDepth = ColorDepth.Depth32Bit };
        /// <summary>
        /// Polls the port count once a second; enabled only while the page is visible.
        /// </summary>
        private readonly Timer timer1 = new Timer { Interval = 1000 };
        /// <summary>
        /// Overwritten with localized text in the constructor and used as the name of the Auto
        /// model entry.
        /// </summary>
        private string autoText = "Auto";

        /// <summary>
        /// Builds no controls and wires no events; only the three-argument constructor lays out and
        /// connects the page.
        /// </summary>
        public controlSearchMeter() { }

        public controlSearchMeter(KryptonManager manager, Lang lang, ClassManagerFietchera managerFietchera)
        {
            kryptonManager = manager;
            this.lang = lang;
            telbetorFetcher = managerFietchera;
            BackColor = manager.GlobalPalette.GetBackColor1(PaletteBackStyle.FormClient, PaletteState.Normal);
            foundListPanel.BackColor = manager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlClient, PaletteState.Normal);

            FlowLayoutPanel searchBar = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            searchBar.Controls.AddRange(new Control[] { labelMeterModel, comboBoxMeterModel, comboBoxComPort, buttonStartSearch });
            // Four rows sized to their content, and a last row that takes all remaining height for
            // the list of found meters.
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 5 };
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            layout.Controls.Add(labelCOMCount, 0, 0);
            layout.Controls.Add(searchBar, 0, 1);
            layout.Controls.Add(groupSearching, 0, 2);
            layout.Controls.Add(labelFoundedMeter, 0, 3);
            layout.Controls.Add(foundListPanel, 0, 4);
            Controls.Add(layout);

            lang.WczytajAutoDlaKontenera(Controls, false, "controlSearchMeter");
            _titleLabel = lang.ReadString("controlSearchMeter", "labelTitle", "labelTitle");
            autoText = lang.ReadString("controlSearchMeter", "comPortAuto", "comPortAuto");

            List<ClassManagerFietchera.ModelMiernika> models = managerFietchera.SubportedMeters();
            // Sorted before Auto is inserted, so Auto stays at index 0 and becomes the default
            // selection below.
            models.Sort();
            models.Insert(0, new ClassManagerFietchera.ModelMiernika { id = MeterModel.AUTO, nazwa = autoText });
            comboBoxMeterModel.Items.AddRange(models.ToArray());
            comboBoxMeterModel.SelectedIndex = 0;
            List<ClassManagerFietchera.ComPort> ports = managerFietchera.GetCOMPortToSearch();
            // Auto port entry placed first and selected by default, like the Auto model.
            ports.Insert(0, new ClassManagerFietchera.ComPort("Auto", lang.ReadString("controlSearchMeter", "comPortAutoInfo", "comPortAutoInfo")));
            comboBoxComPort.Items.AddRange(ports.ToArray());
            comboBoxComPort.SelectedIndex = 0;

            buttonStartSearch.Click += buttonStartSearch_Click;
            checkMeterButton.CheckedButtonChanged += checkMeterButton_CheckedButtonChanged;
            timer1.Tick += delegate { DetectCOMPortCount(); };
            VisibleChanged += delegate { timer1.Enabled = Visible; };
            // Called once here so the label has text before the first timer tick.
            DetectCOMPortCount();
        }

        /// <summary>
        /// Replaces the placeholders %1% to %12% with localized names, where %i% maps to keys[i-1];
        /// for example "%3%" becomes the text read for "cellsCount", or the key itself when no text
        /// is found.
        /// </summary>
        private string ParseMeterInfo(string info)
        {
            string[] keys = { "port", "serialNumber", "cellsCount", "bankCount", "treeMemoryType", "noSubborted", "softVersion", "softNotSubport", "containsLogger", "connectionOn", "connectionOff", "containsSnapShot" };
            for (int i = keys.Length; i > 0; i--)
                info = info.Replace("%" + i + "%", lang.ReadString("meterInformation", keys[i - 1], keys[i - 1]));
            return info;
        }

        private void DetectCOMPortCount()
        {
            // The %1% in the localized template is replaced by the number of ports the fetcher
            // reports right now.
            labelCOMCount.Text = lang.ReadString("controlSearchMeter", "labelCOMCount", "labelCOMCount").Replace("%1%", telbetorFetcher.COMPortCount().ToString());
        }

        /// <summary>
        /// One key selects both lines of the status text, read as its "Text" and "Text2" values.
        /// With a meter, %1% becomes its name and %2% its port. Callers pass state -1 with error
        /// keys, 0 when nothing was found or the connection failed, 1 on success and 2 while busy
        /// or warning.
        /// </summary>
        private void SetState(string key, bool busy, int state, ClassManagerFietchera.MeterDevice meter)
        {
            string text2 = lang.ReadStringFromValue("controlSearchMeter", key, "Text2", key);
            if (meter != null) text2 = text2.Replace("%1%", meter.MeterName).Replace("%2%", meter.comPort.PortName);
            groupSearching.SetInfoState(lang.ReadStringFromValue("controlSearchMeter", key, "Text", key), text2, busy, state);
            groupSearching.Visible = true;
        }

        /// <summary>
        /// Reverses the locking done when a meter is clicked, so another meter can be chosen or a
        /// new search started.
        /// </summary>
        private void Unlock()
        {
            foundListPanel.Enabled = true;
            buttonStartSearch.Enabled = true;
            checkMeterButton.AllowUncheck = true;
            Cursor = Cursors.Default;
        }

        private void buttonStartSearch_Click(object sender, EventArgs e)
        {
            buttonStartSearch.Enabled = false;
            SetState("labelSearching", true, 2, null);
            // Empties the previous results; disposing a control removes it from the panel, so the
            // while loop ends when the panel is empty.
            checkMeterButton.CheckButtons.Clear();
            while (foundListPanel.Controls.Count > 0) foundListPanel.Controls[0].Dispose();
            foundListPanel.Controls.Clear();
            meterIconList.Images.Clear();
            MeterModel model = ((ClassManagerFietchera.ModelMiernika)comboBoxMeterModel.SelectedItem).id;
            // FindStart returning false means no search runs, so EndFind is called at once with
            // null to show the error and re-enable the button.
            if (!telbetorFetcher.FindStart(EndFind, model, (ClassManagerFietchera.ComPort)comboBoxComPort.SelectedItem))
                EndFind(null, null);
        }

        private void EndFind(object sender, List<ClassManagerFietchera.MeterDevice> e)
        {
            // A null list means the search failed; an empty list means it finished and found
            // nothing.
            if (e == null)
                SetState("labelSearchingError", false, -1, null);
            else if (e.Count == 0)
                SetState("labelSearchingNoFound", false, 0, null);
            else
            {
                SetState("labelSearchingFound", false, 1, null);
                // SetState was called without a meter, so %1% is still in the second line and is
                // filled here with the count; for example 3 meters gives "3".
                groupSearching.SetInfoState(groupSearching.Text, groupSearching.Text2.Replace("%1%", e.Count.ToString()), false, 1);
                foreach (ClassManagerFietchera.MeterDevice meter in e)
                {
                    KryptonCheckButton button = new KryptonCheckButton { AutoSize = true, Tag = meter, ButtonStyle = ButtonStyle.Standalone };
                    button.Values.Text = meter.MeterName;
                    button.Values.ExtraText = ParseMeterInfo(meter.meterFullInfo);
                    // Tries an icon named after the meter and falls back to the generic meter icon
                    // when none is found.
                    Image image = Zasoby.LoadImage("ReaderPlus.Image.MeterIcon.Size_32." + meter.MeterName + "-32.png") ?? Zasoby.LoadImage("ReaderPlus.Image.MeterIcon.Size_32.meter-32.png");
                    meterIconList.Images.Add(meter.MeterName, image);
                    button.Values.Image = meterIconList.Images[meter.MeterName];
                    checkMeterButton.CheckButtons.Add(button);
                    foundListPanel.Controls.Add(button);
                }
            }
            buttonStartSearch.Enabled = true;
        }

        private void checkMeterButton_CheckedButtonChanged(object sender, EventArgs e)
        {
            // The event also fires when the button is unchecked; the null and type checks ignore
            // that case.
            if (checkMeterButton.CheckedButton != null && checkMeterButton.CheckedButton.Tag is ClassManagerFietchera.MeterDevice meter)
            {
                Cursor = Cursors.WaitCursor;
                foundListPanel.Enabled = false;
                buttonStartSearch.Enabled = false;
                SetState("testingConnectio", true, 2, meter);
                try
                {
                    // True means the test has started and EndTestConnection will be called later;
                    // false or an exception falls through to the direct null call below.
                    if (telbetorFetcher.TestMeterConnection(meter, EndTestConnection)) return;
                }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                }
                EndTestConnection(null, null);
            }
        }

        private void EndTestConnection(object sender, ClassManagerFietchera.TestConnectionResult result)
        {
            // The meter is read again from the checked button, so a missing selection is handled
            // like a failed test.
            ClassManagerFietchera.MeterDevice meter = checkMeterButton.CheckedButton?.Tag as ClassManagerFietchera.MeterDevice;
            if (result == null || meter == null)
            {
                SetState("labelSearchingError", false, -1, null);
                Unlock();
                return;
            }
            // Stored before any branch, so every outcome keeps the version the meter reported.
            meter.softVersion = result.softVersion;
            if (!result.connectionIsOK)
            {
                SetState("testingConnectioBad", false, 0, meter);
                meter.connectionTest = ClassManagerFietchera.EnableState.NoOK;
            }
            else if (result.errorID == ErrorID.ErrorMeterSoftOld || !meter.softVersionIsSubbported)
            {
                // The connection works but the software is too old or not supported; this is shown
                // as a warning, and the meter is marked NoOK so it is not analysed.
                SetState("testingConnectioOK_Worning", false, 2, meter);
                groupSearching.SetErrorInfo(lang.ReadString("controlSearchMeter", "meterSoftIsOld", "meterSoftIsOld"));
                meter.connectionTest = ClassManagerFietchera.EnableState.NoOK;
            }
            else
            {
                meter.connectionTest = ClassManagerFietchera.EnableState.OK;
                checkMeterButton.CheckedButton.Values.ExtraText = ParseMeterInfo(meter.meterFullInfo);
                // Only this branch goes on; returning skips Unlock, so the controls stay locked
                // during the analysis.
                RunAnalise(meter);
                return;
            }
            checkMeterButton.CheckedButton.Values.ExtraText = ParseMeterInfo(meter.meterFullInfo);
            Unlock();
        }

        private void RunAnalise(ClassManagerFietchera.MeterDevice meter)
        {
            // A null PIN, for example from a cancelled prompt, stops here with the error state and
            // unlocks the page.
            if (meter.PinRequired)
            {
                meter.Pin = ((frmReadFromMeter)FindForm()).GetPin(meter.MeterName, meter.serialNumber, FindForm());
                if (meter.Pin == null)
                {
                    SetState("labelSearchingError", false, -1, null);
                    Unlock();
                    return;
                }
            }
            SetState("analising", true, 2, meter);
            bool started;
            // Only a meter whose sole memory type is Configuration gets the configuration
            // analysis; every other meter gets the memory analysis.
            if (meter.MemoryType.Count == 1 && meter.MemoryType[0] == MemoryType.Configuration)
                started = telbetorFetcher.AnalisingMeterConfiguration(meter, EndAnalisingConfiguration);
            else
                started = telbetorFetcher.AnalisingMeterMemory(meter, EndAnalisingMemory);
            // When neither analysis starts, the memory callback is called with nulls even for the
            // configuration case, because both callbacks report failure through AnaliseSucceeded.
            if (!started)
                EndAnalisingMemory(null, null, null);
        }

        /// <summary>
        /// Shared check for both analysis callbacks. A null result or no checked meter shows the
        /// error and unlocks the page. Otherwise it shows success and resets the cursor, but the
        /// list and search button stay disabled while the form loads the next control.
        /// </summary>
        private bool AnaliseSucceeded(object result, out ClassManagerFietchera.MeterDevice meter)
        {
            meter = checkMeterButton.CheckedButton?.Tag as ClassManagerFietchera.MeterDevice;
            if (result == null || meter == null)
            {
                SetState("labelSearchingError", false, -1, null);
                Unlock();
                return false;
            }
            SetState("analisingMeterOK", false, 1, meter);
            Cursor = Cursors.Default;
            return true;
        }

        private void EndAnalisingMemory(object sender, List<KeyValuePair<MemoryType, ClassManagerFietchera.AnalisingMemoryMeterResult>> result, object error)
        {
            if (!AnaliseSucceeded(result, out ClassManagerFietchera.MeterDevice meter)) return;
            // The analysis result goes to the next step as Storage, with SaveAsNewFile set.
            ClassManagerFietchera.readConfigClass readConfig = new ClassManagerFietchera.readConfigClass { Meter = meter, SaveAsNewFile = true, Storage = result };
            ((frmReadFromMeter)FindForm()).LoadConfigReadDataControl(readConfig);
        }

        private void EndAnalisingConfiguration(object sender, Dictionary<string, object> result)
        {
            // A configuration result that contains an "Error" key counts as a failure, just like a
            // null result.
            if (result != null && result.ContainsKey("Error")) result = null;
            if (!AnaliseSucceeded(result, out ClassManagerFietchera.MeterDevice meter)) return;
            // MPI_530 opens its own configuration form; every other model opens the PAT80X form.
            if (meter.miernik == MeterModel.MPI_530)
                ((frmReadFromMeter)FindForm()).LoadConfigurationMPI530form(meter, result);
            else
                ((frmReadFromMeter)FindForm()).LoadConfigurationPAT80Xform(meter, result);
        }

        internal override void isShowing()
        {
            base.isShowing();
            // Unlocks the page and restarts the port polling when the page is shown again.
            Unlock();
            timer1.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is not part of Controls, so it is disposed here explicitly.
            if (disposing) timer1.Dispose();
            base.Dispose(disposing);
        }
    }
}
