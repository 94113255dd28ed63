using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ReaderPlus.OdczytZMiernika
{
    /// <summary>
    /// Base of the pages of the read and configuration dialogs: the language, the meter manager
    /// and the palette the page was given, its title and whether it is busy.
    /// </summary>
    public class baseControlReadFromMeter : UserControl
    {
        protected Lang lang;
        protected ClassManagerFietchera telbetorFetcher;
        protected KryptonManager kryptonManager;
        protected string _titleLabel;
        protected bool isBusy;

        internal string Title { get { return _titleLabel; } }
        internal bool IsBusy { get { return isBusy; } }

        /// <summary>The page became the visible top of the dialog's stack.</summary>
        internal virtual void isShowing() { }

        /// <summary>The page was covered or removed.</summary>
        internal virtual void isHidding() { }

        /// <summary>Asks the page to stop; it then clears isBusy.</summary>
        internal virtual void BreakAllAction() { }
    }
}
