// Stand-in for the maker's PAT-80x settings editor control: it shows the settings file it is given
// (one "name=value" line a setting) in a grid for editing, saves the edited settings to a file beside
// it, and raises Uploaded with the saved file's path.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PAT80xSettings
{
    public class SettingsControlEventArgs : EventArgs
    {
        public SettingsControlEventArgs(string filePath) { FilePath = filePath; }
        public string FilePath { get; private set; }
    }

    public class SettingsControl : UserControl
    {
        private readonly string settingsFile;
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, Name = "grid", AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly Button buttonUpload = new Button { Dock = DockStyle.Bottom, Name = "buttonUpload", Height = 32 };

        public event EventHandler Uploaded;

        public SettingsControl(string language, string settingsFilePath)
        {
            settingsFile = settingsFilePath;
            buttonUpload.Text = language == "pl" ? "Zapisz i wyślij" : "Save and send";
            grid.Columns.Add("Name", "");
            grid.Columns.Add("Value", "");
            grid.Columns["Name"].ReadOnly = true;
            foreach (string line in File.ReadAllLines(settingsFilePath).Where(l => l.Contains("=")))
            {
                int split = line.IndexOf('=');
                grid.Rows.Add(line.Substring(0, split), line.Substring(split + 1));
            }
            Controls.Add(grid);
            Controls.Add(buttonUpload);
            buttonUpload.Click += delegate { Save(); };
        }

        /// <summary>Saves the edited settings and raises Uploaded with the saved file.</summary>
        public void Save()
        {
            grid.EndEdit();
            string saved = Path.Combine(Path.GetDirectoryName(settingsFile), Path.GetFileNameWithoutExtension(settingsFile) + "_edited" + Path.GetExtension(settingsFile));
            File.WriteAllLines(saved, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "=" + r.Cells[1].Value));
            Uploaded?.Invoke(this, new SettingsControlEventArgs(saved));
        }
    }
}
