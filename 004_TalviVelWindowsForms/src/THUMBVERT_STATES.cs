/*
 * Numbers five vertical thumb states 1 to 5, with hot as 2.
 */
namespace TalviVel.Windows.Forms {
    internal enum THUMBVERT_STATES {
        TUVS_NORMAL = 1,
        TUVS_HOT = 2,
        TUVS_PRESSED = 3,
        TUVS_FOCUSED = 4,
        TUVS_DISABLED = 5
    }
}
