/*
 * Tests sending a client structure to the MPI-530 through the send dialog. SendToSlot3 runs inside
 * an opening dialog: it searches, clicks the first meter found and picks the third slot. It then
 * runs an optional action, presses send and collects visible label texts for as long as the dialog
 * stays open. The tests send a client read from the meter and read it back, send after the meter's
 * file is gone, and send structures deeper or longer than the meter takes. They answer the
 * trimming question through KryptonMessageBox.TestAnswer and check the meter's XML.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ComponentFactory.Krypton.Toolkit;
using ReaderPlus;
using ReaderPlus.DostawcaDanych;
using ReaderPlus.SendStructure;
using Xunit;

public class SendStructureTests
{
    /// <summary>
    /// Runs the send dialog that is opening: finds the MPI-530 and sends to client slot 3 (after the
    /// action, when one is given); gives the texts that the page showed while the dialog was open.
    /// </summary>
    private static List<string> SendToSlot3(frmSender frm, System.Action beforeSend = null)
    {
        bool closed = false;
        List<string> seen = new List<string>();
        // closed is set by FormClosed; labels are collected only while it is false, so texts from
        // a closed form are never added.
        frm.FormClosed += delegate { closed = true; };
        Ui.Find<KryptonButton>(frm, "buttonStartSearch").PerformClick();
        Ui.Until(() => Ui.All(frm).OfType<KryptonCheckButton>().Any());
        // The first meter found is taken without checking its name.
        Ui.All(frm).OfType<KryptonCheckButton>().First().PerformClick();
        Ui.Until(() => Ui.Find<ListBox>(frm, "listSlots") != null);
        // Index 2 is the third entry, which the checks find again as client number 3.
        Ui.Find<ListBox>(frm, "listSlots").SelectedIndex = 2;
        beforeSend?.Invoke();
        Ui.Find<KryptonButton>(frm, "buttonSend").PerformClick();
        Ui.Until(() =>
        {
            // Texts are appended on every check, so seen holds repeats; the tests only use
            // Contains on it.
            if (!closed) seen.AddRange(Ui.All(frm).OfType<Label>().Where(l => l.Visible).Select(l => l.Text));
            return closed;
        });
        return seen;
    }

    private static Klient OneObjectClient(string name)
    {
        // A single top-level object with key 0, matching the key 0 in the points dictionary that
        // callers pass.
        return new Klient { Name = name, Description = "", Adress = "", City = "", ZipCode = "", elementy = new List<StructureElement> { new StructureElement { Level = 0, Text = "Obiekt", Key = 0 } } };
    }

    [Fact]
    public void ClientReadFromTheMpi530IsSentToAnotherSlotAndReadBack()
    {
        Ui.CopyMeters();
        DataMeterVAL5Class data = ReadFromMeterTests.ReadMpi530(frm => { });
        data.Close();
        using (ReaderForm owner = new ReaderForm())
        {
            owner.Show();
            owner.OpenDataFile(data.filePath);
            TreeView tree = Ui.Find<TreeView>(owner, "tree");
            // Selecting the client node before the menu click decides what the send dialog gets.
            tree.SelectedNode = Ui.AllNodes(tree.Nodes).First(n => n.Text == "Szkoła nr 5");
            List<string> seen = null;
            // seen is filled by the handler, so it is checked only after the menu click has
            // returned.
            Ui.OnNextDialog<frmSender>(frm => seen = SendToSlot3(frm));
            ((ToolStripMenuItem)Ui.Find<MenuStrip>(owner).Items["menuMeter"]).DropDownItems["menuSend"].PerformClick();
            Assert.Contains("Wysłano", seen);
        }
        DataMeterVAL5Class readBack = ReadFromMeterTests.ReadMpi530(frm =>
        {
            DataGridView clients = Ui.Find<KryptonDataGridView>(frm, "dataGridViewClients");
            // Only the row whose ID is 2 stays checked.
            foreach (DataGridViewRow row in clients.Rows) row.Cells["Checked"].Value = (int)row.Cells["ID"].Value == 2;
        });
        string[] nodes = readBack.Data.Tables["Tree"].Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Name"]).ToArray();
        Assert.Contains("Szkoła nr 5", nodes);
        Assert.Contains("Rozdzielnia RG", nodes);
        Assert.Contains("Obwód 1", nodes);
        // Measurement points are in the Rows table under Name.
        Assert.Contains("Gniazdo 1", readBack.Data.Tables["Rows"].Rows.Cast<System.Data.DataRow>().Select(r => r["Name"] as string));
    }

    [Fact]
    public void SendToAMeterThatIsGoneShowsTheConnectionErrorBeforeTheWindowCloses()
    {
        string meters = Ui.CopyMeters();
        using (ReaderForm owner = new ReaderForm())
        using (frmSender frm = new frmSender(owner.KryptonManager, owner.Lang, OneObjectClient("Nowy"), new Dictionary<object, List<string>> { { 0, new List<string>() } }))
        {
            owner.Show();
            List<string> seen = null;
            // The file is deleted after the slot is chosen and before send, so the failure happens
            // during sending and its label must be seen before the window closes.
            Ui.Modal(frm, () => seen = SendToSlot3(frm, () => File.Delete(Path.Combine(meters, "MPI-530_A12345.xml"))), owner);
            Assert.Contains("Błąd połączenia z miernikiem (kod 2)", seen);
        }
    }

    [Theory]
    [InlineData(DialogResult.Yes)]
    [InlineData(DialogResult.No)]
    public void StructureDeeperThanTheMeterTakesIsCutOnlyAfterYes(DialogResult answer)
    {
        string meters = Ui.CopyMeters();
        StructureElement deepest = new StructureElement { Level = 4, Text = "L4" };
        // Builds from the bottom up: each level wraps the one below, giving L0 at the top down to
        // L4 five levels deep.
        for (int level = 3; level >= 0; level--)
            deepest = new StructureElement { Level = level, Text = "L" + level, Key = level, children = new List<StructureElement> { deepest } };
        Klient klient = new Klient { Name = "Głęboki", Description = "", Adress = "", City = "", ZipCode = "", elementy = new List<StructureElement> { deepest } };
        // Every question is answered with the theory's answer.
        KryptonMessageBox.TestAnswer = text => answer;
        try
        {
            using (ReaderForm owner = new ReaderForm())
            using (frmSender frm = new frmSender(owner.KryptonManager, owner.Lang, klient, new Dictionary<object, List<string>> { { 0, new List<string> { "P" } } }))
            {
                owner.Show();
                Ui.Modal(frm, () => SendToSlot3(frm), owner);
            }
        }
        finally
        {
            KryptonMessageBox.TestAnswer = null;
        }
        XElement slot3 = XDocument.Load(Path.Combine(meters, "MPI-530_A12345.xml")).Root.Elements("client").FirstOrDefault(c => (int)c.Attribute("number") == 3);
        // No leaves slot 3 empty; Yes sends the structure without L4 while L3 and the point P
        // remain.
        if (answer == DialogResult.No)
            Assert.Null(slot3);
        else
        {
            string[] names = slot3.Descendants().Select(e => (string)e.Attribute("name")).ToArray();
            Assert.Contains("L3", names);
            Assert.DoesNotContain("L4", names);
            Assert.Contains("P", names);
        }
    }

    [Fact]
    public void TwoListsLongerThanTheMeterTakesAreBothCutAfterOneQuestionEachOnTheWindowsThread()
    {
        string meters = Ui.CopyMeters();
        Dictionary<object, List<string>> points = new Dictionary<object, List<string>>();
        List<StructureElement> objects = new List<StructureElement>();
        foreach (string name in new[] { "A", "B" })
        {
            // A and B each get 1000 points and 1000 sub-objects, one more than the 999 the checks
            // expect the meter to keep.
            points[name] = Enumerable.Range(0, 1000).Select(i => name + " P" + i).ToList();
            List<StructureElement> subObjects = Enumerable.Range(0, 1000).Select(i => new StructureElement { Level = 1, Text = name + "-" + i, Key = name + i }).ToList();
            objects.Add(new StructureElement { Level = 0, Text = name, Key = name, children = subObjects });
        }
        Klient klient = new Klient { Name = "Hala", Description = "", Adress = "", City = "", ZipCode = "", elementy = objects };
        List<bool> askedOnTheWindowsThread = new List<bool>();
        using (ReaderForm owner = new ReaderForm())
        using (frmSender frm = new frmSender(owner.KryptonManager, owner.Lang, klient, points))
        {
            // Records for each question whether it was asked on the dialog's thread; two entries
            // show one question per list.
            KryptonMessageBox.TestAnswer = text => { askedOnTheWindowsThread.Add(!frm.InvokeRequired); return DialogResult.Yes; };
            try
            {
                owner.Show();
                Ui.Modal(frm, () => SendToSlot3(frm), owner);
            }
            finally
            {
                KryptonMessageBox.TestAnswer = null;
            }
        }
        Assert.Equal(new[] { true, true }, askedOnTheWindowsThread);
        XElement slot3 = XDocument.Load(Path.Combine(meters, "MPI-530_A12345.xml")).Root.Elements("client").First(c => (int)c.Attribute("number") == 3);
        foreach (XElement element in slot3.Elements())
        {
            // Each top-level object keeps 999 sub-objects and 999 measurement points.
            Assert.Equal(999, element.Elements().Count(e => e.Name.LocalName.EndsWith("SubObject")));
            Assert.Equal(999, element.Elements().Count(e => e.Name.LocalName == "measurementPoint"));
        }
        Assert.Equal(2, slot3.Elements().Count());
    }
}
