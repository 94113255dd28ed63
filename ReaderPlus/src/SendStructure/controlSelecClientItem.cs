/*
 * Lists the client slots read from the meter and sends the client to the slot the user chooses.
 * The constructor turns the CLIENTS entries of the memory analysis into numbered lines. Choosing a
 * line enables the send button, which builds a controlSendClientItem for that 1-based slot, adds
 * it to the owning frmSender and starts it. The theme manager, language table, fietchera manager
 * and meter are kept only to hand on to that page.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ReaderPlus.OdczytZMiernika;

namespace ReaderPlus.SendStructure
{
    /// <summary>
    /// Lists the meter's client slots (counted from 1) with the client each holds; the one chosen
    /// is overwritten by the client being sent.
    /// </summary>
    internal class controlSelecClientItem : baseControlSendToMeter
    {
        private readonly KryptonManager _kryptonManager;
        private readonly Lang _lang;
        private readonly ClassManagerFietchera _managerFietchera;
        private readonly ClassManagerFietchera.MeterDevice _meter;
        private readonly ListBox listSlots = new ListBox { Dock = DockStyle.Fill, Name = "listSlots", IntegralHeight = false };
        /// <summary>
        /// Starts disabled and is enabled only while a list line is selected.
        /// </summary>
        private readonly KryptonButton buttonSend = new KryptonButton { Name = "buttonSend", Tag = "buttonSend", Text = "buttonSend", AutoSize = true, Dock = DockStyle.Right, Enabled = false };

        public controlSelecClientItem(KryptonManager manager, Lang lang, ClassManagerFietchera managerFietchera, List<KeyValuePair<Telbetor.MemoryType, ClassManagerFietchera.AnalisingMemoryMeterResult>> analysis, ClassManagerFietchera.MeterDevice meter)
        {
            _kryptonManager = manager;
            _lang = lang;
            _managerFietchera = managerFietchera;
            _meter = meter;
            BackColor = manager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlClient, PaletteState.Normal);
            titleText = lang.ReadString("controlSelecClientItem", "labelTitle", "labelTitle");

            foreach (KeyValuePair<Telbetor.MemoryType, ClassManagerFietchera.AnalisingMemoryMeterResult> memory in analysis)
            {
                // Only CLIENTS entries that carry a client list add lines; every other memory type
                // is skipped.
                if (memory.Key != Telbetor.MemoryType.CLIENTS || memory.Value.clients == null) continue;
                for (int slot = 0; slot < memory.Value.clients.Count; slot++)
                {
                    // A missing or empty name shows the empty-slot text. For example, an unnamed
                    // third entry shows "3: " followed by that text.
                    memory.Value.clients[slot].TryGetValue(ClassManagerFietchera.ClientsParameter.name, out string name);
                    listSlots.Items.Add((slot + 1) + ": " + (string.IsNullOrEmpty(name) ? lang.ReadString("controlSelecClientItem", "emptySlot", "emptySlot") : name));
                }
            }
            // Docking follows reverse add order, so the button takes the right edge, the label the
            // top and the list fills the rest.
            Controls.Add(listSlots);
            Controls.Add(new KryptonLabel { Tag = "labelSelect", Dock = DockStyle.Top });
            Controls.Add(buttonSend);
            lang.WczytajAutoDlaKontenera(Controls, false, "controlSelecClientItem");
            listSlots.SelectedIndexChanged += delegate { buttonSend.Enabled = listSlots.SelectedIndex >= 0; };
            // List index 0 is slot 1, so the slot number matches the number shown on the line.
            buttonSend.Click += delegate { Send(listSlots.SelectedIndex + 1); };
        }

        private void Send(int slot)
        {
            controlSendClientItem page = new controlSendClientItem(_kryptonManager, _lang, _managerFietchera, slot, _meter);
            ((frmSender)FindForm()).AddControl(page);
            page.Start();
        }
    }
}
