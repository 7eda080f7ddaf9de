/*
 * Numbers five top thumb states 1 to 5, with disabled as 5.
 */
namespace TalviVel.Windows.Forms {
    internal enum THUMBTOP_STATES {
        TUTS_NORMAL = 1,
        TUTS_HOT = 2,
        TUTS_PRESSED = 3,
        TUTS_FOCUSED = 4,
        TUTS_DISABLED = 5
    }
}
