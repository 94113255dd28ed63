// Stand-in for the meters and the serial link library that talks to them. Each simulated meter is an
// XML image file in ImageFolder: its root carries the model, serial number, software version, port and
// PIN; its children are the meter's memories (bank, cell, registration, snapshot, client) and its
// configuration (settingSet, or the PAT settings file under settings). Reads answer from the image
// and the request; uploads change the image, so a later read shows them. A file path given as the
// port is read as the image of a PAT meter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MeterLink
{
    /// <summary>What a meter says about itself.</summary>
    public class MeterInfo
    {
        public string Port;
        public string Model;
        public string Serial;
        public string SoftVersion;
        public bool PinRequired;
        /// <summary>Per memory kind (bank, cell, registration, snapshot, client, settingSet): per
        /// bank the last cell, per register its records, the snapshot count, per client slot its
        /// measurement points.</summary>
        public Dictionary<string, int[]> Memory = new Dictionary<string, int[]>();
    }

    /// <summary>No meter answers on the port.</summary>
    public class NoMeterException : IOException
    {
        public NoMeterException(string port) : base("No meter answers on " + port) { }
    }

    /// <summary>The meter refused the PIN.</summary>
    public class PinRefusedException : UnauthorizedAccessException
    {
        public PinRefusedException() : base("The meter refused the PIN") { }
    }

    public static class Link
    {
        private static readonly object sync = new object();

        /// <summary>The folder of meter images.</summary>
        public static string ImageFolder { get; set; }

        /// <summary>The ports the meters answer on.</summary>
        public static List<string> Ports()
        {
            lock (sync)
                return Images().Select(f => (string)XDocument.Load(f).Root.Attribute("port")).Where(p => p != null).ToList();
        }

        public static MeterInfo Identify(string port)
        {
            lock (sync)
            {
                XElement meter = Load(port, out _);
                MeterInfo info = new MeterInfo
                {
                    Port = port,
                    Model = (string)meter.Attribute("model"),
                    Serial = (string)meter.Attribute("SN"),
                    SoftVersion = (string)meter.Attribute("soft"),
                    PinRequired = !string.IsNullOrEmpty((string)meter.Attribute("pin")),
                };
                foreach (XElement memory in meter.Elements())
                {
                    string kind = memory.Name.LocalName;
                    if (info.Memory.ContainsKey(kind)) continue;
                    info.Memory.Add(kind, Sizes(meter, kind));
                }
                return info;
            }
        }

        private static int[] Sizes(XElement meter, string kind)
        {
            switch (kind)
            {
                case "bank":
                    int start = (int?)meter.Attribute("bankStart") ?? 1;
                    List<XElement> banks = meter.Elements("bank").ToList();
                    int[] cells = new int[banks.Max(b => (int)b.Attribute("number")) - start + 1];
                    foreach (XElement bank in banks)
                        cells[(int)bank.Attribute("number") - start] = bank.Elements("cell").Select(c => (int)c.Attribute("number")).DefaultIfEmpty(0).Max();
                    return cells;
                case "registration":
                    return meter.Elements("registration").Select(r => r.Elements("record").Count()).ToArray();
                case "client":
                    int slots = (int?)meter.Attribute("clientSlots") ?? meter.Elements("client").Count();
                    int[] points = new int[slots];
                    foreach (XElement client in meter.Elements("client"))
                        points[(int)client.Attribute("number") - 1] = client.Descendants("measurementPoint").Count();
                    return points;
                default:
                    return new[] { meter.Elements(kind).Count() };
            }
        }

        /// <summary>Opens a session for reading measurements; refused when the meter wants another PIN.</summary>
        public static void Login(string port, string pin)
        {
            lock (sync) Open(port, pin);
        }

        /// <summary>
        /// One memory area as XML: banks with cell ranges, registers with record ranges (register
        /// indexes from 0), snapshots by index from 0, or one client by its path; "clientList"
        /// gives every client slot without its objects.
        /// </summary>
        public static string Read(string port, string pin, string kind, int[] banks, int[] firstCell, int[] lastCell, string clientPath)
        {
            lock (sync)
            {
                // The PIN guards the measurements; the client list and the configuration are open.
                XElement meter = kind == "clientList" || kind.StartsWith("setting") ? Load(port, out _) : Open(port, pin);
                XElement data = new XElement("data", new XAttribute("model", (string)meter.Attribute("model")), new XAttribute("SN", (string)meter.Attribute("SN")));
                switch (kind)
                {
                    case "bank":
                    case "cell":
                        for (int i = 0; i < banks.Length; i++)
                        {
                            IEnumerable<XElement> cells = kind == "bank"
                                ? meter.Elements("bank").Where(b => (int)b.Attribute("number") == banks[i]).Elements("cell")
                                : meter.Elements("cell");
                            cells = cells.Where(c => (int)c.Attribute("number") >= firstCell[i] && (int)c.Attribute("number") <= lastCell[i]).ToList();
                            if (kind == "cell") data.Add(cells);
                            else data.Add(new XElement("bank", new XAttribute("number", banks[i]), cells));
                        }
                        break;
                    case "registration":
                        List<XElement> registers = meter.Elements("registration").ToList();
                        for (int i = 0; i < banks.Length; i++)
                        {
                            XElement register = registers[banks[i]];
                            List<XElement> records = register.Elements("record").Skip(firstCell[i] - 1).Take(lastCell[i] - firstCell[i] + 1).ToList();
                            data.Add(new XElement("registration", new XAttribute("number", banks[i]), new XAttribute("recordsCount", records.Count), register.Element("resultSet"), records));
                        }
                        break;
                    case "snapshot":
                        data.Add(meter.Elements("snapshot").Skip(firstCell[0]).Take(lastCell[0] - firstCell[0] + 1));
                        break;
                    case "client":
                        data.Add(meter.Elements("client").Where(c => (string)c.Attribute("path") == clientPath));
                        break;
                    case "clientList":
                        int slots = Sizes(meter, "client").Length;
                        for (int slot = 1; slot <= slots; slot++)
                        {
                            XElement client = meter.Elements("client").FirstOrDefault(c => (int)c.Attribute("number") == slot);
                            data.Add(client != null ? new XElement("client", client.Attributes()) : new XElement("client", new XAttribute("number", slot), new XAttribute("path", ClientPath(slot))));
                        }
                        break;
                    case "settingSet":
                        data.Add(meter.Elements("settingSet"));
                        break;
                    case "settings":
                        return (string)meter.Element("settings");
                    default:
                        throw new ArgumentException("Unknown memory kind " + kind);
                }
                return data.ToString();
            }
        }

        /// <summary>Takes uploaded settingSet XML, or a PAT settings file's text, into the meter.</summary>
        public static void WriteConfiguration(string port, string pin, string configuration)
        {
            lock (sync)
            {
                XElement meter = Load(port, out _);
                if (meter.Element("settings") != null)
                    meter.Element("settings").Value = configuration;
                else
                {
                    List<XElement> sets = StripNamespace(XElement.Parse(configuration)).Elements("settingSet").ToList();
                    foreach (XElement set in sets)
                    {
                        XElement old = meter.Elements("settingSet").FirstOrDefault(s => (string)s.Element("name") == (string)set.Element("name"));
                        if (old != null) old.ReplaceWith(set); else meter.Add(set);
                    }
                }
                Save(port, meter);
            }
        }

        /// <summary>Takes an uploaded client structure into client slot (from 1).</summary>
        public static void WriteClient(string port, string pin, int slot, string structure)
        {
            lock (sync)
            {
                XElement meter = Load(port, out _);
                XElement client = StripNamespace(XElement.Parse(structure)).Element("client");
                client.DescendantNodes().OfType<XComment>().ToList().ForEach(c => c.Remove());
                client.SetAttributeValue("number", slot);
                client.SetAttributeValue("path", ClientPath(slot));
                foreach (XElement point in client.Descendants("measurementPoint"))
                    point.Add(new XElement("resultSet"));
                meter.Elements("client").Where(c => (int)c.Attribute("number") == slot).Remove();
                meter.Add(client);
                Save(port, meter);
            }
        }

        private static string ClientPath(int slot) { return "Customer_" + (slot - 1).ToString("000"); }

        private static XElement StripNamespace(XElement element)
        {
            foreach (XElement e in element.DescendantsAndSelf())
            {
                e.Name = e.Name.LocalName;
                e.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
            }
            return element;
        }

        private static IEnumerable<string> Images()
        {
            return ImageFolder != null && Directory.Exists(ImageFolder) ? Directory.GetFiles(ImageFolder, "*.xml") : new string[0];
        }

        private static XElement Load(string port, out string file)
        {
            file = File.Exists(port) ? port : Images().FirstOrDefault(f => (string)XDocument.Load(f).Root.Attribute("port") == port);
            if (file == null) throw new NoMeterException(port);
            return XDocument.Load(file).Root;
        }

        private static XElement Open(string port, string pin)
        {
            XElement meter = Load(port, out _);
            string wanted = (string)meter.Attribute("pin");
            if (!string.IsNullOrEmpty(wanted) && wanted != pin) throw new PinRefusedException();
            return meter;
        }

        private static void Save(string port, XElement meter)
        {
            Load(port, out string file);
            meter.Save(file);
        }
    }
}
