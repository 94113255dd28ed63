/*
 * Turns the meter link's static calls into asynchronous operations for a form. Each public
 * operation checks its arguments on the caller's thread, then gives Run a work delegate and an end
 * delegate. Run allows one operation at a time through the _busy flag, turns exceptions into
 * OperacyjneMethody codes and posts the result back through a SynchronizationContext. Reads arrive
 * as XML text and are written to numbered temporary files for the parsers to open. MeterDevice
 * turns a link's MeterInfo into the model, memory kinds and description the form shows, and the
 * meter filter given at construction limits which models are listed and found.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading;
using MeterLink;
using ReaderPlus.DostawcaDanych;

namespace ReaderPlus.OdczytZMiernika
{
    /// <summary>
    /// Talks to meters through the serial link: lists the ports, searches them for meters, tests a
    /// connection, analyses a meter's memory or configuration, downloads a memory area to an XML
    /// file and uploads configuration or client structures. Every long operation runs on its own
    /// thread and ends in its callback exactly once, with the codes of OperacyjneMethody.
    /// </summary>
    public class ClassManagerFietchera
    {
        #region Types
        /// <summary>
        /// Ok is -1, below every failure code; end callbacks receive these values as ints through
        /// Convert.ToInt32.
        /// </summary>
        public enum OperacyjneMethody { Ok = -1, PortNotSet = 0, NoConnection = 2, Cancel = 4, NoResponse = 5, InternalError = 10 }
        public enum EnableState { NotTested, OK, NoOK }
        /// <summary>
        /// Keys of the client dictionaries; readDataFromMeter uses path to pick the client to
        /// download.
        /// </summary>
        public enum ClientsParameter { number, path, name, address, city, zipcode }

        public delegate void eventReadProgres(int value);
        public delegate void eventReadEnd(int errorCode, string xmlFilePath);
        public delegate void EndFindEventHandler(object sender, List<MeterDevice> e);
        public delegate void EndTestConnectionEventHandler(object sender, TestConnectionResult result);
        public delegate void EndSendConfigurationToMeterEventHandler(int result);
        public delegate void EndSendStructureToMeterEventHandler(int result);
        public delegate void EndAnalisingConfigurationEventHandler(object sender, Dictionary<string, object> result);
        /// <summary>
        /// The result holds one entry per memory kind analysed; AnaliseMemory always passes null as
        /// error.
        /// </summary>
        public delegate void EndAnalisingMemoryEventHandler(object sender, List<KeyValuePair<Telbetor.MemoryType, AnalisingMemoryMeterResult>> result, object error);

        public class ComPort
        {
            public ComPort(string portName, string friendlyName) { PortName = portName; FriendlyName = friendlyName; }
            public string PortName { get; private set; }
            public string FriendlyName { get; private set; }
            public override string ToString() { return PortName; }
        }

        public class ModelMiernika : IComparable<ModelMiernika>
        {
            public Telbetor.MeterModel id { get; set; }
            public string nazwa { get; set; }
            /// <summary>
            /// Orders models by their display name in the current culture.
            /// </summary>
            public int CompareTo(ModelMiernika other) { return string.Compare(nazwa, other.nazwa, StringComparison.CurrentCulture); }
            public override string ToString() { return nazwa; }
        }

        public class TestConnectionResult
        {
            public string softVersion;
            public Telbetor.ErrorID errorID;
            public bool connectionIsOK;
        }

        /// <summary>
        /// lastCell holds the link's numbers for one memory kind. The caller fills banks and
        /// firstCell before readDataFromMeter, which refuses a non-client area if any of the three
        /// arrays is null.
        /// </summary>
        public class AnalisingMemoryMeterResult
        {
            public int resultID = -1;
            public int[] banks;
            public int[] firstCell;
            public int[] lastCell;
            public List<Dictionary<ClientsParameter, string>> clients;
        }

        public class readConfigClass
        {
            public MeterDevice Meter { get; set; }
            public bool SaveAsNewFile { get; set; }
            public List<KeyValuePair<Telbetor.MemoryType, AnalisingMemoryMeterResult>> Storage { get; set; }
        }

        public class MeterDevice
        {
            /// <summary>
            /// Null until Describe runs; PinRequired, the memory lines of meterFullInfo and the
            /// settings check in AnalisingMeterConfiguration all depend on it.
            /// </summary>
            internal MeterInfo info;

            public MeterDevice(int deviceTypeCode, ComPort port, string serialNumber)
            {
                DeviceTypeCode = deviceTypeCode;
                comPort = port;
                this.serialNumber = serialNumber;
                // These are defaults for a device the link has not described (name "PAT", model
                // PAT80X, no memory kinds), and Describe replaces them.
                MeterName = "PAT";
                miernik = Telbetor.MeterModel.PAT80X;
                MemoryType = new List<Telbetor.MemoryType>();
                // A PAT file stands for the meter it came from.
                if (deviceTypeCode == PatFileDevice && port != null)
                {
                    // A failed identification is only logged, so the device keeps its defaults.
                    try { Describe(Link.Identify(port.PortName)); }
                    catch (Exception exc) { Logger.WriteError(exc); }
                }
            }

            /// <summary>
            /// Device type 0 never matches PatFileDevice, so the base constructor skips
            /// identification, and then info fills every field.
            /// </summary>
            internal MeterDevice(MeterInfo info, ComPort port) : this(0, port, info.Serial)
            {
                Describe(info);
            }

            private void Describe(MeterInfo meter)
            {
                info = meter;
                MeterName = meter.Model;
                serialNumber = meter.Serial;
                softVersion = meter.SoftVersion;
                // A model name missing from Models leaves model at the enum's default value.
                Models.TryGetValue(meter.Model, out Telbetor.MeterModel model);
                miernik = model;
                // Memory kinds unknown to MemoryKinds are skipped; "settingSet" and "settings"
                // both map to settingSet.
                foreach (string kind in meter.Memory.Keys)
                    if (MemoryKinds.ContainsKey(kind)) MemoryType.Add(MemoryKinds[kind]);
            }

            public int DeviceTypeCode { get; private set; }
            public string MeterName { get; private set; }
            public string serialNumber { get; private set; }
            public ComPort comPort { get; private set; }
            public Telbetor.MeterModel miernik { get; private set; }
            public List<Telbetor.MemoryType> MemoryType { get; private set; }
            public string softVersion { get; set; }
            public EnableState connectionTest { get; set; }
            /// <summary>The PIN the meter asked for, once the user gave it.</summary>
            public string Pin { get; set; }
            /// <summary>
            /// False whenever the link has not described the device.
            /// </summary>
            public bool PinRequired { get { return info != null && info.PinRequired; } }
            public int BankStart { get { return 1; } }

            public bool softVersionIsSubbported
            {
                get
                {
                    Version version, minimum;
                    // False when either string does not parse, which includes a null softVersion.
                    // Versions compare by number, so "1.9" is below "1.10" because minor 9 is less
                    // than 10, and an MPI-530 at 1.9 is not supported.
                    return Version.TryParse(softVersion, out version) && Version.TryParse(MinimumSoftVersion, out minimum) && version >= minimum;
                }
            }

            /// <summary>
            /// The meter's description with %1%..%12% standing for the labels of the
            /// meterInformation section.
            /// </summary>
            public string meterFullInfo
            {
                get
                {
                    // For example, port COM3, serial 123 and version 1.05 on a PAT give "%1%:
                    // COM3\n%2%: 123\n%7%: 1.05"; a version that is older or does not parse adds "
                    // %8%".
                    string text = "%1%: " + (comPort != null ? comPort.PortName : "") + "\n%2%: " + serialNumber + "\n%7%: " + softVersion;
                    if (!softVersionIsSubbported) text += " %8%";
                    if (info != null)
                    {
                        // %4% gets the number of banks and %3% the sum of the per-bank numbers, so
                        // banks {10, 0, 5} give 3 and 15.
                        if (info.Memory.ContainsKey("bank")) text += "\n%4%: " + info.Memory["bank"].Length + ", %3%: " + System.Linq.Enumerable.Sum(info.Memory["bank"]);
                        if (info.Memory.ContainsKey("client")) text += "\n%5%";
                        if (info.Memory.ContainsKey("registration")) text += "\n%9%";
                        if (info.Memory.ContainsKey("snapshot")) text += "\n%12%";
                    }
                    // Nothing is added while the connection is untested.
                    if (connectionTest != EnableState.NotTested) text += "\n" + (connectionTest == EnableState.OK ? "%10%" : "%11%");
                    return text;
                }
            }

            /// <summary>
            /// The MPI-530 needs 1.10; every other model needs 1.00.
            /// </summary>
            private string MinimumSoftVersion { get { return miernik == Telbetor.MeterModel.MPI_530 ? "1.10" : "1.00"; } }
        }
        #endregion

        /// <summary>Device type code of a PAT file read as a meter.</summary>
        internal const int PatFileDevice = 34;

        /// <summary>The models this program works with, by the name a meter gives.</summary>
        internal static readonly Dictionary<string, Telbetor.MeterModel> Models = new Dictionary<string, Telbetor.MeterModel>
        {
            { "MPI-530", Telbetor.MeterModel.MPI_530 },
            { "PAT-800", Telbetor.MeterModel.PAT_800 },
            { "PAT-800A", Telbetor.MeterModel.PAT_800A },
            { "PAT-801", Telbetor.MeterModel.PAT_801 },
        };

        /// <summary>
        /// Maps the link's memory names to memory types; Describe and AnaliseMemory ignore kinds
        /// not listed here.
        /// </summary>
        private static readonly Dictionary<string, Telbetor.MemoryType> MemoryKinds = new Dictionary<string, Telbetor.MemoryType>
        {
            { "bank", Telbetor.MemoryType.Bank },
            { "cell", Telbetor.MemoryType.Cell },
            { "registration", Telbetor.MemoryType.Logger },
            { "client", Telbetor.MemoryType.client },
            { "snapshot", Telbetor.MemoryType.snapshot },
            { "settingSet", Telbetor.MemoryType.settingSet },
            { "settings", Telbetor.MemoryType.settingSet },
        };

        /// <summary>
        /// Sets the link's image folder once per process, and only if nothing set it earlier. The
        /// "MeterImages" app setting names the folder relative to the program's directory, and
        /// "meters" is used when the setting is absent.
        /// </summary>
        static ClassManagerFietchera()
        {
            if (Link.ImageFolder == null)
                Link.ImageFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["MeterImages"] ?? "meters");
        }

        private readonly ReaderForm.MeterTyp _useOnlyMeter;
        /// <summary>
        /// Captured on the thread that constructs the manager; Run falls back to it when the
        /// starting thread has no context.
        /// </summary>
        private readonly SynchronizationContext _uiContext = SynchronizationContext.Current;
        /// <summary>
        /// Set by BreakAllAction and checked by Run's worker only during the progress steps before
        /// work starts; volatile, so the worker sees the change.
        /// </summary>
        private volatile bool _break;
        /// <summary>
        /// Set under lock in Run and cleared by the worker without the lock, before the end
        /// callback runs.
        /// </summary>
        private volatile bool _busy;
        /// <summary>
        /// Incremented with Interlocked so each temporary file of this manager gets its own number.
        /// </summary>
        private int _fileNumber;

        /// <summary>
        /// Receives every search result as well as the callback passed to FindStart.
        /// </summary>
        public event EndFindEventHandler onEndFind;

        public ClassManagerFietchera(ReaderForm.MeterTyp useOnlyMeter)
        {
            _useOnlyMeter = useOnlyMeter;
        }

        public bool isBusy { get { return _busy; } }

        /// <summary>Stops the running operation; it then ends with Cancel.</summary>
        public void BreakAllAction()
        {
            // Does nothing while idle, so no leftover flag can cancel the next operation; Run also
            // clears the flag when it starts.
            if (_busy) _break = true;
        }

        public List<ModelMiernika> SubportedMeters()
        {
            List<ModelMiernika> list = new List<ModelMiernika>();
            foreach (KeyValuePair<string, Telbetor.MeterModel> model in Models)
                if (IsUsed(model.Value)) list.Add(new ModelMiernika { id = model.Value, nazwa = model.Key });
            return list;
        }

        public int COMPortCount() { return Link.Ports().Count; }

        public List<ComPort> GetCOMPortToSearch()
        {
            List<ComPort> ports = new List<ComPort>();
            // The friendly name differs from the port name, so FindStart treats these entries as
            // real ports.
            foreach (string port in Link.Ports()) ports.Add(new ComPort(port, "Meter link (" + port + ")"));
            return ports;
        }

        public bool COMPortExists(List<ComPort> ports, string portName)
        {
            // A null list gives false.
            return ports != null && ports.Exists(p => p.PortName == portName);
        }

        private bool IsUsed(Telbetor.MeterModel model)
        {
            // Every model other than the three PAT models counts as MPI here.
            bool pat = model == Telbetor.MeterModel.PAT_800 || model == Telbetor.MeterModel.PAT_800A || model == Telbetor.MeterModel.PAT_801;
            switch (_useOnlyMeter)
            {
                case ReaderForm.MeterTyp.PAT: return pat;
                case ReaderForm.MeterTyp.MPI: return !pat;
                // Any other filter value allows every model.
                default: return true;
            }
        }

        /// <summary>
        /// Searches one port, or every port when the port is "Auto" or not given, for meters of
        /// the model (AUTO: any). The result is null on a failure, else the meters found.
        /// </summary>
        public bool FindStart(EndFindEventHandler onEnd, Telbetor.MeterModel model, ComPort port)
        {
            // Refused at once while busy; Run checks again under its lock.
            if (_busy) return false;
            // "Auto", or a name that is no port but its own description (a localised "Auto"),
            // stands for every port.
            List<string> known = Link.Ports();
            // For example, ComPort("Auto", "Auto"), or ("Any", "Any") when no port has that name,
            // searches every port, while ("COM3", "Meter link (COM3)") searches only COM3.
            bool auto = port == null || port.PortName == "Auto" || (port.PortName == port.FriendlyName && !known.Contains(port.PortName));
            // The port list is fixed here, before the worker thread starts.
            List<string> ports = auto ? known : new List<string> { port.PortName };
            return Run(delegate
            {
                List<MeterDevice> found = new List<MeterDevice>();
                foreach (string name in ports)
                {
                    try
                    {
                        // A port with no meter throws NoMeterException, which only skips that
                        // port; any other exception ends the whole search with a null result.
                        MeterInfo info = Link.Identify(name);
                        MeterDevice meter = new MeterDevice(info, new ComPort(name, name));
                        // A meter is kept only if its model is known, passes the filter and
                        // matches the model asked for, unless AUTO was asked for.
                        if (Models.ContainsKey(info.Model) && IsUsed(meter.miernik) && (model == Telbetor.MeterModel.AUTO || model == meter.miernik))
                            found.Add(meter);
                    }
                    catch (NoMeterException) { }
                }
                return found;
            }, result =>
            {
                // The event delegate is copied so that onEnd can be removed from it. A handler
                // that is both passed in and subscribed is therefore called only once, first.
                EndFindEventHandler others = onEndFind;
                if (others != null && onEnd != null) others -= onEnd;
                onEnd?.Invoke(this, (List<MeterDevice>)result);
                others?.Invoke(this, (List<MeterDevice>)result);
            }, null, false);
        }

        public bool TestMeterConnection(MeterDevice meter, EndTestConnectionEventHandler onEnd)
        {
            if (meter == null || meter.comPort == null) return false;
            return Run(delegate
            {
                MeterInfo info = Link.Identify(meter.comPort.PortName);
                // A device is built from the answer so that its software version is checked
                // against its own model's minimum.
                MeterDevice answered = new MeterDevice(info, meter.comPort);
                return new TestConnectionResult
                {
                    softVersion = info.SoftVersion,
                    connectionIsOK = info.Serial == meter.serialNumber,
                    errorID = answered.softVersionIsSubbported ? Telbetor.ErrorID.NoError : Telbetor.ErrorID.ErrorMeterSoftOld,
                };
            }, result => onEnd(this, result as TestConnectionResult), null, false);
        }

        /// <summary>
        /// What each memory of the meter holds, for choosing what to read: per bank its last
        /// cell, per logger register its records, the snapshot count, per client slot its
        /// measurement points with the client's address.
        /// </summary>
        public bool AnalisingMeterMemory(MeterDevice meter, EndAnalisingMemoryEventHandler onEnd)
        {
            // A null kind analyses every readable memory kind.
            return AnaliseMemory(meter, onEnd, null);
        }

        public bool AnalisingClientListForMPI530(MeterDevice meter, EndAnalisingMemoryEventHandler onEnd)
        {
            // Only the client list is analysed, and the PIN login is skipped.
            return AnaliseMemory(meter, onEnd, "client");
        }

        private bool AnaliseMemory(MeterDevice meter, EndAnalisingMemoryEventHandler onEnd, string onlyKind)
        {
            if (meter == null || meter.comPort == null) return false;
            return Run(delegate
            {
                // Choosing what to read needs the PIN; the client list alone is open.
                if (onlyKind == null) Link.Login(meter.comPort.PortName, meter.Pin);
                MeterInfo info = Link.Identify(meter.comPort.PortName);
                List<KeyValuePair<Telbetor.MemoryType, AnalisingMemoryMeterResult>> result = new List<KeyValuePair<Telbetor.MemoryType, AnalisingMemoryMeterResult>>();
                foreach (KeyValuePair<string, int[]> memory in info.Memory)
                {
                    // Skips unknown kinds, both setting kinds, and any kind other than the one
                    // asked for.
                    if (!MemoryKinds.ContainsKey(memory.Key) || memory.Key.StartsWith("setting") || (onlyKind != null && memory.Key != onlyKind)) continue;
                    // lastCell keeps the link's array unchanged; banks and firstCell stay null for
                    // the caller to choose.
                    AnalisingMemoryMeterResult analysis = new AnalisingMemoryMeterResult { lastCell = memory.Value };
                    if (memory.Key == "client")
                    {
                        // The client list is read, saved to a temporary file, and then parsed from
                        // that file.
                        string list = WriteTemporary("clientList", Link.Read(meter.comPort.PortName, meter.Pin, "clientList", null, null, null, null));
                        analysis.clients = new xmlTelbetorFietcherParser(list).AnaliseClientsList();
                    }
                    result.Add(new KeyValuePair<Telbetor.MemoryType, AnalisingMemoryMeterResult>(MemoryKinds[memory.Key], analysis));
                }
                return result;
            }, result => onEnd(this, result as List<KeyValuePair<Telbetor.MemoryType, AnalisingMemoryMeterResult>>, null), null, false);
        }

        /// <summary>
        /// Reads the configuration: an MPI-530's name lists under the parser's keys, a PAT-80x's
        /// settings file under "File". Null on a failure.
        /// </summary>
        public bool AnalisingMeterConfiguration(MeterDevice meter, EndAnalisingConfigurationEventHandler onEnd)
        {
            if (meter == null || meter.comPort == null) return false;
            return Run(delegate
            {
                Dictionary<string, object> result;
                // The settings-file path needs meter.info to be set, which only Describe does; a
                // device without it falls into the catch and ends with null.
                if (meter.MemoryType.Contains(Telbetor.MemoryType.settingSet) && meter.info.Memory.ContainsKey("settings"))
                {
                    // The name is fixed per serial, so a later read overwrites the earlier file.
                    string file = Path.Combine(Path.GetTempPath(), meter.serialNumber + "_settings.txt");
                    File.WriteAllText(file, Link.Read(meter.comPort.PortName, meter.Pin, "settings", null, null, null, null));
                    result = new Dictionary<string, object> { { "File", file } };
                }
                else
                {
                    string file = WriteTemporary("settingSet", Link.Read(meter.comPort.PortName, meter.Pin, "settingSet", null, null, null, null));
                    using (xmlTelbetorFietcherMPI530ConfigurationParser parser = new xmlTelbetorFietcherMPI530ConfigurationParser(file))
                    {
                        parser.readDataInfo.analiseStoryedType = Telbetor.MemoryType.DANE_KONFIGURACYJNE;
                        // A parse failure returns null directly, and the parser is still disposed
                        // by using.
                        if (!parser.OpenFileMPI530Configuration() || !parser.StartParseMPI530Configuration()) return null;
                        result = parser.Wyniki;
                    }
                }
                return result;
            }, result => onEnd(this, result as Dictionary<string, object>), null, false);
        }

        /// <summary>
        /// Downloads one memory area (the banks and cell ranges, logger registers, snapshot range
        /// or the first client asked for) to an XML file, whose path the end callback gets.
        /// </summary>
        public bool readDataFromMeter(MeterDevice meter, KeyValuePair<Telbetor.MemoryType, AnalisingMemoryMeterResult> what, eventReadProgres progress, eventReadEnd end)
        {
            // Everything is checked before any thread starts; false means nothing was started and
            // end will not be called.
            if (meter == null || meter.comPort == null || what.Value == null || end == null) return false;
            AnalisingMemoryMeterResult area = what.Value;
            string kind;
            // Maps the memory type back to the link's name; every other kind, including
            // settingSet, is refused.
            switch (what.Key)
            {
                case Telbetor.MemoryType.Bank: kind = "bank"; break;
                case Telbetor.MemoryType.Cell: kind = "cell"; break;
                case Telbetor.MemoryType.Logger: kind = "registration"; break;
                case Telbetor.MemoryType.snapshot: kind = "snapshot"; break;
                case Telbetor.MemoryType.client: kind = "client"; break;
                default: return false;
            }
            string client = null;
            if (kind == "client")
            {
                // Only the first client's path is sent, and an empty list or a missing path
                // refuses the call.
                if (area.clients == null || area.clients.Count == 0 || !area.clients[0].TryGetValue(ClientsParameter.path, out client)) return false;
            }
            else if (area.banks == null || area.firstCell == null || area.lastCell == null) return false;

            // End receives Ok with the file path, or a failure code with a null path; for example,
            // a refused PIN gives 5 and null.
            return Run(delegate
            {
                string data = Link.Read(meter.comPort.PortName, meter.Pin, kind, area.banks, area.firstCell, area.lastCell, client);
                return WriteTemporary(kind, data);
            }, result => end(result is string ? (int)OperacyjneMethody.Ok : Convert.ToInt32(result), result as string), progress, true);
        }

        public bool StartSendConfigurationToMeter(MeterDevice meter, string xmlPath, eventReadProgres progress, EndSendConfigurationToMeterEventHandler end)
        {
            if (meter == null || meter.comPort == null || !File.Exists(xmlPath)) return false;
            return Run(delegate
            {
                // The whole file is sent as one text string.
                Link.WriteConfiguration(meter.comPort.PortName, meter.Pin, File.ReadAllText(xmlPath));
                return OperacyjneMethody.Ok;
            }, result => end(Convert.ToInt32(result)), progress, true);
        }

        public bool StartSendStrucuture(MeterDevice meter, string xmlPath, int clientIndex, eventReadProgres progress, EndSendStructureToMeterEventHandler end)
        {
            // Client indexes start at 1.
            if (meter == null || meter.comPort == null || clientIndex < 1 || !File.Exists(xmlPath)) return false;
            // With onCaller false, end runs on the worker thread after _busy has already been
            // cleared.
            return Run(delegate
            {
                Link.WriteClient(meter.comPort.PortName, meter.Pin, clientIndex, File.ReadAllText(xmlPath));
                return OperacyjneMethody.Ok;
            }, result => end(Convert.ToInt32(result)), progress, true, false);
        }

        private string WriteTemporary(string kind, string xml)
        {
            // For example, the third temporary file this manager writes, if it is a bank read, is
            // TelbetorFetcher_bank_3.xml in the temp folder.
            string file = Path.Combine(Path.GetTempPath(), "TelbetorFetcher_" + kind + "_" + Interlocked.Increment(ref _fileNumber) + ".xml");
            File.WriteAllText(file, xml);
            return file;
        }

        /// <summary>
        /// Runs work on its own thread while the link transfers, reporting progress, and hands its
        /// result to the end callback on the thread that started it, or else on the thread that
        /// made the manager (where that thread has a message loop); without onCaller, on its own
        /// thread (the structure send's end marshals itself and pauses there). A result that is
        /// not the work's own is a code: Cancel after BreakAllAction, NoConnection when no meter
        /// answers, NoResponse when the meter refuses, InternalError otherwise; the searches and
        /// analyses then get null.
        /// </summary>
        private bool Run(Func<object> work, Action<object> end, eventReadProgres progress, bool codes, bool onCaller = true)
        {
            // The lock makes checking and setting _busy one step, so two callers cannot both
            // start.
            lock (this)
            {
                if (_busy) return false;
                _busy = true;
                _break = false;
            }
            // The context is taken on the starting thread, before the worker exists.
            SynchronizationContext caller = SynchronizationContext.Current ?? _uiContext;
            Thread thread = new Thread(delegate ()
            {
                object result;
                try
                {
                    // Eleven progress steps run from 0 to 100 in tens, 20 ms apart, with a cancel
                    // check before each one; work runs after them, and BreakAllAction cannot
                    // interrupt it.
                    for (int step = 0; step <= 100; step += 10)
                    {
                        if (_break) throw new OperationCanceledException();
                        progress?.Invoke(step);
                        Thread.Sleep(20);
                    }
                    result = work();
                }
                catch (OperationCanceledException) { result = OperacyjneMethody.Cancel; }
                catch (NoMeterException exc) { Logger.WriteError(exc); result = OperacyjneMethody.NoConnection; }
                catch (PinRefusedException exc) { Logger.WriteError(exc); result = OperacyjneMethody.NoResponse; }
                catch (Exception exc) { Logger.WriteError(exc); result = OperacyjneMethody.InternalError; }
                // With codes off, any OperacyjneMethody result is replaced by null.
                if (result is OperacyjneMethody && !codes) result = null;
                // Cleared before end runs, so the callback can start the next operation.
                _busy = false;
                // A plain SynchronizationContext would post to the thread pool, so it is treated
                // as no context and end runs directly on the worker; a UI context posts end to its
                // own thread.
                if (onCaller && caller != null && !(caller.GetType() == typeof(SynchronizationContext))) caller.Post(r => end(r), result);
                else end(result);
            });
            // A background thread does not keep the process alive when the program exits.
            thread.IsBackground = true;
            thread.Start();
            return true;
        }
    }
}
