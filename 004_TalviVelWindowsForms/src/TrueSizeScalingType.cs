/*
 * True size scaling kinds count up from none as 0, so size is 1 and DPI is 2.
 */
namespace TalviVel.Windows.Forms {
    internal enum TrueSizeScalingType
    {
            TSST_NONE = 0,
            TSST_SIZE,
            TSST_DPI
    }
}
