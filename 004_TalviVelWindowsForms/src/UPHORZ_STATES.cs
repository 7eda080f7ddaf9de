/*
 * Numbers four horizontal up button states 1 to 4, with disabled last.
 */
namespace TalviVel.Windows.Forms {
    internal enum UPHORZ_STATES {
        UPHZS_NORMAL = 1,
        UPHZS_HOT = 2,
        UPHZS_PRESSED = 3,
        UPHZS_DISABLED = 4
    }
}
