/*
 * Numbers four vertical thumb states 1 to 4, naming pressed as pushed.
 */
namespace TalviVel.Windows.Forms {
    internal enum VERTTHUMB_STATES {
        VTS_NORMAL = 1,
        VTS_HOT = 2,
        VTS_PUSHED = 3,
        VTS_DISABLED = 4
    }
}
