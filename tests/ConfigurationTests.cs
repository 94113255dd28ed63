/*
 * Drives the configuration dialog end to end for two meter models and then checks the meter's XML
 * file. Configure builds an owner window and the dialog, selects the model in the combo box and
 * starts the search. It clicks the found meter's button and hands the dialog to the test script
 * once either the tabbed editor or the PAT settings control exists. Each test edits the editor's
 * grids and sends, then reads files under the directory that CopyMeters returned. The MPI-530 test
 * opens the dialog a second time to see the sent names come back from the meter.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;
using ReaderPlus;
using ReaderPlus.Konfiguracja;
using Xunit;

public class ConfigurationTests
{
    /// <summary>Opens the configuration dialog, picks the meter and runs the script on its editor.</summary>
    private static void Configure(string meterName, System.Action<frmKonfiguracja> script)
    {
        // Owner and dialog are both disposed when the using blocks end, after the modal run has
        // returned.
        using (ReaderForm owner = new ReaderForm())
        using (frmKonfiguracja frm = new frmKonfiguracja(owner.KryptonManager, owner.Lang, frmKonfiguracja.ConfigurableMeters()))
        {
            owner.Show();
            Ui.Modal(frm, delegate
            {
                KryptonComboBox model = Ui.Find<KryptonComboBox>(frm);
                // First throws when no item's text equals meterName, so a misspelt model fails the
                // test here rather than later.
                model.SelectedItem = model.Items.Cast<object>().First(m => m.ToString() == meterName);
                Ui.Find<KryptonButton>(frm, "buttonStartSearch").PerformClick();
                Ui.Until(() => Ui.All(frm).OfType<KryptonCheckButton>().Any());
                Ui.All(frm).OfType<KryptonCheckButton>().First(b => b.Text == meterName).PerformClick();
                // The condition accepts either editor: the tabbed navigator shown for the MPI-530
                // or the settings control shown for the PAT-800.
                Ui.Until(() => Ui.Find<KryptonNavigator>(frm) != null || Ui.Find<PAT80xSettings.SettingsControl>(frm) != null);
                script(frm);
                // A script that sent successfully has set DialogResult, which already hides a
                // modal form; any other script leaves the dialog open, so it is closed here.
                if (frm.Visible) frm.Close();
            }, owner);
        }
    }

    private static List<string> ObjectNames(frmKonfiguracja frm)
    {
        // Reads the Text column of the first data grid in the dialog, which on the MPI-530 editor
        // is the object names list.
        return Ui.All(frm).OfType<KryptonDataGridView>().First().Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Text"].Value).ToList();
    }

    /// <summary>The names of one settingSet of the meter's image, in order.</summary>
    private static string[] ImageNames(string meters, string set)
    {
        // Takes the first settingSet whose name element equals set and returns all its text
        // descendants in document order; First throws if no set has that name.
        return System.Xml.Linq.XDocument.Load(Path.Combine(meters, "MPI-530_A12345.xml")).Descendants("settingSet")
            .First(s => (string)s.Element("name") == set).Descendants("text").Select(t => t.Value).ToArray();
    }

    [Fact]
    public void Mpi530NamesAreChangedAddedDeletedSentAndReadBack()
    {
        string meters = Ui.CopyMeters();
        Configure("MPI-530", frm =>
        {
            Assert.Equal("Rozdzielnia", ObjectNames(frm)[0]);
            KryptonDataGridView objects = Ui.Find<KryptonDataGridView>(frm, "dataGridViewObiects");
            objects.Rows[0].Cells["Text"].Value = "Garaż";
            Ui.Find<KryptonButton>(frm, "buttonAddObiectName").PerformClick();
            objects.EditingControl.Text = "Strych";
            // EndEdit commits the typed name before CurrentCell moves to row 1, which is then
            // deleted.
            objects.EndEdit();
            objects.CurrentCell = objects.Rows[1].Cells["Text"];
            Ui.Find<KryptonButton>(frm, "buttonDeleteObuectName").PerformClick();
            KryptonNavigator tabs = Ui.Find<KryptonNavigator>(frm);
            // The second tab holds the measurement point names; deleting the last row leaves
            // Gniazdo and Oświetlenie in the image.
            tabs.SelectedIndex = 1;
            KryptonDataGridView points = Ui.Find<KryptonDataGridView>(frm, "dataGridViewPointName");
            points.CurrentCell = points.Rows[points.RowCount - 1].Cells["Text"];
            Ui.Find<KryptonButton>(frm, "buttonDeletePointName").PerformClick();
            Ui.Find<KryptonButton>(frm, "buttonSend").PerformClick();
            // The send is complete when DialogResult becomes OK; the file checks below run only
            // after Configure has returned.
            Ui.Until(() => frm.DialogResult == DialogResult.OK);
        });
        Assert.Equal(new[] { "Garaż", "Łazienka", "Pokój", "Strych" }, ImageNames(meters, "Objects descriptions"));
        Assert.Equal(new[] { "Gniazdo", "Oświetlenie" }, ImageNames(meters, "Measurement points descriptions"));
        // A second Configure loads the names from the meter again, so this shows that the send
        // changed what the dialog reads.
        Configure("MPI-530", frm => Assert.Equal(new[] { "Garaż", "Łazienka", "Pokój", "Strych" }, ObjectNames(frm)));
    }

    [Fact]
    public void Pat80xSettingsAreChangedAndSent()
    {
        string meters = Ui.CopyMeters();
        Configure("PAT-800", frm =>
        {
            DataGridView grid = Ui.Find<DataGridView>(Ui.Find<PAT80xSettings.SettingsControl>(frm), "grid");
            // The settings grid holds the name in column 0 and the value in column 1; the value is
            // written as text.
            grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "TestVoltage").Cells[1].Value = "1000";
            Ui.Find<Button>(frm, "buttonUpload").PerformClick();
            Ui.Until(() => frm.DialogResult == DialogResult.OK);
        });
        // The upload is checked as the text TestVoltage=1000 anywhere in the PAT-800 file.
        Assert.Contains("TestVoltage=1000", File.ReadAllText(Path.Combine(meters, "PAT-800_P5001.xml")));
    }

    [Fact]
    public void SendToAMeterThatIsGoneShowsTheConnectionError()
    {
        string meters = Ui.CopyMeters();
        Configure("MPI-530", frm =>
        {
            // The meter's file is deleted after the editor has opened, so the send itself fails;
            // the test passes once a visible label shows the connection error with code 2.
            File.Delete(Path.Combine(meters, "MPI-530_A12345.xml"));
            Ui.Find<KryptonButton>(frm, "buttonSend").PerformClick();
            Ui.Until(() => Ui.All(frm).OfType<Label>().Any(l => l.Visible && l.Text == "Błąd połączenia z miernikiem (kod 2)"));
        });
    }
}
