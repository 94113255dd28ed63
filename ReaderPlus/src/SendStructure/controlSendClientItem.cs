/*
 * Sends one client's structure to a meter from inside a sender form. On a BackgroundWorker it
 * turns the form's Klient element tree into an XML file with mpi530UploadXMLStructureCreator, then
 * hands that file to ClassManagerFietchera and shows progress in progresControl. Start runs
 * StartCommpilingXML, which calls CompilingXML; TransferinfElement walks the tree recursively and
 * may ask the user, on the window's thread, to allow dropping levels deeper than 3 or items beyond
 * 999 in a list. The answers are kept in four flags that are reset on each run. Any No sets
 * brekWithError, which ends the run as Cancel instead of sending. SendEnding reports success,
 * cancel or failure and then closes the parent frmSender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ReaderPlus.OdczytZMiernika;
using ComponentFactory.Krypton.Toolkit;

namespace ReaderPlus.SendStructure
{
    /// <summary>
    /// Kontrolka w konenerze strukturą wysyłająca strukturę do Meter'a
    /// </summary>
    internal partial class controlSendClientItem : baseControlSendToMeter
    {
        /// <summary>
        /// Supplies every user-visible text, and loads the translations for the controls when the
        /// control is constructed.
        /// </summary>
        private Lang _lang;

        /// <summary>
        /// Performs the actual transfer to the meter and reports progress and the end result back
        /// through delegates.
        /// </summary>
        private ClassManagerFietchera _managerFietchera;
        private KryptonManager _kryptonManager;

        /// <summary>
        /// The target meter: its MeterName and comPort go into the title, and it is passed both to
        /// the XML creator and to the send call.
        /// </summary>
        private ClassManagerFietchera.MeterDevice _meter;

        /// <summary>
        /// Created only by the parameterised constructor outside design mode, so Start needs that
        /// constructor.
        /// </summary>
        private BackgroundWorker worker;
        
        /// <summary>
        /// index Klienta indeksowanego od 1
        /// </summary>
        private int _updateclientIndex;

        /// <summary>
        /// czy przerwano przez błąd
        /// </summary>
        private bool brekWithError = false;

        /// <summary>
        /// czy potwierdzono ucięcie struktury
        /// </summary>
        private bool canCutStructure = false;

        /// <summary>
        /// czy potwierdzono usunięcie podobiektów powyżej 999 sztuk
        /// </summary>
        private bool canCutSubObjectCount = false;

        /// <summary>
        /// czy potwierdzono usniecie testpointó powyżej 999 sztuk
        /// </summary>
        private bool canCutTestPointCount = false;
        /// <summary>
        /// Parameterless constructor: it builds only the layout and leaves the worker and all
        /// dependencies unset.
        /// </summary>
        public controlSendClientItem()
        {
            InitializeComponent();
        }

        public controlSendClientItem(KryptonManager managerKryptona, Lang lang, ClassManagerFietchera managerFietchera, int updateClientIndex, ClassManagerFietchera.MeterDevice meter)
        {
            InitializeComponent();

            // In the designer the dependencies are not set up, so palette colours, language
            // loading and the worker are skipped there.
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
            {
                _kryptonManager = managerKryptona;

                // Colours come from the Krypton global palette; the progress control then reuses
                // the table's colour.
                this.BackColor = _kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlClient, PaletteState.Normal);
                this.tableLayoutPanel1.BackColor = _kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.PanelClient, PaletteState.Normal); ;

                _updateclientIndex = updateClientIndex;
                this.progresControl.BackColor = tableLayoutPanel1.BackColor;

                this._managerFietchera = managerFietchera;
                this._meter = meter;
                this._lang = lang;
                _lang.WczytajAutoDlaKontenera(this.Controls, false, "controlSendClientItem");

                _updateclientIndex = updateClientIndex;
                // titleText is reused as the caption of every confirmation dialog in
                // TransferinfElement.
                this.titleText = _lang.ReadString("controlSendClientItem", "labelTitle", "labelTitle").Replace("%1%", _meter.MeterName + "(" + meter.comPort + ")");

                worker = new BackgroundWorker();

            }
            
        }
        /// <summary>
        /// Rozpoczyna wysyłanie danych
        /// </summary>
        public void Start()
        {
            // Each call adds the handler again before starting the worker.
            worker.DoWork += StartCommpilingXML;

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Rozpoczyna przetwarzanie struktury do formatu xml dla Meter'a
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartCommpilingXML(object sender, DoWorkEventArgs e)
        {
            // Clears the previous run's answers so that earlier confirmations do not silently
            // apply to this send.
            brekWithError = false;
            canCutStructure = false;
            canCutSubObjectCount = false;
            canCutTestPointCount = false;

            progresControl.SetInfoState(_lang.ReadStringFromValue("controlSendClientItem", "prepareXML", "Text", "prepareXML"), _lang.ReadStringFromValue("controlSendClientItem", "prepareXML", "Text2", "prepareXML"), true, 2);
            // This runs on the worker's thread, so the window's own work (its messages and
            // questions) is handed to the window's thread.
            Invoke(new MethodInvoker(Application.DoEvents));
            // CompilingXML continues on the worker thread; dialogs inside it are shown through
            // Invoke.
            CompilingXML();
        }

        /// <summary>
        /// Tworzy strukturę XML dla meter i zapisuje ją do pliku
        /// </summary>
        private void CompilingXML()
        {
            mpi530UploadXMLStructureCreator creator = new mpi530UploadXMLStructureCreator();


            // Writes the meter first, then the client (whose Number is set to _updateclientIndex
            // as a string), then the element tree.
            creator.CreateMeter(_meter);

            ((frmSender)this.Parent.FindForm()).Klient.Number = _updateclientIndex.ToString();
            creator.CreateClient(((frmSender)this.Parent.FindForm()).Klient);

            TransferinfElement(creator, ((frmSender)this.Parent.FindForm()).Klient.elementy);

            // Runs even after a No answer, so the file is finished either way; brekWithError
            // decides below whether it is sent.
            creator.CloseAllContainer();

            // The path is read before Dispose, because the creator is released right after.
            string xmlPath = creator.XMLFilePath;
            creator.Dispose();
            creator = null;
            GC.Collect();

            Invoke(new MethodInvoker(Application.DoEvents));
            System.Threading.Thread.Sleep(500);

            // Set by any No answer in TransferinfElement; the finished file is then not sent and
            // the run ends as Cancel.
            if (brekWithError)
            {
                this.SendEnding((int)ClassManagerFietchera.OperacyjneMethody.Cancel);
                return;
            }

            this.StartSendingXML(xmlPath);
        }

        /// <summary>
        /// Pomocnicza metoda do rekurencyjnego do tworzenia struktury XML
        /// </summary>
        /// <param name="creator">twórca struktury</param>
        /// <param name="dzieci">dane strukturalne</param>
        private void TransferinfElement (mpi530UploadXMLStructureCreator creator, List<StructureElement> dzieci)
        {
            // Only the first item's Level is checked, so a whole list counts as too deep when its
            // first item has a Level above 3. For example, a level-4 list is never written.
            if (dzieci.Count > 0 && dzieci[0].Level > 3)
            {
                // After the first answer, every later too-deep list is skipped without asking
                // again.
                if (canCutStructure) return;

                // Yes allows the cut and No stops the run, but in both cases this list is left
                // out.
                if ((DialogResult)Invoke(new Func<DialogResult>(() => KryptonMessageBox.Show(_lang.ReadString("controlSendClientItem", "dialogConfirmCutStructure", "dialogConfirmCutStructure"), titleText, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))) == DialogResult.No)
                {
                    brekWithError = true;
                }
                canCutStructure = true;
                return;
            }

            for (int i = 0; i < dzieci.Count; i++)
            {
                // This is tested on every pass, but after trimming Count is 999, so the user is
                // asked at most once per list. For example, with 1200 items, Yes calls
                // RemoveRange(999, 201) and indices 0 to 998 are kept.
                if (dzieci.Count > 999)
                {
                    // Once trimming has been confirmed anywhere, a later list above 999 is cut
                    // without asking again.
                    if (canCutSubObjectCount)
                        dzieci.RemoveRange(999, dzieci.Count - 999);
                    else if ((DialogResult)Invoke(new Func<DialogResult>(() => KryptonMessageBox.Show(_lang.ReadString("controlSendClientItem", "dialogConfirmCutSubObject", "dialogConfirmCutSubObject"), titleText, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))) == DialogResult.No)
                    {
                        brekWithError = true;
                        return;
                    }
                    else
                    {
                        dzieci.RemoveRange(999, dzieci.Count - 999);
                        canCutSubObjectCount = true;
                    }
                }

                // Opens this element's section. Its children are nested inside it before its test
                // points, and CloaseCurrentSection below closes it.
                creator.CreateContainer(dzieci[i].Text, dzieci[i].Level);
                if (dzieci[i].children != null && dzieci[i].children.Count > 0)
                {
                    this.TransferinfElement(creator, dzieci[i].children);
                }
                // A No deeper in the recursion stops the walk on every level above it.
                if (brekWithError) return;
                
                // The test points come from the form, looked up by the element's Key, and get the
                // same 999 limit and one-time confirmation as sub-objects.
                List<string> pomiary = ((frmSender)this.Parent.FindForm()).getElementTestPoint(dzieci[i].Key);
                if (pomiary.Count>999)
                {
                    // As with sub-objects, a later list of test points above 999 is cut without
                    // asking once the first cut has been confirmed.
                    if (canCutTestPointCount)
                        pomiary.RemoveRange(999, pomiary.Count - 999);
                    else if ((DialogResult)Invoke(new Func<DialogResult>(() => KryptonMessageBox.Show(_lang.ReadString("controlSendClientItem", "dialogConfirmCutTestPointList", "dialogConfirmCutTestPointList"), titleText, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))) == DialogResult.No)
                    {
                        brekWithError = true;
                        return;
                    }
                    else
                    {
                        pomiary.RemoveRange(999, pomiary.Count - 999);
                        canCutTestPointCount = true;
                    }
                }

                for (int j = 0; j < pomiary.Count; j++)
                {
                    creator.CreateTestPoint(pomiary[j]);
                }
                // Pairs with CreateContainer at the top of the loop; the early returns above skip
                // this call.
                creator.CloaseCurrentSection();
            } 
        }
        
        /// <summary>
        /// Rozpoczyna wysyłanie utworzonej struktury do Meter'a
        /// </summary>
        /// <param name="path">ścieżka do pliku strukturalnego xml</param>
        private void StartSendingXML(string path)
        {
            progresControl.SetInfoState(_lang.ReadStringFromValue("controlSendClientItem", "sendXML", "Text", "sendXML"), _lang.ReadStringFromValue("controlSendClientItem", "sendXML", "Text2", "sendXML"), true, 2);
            // Resets the bar before the manager starts reporting through progressUpdate.
            progresControl.SetProgresState(0, 100, 0);
            Invoke(new MethodInvoker(Application.DoEvents));
            SendingXML(path);
        }

        /// <summary>
        /// Wysyła dane i czeka na zakończenie wysyłania
        /// </summary>
        /// <param name="path">ścieżka do pliku strukturalnego xml</param>
        private void SendingXML(string path)
        {
            if (System.IO.File.Exists(path))
            {
                // When the start succeeds, the run ends later in the SendEnding callback; this
                // method just returns.
                if (_managerFietchera.StartSendStrucuture(_meter, path, _updateclientIndex, new ClassManagerFietchera.eventReadProgres(progressUpdate), new ClassManagerFietchera.EndSendStructureToMeterEventHandler(SendEnding)))
                {
                    //wysyłanie rozpoczęte
                    return;
                }              
            }

            // Both a missing file and a refused start are reported as InternalError.
            this.SendEnding((int)ClassManagerFietchera.OperacyjneMethody.InternalError);
        }

        /// <summary>
        /// Aktulizuje wizualizację pasku postępu
        /// </summary>
        /// <param name="value">wartość o którą chcemy zwiększyć pasek postępu</param>
        private void progressUpdate(int value)
        {
            // Passes on each value the manager reports through the eventReadProgres delegate given
            // in SendingXML.
            progresControl.UpdateProgressBar(value);
        }

        /// <summary>
        /// Metoda kończąca pracę klasy
        /// </summary>
        /// <param name="result">Kod zakończenia procesu</param>
        private void SendEnding(int result)
        {
            // Ok gets the success text; any other code gets a general cancel heading plus a
            // specific message below.
            if (result == (int)ClassManagerFietchera.OperacyjneMethody.Ok)
            {
                progresControl.SetInfoState(_lang.ReadStringFromValue("controlSendClientItem", "sendEndOK", "Text", "sendEndOK"), _lang.ReadStringFromValue("controlSendClientItem", "sendEndOK", "Text2", "sendEndOK"), false, 1);
            }
            else
            {
                progresControl.SetInfoState(_lang.ReadString("controlSendClientItem", "sendCancel", "sendCancel"), "", false, -1);

                switch (result)
                {
                    case (int)ClassManagerFietchera.OperacyjneMethody.NoConnection:
                    case (int)ClassManagerFietchera.OperacyjneMethody.NoResponse:
                        // Both connection failures share one message, with the numeric code put in
                        // place of %1%.
                        progresControl.SetErrorInfo(_lang.ReadString("controlSendClientItem", "sendErrorConnection", "sendErrorConnection").Replace("%1%", result.ToString()));
                        break;
                    case (int)ClassManagerFietchera.OperacyjneMethody.Cancel:
                        progresControl.SetErrorInfo(_lang.ReadString("controlSendClientItem", "sendCancel", "sendCancel"));
                        break;
                    case (int)ClassManagerFietchera.OperacyjneMethody.PortNotSet:
                        progresControl.SetErrorInfo(_lang.ReadString("controlSendClientItem", "sendErrorParametr", "sendErrorParametr"));
                        break;
                    default:
                        // Any unlisted code, InternalError included, is shown as a fatal error
                        // with its number.
                        progresControl.SetErrorInfo(_lang.ReadString("controlSendClientItem", "readErrorFatalError", "readErrorFatalError").Replace("%1%", result.ToString()));
                        break;
                }
            }

            // Leaves the final state on screen for one second before the parent frmSender is
            // closed.
            System.Threading.Thread.Sleep(1000);
            ((frmSender)this.Parent.FindForm()).FormClose();
        }
        
    }
}
