/*
 * Numbers five plain tab item states 1 to 5, with selected as 3.
 */
namespace TalviVel.Windows.Forms {
    internal enum TABITEM_STATES {
        TIS_NORMAL = 1,
        TIS_HOT = 2,
        TIS_SELECTED = 3,
        TIS_DISABLED = 4,
        TIS_FOCUSED = 5
    }
}
