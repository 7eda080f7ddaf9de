/*
 * Defines one trackbar state, normal, numbered 1 rather than 0.
 */
namespace TalviVel.Windows.Forms {
    internal enum TRACKBAR_STATES {
        TKS_NORMAL = 1
    }
}
