/*
 * Vertical alignments take the default numbering, so top is 0, center 1 and bottom 2.
 */
namespace TalviVel.Windows.Forms {
    internal enum VAlign
    {
        VA_TOP,
        VA_CENTER,
        VA_BOTTOM
    }
}
