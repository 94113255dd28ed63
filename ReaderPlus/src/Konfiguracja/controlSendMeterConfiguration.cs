/*
 * Sends a configuration to a meter and shows its progress on a page hosted in a dialog. For
 * MPI_530 and PQM702 the caller must call Start, which runs a background worker that hands control
 * back to the UI thread to build an XML file from the name lists in the result dictionary. For the
 * ES tester and PAT models, the constructor sends the file named under "File" at once. Both routes
 * go through StartSendingXML and SendingXML to the fetcher manager, which reports progress through
 * progressUpdate and the outcome through SendEnding. Success starts a three-second timer that sets
 * the host form's DialogResult to OK, and hiding the page stops that timer.
 */
namespace ReaderPlus.Konfiguracja
{
    using ComponentFactory.Krypton.Toolkit;
    using ReaderPlus.DostawcaDanych;
    using ReaderPlus.OdczytZMiernika;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Forms;

    internal class controlSendMeterConfiguration : baseControlReadFromMeter
    {
        private System.ComponentModel.IContainer components = null;
        private KryptonGroup kryptonGroup1;
        private TableLayoutPanel tableLayoutPanel1;
        private progressControlClass progresControl;
        private System.Windows.Forms.Timer timerClose;
        private ClassManagerFietchera.MeterDevice _meter;
        /// <summary>
        /// Holds the caller's data, read by key: "File" for the settings-file models, and the
        /// object and measuring-point lists for the XML models.
        /// </summary>
        private Dictionary<string, object> _result;
        private System.ComponentModel.BackgroundWorker worker;
        /// <summary>
        /// When non-empty, this path is sent instead of the freshly built or passed-in path.
        /// </summary>
        private string exitPath;
        /// <summary>
        /// Checked only after the XML is built; when true, nothing is sent and the outcome is
        /// reported as Cancel.
        /// </summary>
        private bool brekWithError;

        public controlSendMeterConfiguration()
        {
            this.InitializeComponent();
        }

        internal controlSendMeterConfiguration(KryptonManager managerKryptona, Lang lang, ClassManagerFietchera managerFietchera, ClassManagerFietchera.MeterDevice meter, Dictionary<string, object> result)
        {
            this.InitializeComponent();
            // The setup is skipped in the designer, where no manager, language or meter is passed
            // in.
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
            {
                this.kryptonManager = managerKryptona;
                this._meter = meter;
                this._result = result;
                this.BackColor = this.kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.PanelAlternate, PaletteState.Normal);
                this.tableLayoutPanel1.BackColor = this.kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlAlternate, PaletteState.Normal);
                this.telbetorFetcher = managerFietchera;
                this.lang = lang;
                this.lang.WczytajAutoDlaKontenera(this.Controls, false, "controlSendMeterConfiguration");
                // The title template's placeholders take the meter name (%1%), serial number (%2%)
                // and COM port name (%3%).
                this._titleLabel = this.lang.ReadString("controlSendMeterConfiguration", "labelTitle", "labelTitle").Replace("%1%", this._meter.MeterName).Replace("%2%", this._meter.serialNumber).Replace("%3%", this._meter.comPort.PortName);
                switch (this._meter.miernik)
                {
                    case Telbetor.MeterModel.MPI_530:
                    case Telbetor.MeterModel.PQM702:
                        this.progresControl.BackColor = System.Drawing.Color.White;
                        // Only the models whose configuration is compiled to XML get a worker,
                        // so Start does nothing for the others.
                        this.worker = new System.ComponentModel.BackgroundWorker();
                        break;

                    case Telbetor.MeterModel.ES_TESTERxS:
                    case Telbetor.MeterModel.ES_TESTERxiP:
                    case Telbetor.MeterModel.ES_TESTERxCP:
                    case Telbetor.MeterModel.PAT_800:
                    case Telbetor.MeterModel.PAT_800A:
                    case Telbetor.MeterModel.PAT_801:
                        // Only the models with a settings file send at once, straight from the constructor,
                        // using the file already named under "File"; the dictionary indexer throws
                        // if that key is absent.
                        this.StartSendingXML((string)this._result["File"]);
                        break;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.kryptonGroup1 = new KryptonGroup();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.progresControl = new progressControlClass();
			this.timerClose = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.kryptonGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonGroup1.Panel)).BeginInit();
			this.kryptonGroup1.Panel.SuspendLayout();
			this.kryptonGroup1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// kryptonGroup1
			// 
			this.kryptonGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kryptonGroup1.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlGroupBox;
			this.kryptonGroup1.Location = new System.Drawing.Point(0, 0);
			this.kryptonGroup1.Name = "kryptonGroup1";
			// 
			// kryptonGroup1.Panel
			// 
			this.kryptonGroup1.Panel.Controls.Add(this.tableLayoutPanel1);
			this.kryptonGroup1.Size = new System.Drawing.Size(555, 411);
			this.kryptonGroup1.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.progresControl, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 407F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 407F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(551, 407);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// progresControl
			// 
			this.progresControl.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.progresControl.AutoSize = true;
			this.progresControl.Location = new System.Drawing.Point(12, 147);
			this.progresControl.MinimumSize = new System.Drawing.Size(526, 0);
			this.progresControl.Name = "progresControl";
			this.progresControl.Size = new System.Drawing.Size(526, 112);
			this.progresControl.TabIndex = 0;
			// 
			// timerClose
			// 
			this.timerClose.Interval = 3000;
			this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
			// 
			// controlSendMeterConfiguration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.kryptonGroup1);
			this.Name = "controlSendMeterConfiguration";
			this.Size = new System.Drawing.Size(555, 411);
			((System.ComponentModel.ISupportInitialize)(this.kryptonGroup1.Panel)).EndInit();
			this.kryptonGroup1.Panel.ResumeLayout(false);
			this.kryptonGroup1.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonGroup1)).EndInit();
			this.kryptonGroup1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

        }

        public void Start()
        {
            if (this.worker != null)
            {
                // Removing the handler before adding it keeps exactly one subscription if Start is
                // called again, so one run builds the XML only once. A second call while the
                // worker is still busy makes RunWorkerAsync throw.
                this.worker.DoWork -= new System.ComponentModel.DoWorkEventHandler(this.StartCommpilingXML);
                this.worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.StartCommpilingXML);
                this.worker.RunWorkerAsync();
            }
        }

        private void StartCommpilingXML(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The worker's thread hands the work to the page's own thread, where the settings-file
            // models send too.
            this.Invoke(new MethodInvoker(delegate
            {
                this.progresControl.SetInfoState(this.lang.ReadStringFromValue("controlSendMeterConfiguration", "prepareXML", "Text", "prepareXML"), this.lang.ReadStringFromValue("controlSendMeterConfiguration", "prepareXML", "Text2", "prepareXML"), true, 2);
                // Pumps messages so the "prepare" text is painted before the compile blocks the UI
                // thread.
                System.Windows.Forms.Application.DoEvents();
                this.CompilingXML();
            }));
        }

        private void CompilingXML()
        {
            sendConfigurationXMLCreator _sender = new sendConfigurationXMLCreator();
            _sender.CreateMeter(this._meter);
            // Keys other than the two list types are ignored, as are values of any other type, so
            // an empty dictionary yields an XML with only the meter data.
            foreach (KeyValuePair<string, object> item in this._result)
            {
                if (item.Key == xmlTelbetorFietcherMPI530ConfigurationParser.typDanychObiekty)
                {
                    if (item.Value is List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)
                        _sender.SaveObiektList((List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)item.Value);
                }
                else if (item.Key == xmlTelbetorFietcherMPI530ConfigurationParser.typDanychPunktyPomiarowe)
                {
                    if (item.Value is List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)
                        _sender.SavePointNameList((List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList>)item.Value);
                }
            }
            _sender.Close();
            // The file path is read after Close and kept in a local, because the creator is
            // disposed and dropped on the next lines.
            string path = _sender.XMLFilePath;
            _sender.Dispose();
            _sender = null;
            System.GC.Collect();
            System.Windows.Forms.Application.DoEvents();
            // Together with the forced collection and message pump, this holds the UI thread for
            // at least half a second before the send begins.
            Thread.Sleep(500);
            if (this.brekWithError)
            {
                this.SendEnding((int)ClassManagerFietchera.OperacyjneMethody.Cancel);
                return;
            }

            this.StartSendingXML(path);
        }

        private void StartSendingXML(string path)
        {
            this.progresControl.SetInfoState(this.lang.ReadStringFromValue("controlSendMeterConfiguration", "sendXML", "Text", "sendXML"), this.lang.ReadStringFromValue("controlSendMeterConfiguration", "sendXML", "Text2", "sendXML"), true, 2);
            // Progress is reset before the transfer, so later progressUpdate calls start from an
            // empty bar.
            this.progresControl.SetProgresState(0, 100, 0);
            System.Windows.Forms.Application.DoEvents();
            this.SendingXML(path);
        }

        private void SendingXML(string path)
        {
            if (string.IsNullOrEmpty(this.exitPath))
            {
                // A true return means the transfer has started. The final result then arrives
                // later through the SendEnding callback, so nothing more is done here.
                if (this.telbetorFetcher.StartSendConfigurationToMeter(this._meter, path, new ClassManagerFietchera.eventReadProgres(this.progressUpdate), new ClassManagerFietchera.EndSendConfigurationToMeterEventHandler(this.SendEnding)))
                    return;
            }
            else if (this.telbetorFetcher.StartSendConfigurationToMeter(this._meter, this.exitPath, new ClassManagerFietchera.eventReadProgres(this.progressUpdate), new ClassManagerFietchera.EndSendConfigurationToMeterEventHandler(this.SendEnding)))
                return;

            // A refused start goes through the same reporting path as a failed transfer. It lands
            // in the default branch of SendEnding, which shows the fatal-error text with the
            // numeric code.
            this.SendEnding((int)ClassManagerFietchera.OperacyjneMethody.InternalError);
        }

        private void progressUpdate(int value)
        {
            this.progresControl.UpdateProgressBar(value);
        }

        /// <summary>
        /// Turns a numeric OperacyjneMethody result into the page's final state. Ok shows success
        /// and arms the close timer. Any other value shows the "sendCancel" heading plus a detail
        /// line chosen by the code.
        /// </summary>
        private void SendEnding(int result)
        {
            if (result == (int)ClassManagerFietchera.OperacyjneMethody.Ok)
            {
                this.progresControl.SetInfoState(this.lang.ReadStringFromValue("controlSendMeterConfiguration", "sendEndOK", "Text", "sendEndOK"), this.lang.ReadStringFromValue("controlSendMeterConfiguration", "sendEndOK", "Text2", "sendEndOK"), false, 1);
                this.timerClose.Start();
            }
            else
            {
                this.progresControl.SetInfoState(this.lang.ReadString("controlSendMeterConfiguration", "sendCancel", "sendCancel"), "", false, -1);
                switch (result)
                {
                    case (int)ClassManagerFietchera.OperacyjneMethody.NoConnection:
                    case (int)ClassManagerFietchera.OperacyjneMethody.NoResponse:
                        // For example, a NoResponse result shows the connection-error text with
                        // %1% replaced by the enum's numeric value.
                        this.progresControl.SetErrorInfo(this.lang.ReadString("controlSendMeterConfiguration", "sendErrorConnection", "sendErrorConnection").Replace("%1%", result.ToString()));
                        break;

                    case (int)ClassManagerFietchera.OperacyjneMethody.Cancel:
                        this.progresControl.SetErrorInfo(this.lang.ReadString("controlSendMeterConfiguration", "sendCancel", "sendCancel"));
                        break;

                    case (int)ClassManagerFietchera.OperacyjneMethody.PortNotSet:
                        this.progresControl.SetErrorInfo(this.lang.ReadString("controlSendMeterConfiguration", "sendErrorParametr", "sendErrorParametr"));
                        break;

                    default:
                        // This branch covers any unlisted code, including the InternalError raised
                        // when the send could not start.
                        this.progresControl.SetErrorInfo(this.lang.ReadString("controlSendMeterConfiguration", "readErrorFatalError", "readErrorFatalError").Replace("%1%", result.ToString()));
                        break;
                }
            }
        }
        internal override void isHidding()
        {
            base.isHidding();
            // Stopping the timer here keeps a page that is no longer shown from closing the dialog
            // three seconds after a success.
            timerClose.Stop();
        }
        private void timerClose_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so the tick fires only once per success.
            this.timerClose.Stop();
            Form form = this.FindForm();
            // Setting DialogResult closes a form shown with ShowDialog. If the page has no parent
            // form, the tick does nothing.
            if (form != null)
                form.DialogResult = System.Windows.Forms.DialogResult.OK;
        }  
    }
}
