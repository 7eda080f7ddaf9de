/*
 * Numbers three tree view parts 1 to 3: item, glyph, then branch.
 */
namespace TalviVel.Windows.Forms {
    internal enum TREEVIEW_PARTS
    {
        TVP_TREEITEM = 1,
        TVP_GLYPH = 2,
        TVP_BRANCH = 3
    }
}
