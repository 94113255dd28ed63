/*
 * Lets the user pick a meter model and a serial port, search for meters through the shared
 * fetcher, and open a configuration screen for a chosen meter. A search runs as a chain of
 * callbacks: buttonStartSearch_Click starts FindStart, _managerFietchera_onEndFind lists the
 * meters that have configuration memory as check buttons, and a click runs a connection test, then
 * a configuration read, and finally OpenMeterConfiguration adds a model-specific control to the
 * hosting form. curentMeter carries the clicked device through the callbacks, because they do not
 * receive it as an argument. Every failing stage reports through groupSearching and unlocks the
 * interface. A one-second timer polls the port count to keep the port drop-down current, and it is
 * stopped while the interface is locked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ReaderPlus.OdczytZMiernika;
using Telbetor;

namespace ReaderPlus.Konfiguracja
{
	/// <summary>
	/// kryptonManager, lang, telbetorFetcher and _titleLabel are not declared here, so they come
	/// from the base class.
	/// </summary>
	internal class controlSearchMeterToConfiguration : baseControlReadFromMeter
	{
		/// <summary>
		/// Replaced in the constructor by localized text. It is compared with the drop button's
		/// text to tell whether the automatic port choice is selected.
		/// </summary>
		private string autoText = "Auto";

		private string autoTextInfo = "";

		/// <summary>
		/// Set by button_Click and read by EndTestConnection and EndAnalisingMeter. It must not
		/// change while a test or read is running, which holds because interfaceLock disables
		/// foundListPanel.
		/// </summary>
		private ClassManagerFietchera.MeterDevice curentMeter;

		private string[] oldCOMPortList = new string[0];

		/// <summary>
		/// Starts at -1 so that the first DetectCOMPortCount call rebuilds the port list, unless
		/// the fetcher itself reports -1. item_Click sets it back to -1 to force a rebuild.
		/// </summary>
		private int currentComPortCount = -1;

		private IContainer components;

		private KryptonGroup kryptonGroup1;

		private TableLayoutPanel tableLayoutPanel1;

		private KryptonLabel labelCOMCount;

		private KryptonButton buttonStartSearch;

		private KryptonLabel labelFoundedMeter;

		private KryptonGroup kryptonGroup2;

		private FlowLayoutPanel foundListPanel;

		private System.Windows.Forms.Timer timer1;

		private ImageList meterIconList;

		private progressControlClass groupSearching;

		private KryptonLabel labelMeterModel;

		private KryptonComboBox comboBoxMeterModel;

		private KryptonDropButton buttonComPortList;

		private KryptonContextMenu menuComPortList;

		private KryptonContextMenuItems menuComPortListItems;

		/// <summary>
		/// Parameterless constructor used when the designer creates the control, with no fetcher or
		/// language set.
		/// </summary>
		public controlSearchMeterToConfiguration()
		{
			InitializeComponent();
		}

		public controlSearchMeterToConfiguration(KryptonManager managerKryptona, Lang lang, ClassManagerFietchera managerFietchera, Dictionary<MeterModel, string> mierniki)
		{
			InitializeComponent();
			// At design time the manager, fetcher and language objects are absent, so all runtime
			// setup is skipped.
			if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
			{
				kryptonManager = managerKryptona;
				BackColor = kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.FormClient, PaletteState.Normal);
                tableLayoutPanel1.BackColor = kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlClient, PaletteState.Normal);
                groupSearching.BackColor = tableLayoutPanel1.BackColor;
                foundListPanel.BackColor = kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlClient, PaletteState.Normal);
				telbetorFetcher = managerFietchera;
				this.lang = lang;
				lang.WczytajAutoDlaKontenera(Controls, false, "controlSearchMeter");
				base._titleLabel = lang.ReadString("controlSearchMeter", "labelTitle", "labelTitle");
				autoText = lang.ReadString("controlSearchMeter", "comPortAuto", "comPortAuto");
				autoTextInfo = lang.ReadString("controlSearchMeter", "comPortAutoInfo", "comPortAutoInfo");
				// Must run after telbetorFetcher, lang, autoText and autoTextInfo are assigned
				// above, because DetectCOMPortCount reads all of them.
				DetectCOMPortCount();
				timer1.Start();
				List<ClassManagerFietchera.ModelMiernika> list = new List<ClassManagerFietchera.ModelMiernika>();
				foreach (KeyValuePair<MeterModel, string> miernik in mierniki)
				{
					ClassManagerFietchera.ModelMiernika item = new ClassManagerFietchera.ModelMiernika
					{
						id = miernik.Key,
						nazwa = miernik.Value
					};
					list.Add(item);
				}
				// Sorting uses the comparison defined by ModelMiernika.
				list.Sort();
				comboBoxMeterModel.Items.AddRange(list.ToArray());
				// Selecting index 0 throws ArgumentOutOfRangeException when mierniki is empty.
				comboBoxMeterModel.SelectedIndex = 0;
			}
		}

		protected override void DestroyHandle()
		{
			base.DestroyHandle();
		}

		/// <summary>
		/// Builds the model list from the fetcher's supported meters and sorts it. The Auto entry
		/// is inserted at index 0 only after sorting, so it always stays first.
		/// </summary>
		private void DetectMeterList()
		{
			List<ClassManagerFietchera.ModelMiernika> list = telbetorFetcher.SubportedMeters();
			list.Sort();
			ClassManagerFietchera.ModelMiernika item = new ClassManagerFietchera.ModelMiernika
			{
				id = MeterModel.AUTO,
				nazwa = "Auto"
			};
			list.Insert(0, item);
			comboBoxMeterModel.Items.AddRange(list.ToArray());
			comboBoxMeterModel.SelectedIndex = 0;
		}

		/// <summary>
		/// Swaps numbered placeholders in the fetcher's info text for localized labels. Running
		/// "%1%" before "%10%" to "%12%" is harmless: in "%10%" the "%1" is followed by "0", so it
		/// never matches "%1%".
		/// </summary>
		private string ParseMeterInfo(string info)
		{
			return info.Replace("%1%", lang.ReadString("meterInformation", "port", "port")).Replace("%2%", lang.ReadString("meterInformation", "serialNumber", "serialNumber")).Replace("%3%", lang.ReadString("meterInformation", "cellsCount", "cellsCount"))
				.Replace("%4%", lang.ReadString("meterInformation", "bankCount", "bankCount"))
				.Replace("%5%", lang.ReadString("meterInformation", "treeMemoryType", "treeMemoryType"))
				.Replace("%6%", lang.ReadString("meterInformation", "noSubborted", "noSubborted"))
				.Replace("%7%", lang.ReadString("meterInformation", "softVersion", "softVersion"))
				.Replace("%8%", lang.ReadString("meterInformation", "softNotSubport", "softNotSubport"))
				.Replace("%9%", lang.ReadString("meterInformation", "containsLogger", "containsLogger"))
				.Replace("%10%", lang.ReadString("meterInformation", "connectionOn", "connectionOn"))
				.Replace("%11%", lang.ReadString("meterInformation", "connectionOff", "connectionOff"))
				.Replace("%12%", lang.ReadString("meterInformation", "containsSnapShot", "containsSnapShot"));
		}

		/// <summary>
		/// Rebuilds only when the port count changes, so one port being swapped for another at the
		/// same count is not picked up. For example, with 3 ports the label shows 3 while the
		/// stored list holds 4 entries, because the Auto entry is added after the label is set.
		/// </summary>
		private void DetectCOMPortCount()
		{
			int portCount = telbetorFetcher.COMPortCount();
			if (portCount != currentComPortCount)
			{
				List<ClassManagerFietchera.ComPort> comPortToSearch = telbetorFetcher.GetCOMPortToSearch();
				labelCOMCount.Text = lang.ReadString("controlSearchMeter", "labelCOMCount", "labelCOMCount").Replace("%1%", comPortToSearch.Count.ToString());
				comPortToSearch.Insert(0, new ClassManagerFietchera.ComPort("Auto", autoTextInfo));
				buttonComPortList.Tag = comPortToSearch;
				// If the selected port vanished from the new list, the selection falls back to the
				// automatic choice.
				if (buttonComPortList.Text != autoText && !telbetorFetcher.COMPortExists(comPortToSearch, buttonComPortList.Text))
				{
					buttonComPortList.Text = autoText;
					buttonComPortList.Values.ExtraText = autoTextInfo;
				}
				// The menu's Tag is true only between its Opened and Closed events. Closing and
				// reopening it makes the open menu show the rebuilt list.
				if (menuComPortList.Tag is bool && (bool)menuComPortList.Tag)
				{
					menuComPortList.Close();
					buttonComPortList.PerformDropDown();
				}
				currentComPortCount = portCount;
			}
		}

		/// <summary>
		/// When the control is detached or hidden, the timer is disabled, but detection still runs
		/// once more in this tick.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if (base.Parent == null)
			{
				timer1.Enabled = false;
			}
			if (!Visible)
			{
				timer1.Enabled = false;
			}
			DetectCOMPortCount();
		}

		/// <summary>
		/// Fills the port menu in the same way as buttonComPortList_DropDown.
		/// </summary>
		private void kryptonDropButton1_DropDown(object sender, ContextPositionMenuArgs e)
		{
			menuComPortListItems.Items.Clear();
			if (buttonComPortList.Tag is List<ClassManagerFietchera.ComPort>)
			{
				List<ClassManagerFietchera.ComPort> list = (List<ClassManagerFietchera.ComPort>)buttonComPortList.Tag;
				for (int i = 0; i < list.Count; i++)
				{
					KryptonContextMenuItem kryptonContextMenuItem = new KryptonContextMenuItem();
					kryptonContextMenuItem.Text = list[i].PortName;
					kryptonContextMenuItem.ExtraText = list[i].FriendlyName;
					kryptonContextMenuItem.Click += item_Click;
					kryptonContextMenuItem.Tag = list[i];
					menuComPortListItems.Items.Add(kryptonContextMenuItem);
				}
			}
			else
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Forces a rebuild first so the chosen item is checked against the current ports. A port
		/// that disappeared after the menu opened is rejected and the selection stays as it was.
		/// </summary>
		private void item_Click(object sender, EventArgs e)
		{
			if (!(sender is KryptonContextMenuItem))
			{
				return;
			}
			currentComPortCount = -1;
			DetectCOMPortCount();
			List<ClassManagerFietchera.ComPort> list = new List<ClassManagerFietchera.ComPort>();
			if (buttonComPortList.Tag is List<ClassManagerFietchera.ComPort>)
			{
				list = (List<ClassManagerFietchera.ComPort>)buttonComPortList.Tag;
			}
			if (((KryptonContextMenuItem)sender).Text != autoText && !telbetorFetcher.COMPortExists(list, ((KryptonContextMenuItem)sender).Text))
			{
				return;
			}
			buttonComPortList.Text = ((KryptonContextMenuItem)sender).Text;
			buttonComPortList.Values.ExtraText = ((KryptonContextMenuItem)sender).ExtraText;
		}

		/// <summary>
		/// Marks the menu as open so that DetectCOMPortCount knows to reopen it after a rebuild.
		/// </summary>
		private void menuComPortList_Opened(object sender, EventArgs e)
		{
			menuComPortList.Tag = true;
		}

		private void menuComPortList_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			menuComPortList.Tag = false;
		}

		/// <summary>
		/// Clears the previous results, locks the interface and starts a search. The completion
		/// handler is both subscribed to onEndFind and passed to FindStart.
		/// </summary>
		private void buttonStartSearch_Click(object sender, EventArgs e)
		{
			timer1.Stop();
			SuspendLayout();
			DetectCOMPortCount();
			interfaceLock();
			groupSearching.SetInfoState(lang.ReadStringFromValue("controlSearchMeter", "labelSearching", "Text", "labelSearching"), lang.ReadStringFromValue("controlSearchMeter", "labelSearching", "Text2", "labelSearching"), true, 2);
			groupSearching.Visible = true;
			while (foundListPanel.Controls.Count > 0) foundListPanel.Controls[0].Dispose();
			foundListPanel.Controls.Clear();
			// Icon keys are meter names from the previous search, so they are cleared together
			// with the buttons.
			meterIconList.Images.Clear();
			telbetorFetcher.onEndFind += _managerFietchera_onEndFind;
			MeterModel modelNumber = ((ClassManagerFietchera.ModelMiernika)comboBoxMeterModel.SelectedItem).id;
			ClassManagerFietchera.ComPort comPort = new ClassManagerFietchera.ComPort(buttonComPortList.Text, buttonComPortList.Values.Text);
			ResumeLayout();
			// If FindStart refuses to start, the handler is called with null, which shows the
			// error state and unlocks the interface.
			if (!telbetorFetcher.FindStart(_managerFietchera_onEndFind, modelNumber, comPort))
			{
				_managerFietchera_onEndFind(null, null);
			}
		}

		/// <summary>
		/// Unsubscribes first, which also runs on the direct call from buttonStartSearch_Click, so
		/// repeated searches do not stack handlers. null means an error, an empty list means
		/// nothing was found, and any other list shows the found state with its count.
		/// </summary>
		private void _managerFietchera_onEndFind(object sender, List<ClassManagerFietchera.MeterDevice> e)
		{
			telbetorFetcher.onEndFind -= _managerFietchera_onEndFind;
			if (e == null)
			{
				groupSearching.SetInfoState(lang.ReadStringFromValue("controlSearchMeter", "labelSearchingError", "Text", "labelSearchingError"), lang.ReadStringFromValue("controlSearchMeter", "labelSearchingError", "Text2", "labelSearchingError"), false, -1);
			}
			else if (e.Count == 0)
			{
				groupSearching.SetInfoState(lang.ReadStringFromValue("controlSearchMeter", "labelSearchingNoFound", "Text", "labelSearchingNoFound"), lang.ReadStringFromValue("controlSearchMeter", "labelSearchingNoFound", "Text2", "labelSearchingNoFound"), false, 0);
			}
			else
			{
				// The count includes meters skipped below. For example, if 3 are found and 1 lacks
				// configuration memory, the label says 3 but only 2 buttons appear.
				groupSearching.SetInfoState(lang.ReadStringFromValue("controlSearchMeter", "labelSearchingFound", "Text", "labelSearchingFound"), lang.ReadStringFromValue("controlSearchMeter", "labelSearchingFound", "Text2", "labelSearchingFound").Replace("%1%", e.Count.ToString()), false, 1);
				for (int i = 0; i < e.Count; i++)
				{
					if (!e[i].MemoryType.Contains(MemoryType.Configuration))
					{
						continue;
					}
					KryptonCheckButton kryptonCheckButton = new KryptonCheckButton();
					kryptonCheckButton.AutoSize = true;
					kryptonCheckButton.Tag = e[i];
					kryptonCheckButton.Values.Text = e[i].MeterName;
					kryptonCheckButton.Values.ExtraText = ParseMeterInfo(e[i].meterFullInfo);
					// Looks up an icon named after the meter and falls back to the generic meter
					// icon when that resource is missing.
					Image image = Zasoby.LoadImage("ReaderPlus.Image.MeterIcon.Size_32." + e[i].MeterName + "-32.png");
					if (image == null)
					{
						image = Zasoby.LoadImage("ReaderPlus.Image.MeterIcon.Size_32.meter-32.png");
					}
					// Two meters of the same model add two images under one key. The key lookup on
					// the next line returns the first of them, which comes from the same resource.
					meterIconList.Images.Add(e[i].MeterName, image);
					kryptonCheckButton.Values.Image = meterIconList.Images[e[i].MeterName];
					kryptonCheckButton.StateCommon.Content.ShortText.TextH = PaletteRelativeAlign.Near;
					kryptonCheckButton.StateCommon.Content.ShortText.TextV = PaletteRelativeAlign.Near;
					kryptonCheckButton.StateCommon.Content.ShortText.Font = new Font((kryptonCheckButton.StateCommon.Content.GetContentShortTextFont(PaletteState.Normal)), FontStyle.Bold);
					kryptonCheckButton.StateCommon.Content.LongText.TextH = PaletteRelativeAlign.Far;
					kryptonCheckButton.StateCommon.Content.LongText.TextV = PaletteRelativeAlign.Near;
					kryptonCheckButton.StateCommon.Content.LongText.MultiLine = InheritBool.True;
					kryptonCheckButton.StateCommon.Content.LongText.MultiLineH = PaletteRelativeAlign.Near;
					kryptonCheckButton.StateCommon.Content.Image.ImageH = PaletteRelativeAlign.Near;
					kryptonCheckButton.StateCommon.Content.Image.ImageV = PaletteRelativeAlign.Near;
					kryptonCheckButton.ButtonStyle = ButtonStyle.Standalone;
					foundListPanel.Controls.Add(kryptonCheckButton);
					kryptonCheckButton.Click += button_Click;
				}
			}
			interfaceUnlock();
		}

		/// <summary>
		/// KryptonCheckButton derives from KryptonButton, so the cast to read Tag is valid.
		/// </summary>
		private void button_Click(object sender, EventArgs e)
		{
			if (sender is KryptonCheckButton && ((KryptonButton)sender).Tag is ClassManagerFietchera.MeterDevice)
			{
				curentMeter = (ClassManagerFietchera.MeterDevice)((KryptonButton)sender).Tag;
				RunTestConnection(curentMeter);
			}
		}

		/// <summary>
		/// On success, completion arrives through EndTestConnection as a callback. A null meter or
		/// an exception falls through to EndTestConnection(null, null), which reports an error and
		/// unlocks the interface.
		/// </summary>
		private void RunTestConnection(ClassManagerFietchera.MeterDevice meter)
		{
			try
			{
				if (meter != null)
				{
					interfaceLock();
					SuspendLayout();
					groupSearching.SetInfoState(lang.ReadStringFromValue("controlSearchMeter", "testingConnectio", "Text", "testingConnectio"), lang.ReadStringFromValue("controlSearchMeter", "testingConnectio", "Text2", "testingConnectio").Replace("%1%", meter.MeterName).Replace("%2%", meter.comPort.PortName), true, 2);
					ResumeLayout();
					telbetorFetcher.TestMeterConnection(meter, EndTestConnection);
					return;
				}
			}
			catch (Exception ex)
			{
				Logger.WriteError(ex);
			}
			EndTestConnection(null, null);
		}

		/// <summary>
		/// ErrorMeterSoftOld is checked before connectionIsOK, so an old-software report wins even
		/// when the connection flag is set. The supported-version path moves straight to reading
		/// the configuration and leaves the interface locked for that step.
		/// </summary>
		private void EndTestConnection(object sender, ClassManagerFietchera.TestConnectionResult result)
		{
			if (result == null)
			{
				groupSearching.SetInfoState(lang.ReadStringFromValue("controlSearchMeter", "labelSearchingError", "Text", "labelSearchingError"), lang.ReadStringFromValue("controlSearchMeter", "labelSearchingError", "Text2", "labelSearchingError"), false, -1);
			}
			else
			{
				ClassManagerFietchera.MeterDevice meterDevice = curentMeter;
				// The version reported by the test is stored on the device before
				// softVersionIsSubbported is read below.
				meterDevice.softVersion = result.softVersion;
				if (result.errorID == ErrorID.ErrorMeterSoftOld)
				{
					groupSearching.SetInfoState(lang.ReadStringFromValue("controlSearchMeter", "testingConnectioOK_Worning", "Text", "testingConnectioOK_Worning"), lang.ReadStringFromValue("controlSearchMeter", "testingConnectioOK_Worning", "Text2", "testingConnectioOK_Worning").Replace("%1%", meterDevice.MeterName).Replace("%2%", meterDevice.comPort.PortName), false, 2);
					groupSearching.SetErrorInfo(lang.ReadString("controlSearchMeter", "meterSoftIsOld", "meterSoftIsOld"));
					meterDevice.connectionTest = ClassManagerFietchera.EnableState.NoOK;
				}
				else if (result.connectionIsOK)
				{
					if (meterDevice.softVersionIsSubbported)
					{
						meterDevice.connectionTest = ClassManagerFietchera.EnableState.OK;
						RunReadConfiguration(meterDevice);
						return;
					}
					groupSearching.SetInfoState(lang.ReadStringFromValue("controlSearchMeter", "testingConnectioOK_Worning", "Text", "testingConnectioOK_Worning"), lang.ReadStringFromValue("controlSearchMeter", "testingConnectioOK_Worning", "Text2", "testingConnectioOK_Worning").Replace("%1%", meterDevice.MeterName).Replace("%2%", meterDevice.comPort.PortName), false, 2);
					groupSearching.SetErrorInfo(lang.ReadString("controlSearchMeter", "meterSoftIsOld", "meterSoftIsOld"));
					meterDevice.connectionTest = ClassManagerFietchera.EnableState.NoOK;
				}
				else
				{
					groupSearching.SetInfoState(lang.ReadStringFromValue("controlSearchMeter", "testingConnectioBad", "Text", "testingConnectioBad"), lang.ReadStringFromValue("controlSearchMeter", "testingConnectioBad", "Text2", "testingConnectioBad").Replace("%1%", meterDevice.MeterName).Replace("%2%", meterDevice.comPort.PortName), false, 0);
					meterDevice.connectionTest = ClassManagerFietchera.EnableState.NoOK;
				}
			}
			interfaceUnlock();
		}

		/// <summary>
		/// A meter without a port, a refused analysis or an exception all end in
		/// EndAnalisingMeter(null, null). Calling interfaceLock again is harmless, because it only
		/// disables controls and stops the timer.
		/// </summary>
		private void RunReadConfiguration(ClassManagerFietchera.MeterDevice meter)
		{
			try
			{
				interfaceLock();
				if (meter.comPort != null)
				{
					groupSearching.SetInfoState(lang.ReadStringFromValue("controlSearchMeter", "analising", "Text", "analising"), lang.ReadStringFromValue("controlSearchMeter", "analising", "Text2", "analising").Replace("%1%", meter.MeterName).Replace("%2%", meter.comPort.PortName), true, 2);
					ResumeLayout();
					if (telbetorFetcher.AnalisingMeterConfiguration(meter, EndAnalisingMeter))
					{
						return;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.WriteError(ex);
			}
			EndAnalisingMeter(null, null);
		}

		/// <summary>
		/// A null result or one with an "Error" key counts as a failure. On success the interface
		/// is not unlocked here; isShowing is where it is unlocked again.
		/// </summary>
		private void EndAnalisingMeter(object sender, Dictionary<string, object> result)
		{
			if (result == null || result.ContainsKey("Error"))
			{
				groupSearching.SetInfoState(lang.ReadStringFromValue("controlSearchMeter", "labelSearchingError", "Text", "labelSearchingError"), lang.ReadStringFromValue("controlSearchMeter", "labelSearchingError", "Text2", "labelSearchingError"), false, -1);
			}
			else
			{
				ClassManagerFietchera.MeterDevice meter = curentMeter;
				groupSearching.SetInfoState(lang.ReadStringFromValue("controlSearchMeter", "analisingMeterOK", "Text", "analisingMeterOK"), lang.ReadStringFromValue("controlSearchMeter", "analisingMeterOK", "Text2", "analisingMeterOK").Replace("%1%", meter.MeterName).Replace("%2%", meter.comPort.PortName), false, 1);
				// DoEvents paints the success message and the one-second sleep keeps it on screen
				// before the configuration control is added.
				Application.DoEvents();
				Thread.Sleep(1000);
				OpenMeterConfiguration(meter, result);
				return;
			}
			interfaceUnlock();
		}

		/// <summary>
		/// Does nothing unless the hosting form is a frmKonfiguracja. Models not listed in the
		/// switch open nothing.
		/// </summary>
		private void OpenMeterConfiguration(ClassManagerFietchera.MeterDevice meter, Dictionary<string, object> result)
		{
			if (!(Parent.FindForm() is frmKonfiguracja))
			{
				return;
			}
			switch (meter.miernik)
			{
				case MeterModel.MPI_530:
				{
					controlConfigurationMPI530 control = new controlConfigurationMPI530(kryptonManager, lang, telbetorFetcher, meter, result);
					((frmKonfiguracja)Parent.FindForm()).AddControl(control);
					break;
				}
				case MeterModel.PAT_800:
				case MeterModel.PAT_800A:
				case MeterModel.PAT_801:
				{
					controlConfigurationPAT80X control = new controlConfigurationPAT80X(kryptonManager, lang, telbetorFetcher, meter, result);
					((frmKonfiguracja)Parent.FindForm()).AddControl(control);
					break;
				}
			}
		}

		private void controlSearchMeter_VisibleChanged(object sender, EventArgs e)
		{
			timer1.Enabled = Visible;
		}

		/// <summary>
		/// Fills the port menu from the list stored in Tag by DetectCOMPortCount. Until the first
		/// detection, Tag holds the designer's string, so the drop-down is cancelled.
		/// </summary>
		private void buttonComPortList_DropDown(object sender, ContextPositionMenuArgs e)
		{
			menuComPortListItems.Items.Clear();
			if (buttonComPortList.Tag is List<ClassManagerFietchera.ComPort>)
			{
				List<ClassManagerFietchera.ComPort> list = (List<ClassManagerFietchera.ComPort>)buttonComPortList.Tag;
				for (int i = 0; i < list.Count; i++)
				{
					KryptonContextMenuItem kryptonContextMenuItem = new KryptonContextMenuItem();
					kryptonContextMenuItem.Text = list[i].PortName;
					kryptonContextMenuItem.ExtraText = list[i].FriendlyName;
					kryptonContextMenuItem.Click += item_Click;
					kryptonContextMenuItem.Tag = list[i];
					menuComPortListItems.Items.Add(kryptonContextMenuItem);
				}
			}
			else
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Unlocks whenever the base class marks the control as showing, which also restarts the
		/// port polling.
		/// </summary>
		internal override void isShowing()
		{
			base.isShowing();
			interfaceUnlock();
		}

		/// <summary>
		/// Stops the timer so the port list is not rebuilt during a search or test. FindForm() must
		/// return a form, or setting the cursor throws.
		/// </summary>
		private void interfaceLock()
		{
			timer1.Stop();
			foundListPanel.Enabled = false;
			buttonStartSearch.Enabled = false;
			comboBoxMeterModel.Enabled = false;
			buttonComPortList.Enabled = false;
			FindForm().Cursor = Cursors.WaitCursor;
		}

		/// <summary>
		/// Restores the cursor on both the form and this control and resumes port polling.
		/// </summary>
		private void interfaceUnlock()
		{
			foundListPanel.Enabled = true;
			buttonStartSearch.Enabled = true;
			comboBoxMeterModel.Enabled = true;
			buttonComPortList.Enabled = true;
			FindForm().Cursor = Cursors.Default;
			Cursor = Cursors.Default;
			timer1.Start();
		}

		/// <summary>
		/// components owns the timer and the image list created in InitializeComponent.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Row 0 holds the model label and combo box, with the search button spanning rows 0 and 1
		/// in column 2. Row 1 holds the port label and drop button, row 2 the progress group, row 3
		/// the results title and row 4 the results panel. The timer ticks every 1000 ms.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(controlSearchMeterToConfiguration));
			kryptonGroup1 = new KryptonGroup();
			tableLayoutPanel1 = new TableLayoutPanel();
			buttonComPortList = new KryptonDropButton();
			menuComPortList = new KryptonContextMenu();
			menuComPortListItems = new KryptonContextMenuItems();
			labelCOMCount = new KryptonLabel();
			labelFoundedMeter = new KryptonLabel();
			groupSearching = new progressControlClass();
			kryptonGroup2 = new KryptonGroup();
			foundListPanel = new FlowLayoutPanel();
			labelMeterModel = new KryptonLabel();
			comboBoxMeterModel = new KryptonComboBox();
			buttonStartSearch = new KryptonButton();
			timer1 = new System.Windows.Forms.Timer(components);
			meterIconList = new ImageList(components);
			((System.ComponentModel.ISupportInitialize)kryptonGroup1).BeginInit();
			((System.ComponentModel.ISupportInitialize)kryptonGroup1.Panel).BeginInit();
			kryptonGroup1.Panel.SuspendLayout();
			kryptonGroup1.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)kryptonGroup2).BeginInit();
			((System.ComponentModel.ISupportInitialize)kryptonGroup2.Panel).BeginInit();
			kryptonGroup2.Panel.SuspendLayout();
			kryptonGroup2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)comboBoxMeterModel).BeginInit();
			SuspendLayout();
			kryptonGroup1.AutoSize = true;
			kryptonGroup1.Dock = DockStyle.Fill;
			kryptonGroup1.GroupBorderStyle = PaletteBorderStyle.ControlGroupBox;
			kryptonGroup1.Location = new Point(0, 0);
			kryptonGroup1.Name = "kryptonGroup1";
			kryptonGroup1.Panel.Controls.Add(tableLayoutPanel1);
			kryptonGroup1.Size = new Size(665, 506);
			kryptonGroup1.TabIndex = 0;
			tableLayoutPanel1.AutoScroll = true;
			tableLayoutPanel1.AutoSize = true;
			tableLayoutPanel1.ColumnCount = 3;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			tableLayoutPanel1.Controls.Add(buttonComPortList, 1, 1);
			tableLayoutPanel1.Controls.Add(labelCOMCount, 0, 1);
			tableLayoutPanel1.Controls.Add(labelFoundedMeter, 0, 3);
			tableLayoutPanel1.Controls.Add(groupSearching, 0, 2);
			tableLayoutPanel1.Controls.Add(kryptonGroup2, 0, 4);
			tableLayoutPanel1.Controls.Add(labelMeterModel, 0, 0);
			tableLayoutPanel1.Controls.Add(comboBoxMeterModel, 1, 0);
			tableLayoutPanel1.Controls.Add(buttonStartSearch, 2, 0);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 5;
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.Size = new Size(661, 502);
			tableLayoutPanel1.TabIndex = 0;
			buttonComPortList.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
			buttonComPortList.AutoSize = true;
			buttonComPortList.KryptonContextMenu = menuComPortList;
			buttonComPortList.Location = new Point(113, 30);
			buttonComPortList.Name = "buttonComPortList";
			buttonComPortList.Size = new Size(181, 42);
			buttonComPortList.Splitter = false;
			buttonComPortList.StateCommon.Content.LongText.TextH = PaletteRelativeAlign.Near;
			buttonComPortList.StateCommon.Content.LongText.TextV = PaletteRelativeAlign.Far;
			buttonComPortList.StateCommon.Content.ShortText.TextH = PaletteRelativeAlign.Near;
			buttonComPortList.TabIndex = 15;
			buttonComPortList.Tag = "buttonComPortList";
			buttonComPortList.Values.ExtraText = "aaa";
			buttonComPortList.Values.Text = "buttonComPortList";
			buttonComPortList.DropDown += new EventHandler<ContextPositionMenuArgs>(buttonComPortList_DropDown);
			menuComPortList.Items.AddRange(new KryptonContextMenuItemBase[]
			{
				menuComPortListItems
			});
			menuComPortListItems.StandardStyle = false;
			labelCOMCount.Anchor = AnchorStyles.Right;
			labelCOMCount.Location = new Point(9, 41);
			labelCOMCount.Name = "labelCOMCount";
			labelCOMCount.Size = new Size(98, 20);
			labelCOMCount.TabIndex = 2;
			labelCOMCount.Tag = "labelCOMCount";
			labelCOMCount.Values.Text = "labelCOMCount";
			tableLayoutPanel1.SetColumnSpan(labelFoundedMeter, 3);
			labelFoundedMeter.LabelStyle = LabelStyle.TitleControl;
			labelFoundedMeter.Location = new Point(3, 196);
			labelFoundedMeter.Name = "labelFoundedMeter";
			labelFoundedMeter.Size = new Size(183, 29);
			labelFoundedMeter.TabIndex = 5;
			labelFoundedMeter.Tag = "labelFoundedMeter";
			labelFoundedMeter.Values.Text = "labelFoundedMeter";
			groupSearching.Anchor = AnchorStyles.Left;
			groupSearching.AutoSize = true;
			tableLayoutPanel1.SetColumnSpan(groupSearching, 3);
			groupSearching.Location = new Point(3, 78);
			groupSearching.MinimumSize = new Size(526, 0);
			groupSearching.Name = "groupSearching";
			groupSearching.Padding = new Padding(30, 0, 0, 0);
			groupSearching.Size = new Size(556, 112);
			groupSearching.TabIndex = 9;
			groupSearching.Visible = false;
			kryptonGroup2.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			kryptonGroup2.AutoSize = true;
			tableLayoutPanel1.SetColumnSpan(kryptonGroup2, 3);
			kryptonGroup2.GroupBorderStyle = PaletteBorderStyle.ControlGroupBox;
			kryptonGroup2.Location = new Point(3, 231);
			kryptonGroup2.Name = "kryptonGroup2";
			kryptonGroup2.Panel.Controls.Add(foundListPanel);
			kryptonGroup2.Size = new Size(655, 268);
			kryptonGroup2.TabIndex = 6;
			foundListPanel.AutoScroll = true;
			foundListPanel.AutoSize = true;
			foundListPanel.Dock = DockStyle.Fill;
			foundListPanel.Location = new Point(0, 0);
			foundListPanel.Name = "foundListPanel";
			foundListPanel.Size = new Size(651, 264);
			foundListPanel.TabIndex = 0;
			labelMeterModel.Anchor = AnchorStyles.Right;
			labelMeterModel.Location = new Point(3, 3);
			labelMeterModel.Name = "labelMeterModel";
			labelMeterModel.Size = new Size(104, 20);
			labelMeterModel.TabIndex = 10;
			labelMeterModel.Tag = "labelMeterModel";
			labelMeterModel.Values.Text = "labelMeterModel";
			comboBoxMeterModel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			comboBoxMeterModel.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxMeterModel.DropDownWidth = 181;
			comboBoxMeterModel.Location = new Point(113, 3);
			comboBoxMeterModel.Name = "comboBoxMeterModel";
			comboBoxMeterModel.Size = new Size(181, 21);
			comboBoxMeterModel.TabIndex = 11;
			buttonStartSearch.Anchor = AnchorStyles.Left;
			buttonStartSearch.AutoSize = true;
			buttonStartSearch.Location = new Point(300, 18);
			buttonStartSearch.Name = "buttonStartSearch";
			tableLayoutPanel1.SetRowSpan(buttonStartSearch, 2);
			buttonStartSearch.Size = new Size(142, 38);
			buttonStartSearch.TabIndex = 4;
			buttonStartSearch.Tag = "buttonStartSearch";
			buttonStartSearch.Values.Image = (Image)componentResourceManager.GetObject("buttonStartSearch.Values.Image");
			buttonStartSearch.Values.Text = "buttonStartSearch";
			buttonStartSearch.Click += new EventHandler(buttonStartSearch_Click);
			timer1.Interval = 1000;
			timer1.Tick += new EventHandler(timer1_Tick);
			meterIconList.ColorDepth = ColorDepth.Depth32Bit;
			meterIconList.ImageSize = new Size(32, 32);
			meterIconList.TransparentColor = Color.Transparent;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = true;
			Controls.Add(kryptonGroup1);
			Name = "controlSearchMeterToConfiguration";
			Size = new Size(665, 506);
			VisibleChanged += new EventHandler(controlSearchMeter_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)kryptonGroup1.Panel).EndInit();
			kryptonGroup1.Panel.ResumeLayout(false);
			kryptonGroup1.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)kryptonGroup1).EndInit();
			kryptonGroup1.ResumeLayout(false);
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)kryptonGroup2.Panel).EndInit();
			kryptonGroup2.Panel.ResumeLayout(false);
			kryptonGroup2.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)kryptonGroup2).EndInit();
			kryptonGroup2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)comboBoxMeterModel).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
