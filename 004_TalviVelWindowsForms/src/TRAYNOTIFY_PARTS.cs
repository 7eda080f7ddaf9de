/*
 * Numbers two tray notify parts: background as 1, animated background as 2.
 */
namespace TalviVel.Windows.Forms {
    internal enum TRAYNOTIFY_PARTS {
        TNP_BACKGROUND = 1,
        TNP_ANIMBACKGROUND = 2
    }
}
