/*
 * Numbers six toolbar parts 1 to 6, ending with horizontal and vertical separators.
 */
namespace TalviVel.Windows.Forms {
    internal enum TOOLBAR_PARTS {
        TP_BUTTON = 1,
        TP_DROPDOWNBUTTON = 2,
        TP_SPLITBUTTON = 3,
        TP_SPLITBUTTONDROPDOWN = 4,
        TP_SEPARATOR = 5,
        TP_SEPARATORVERT = 6
    }
}
