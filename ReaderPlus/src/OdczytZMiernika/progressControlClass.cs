/*
 * Reports the state of a long job in a panel with a large state mark, a bold heading, an optional
 * detail line, a progress bar and a red error line. Every public setter wraps its changes in
 * OnOwnThread, so worker threads can call them and the UI thread applies the changes. SetInfoState
 * starts each new step: it sets the texts and the mark, hides any earlier error, and either shows
 * a marquee bar or hides the bar. SetProgresState then switches to a measured bar,
 * UpdateProgressBar moves it, and SetErrorInfo adds an error under the current step. The read-only
 * properties return what the labels and bar now show.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ReaderPlus.OdczytZMiernika
{
    /// <summary>
    /// Status panel: a heading and its detail line, a state mark (1 done, 2 working or waiting,
    /// 0 negative, -1 error), a progress bar that runs as a marquee while busy, and an error
    /// line. Safe to call from any thread.
    /// </summary>
    public class progressControlClass : UserControl
    {
        /// <summary>
        /// The large bold state mark sits in its own column and spans all four rows beside the
        /// texts.
        /// </summary>
        private readonly Label labelState = new Label { AutoSize = true, Font = new Font(Control.DefaultFont.FontFamily, 14f, FontStyle.Bold) };
        private readonly Label labelText = new Label { AutoSize = true, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Label labelText2 = new Label { AutoSize = true };
        private readonly Label labelError = new Label { AutoSize = true, ForeColor = Color.DarkRed, Visible = false };
        private readonly ProgressBar progressBar = new ProgressBar { Visible = false, Width = 300, Height = 16 };

        public progressControlClass()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            TableLayoutPanel layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill };
            layout.Controls.Add(labelState, 0, 0);
            layout.SetRowSpan(labelState, 4);
            layout.Controls.Add(labelText, 1, 0);
            layout.Controls.Add(labelText2, 1, 1);
            layout.Controls.Add(progressBar, 1, 2);
            layout.Controls.Add(labelError, 1, 3);
            Controls.Add(layout);
        }

        public progressControlClass(KryptonManager manager) : this()
        {
            BackColor = manager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlClient, PaletteState.Normal);
        }

        public string Text2 { get { return labelText2.Text; } }
        /// <summary>
        /// Returns empty while the error line is hidden, so a following SetInfoState also clears
        /// the reported error.
        /// </summary>
        public string ErrorText { get { return labelError.Visible ? labelError.Text : ""; } }
        public int State { get; private set; }
        public int ProgressValue { get { return progressBar.Value; } }
        public override string Text { get { return labelText.Text; } set { labelText.Text = value; } }

        /// <summary>
        /// From another thread the action is posted with BeginInvoke and this returns before it
        /// runs, so reading the properties straight after such a call can still show the old
        /// values.
        /// </summary>
        private void OnOwnThread(Action action)
        {
            if (InvokeRequired) BeginInvoke(action);
            else action();
        }

        public void SetInfoState(string text, string text2, bool busy, int state)
        {
            OnOwnThread(delegate
            {
                labelText.Text = text;
                labelText2.Text = text2;
                labelText2.Visible = !string.IsNullOrEmpty(text2);
                labelError.Visible = false;
                State = state;
                // Any state that is not 1, 2 or 0 shows the cross. For example, 5 shows the cross
                // in the normal text colour, because only -1 turns it dark red.
                labelState.Text = state == 1 ? "✔" : state == 2 ? "…" : state == 0 ? "–" : "✖";
                labelState.ForeColor = state == 1 ? Color.Green : state == -1 ? Color.DarkRed : SystemColors.ControlText;
                // While not busy the bar is hidden, so the next SetInfoState also hides a measured
                // bar set by SetProgresState.
                progressBar.Style = busy ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
                progressBar.Visible = busy;
            });
        }

        /// <summary>
        /// Passes an empty detail, which hides the second line.
        /// </summary>
        public void SetInfoState(string text, bool busy, int state)
        {
            SetInfoState(text, "", busy, state);
        }

        public void SetErrorInfo(string text)
        {
            OnOwnThread(delegate
            {
                // The error stays visible until the next SetInfoState hides it.
                labelError.Text = text;
                labelError.Visible = true;
            });
        }

        public void SetProgresState(int min, int max, int value)
        {
            OnOwnThread(delegate
            {
                // The value must lie within min and max, or the WinForms ProgressBar throws when
                // the delegate runs on the UI thread.
                progressBar.Style = ProgressBarStyle.Blocks;
                progressBar.Minimum = min;
                progressBar.Maximum = max;
                progressBar.Value = value;
                progressBar.Visible = true;
            });
        }

        /// <summary>Moves the bar to the value, within the range last set.</summary>
        public void UpdateProgressBar(int value)
        {
            OnOwnThread(delegate
            {
                // Clamps into the current range. With 0..100, 130 becomes 100 and -5 becomes 0, so
                // stray values never throw.
                progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value));
            });
        }
    }
}
