/*
 * Numbers four vertical scroll states 1 to 4, naming pressed as pushed.
 */
namespace TalviVel.Windows.Forms {
    internal enum VERTSCROLL_STATES {
        VSS_NORMAL = 1,
        VSS_HOT = 2,
        VSS_PUSHED = 3,
        VSS_DISABLED = 4
    }
}
