/*
 * Numbers four up button states 1 to 4, in the horizontal order.
 */
namespace TalviVel.Windows.Forms {
    internal enum UP_STATES {
        UPS_NORMAL = 1,
        UPS_HOT = 2,
        UPS_PRESSED = 3,
        UPS_DISABLED = 4
    }
}
