using System.Windows.Forms;

namespace ReaderPlus.SendStructure
{
    /// <summary>
    /// Base of the pages of the send-structure dialog; titleText is the page's title.
    /// </summary>
    public class baseControlSendToMeter : UserControl
    {
        protected string titleText;

        internal string Title { get { return titleText; } }
    }
}
