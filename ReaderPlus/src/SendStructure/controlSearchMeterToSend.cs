/*
 * A WinForms control that scans serial ports for meters and lists each meter it finds as a toggle
 * button. Choosing a meter runs a chain of steps: a connection test, then a memory analysis, and
 * then the result is handed to a new control in the enclosing frmSender. Control moves through
 * paired start and end methods: buttonStartSearch_Click and _managerFietchera_onEndFind,
 * RunTestConnection and EndTestConnection, RunReadConfiguration and EndAnalisingMeter. Each end
 * method runs as a callback from ClassManagerFietchera, or is called directly with nulls if its
 * step fails to start. While a step runs, the control stops timer1 and disables the start button.
 * groupSearching shows the status of every step, and timer1 refreshes the COM port count once a
 * second while the control is visible.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ReaderPlus.OdczytZMiernika;
using static ReaderPlus.OdczytZMiernika.ClassManagerFietchera;

namespace ReaderPlus.SendStructure {
	/// <summary>
	/// The constructor sets the inherited titleText to the localized title. All string lookups in
	/// this class use the "controlSearchMeter" section, not the class name.
	/// </summary>
	internal class controlSearchMeterToSend : baseControlSendToMeter
    {
        private System.ComponentModel.IContainer components;
        private KryptonGroup kryptonGroup1;
        private TableLayoutPanel tableLayoutPanel1;
        private KryptonLabel labelCOMCount;
        private KryptonButton buttonStartSearch;
        private KryptonLabel labelFoundedMeter;
        private KryptonGroup kryptonGroup2;
        private FlowLayoutPanel foundListPanel;
        private Timer timer1;
        private ImageList meterIconList;
        private progressControlClass groupSearching;
        private KryptonCheckSet checkMeterButton;
        private Lang _lang;

        private ClassManagerFietchera _managerFietchera;
        private KryptonManager _kryptonManager;

        /// <summary>
        /// These are the name and info of the ComPort passed to FindStart together with
        /// MeterModel.AUTO. They are fixed strings and are never localized.
        /// </summary>
        private string autoText = "Auto";
        private string autoTextInfo = "";

        /// <summary>
        /// This constructor only builds the child controls. The palette, language and manager
        /// fields stay null, and the timer is not started.
        /// </summary>
        public controlSearchMeterToSend() {
			this.InitializeComponent();
		}

		public controlSearchMeterToSend(KryptonManager managerKryptona, Lang lang, ClassManagerFietchera managerFietchera) {
			this.InitializeComponent();
			// At design time the palette colours, localization and timer setup are skipped, so the
			// control can be built without these services.
			if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime) {
				this._kryptonManager = managerKryptona;
				base.BackColor = this._kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.FormClient, PaletteState.Normal);
				this.tableLayoutPanel1.BackColor = this._kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlClient, PaletteState.Normal);
				this.groupSearching.BackColor = tableLayoutPanel1.BackColor;
				this.foundListPanel.BackColor = this._kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlClient, PaletteState.Normal);

				this._managerFietchera = managerFietchera;
				this._lang = lang;
				this._lang.WczytajAutoDlaKontenera(base.Controls, false, "controlSearchMeter");
				base.titleText = this._lang.ReadString("controlSearchMeter", "labelTitle", "labelTitle");
				// The label is filled right away, so it does not wait the 1000 ms interval for the
				// first tick.
				this.DetectCOMPortCount();
				this.timer1.Start();
			}
		}

		protected override void DestroyHandle()
		{
			base.DestroyHandle();
		}
		#region Lang
		/// <summary>
		/// Fills the placeholders %1% to %12% with localized words from the "meterInformation"
		/// section. "%10%" to "%12%" do not contain the text "%1%", so the order of the Replace
		/// calls does not change the result. For example, "%1%: COM3" becomes the localized word
		/// for port followed by ": COM3".
		/// </summary>
		private string ParseMeterInfo(string info) {
            return info
                .Replace("%1%", _lang.ReadString("meterInformation", "port", "port"))
                .Replace("%2%", _lang.ReadString("meterInformation", "serialNumber", "serialNumber"))
                .Replace("%3%", _lang.ReadString("meterInformation", "cellsCount", "cellsCount"))
                .Replace("%4%", _lang.ReadString("meterInformation", "bankCount", "bankCount"))
                .Replace("%5%", _lang.ReadString("meterInformation", "treeMemoryType", "treeMemoryType"))
                .Replace("%6%", _lang.ReadString("meterInformation", "noSubborted", "noSubborted"))
                .Replace("%7%", _lang.ReadString("meterInformation", "softVersion", "softVersion"))
                .Replace("%8%", _lang.ReadString("meterInformation", "softNotSubport", "softNotSubport"))
                .Replace("%9%", _lang.ReadString("meterInformation", "containsLogger", "containsLogger"))
                .Replace("%10%", _lang.ReadString("meterInformation", "connectionOn", "connectionOn"))
                .Replace("%11%", _lang.ReadString("meterInformation", "connectionOff", "connectionOff"))
                .Replace("%12%", _lang.ReadString("meterInformation", "containsSnapShot", "containsSnapShot"));
        }

		/// <summary>
		/// Puts the current port count from COMPortCount into the %1% placeholder. The label starts
		/// hidden (Visible is false in InitializeComponent), but its text is still kept current.
		/// </summary>
		private void DetectCOMPortCount() {
			this.labelCOMCount.Text = _lang.ReadString("controlSearchMeter", "labelCOMCount", "labelCOMCount").Replace("%1%", _managerFietchera.COMPortCount().ToString());
		}

		/// <summary>
		/// When the control is hidden, the timer is switched off, but this final tick still
		/// refreshes the label once. controlSearchMeter_VisibleChanged switches the timer back on.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e) {
			if (this.Visible == false) {
				this.timer1.Enabled = false;
			}
			this.DetectCOMPortCount();
		}

		/// <summary>
		/// The timer is stopped so the label is not refreshed during the scan. The last argument of
		/// SetInfoState is 2 while work runs, -1 on error, 0 when nothing is found and 1 on
		/// success.
		/// </summary>
		private void buttonStartSearch_Click(object sender, EventArgs e) {
			this.timer1.Stop();
			this.SuspendLayout();
			this.DetectCOMPortCount();
			this.buttonStartSearch.Enabled = false;
			this.groupSearching.SetInfoState(_lang.ReadStringFromValue("controlSearchMeter", "labelSearching", "Text", "labelSearching"), _lang.ReadStringFromValue("controlSearchMeter", "labelSearching", "Text2", "labelSearching"), true, 2);
			this.groupSearching.Visible = true;
			// Old buttons, panel entries and icons are cleared (the buttons released) before a new
			// scan, so results from earlier searches never mix with the new ones.
			this.checkMeterButton.CheckButtons.Clear();
			while (this.foundListPanel.Controls.Count > 0) this.foundListPanel.Controls[0].Dispose();
			this.foundListPanel.Controls.Clear();
			this.meterIconList.Images.Clear();
			Telbetor.MeterModel meterModel = Telbetor.MeterModel.AUTO;
			this.ResumeLayout();
			// If FindStart reports false, the end handler is called directly with a null list.
			// That shows the error state and re-enables the start button and the timer.
			if (!this._managerFietchera.FindStart(new ClassManagerFietchera.EndFindEventHandler(this._managerFietchera_onEndFind), meterModel, new ClassManagerFietchera.ComPort(this.autoText, this.autoTextInfo))) {
				this._managerFietchera_onEndFind(null, null);
			}
		}

		/// <summary>
		/// A null list means the search failed, and an empty list means no meter was found.
		/// Otherwise one check button is built per device. The device is stored in Tag, and the
		/// device count goes into %1%.
		/// </summary>
		private void _managerFietchera_onEndFind(object sender, List<ClassManagerFietchera.MeterDevice> e) {
			// Removing the handler first keeps it from running again on a later onEndFind. When
			// the method is called directly after a failed FindStart, the removal does nothing,
			// because removing a delegate that was never added is a no-op.
			this._managerFietchera.onEndFind -= new ClassManagerFietchera.EndFindEventHandler(this._managerFietchera_onEndFind);
			if (e == null) {
				this.groupSearching.SetInfoState(_lang.ReadStringFromValue("controlSearchMeter", "labelSearchingError", "Text", "labelSearchingError"), _lang.ReadStringFromValue("controlSearchMeter", "labelSearchingError", "Text2", "labelSearchingError"), false, -1);
			}
			else if (e.Count == 0) {
				this.groupSearching.SetInfoState(_lang.ReadStringFromValue("controlSearchMeter", "labelSearchingNoFound", "Text", "labelSearchingNoFound"), _lang.ReadStringFromValue("controlSearchMeter", "labelSearchingNoFound", "Text2", "labelSearchingNoFound"), false, 0);

			}
			else {
				this.groupSearching.SetInfoState(_lang.ReadStringFromValue("controlSearchMeter", "labelSearchingFound", "Text", "labelSearchingFound"), _lang.ReadStringFromValue("controlSearchMeter", "labelSearchingFound", "Text2", "labelSearchingFound").Replace("%1%", e.Count.ToString()), false, 1);
				for (int i = 0; i < e.Count; i++) {
					KryptonCheckButton button = new KryptonCheckButton();
					button.AutoSize = true;
					button.Tag = e[i];
					button.Values.Text = e[i].MeterName;
					button.Values.ExtraText = this.ParseMeterInfo(e[i].meterFullInfo);
					// The icon resource is looked up by meter name, for example
					// "ReaderPlus.Image.MeterIcon.Size_32.X-32.png" for a meter named X. If that
					// resource does not load, the generic "meter" icon is used.
					Image image = Zasoby.LoadImage("ReaderPlus.Image.MeterIcon.Size_32." + e[i].MeterName + "-32.png");
					if (image == null) {
						image = Zasoby.LoadImage("ReaderPlus.Image.MeterIcon.Size_32." + "meter" + "-32.png");
					}
					// Images are keyed by MeterName. If two devices share a name, the key lookup
					// returns the first image added, so both buttons show the same icon.
					this.meterIconList.Images.Add(e[i].MeterName, image);
					button.Values.Image = this.meterIconList.Images[e[i].MeterName];
					button.StateCommon.Content.ShortText.TextH = PaletteRelativeAlign.Near;
					button.StateCommon.Content.ShortText.TextV = PaletteRelativeAlign.Near;
					// Builds a bold copy of the button's current short-text font for the meter
					// name.
					button.StateCommon.Content.ShortText.Font = new Font(button.StateCommon.Content.GetContentShortTextFont(PaletteState.Normal), FontStyle.Bold);
					button.StateCommon.Content.LongText.TextH = PaletteRelativeAlign.Far;
					button.StateCommon.Content.LongText.TextV = PaletteRelativeAlign.Near;
					button.StateCommon.Content.LongText.MultiLine = InheritBool.True;
					button.StateCommon.Content.LongText.MultiLineH = PaletteRelativeAlign.Near;
					button.StateCommon.Content.Image.ImageH = PaletteRelativeAlign.Near;
					button.StateCommon.Content.Image.ImageV = PaletteRelativeAlign.Near;
					button.ButtonStyle = ButtonStyle.Standalone;

					// Adding the button to the KryptonCheckSet makes the buttons mutually
					// exclusive. Checking one raises CheckedButtonChanged, which starts the
					// connection test.
					this.checkMeterButton.CheckButtons.Add(button);
					foundListPanel.Controls.Add(button);
				}
			}
			this.buttonStartSearch.Enabled = true;
			this.timer1.Start();
		}


		/// <summary>
		/// Work starts only when the checked button carries a MeterDevice. Unchecking, which leaves
		/// CheckedButton null, starts nothing.
		/// </summary>
		private void checkMeterButton_CheckedButtonChanged(object sender, EventArgs e) {
			if (this.checkMeterButton.CheckedButton != null && this.checkMeterButton.CheckedButton.Tag is MeterDevice) {
				this.buttonMeter_Click(this.checkMeterButton.CheckedButton);
			}
		}

		#region Test Connection
		private void buttonMeter_Click(KryptonCheckButton sender) {
			if (sender != null && sender.Tag is MeterDevice) {
				MeterDevice meter = (MeterDevice)sender.Tag;
				this.RunTestConnection(meter);
			}
		}
		#endregion


		/// <summary>
		/// While the panel has no buttons, it draws the localized "nothing to display" text at (10,
		/// 10), using the palette's normal label font and colour.
		/// </summary>
		private void foundListPanel_Paint(object sender, PaintEventArgs e) {
			if (this.foundListPanel.Controls.Count == 0) {
				var g = e.Graphics;
				g.CompositingQuality = CompositingQuality.HighQuality;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

				g.DrawString(_lang.ReadString("controlSearchMeter", "noObiectToDisplay", "noObiectToDisplay"), _kryptonManager.GlobalPalette.GetContentShortTextFont(PaletteContentStyle.LabelNormalControl, PaletteState.Normal), new SolidBrush(_kryptonManager.GlobalPalette.GetContentShortTextColor1(PaletteContentStyle.LabelNormalControl, PaletteState.Normal)), 10, 10);
				g.Flush();
			}
		}

		/// <summary>
		/// Once the test has started, the method returns and waits for EndTestConnection. A null
		/// meter or an exception instead falls through to EndTestConnection(null, null), which
		/// shows the error and re-enables the UI.
		/// </summary>
		private void RunTestConnection(MeterDevice meter) {
			try {
				if (meter != null) {
					base.Cursor = Cursors.WaitCursor;
					this.timer1.Enabled = false;
					this.SuspendLayout();
					this.groupSearching.SetInfoState(_lang.ReadStringFromValue("controlSearchMeter", "testingConnectio", "Text", "testingConnectio"), _lang.ReadStringFromValue("controlSearchMeter", "testingConnectio", "Text2", "testingConnectio").Replace("%1%", meter.MeterName).Replace("%2%", meter.comPort.PortName), true, 2);
					this.foundListPanel.Enabled = false;
					this.buttonStartSearch.Enabled = false;
					this.ResumeLayout();
					this._managerFietchera.TestMeterConnection(meter, new ClassManagerFietchera.EndTestConnectionEventHandler(this.EndTestConnection));
					return;
				}
			}
			catch (Exception ex) {
				Logger.WriteError(ex);
			}
			this.EndTestConnection(null, null);
		}

		/// <summary>
		/// The result is applied to the currently checked button's MeterDevice, not to the meter
		/// passed to RunTestConnection. If result is non-null but no button is checked, only the
		/// controls are re-enabled.
		/// </summary>
		private void EndTestConnection(object sender, TestConnectionResult result) {
			if (result == null) {
				this.groupSearching.SetInfoState(_lang.ReadStringFromValue("controlSearchMeter", "labelSearchingError", "Text", "labelSearchingError"), _lang.ReadStringFromValue("controlSearchMeter", "labelSearchingError", "Text2", "labelSearchingError"), false, -1);
				this.checkMeterButton.AllowUncheck = true;
			}
			else if (this.checkMeterButton.CheckedButton != null && this.checkMeterButton.CheckedButton.Tag is MeterDevice) {
				MeterDevice meter = (MeterDevice)this.checkMeterButton.CheckedButton.Tag;
				meter.softVersion = result.softVersion;
				// The userConflict1_8005_60A1 error is reported as a warning with the
				// "meterSoftIsOld" message, and the connection is marked NoOK.
				if (result.errorID == Telbetor.ErrorID.userConflict1_8005_60A1) {
					this.groupSearching.SetInfoState(_lang.ReadStringFromValue("controlSearchMeter", "testingConnectioOK_Worning", "Text", "testingConnectioOK_Worning"), _lang.ReadStringFromValue("controlSearchMeter", "testingConnectioOK_Worning", "Text2", "testingConnectioOK_Worning").Replace("%1%", meter.MeterName).Replace("%2%", meter.comPort.PortName), false, 2);
					this.groupSearching.SetErrorInfo(_lang.ReadString("controlSearchMeter", "meterSoftIsOld", "meterSoftIsOld"));
					meter.connectionTest = ClassManagerFietchera.EnableState.NoOK;
				}
				else if (meter.softVersionIsSubbported) {
					meter.connectionTest = ClassManagerFietchera.EnableState.OK;

					this.RunReadConfiguration(meter);
					return;
				}
				else {
					this.groupSearching.SetInfoState(_lang.ReadStringFromValue("controlSearchMeter", "testingConnectioOK_Worning", "Text", "testingConnectioOK_Worning"), _lang.ReadStringFromValue("controlSearchMeter", "testingConnectioOK_Worning", "Text2", "testingConnectioOK_Worning").Replace("%1%", meter.MeterName).Replace("%2%", meter.comPort.PortName), false, 2);
					this.groupSearching.SetErrorInfo(_lang.ReadString("controlSearchMeter", "meterSoftIsOld", "meterSoftIsOld"));
					meter.connectionTest = ClassManagerFietchera.EnableState.NoOK;
				}
				// Rebuilds the button's extra text from meterFullInfo after softVersion and
				// connectionTest were set on the same object.
				this.checkMeterButton.CheckedButton.Values.ExtraText = this.ParseMeterInfo(meter.meterFullInfo);
			}
			this.foundListPanel.Enabled = true;
			this.buttonStartSearch.Enabled = true;
			this.timer1.Start();
			base.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// If AnalisingClientListForMPI530 returns true, EndAnalisingMeter will arrive as its
		/// callback. A false return or an exception leads to EndAnalisingMeter(null, null, null)
		/// and the error path.
		/// </summary>
		private void RunReadConfiguration(MeterDevice meter) {
			try {
				Cursor = Cursors.WaitCursor;
				this.timer1.Stop();
				this.foundListPanel.Enabled = false;
				this.buttonStartSearch.Enabled = false;
				groupSearching.SetInfoState(_lang.ReadStringFromValue("controlSearchMeter", "analising", "Text", "analising"), _lang.ReadStringFromValue("controlSearchMeter", "analising", "Text2", "analising").Replace("%1%", meter.MeterName).Replace("%2%", meter.comPort.PortName), true, 2);
				this.ResumeLayout();
				if (this._managerFietchera.AnalisingClientListForMPI530(meter, EndAnalisingMeter))
				{
					return;
				}
			}
			catch (Exception ex) {
				Logger.WriteError(ex);
			}
			this.EndAnalisingMeter(null, null, null);
		}

		/// <summary>
		/// The error argument is not read. A null result restores the panel, the start button, the
		/// timer and unchecking. On success these stay disabled, and the result is handed on.
		/// </summary>
		private void EndAnalisingMeter(object sender, List<KeyValuePair<Telbetor.MemoryType, AnalisingMemoryMeterResult>> result, object error) {
			if (result == null) {
				this.groupSearching.SetInfoState(_lang.ReadStringFromValue("controlSearchMeter", "labelSearchingError", "Text", "labelSearchingError"), _lang.ReadStringFromValue("controlSearchMeter", "labelSearchingError", "Text2", "labelSearchingError"), false, -1);
				this.foundListPanel.Enabled = true;
				this.buttonStartSearch.Enabled = true;
				this.timer1.Start();
				this.checkMeterButton.AllowUncheck = true;
			}
			else if (this.checkMeterButton.CheckedButton != null && this.checkMeterButton.CheckedButton.Tag is MeterDevice) {
				MeterDevice meter = (MeterDevice)this.checkMeterButton.CheckedButton.Tag;
				this.groupSearching.SetInfoState(_lang.ReadStringFromValue("controlSearchMeter", "analisingMeterOK", "Text", "analisingMeterOK"), _lang.ReadStringFromValue("controlSearchMeter", "analisingMeterOK", "Text2", "analisingMeterOK").Replace("%1%", meter.MeterName).Replace("%2%", meter.comPort.PortName), false, 1);
				// DoEvents lets the success status paint before the 1000 ms Sleep blocks the UI
				// thread, so the message stays visible before the next control opens.
				Application.DoEvents();
				System.Threading.Thread.Sleep(1000);
				this.OpenAnaliseResult(meter, result);
			}
			base.Cursor = Cursors.Default;

		}

		/// <summary>
		/// Does nothing unless the control sits inside a frmSender. Otherwise it builds a
		/// controlSelecClientItem from the analysis result and the meter, and adds it through the
		/// form's AddControl.
		/// </summary>
		private void OpenAnaliseResult(MeterDevice meter,  List<KeyValuePair<Telbetor.MemoryType, AnalisingMemoryMeterResult>> result)
        {
			if (this.FindForm() is frmSender sender)
            {
				var client = new controlSelecClientItem(_kryptonManager, _lang, _managerFietchera, result, meter);
				((frmSender)this.Parent.FindForm()).AddControl(client);
            }
		}


		#endregion
		/// <summary>
		/// Ties the COM-count refresh to visibility, so the timer only runs while the control is
		/// shown.
		/// </summary>
		private void controlSearchMeter_VisibleChanged(object sender, EventArgs e) {
			this.timer1.Enabled = this.Visible;
		}

		/// <summary>
		/// Disposing the container also releases timer1, meterIconList and checkMeterButton, which
		/// were created with it.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a table with the port label and the start button in row 0 and the status group
		/// in row 1. Row 2 holds the results title and row 3 the scrolling list of found meters.
		/// The timer ticks every 1000 ms.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(controlSearchMeterToSend));
			this.kryptonGroup1 = new KryptonGroup();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.labelCOMCount = new KryptonLabel();
			this.buttonStartSearch = new KryptonButton();
			this.labelFoundedMeter = new KryptonLabel();
			this.groupSearching = new progressControlClass();
			this.kryptonGroup2 = new KryptonGroup();
			this.foundListPanel = new FlowLayoutPanel();
			this.timer1 = new Timer(this.components);
			this.meterIconList = new ImageList(this.components);
			this.checkMeterButton = new KryptonCheckSet(this.components);
			((System.ComponentModel.ISupportInitialize)(this.kryptonGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonGroup1.Panel)).BeginInit();
			this.kryptonGroup1.Panel.SuspendLayout();
			this.kryptonGroup1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonGroup2.Panel)).BeginInit();
			this.kryptonGroup2.Panel.SuspendLayout();
			this.kryptonGroup2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkMeterButton)).BeginInit();
			this.SuspendLayout();
			// 
			// kryptonGroup1
			// 
			this.kryptonGroup1.AutoSize = true;
			this.kryptonGroup1.Dock = DockStyle.Fill;
			this.kryptonGroup1.GroupBorderStyle = PaletteBorderStyle.ControlGroupBox;
			this.kryptonGroup1.Location = new Point(0, 0);
			this.kryptonGroup1.Name = "kryptonGroup1";
			this.kryptonGroup1.Panel.Controls.Add(this.tableLayoutPanel1);
			this.kryptonGroup1.Size = new Size(665, 506);
			this.kryptonGroup1.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoScroll = true;
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.labelCOMCount, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonStartSearch, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelFoundedMeter, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.groupSearching, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.kryptonGroup2, 0, 3);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new Size(661, 502);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// labelCOMCount
			// 
			this.labelCOMCount.Anchor = AnchorStyles.Left;
			this.labelCOMCount.Location = new Point(3, 12);
			this.labelCOMCount.Name = "labelCOMCount";
			this.labelCOMCount.Size = new Size(98, 20);
			this.labelCOMCount.TabIndex = 2;
			this.labelCOMCount.Tag = "labelCOMCount";
			this.labelCOMCount.Values.Text = "labelCOMCount";
			this.labelCOMCount.Visible = false;
			// 
			// buttonStartSearch
			// 
			this.buttonStartSearch.Anchor = AnchorStyles.Left;
			this.buttonStartSearch.AutoSize = true;
			this.buttonStartSearch.Location = new Point(107, 3);
			this.buttonStartSearch.Name = "buttonStartSearch";
			this.buttonStartSearch.Size = new Size(142, 38);
			this.buttonStartSearch.TabIndex = 4;
			this.buttonStartSearch.Tag = "buttonStartSearch";
			this.buttonStartSearch.Values.Image = ((Image)(resources.GetObject("buttonStartSearch.Values.Image")));
			this.buttonStartSearch.Values.Text = "buttonStartSearch";
			this.buttonStartSearch.Click += new EventHandler(this.buttonStartSearch_Click);
			// 
			// labelFoundedMeter
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.labelFoundedMeter, 2);
			this.labelFoundedMeter.LabelStyle = LabelStyle.TitleControl;
			this.labelFoundedMeter.Location = new Point(3, 165);
			this.labelFoundedMeter.Name = "labelFoundedMeter";
			this.labelFoundedMeter.Size = new Size(183, 29);
			this.labelFoundedMeter.TabIndex = 5;
			this.labelFoundedMeter.Tag = "labelFoundedMeter";
			this.labelFoundedMeter.Values.Text = "labelFoundedMeter";
			// 
			// groupSearching
			// 
			this.groupSearching.Anchor = AnchorStyles.Left;
			this.groupSearching.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.groupSearching, 2);
			this.groupSearching.Location = new Point(3, 47);
			this.groupSearching.MinimumSize = new Size(526, 0);
			this.groupSearching.Name = "groupSearching";
			this.groupSearching.Padding = new Padding(30, 0, 0, 0);
			this.groupSearching.Size = new Size(556, 112);
			this.groupSearching.TabIndex = 9;
			this.groupSearching.Visible = false;
			// 
			// kryptonGroup2
			// 
			this.kryptonGroup2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.kryptonGroup2.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.kryptonGroup2, 2);
			this.kryptonGroup2.GroupBorderStyle = PaletteBorderStyle.ControlGroupBox;
			this.kryptonGroup2.Location = new Point(3, 200);
			this.kryptonGroup2.Name = "kryptonGroup2";
			this.kryptonGroup2.Panel.Controls.Add(this.foundListPanel);
			this.kryptonGroup2.Size = new Size(655, 299);
			this.kryptonGroup2.TabIndex = 6;
			// 
			// foundListPanel
			// 
			this.foundListPanel.AutoScroll = true;
			this.foundListPanel.AutoSize = true;
			this.foundListPanel.Dock = DockStyle.Fill;
			this.foundListPanel.Location = new Point(0, 0);
			this.foundListPanel.Name = "foundListPanel";
			this.foundListPanel.Size = new Size(651, 295);
			this.foundListPanel.TabIndex = 0;
			this.foundListPanel.Paint += new PaintEventHandler(this.foundListPanel_Paint);
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			// 
			// meterIconList
			// 
			this.meterIconList.ColorDepth = ColorDepth.Depth32Bit;
			this.meterIconList.ImageSize = new Size(32, 32);
			this.meterIconList.TransparentColor = Color.Transparent;
			// 
			// checkMeterButton
			// 
			this.checkMeterButton.CheckedButtonChanged += new EventHandler(this.checkMeterButton_CheckedButtonChanged);
			// 
			// controlSearchMeterToSend
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.kryptonGroup1);
			this.Name = "controlSearchMeterToSend";
			this.Size = new Size(665, 506);
			this.VisibleChanged += new EventHandler(this.controlSearchMeter_VisibleChanged);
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
			((System.ComponentModel.ISupportInitialize)(this.checkMeterButton)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
