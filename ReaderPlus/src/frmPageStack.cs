/*
 * Shows a series of pages in one dialog with a shared header holding a back button and a title.
 * The pages list keeps the top page at index 0, and only that page is in Controls; the pages
 * beneath stay alive but detached. PushPage detaches the current page and puts the new one on top.
 * PreviousPage disposes the top page and puts the one beneath back, unless the subclass reports it
 * busy. Subclasses give titles through TitleOf and busy state through IsBusy, and they react to
 * pages appearing and leaving through Shown and Hidden.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ReaderPlus
{
    /// <summary>
    /// A dialog that shows one page at a time under a header with a back button and the page's
    /// title; a new page covers the one before, and back returns to it.
    /// </summary>
    public class frmPageStack : KryptonForm
    {
        protected readonly KryptonManager _kryptonManager;
        protected readonly Lang _lang;
        private readonly KryptonButton buttonBack = new KryptonButton { Name = "buttonBack", Text = "<", AutoSize = true, Enabled = false, ButtonStyle = ButtonStyle.LowProfile };
        private readonly KryptonLabel labelTitle = new KryptonLabel { Name = "labelTitle", Tag = "labelTitle", LabelStyle = LabelStyle.TitlePanel, Anchor = AnchorStyles.Left };
        /// <summary>
        /// Index 0 is the top page; the order below it is the order to return through.
        /// </summary>
        private readonly List<Control> pages = new List<Control>();

        /// <summary>
        /// Builds no header and leaves _kryptonManager and _lang null.
        /// </summary>
        public frmPageStack() { }

        public frmPageStack(KryptonManager manager, Lang lang, string name)
        {
            _kryptonManager = manager;
            _lang = lang;
            Name = name;
            Text = lang.ReadString(name, "labelTitle", name);
            BackColor = manager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlToolTip, PaletteState.Normal);
            MinimumSize = new System.Drawing.Size(800, 600);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = MinimizeBox = MaximizeBox = false;
            TableLayoutPanel header = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            header.Controls.Add(buttonBack, 0, 0);
            header.Controls.Add(labelTitle, 1, 0);
            Controls.Add(header);
            lang.WczytajAutoDlaKontenera(Controls, true, name);
            buttonBack.Click += delegate { PreviousPage(); };
        }

        /// <summary>The page on top.</summary>
        public Control CurrentPage { get { return pages.Count > 0 ? pages[0] : null; } }

        protected void PushPage(Control page, string title)
        {
            // The covered page is removed from Controls before Hidden runs, and it stays in the
            // list for PreviousPage.
            if (pages.Count > 0)
            {
                Controls.Remove(pages[0]);
                Hidden(pages[0]);
            }
            pages.Insert(0, page);
            page.Dock = DockStyle.Fill;
            Controls.Add(page);
            // Child index 0 makes the page dock last, so Fill takes only the space below the
            // header.
            Controls.SetChildIndex(page, 0);
            labelTitle.Text = title;
            // Back is enabled only when a page lies beneath the top one.
            buttonBack.Enabled = pages.Count > 1;
            Shown(page);
        }

        protected void PreviousPage()
        {
            // Does nothing with fewer than two pages or while IsBusy reports the top page busy.
            if (pages.Count < 2 || IsBusy(pages[0])) return;
            Control page = pages[0];
            pages.RemoveAt(0);
            Controls.Remove(page);
            Hidden(page);
            // The popped page is disposed here and cannot be pushed again.
            page.Dispose();
            Controls.Add(pages[0]);
            Controls.SetChildIndex(pages[0], 0);
            // The title passed to PushPage is not stored, so the revealed page's title comes from
            // TitleOf, which returns "" unless a subclass overrides it.
            labelTitle.Text = TitleOf(pages[0]);
            buttonBack.Enabled = pages.Count > 1;
            Shown(pages[0]);
        }

        protected virtual string TitleOf(Control page) { return ""; }
        protected virtual bool IsBusy(Control page) { return false; }
        protected virtual void Shown(Control page) { }
        protected virtual void Hidden(Control page) { }
    }
}
