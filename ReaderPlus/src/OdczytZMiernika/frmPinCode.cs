/*
 * Shows a modal prompt for a meter's PIN and hands back what was typed. The constructor builds a
 * fixed dialog whose texts come from the language table: a line naming the meter and its serial, a
 * masked text box, and OK and Cancel buttons. After ShowDialog returns, the caller checks the
 * result and reads PIN.
 */
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ReaderPlus.OdczytZMiernika
{
    /// <summary>
    /// Asks for the PIN of a meter that wants one.
    /// </summary>
    public class frmPinCode : KryptonForm
    {
        /// <summary>
        /// Typed characters show as the system password mark; PIN reads this box directly.
        /// </summary>
        private readonly TextBox textPin = new TextBox { UseSystemPasswordChar = true, Width = 160, Name = "textPin" };

        public frmPinCode(KryptonManager manager, Lang lang, string meterName, string serial)
        {
            Name = "frmPinCode";
            Text = lang.ReadString(Name, "Text", "PIN");
            BackColor = manager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlToolTip, PaletteState.Normal);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            KryptonButton buttonOK = new KryptonButton { Name = "buttonOK", DialogResult = DialogResult.OK, Text = lang.ReadString(Name, "buttonOK", "OK") };
            KryptonButton buttonCancel = new KryptonButton { Name = "buttonCancel", DialogResult = DialogResult.Cancel, Text = lang.ReadString(Name, "buttonCancel", "Cancel") };
            FlowLayoutPanel layout = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, Padding = new Padding(10) };
            // The language text's %1% is replaced by the meter name and %2% by the serial number.
            layout.Controls.Add(new KryptonLabel { Text = lang.ReadString(Name, "labelInfo", "labelInfo").Replace("%1%", meterName).Replace("%2%", serial) });
            layout.Controls.Add(textPin);
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.Add(buttonOK);
            buttons.Controls.Add(buttonCancel);
            layout.Controls.Add(buttons);
            Controls.Add(layout);
            // Enter and Escape press OK and Cancel, and each button's DialogResult closes the
            // dialog with that result.
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Returns whatever was typed even after Cancel, so the caller must check the dialog result
        /// first.
        /// </summary>
        public string PIN { get { return textPin.Text; } }
    }
}
