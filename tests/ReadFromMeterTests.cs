using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ReaderPlus;
using ReaderPlus.DostawcaDanych;
using ReaderPlus.OdczytZMiernika;
using Xunit;

public class ReadFromMeterTests
{
    private static frmReadFromMeter Dialog(ReaderForm owner, string target, ReaderForm.CallbackDelegate pin)
    {
        return new frmReadFromMeter(owner, owner.KryptonManager, owner.Lang, pin, ReaderForm.MeterTyp.All, target);
    }

    /// <summary>Searches, clicks the meter of that name and waits for the next page.</summary>
    private static void PickMeter(frmReadFromMeter frm, string meterName)
    {
        Ui.Find<KryptonButton>(frm, "buttonStartSearch").PerformClick();
        Ui.Until(() => Ui.All(frm).OfType<KryptonCheckButton>().Any());
        Ui.All(frm).OfType<KryptonCheckButton>().First(b => b.Text == meterName).PerformClick();
    }

    [Fact]
    public void ChosenBanksOfTheMpi530AreReadIntoADataFile()
    {
        Ui.CopyMeters();
        string target = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".val5");
        using (ReaderForm owner = new ReaderForm())
        using (frmReadFromMeter frm = Dialog(owner, target, serial => "1234"))
        {
            owner.Show();
            DialogResult result = Ui.Modal(frm, delegate
            {
                PickMeter(frm, "MPI-530");
                Ui.Until(() => Ui.Find<KryptonButton>(frm, "buttonReadCustom") != null);
                Ui.Find<KryptonButton>(frm, "buttonReadCustom").PerformClick();
                Ui.Until(() => frm.DialogResult == DialogResult.OK, 60);
            });
            Assert.Equal(DialogResult.OK, result);
        }
        DataMeterVAL5Class data = new DataMeterVAL5Class(target, null);
        data.Open(false);
        Assert.Contains(data.Data.Tables["Values"].Rows.Cast<System.Data.DataRow>(), v => (string)v["Value"] == "0.45 Ω");
    }
}
