/*
 * Numbers five top tab right-edge states 1 to 5, in the tab order.
 */
namespace TalviVel.Windows.Forms {
    internal enum TOPTABITEMRIGHTEDGE_STATES {
        TTIRES_NORMAL = 1,
        TTIRES_HOT = 2,
        TTIRES_SELECTED = 3,
        TTIRES_DISABLED = 4,
        TTIRES_FOCUSED = 5
    }
}
