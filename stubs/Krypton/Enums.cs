// Stand-in for the Krypton UI toolkit: the enums the program names, with the values its numeric casts use.
namespace ComponentFactory.Krypton.Toolkit
{
    public enum PaletteBackStyle { ControlClient = 19, ControlAlternate = 20, ControlToolTip = 30, ListControl = 40, PanelClient = 50, PanelAlternate = 51, GridBackgroundList = 60, FormClient = 74 }
    public enum PaletteState { Disabled = 1, Normal = 2 }
    public enum PaletteBorderStyle { ControlPanel = 20, ControlGroupBox = 21 }
    public enum PaletteContentStyle { LabelNormalControl }
    public enum PaletteRelativeAlign { Inherit = -1, Near = 0, Center = 1, Far = 2 }
    public enum PaletteRelativeEdgeAlign { Near, Far }
    public enum PaletteButtonStyle { ButtonSpec }
    public enum PaletteButtonSpecStyle { Generic, ArrowLeft }
    public enum ButtonStyle { Standalone = 0, LowProfile = 1 }
    public enum LabelStyle { NormalControl = 0, BoldControl = 1, ItalicControl = 2, TitleControl = 3, TitlePanel = 4 }
    public enum ButtonCheckState { NotCheckButton, Unchecked, Checked }
    public enum InheritBool { Inherit = 0, True = 1, False = 2 }
    public enum DataGridViewStyle { List, Mixed }
    public enum GridStyle { Standalone, Sheet }
    public enum VisualOrientation { Top, Bottom, Left, Right }
    public enum ButtonOrientation { Auto, FixedTop }
    public enum TabStyle { LowProfile }
}

namespace ComponentFactory.Krypton.Navigator
{
    public enum NavigatorMode { BarCheckButtonGroupInside }
    public enum BarItemSizing { SameWidthAndHeight }
    public enum ButtonDisplayLogic { None }
    public enum CloseButtonAction { None }
    public enum ButtonDisplay { Hide }
}
