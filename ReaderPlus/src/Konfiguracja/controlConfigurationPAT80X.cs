/*
 * A control that hosts the PAT80X settings editor and hands its output on to the step that sends
 * configuration to the meter. The constructor opens the editor on the file named by the "File"
 * entry of the result dictionary. When the editor raises Uploaded, the control locks itself and
 * rewrites that same dictionary to hold the new file path. It then passes the dictionary on in a
 * way that depends on the hosting form. The lock is lifted again when isShowing runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using ComponentFactory.Krypton.Toolkit;
using ReaderPlus.OdczytZMiernika;
using PAT80xSettings;

namespace ReaderPlus.Konfiguracja
{
    /// <summary>
    /// Kontrolka do ustawień konfiguracyjnych dla miernika PAT80X
    /// </summary>
    class controlConfigurationPAT80X : ReaderPlus.OdczytZMiernika.baseControlReadFromMeter
    {
        ClassManagerFietchera.MeterDevice _meter;
        /// <summary>
        /// The caller's own dictionary, so changes made here are also seen by whoever built this
        /// control.
        /// </summary>
        Dictionary<string, object> _result = null;
        IContainer components;

        /// <summary>
        /// Only the designer setup runs here, so no settings editor is added and Controls stays
        /// empty.
        /// </summary>
        public controlConfigurationPAT80X()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tworzenie kontrolki
        /// </summary>
        public controlConfigurationPAT80X(KryptonManager managerKryptona
            , Lang lang
            , ClassManagerFietchera managerFietchera
            , ClassManagerFietchera.MeterDevice meter
            , Dictionary<string, object> result)
        {
            this.lang = lang;
            this.kryptonManager = managerKryptona;
            this.telbetorFetcher = managerFietchera;
            _meter = meter;
            _result = result;

            //tytuł okna, trzeba lokalizować po załadowaniu kontrolki
            _titleLabel = this.lang.ReadString("controlConfigurationPAT80X", "labelTitle", "labelTitle");

            //ładowanie kontrolki do konfiguracji miernika PAT80X
            SettingsControl kontrolka = new SettingsControl(this.lang.WczytajJezyk(),
                (string)_result["File"]);
            // The editor is the first control added, which is what interfaceLock and
            // interfaceUnlock reach through Controls[0].
            this.Controls.Add(kontrolka);
            kontrolka.Dock = DockStyle.Fill;

            //dodanie obsługi zdarzeń po zakończeniu ładowania konfiguracji
            kontrolka.Uploaded += kontrolka_Uploaded;
        }

        void kontrolka_Uploaded(object sender, EventArgs e)
        {
            interfaceLock();

            // Other event args are ignored, and the lock set above stays until isShowing runs.
            if (e is SettingsControlEventArgs)
            {
                string filePath = ((SettingsControlEventArgs)e).FilePath;

                // Every other key is dropped, so the next step receives only "File".
                _result.Clear();
                _result.Add("File", filePath);

                OpenSendControl(_result);
            }
        }

        /// <summary>
        /// Otwiera kontrolkę wysyłania konfiguracji - wysyłanie pliku do PAT-80X
        /// </summary>
        void OpenSendControl(Dictionary<string, object> result)
        {
            var frm = this.FindForm();

            // With any other hosting form, nothing is sent.
            if (frm is frmKonfiguracja)
            {
                controlSendMeterConfiguration control = new controlSendMeterConfiguration(this.kryptonManager, this.lang, this.telbetorFetcher, _meter, result);

                ((frmKonfiguracja)this.Parent.FindForm()).AddControl(control);

                // Start runs only after the form has taken the new control.
                control.Start();
            }
            else if (frm is frmReadFromMeter)
            {
                ((frmReadFromMeter)this.FindForm()).LoadSendConfigurationPAT80Xform(_meter, _result);
            }
        }

        /// <summary>
        /// Re-enables the editor and resets both cursors after the base handling, undoing
        /// interfaceLock.
        /// </summary>
        internal override void isShowing()
        {
            base.isShowing();
            interfaceUnlock();
        }

        private void interfaceLock()
        {
            if (Controls.Count > 0)
                this.Controls[0].Enabled = false;
            this.FindForm().Cursor = Cursors.WaitCursor;
        }

        private void interfaceUnlock()
        {
            if (Controls.Count > 0)
                this.Controls[0].Enabled = true;
            this.FindForm().Cursor = Cursors.Default;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
