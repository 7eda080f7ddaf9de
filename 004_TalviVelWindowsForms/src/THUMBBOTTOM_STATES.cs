/*
 * Numbers five bottom thumb states 1 to 5, with focused before disabled.
 */
namespace TalviVel.Windows.Forms {
    internal enum THUMBBOTTOM_STATES {
        TUBS_NORMAL = 1,
        TUBS_HOT = 2,
        TUBS_PRESSED = 3,
        TUBS_FOCUSED = 4,
        TUBS_DISABLED = 5
    }
}
