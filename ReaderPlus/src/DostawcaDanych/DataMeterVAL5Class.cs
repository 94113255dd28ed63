/*
 * Keeps a measurement file as an in-memory DataSet of three tables and writes it back as XML with
 * its schema. Open always builds the empty tables first, then either loads an existing file after
 * checking its root element or saves a new empty one; Close saves the set and drops it. The Add
 * methods create tree nodes (meter, logger, client, object, registration) and return each new
 * node's ID wrapped for use by child nodes and result rows. Those rows then carry their grouped
 * values into Values. Every method other than the constructor needs Open first, because they all
 * use the set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace ReaderPlus.DostawcaDanych
{
    /// <summary>
    /// A measurement data file (.val5): a DataSet kept in the file as XML. Tree holds the meter
    /// tests and under them loggers with their registrations, and clients with their
    /// measurement objects and sub-objects; Rows holds the results of a tree node (a cell, a
    /// record, a measurement point, a registration's header) and Values their grouped values.
    /// The parser fills it from its worker thread, so every change takes the DataSet's lock.
    /// </summary>
    public class DataMeterVAL5Class
    {
        /// <summary>
        /// Wraps a Tree row ID handed out by the Add methods; the setter is private, so a target
        /// never changes after it is created.
        /// </summary>
        internal class AdresDocelowy
        {
            internal AdresDocelowy(int treeID) { this.treeID = treeID; }
            internal int treeID { get; private set; }
        }

        internal class newValue
        {
            internal int ID;
            internal object value;
            internal string text;
            internal string columnName;
            internal newValue subValue;
        }

        /// <summary>
        /// A result row before it is stored: adres picks the Tree node, and dane maps a group name
        /// to its values, each of which becomes one Values row under that name. cell starts at -1,
        /// the same value header rows get.
        /// </summary>
        internal class newRow
        {
            internal AdresDocelowy adres;
            internal int bank;
            internal int cell = -1;
            internal long Lp;
            internal string path;
            internal string name;
            internal Dictionary<string, List<newValue>> dane = new Dictionary<string, List<newValue>>();
        }

        internal class client
        {
            internal int number;
            internal string path, name, address, city, zipcode;

            internal client(int number, string path, string name, string address, string city, string zipcode)
            {
                this.number = number;
                this.path = path;
                this.name = name;
                this.address = address;
                this.city = city;
                this.zipcode = zipcode;
            }
        }

        internal enum specificFunction { ShowAlways }

        private readonly string _filePath;
        protected readonly Lang _lang;
        /// <summary>
        /// Null until Open and again after Close; it is also the object locked around changes and
        /// saves.
        /// </summary>
        private DataSet _data;

        public DataMeterVAL5Class(string filePath, Lang lang)
        {
            _filePath = filePath;
            _lang = lang;
        }

        public string filePath { get { return _filePath; } }

        /// <summary>The open file's tables; null while it is closed.</summary>
        public DataSet Data { get { return _data; } }

        /// <summary>
        /// Opens the file; with createNew it starts empty. A file that is missing or is not a data
        /// file is refused, and left as it is.
        /// </summary>
        public void Open(bool createNew)
        {
            // The tables are built even when loading, because ReadXml with IgnoreSchema only fills
            // columns that already exist and disregards the schema stored in the file.
            DataSet data = NewDataSet();
            if (!createNew)
            {
                // Reads only as far as the root element, so a file whose root is not named
                // MeterData is refused before ReadXml can touch the set.
                using (XmlReader reader = XmlReader.Create(_filePath))
                    if (reader.MoveToContent() != XmlNodeType.Element || reader.LocalName != data.DataSetName)
                        throw new InvalidDataException(_filePath);
                data.ReadXml(_filePath, XmlReadMode.IgnoreSchema);
            }
            // _data is assigned only after a successful read, so a failed Open leaves the previous
            // state in place.
            _data = data;
            // A new file is written at once, so it exists on disk holding the empty schema.
            if (createNew) Save();
        }

        /// <summary>Writes the file and releases it.</summary>
        public void Close()
        {
            // Closing twice, or closing without opening, does nothing.
            if (_data == null) return;
            Save();
            _data = null;
        }

        private void Save()
        {
            // WriteSchema embeds the table definitions, which Open later ignores in favour of
            // those from NewDataSet.
            lock (_data) _data.WriteXml(_filePath, XmlWriteMode.WriteSchema);
        }

        private static DataSet NewDataSet()
        {
            // The DataSet name becomes the XML root element that Open checks for.
            DataSet data = new DataSet("MeterData");
            DataTable tree = data.Tables.Add("Tree");
            AddKey(tree);
            foreach (string column in new[] { "Kind", "Name", "DisplayName", "Model", "Serial", "MemoryType", "Number", "Description", "Address", "City", "ZipCode" })
                tree.Columns.Add(column, typeof(string));
            // ParentID stays null for top nodes (meters); every other node holds its parent's ID.
            tree.Columns.Add("ParentID", typeof(int));
            DataTable rows = data.Tables.Add("Rows");
            AddKey(rows);
            rows.Columns.Add("TreeID", typeof(int));
            rows.Columns.Add("Lp", typeof(long));
            rows.Columns.Add("Bank", typeof(int));
            rows.Columns.Add("Cell", typeof(int));
            rows.Columns.Add("Path", typeof(string));
            rows.Columns.Add("Name", typeof(string));
            rows.Columns.Add("Header", typeof(bool));
            // Values has no key of its own; RowID links each value to Rows.ID.
            DataTable values = data.Tables.Add("Values");
            values.Columns.Add("RowID", typeof(int));
            foreach (string column in new[] { "GroupName", "ColumnName", "Text", "Value", "ValueType" })
                values.Columns.Add(column, typeof(string));
            values.Columns.Add("ResultID", typeof(int));
            return data;
        }

        private static void AddKey(DataTable table)
        {
            // AutoIncrement defaults to seed 0 and step 1, so new rows get IDs 0, 1, 2 and so on
            // in the order they are made.
            DataColumn id = table.Columns.Add("ID", typeof(int));
            id.AutoIncrement = true;
            table.PrimaryKey = new[] { id };
        }

        /// <summary>
        /// Adds one Tree row under the lock and returns its auto-increment ID. Each key in values
        /// names a Tree column, and a key that is not a column throws from the DataRow indexer.
        /// </summary>
        private int AddTreeNode(int? parent, string kind, string name, params KeyValuePair<string, string>[] values)
        {
            lock (_data)
            {
                DataRow row = _data.Tables["Tree"].NewRow();
                if (parent.HasValue) row["ParentID"] = parent.Value;
                row["Kind"] = kind;
                row["Name"] = name;
                foreach (KeyValuePair<string, string> value in values) row[value.Key] = value.Value;
                _data.Tables["Tree"].Rows.Add(row);
                return (int)row["ID"];
            }
        }

        /// <summary>
        /// Converts with the invariant culture, so numbers and enum names read the same on every
        /// machine; a null value becomes an empty string.
        /// </summary>
        private static KeyValuePair<string, string> V(string column, object value)
        {
            return new KeyValuePair<string, string>(column, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        internal AdresDocelowy StartAddMeterTest(xmlTelbetorFietcherParser.ReadDataInfo info)
        {
            // The node is named model plus serial, so model PAT-800 with serial 123 gives "PAT-800
            // 123". Description holds the local time of the read in the sortable "s" form.
            return new AdresDocelowy(AddTreeNode(null, "meter", info.model + " " + info.serial, V("Model", info.model), V("Serial", info.serial), V("MemoryType", info.analiseStoryedType), V("Description", DateTime.Now.ToString("s"))));
        }

        /// <summary>Closes the meter test: what it holds is written to the file.</summary>
        internal void EndAddMeterTest()
        {
            // Only saves; _data stays open, so further tests can still be added.
            if (_data != null) Save();
        }

        internal AdresDocelowy AddNewLoggetToMeterInTree(int treeID, xmlTelbetorFietcherParser.ReadDataInfo info)
        {
            return new AdresDocelowy(AddTreeNode(treeID, "logger", info.analiseStoryedType.ToString(), V("MemoryType", info.analiseStoryedType)));
        }

        internal AdresDocelowy AddNewClientInTree(int treeID, xmlTelbetorFietcherParser.ReadDataInfo info, string number, string name, string description, string address, string city, string zipcode)
        {
            return new AdresDocelowy(AddTreeNode(treeID, "client", name, V("Number", number), V("Description", description), V("Address", address), V("City", city), V("ZipCode", zipcode)));
        }

        internal AdresDocelowy AddNewMesaurmentObiectTree(int treeID, xmlTelbetorFietcherParser.ReadDataInfo info, string path, string name)
        {
            // An object node keeps its path in Description.
            return new AdresDocelowy(AddTreeNode(treeID, "object", name, V("Description", path)));
        }

        /// <summary>displayName may hold %2%, the language's word for a registration.</summary>
        internal AdresDocelowy AddNewRegistrationInLoggerInTree(int treeID, xmlTelbetorFietcherParser.ReadDataInfo info, string name, string displayName)
        {
            // Without a Lang, the English word is used.
            string registration = _lang != null ? _lang.ReadString("DataMeterVAL5Class", "registration", "Registration") : "Registration";
            // For example, the displayName "Logger 1 %2%" becomes "Logger 1 Registration" when no
            // Lang is given.
            return new AdresDocelowy(AddTreeNode(treeID, "registration", name, V("DisplayName", displayName.Replace("%2%", registration))));
        }

        internal void AddRow(newRow row)
        {
            lock (_data)
            {
                // The result row and all its values are added under one lock, so anyone else
                // taking the lock sees the row together with its values.
                DataRow data = AddResultRow(row.adres.treeID, row.Lp, row.bank, row.cell, row.path, row.name, false);
                foreach (KeyValuePair<string, List<newValue>> group in row.dane)
                    foreach (newValue value in group.Value) AddValue(data, group.Key, value);
            }
        }

        internal void AddGroupHeader(AdresDocelowy adres, List<newValue> values)
        {
            lock (_data)
            {
                // Header rows get Lp 0, bank and cell -1, and no path or name, and all their
                // values are placed under the group "Header".
                DataRow data = AddResultRow(adres.treeID, 0, -1, -1, null, null, true);
                foreach (newValue value in values) AddValue(data, "Header", value);
            }
        }

        private DataRow AddResultRow(int treeID, long lp, int bank, int cell, string path, string name, bool header)
        {
            // Callers already hold the _data lock.
            DataRow row = _data.Tables["Rows"].NewRow();
            row["TreeID"] = treeID;
            row["Lp"] = lp;
            row["Bank"] = bank;
            row["Cell"] = cell;
            // A null path or name leaves the column as DBNull.
            if (path != null) row["Path"] = path;
            if (name != null) row["Name"] = name;
            row["Header"] = header;
            _data.Tables["Rows"].Rows.Add(row);
            return row;
        }

        private void AddValue(DataRow row, string group, newValue value)
        {
            DataRow data = _data.Tables["Values"].NewRow();
            data["RowID"] = row["ID"];
            data["GroupName"] = group;
            data["ColumnName"] = value.columnName;
            data["ResultID"] = value.ID;
            data["Text"] = value.text;
            // ValueType records the runtime type's short name (for example "Double"), or empty for
            // null, and is kept next to the string form.
            data["ValueType"] = value.value == null ? "" : value.value.GetType().Name;
            // Dates use the sortable "s" form and spans the constant "c" form, both free of
            // culture. A sample list is joined with ";", so 1.5 and 2 give "1.5;2". Anything else
            // goes through invariant Convert.ToString, where null becomes empty.
            if (value.value is DateTime time) data["Value"] = time.ToString("s");
            else if (value.value is TimeSpan span) data["Value"] = span.ToString("c");
            else if (value.value is List<double> samples) data["Value"] = string.Join(";", samples.Select(s => s.ToString(CultureInfo.InvariantCulture)));
            else data["Value"] = Convert.ToString(value.value, CultureInfo.InvariantCulture);
            _data.Tables["Values"].Rows.Add(data);
        }
    }
}
