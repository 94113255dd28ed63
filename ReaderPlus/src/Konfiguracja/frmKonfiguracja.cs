using System.Collections.Generic;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ReaderPlus.OdczytZMiernika;
using Telbetor;

namespace ReaderPlus.Konfiguracja
{
    /// <summary>
    /// The configuration dialog: it starts with the search for a meter of the models that can be
    /// configured; each page adds the next, and the last one closes it with OK.
    /// </summary>
    public class frmKonfiguracja : frmPageStack
    {
        private readonly ClassManagerFietchera _managerFietchera;

        public frmKonfiguracja(KryptonManager manager, Lang lang, Dictionary<MeterModel, string> mierniki)
            : base(manager, lang, "frmKonfiguracja")
        {
            _managerFietchera = new ClassManagerFietchera(ReaderForm.MeterTyp.All);
            AddControl(new controlSearchMeterToConfiguration(manager, lang, _managerFietchera, mierniki));
            FormClosing += delegate
            {
                _managerFietchera.BreakAllAction();
                while (_managerFietchera.isBusy) Application.DoEvents();
            };
        }

        /// <summary>The models the dialog configures.</summary>
        public static Dictionary<MeterModel, string> ConfigurableMeters()
        {
            return new Dictionary<MeterModel, string> { { MeterModel.MPI_530, "MPI-530" }, { MeterModel.PAT_800, "PAT-800" }, { MeterModel.PAT_800A, "PAT-800A" }, { MeterModel.PAT_801, "PAT-801" } };
        }

        internal void AddControl(baseControlReadFromMeter page)
        {
            PushPage(page, page.Title);
        }

        protected override string TitleOf(Control page) { return ((baseControlReadFromMeter)page).Title; }
        protected override bool IsBusy(Control page) { return ((baseControlReadFromMeter)page).IsBusy; }
        protected override void Shown(Control page) { ((baseControlReadFromMeter)page).isShowing(); }
        protected override void Hidden(Control page) { ((baseControlReadFromMeter)page).isHidding(); }
    }
}
