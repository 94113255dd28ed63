using System.Collections.Generic;
using System.Data;
using System.IO;

namespace ReaderPlus.DostawcaDanych
{
    /// <summary>
    /// The data file of PAT meters (.dpe), kept as a .val5 file is.
    /// </summary>
    public class DataMeterDPEClass : DataMeterVAL5Class
    {
        public DataMeterDPEClass(string filePath, Lang lang) : base(filePath, lang) { }

        /// <summary>Adds what this file holds to the .dpe file at targetPath, made when it is missing.</summary>
        public void copyDataToFile(string targetPath)
        {
            DataMeterDPEClass target = new DataMeterDPEClass(targetPath, _lang);
            target.Open(!File.Exists(targetPath));
            Dictionary<object, object> treeIDs = new Dictionary<object, object>();
            Dictionary<object, object> rowIDs = new Dictionary<object, object>();
            lock (Data)
            {
                Copy(Data.Tables["Tree"], target.Data.Tables["Tree"], treeIDs, "ParentID", treeIDs);
                Copy(Data.Tables["Rows"], target.Data.Tables["Rows"], rowIDs, "TreeID", treeIDs);
                Copy(Data.Tables["Values"], target.Data.Tables["Values"], null, "RowID", rowIDs);
            }
            target.Close();
        }

        /// <summary>Appends the rows, giving them new IDs and pointing their link column at the new IDs.</summary>
        private static void Copy(DataTable from, DataTable to, Dictionary<object, object> newIDs, string link, Dictionary<object, object> linkIDs)
        {
            foreach (DataRow row in from.Rows)
            {
                DataRow copy = to.NewRow();
                foreach (DataColumn column in from.Columns)
                    if (column.ColumnName != "ID") copy[column.ColumnName] = row[column];
                if (row[link] != System.DBNull.Value) copy[link] = linkIDs[row[link]];
                to.Rows.Add(copy);
                if (newIDs != null) newIDs[row["ID"]] = copy["ID"];
            }
        }
    }
}
