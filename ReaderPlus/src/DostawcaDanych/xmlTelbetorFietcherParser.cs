/*
 * Loads an XML export taken from a meter into an XmlDocument, checks that its layout matches the
 * expected memory type, then walks the tree on a worker thread and writes rows, headers and tree
 * nodes into a DataMeterVAL5Class store. The caller constructs it with a file, a store and a
 * ReadDataInfo, calls OpenFileTestData (which loads the file, fills the static result-ID map from
 * an embedded CSV and fills ReadDataInfo through AnaliseFile), and then calls StartParse with
 * progress and end callbacks. StartParse picks one thread method by the first child's element
 * name. Each thread method sends result elements through AnaliseResultSet, which groups them by
 * function name using the static map. BreakAllAction sets a flag that the loops poll between
 * elements. AnaliseClientsList is a separate path that only reads client attributes from the
 * root's children.
 */
using System;
using System.Xml;
using System.IO;

using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Threading;
using Telbetor;
using ReaderPlus.OdczytZMiernika;

namespace ReaderPlus.DostawcaDanych
{
    // parser jest odpowiedzialny za wyciągnięcie danych z pliku xml pobranych z miernika
    // i umieszczenie ich w bazie
    internal class xmlTelbetorFietcherParser : IDisposable
    {
        // przestrzeń nazw usuwana z nazw wyników
        private const string TelbetorFetcherXmlns = " xmlns=\"http://www.meters.example/TelbetorFetcher.xsd\"";

        // plik
        private string _plik;
        // prryciągnięty do pamięci plik xml
        private XmlDocument plikXML;
        // jeżeli nie wykryty to null
        private DataMeterVAL5Class _baza;

        // delegaty - eventy
        internal delegate void ParserEventProgress(int progres);
        /// <summary>
        /// The end callback receives an EndAnaliseResult; a normal finish passes this parser as
        /// sender, while a stop passes a null sender.
        /// </summary>
        internal delegate void ParserEventEnd(EndAnaliseResult result);

        /// <summary>
        /// Hold the callbacks given to StartParse; they are invoked on the parser thread, not the
        /// UI thread, so handlers that touch WinForms controls have to marshal to the UI thread
        /// themselves.
        /// </summary>
        private event ParserEventProgress _parseProgresCallBack;
        private event ParserEventEnd _parseEndCallBack;

        // powiązania identyfikatorów wyników z funkcjami i kolumnami
        private static Dictionary<int, string[]> powiazaniaDoFunkcji;

        /// <summary>
        /// Write-only; StartParse and every thread method call into whatever store is set here, so
        /// it has to be non-null before StartParse.
        /// </summary>
        internal DataMeterVAL5Class Baza { set { this._baza = value; } }

        // wykryte informacje o eksportowanych danych
        private ReadDataInfo _readDataInfo;

        /// <summary>
        /// Set by StartParse; a Thread is a foreground thread unless IsBackground is set, so a
        /// running parse keeps the process alive until it returns.
        /// </summary>
        private Thread watekParsera;
        /// <summary>
        /// Set by BreakAllAction, cleared by OpenFileTestData, and read by StartParse and by each
        /// parse loop before every element.
        /// </summary>
        private bool breakByUser;

        // konstruktor
        internal xmlTelbetorFietcherParser(string plik, DataMeterVAL5Class baza, ReadDataInfo readDataInfo)
        {
            // readDataInfo must be non-null with analiseStoryedType already set before
            // OpenFileTestData, because AnaliseFile writes into it and switches on that field.
            this._plik = plik;
            // baza przygotowana do pisania danych
            this._baza = baza;
            this._readDataInfo = readDataInfo;
        }

        /// <summary>
        /// Only raises the flag; the element being processed is finished first, the running loop
        /// returns at its next check, and rows already written to the store stay there.
        /// </summary>
        internal void BreakAllAction() { this.breakByUser = true; }

        // konstruktor testowy
        internal xmlTelbetorFietcherParser(string plik)
        {
            // Leaves the store and ReadDataInfo null, so without further setup only
            // AnaliseClientsList can be used; the other paths dereference both.
            this._plik = plik;
        }

        // lista adresów klientów wyszukanych w pliku
        internal List<Dictionary<ClassManagerFietchera.ClientsParameter, string>> AnaliseClientsList()
        {
            // A missing file returns null without logging anything.
            if (File.Exists(_plik))
            {
                try
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // CloseInput makes disposing the reader release the file handle, so the file
                    // is not held open after loading.
                    settings.CloseInput = true;
                    settings.IgnoreComments = true;

                    using (XmlReader xmlR = XmlReader.Create(_plik, settings))
                    {
                        // Replaces the shared document that AnaliseFile, GetElementCount and the
                        // parse threads also read.
                        plikXML = new XmlDocument();
                        plikXML.Load(xmlR);
                        xmlR.Close();
                    }

                    List<Dictionary<ClassManagerFietchera.ClientsParameter, string>> clientAddress = new List<Dictionary<ClassManagerFietchera.ClientsParameter, string>>();

                    XmlNode rootNode = plikXML.DocumentElement;
                    if (rootNode == null)
                        return null;

                    // Every child of the root yields one dictionary, even when none of the listed
                    // attributes is present, in which case that entry is empty.
                    for (int i = 0; i < rootNode.ChildNodes.Count; i++)
                    {
                        XmlNode node = rootNode.ChildNodes[i];
                        Dictionary<ClassManagerFietchera.ClientsParameter, string> tmpAdd = new Dictionary<ClassManagerFietchera.ClientsParameter, string>();
                        for (int j = 0; j < node.Attributes.Count; j++)
                        {
                            // Unknown attributes are ignored; XML forbids duplicate attribute
                            // names on one element, so each key is added at most once and Add
                            // cannot collide.
                            switch (node.Attributes[j].Name)
                            {
                                case "number": tmpAdd.Add(ClassManagerFietchera.ClientsParameter.number, node.Attributes[j].Value); break;
                                case "path": tmpAdd.Add(ClassManagerFietchera.ClientsParameter.path, node.Attributes[j].Value); break;
                                case "name": tmpAdd.Add(ClassManagerFietchera.ClientsParameter.name, node.Attributes[j].Value); break;
                                case "address": tmpAdd.Add(ClassManagerFietchera.ClientsParameter.address, node.Attributes[j].Value); break;
                                case "city": tmpAdd.Add(ClassManagerFietchera.ClientsParameter.city, node.Attributes[j].Value); break;
                                case "zipcode": tmpAdd.Add(ClassManagerFietchera.ClientsParameter.zipcode, node.Attributes[j].Value); break;
                            }
                        }

                        clientAddress.Add(tmpAdd);
                    }

                    return clientAddress;
                }
                catch (Exception exc)
                {
                    // Any failure is logged and the document dropped, and the method falls through
                    // to null, the same result as a missing file.
                    Logger.WriteError(exc);
                    plikXML = null;
                }
            }

            return null;
        }

        // otwiera plik testowy i daje odpowiedź 
        // czy jest prawidłowy plik do analizy danych pomiarowych
        internal bool OpenFileTestData()
        {
            if (File.Exists(_plik))
            {
                try
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.CloseInput = true;
                    settings.IgnoreComments = true;

                    using (XmlReader xmlR = XmlReader.Create(_plik, settings))
                    {
                        plikXML = new XmlDocument();
                        plikXML.Load(xmlR);
                        xmlR.Close();
                    }

                    // The static ID map must be loaded before any parse, because AnaliseResultSet
                    // indexes it for every result.
                    this.LoadTelbetorConnectionLink();
                    // Clears a stop request left from an earlier run so it does not cancel the
                    // next StartParse.
                    this.breakByUser = false;
                    // Exceptions raised inside AnaliseFile, such as Enum.Parse rejecting an
                    // unknown model name, are caught below and turn into false.
                    return AnaliseFile();
                }
                catch(Exception exc)
                {
                    Logger.WriteError(exc);
                    plikXML = null;
                }
            }
            return false;
        }
        
        // zwalnianie zasobów
        public void Dispose()
        {
            // Only drops the reference to the loaded document; there is no unmanaged resource held
            // here.
            if (plikXML != null)
                plikXML = null;
        }

        #region private
        // wykryte informacje o eksportowanych danych
        internal ReadDataInfo readDataInfo { get { return _readDataInfo; } }

        // próba wyszukania 
        internal bool AnaliseFile()
        {
            // Requires plikXML to have been loaded by OpenFileTestData or AnaliseClientsList.
            XmlNode rootNode = plikXML.DocumentElement;
            if (rootNode == null)
                return false;
            
            for (int i = 0; i < rootNode.Attributes.Count; i++)
            {
                if (rootNode.Attributes[i].Name == "model")
                {
                    // Hyphens and surrounding spaces are removed before the case-sensitive enum
                    // lookup, so " PAT-800 " is looked up as "PAT800"; Enum.Parse throws for a
                    // name that is not in MeterModel and never returns null.
                    Object _tmp = Enum.Parse(typeof(Telbetor.MeterModel), rootNode.Attributes[i].Value.Trim().Replace("-", null));
                    if (_tmp != null)
                        this._readDataInfo.miernik = (Telbetor.MeterModel)_tmp;
                    // The trimmed text is kept as it stands because several model names map to one
                    // MeterModel value.
                    this._readDataInfo.model = rootNode.Attributes[i].Value.Trim();
                }
                else if (rootNode.Attributes[i].Name == "SN")
                    this._readDataInfo.serial = rootNode.Attributes[i].Value;
            }

            // Only the first child's element name decides the structure, lowercased and trimmed,
            // so "Bank" becomes "bank"; GetElementCount and StartParse later switch on this stored
            // value.
            if (rootNode.ChildNodes.Count > 0)
            {
                string rootStructure = rootNode.ChildNodes[0].Name;
                rootStructure = rootStructure.ToLower().Trim();
                _readDataInfo.rootStructure = rootStructure;
                // wstępna analiza pod kątem analizy danych
                switch (_readDataInfo.analiseStoryedType)
                {
                    case MemoryType.Bank: if (rootStructure == "bank") return true; break;
                    case MemoryType.Cell: if (rootStructure == "cell") return true; break;
                    case MemoryType.Logger: if (rootStructure == "cell" || rootStructure == "registration") return true;break;
                    case MemoryType.client: if (rootStructure == "client") return true; break;
                    case MemoryType.snapshot: if (rootStructure == "snapshot") return true; break;
                    case MemoryType.settingSet: if (rootStructure == "settingSet") return true;  break;
                }
            }
            // False both when the root has no children and when the layout does not fit the
            // requested memory type.
            return false;
        }

        /// <summary>
        /// Gives the total that Percent treats as 100%: banks sum their cells (banks with 3 and 5
        /// cells give 8), cell and snapshot count root children, client counts measurementPoint
        /// nodes at any depth, registration sums the recordsCount attributes, and anything else
        /// gives -1.
        /// </summary>
        private int GetElementCount()
        {
            XmlNode rootNode = plikXML.DocumentElement;

            switch (_readDataInfo.rootStructure)
            {
                case "bank":
                       {
                        int elements = 0;
                        for (int i = 0; i < rootNode.ChildNodes.Count; i++)
                            elements += rootNode.ChildNodes[i].ChildNodes.Count;
                        return elements;
                    }
                case "cell":
                case "snapshot":
                    return rootNode.ChildNodes.Count;
                case "client":
                    return ScanNodeCountOnTree(rootNode);
                case "registration":
                        {
                            int elements = 0;
                            for (int i = 0; i < rootNode.ChildNodes.Count; i++)
                            {
                                int records;
                                // A recordsCount that does not parse adds nothing to the total,
                                // matching ParseLogger, which skips such registrations.
                                if (Int32.TryParse(rootNode.ChildNodes[i].Attributes["recordsCount"].Value, out records))
                                    elements += records;
                            }
                            return elements;
                        }
            }
            return -1;
        }
        // zliczenie wszystkich punktów testowych
        private int ScanNodeCountOnTree(XmlNode node)
        {
            int counter = 0;

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                XmlNode _node = node.ChildNodes[i];
                // jednostak masz podrzędne masurment object
                if (_node.Name == "measurementPoint")
                    counter++;
                else
                    counter += ScanNodeCountOnTree(_node);
            }
            return counter;
        }

        internal bool StartParse(ParserEventProgress callBackProgres, ParserEventEnd callBackEnd)
        {
            // A stop requested before the start is reported synchronously on the caller's thread
            // with BreakByUser, the store is left untouched and true is returned.
            if (breakByUser)
            {
                callBackEnd.Invoke(new EndAnaliseResult(null, endResultEnum.BreakByUser, null));
                return true;
            }

            bool result = true;

            _parseProgresCallBack = callBackProgres;
            _parseEndCallBack = callBackEnd;

            // StartAddMeterTest creates the target for this meter; for Logger and snapshot types a
            // logger node is added under that tree and becomes the target passed to the thread
            // instead.
            DataMeterVAL5Class.AdresDocelowy adresDocelowy = _baza.StartAddMeterTest(_readDataInfo);
            if (_readDataInfo.analiseStoryedType == MemoryType.Logger|| _readDataInfo.analiseStoryedType == MemoryType.snapshot)
                adresDocelowy = _baza.AddNewLoggetToMeterInTree(adresDocelowy.treeID, _readDataInfo);

            // The thread method follows the file's layout, not the memory type, so a Logger file
            // with a "cell" root is parsed by ParseCell; an unknown layout clears the callbacks
            // and returns false.
            switch (_readDataInfo.rootStructure)
            {
                case "bank": watekParsera = new Thread(ParseBank); break;
                case "cell": watekParsera = new Thread(ParseCell); break;
                case "client": watekParsera = new Thread(ParseTreeData); break;
                case "snapshot": watekParsera = new Thread(ParseSnapShot); break;
                case "registration": watekParsera = new Thread(ParseLogger); break;
                default: result = false; this._parseProgresCallBack = null; this._parseEndCallBack = null; break;
            }

            // The address reaches the thread as its object parameter; true means only that the
            // thread started, and completion is reported later through the end callback.
            if (watekParsera != null)
                watekParsera.Start(adresDocelowy);
            else
                result = false;
            return result;
        }
        // wątek do analizy banków
        private void ParseBank(Object parametr)
        {
            Application.DoEvents();
            // Every thread method pauses half a second before it reads the document.
            Thread.Sleep(500);

            DataMeterVAL5Class.AdresDocelowy adresDocelowy = null;
            // A parameter of any other type leaves the address null and it is passed on as null.
            if (parametr is DataMeterVAL5Class.AdresDocelowy)
                adresDocelowy = (parametr as DataMeterVAL5Class.AdresDocelowy);
            int countElement = GetElementCount();
            int proc = 0;
            int processedElement = 0;
            XmlNode rootNode = plikXML.DocumentElement;
            // The child count is read once; the document is not changed while parsing.
            for (int i = 0, iMax = rootNode.ChildNodes.Count; i < iMax; ++i)
            {
                if (breakByUser)
                {
                    if (_parseEndCallBack != null)
                        _parseEndCallBack.Invoke(new EndAnaliseResult(null, endResultEnum.BreakByUser, null));
                    return;
                }

                XmlNode node = rootNode.ChildNodes[i];

                int brank;
                // A bank number that does not parse is stored as -1.
                if (!Int32.TryParse(node.Attributes["number"].Value, out brank))
                    brank = -1;

                // Restarted for each bank, so Lp is the cell's 1-based position inside its own
                // bank.
                int iterator = 0;
                for (int j = 0; j < node.ChildNodes.Count; j++)
                {
                    iterator++;

                    AnalizeCell(adresDocelowy, brank, node.ChildNodes[j], iterator);
                    processedElement++;
                    if (_parseProgresCallBack != null)
                    {
                        // Progress is reported only when the whole-percent value rises; with 8
                        // elements, after 3 the ratio is 37.5, and Convert.ToInt32 rounds it to
                        // even, giving 38.
                        int _proc = Percent(processedElement, countElement);
                        if (_proc > proc)
                        {
                            proc = _proc;
                            _parseProgresCallBack.Invoke(_proc);
                        }
                    }
                }

            }
            // A normal finish passes the parser as sender and no result data.
            if (_parseEndCallBack != null)
                _parseEndCallBack.Invoke(new EndAnaliseResult(this, endResultEnum.Ok, null));
        }
        // wątek do analizu komórek
        private void ParseCell(Object parametr)
        {
            Application.DoEvents();
            Thread.Sleep(500);

            DataMeterVAL5Class.AdresDocelowy adresDocelowy = null;
            if (parametr is DataMeterVAL5Class.AdresDocelowy)
                adresDocelowy = (parametr as DataMeterVAL5Class.AdresDocelowy);
            int countElement = GetElementCount();
            int proc = 0;
            int processedElement = 0;
            XmlNode rootNode = plikXML.DocumentElement;
            // Unlike ParseBank, the position counter runs across the whole file and the bank is
            // always -1.
            int iterator = 0;
            for (int i = 0; i < rootNode.ChildNodes.Count; i++)
            {
                if (breakByUser)
                {
                    if (_parseEndCallBack != null)
                        _parseEndCallBack.Invoke(new EndAnaliseResult(null, endResultEnum.BreakByUser, null));
                    return;
                }
                iterator++;
                AnalizeCell(adresDocelowy, -1, rootNode.ChildNodes[i], iterator);
                processedElement++;
                if (_parseProgresCallBack != null)
                {
                    int _proc = Percent(processedElement, countElement);
                    if (_proc > proc)
                    {
                        proc = _proc;
                        _parseProgresCallBack.Invoke(_proc);
                    }
                }
            }
            if(_parseEndCallBack != null)
                _parseEndCallBack.Invoke(new EndAnaliseResult(this, endResultEnum.Ok, null));
        }
        // wątek do analizy drzewa
        private void ParseTreeData(Object parametr)
        {
            Application.DoEvents();
            Thread.Sleep(500);

            DataMeterVAL5Class.AdresDocelowy adresDocelowy = null;
            if (parametr is DataMeterVAL5Class.AdresDocelowy)
                adresDocelowy = (parametr as DataMeterVAL5Class.AdresDocelowy);
            int countElement = GetElementCount();
            int proc = 0;
            int processedElement = 0;
            XmlNode rootNode = plikXML.DocumentElement;
            for (int i = 0, iMax = rootNode.ChildNodes.Count; i < iMax; ++i)
            {
                if (breakByUser)
                {
                    if (_parseEndCallBack != null)
                        _parseEndCallBack.Invoke(new EndAnaliseResult(null, endResultEnum.BreakByUser, null));
                    return;
                }
                XmlNode node = rootNode.ChildNodes[i];
                // Each root child is treated as a client whose number, name, description, address,
                // city and zipcode attributes are all read, and a client node is added under the
                // target tree.
                DataMeterVAL5Class.AdresDocelowy adresKlienta = _baza.AddNewClientInTree(adresDocelowy.treeID, _readDataInfo, 
                    node.Attributes["number"].Value, node.Attributes["name"].Value, node.Attributes["description"].Value, node.Attributes["address"].Value, 
                    node.Attributes["city"].Value, node.Attributes["zipcode"].Value);

                // When the store returns no address, that client's subtree is skipped and its
                // points never count toward progress.
                if (adresKlienta != null)
                {
                    // Progress grows by the number of points written under the client, so it moves
                    // in one step per client rather than per point.
                    processedElement += AnaliseMeasurmentObiect(adresKlienta, rootNode.ChildNodes[i]);
                }

                if (_parseProgresCallBack != null)
                {
                    int _proc = Percent(processedElement, countElement);
                    if (_proc > proc)
                    {
                        proc = _proc;
                        _parseProgresCallBack.Invoke(_proc);
                    }
                }
            }
            if (_parseEndCallBack != null)
                _parseEndCallBack.Invoke(new EndAnaliseResult(this, endResultEnum.Ok, null));
        }
        // wątek do analizu snapshot
        private void ParseSnapShot(Object parametr)
        {
            Application.DoEvents();
            Thread.Sleep(500);

            DataMeterVAL5Class.AdresDocelowy adresDocelowy = null;
            if (parametr is DataMeterVAL5Class.AdresDocelowy)
                adresDocelowy = (parametr as DataMeterVAL5Class.AdresDocelowy);
            int countElement = GetElementCount();
            int proc = 0;
            int processedElement = 0;
            XmlNode rootNode = plikXML.DocumentElement;
            int iterator = 0;
            for (int i = 0; i < rootNode.ChildNodes.Count; i++)
            {
                if (breakByUser)
                {
                    if (_parseEndCallBack != null)
                        _parseEndCallBack.Invoke(new EndAnaliseResult(null, endResultEnum.BreakByUser, null));
                    return;
                }
                iterator++;
                // Each root child becomes one row with sequential Lp and bank -1.
                AnalizeSnapShotRegistration(adresDocelowy, -1, rootNode.ChildNodes[i], iterator);
                processedElement++;
                if (_parseProgresCallBack != null)
                {
                    int _proc = Percent(processedElement, countElement);
                    if (_proc > proc)
                    {
                        proc = _proc;
                        _parseProgresCallBack.Invoke(_proc);
                    }
                }
            }
            if (_parseEndCallBack != null)
                _parseEndCallBack.Invoke(new EndAnaliseResult(this, endResultEnum.Ok, null));
        }
        // wątkał do analizu loggerów
        private void ParseLogger(Object parametr)
        {
            Application.DoEvents();
            Thread.Sleep(500);

            DataMeterVAL5Class.AdresDocelowy adresDocelowy = null;
            if (parametr is DataMeterVAL5Class.AdresDocelowy)
                adresDocelowy = (parametr as DataMeterVAL5Class.AdresDocelowy);
            int countElement = GetElementCount();
            int proc = 0;
            int processedElement = 0;

           
            
            XmlNode rootNode = plikXML.DocumentElement;
            for (int i = 0; i < rootNode.ChildNodes.Count; i++)
            {
                if(breakByUser)
                {
                    if(_parseEndCallBack != null)
                        _parseEndCallBack.Invoke(new EndAnaliseResult(null, endResultEnum.BreakByUser, null));
                    return;
                }
                XmlNode registration = rootNode.ChildNodes[i];

                int records;
                int numer;
                // A registration whose recordsCount or number does not parse is skipped
                // completely, with no node created for it.
                if (!Int32.TryParse(registration.Attributes["recordsCount"].Value, out records))
                    continue;
                if (!Int32.TryParse(registration.Attributes["number"].Value, out numer))
                    continue;

                // The node key is "Registration_" plus the number and the display text uses number
                // + 1, so number 0 gives "Registration_0" and "%2% 1".
                DataMeterVAL5Class.AdresDocelowy adresRejestr = _baza.AddNewRegistrationInLoggerInTree(adresDocelowy.treeID, _readDataInfo, "Registration_" + numer.ToString(), "%2% " + (numer + 1).ToString());

                // Stays at DateTime.MinValue, and the step stays zero, until a resultSet child
                // supplies the registration's times.
                DateTime startRejestracja = DateTime.MinValue;
                DateTime endRejestracja;
                
                TimeSpan okresZapisu = new TimeSpan();

                int recodrCounter = 0;
                
                for (int j = 0; j < registration.ChildNodes.Count; j++)
                {
                    if (breakByUser)
                    {
                        if (_parseEndCallBack != null)
                            _parseEndCallBack.Invoke(new EndAnaliseResult(null, endResultEnum.BreakByUser, null));
                        return;
                    }
                    XmlNode node = registration.ChildNodes[j];
                    // Child names are compared lowercased; a resultSet has to come before the
                    // records for their times to use the computed step.
                    if (node.Name.ToLower().Trim() == "resultset")
                    {
                        AnalizeRegistrationSummary(adresRejestr, node, out startRejestracja, out endRejestracja);
                        if (records > 0)
                            okresZapisu = new TimeSpan((endRejestracja.Ticks - startRejestracja.Ticks) / records);
                    }
                    else if(node.Name.ToLower().Trim() == "record")
                    {
                        // The time is advanced before the record is stored, so with the example
                        // above the first record is stamped 10:01 and the tenth 10:10.
                        startRejestracja = startRejestracja.Add(okresZapisu);
                        recodrCounter++;
                        AnalizeRecord(adresRejestr, node, startRejestracja, recodrCounter);
                        processedElement++;

                        if (_parseProgresCallBack != null)
                        {
                            int _proc = Percent(processedElement, countElement);
                            if (_proc > proc)
                            {
                                proc = _proc;
                                _parseProgresCallBack.Invoke(_proc);
                            }
                        }
                    }
                }
            }

            if (_parseEndCallBack != null)
                _parseEndCallBack.Invoke(new EndAnaliseResult(this, endResultEnum.Ok, null));
        }

        // analiza w banku komórki
        private void AnalizeCell(DataMeterVAL5Class.AdresDocelowy adresDocelowy, int bank, XmlNode node, long testLp)
        {
            // Builds one row for a cell: the target address, the bank passed in (-1 outside banks)
            // and the position as Lp.
            DataMeterVAL5Class.newRow newRow = new DataMeterVAL5Class.newRow();

            newRow.adres = adresDocelowy;
            newRow.bank = bank;
            newRow.Lp = testLp;
            
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                // The cell number is read from the cell node's own number attribute; if it does
                // not parse, the cell is dropped without writing anything.
                if (!Int32.TryParse(node.Attributes["number"].Value, out newRow.cell))
                    return;

                AnaliseResultSet(node.ChildNodes[i], newRow.dane);
            }

            // A row is written only with a non-negative cell number and at least one function
            // group of results.
            if (newRow.cell > -1 && newRow.dane.Count> 0)
                _baza.AddRow(newRow);
         }
        

        // analiza nagłówka w logerze -- tak jak by ResultSet
        private void AnalizeRegistrationSummary(DataMeterVAL5Class.AdresDocelowy adresDocelowy, XmlNode node, out DateTime startTime, out DateTime endTime)
        {
            // Both times start at DateTime.MinValue, so a missing start or end result leaves that
            // output at MinValue.
            startTime = DateTime.MinValue;
            endTime = DateTime.MinValue;

            Dictionary<string, List<DataMeterVAL5Class.newValue>> dane = new Dictionary<string, List<DataMeterVAL5Class.newValue>>();

            AnaliseResultSet(node, dane);

            // jeżeli w danych podstawowe dane zawiera czas i data startu 
            // tworzymy pole z czasem wykonywania odczytu
            if (dane.ContainsKey("ShowAlways"))
            {
                DateTime start = DateTime.Now;
                DateTime end = DateTime.Now;

                for (int i = 0; i < dane["ShowAlways"].Count; i++)
                {
                    if (dane["ShowAlways"][i].ID == 23256)
                        start = (DateTime)dane["ShowAlways"][i].value;
                    if (dane["ShowAlways"][i].ID == 23257)
                        end = (DateTime)dane["ShowAlways"][i].value;
                }

                TimeSpan interval = end - start;
                DataMeterVAL5Class.newValue newVal = new DataMeterVAL5Class.newValue();
                newVal.columnName = "ShowAlways_TIME_REGISTRATION_TimeSpan";
                // ID -1 marks this value as computed here; it is added straight to the group
                // without going through the ID map.
                newVal.ID = -1;
                newVal.text = "t";
                newVal.value = interval;
                dane["ShowAlways"].Add(newVal);
            }
            List<DataMeterVAL5Class.newValue> headerResultSetValue = new List<DataMeterVAL5Class.newValue>();
            // All groups are flattened into one list for the header, in the dictionary's
            // enumeration order.
            foreach (KeyValuePair<string, List<DataMeterVAL5Class.newValue>> pair in dane)
                headerResultSetValue.AddRange(pair.Value);

            // The header is written only when at least one value was found.
            if(headerResultSetValue.Count>0)
                _baza.AddGroupHeader(adresDocelowy, headerResultSetValue);

            // The output times come only from values that really are DateTime with those IDs, so
            // unlike the duration above, absent IDs leave MinValue rather than the current time.
            for(int i=0;i<headerResultSetValue.Count;i++)
            {
                if(headerResultSetValue[i].value is DateTime)
                {
                    // czas ładuje się szybciej 
                    if (headerResultSetValue[i].ID == 23256)
                        startTime = (DateTime)headerResultSetValue[i].value;
                    else if(headerResultSetValue[i].ID == 23257)
                        endTime = (DateTime)headerResultSetValue[i].value;
                }
            }
        }

        // analiza snapShot
        private void AnalizeSnapShotRegistration(DataMeterVAL5Class.AdresDocelowy adresDocelowy, int bank, XmlNode node, long testLp)
        {
            // Like AnalizeCell but without a cell number: each child of the snapshot node is read
            // as a result set and the row is written whenever any group was found.
            DataMeterVAL5Class.newRow newRow = new DataMeterVAL5Class.newRow();

            newRow.adres = adresDocelowy;
            newRow.bank = bank;
            newRow.Lp = testLp;

            for (int i = 0; i < node.ChildNodes.Count; i++)
                AnaliseResultSet(node.ChildNodes[i], newRow.dane);

            if (newRow.dane.Count > 0)
                _baza.AddRow(newRow);

        }

        // analiza rejestracji
        private void AnalizeRecord(DataMeterVAL5Class.AdresDocelowy adresDocelowy, XmlNode node, DateTime time,int testLp)
        {
            // Builds a row for one logger record with bank -1 and the record's 1-based position
            // within its registration as Lp.
            DataMeterVAL5Class.newRow newRow = new DataMeterVAL5Class.newRow();

            newRow.adres = adresDocelowy;
            newRow.bank = -1;
            newRow.Lp = testLp;

            for (int i = 0; i < node.ChildNodes.Count; i++)
                AnaliseResultSet(node.ChildNodes[i], newRow.dane);

            // The basic group is created if the record had none, so the sample time always has a
            // group to go into.
            if (!newRow.dane.ContainsKey(DataMeterVAL5Class.specificFunction.ShowAlways.ToString()))
                newRow.dane.Add(DataMeterVAL5Class.specificFunction.ShowAlways.ToString(), new List<DataMeterVAL5Class.newValue>());

            DataMeterVAL5Class.newValue newVal = new DataMeterVAL5Class.newValue();
            // The computed time is stored under ID 23258 with column name "ShowAlways_TimeSample".
            newVal.ID = 23258;//sampleTime
            newVal.text = "TimeSample";
            newVal.value = time;
            newVal.columnName = DataMeterVAL5Class.specificFunction.ShowAlways.ToString() + "_TimeSample";
            newRow.dane[DataMeterVAL5Class.specificFunction.ShowAlways.ToString()].Add(newVal);
            // Always true at this point because the basic group was just ensured, so every record
            // is written.
            if (newRow.dane.Count > 0)
                _baza.AddRow(newRow);
        }


        // głęboka analiza obiektów pomiarowych
        private int AnaliseMeasurmentObiect(DataMeterVAL5Class.AdresDocelowy adresDocelowy, XmlNode node)
        {
            // rekurencyjnie przeszukujemy drzewo w głąb za znajdywania punktów testowych
            int counter = 0;
            // wyznaczanie czy pomiar został wykonany domylnym pamęcią czy czyimś own czyli func
            int ownCounter = 0;
            // Walks the client tree depth first: object and sub-object nodes become tree nodes
            // under the current address, point nodes become rows, and the return value is the
            // number of points written at any depth below.
            for (int i = 0, iMax = node.ChildNodes.Count; i < iMax; ++i)
            {
                XmlNode _node = node.ChildNodes[i];
                if (_node.Name == "measurementObject" || _node.Name == "measurementSubObject")
                {
                    // Only the last segment of the backslash path is used as the node key:
                    // "A\\B\\C" gives "\\C" from Substring and "C" after the trim, and a path with
                    // no backslash is used whole.
                    string path = _node.Attributes["path"].Value;
                    // wydobycie nazwy z path - to taka paranoja ale niestety jest potrzebna bo 
                    // w strukturze jest też nazwa ale po visual basic lipa jedna wielka
                    int startIndex = path.LastIndexOf('\\');
                    if (startIndex > -1)
                        path = path.Substring(startIndex).Trim('\\');

                    DataMeterVAL5Class.AdresDocelowy adresPodIndeks = _baza.AddNewMesaurmentObiectTree(adresDocelowy.treeID, _readDataInfo, path, _node.Attributes["name"].Value);

                    // When the store returns no address, that object's whole subtree is skipped.
                    if(adresPodIndeks != null)
                    {
                        // Point numbering restarts after each child object, so the sequence point,
                        // point, object, point yields Lp 1, 2 and then 1.
                        ownCounter = 0;
                        counter += AnaliseMeasurmentObiect(adresPodIndeks, _node);
                    }
                }
                else if (_node.Name == "measurementPoint")
                {
                    ownCounter++;
                    // Each point adds the 1 returned by AnaliseTestPoint to the count.
                    counter += AnaliseTestPoint(adresDocelowy, _node, ownCounter);
                }
            }
            return counter;
        }

        // analiza punktu pomiarowego
        private int AnaliseTestPoint(DataMeterVAL5Class.AdresDocelowy adresDocelowy, XmlNode node, long testPointLp)
        {
            // Only measurementPoint nodes are stored; anything else returns 0 and so adds nothing
            // to progress.
            if (node.Name != "measurementPoint")
                return 0;

            DataMeterVAL5Class.newRow newRow = new DataMeterVAL5Class.newRow();

            newRow.adres = adresDocelowy;
            newRow.bank = -1;
            newRow.cell = -1;
            // Unlike objects, a point keeps its full path along with its name.
            newRow.path = node.Attributes["path"].Value;
            newRow.name = node.Attributes["name"].Value;
            newRow.Lp = testPointLp;

            for (int i = 0; i < node.ChildNodes.Count; i++)
                AnaliseResultSet(node.ChildNodes[i], newRow.dane);

            if (newRow.dane == null)
                newRow.dane = new Dictionary<string, List<DataMeterVAL5Class.newValue>>();

            // A point with no recognised results is still stored under an "EMPTY" group, so it
            // appears in the tree.
            if (newRow.dane.Count == 0)
                newRow.dane.Add("EMPTY", new List<DataMeterVAL5Class.newValue>());

            // Always true after the lines above, so every measurementPoint becomes a row.
            if (newRow.dane != null && newRow.dane.Count > 0)
                _baza.AddRow(newRow);
            return 1;
        }

        // analiza zestawu wyników i przypisanie ich do funkcji
        private void AnaliseResultSet(XmlNode node, Dictionary<string, List<DataMeterVAL5Class.newValue>> dane)
        {
            // Children are matched by lowercased name; unknown element names and results that fail
            // to parse (null) are skipped.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                XmlNode child = node.ChildNodes[i];
                string childName = child.Name.ToLower().Trim();
                DataMeterVAL5Class.newValue newVal = null;

                if (childName == "numericresult")
                    newVal = AnaliseNumericResult(child);
                else if (childName == "logicalresult")
                    newVal = AnaliseLogicalResult(child);
                else if (childName == "timeresult")
                    newVal = AnaliseTimeResult(child);
                else if (childName == "barcoderesult")
                    newVal = AnaliseBarcodeResult(child);
                else if (childName == "waveformresult")
                    newVal = AnaliseWaveFormResult(child);
                else if (childName == "textresult")
                    newVal = AnaliseTextResult(child);

                if (newVal == null)
                    continue;

                // Every result ID must be a key of the map loaded from the CSV, since the
                // Dictionary indexer throws KeyNotFoundException for an absent key; link[0] is the
                // function group and link[1] the column name.
                string[] link = powiazaniaDoFunkcji[newVal.ID];
                string function = link[0];
                newVal.columnName = link[1];
                if (!dane.ContainsKey(function))
                    dane.Add(function, new List<DataMeterVAL5Class.newValue>());
                dane[function].Add(newVal);

                // A numeric result's flag is stored as a separate value, under the function group
                // and column that its own ID maps to.
                if (newVal.subValue != null)
                {
                    link = powiazaniaDoFunkcji[newVal.subValue.ID];
                    function = link[0];
                    newVal.subValue.columnName = link[1];
                    if (!dane.ContainsKey(function))
                        dane.Add(function, new List<DataMeterVAL5Class.newValue>());
                    dane[function].Add(newVal.subValue);
                }
            }
        }

        // wynik liczbowy
        private DataMeterVAL5Class.newValue AnaliseNumericResult(XmlNode node)
        {
            // The child switch here is case-sensitive, unlike the lowercased match in
            // AnaliseResultSet; a resultID that does not parse rejects the whole result.
            int resultID = -1;
            string name = "";
            string unit = "";
            string value = "";
            DataMeterVAL5Class.newValue flag = null;

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                XmlNode child = node.ChildNodes[i];
                switch (child.Name)
                {
                    case "resultID":
                        if (!Int32.TryParse(child.InnerText, out resultID))
                            return null;
                        break;
                    case "name": name = child.InnerXml.Replace(TelbetorFetcherXmlns, null); break;
                    case "unit": unit = child.InnerXml; break;
                    // Only &gt; and &lt; are unescaped, because InnerXml keeps entities. Other
                    // entities such as &amp; stay escaped in the stored value.
                    case "value": value = child.InnerXml.Replace("&gt;", ">").Replace("&lt;", "<"); break;
                    case "flag": flag = AnaliseLogicalResult(child); break;
                }
            }

            DataMeterVAL5Class.newValue newVal = new DataMeterVAL5Class.newValue();
            newVal.ID = resultID;
            // Value and unit are joined with a space, so "230" and "V" give "230 V"; with no unit
            // the text ends in a space.
            newVal.value = value + " " + unit;
            newVal.text = name;
            // A flag child is parsed as a logical result and travels along as subValue.
            newVal.subValue = flag;
            return newVal;
        }

        // wynik logiczny
        private DataMeterVAL5Class.newValue AnaliseLogicalResult(XmlNode node)
        {
            int resultID = -1;
            string name = "";
            string value = "";

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                XmlNode child = node.ChildNodes[i];
                switch (child.Name)
                {
                    case "resultID":
                        if (!Int32.TryParse(child.InnerText, out resultID))
                            return null;
                        break;
                    case "name": name = child.InnerXml.Replace(TelbetorFetcherXmlns, null); break;
                    // The value is the raw InnerXml with no entities unescaped.
                    case "value": value = child.InnerXml; break;
                }
            }

            DataMeterVAL5Class.newValue newVal = new DataMeterVAL5Class.newValue();
            newVal.ID = resultID;
            newVal.value = value;
            newVal.text = name;
            return newVal;
        }

        // wynik czasowy
        private DataMeterVAL5Class.newValue AnaliseTimeResult(XmlNode node)
        {
            int resultID = -1;
            string name = "";
            string unit = "";
            string value = "";

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                XmlNode child = node.ChildNodes[i];
                switch (child.Name)
                {
                    case "resultID":
                        if (!Int32.TryParse(child.InnerText, out resultID))
                            return null;
                        break;
                    case "name": name = child.InnerXml.Replace(TelbetorFetcherXmlns, null); break;
                    case "unit": unit = child.InnerXml; break;
                    case "value": value = child.InnerXml; break;
                }
            }

            DataMeterVAL5Class.newValue newVal = new DataMeterVAL5Class.newValue();
            newVal.ID = resultID;
            // ID 5196 is read as a duration in whole seconds: "90" becomes the TimeSpan text
            // "00:01:30" followed by the unit.
            if (resultID == 5196)
            {
                // czas trwania w sekundach
                int seconds;
                if (!Int32.TryParse(value, out seconds))
                    return null;
                TimeSpan duration = new TimeSpan(0, 0, seconds);
                newVal.value = duration.ToString() + " " + unit;
            }
            else
            {
                // czas w sekundach od 1970-01-01
                DateTime date = new DateTime(1970, 1, 1, 0, 0, 0);
                long seconds;
                if (!Int64.TryParse(value, out seconds))
                    return null;
                date = date.AddSeconds(seconds);
                newVal.value = date;
            }
            newVal.text = name;
            return newVal;
        }

        // wynik kodu kreskowego
        private DataMeterVAL5Class.newValue AnaliseBarcodeResult(XmlNode node)
        {
            int resultID = -1;
            string name = "";
            string value = "";

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                XmlNode child = node.ChildNodes[i];
                switch (child.Name)
                {
                    case "resultID":
                        if (!Int32.TryParse(child.InnerText, out resultID))
                            return null;
                        break;
                    case "name": name = child.InnerXml.Replace(TelbetorFetcherXmlns, null); break;
                    // Only &gt; is unescaped here; other entities stay as written.
                    case "value": value = child.InnerXml.Replace("&gt;", ">"); break;
                }
            }

            DataMeterVAL5Class.newValue newVal = new DataMeterVAL5Class.newValue();
            newVal.ID = resultID;
            newVal.value = value;
            newVal.text = name;
            return newVal;
        }

        // przebieg - lista próbek
        private DataMeterVAL5Class.newValue AnaliseWaveFormResult(XmlNode node)
        {
            // The en-GB culture fixes the dot as decimal separator regardless of system settings;
            // NumberStyles.Any also allows thousands separators, exponents and currency symbols.
            CultureInfo culture = CultureInfo.CreateSpecificCulture("en-GB");
            int resultID = -1;
            string name = "";
            string unit = "";
            List<double> samples = new List<double>();

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                XmlNode child = node.ChildNodes[i];
                switch (child.Name)
                {
                    case "resultID":
                        if (!Int32.TryParse(child.InnerText, out resultID))
                            return null;
                        break;
                    case "name": name = child.InnerXml.Replace(TelbetorFetcherXmlns, null); break;
                    case "unit": unit = child.InnerXml; break;
                    case "sample":
                        double sample;
                        // A sample that does not parse is dropped without notice, so the list can
                        // be shorter than the number of sample elements.
                        if (Double.TryParse(child.InnerXml.ToLower(), NumberStyles.Any, culture, out sample))
                            samples.Add(sample);
                        break;
                }
            }

            DataMeterVAL5Class.newValue newVal = new DataMeterVAL5Class.newValue();
            newVal.ID = resultID;
            // Stored as a List<double> and labelled with the unit in brackets, such as "Current
            // [A]".
            newVal.value = samples;
            newVal.text = name + " [" + unit + "]";
            return newVal;
        }

        // wynik tekstowy
        private DataMeterVAL5Class.newValue AnaliseTextResult(XmlNode node)
        {
            int resultID = -1;
            string name = "";
            string value = "";

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                XmlNode child = node.ChildNodes[i];
                switch (child.Name)
                {
                    case "resultID":
                        if (!Int32.TryParse(child.InnerText, out resultID))
                            return null;
                        break;
                    case "name": name = child.InnerXml.Replace(TelbetorFetcherXmlns, null); break;
                    // The value is the raw InnerXml with no entities unescaped.
                    case "value": value = child.InnerXml; break;
                }
            }

            DataMeterVAL5Class.newValue newVal = new DataMeterVAL5Class.newValue();
            newVal.ID = resultID;
            newVal.value = value;
            newVal.text = name;
            return newVal;
        }

        // dane klienta z węzła
        private DataMeterVAL5Class.client AnaliseClient(XmlNode node)
        {
            try
            {
                int number;
                // A number that does not parse returns null; a missing attribute makes the indexer
                // return null, and the resulting exception is swallowed by the empty catch, also
                // giving null.
                if (!Int32.TryParse(node.Attributes["number"].InnerText, out number))
                    return null;
                string path = node.Attributes["path"].InnerText;
                string name = node.Attributes["name"].InnerText;
                string address = node.Attributes["address"].InnerText;
                string city = node.Attributes["city"].InnerText;
                string zipcode = node.Attributes["zipcode"].InnerText;
                return new DataMeterVAL5Class.client(number, path, name, address, city, zipcode);
            }
            catch
            {
            }
            return null;
        }

        // procent wykonania
        private int Percent(int element, int countElement)
        {
            // A total of zero or below, including the -1 from GetElementCount, reports 100
            // immediately.
            if (countElement <= 0)
                return 100;

            int proc = Convert.ToInt32(Convert.ToDouble(element) / countElement * 100d);
            // Clamped because the processed count can pass the declared total, for instance when a
            // registration holds more record elements than its recordsCount.
            if (proc > 100)
                proc = 100;
            return proc;
        }

        // wczytanie powiązań identyfikatorów wyników z funkcjami
        private void LoadTelbetorConnectionLink()
        {
            // The map is static and loaded once for the process, then shared by every parser
            // instance.
            if (powiazaniaDoFunkcji != null && powiazaniaDoFunkcji.Count > 0)
                return;

            // Read from an embedded resource; when it cannot be opened the map stays as it was.
            StreamReader reader = Zasoby.laodFile("ReaderPlus.DostawcaDanych.Identyfikatory_wynikow.csv");
            if (reader == null)
                return;

            powiazaniaDoFunkcji = new Dictionary<int, string[]>();
            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                if (string.IsNullOrEmpty(line))
                    continue;

                // Lines are split on ';' and need at least three columns; column 1 holds the ID
                // and column 0 the name, and a line whose ID does not parse is skipped.
                string[] columns = line.Split(';');
                if (columns.Length < 3)
                {
                    // Short lines pause a debug session and are otherwise skipped.
                    Logger.BreakInDebugMode();
                    continue;
                }

                int id;
                if (!Int32.TryParse(columns[1], out id))
                    continue;

                // The name is split on '_': the second part is the function group and all parts
                // from the second on, joined again with '_', form the column, so
                // "X_ShowAlways_TimeSample" maps to "ShowAlways" and "ShowAlways_TimeSample".
                string[] nameParts = columns[0].Split('_');
                string[] link = new string[2];
                link[0] = nameParts[1].Trim('_');
                link[1] = "";
                for (int i = 1; i < nameParts.Length; i++)
                    link[1] = link[1] + "_" + nameParts[i];
                link[1] = link[1].Trim('_');
                // Dictionary.Add throws on a duplicate ID, and OpenFileTestData catches that and
                // returns false.
                powiazaniaDoFunkcji.Add(id, link);
            }
            reader.Close();
            reader.Dispose();
        }
        #endregion

        // informacje o odczytanych danych
        internal class ReadDataInfo
        {
            /// <summary>
            /// Set by AnaliseFile from the root's model attribute.
            /// </summary>
            internal Telbetor.MeterModel miernik;
            // the model as the meter or file names it (PAT-800, PAT-801 share one MeterModel)
            internal string model;
            internal string serial;
            /// <summary>
            /// Set by the caller before OpenFileTestData; it decides which root layout AnaliseFile
            /// accepts and whether StartParse adds a logger node.
            /// </summary>
            internal Telbetor.MemoryType analiseStoryedType;
            /// <summary>
            /// The lowercased name of the root's first child, written by AnaliseFile and switched
            /// on by GetElementCount and StartParse.
            /// </summary>
            internal string rootStructure;
        }

        // wynik zakończenia analizy
        internal class EndAnaliseResult
        {
            private xmlTelbetorFietcherParser _sender;
            private endResultEnum _endResult;
            internal object resultData;

            /// <summary>
            /// Leaves the sender and data null and the result at its default, Ok.
            /// </summary>
            internal EndAnaliseResult()
            {
            }

            internal EndAnaliseResult(xmlTelbetorFietcherParser sender, endResultEnum endResult, object _resultData)
            {
                this._sender = sender;
                this._endResult = endResult;
                this.resultData = _resultData;
            }

            internal xmlTelbetorFietcherParser sender { get { return _sender; } }
            internal endResultEnum endResult { get { return _endResult; } }
        }

        /// <summary>
        /// Within this parser only Ok and BreakByUser are reported.
        /// </summary>
        internal enum endResultEnum
        {
            Ok = 0,
            Error = 1,
            ClientList = 2,
            Empty = 3,
            BreakByUser = 4,
        }
    }
}
