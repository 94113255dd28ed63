// Stand-in for the Krypton UI toolkit (ComponentFactory.Krypton.Toolkit): each control is the matching
// Windows Forms control with only the members the program calls.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Keeps the standard Windows frame and caption, unlike Krypton's form, which paints its own
    /// themed border and title bar.
    /// </summary>
    public class KryptonForm : Form { }

    /// <summary>The palette: opaque system colours and the default font.</summary>
    public class KryptonPalette
    {
        /// <summary>
        /// Picks a fixed system colour by style alone and ignores the state, unlike Krypton, whose
        /// palette gives the colours of its current theme for each state.
        /// </summary>
        public Color GetBackColor1(PaletteBackStyle style, PaletteState state)
        {
            switch (style)
            {
                case PaletteBackStyle.ControlToolTip: return SystemColors.Info;
                case PaletteBackStyle.ListControl:
                case PaletteBackStyle.GridBackgroundList: return SystemColors.Window;
                case PaletteBackStyle.PanelAlternate:
                case PaletteBackStyle.ControlAlternate: return SystemColors.ControlLight;
                default: return SystemColors.Control;
            }
        }
        public Font GetContentShortTextFont(PaletteContentStyle style, PaletteState state) { return Control.DefaultFont; }
        public Color GetContentShortTextColor1(PaletteContentStyle style, PaletteState state) { return SystemColors.ControlText; }
    }

    public class KryptonManager : Component
    {
        private readonly KryptonPalette palette = new KryptonPalette();
        public KryptonManager() { }
        public KryptonManager(IContainer container) { container.Add(this); }
        public KryptonPalette GlobalPalette { get { return palette; } }
    }

    /// <summary>Shows a message box and returns the user's answer; a test may give the answer instead.</summary>
    public static class KryptonMessageBox
    {
        public static Func<string, DialogResult> TestAnswer;

        /// <summary>
        /// Shows the standard system message box when no test answer is set, unlike Krypton, which
        /// shows its own themed dialog.
        /// </summary>
        public static DialogResult Show(string text) { return TestAnswer?.Invoke(text) ?? MessageBox.Show(text); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        { return TestAnswer?.Invoke(text) ?? (owner == null ? MessageBox.Show(text, caption, buttons, icon) : MessageBox.Show(owner, text, caption, buttons, icon)); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        { return TestAnswer?.Invoke(text) ?? MessageBox.Show(text, caption, buttons, icon, defaultButton); }
    }

    /// <summary>Text and Values.Text are one value; ExtraText is kept apart.</summary>
    public class ButtonValues
    {
        private readonly Control owner;
        internal ButtonValues(Control owner) { this.owner = owner; }
        public string Text { get { return owner.Text; } set { owner.Text = value; } }
        public string ExtraText { get; set; }
        public Image Image { get { return (owner as ButtonBase)?.Image; } set { if (owner is ButtonBase b) { b.Image = value; b.TextImageRelation = TextImageRelation.ImageBeforeText; } } }
    }

    public class PaletteContentText
    {
        public PaletteRelativeAlign TextH { get; set; }
        public PaletteRelativeAlign TextV { get; set; }
        public InheritBool MultiLine { get; set; }
        public PaletteRelativeAlign MultiLineH { get; set; }
        public Font Font { get; set; }
    }

    public class PaletteContentImage
    {
        public PaletteRelativeAlign ImageH { get; set; }
        public PaletteRelativeAlign ImageV { get; set; }
    }

    public class PaletteContent
    {
        private readonly Control owner;
        internal PaletteContent(Control owner) { this.owner = owner; }
        public PaletteContentText ShortText { get; } = new PaletteContentText();
        public PaletteContentText LongText { get; } = new PaletteContentText();
        public PaletteContentImage Image { get; } = new PaletteContentImage();
        public Font GetContentShortTextFont(PaletteState state) { return ShortText.Font ?? owner.Font; }
    }

    public class PaletteTriple
    {
        internal PaletteTriple(Control owner) { Content = new PaletteContent(owner); }
        public PaletteContent Content { get; private set; }
    }

    public class VisualControlBase : Button
    {
        public VisualControlBase()
        {
            Values = new ButtonValues(this);
            StateCommon = new PaletteTriple(this);
        }
        public KryptonContextMenu KryptonContextMenu { get; set; }
        public ButtonValues Values { get; private set; }
        public PaletteTriple StateCommon { get; private set; }
    }

    public class KryptonButton : VisualControlBase
    {
        private ButtonStyle buttonStyle;
        public ButtonStyle ButtonStyle
        {
            get { return buttonStyle; }
            set { buttonStyle = value; FlatStyle = value == ButtonStyle.LowProfile ? FlatStyle.Flat : FlatStyle.Standard; }
        }
    }

    public class KryptonCheckButton : KryptonButton
    {
        private bool isChecked;
        internal KryptonCheckSet CheckSet;
        public event EventHandler CheckedChanged;

        /// <summary>
        /// A checked button takes the system highlight colours in this stub, overwriting any
        /// BackColor and ForeColor set on it, unlike Krypton, which draws the checked look from its
        /// palette.
        /// </summary>
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                BackColor = value ? SystemColors.Highlight : SystemColors.Control;
                ForeColor = value ? SystemColors.HighlightText : SystemColors.ControlText;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (CheckSet != null) CheckSet.ButtonClicked(this);
            else Checked = !Checked;
            base.OnClick(e);
        }
    }

    /// <summary>Keeps at most one of its buttons checked.</summary>
    public class KryptonCheckSet : Component, ISupportInitialize
    {
        public KryptonCheckSet() { CheckButtons = new KryptonCheckButtonCollection(this); }
        public KryptonCheckSet(IContainer container) : this() { container.Add(this); }

        public KryptonCheckButtonCollection CheckButtons { get; private set; }
        public bool AllowUncheck { get; set; }
        public KryptonCheckButton CheckedButton { get; private set; }
        public event EventHandler CheckedButtonChanged;

        internal void ButtonClicked(KryptonCheckButton button)
        {
            if (button == CheckedButton)
            {
                if (AllowUncheck) SetChecked(null);
            }
            else SetChecked(button);
        }

        internal void SetChecked(KryptonCheckButton button)
        {
            if (CheckedButton != null) CheckedButton.Checked = false;
            CheckedButton = button;
            if (button != null) button.Checked = true;
            CheckedButtonChanged?.Invoke(this, EventArgs.Empty);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonCheckButtonCollection : Collection<KryptonCheckButton>
    {
        private readonly KryptonCheckSet set;
        internal KryptonCheckButtonCollection(KryptonCheckSet set) { this.set = set; }

        protected override void InsertItem(int index, KryptonCheckButton item)
        {
            item.CheckSet = set;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            KryptonCheckButton item = this[index];
            item.CheckSet = null;
            base.RemoveItem(index);
            if (item == set.CheckedButton) set.SetChecked(null);
        }

        protected override void ClearItems()
        {
            foreach (KryptonCheckButton item in this) item.CheckSet = null;
            bool hadChecked = set.CheckedButton != null && Contains(set.CheckedButton);
            base.ClearItems();
            if (hadChecked) set.SetChecked(null);
        }
    }

    public class ContextPositionMenuArgs : CancelEventArgs
    {
        public ContextPositionMenuArgs(KryptonContextMenu menu) { KryptonContextMenu = menu; }
        public KryptonContextMenu KryptonContextMenu { get; private set; }
    }

    public class KryptonDropButton : VisualControlBase
    {
        public bool Splitter { get; set; }
        public event EventHandler<ContextPositionMenuArgs> DropDown;

        /// <summary>Raises DropDown and, unless it was cancelled, shows the menu under the button.</summary>
        public void PerformDropDown()
        {
            ContextPositionMenuArgs args = new ContextPositionMenuArgs(KryptonContextMenu);
            DropDown?.Invoke(this, args);
            if (!args.Cancel && KryptonContextMenu != null) KryptonContextMenu.Show(this, new Point(0, Height));
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // With Splitter set, a click never opens the menu in this stub, and only
            // PerformDropDown does; Krypton still opens it from the arrow part of a split button.
            if (!Splitter) PerformDropDown();
        }
    }

    public class LabelValues
    {
        private readonly Control owner;
        internal LabelValues(Control owner) { this.owner = owner; }
        public string Text { get { return owner.Text; } set { owner.Text = value; } }
    }

    public class KryptonLabel : Label
    {
        private LabelStyle labelStyle;
        public KryptonLabel() { AutoSize = true; Values = new LabelValues(this); }
        public LabelValues Values { get; private set; }
        public LabelStyle LabelStyle
        {
            get { return labelStyle; }
            set { labelStyle = value; Font = new Font(DefaultFont, value >= LabelStyle.TitleControl ? FontStyle.Bold : FontStyle.Regular); }
        }
    }

    public class KryptonGroupPanel : Panel, ISupportInitialize
    {
        public KryptonGroupPanel() { Dock = DockStyle.Fill; }

        /// <summary>The size its content wants: docked children stacked, the others where they stand.</summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size size = Size.Empty;
            foreach (Control child in Controls)
            {
                if (!child.Visible && IsHandleCreated) continue;
                Size wanted = child.AutoSize ? child.GetPreferredSize(proposedSize) : child.Size;
                if (child.Dock == DockStyle.None)
                    size = new Size(Math.Max(size.Width, child.Left + wanted.Width), Math.Max(size.Height, child.Top + wanted.Height));
                else
                    size = new Size(Math.Max(size.Width, wanted.Width), size.Height + wanted.Height);
            }
            return size + Padding.Size;
        }
        /// <summary>
        /// Only stored: the panel's back colour does not follow it here, unlike Krypton.
        /// </summary>
        public PaletteBackStyle PanelBackStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonGroup : Panel, ISupportInitialize
    {
        public KryptonGroup()
        {
            Panel = new KryptonGroupPanel();
            Controls.Add(Panel);
        }
        public KryptonGroupPanel Panel { get; private set; }
        public PaletteBorderStyle GroupBorderStyle { get; set; }
        public override Size GetPreferredSize(Size proposedSize) { return Panel.GetPreferredSize(proposedSize) + Padding.Size; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class HeaderGroupValues
    {
        private readonly KryptonHeaderGroup owner;
        private string heading, description;
        internal HeaderGroupValues(KryptonHeaderGroup owner) { this.owner = owner; }
        public string Heading { get { return heading; } set { heading = value; owner.UpdateHeader(); } }
        public string Description { get { return description; } set { description = value; owner.UpdateHeader(); } }
        public Image Image { get { return owner.HeaderLabel.Image; } set { owner.HeaderLabel.Image = value; } }
    }

    /// <summary>A group with a header line holding the heading, the description and the button specs.</summary>
    public class KryptonHeaderGroup : Panel, ISupportInitialize
    {
        internal readonly Label HeaderLabel = new Label { Dock = DockStyle.Fill, ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleLeft };
        private readonly FlowLayoutPanel specs = new FlowLayoutPanel { Dock = DockStyle.Left, AutoSize = true };

        public KryptonHeaderGroup()
        {
            Panel = new KryptonGroupPanel();
            ValuesPrimary = new HeaderGroupValues(this);
            ButtonSpecs = new ButtonSpecCollection(specs);
            // The header is a plain strip of fixed height 28, the same figure GetPreferredSize
            // adds, whereas Krypton sizes its header to its content.
            Panel header = new Panel { Dock = DockStyle.Top, Height = 28 };
            header.Controls.Add(HeaderLabel);
            header.Controls.Add(specs);
            Controls.Add(Panel);
            Controls.Add(header);
        }

        internal void UpdateHeader() { HeaderLabel.Text = ValuesPrimary.Heading + (string.IsNullOrEmpty(ValuesPrimary.Description) ? "" : "  " + ValuesPrimary.Description); }

        public KryptonGroupPanel Panel { get; private set; }
        public override Size GetPreferredSize(Size proposedSize) { return Panel.GetPreferredSize(proposedSize) + new Size(0, 28) + Padding.Size; }
        public HeaderGroupValues ValuesPrimary { get; private set; }
        public ButtonSpecCollection ButtonSpecs { get; private set; }
        public PaletteBorderStyle GroupBorderStyle { get; set; }
        /// <summary>
        /// Only stored: this stub has no secondary header to show or hide.
        /// </summary>
        public bool HeaderVisibleSecondary { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ButtonSpecCollection : TypedCollection<ButtonSpecHeaderGroup>
    {
        private readonly Control host;
        internal ButtonSpecCollection(Control host) { this.host = host; }
        protected override void InsertItem(int index, ButtonSpecHeaderGroup item)
        {
            base.InsertItem(index, item);
            host.Controls.Add(item.Button);
        }
    }

    /// <summary>A header button; a check button flips Checked before Click is raised.</summary>
    public class ButtonSpecHeaderGroup : Component
    {
        private ButtonCheckState isChecked;
        internal readonly CheckBox Button = new CheckBox { Appearance = Appearance.Button, AutoSize = true, AutoCheck = false };

        public ButtonSpecHeaderGroup() { Button.Click += delegate { PerformClick(); }; }

        public event EventHandler Click;
        public ButtonCheckState Checked
        {
            get { return isChecked; }
            set { isChecked = value; Button.Checked = value == ButtonCheckState.Checked; }
        }
        public string Text { get { return Button.Text; } set { Button.Text = value; } }
        public object Tag { get; set; }
        public string UniqueName { get; set; }
        public PaletteRelativeEdgeAlign Edge { get; set; }
        public PaletteButtonStyle Style { get; set; }
        public PaletteButtonSpecStyle Type { get { return type; } set { type = value; if (value == PaletteButtonSpecStyle.ArrowLeft) Button.Text = "◀"; } }
        private PaletteButtonSpecStyle type;

        public void PerformClick()
        {
            if (Checked == ButtonCheckState.Checked) Checked = ButtonCheckState.Unchecked;
            else if (Checked == ButtonCheckState.Unchecked) Checked = ButtonCheckState.Checked;
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class KryptonBorderEdge : Control
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
        }
    }

    public class KryptonComboBox : ComboBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class DataGridViewStyles
    {
        public DataGridViewStyle Style { get; set; }
        public PaletteBackStyle StyleBackground { get; set; }
        public GridStyle StyleColumn { get; set; }
        public GridStyle StyleDataCells { get; set; }
        public GridStyle StyleRow { get; set; }
    }

    public class KryptonDataGridView : DataGridView
    {
        /// <summary>
        /// Only stored: the grid keeps the look of a plain DataGridView, unlike Krypton, which
        /// restyles it from these settings.
        /// </summary>
        public DataGridViewStyles GridStyles { get; } = new DataGridViewStyles();

        /// <summary>Mono's own sizing can fall under its minimum width for empty headers; the minimum is kept then.</summary>
        public new void AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode mode)
        {
            try { base.AutoResizeRowHeadersWidth(mode); }
            catch (ArgumentOutOfRangeException) { RowHeadersWidth = 4; }
        }

        /// <summary>Mono leaves it unset: while the grid has rows, the first displayed row's cell in the first visible column.</summary>
        public new DataGridViewCell FirstDisplayedCell
        {
            get
            {
                DataGridViewColumn column = Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).FirstOrDefault();
                return base.FirstDisplayedCell ?? (RowCount > 0 && column != null ? Rows[Math.Max(FirstDisplayedScrollingRowIndex, 0)].Cells[column.Index] : null);
            }
        }

        /// <summary>Mono keeps a bound list's old position when the list comes back shorter; its position is refreshed first.</summary>
        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                if (value != null) (BindingContext?[value] as CurrencyManager)?.Refresh();
                base.DataSource = value;
            }
        }
    }

    public class KryptonDataGridViewTextBoxColumn : DataGridViewTextBoxColumn { }

    public class KryptonDataGridViewCheckBoxColumn : DataGridViewCheckBoxColumn { }

    public class KryptonDataGridViewNumericUpDownColumn : DataGridViewColumn
    {
        public KryptonDataGridViewNumericUpDownColumn() : base(new KryptonDataGridViewNumericUpDownCell()) { }
    }

    /// <summary>A text cell that keeps the boxed int it is given and knows its upper bound.</summary>
    public class KryptonDataGridViewNumericUpDownCell : DataGridViewTextBoxCell
    {
        public decimal Maximum { get; set; } = 100;

        public override object Clone()
        {
            KryptonDataGridViewNumericUpDownCell cell = (KryptonDataGridViewNumericUpDownCell)base.Clone();
            cell.Maximum = Maximum;
            return cell;
        }

        /// <summary>
        /// Anything that is not a whole number throws FormatException, and the rest is clamped to 0
        /// through Maximum. With Maximum 100, "150" gives 100 and "-5" gives 0. The lower bound is
        /// always 0 here, while Krypton's numeric column has its own settable Minimum.
        /// </summary>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            int value;
            if (!int.TryParse(Convert.ToString(formattedValue), out value)) throw new FormatException();
            return (int)Math.Min(Math.Max(value, 0), Maximum);
        }
    }

    public class TypedCollection<T> : Collection<T>
    {
        public void AddRange(T[] items) { foreach (T item in items) Add(item); }
    }

    public abstract class KryptonContextMenuItemBase : Component
    {
        public object Tag { get; set; }
        internal abstract void AddTo(ToolStripItemCollection target);
    }

    public class KryptonContextMenuItems : KryptonContextMenuItemBase
    {
        public TypedCollection<KryptonContextMenuItemBase> Items { get; } = new TypedCollection<KryptonContextMenuItemBase>();
        public bool StandardStyle { get; set; }
        internal override void AddTo(ToolStripItemCollection target) { foreach (KryptonContextMenuItemBase item in Items) item.AddTo(target); }
    }

    public class KryptonContextMenuItem : KryptonContextMenuItemBase
    {
        public string Text { get; set; }
        public string ExtraText { get; set; }
        public event EventHandler Click;
        public void PerformClick() { Click?.Invoke(this, EventArgs.Empty); }
        internal override void AddTo(ToolStripItemCollection target)
        {
            target.Add(new ToolStripMenuItem(string.IsNullOrEmpty(ExtraText) ? Text : Text + "  " + ExtraText, null, delegate { PerformClick(); }));
        }
    }

    public class KryptonContextMenu : Component
    {
        private ContextMenuStrip strip;
        public TypedCollection<KryptonContextMenuItemBase> Items { get; } = new TypedCollection<KryptonContextMenuItemBase>();
        public object Tag { get; set; }

        internal void Show(Control owner, Point location)
        {
            Close();
            strip = new ContextMenuStrip();
            foreach (KryptonContextMenuItemBase item in Items) item.AddTo(strip.Items);
            strip.Show(owner, location);
        }

        public void Close()
        {
            if (strip != null) { strip.Close(); strip.Dispose(); strip = null; }
        }
    }
}
