/*
 * Numbers five right-edge tab item states 1 to 5, in the left-edge order.
 */
namespace TalviVel.Windows.Forms {
    internal enum TABITEMRIGHTEDGE_STATES {
        TIRES_NORMAL = 1,
        TIRES_HOT = 2,
        TIRES_SELECTED = 3,
        TIRES_DISABLED = 4,
        TIRES_FOCUSED = 5
    }
}
