/*
 * Numbers five left thumb states 1 to 5, in the bottom thumb's order.
 */
namespace TalviVel.Windows.Forms {
    internal enum THUMBLEFT_STATES {
        TUVLS_NORMAL = 1,
        TUVLS_HOT = 2,
        TUVLS_PRESSED = 3,
        TUVLS_FOCUSED = 4,
        TUVLS_DISABLED = 5
    }
}
