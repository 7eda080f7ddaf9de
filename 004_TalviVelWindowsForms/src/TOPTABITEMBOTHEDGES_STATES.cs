/*
 * Numbers five states for top tab items with both edges, 1 to 5.
 */
namespace TalviVel.Windows.Forms {
    internal enum TOPTABITEMBOTHEDGES_STATES {
        TTIBES_NORMAL = 1,
        TTIBES_HOT = 2,
        TTIBES_SELECTED = 3,
        TTIBES_DISABLED = 4,
        TTIBES_FOCUSED = 5
    }
}
