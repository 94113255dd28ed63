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
    /// <summary>Runs the send dialog that is opening: finds the MPI-530 and sends to client slot 3.</summary>
    private static void SendToSlot3(frmSender frm)
    {
        bool closed = false;
        frm.FormClosed += delegate { closed = true; };
        Ui.Find<KryptonButton>(frm, "buttonStartSearch").PerformClick();
        Ui.Until(() => Ui.All(frm).OfType<KryptonCheckButton>().Any());
        Ui.All(frm).OfType<KryptonCheckButton>().First().PerformClick();
        Ui.Until(() => Ui.Find<ListBox>(frm, "listSlots") != null);
        Ui.Find<ListBox>(frm, "listSlots").SelectedIndex = 2;
        Ui.Find<KryptonButton>(frm, "buttonSend").PerformClick();
        Ui.Until(() => closed);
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
            tree.SelectedNode = Ui.AllNodes(tree.Nodes).First(n => n.Text == "Szkoła nr 5");
            Ui.OnNextDialog<frmSender>(SendToSlot3);
            ((ToolStripMenuItem)Ui.Find<MenuStrip>(owner).Items["menuMeter"]).DropDownItems["menuSend"].PerformClick();
        }
        DataMeterVAL5Class readBack = ReadFromMeterTests.ReadMpi530(frm =>
        {
            DataGridView clients = Ui.Find<KryptonDataGridView>(frm, "dataGridViewClients");
            foreach (DataGridViewRow row in clients.Rows) row.Cells["Checked"].Value = (int)row.Cells["ID"].Value == 2;
        });
        string[] nodes = readBack.Data.Tables["Tree"].Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Name"]).ToArray();
        Assert.Contains("Szkoła nr 5", nodes);
        Assert.Contains("Rozdzielnia RG", nodes);
        Assert.Contains("Obwód 1", nodes);
        Assert.Contains("Gniazdo 1", readBack.Data.Tables["Rows"].Rows.Cast<System.Data.DataRow>().Select(r => r["Name"] as string));
    }

    [Theory]
    [InlineData(DialogResult.Yes)]
    [InlineData(DialogResult.No)]
    public void StructureDeeperThanTheMeterTakesIsCutOnlyAfterYes(DialogResult answer)
    {
        string meters = Ui.CopyMeters();
        StructureElement deepest = new StructureElement { Level = 4, Text = "L4" };
        for (int level = 3; level >= 0; level--)
            deepest = new StructureElement { Level = level, Text = "L" + level, Key = level, children = new List<StructureElement> { deepest } };
        Klient klient = new Klient { Name = "Głęboki", Description = "", Adress = "", City = "", ZipCode = "", elementy = new List<StructureElement> { deepest } };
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
}
