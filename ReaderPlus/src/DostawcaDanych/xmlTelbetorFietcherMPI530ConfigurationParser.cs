/*
 * Loads an MPI530 XML file, checks that its root element and first child fit the memory type set
 * in readDataInfo, and for configuration data collects numbered name lists for objects and
 * measurement points. OpenFileMPI530Configuration reads the file into plikXML and at once calls
 * AnaliseFileMPI530Configuration. That method fills readDataInfo from the root attributes and
 * stores the first child's lowercased name as rootStructure. StartParseMPI530Configuration then
 * walks the groups with that name and stores List<NameList> results in Wyniki, keyed by
 * description type. Nothing here assigns analiseStoryedType, so the caller must set it through
 * readDataInfo before opening. BreakAllAction sets a flag that makes a later parse return without
 * work, and opening clears that flag.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Collections.Generic;

namespace ReaderPlus.DostawcaDanych
{
    /// <summary>
    /// Parser plami konfiguracyjnego miernika MPI530
    /// </summary>
    internal class xmlTelbetorFietcherMPI530ConfigurationParser : IDisposable
    {
        /// <summary>
        /// Path given to the constructor; it is only read, by the existence check and the XML
        /// reader.
        /// </summary>
        private string _plik;
        /// <summary>
        /// Null until a load succeeds, and set back to null by a failed load or by Dispose. Analyse
        /// and ParseSetting dereference it without checking, so they need a successful open first.
        /// </summary>
        private XmlDocument plikXML;
        /// <summary>
        /// Set by BreakAllAction and cleared after each successful load. While set,
        /// StartParseMPI530Configuration skips parsing.
        /// </summary>
        private bool breakByUser;
        /// <summary>
        /// Exact, case-sensitive text of a group's name element that starts an objects list. It is
        /// also that list's key in Wyniki.
        /// </summary>
        internal static readonly string typDanychObiekty = "Objects descriptions";
        /// <summary>
        /// Same role as typDanychObiekty, for the measurement points list.
        /// </summary>
        internal static readonly string typDanychPunktyPomiarowe = "Measurement points descriptions";
        private ReadDataInfo _readDataInfo = new ReadDataInfo();
        /// <summary>
        /// Holds at most one entry per description type, each a List&lt;NameList&gt; built by
        /// ParseSetting. It is never cleared, so results from an earlier parse stay until they are
        /// overwritten.
        /// </summary>
        private Dictionary<string, object> wyniki = new Dictionary<string, object>();

        /// <summary>
        /// Outcome codes carried by EndAnaliseResult; Ok is 0, so it is also the default value.
        /// </summary>
        internal enum endResultEnum
        {
            Ok = 0,
            Error = 1,
            ClientList = 2,
            Empty = 3,
            BreakByUser = 4
        }

        /// <summary>
        /// Wynik analizy
        /// </summary>
        internal class EndAnaliseResult
        {
            private endResultEnum _endResult;
            internal object resultData;

            internal EndAnaliseResult()
            { }

            /// <summary>
            /// Pairs an outcome code with any payload object; the payload's type is up to whoever
            /// builds it.
            /// </summary>
            internal EndAnaliseResult(endResultEnum endResult, object _resultData)
            {
                _endResult = endResult;
                resultData = _resultData;
            }

            /// <summary>
            /// Read-only. The parameterless constructor leaves it at the default 0, which is Ok.
            /// </summary>
            internal endResultEnum endResult
            {
                get { return _endResult; }
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="plik">plik konfiguracyjny MPI-530</param>
        internal xmlTelbetorFietcherMPI530ConfigurationParser(string plik)
        {
            _plik = plik;
        }

        /// <summary>
        /// Otwieranie pliku konfiguracji
        /// </summary>
        /// <returns></returns>
        internal bool OpenFileMPI530Configuration()
        {
            // A missing file gives false without logging and without touching plikXML.
            if (System.IO.File.Exists(_plik))
            {
                try
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // The reader closes the file stream it opened itself, and the using block
                    // disposes it as well.
                    settings.CloseInput = true;
                    settings.IgnoreComments = true;
                    using (XmlReader r = XmlReader.Create(_plik, settings))
                    {
                        plikXML = new XmlDocument();
                        plikXML.Load(r);
                        r.Close();
                    }
                    // Cleared before analysis so a break from an earlier run does not skip the
                    // next parse.
                    breakByUser = false;
                    // Opening succeeds only if the structure check passes, so a readable file of
                    // the wrong kind also gives false.
                    return AnaliseFileMPI530Configuration();
                }
                catch (Exception e)
                {
                    // Load errors and exceptions thrown during analysis both end here. They are
                    // logged and the document is discarded.
                    Logger.WriteError(e);
                    plikXML = null;
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// parametry pliku
        /// </summary>
        internal ReadDataInfo readDataInfo
        {
            get
            {
                return _readDataInfo;
            }
        }

        /// <summary>
        /// Weryfikacja otwartego pliku parametrów sondy
        /// </summary>
        /// <returns></returns>
        internal bool AnaliseFileMPI530Configuration()
        {
            // Reads only the root element and its first child; ParseSetting does the deeper walk
            // later.
            XmlNode root = plikXML.DocumentElement;
            if (root == null)
            {
                return false;
            }
            // Only the model and SN attributes are read and any others are ignored. An SN
            // attribute that is absent leaves serial as it was.
            for (int i = 0; i < root.Attributes.Count; i++)
            {
                if (root.Attributes[i].Name == "model")
                {
                    // An unknown model is skipped. Dashes are removed first, so "MPI-530" must
                    // match an enum member written without a dash.
                    Telbetor.MeterModel o;
                    if (Enum.TryParse(root.Attributes[i].Value.Trim().Replace("-", null), out o))
                    {
                        _readDataInfo.miernik = o;
                    }
                }
                else if (root.Attributes[i].Name == "SN")
                {
                    _readDataInfo.serial = root.Attributes[i].Value;
                }
            }
            // Only the first child's name decides. Comments were dropped during loading, so a
            // leading comment does not count. For example, a first child <Bank> becomes "bank" and
            // passes for TABELA.
            if (root.ChildNodes.Count > 0)
            {
                string nodeName = root.ChildNodes[0].Name;
                nodeName = nodeName.ToLower().Trim();
                _readDataInfo.rootStructure = nodeName;
                // Maps each memory type to the first element name it expects. A memory type with
                // no case here, or any mismatch, falls through to false.
                switch (_readDataInfo.analiseStoryedType)
                {
                    case Telbetor.MemoryType.TABELA:
                        if (nodeName == "bank")
                        {
                            return true;
                        }
                        break;
                    case Telbetor.MemoryType.BUFOR1SEK:
                        if (nodeName == "cell")
                        {
                            return true;
                        }
                        break;
                    // The event log accepts either of two first-element names.
                    case Telbetor.MemoryType.DZIENNIK_ZDARZEN:
                        if (nodeName == "cell")
                        {
                            return true;
                        }
                        if (nodeName == "registration")
                        {
                            return true;
                        }
                        break;
                    case Telbetor.MemoryType.DANE_KLIENTA:
                        if (nodeName == "client")
                        {
                            return true;
                        }
                        break;
                    case Telbetor.MemoryType.ZRZUTY_SNAPSHOT:
                        if (nodeName == "snapshot")
                        {
                            return true;
                        }
                        break;
                    case Telbetor.MemoryType.DANE_KONFIGURACYJNE:
                        if (nodeName == "settingset")
                        {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Rozpoczynamy parsowanie pliku parametrów
        /// </summary>
        /// <returns></returns>
        internal bool StartParseMPI530Configuration()
        {
            // After a break it still reports success and leaves Wyniki as it stood.
            if (breakByUser)
            {
                return true;
            }
            // Only configuration data is parsed. Other memory types return true with Wyniki
            // unchanged.
            if (_readDataInfo.analiseStoryedType == Telbetor.MemoryType.DANE_KONFIGURACYJNE)
            {
                ParseSetting();
            }
            return true;
        }

        /// <summary>
        /// Dispose object
        /// </summary>
        public void Dispose()
        {
            // Only drops the document reference; readDataInfo and Wyniki stay readable after
            // Dispose.
            if (plikXML != null)
            {
                plikXML = null;
            }
        }

        /// <summary>
        /// User interrup my routine
        /// </summary>
        internal void BreakAllAction()
        {
            breakByUser = true;
        }

        internal Dictionary<string, object> Wyniki
        {
            get { return wyniki; }
        }

        /// <summary>
        /// Shared state between caller and parser. analiseStoryedType is supplied from outside, the
        /// other three fields are filled by AnaliseFileMPI530Configuration, and rootStructure is
        /// held lowercased and trimmed.
        /// </summary>
        internal class ReadDataInfo
        {
            internal Telbetor.MeterModel miernik;
            internal string serial;
            internal Telbetor.MemoryType analiseStoryedType;
            internal string rootStructure;
        }

        /// <summary>
        /// Jedna lista
        /// </summary>
        public class NameList
        {
            /// <summary>
            /// One entry of a name list. nr comes from the textSetting's name child and stays 0
            /// when that child is absent or not an integer.
            /// </summary>
            private int _nr;
            private string _text;

            /// <summary>
            /// Numer w pliku
            /// </summary>
            public int nr
            {
                get { return _nr; }
                set { _nr = value; }
            }

            /// <summary>
            /// tekst do wyświetlenia (maksymalnie 24 znaki)
            /// </summary>
            public string Text
            {
                get { return _text; }
                set
                {
                    // Truncates instead of rejecting: a 30-character value keeps its first 24
                    // characters, and null is stored as null.
                    if (value != null && value.Length > MaxValue)
                    {
                        value = value.Substring(0, MaxValue);
                    }
                    _text = value;
                }
            }

            /// <summary>
            /// Minimalna wartość dla obiektów
            /// </summary>
            public int MinValue
            {
                get { return 0; }
            }

            /// <summary>
            /// Maksymalna wartość dla obiektów
            /// </summary>
            public int MaxValue
            {
                get { return 24; }
            }
        }

        /// <summary>
        /// Builds the name lists after first pumping pending window messages and then blocking the
        /// calling thread for 500 ms. Inside each matching group, a name element chooses the list
        /// type and each following textSetting adds one NameList.
        /// </summary>
        private void ParseSetting()
        {
            Application.DoEvents();
            Thread.Sleep(500);
            XmlNode root = plikXML.DocumentElement;
            if (root == null)
            {
                return;
            }
            for (int i = 0; i < root.ChildNodes.Count; i++)
            {
                XmlNode grup = root.ChildNodes[i];
                if (grup == null)
                {
                    return;
                }
                // rootStructure is already lowercased, so only the group name needs lowering; for
                // example, <SettingSet> matches "settingset".
                if (grup.Name.ToLower() == _readDataInfo.rootStructure)
                {
                    // typ and wynik start fresh for each group. A group whose name text matches
                    // neither type keeps wynik null and adds nothing to Wyniki.
                    string typ = "";
                    // rozpoczęcie analizy
                    object wynik = null;
                    for (int k = 0; k < grup.ChildNodes.Count; k++)
                    {
                        XmlNode element = grup.ChildNodes[k];
                        if (element.Name == "name")
                        {
                            // Only a name element with exactly one child node, its text, is
                            // compared. A second matching name in the same group starts a new
                            // empty list and drops the entries gathered before it.
                            if (element.ChildNodes.Count == 1)
                            {
                                if (element.ChildNodes[0].Value == typDanychObiekty)
                                {
                                    typ = typDanychObiekty;
                                    wynik = new List<NameList>();
                                }
                                else if (element.ChildNodes[0].Value == typDanychPunktyPomiarowe)
                                {
                                    typ = typDanychPunktyPomiarowe;
                                    wynik = new List<NameList>();
                                }
                            }
                        }
                        else if (element.Name == "textSetting")
                        {
                            // textSetting elements that come before any recognised name are
                            // skipped.
                            if (typ == typDanychObiekty || typ == typDanychPunktyPomiarowe)
                            {
                                NameList temp = new NameList();
                                if (wynik is List<NameList>)
                                {
                                    // Takes the last text and name children found. For example,
                                    // <text>Hall A</text><name>3</name> gives nr 3 and Text "Hall
                                    // A", and a missing text child leaves Text null.
                                    for (int t = 0; t < element.ChildNodes.Count; t++)
                                    {
                                        XmlNode sub = element.ChildNodes[t];
                                        if (sub.Name == "text")
                                        {
                                            temp.Text = sub.InnerText;
                                        }
                                        else if (sub.Name == "name")
                                        {
                                            int nr = 0;
                                            if (Int32.TryParse(sub.InnerText, out nr))
                                            {
                                                temp.nr = nr;
                                            }
                                        }
                                    }
                                }
                                ((List<NameList>)wynik).Add(temp);
                            }
                        }
                    }
                    if (wynik != null)
                    {
                        // A later group of the same type, or a second parse, replaces the list.
                        wyniki[typ] = wynik;
                    }
                }
            }
        }
    }
}
