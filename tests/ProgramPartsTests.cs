/*
 * Tests program parts outside the full read dialog. These are the Polish language resource applied
 * to tagged controls, the meter XML parser writing into a .val5 data file, the main window opening
 * and closing data files, and the meter manager's search and cancelled read. Polish loads the
 * embedded lang_pl.xml resource. Wait turns a callback-based start into a blocking call by storing
 * the callback's argument and setting an event. Several tests first make a data file through
 * ReadFromMeterTests.ReadMpi530.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ComponentFactory.Krypton.Toolkit;
using ReaderPlus;
using ReaderPlus.DostawcaDanych;
using ReaderPlus.OdczytZMiernika;
using Xunit;

public class ProgramPartsTests
{
    private static Lang Polish()
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(typeof(ReaderForm).Assembly.GetManifestResourceStream("ReaderPlus.Lang.lang_pl.xml"));
        return new Lang(doc);
    }

    [Fact]
    public void LangGivesTaggedControlsTheirSectionsTexts()
    {
        Lang lang = Polish();
        Panel panel = new Panel();
        Label title = new Label { Tag = "labelTitle", Text = "x" };
        Label count = new Label { Tag = "labelCOMCount", Text = "y" };
        panel.Controls.Add(title);
        // count sits inside a nested panel, so section texts must reach controls below the first
        // level of the container.
        panel.Controls.Add(new Panel { Controls = { count } });
        lang.WczytajAutoDlaKontenera(panel.Controls, false, "controlSearchMeter");
        Assert.Equal("Wyszukiwanie miernika", title.Text);
        Assert.Equal("Liczba portów COM: %1%", count.Text);
        // After switching to the frmReadFromMeter section, title takes that section's text while
        // count still reads the same.
        lang.WczytajAutoDlaKontenera(panel.Controls, false, "frmReadFromMeter");
        Assert.Equal("Odczyt z miernika", title.Text);
        Assert.Equal("Liczba portów COM: %1%", count.Text);
        // A missing key gives back the default passed as the last argument.
        Assert.Equal("missingKey", lang.ReadString("controlSearchMeter", "missingKey", "missingKey"));
        Assert.Equal("Błąd", lang.ReadStringFromValue("controlSearchMeter", "labelSearchingError", "Text", "d"));
    }

    private static string Result(int id, string value)
    {
        // One numeric result with an id, a value and the unit V; the parser stores value and unit
        // together, so 230.1 and V become "230.1 V" in the Values table.
        return "<resultSet><numericResult><resultID>" + id + "</resultID><name>x</name><unit>V</unit><value>" + value + "</value></numericResult></resultSet>";
    }

    [Theory]
    [InlineData("PAT-800", Telbetor.MemoryType.Bank, "<bank number='1'><cell number='4'>{0}</cell></bank>")]
    [InlineData("MPI-530", Telbetor.MemoryType.Cell, "<cell number='2'>{0}</cell>")]
    [InlineData("MPI-530", Telbetor.MemoryType.Logger, "<registration number='0' recordsCount='1'><resultSet><timeResult><resultID>23256</resultID><value>0</value></timeResult><timeResult><resultID>23257</resultID><value>60</value></timeResult></resultSet><record>{0}</record></registration>")]
    [InlineData("MPI-530", Telbetor.MemoryType.client, "<client number='1' path='Customer_000' name='K' description='' address='' city='' zipcode=''><measurementObject path='O' name='Obj'><measurementPoint path='p' name='P'>{0}</measurementPoint></measurementObject></client>")]
    [InlineData("PAT-801", Telbetor.MemoryType.snapshot, "<snapshot>{0}</snapshot>")]
    public void ParsedMeterXmlIsSavedInADataFileAndOpensAgain(string model, Telbetor.MemoryType kind, string body)
    {
        string xml = Path.GetTempFileName();
        // The data element carries model and serial; the saved tree's first row is named model,
        // space, serial, for example "MPI-530 S1".
        File.WriteAllText(xml, "<data model='" + model + "' SN='S1'>" + string.Format(body, Result(1401, "230.1")) + "</data>");
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".val5");
        DataMeterVAL5Class data = new DataMeterVAL5Class(file, Polish());
        data.Open(true);
        xmlTelbetorFietcherParser parser = new xmlTelbetorFietcherParser(xml, data, new xmlTelbetorFietcherParser.ReadDataInfo { analiseStoryedType = kind });
        Assert.True(parser.OpenFileTestData());
        ManualResetEvent end = new ManualResetEvent(false);
        // StartParse returns at once, and the end callback sets the event; the test allows ten
        // seconds before failing.
        Assert.True(parser.StartParse(p => { }, r => end.Set()));
        Assert.True(end.WaitOne(10000));
        // The data file is closed before a second instance opens the same path.
        data.Close();

        DataMeterVAL5Class again = new DataMeterVAL5Class(file, null);
        again.Open(false);
        Assert.Contains(again.Data.Tables["Values"].Rows.Cast<System.Data.DataRow>(), v => (string)v["Value"] == "230.1 V");
        Assert.Equal(model, again.Data.Tables["Tree"].Rows[0]["Model"]);
        Assert.Equal(model + " S1", again.Data.Tables["Tree"].Rows[0]["Name"]);
    }

    [Fact]
    public void MainWindowShowsTheTreeOfAnOpenedDataFile()
    {
        Ui.CopyMeters();
        // The data file comes from a full MPI-530 read with every group left checked.
        DataMeterVAL5Class data = ReadFromMeterTests.ReadMpi530(frm => { });
        data.Close();
        using (ReaderForm form = new ReaderForm())
        {
            form.Show();
            form.OpenDataFile(data.filePath);
            TreeView tree = Ui.Find<TreeView>(form, "tree");
            Assert.Contains(Ui.AllNodes(tree.Nodes), n => n.Text == "Rozdzielnia RG");
            // Selecting Obwód 1 fills the grid with that node's rows, whose first row is Gniazdo 1
            // with Zs 0.62 Ω.
            tree.SelectedNode = Ui.AllNodes(tree.Nodes).First(n => n.Text == "Obwód 1");
            DataGridView grid = Ui.Find<DataGridView>(form, "grid");
            Assert.Equal("Gniazdo 1", grid.Rows[0].Cells["Name"].Value);
            Assert.Equal("0.62 Ω", grid.Rows[0].Cells["Zs"].Value);
            Assert.True(form.CloseFile());
            Assert.Equal(0, tree.Nodes.Count);
        }
    }

    [Fact]
    public void FileThatIsNotADataFileOrIsMissingIsRefusedAndLeftAsItWas()
    {
        string pat = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".val5");
        // The file is well-formed XML whose root is a meter element rather than a data file, so
        // opening it must be refused.
        string text = "<?xml version='1.0'?><meter model='PAT-800' SN='P5001'><bank number='1' /></meter>";
        File.WriteAllText(pat, text);
        string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".val5");
        List<string> messages = new List<string>();
        // TestAnswer stands in for the message box: it records each message and answers OK, and
        // the finally block resets it so it does not reach other tests.
        KryptonMessageBox.TestAnswer = message => { messages.Add(message); return DialogResult.OK; };
        try
        {
            using (ReaderForm form = new ReaderForm())
            {
                form.OpenDataFile(pat);
                Assert.Null(form.OpenedFile);
                form.OpenDataFile(missing);
                Assert.Null(form.OpenedFile);
                // CloseFile is also called with nothing open; its result is not checked here.
                form.CloseFile();
            }
        }
        finally
        {
            KryptonMessageBox.TestAnswer = null;
        }
        Assert.Equal("Nie można otworzyć pliku: " + pat, messages[0]);
        Assert.StartsWith("Nie można otworzyć pliku: ", messages[1]);
        // The refused file keeps its text, and the missing one is not created by the failed open.
        Assert.Equal(text, File.ReadAllText(pat));
        Assert.False(File.Exists(missing));
    }

    private static T Wait<T>(System.Func<System.Action<T>, bool> start)
    {
        T result = default(T);
        ManualResetEvent end = new ManualResetEvent(false);
        // start receives the completion callback and returns whether the operation started; result
        // is written before the event is set, so it is read only after the wait sees the event.
        Assert.True(start(r => { result = r; end.Set(); }));
        Ui.Until(() => end.WaitOne(0));
        return result;
    }

    [Fact]
    public void SearchOnAPortWithNoMeterFindsNone()
    {
        Ui.CopyMeters();
        ClassManagerFietchera manager = new ClassManagerFietchera(ReaderForm.MeterTyp.All);
        // COM9 has no meter, so the list is empty; a second search with a null port and the PAT
        // filter finds both PAT models.
        List<ClassManagerFietchera.MeterDevice> found = Wait<List<ClassManagerFietchera.MeterDevice>>(end => manager.FindStart((s, e) => end(e), Telbetor.MeterModel.AUTO, new ClassManagerFietchera.ComPort("COM9", "")));
        Assert.Empty(found);
        found = Wait<List<ClassManagerFietchera.MeterDevice>>(end => new ClassManagerFietchera(ReaderForm.MeterTyp.PAT).FindStart((s, e) => end(e), Telbetor.MeterModel.AUTO, null));
        Assert.Equal(new[] { "PAT-800", "PAT-801" }, found.Select(m => m.MeterName).OrderBy(n => n));
    }

    [Fact]
    public void CancelledReadEndsWithCancel()
    {
        Ui.CopyMeters();
        ClassManagerFietchera manager = new ClassManagerFietchera(ReaderForm.MeterTyp.All);
        List<ClassManagerFietchera.MeterDevice> found = Wait<List<ClassManagerFietchera.MeterDevice>>(end => manager.FindStart((s, e) => end(e), Telbetor.MeterModel.MPI_530, null));
        ClassManagerFietchera.MeterDevice meter = found.Single();
        meter.Pin = "1234";
        var area = new KeyValuePair<Telbetor.MemoryType, ClassManagerFietchera.AnalisingMemoryMeterResult>(Telbetor.MemoryType.Bank,
            new ClassManagerFietchera.AnalisingMemoryMeterResult { banks = new[] { 1 }, firstCell = new[] { 1 }, lastCell = new[] { 3 } });
        int code = Wait<int>(end =>
        {
            bool started = manager.readDataFromMeter(meter, area, p => { }, (c, path) => end(c));
            // BreakAllAction right after the start makes the end callback report Cancel, and
            // afterwards the manager is no longer busy.
            manager.BreakAllAction();
            return started;
        });
        Assert.Equal((int)ClassManagerFietchera.OperacyjneMethody.Cancel, code);
        Assert.False(manager.isBusy);
    }
}
