/*
 * Drives the read-from-meter dialog: searching, picking the MPI-530, choosing what to read, and
 * checking the data file written at a temp .val5 path. Dialog builds the form from the owner's
 * manager and language together with a PIN callback. ReadMpi530 runs a whole read and opens the
 * result, and the parts and send tests reuse it. Uncheck clicks a header group's button spec found
 * by its Tag. Further tests cover a wrong PIN, Back during a read, and the language chosen by the
 * public constructor.
 */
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
        // pin receives the meter's serial and returns the PIN to use; target is the data file
        // path, and tests that expect no file pass an empty string.
        return new frmReadFromMeter(owner, owner.KryptonManager, owner.Lang, pin, ReaderForm.MeterTyp.All, target);
    }

    /// <summary>Searches, clicks the meter of that name and waits for the next page.</summary>
    private static void PickMeter(frmReadFromMeter frm, string meterName)
    {
        Ui.Find<KryptonButton>(frm, "buttonStartSearch").PerformClick();
        Ui.Until(() => Ui.All(frm).OfType<KryptonCheckButton>().Any());
        // Of the meters found, the check button whose text is the model name is clicked; First
        // throws if that meter was not found.
        Ui.All(frm).OfType<KryptonCheckButton>().First(b => b.Text == meterName).PerformClick();
    }

    /// <summary>Unchecks a group of the read choice by its header button.</summary>
    private static void Uncheck(frmReadFromMeter frm, string button)
    {
        // First takes the first button spec in any header group whose Tag matches.
        Ui.All(frm).OfType<KryptonHeaderGroup>().SelectMany(g => g.ButtonSpecs).First(s => (string)s.Tag == button).PerformClick();
    }

    /// <summary>Reads the MPI-530 into a new data file, choosing what to read with the script.</summary>
    internal static DataMeterVAL5Class ReadMpi530(System.Action<frmReadFromMeter> choose)
    {
        // A random name in the temp directory gives each read a new file.
        string target = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".val5");
        using (ReaderForm owner = new ReaderForm())
        using (frmReadFromMeter frm = Dialog(owner, target, serial => "1234"))
        {
            owner.Show();
            DialogResult result = Ui.Modal(frm, delegate
            {
                PickMeter(frm, "MPI-530");
                // The custom read button appears only once the PIN was accepted and the dialog
                // shows the read choice.
                Ui.Until(() => Ui.Find<KryptonButton>(frm, "buttonReadCustom") != null);
                choose(frm);
                Ui.Find<KryptonButton>(frm, "buttonReadCustom").PerformClick();
                // The read is given a limit of 60 on this condition.
                Ui.Until(() => frm.DialogResult == DialogResult.OK, 60);
            });
            Assert.Equal(DialogResult.OK, result);
        }
        DataMeterVAL5Class data = new DataMeterVAL5Class(target, null);
        data.Open(false);
        // Callers Close the returned data before the file is opened elsewhere, as the main window
        // and send tests do.
        return data;
    }

    private static string[] Values(DataMeterVAL5Class data)
    {
        return data.Data.Tables["Values"].Rows.Cast<System.Data.DataRow>().Select(v => (string)v["Value"]).ToArray();
    }

    private static string[] Nodes(DataMeterVAL5Class data)
    {
        // A Tree row shows DisplayName when it is set; a DBNull DisplayName becomes null through
        // "as string", so Name is used instead.
        return data.Data.Tables["Tree"].Rows.Cast<System.Data.DataRow>().Select(v => v["DisplayName"] as string ?? (string)v["Name"]).ToArray();
    }

    [Fact]
    public void ChosenBanksOfTheMpi530AreReadIntoADataFile()
    {
        Ui.CopyMeters();
        DataMeterVAL5Class data = ReadMpi530(frm =>
        {
            Assert.Equal("Rejestracje", Ui.Find<KryptonHeaderGroup>(frm, "groupLogger").ValuesPrimary.Heading);
            // Only the memory group stays checked, and its second row is cleared, so 0.45 Ω is
            // read while 231.4 V and the client Szkoła nr 5 are not.
            Uncheck(frm, "buttonReadLogger");
            Uncheck(frm, "buttonReadClients");
            Uncheck(frm, "buttonReadSnapShot");
            Ui.Find<KryptonDataGridView>(frm, "dataGridViewMemory").Rows[1].Cells["Checked"].Value = false;
        });
        Assert.Contains("0.45 Ω", Values(data));
        Assert.DoesNotContain("231.4 V", Values(data));
        Assert.DoesNotContain("Szkoła nr 5", Nodes(data));
    }

    [Fact]
    public void LoggerSnapshotAndOneClientOfTheMpi530AreRead()
    {
        Ui.CopyMeters();
        DataMeterVAL5Class data = ReadMpi530(frm =>
        {
            Uncheck(frm, "buttonReadMemory");
            // Memory is off and the second client row is cleared, so logger, snapshot and the
            // first client are read while Piekarnia Kłos is not.
            Ui.Find<KryptonDataGridView>(frm, "dataGridViewClients").Rows[1].Cells["Checked"].Value = false;
        });
        Assert.Contains("229.5 V", Values(data));
        Assert.Contains("230.0 V", Values(data));
        Assert.Contains("0.62 Ω", Values(data));
        Assert.Contains("Rejestracja 1", Nodes(data));
        Assert.Contains("Obwód 1", Nodes(data));
        Assert.DoesNotContain("Piekarnia Kłos", Nodes(data));
        Assert.DoesNotContain("0.45 Ω", Values(data));
    }

    [Fact]
    public void WrongPinIsRefused()
    {
        Ui.CopyMeters();
        using (ReaderForm owner = new ReaderForm())
        using (frmReadFromMeter frm = Dialog(owner, "", serial => "0000"))
        {
            owner.Show();
            Ui.Modal(frm, delegate
            {
                PickMeter(frm, "MPI-530");
                // State -1 on the searching progress control marks the failed step, after which
                // the read choice must not have appeared.
                Ui.Until(() => Ui.Find<progressControlClass>(frm, "groupSearching").State == -1);
                Assert.Null(Ui.Find<KryptonButton>(frm, "buttonReadCustom"));
                frm.Close();
            });
        }
    }

    /// <summary>Opens the read dialog on the MPI-530's read choice, runs the script and closes the dialog.</summary>
    private static void OnReadChoice(System.Action<frmReadFromMeter> script)
    {
        Ui.CopyMeters();
        using (ReaderForm owner = new ReaderForm())
        using (frmReadFromMeter frm = Dialog(owner, "", serial => "1234"))
        {
            owner.Show();
            Ui.Modal(frm, delegate
            {
                PickMeter(frm, "MPI-530");
                Ui.Until(() => Ui.Find<KryptonButton>(frm, "buttonReadCustom") != null);
                script(frm);
                frm.Close();
            });
        }
    }

    [Fact]
    public void BackButtonCancelsARunningRead()
    {
        OnReadChoice(frm =>
        {
            Ui.Find<KryptonButton>(frm, "buttonReadCustom").PerformClick();
            // Back right after the read starts returns to the read choice and leaves PlikDanych
            // null.
            Ui.Find<KryptonButton>(frm, "buttonBack").PerformClick();
            Assert.NotNull(Ui.Find<KryptonButton>(frm, "buttonReadCustom"));
            Assert.Null(frm.PlikDanych);
        });
    }

    [Fact]
    public void BackBetweenTwoClientReadsReturnsAndReadsNoMore()
    {
        OnReadChoice(frm =>
        {
            Uncheck(frm, "buttonReadMemory");
            Uncheck(frm, "buttonReadLogger");
            Uncheck(frm, "buttonReadSnapShot");
            Ui.Find<KryptonButton>(frm, "buttonReadCustom").PerformClick();
            // The manager is a private field read through reflection, so renaming managerFietchera
            // breaks this test.
            ClassManagerFietchera manager = (ClassManagerFietchera)typeof(frmReadFromMeter).GetField("managerFietchera", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(frm);
            Ui.Until(() => manager.isBusy);
            // Busy followed by not busy marks the end of the first client's read.
            Ui.Until(() => !manager.isBusy);
            // The first client is read: back is clicked as the read's end arrives.
            progressControlClass clients = Ui.Find<progressControlClass>(frm);
            // BeginInvoke posts the click to the dialog's message queue instead of running it
            // inline; the read choice must then come back within a limit of 5.
            frm.BeginInvoke(new System.Action(Ui.Find<KryptonButton>(frm, "buttonBack").PerformClick));
            Ui.Until(() => Ui.Find<KryptonButton>(frm, "buttonReadCustom") != null, 5);
            Assert.Equal("Klienci: 1 z 2", clients.Text);
            Assert.False(manager.isBusy);
        });
    }

    [Theory]
    [InlineData("pl")]
    [InlineData("xx")]
    public void PublicDialogSpeaksPolishForPolishAndUnknownCodes(string language)
    {
        Ui.CopyMeters();
        // The public constructor takes a language code and no owner, with null for the PIN
        // callback and the target.
        using (frmReadFromMeter frm = new frmReadFromMeter(new KryptonManager(), language, null, ReaderForm.MeterTyp.All, null))
        {
            Assert.Equal("Wyszukiwanie miernika", Ui.Find<KryptonLabel>(frm, "labelTitle").Text);
            Assert.Equal("Odczyt z miernika", frm.Text);
        }
    }
}
