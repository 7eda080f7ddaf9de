/*
 * Numbers six toolbar button states 1 to 6, ending with hot checked.
 */
namespace TalviVel.Windows.Forms {
    internal enum TOOLBAR_STATES {
        TS_NORMAL = 1,
        TS_HOT = 2,
        TS_PRESSED = 3,
        TS_DISABLED = 4,
        TS_CHECKED = 5,
        TS_HOTCHECKED = 6
    }
}
