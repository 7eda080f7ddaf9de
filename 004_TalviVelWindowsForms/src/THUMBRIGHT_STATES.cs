/*
 * Numbers five right thumb states 1 to 5, with pressed as 3.
 */
namespace TalviVel.Windows.Forms {
    internal enum THUMBRIGHT_STATES {
        TUVRS_NORMAL = 1,
        TUVRS_HOT = 2,
        TUVRS_PRESSED = 3,
        TUVRS_FOCUSED = 4,
        TUVRS_DISABLED = 5
    }
}
