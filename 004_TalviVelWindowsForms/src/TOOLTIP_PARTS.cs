/*
 * Numbers five tooltip parts 1 to 5, ending with the close part.
 */
namespace TalviVel.Windows.Forms {
    internal enum TOOLTIP_PARTS {
        TTP_STANDARD = 1,
        TTP_STANDARDTITLE = 2,
        TTP_BALLOON = 3,
        TTP_BALLOONTITLE = 4,
        TTP_CLOSE = 5
    }
}
