/*
 * Runs a modal, page-by-page reading or configuration session against a meter, then saves the
 * result. Pages derived from baseControlReadFromMeter are pushed onto controlStos, where index 0
 * is the page on screen; the back button or a broken busy action pops them. Every page receives
 * the same managerFietchera, and closing waits for both that manager and the top page to stop
 * being busy. Meter data goes into a lazily created temporary file that, on an OK close, is copied
 * to plik_1, a preset newFileName or a path the user picks; ParsujPlikPAT drives this flow for a
 * PAT file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Telbetor;

namespace ReaderPlus.OdczytZMiernika
{
    public partial class frmReadFromMeter : KryptonForm
    {
        private KryptonManager _kryptonManager;
        private ClassManagerFietchera managerFietchera;
        private Lang _lang;
        /// <summary>
        /// The temporary data file: created only by CreateTMP_PlikDanych and closed only by
        /// assigning null to PlikDanych.
        /// </summary>
        private ReaderPlus.DostawcaDanych.DataMeterVAL5Class tmpPlikDanych;
        /// <summary>
        /// Asked first for a PIN by serial number in GetPin, before any dialog is shown.
        /// </summary>
        private ReaderForm.CallbackDelegate _funkcjaGetPIN;

        /// <summary>
        /// Runs the read step before ShowDialog, so the read page is ready and the Shown handler
        /// can start it. Because plik is empty, the save on an OK close uses the dialog branch of
        /// SaveAsNewFile. It returns null on cancel, on a refused save or when no file was written.
        /// </summary>
        internal static ReaderPlus.DostawcaDanych.DataMeterDPEClass ParsujPlikPAT(string file, ReaderForm owner,
            KryptonManager manager, Lang lang, ReaderForm.CallbackDelegate funkcjaGetPIN)
        {
            string plik = "";
            DostawcaDanych.DataMeterDPEClass res = null;
            frmReadFromMeter frm = new frmReadFromMeter(owner, manager, lang, funkcjaGetPIN, ReaderForm.MeterTyp.PAT, plik);
            frm.ParseFilePAT(file);

            // newFileName is filled during FormClosing by SaveAsNewFile after a successful copy,
            // so by the time ShowDialog returns it already names the saved file.
            if (frm.ShowDialog(owner) == DialogResult.OK && !string.IsNullOrEmpty(frm.newFileName) && System.IO.File.Exists(frm.newFileName))
            {
                res = new DostawcaDanych.DataMeterDPEClass(frm.newFileName, lang);
            }
            frm.Dispose();
            frm = null;
            GC.Collect();
            return res;
        }

        /// <summary>
        /// Creates the file only on the first call; later calls return the existing file whatever
        /// model they are given. Both file kinds fit the DataMeterVAL5Class field, and only a newly
        /// created file is opened.
        /// </summary>
        internal DostawcaDanych.DataMeterVAL5Class CreateTMP_PlikDanych(MeterModel meter)
        {
            if (tmpPlikDanych == null)
            {
                switch (meter)
                {
                    case MeterModel.PAT210:
                    case MeterModel.PAT300:
                    case MeterModel.PAT80X:
                        // GetTempPath ends with a directory separator, so plain concatenation
                        // gives a file directly in the temp folder, under the same fixed name on
                        // every run.
                        tmpPlikDanych = new DostawcaDanych.DataMeterDPEClass(System.IO.Path.GetTempPath() + "tmpMeterData.dpe", _lang);
                        break;
                    case MeterModel.None:
                    case MeterModel.Demo:
                    case MeterModel.PAT200:
                    case MeterModel.Unknown:
                        // No file is created for these models, so the field stays null and a later
                        // call tries again.
                        tmpPlikDanych = null;
                        return null;
                    default:
                        tmpPlikDanych = new DostawcaDanych.DataMeterVAL5Class(System.IO.Path.GetTempPath() + "tmpMeterData.val5", _lang);
                        break;
                }
                tmpPlikDanych.Open(true);
            }
            return tmpPlikDanych;
        }

        /// <summary>
        /// The getter exposes the temp file. The setter acts only on null, closing the file and
        /// clearing the field; non-null assignments change nothing.
        /// </summary>
        internal DostawcaDanych.DataMeterVAL5Class PlikDanych
        {
            get
            {
                return tmpPlikDanych;
            }
            set
            {
                if (value == null)
                {
                    if (tmpPlikDanych != null)
                    {
                        tmpPlikDanych.Close();
                        tmpPlikDanych = null;
                    }
                }
            }
        }

        #region Funkcje okna - wszystko co ma pozostać
        internal Form _owner;
        /// <summary>
        /// Destination path for the saved data: preset by the second constructor, or set after a
        /// successful copy in SaveAsNewFile.
        /// </summary>
        internal string newFileName;
        private ReaderForm.MeterTyp _useOnlyMeter;
        /// <summary>
        /// When non-empty, SaveAsNewFile copies straight to this path without asking.
        /// </summary>
        public string plik_1 = "";
        private controlCustomReadConfig kontrolkaconfig;
        /// <summary>
        /// Page stack: index 0 is the visible page and the last element is the first page pushed.
        /// </summary>
        private List<baseControlReadFromMeter> controlStos = new List<baseControlReadFromMeter>();

        public frmReadFromMeter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setup is skipped in the designer. managerFietchera must exist before LoadSearchControl,
        /// because the search page receives it.
        /// </summary>
        internal frmReadFromMeter(ReaderForm owner, KryptonManager manager, Lang lang, ReaderForm.CallbackDelegate funkcjaGetPIN, ReaderForm.MeterTyp useOnlyMeter, string plik)
            : this()
        {
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
            {
                _owner = owner;
                plik_1 = plik;
                _funkcjaGetPIN = funkcjaGetPIN;
                _kryptonManager = manager;
                _lang = lang;
                newFileName = null;
                // The form takes the palette's tool-tip background, and the header panel is set to
                // match because it is a separate control.
                this.BackColor = _kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlToolTip, PaletteState.Normal);
                tableLayoutPanelHeader.BackColor = this.BackColor;

                managerFietchera = new ClassManagerFietchera(useOnlyMeter);
                // Runs before the search page is added, so the collection passed here holds only
                // the header panel.
                _lang.WczytajAutoDlaKontenera(this.Controls, true, this.Name);
                _useOnlyMeter = useOnlyMeter;
                LoadSearchControl();
            }

        }

        /// <summary>
        /// The language code selects an embedded resource whose name ends with
        /// "lang_&lt;code&gt;.xml", compared case-insensitively; for example "EN" matches a name
        /// ending in "lang_en.xml". The Polish file is used when nothing matches.
        /// </summary>
        public frmReadFromMeter(KryptonManager manager, string language, ReaderForm.CallbackDelegate funkcjaGetPIN, ReaderForm.MeterTyp useOnlyMeter, string dpeFilePath)
            : this()
        {
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
            {
                _kryptonManager = manager;
                _funkcjaGetPIN = funkcjaGetPIN;
                // A preset path makes SaveAsNewFile skip the dialog; with a .dpe extension and a
                // DPE temp file, it writes with copyDataToFile.
                newFileName = dpeFilePath;
                // Wczytaj ustawienia języka
                string[] listLangFiles = Zasoby.LoadElementList("ReaderPlus.Lang.lang");
                for (int i = 0; i < listLangFiles.Length; i++)
                {
                    if (listLangFiles[i].ToLower().EndsWith("lang_" + language.ToLower() + ".xml"))
                    {
                        _lang = new Lang(Zasoby.loadXML(listLangFiles[i]));
                        break;
                    }
                }
                if (_lang == null)
                {
                    _lang = new Lang(Zasoby.loadXML("ReaderPlus.Lang.lang_pl.xml"));
                }

                // Language texts are applied twice: first from the configuration-form section,
                // then from this form's own section at 253.
                _lang.WczytajAutoDlaKontenera(this.Controls, true, "frmKonfiguracja");

                this.BackColor = _kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlToolTip, PaletteState.Normal);
                tableLayoutPanelHeader.BackColor = this.BackColor;

                _lang.WczytajAutoDlaKontenera(this.Controls, true, this.Name);
                _useOnlyMeter = useOnlyMeter;

                managerFietchera = new ClassManagerFietchera(_useOnlyMeter);

                LoadSearchControl();
            }

        }

        /// <summary>
        /// The destination is chosen in order: plik_1, then newFileName, then a SaveFileDialog. The
        /// method returns early when there is no temp file, the user cancels, or the owner refuses
        /// to close its file. Errors are logged and shown, with the exception message put in place
        /// of %1%.
        /// </summary>
        internal void SaveAsNewFile()
        {
            if (PlikDanych == null)
            {
                return;
            }

            string plikDoZapisania = "";
            // The path is captured here because the dialog branch clears PlikDanych before the
            // copy.
            string currfilename = PlikDanych.filePath;
            if (string.IsNullOrEmpty(plik_1))
            {
                if (string.IsNullOrEmpty(newFileName))
                {
                    // Closes and releases the temp file before the dialog; the copy later reads it
                    // through currfilename.
                    PlikDanych = null;
                    SaveFileDialog sfd = new SaveFileDialog();
                    // "%1%" becomes the temp file's extension, such as ".dpe" or ".val5", so the
                    // filter offers the matching type.
                    sfd.Filter = _lang.ReadString("ReaderForm", "fileSaveFilter", "fileSaveFilter").Replace("%1%", System.IO.Path.GetExtension(currfilename));
                    if (_owner is ReaderForm)
                    {
                        sfd.InitialDirectory = ((ReaderForm)_owner).setting.LastOpenPath;
                    }
                    // Repeats until the user picks a permitted directory or cancels; a refused
                    // path shows a message and reopens the dialog.
                    do
                    {
                        if (sfd.ShowDialog(this) == DialogResult.OK)
                        {
                            plikDoZapisania = sfd.FileName;
                        }
                        else
                        {
                            plikDoZapisania = null;
                            newFileName = null;
                            break;
                        }
                        if (!ApplicationDataAndAccesInSystem.CanUseThisDirectoryToSaveUserProjectFile(plikDoZapisania))
                        {
                            KryptonMessageBox.Show(_lang.ReadString(this.Name, "selectPathIsDenidet", "selectPathIsDenidet"));
                            plikDoZapisania = null;
                            newFileName = null;
                        }
                        else
                        {
                            break;
                        }
                    } while (true);
                }
                else
                {
                    plikDoZapisania = newFileName;
                }
            }
            else
            {
                plikDoZapisania = plik_1;
            }

            if (!string.IsNullOrEmpty(plikDoZapisania))
            {
                try
                {
                    // The extension check lowercases first, so "x.DPE" passes. In this branch the
                    // data is written by the DPE file object itself, and newFileName stays
                    // unchanged.
                    if (!string.IsNullOrEmpty(newFileName) && System.IO.Path.GetExtension(newFileName.ToLower()) == ".dpe" && PlikDanych is ReaderPlus.DostawcaDanych.DataMeterDPEClass)
                    {
                        ((ReaderPlus.DostawcaDanych.DataMeterDPEClass)PlikDanych).copyDataToFile(newFileName);
                    }
                    else
                    {
                        if (_owner is ReaderForm)
                        {
                            // If the owner will not close its open file, nothing is copied and
                            // newFileName keeps its old value.
                            if (!((ReaderForm)_owner).CloseFile())
                            {
                                return;
                            }
                        }
                        GC.Collect();

                        // Overwrite is allowed, so an existing file at the destination is
                        // replaced.
                        System.IO.File.Copy(currfilename, plikDoZapisania, true);

                        newFileName = plikDoZapisania;
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                    KryptonMessageBox.Show(this, _lang.ReadString("frmReadFromMeter", "errorOnSave", "errorOnSave").Replace("%1%", ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Removes every form control except the TableLayoutPanel header, pushes the page and shows
        /// it. Removed pages stay in controlStos undisposed, so PreviousControl can show them
        /// again. A null argument only clears the form and leaves the stack unchanged.
        /// </summary>
        private void AddControlToStos(baseControlReadFromMeter kontrolka)
        {
            this.Cursor = Cursors.WaitCursor;
            this.SuspendLayout();
            this.SuspendPaint();
            // Zdejmij wszystkie kontrolki
            for (int i = this.Controls.Count - 1; i > -1; i--)
            {
                if (!(this.Controls[i] is TableLayoutPanel))
                {
                    this.Controls.RemoveAt(i);
                }
            }
            // Wstaw kontrolkę
            if (kontrolka != null)
            {
                controlStos.Insert(0, kontrolka);
                kontrolka.Dock = System.Windows.Forms.DockStyle.Fill;
                kontrolka.AutoSize = true;
                this.Controls.Add(kontrolka);
                // Child index 0 is docked last, so the Fill page takes the space left below the
                // top-docked header.
                this.Controls.SetChildIndex(kontrolka, 0);
                labelTitle.Text = kontrolka.Title;
                // Back is enabled only when there is a page to return to, that is with two or more
                // pages on the stack.
                buttonBack.Enabled = controlStos.Count > 1;
                kontrolka.isShowing();
            }
            this.ResumePaint();
            this.ResumeLayout();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Does nothing when fewer than two pages are stacked. Otherwise it disposes the top page
        /// and shows the next one, which keeps the Dock and AutoSize settings it got when pushed.
        /// </summary>
        private void PreviousControl()
        {
            if (controlStos.Count > 1)
            { // Wstaw kontrolkę
                this.Cursor = Cursors.WaitCursor;
                this.SuspendLayout();
                this.SuspendPaint();
                // Zdejmij wszystkie kontrolki
                for (int i = this.Controls.Count - 1; i > -1; i--)
                {
                    if (!(this.Controls[i] is TableLayoutPanel))
                    {
                        this.Controls.RemoveAt(i);
                    }
                }
                baseControlReadFromMeter c = controlStos[0];
                controlStos.RemoveAt(0);
                c.Dispose();
                c = null;

                this.Controls.Add(controlStos[0]);
                this.Controls.SetChildIndex(controlStos[0], 0);
                labelTitle.Text = controlStos[0].Title;
                buttonBack.Enabled = controlStos.Count > 1;
                controlStos[0].isShowing();
                this.ResumePaint();
                this.ResumeLayout();
                this.Cursor = Cursors.Default;
            }
        }
        internal void LoadSearchControl()
        {
            controlSearchMeter cSearchMeter = new controlSearchMeter(_kryptonManager, _lang, managerFietchera);
            cSearchMeter.Name = "controlSearchMeter";
            AddControlToStos(cSearchMeter);
        }

        internal void LoadConfigReadDataControl(ClassManagerFietchera.readConfigClass readConfig)
        {
            controlCustomReadConfig cReadData = new controlCustomReadConfig(_kryptonManager, _lang, managerFietchera, readConfig);
            cReadData.Name = "controlCustomReadConfig";
            AddControlToStos(cReadData);
        }
        /// <summary>
        /// Reading starts at once only when the form is visible; before it is shown, as from
        /// ParseFilePAT, the Shown handler starts it instead.
        /// </summary>
        internal void LoadReadDataControl(ClassManagerFietchera.readConfigClass readConfig)
        {
            controlReadData cReadData = new controlReadData(_kryptonManager, _lang, managerFietchera, readConfig);
            cReadData.Name = "controlReadData";
            AddControlToStos(cReadData);
            if (this.Visible)
            {
                cReadData.StartRead();
            }
        }

        /// <summary>
        /// File options are offered only when the owner is a ReaderForm that itself has an owner
        /// form.
        /// </summary>
        internal void LoadConfigurationMPI530form(ClassManagerFietchera.MeterDevice meter, Dictionary<string, object> configData)
        {
            ReaderPlus.Konfiguracja.controlConfigurationMPI530 cConfig = new Konfiguracja.controlConfigurationMPI530(_kryptonManager, _lang, managerFietchera, meter, configData);
            if (_owner is ReaderForm && ((ReaderForm)_owner).Owner != null)
            {
                cConfig.ShowFileOptions();
            }
            AddControlToStos(cConfig);
        }
        internal void LoadConfigurationPAT80Xform(ClassManagerFietchera.MeterDevice meter, Dictionary<string, object> configData)
        {
            ReaderPlus.Konfiguracja.controlConfigurationPAT80X cConfig = new Konfiguracja.controlConfigurationPAT80X(_kryptonManager, _lang, managerFietchera, meter, configData);
            AddControlToStos(cConfig);
        }

        /// <summary>
        /// Same body as LoadSendConfigurationPAT80Xform: it pushes a send page and starts sending
        /// at once.
        /// </summary>
        internal void LoadSendConfigurationMPI530form(ClassManagerFietchera.MeterDevice meter, Dictionary<string, object> configData)
        {
            Konfiguracja.controlSendMeterConfiguration cConfig = new Konfiguracja.controlSendMeterConfiguration(_kryptonManager, _lang, managerFietchera, meter, configData);
            AddControlToStos(cConfig);
            cConfig.Start();
        }

        internal void LoadSendConfigurationPAT80Xform(ClassManagerFietchera.MeterDevice meter, Dictionary<string, object> configData)
        {
            Konfiguracja.controlSendMeterConfiguration cConfig = new Konfiguracja.controlSendMeterConfiguration(_kryptonManager, _lang, managerFietchera, meter, configData);
            AddControlToStos(cConfig);
            cConfig.Start();
        }

        /// <summary>
        /// A busy fetch manager or busy top page is first broken; BreakActionAndShowPage then does
        /// the pop itself, so a plain PreviousControl runs only when nothing is busy.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            if (controlStos.Count <= 1)
            {
                buttonBack.Enabled = false;
                return;
            }
            if (managerFietchera != null)
            {
                if (managerFietchera.isBusy)
                {
                    BreakActionAndShowPage();
                    return;
                }
            }

            if (controlStos[0].IsBusy)
            {
                BreakActionAndShowPage();
                return;
            }
           
            PreviousControl();
        }

        /// <summary>
        /// Disables the top page, asks the manager and the page to stop, then polls each every 500
        /// ms with DoEvents so the UI keeps processing messages. Cancel is set at the end, so
        /// FormClosing returns without saving.
        /// </summary>
        internal void BreakActionAndClose()
        {
            this.Cursor = Cursors.WaitCursor;
            controlStos[0].Enabled = false;
            if (managerFietchera != null)
            {
                if (managerFietchera.isBusy)
                {
                    managerFietchera.BreakAllAction();
                }
            }

            if (controlStos[0].IsBusy)
            {
                controlStos[0].BreakAllAction();
            }

            // A null manager leaves this loop at once.
            while (true)
            {
                if (managerFietchera != null)
                {
                    if (!managerFietchera.isBusy)
                    {
                        break;
                    }
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(500);
                }
                else
                {
                    break;
                }
            }

            // Waits until the top page reports that it is not busy; there is no time limit.
            while (true)
            {
                if (!controlStos[0].IsBusy)
                {
                    break;
                }
                else
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(500);
                }
            }

            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Unlike BreakActionAndClose, this waits for the manager to stop before asking the page to
        /// break, and it ends by popping the page instead of cancelling.
        /// </summary>
        internal void BreakActionAndShowPage()
        {
            this.Cursor = Cursors.WaitCursor;
            controlStos[0].Enabled = false;
            if (managerFietchera != null)
            {
                if (managerFietchera.isBusy)
                {
                    managerFietchera.BreakAllAction();
                }
            }

            while (true)
            {
                if (managerFietchera != null)
                {
                    if (!managerFietchera.isBusy)
                    {
                        break;
                    }
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(500);
                }
                else
                {
                    break;
                }
            }

            if (controlStos[0].IsBusy)
            {
                controlStos[0].BreakAllAction();
            }

            while (true)
            {
                if (!controlStos[0].IsBusy)
                {
                    break;
                }
                else
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(500);
                }
            }
            PreviousControl();
        }

        /// <summary>
        /// If the manager or the top page is busy, the work is broken and the result becomes
        /// Cancel, so nothing is saved. Only an OK result reaches SaveAsNewFile, and the close is
        /// never cancelled here.
        /// </summary>
        private void frmReadFromMeter_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (managerFietchera != null)
            {
                if (managerFietchera.isBusy)
                {
                    BreakActionAndClose();
                    return;
                }
            }

            if (controlStos[0].IsBusy)
            {
                BreakActionAndClose();
                return;
            }

            if (this.DialogResult == DialogResult.OK)
            {
                SaveAsNewFile();
            }

        }

        /// <summary>
        /// Assigning null closes the temp file if it is still open, for example after a DPE save or
        /// a copy that did not clear it.
        /// </summary>
        private void frmReadFromMeter_FormClosed(object sender, FormClosedEventArgs e)
        {
            PlikDanych = null;
        }

        private void ParseFilePAT(string plik)
        {
            // The search page the constructor showed is released with the pages under it.
            foreach (baseControlReadFromMeter page in controlStos) page.Dispose();
            controlStos.Clear();
            // The PAT file path is passed in the place of a port name, and the storage is a single
            // Primary entry with bank 1 and cells 1 to 1. SaveAsNewFile marks the read for saving.
            ClassManagerFietchera.readConfigClass cRead = new ClassManagerFietchera.readConfigClass();
            cRead.Meter = new ClassManagerFietchera.MeterDevice(ClassManagerFietchera.PatFileDevice, new ClassManagerFietchera.ComPort(plik, ""), "");
            cRead.SaveAsNewFile = true;
            cRead.Storage = new List<KeyValuePair<MemoryType, ClassManagerFietchera.AnalisingMemoryMeterResult>>();
            KeyValuePair<MemoryType, ClassManagerFietchera.AnalisingMemoryMeterResult> first = new KeyValuePair<MemoryType, ClassManagerFietchera.AnalisingMemoryMeterResult>(
                MemoryType.Primary,
                new ClassManagerFietchera.AnalisingMemoryMeterResult
                {
                    banks = new int[] { 1 },
                    firstCell = new int[] { 1 },
                    lastCell = new int[] { 1 }
                });
            cRead.Storage.Add(first);
            // Since the stack was cleared, the read page becomes the only page, so the back button
            // is disabled.
            LoadReadDataControl(cRead);
            // The handler is attached before ShowDialog and removes itself on its first run, so
            // reading starts only once.
            this.Shown += new EventHandler(frmReadFromMeter_Shown);
        }

        private void frmReadFromMeter_Shown(object sender, EventArgs e)
        {
            this.Shown -= new EventHandler(frmReadFromMeter_Shown);
            // The last element is the bottom of the stack; after ParseFilePAT it is the only page,
            // the read page.
            if (controlStos[controlStos.Count - 1] is controlReadData)
            {
                ((controlReadData)controlStos[controlStos.Count - 1]).StartRead();
            }
        }

        /// <summary>
        /// A non-empty PIN from the callback is returned without a dialog. Otherwise frmPinCode is
        /// shown modally over sender: OK returns its PIN and Cancel returns null. Any other result
        /// returns what the callback gave, which is empty or null, or an empty string when there is
        /// no callback.
        /// </summary>
        internal string GetPin(string meter, string serial, Form sender)
        {
            string pin = "";
            if (_funkcjaGetPIN != null)
            {
                pin = _funkcjaGetPIN(serial);
            }
            if (!string.IsNullOrEmpty(pin))
            {
                return pin;
            }
            frmPinCode frm = new frmPinCode(_kryptonManager, _lang, meter, serial);
            DialogResult res = frm.ShowDialog(sender);
            if (res == DialogResult.OK)
            {
                pin = frm.PIN;
            }
            else if (res == DialogResult.Cancel)
            {
                frm.Dispose();
                return null;
            }
            frm.Dispose();
            return pin;
        }
        #endregion
    }
}
