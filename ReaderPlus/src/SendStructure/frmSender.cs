using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ReaderPlus.OdczytZMiernika;

namespace ReaderPlus.SendStructure
{
    /// <summary>
    /// The dialog that sends a client's structure to an MPI-530: it starts with the search for the
    /// meter and holds the client being sent with the measurement points of its elements.
    /// </summary>
    public class frmSender : frmPageStack
    {
        private readonly ClassManagerFietchera _managerFietchera;
        private readonly Dictionary<object, List<string>> _testPoints;

        public frmSender(KryptonManager manager, Lang lang, Klient klient, Dictionary<object, List<string>> testPoints)
            : base(manager, lang, "frmSender")
        {
            Klient = klient;
            _testPoints = testPoints;
            _managerFietchera = new ClassManagerFietchera(ReaderForm.MeterTyp.MPI);
            AddControl(new controlSearchMeterToSend(manager, lang, _managerFietchera));
        }

        public Klient Klient { get; private set; }

        /// <summary>A copy of the names of the element's measurement points.</summary>
        public List<string> getElementTestPoint(object key)
        {
            return _testPoints.TryGetValue(key, out List<string> points) ? new List<string>(points) : new List<string>();
        }

        internal void AddControl(baseControlSendToMeter page)
        {
            PushPage(page, page.Title);
        }

        protected override string TitleOf(Control page) { return ((baseControlSendToMeter)page).Title; }

        /// <summary>Closes the dialog; may be called from any thread.</summary>
        public void FormClose()
        {
            if (InvokeRequired) BeginInvoke(new Action(FormClose));
            else Close();
        }
    }
}
