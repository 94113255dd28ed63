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
        using (ReaderForm owner = new ReaderForm())
        using (frmKonfiguracja frm = new frmKonfiguracja(owner.KryptonManager, owner.Lang, frmKonfiguracja.ConfigurableMeters()))
        {
            owner.Show();
            Ui.Modal(frm, delegate
            {
                Ui.Find<KryptonButton>(frm, "buttonStartSearch").PerformClick();
                Ui.Until(() => Ui.All(frm).OfType<KryptonCheckButton>().Any());
                Ui.All(frm).OfType<KryptonCheckButton>().First(b => b.Text == meterName).PerformClick();
                Ui.Until(() => Ui.Find<KryptonNavigator>(frm) != null || Ui.Find<PAT80xSettings.SettingsControl>(frm) != null);
                script(frm);
                if (frm.Visible) frm.Close();
            }, owner);
        }
    }

    private static List<string> ObjectNames(frmKonfiguracja frm)
    {
        return Ui.All(frm).OfType<KryptonDataGridView>().First().Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Text"].Value).ToList();
    }

    [Fact]
    public void Mpi530NamesAreChangedSentAndReadBack()
    {
        Ui.CopyMeters();
        Configure("MPI-530", frm =>
        {
            Assert.Equal("Rozdzielnia", ObjectNames(frm)[0]);
            Ui.All(frm).OfType<KryptonDataGridView>().First().Rows[0].Cells["Text"].Value = "Garaż";
            Ui.Find<KryptonButton>(frm, "buttonSend").PerformClick();
            Ui.Until(() => frm.DialogResult == DialogResult.OK);
        });
        Configure("MPI-530", frm => Assert.Equal("Garaż", ObjectNames(frm)[0]));
    }
}
