/*
 * Numbers five plain top tab item states 1 to 5, with focused last.
 */
namespace TalviVel.Windows.Forms {
    internal enum TOPTABITEM_STATES {
        TTIS_NORMAL = 1,
        TTIS_HOT = 2,
        TTIS_SELECTED = 3,
        TTIS_DISABLED = 4,
        TTIS_FOCUSED = 5
    }
}
