/*
 * Numbers five left-edge tab item states as 1 to 5, starting at normal.
 */
namespace TalviVel.Windows.Forms {
    internal enum TABITEMLEFTEDGE_STATES {
        TILES_NORMAL = 1,
        TILES_HOT = 2,
        TILES_SELECTED = 3,
        TILES_DISABLED = 4,
        TILES_FOCUSED = 5
    }
}
