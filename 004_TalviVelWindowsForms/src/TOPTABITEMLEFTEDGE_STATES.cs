/*
 * Numbers five top tab left-edge states 1 to 5, in the tab order.
 */
namespace TalviVel.Windows.Forms {
    internal enum TOPTABITEMLEFTEDGE_STATES {
        TTILES_NORMAL = 1,
        TTILES_HOT = 2,
        TTILES_SELECTED = 3,
        TTILES_DISABLED = 4,
        TTILES_FOCUSED = 5
    }
}
