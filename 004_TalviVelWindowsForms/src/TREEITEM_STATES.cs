/*
 * Numbers five tree item states 1 to 5, ending with selected without focus.
 */
namespace TalviVel.Windows.Forms {
    internal enum TREEITEM_STATES {
        TREIS_NORMAL = 1,
        TREIS_HOT = 2,
        TREIS_SELECTED = 3,
        TREIS_DISABLED = 4,
        TREIS_SELECTEDNOTFOCUS = 5
    }
}
