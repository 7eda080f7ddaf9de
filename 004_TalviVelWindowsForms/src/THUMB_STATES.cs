/*
 * Numbers five plain thumb states 1 to 5, with focused as 4.
 */
namespace TalviVel.Windows.Forms {
    internal enum THUMB_STATES {
        TUS_NORMAL = 1,
        TUS_HOT = 2,
        TUS_PRESSED = 3,
        TUS_FOCUSED = 4,
        TUS_DISABLED = 5
    }
}
