using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ReaderPlus;
using ReaderPlus.DostawcaDanych;
using ReaderPlus.SendStructure;
using Xunit;

public class SendStructureTests
{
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
            bool closed = false;
            Ui.OnNextDialog<frmSender>(frm =>
            {
                frm.FormClosed += delegate { closed = true; };
                Ui.Find<KryptonButton>(frm, "buttonStartSearch").PerformClick();
                Ui.Until(() => Ui.All(frm).OfType<KryptonCheckButton>().Any());
                Ui.All(frm).OfType<KryptonCheckButton>().First().PerformClick();
                Ui.Until(() => Ui.Find<ListBox>(frm, "listSlots") != null);
                Ui.Find<ListBox>(frm, "listSlots").SelectedIndex = 2;
                Ui.Find<KryptonButton>(frm, "buttonSend").PerformClick();
                Ui.Until(() => closed);
            });
            ((ToolStripMenuItem)Ui.Find<MenuStrip>(owner).Items["menuMeter"]).DropDownItems["menuSend"].PerformClick();
            Assert.True(closed);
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
}
