/*
 * Runs the program's main window. The constructor builds the menu, the tree and the grid.
 * OpenDataFile closes any open file, loads the new one with the reader that matches its extension,
 * keeps it in openFile and fills the tree from its "Tree" table. Selecting a node makes ShowNode
 * build a grid table from the "Rows" and "Values" tables. The meter menu opens dialogs that share
 * the theme manager, the language table and PinLookup, and a file they produce is opened through
 * OpenDataFile. SendClient turns the selected client's object subtree into a Klient for frmSender,
 * and Settings keeps the last folder between runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ReaderPlus.DostawcaDanych;
using ReaderPlus.Konfiguracja;
using ReaderPlus.OdczytZMiernika;
using ReaderPlus.SendStructure;

namespace ReaderPlus
{
    /// <summary>
    /// The main window: the menu of the program's jobs and a view of the open data file, its tree
    /// on the left and the results of the chosen node on the right.
    /// </summary>
    public class ReaderForm : KryptonForm
    {
        /// <summary>The meter family a read dialog works with.</summary>
        public enum MeterTyp { All, MPI, PAT }

        /// <summary>The host's PIN lookup for a meter's serial number; empty or null when unknown.</summary>
        public delegate string CallbackDelegate(string serial);

        /// <summary>The user's settings, kept between runs.</summary>
        public class Settings
        {
            /// <summary>
            /// The file lives under the user's application data folder in a ReaderPlus folder. It
            /// is read once when Settings is built and rewritten on every set.
            /// </summary>
            private static string File { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ReaderPlus", "LastOpenPath.txt"); } }
            private string lastOpenPath;

            public Settings()
            {
                // Without a saved file the dialogs start in the user's Documents folder; otherwise
                // the whole file text is taken as the path.
                lastOpenPath = System.IO.File.Exists(File) ? System.IO.File.ReadAllText(File) : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            public string LastOpenPath
            {
                get { return lastOpenPath; }
                // Writes through at once and creates the folder first, because WriteAllText fails
                // when the folder is missing.
                set
                {
                    lastOpenPath = value;
                    Directory.CreateDirectory(Path.GetDirectoryName(File));
                    System.IO.File.WriteAllText(File, value);
                }
            }
        }

        private readonly KryptonManager kryptonManager = new KryptonManager();
        private readonly Lang lang = new Lang(Zasoby.loadXML("ReaderPlus.Lang.lang_pl.xml"));
        /// <summary>
        /// HideSelection is false so the chosen node stays highlighted while the grid has focus.
        /// </summary>
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 300, HideSelection = false, Name = "tree" };
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, Name = "grid" };
        /// <summary>
        /// Null while no file is open; SelectedNode and so ShowNode return early in that case.
        /// </summary>
        private DataMeterVAL5Class openFile;

        public Settings setting = new Settings();

        /// <summary>Asks nothing by default, so a meter that wants a PIN gets the PIN dialog.</summary>
        public CallbackDelegate PinLookup = delegate { return null; };

        public ReaderForm()
        {
            Name = "ReaderForm";
            Text = lang.ReadString(Name, "Text", "ReaderPlus");
            ClientSize = new System.Drawing.Size(1000, 640);
            MenuStrip menu = new MenuStrip();
            // A null click handler makes a parent item whose drop-down holds the items below.
            ToolStripMenuItem file = Menu(menu.Items, "menuFile", null);
            Menu(file.DropDownItems, "menuOpen", delegate { OpenWithDialog(); });
            Menu(file.DropDownItems, "menuClose", delegate { CloseFile(); });
            Menu(file.DropDownItems, "menuExit", delegate { Close(); });
            ToolStripMenuItem meter = Menu(menu.Items, "menuMeter", null);
            Menu(meter.DropDownItems, "menuRead", delegate { ReadFromMeter(); });
            Menu(meter.DropDownItems, "menuOpenPAT", delegate { OpenPATFile(); });
            Menu(meter.DropDownItems, "menuConfigure", delegate { ConfigureMeter(); });
            Menu(meter.DropDownItems, "menuSend", delegate { SendClient(); });
            // Docking follows reverse add order, so the menu takes the top, the tree the left
            // edge, the splitter sits beside it and the grid fills the rest.
            Controls.Add(grid);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(tree);
            Controls.Add(menu);
            MainMenuStrip = menu;
            // AfterSelect also fires when ShowTree selects the first node, so the grid fills as
            // soon as a file opens.
            tree.AfterSelect += delegate { ShowNode(); };
        }

        private ToolStripMenuItem Menu(ToolStripItemCollection items, string key, EventHandler click)
        {
            // The key is both the lookup key and its default text, and it also names the item.
            ToolStripMenuItem item = new ToolStripMenuItem(lang.ReadString(Name, key, key), null, click) { Name = key };
            items.Add(item);
            return item;
        }

        public DataMeterVAL5Class OpenedFile { get { return openFile; } }
        internal KryptonManager KryptonManager { get { return kryptonManager; } }
        internal Lang Lang { get { return lang; } }

        /// <summary>Opens a .val5 or .dpe data file and shows it.</summary>
        public void OpenDataFile(string path)
        {
            // The old file is closed and the view cleared before loading, so a failed open leaves
            // no file open.
            if (!CloseFile()) return;
            // Chosen by extension regardless of case. "X.DPE" uses DataMeterDPEClass; any other
            // extension, or none, uses DataMeterVAL5Class.
            DataMeterVAL5Class data = Path.GetExtension(path).ToLower() == ".dpe" ? new DataMeterDPEClass(path, lang) : new DataMeterVAL5Class(path, lang);
            try
            {
                data.Open(false);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                KryptonMessageBox.Show(lang.ReadString(Name, "openError", "openError").Replace("%1%", ex.Message));
                return;
            }
            // openFile is set only after Open succeeds, so the tree never shows a file that failed
            // to load.
            openFile = data;
            // Stores the full folder path, so a relative path given by the caller is remembered as
            // an absolute one.
            setting.LastOpenPath = Path.GetDirectoryName(Path.GetFullPath(path));
            Text = lang.ReadString(Name, "Text", "ReaderPlus") + " - " + Path.GetFileName(path);
            ShowTree();
        }

        /// <summary>Closes the open data file; true when none is open any more.</summary>
        public bool CloseFile()
        {
            if (openFile != null)
            {
                openFile.Close();
                openFile = null;
            }
            // The tree, the grid and the title are reset even when no file was open.
            tree.Nodes.Clear();
            grid.DataSource = null;
            Text = lang.ReadString(Name, "Text", "ReaderPlus");
            return true;
        }

        private void OpenWithDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = lang.ReadString(Name, "fileOpenFilter", "fileOpenFilter"), InitialDirectory = setting.LastOpenPath })
                if (dialog.ShowDialog(this) == DialogResult.OK) OpenDataFile(dialog.FileName);
        }

        private void ReadFromMeter()
        {
            // The file is opened only on OK and only if newFileName names a file that exists.
            using (frmReadFromMeter frm = new frmReadFromMeter(this, kryptonManager, lang, PinLookup, MeterTyp.All, ""))
                if (frm.ShowDialog(this) == DialogResult.OK && File.Exists(frm.newFileName)) OpenDataFile(frm.newFileName);
        }

        private void OpenPATFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = lang.ReadString(Name, "filePATFilter", "filePATFilter"), InitialDirectory = setting.LastOpenPath })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                // A non-null result is opened from its filePath like any other data file.
                DataMeterDPEClass data = frmReadFromMeter.ParsujPlikPAT(dialog.FileName, this, kryptonManager, lang, PinLookup);
                if (data != null) OpenDataFile(data.filePath);
            }
        }

        private void ConfigureMeter()
        {
            using (frmKonfiguracja frm = new frmKonfiguracja(kryptonManager, lang, frmKonfiguracja.ConfigurableMeters()))
                frm.ShowDialog(this);
        }

        private void SendClient()
        {
            DataRow client = SelectedNode();
            // Needs a selected Tree row whose Kind is "client"; otherwise the user is asked to
            // choose a client.
            if (client == null || (string)client["Kind"] != "client")
            {
                KryptonMessageBox.Show(lang.ReadString(Name, "selectClient", "selectClient"));
                return;
            }
            // Filled by Elements with each object's ID mapped to its measurement point names.
            Dictionary<object, List<string>> testPoints = new Dictionary<object, List<string>>();
            Klient klient = new Klient
            {
                Number = Field(client, "Number"),
                Name = Field(client, "Name"),
                Description = Field(client, "Description"),
                Adress = Field(client, "Address"),
                City = Field(client, "City"),
                ZipCode = Field(client, "ZipCode"),
                elementy = Elements((int)client["ID"], 0, testPoints),
            };
            using (frmSender frm = new frmSender(kryptonManager, lang, klient, testPoints))
                frm.ShowDialog(this);
        }

        private static string Field(DataRow row, string column)
        {
            // DBNull or a non-string value gives "" through the as cast.
            return row[column] as string ?? "";
        }

        /// <summary>The objects under a tree node as structure elements, with their measurement points.</summary>
        private List<StructureElement> Elements(int parent, int level, Dictionary<object, List<string>> testPoints)
        {
            // Works depth first, and only children whose Kind is "object" become elements; other
            // kinds are skipped with their subtrees. For example, client 1 holding object 4, which
            // holds object 9, gives [4 at level 0 with child 9 at level 1], and testPoints gets
            // entries for both 4 and 9.
            List<StructureElement> elements = new List<StructureElement>();
            foreach (DataRow node in Children(parent).Where(n => (string)n["Kind"] == "object"))
            {
                int id = (int)node["ID"];
                // The non-header rows of the object, in ID order, give its point names; the ID is
                // an int, so the filter expression stays numeric.
                testPoints[id] = openFile.Data.Tables["Rows"].Select("TreeID = " + id + " AND Header = false", "ID").Select(r => Field(r, "Name")).ToList();
                elements.Add(new StructureElement { Level = level, Text = Field(node, "Name"), Key = id, children = Elements(id, level + 1, testPoints) });
            }
            return elements;
        }

        private IEnumerable<DataRow> Children(int? parent)
        {
            // A null parent selects the root rows, and children come sorted by ID in both cases.
            return openFile.Data.Tables["Tree"].Select(parent.HasValue ? "ParentID = " + parent.Value : "ParentID IS NULL", "ID");
        }

        private DataRow SelectedNode()
        {
            // Maps the node's Tag, which holds the row ID set in AddNodes, back to its Tree row.
            // Rows.Find needs the Tree table to have a primary key.
            return openFile != null && tree.SelectedNode != null ? openFile.Data.Tables["Tree"].Rows.Find(tree.SelectedNode.Tag) : null;
        }

        private void ShowTree()
        {
            // BeginUpdate and EndUpdate stop the tree from repainting after every added node.
            tree.BeginUpdate();
            tree.Nodes.Clear();
            AddNodes(tree.Nodes, null);
            tree.ExpandAll();
            tree.EndUpdate();
            // Selecting the first root fires AfterSelect, which fills the grid.
            if (tree.Nodes.Count > 0) tree.SelectedNode = tree.Nodes[0];
        }

        private void AddNodes(TreeNodeCollection nodes, int? parent)
        {
            foreach (DataRow row in Children(parent))
            {
                // A non-empty DisplayName is shown; otherwise the node shows Name.
                TreeNode node = nodes.Add(Field(row, "DisplayName") != "" ? Field(row, "DisplayName") : Field(row, "Name"));
                node.Tag = row["ID"];
                AddNodes(node.Nodes, (int)row["ID"]);
            }
        }

        /// <summary>The chosen node's rows with a column for each of their values.</summary>
        private void ShowNode()
        {
            DataRow node = SelectedNode();
            if (node == null) return;
            // A new table is built on each selection: four fixed columns, plus one string column
            // for each distinct value label. For example, values labelled "U" and "I" on the first
            // row add those two columns, and a later row without an "I" value leaves that cell
            // empty.
            DataTable view = new DataTable();
            view.Columns.Add("Lp", typeof(long));
            view.Columns.Add("Bank", typeof(int));
            view.Columns.Add("Cell", typeof(int));
            view.Columns.Add("Name", typeof(string));
            foreach (DataRow row in openFile.Data.Tables["Rows"].Select("TreeID = " + node["ID"], "ID"))
            {
                DataRow line = view.Rows.Add(row["Lp"], row["Bank"], row["Cell"], row["Name"]);
                foreach (DataRow value in openFile.Data.Tables["Values"].Select("RowID = " + row["ID"]))
                {
                    // The label is Text when set, otherwise ColumnName. When two values of one row
                    // share a label, the later one overwrites the earlier.
                    string column = Field(value, "Text") != "" ? Field(value, "Text") : Field(value, "ColumnName");
                    if (!view.Columns.Contains(column)) view.Columns.Add(column, typeof(string));
                    line[column] = value["Value"];
                }
            }
            // Setting a new DataSource makes the grid rebuild its columns to match the new table.
            grid.DataSource = view;
        }
    }
}
