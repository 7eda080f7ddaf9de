/*
 * Answers Windows shell questions about a file from its name: its type description, a readable
 * size, the program registered to edit or open it, where its icon is stored, and the icon itself.
 * The registry lookups follow the extension's default value in HKEY_CLASSES_ROOT to a file-type
 * key and read values under that key. The icon is taken out through shell32 calls. GetRelatedIcon
 * builds on GetRelatedIconStore and falls back to GetRelatedApplication; every public method is
 * static.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace TalviVel.Kernel
{
    public sealed class FileShellInfo
    {
        #region Windows Shell unmanaged code imports
        /// <summary>
        /// Width of SHFILEINFO's display-name buffer, matching the Win32 MAX_PATH of 260
        /// characters.
        /// </summary>
        private const int MAX_PATH = 260;
        /// <summary>
        /// Flag bits for SHGetFileInfo, combined with | to choose what the shell returns and which
        /// icon size.
        /// </summary>
        [Flags]
        
        private enum SHGetFileInfoConstants: int
        {
            SHGFI_ICON              = 0x100,                // get icon
            SHGFI_DISPLAYNAME       = 0x200,                // get display name
            SHGFI_TYPENAME          = 0x400,                // get type name
            SHGFI_ATTRIBUTES        = 0x800,                // get attributes
            SHGFI_ICONLOCATION      = 0x1000,               // get icon location
            SHGFI_EXETYPE           = 0x2000,               // return exe type
            SHGFI_SYSICONINDEX      = 0x4000,               // get system icon index
            SHGFI_LINKOVERLAY       = 0x8000,               // put a link overlay on icon
            SHGFI_SELECTED          = 0x10000,              // show icon in selected state
            SHGFI_ATTR_SPECIFIED    = 0x20000,              // get only specified attributes
            /// <summary>
            /// LARGEICON is 0, so OR-ing it in changes nothing. The shell returns the large icon
            /// whenever the SMALLICON bit is clear.
            /// </summary>
            SHGFI_LARGEICON         = 0x0,                  // get large icon
            SHGFI_SMALLICON         = 0x1,                  // get small icon
            SHGFI_OPENICON          = 0x2,                  // get open icon
            SHGFI_SHELLICONSIZE     = 0x4,                  // get shell size icon
            SHGFI_USEFILEATTRIBUTES = 0x10,                 // use passed dxFileAttribute
            SHGFI_ADDOVERLAYS       = 0x20,                 // apply the appropriate overlays
            SHGFI_OVERLAYINDEX      = 0x40,                 // Get the index of the overlay
        }
        /// <summary>
        /// Attribute passed along with SHGFI_USEFILEATTRIBUTES, so the shell treats the path as an
        /// ordinary file instead of inspecting it on disk.
        /// </summary>
        private const     int          FILE_ATTRIBUTE_NORMAL         = 0x80;
        private const     int          FORMAT_MESSAGE_ALLOCATE_BUFFER= 0x100;
        private const     int          FORMAT_MESSAGE_ARGUMENT_ARRAY = 0x2000;
        private const     int          FORMAT_MESSAGE_FROM_HMODULE   = 0x800;
        private const     int          FORMAT_MESSAGE_FROM_STRING    = 0x400;
        private const     int          FORMAT_MESSAGE_FROM_SYSTEM    = 0x1000;
        private const     int          FORMAT_MESSAGE_IGNORE_INSERTS = 0x200;
        private const     int          FORMAT_MESSAGE_MAX_WIDTH_MASK = 0xFF;

        /// <summary>
        /// Laid out sequentially to match the Win32 SHFILEINFO record. The two strings are
        /// fixed-size inline buffers of 260 and 80 characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct    SHFILEINFO
        {
            public IntPtr    hIcon;
            public int       iIcon;
            public int       dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=MAX_PATH)]
            public string    szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
            public string    szTypeName;
        };

        /// <summary>
        /// Returns nonzero on success. With SHGFI_ICON it places an icon handle in psfi.hIcon,
        /// which the caller must free with DestroyIcon.
        /// </summary>
        [DllImport("shell32")]
        private static extern int SHGetFileInfo(
            string pszPath, 
            int dwFileAttributes, 
            ref SHFILEINFO psfi, 
            uint cbFileInfo, 
            uint uFlags); 

        [DllImport("user32.dll")]
        private static extern int DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Extracts up to nIcons icons, starting at nIconIndex, into whichever of the two arrays is
        /// non-null, and returns how many it extracted.
        /// </summary>
        [DllImport("shell32")]
        private static extern uint ExtractIconEx(
            string lpszFile,
            int nIconIndex,
            IntPtr[] phiconLarge,
            IntPtr[] phiconSmall,
            uint nIcons);

        [DllImport("kernel32")]
        private static  extern int FormatMessage(
            int dwFlags, 
            IntPtr lpSource, 
            int dwMessageId, 
            int dwLanguageId, 
            string lpBuffer, 
            uint nSize, 
            int argumentsLong);
        #endregion
        
        #region Construction and destruction
        /// <summary>
        /// Private, so the class is used only through its static methods.
        /// </summary>
        private FileShellInfo()                           // Default constructor.
        {
        }
        #endregion

        #region Public method declarations
        /// <summary>
        /// Makes two registry hops: the extension key's default value names the file type, and that
        /// type's default value is its readable description. If either step finds nothing, the
        /// description stays empty and "File" is returned.
        /// </summary>
        public static string GetFileTypeDescription(string fileName)
        {
            string             fileExtension = String.Empty;
            string             infoTypeName  = String.Empty;
            string             infoType      = String.Empty;
            RegistryKey        rootKey       = null;

            fileExtension = System.IO.Path.GetExtension(fileName);
            rootKey = Registry.ClassesRoot.OpenSubKey(fileExtension);
            if (rootKey != null)
            {
                // GetValue with an empty name reads the key's default value; the second argument
                // makes a missing value come back as an empty string rather than null.
                infoType = (string)rootKey.GetValue(string.Empty, string.Empty);
                rootKey.Close();
            }
            if (infoType.Length > 0)
            {
                rootKey = Registry.ClassesRoot.OpenSubKey(infoType);
                if (rootKey != null)
                {
                    infoTypeName = (string)rootKey.GetValue(string.Empty, string.Empty);
                    rootKey.Close();
                }
            }
            if (infoTypeName.Length == 0)
            {
                infoTypeName = "File";
            }
            rootKey = null;
            infoType = null;
            fileExtension = null;
            return infoTypeName;
        }

        /// <summary>
        /// Sizes below 1024 are shown in bytes. From 1024 up, the size is divided by 1024 and shown
        /// in KB with one to three decimals and group separators. For example, 500 gives "500
        /// bytes", 1536 gives "1.5 KB" and 1048576 gives "1,024.0 KB"; the separators follow the
        /// current culture.
        /// </summary>
        public static string FormatFileSize(long originalSize)
        {
            string formattedSize = String.Empty;

            if (originalSize < 1024)
            {
                formattedSize = originalSize.ToString() + " bytes";
            }
            else
            {
                formattedSize = (originalSize / 1024f).ToString("###,###,###,###,##0.0##") + " KB";
            }
            return formattedSize;
        }

        /// <summary>
        /// Finds the program registered for the file's type, preferring the edit verb's command and
        /// falling back to Open, then trims the command line down to the program path. Returns an
        /// empty string when the extension key, its type name or both commands are missing.
        /// </summary>
        public static string GetRelatedApplication(string fileName)
        {
            RegistryKey        rootKey       = null;
            string             appPath       = String.Empty;
            string             fileExtension = String.Empty;
            string             infoType      = String.Empty;
            int                argLoc        = -1;
            
            fileExtension = System.IO.Path.GetExtension(fileName);
            rootKey = Registry.ClassesRoot.OpenSubKey(fileExtension);
            if (rootKey != null)
            {
                infoType = (string)rootKey.GetValue(string.Empty, string.Empty);
                rootKey.Close();
                if (infoType.Length > 0)
                {
                    rootKey = Registry.ClassesRoot.OpenSubKey(infoType + "\\shell\\edit\\command");
                    if (rootKey == null)
                    {
                        rootKey = Registry.ClassesRoot.OpenSubKey(infoType + "\\shell\\Open\\command");
                    }
                    if (rootKey != null)
                    {
                        appPath = (string)rootKey.GetValue(string.Empty, string.Empty);
                        rootKey.Close();
                    }
                }
            }
            if (appPath.Length > 0)
            {
                // A command with a quote keeps everything up to the second quote. For example, a
                // quoted app.exe followed by a quoted %1 keeps only the quoted program part; the
                // quotes themselves are removed at the end.
                argLoc = appPath.IndexOf("\"");
                if (argLoc > -1)
                {
                    argLoc = appPath.IndexOf("\"", argLoc + 1);
                    appPath = appPath.Substring(0, argLoc + 1);
                }
                else
                {
                    // An unquoted command is cut before its first switch, e.g. "notepad.exe /p %1"
                    // becomes "notepad.exe".
                    foreach (string switchMark in new string[] { " /", " -" })
                    {
                        argLoc = appPath.IndexOf(switchMark);
                        if (argLoc > -1)
                        {
                            appPath = appPath.Substring(0, argLoc);
                        }
                    }
                }
                // Cutting at the last % again and again until none is left keeps only the text
                // before the first %. For example, "app.exe %1 %2" ends as "app.exe " before the
                // trim.
                do
                {
                    argLoc = appPath.LastIndexOf("%");
                    if (argLoc > -1)
                    {
                        appPath = appPath.Substring(0, argLoc);
                    }
                }
                while (argLoc > -1);
                // Removes any quotes still present and the spaces left in front of a cut
                // placeholder or switch.
                appPath = appPath.Replace("\"", string.Empty).Trim();
            }
            rootKey = null;
            fileExtension = null;
            infoType = null;
            return appPath;
        }

        /// <summary>
        /// The quote and placeholder parsing of GetRelatedApplication, applied to the DefaultIcon
        /// value; any ",index" part is kept for the caller.
        /// </summary>
        public static string GetRelatedIconStore(string fileName)
        {
            RegistryKey        rootKey       = null;
            string             iconLocation  = String.Empty;
            string             fileExtension = String.Empty;
            string             infoType      = String.Empty;
            int                argLoc        = -1;
            
            fileExtension = System.IO.Path.GetExtension(fileName);
            rootKey = Registry.ClassesRoot.OpenSubKey(fileExtension);
            if (rootKey != null)
            {
                infoType = (string)rootKey.GetValue(string.Empty, string.Empty);
                rootKey.Close();
                if (infoType.Length > 0)
                {
                    // Reads the type's DefaultIcon default value, which holds a file path
                    // optionally followed by a comma and an icon index.
                    rootKey = Registry.ClassesRoot.OpenSubKey(infoType + "\\DefaultIcon");
                    if (rootKey != null)
                    {
                        iconLocation = (string)rootKey.GetValue(string.Empty, string.Empty);
                        rootKey.Close();
                    }
                }
            }
            if (iconLocation.Length > 0)
            {
                argLoc = iconLocation.IndexOf("\"");
                if (argLoc > -1)
                {
                    argLoc = iconLocation.IndexOf("\"", argLoc + 1);
                    iconLocation = iconLocation.Substring(0, argLoc + 1);
                }
                do
                {
                    argLoc = iconLocation.LastIndexOf("%");
                    if (argLoc > -1)
                    {
                        iconLocation = iconLocation.Substring(0, argLoc);
                    }
                }
                while (argLoc > -1);
                // Unlike GetRelatedApplication, there is no switch cutting and no Trim. An
                // unquoted value such as "icons.dll,3" comes back unchanged for GetRelatedIcon to
                // split.
                iconLocation = iconLocation.Replace("\"", string.Empty);
            }
            rootKey = null;
            fileExtension = null;
            infoType = null;
            return iconLocation;
        }

        /// <summary>
        /// Gets the icon by the DefaultIcon path, with its ",index" part, or, failing that, the
        /// handler program; the caller owns the returned icon.
        /// </summary>
        public static Icon GetRelatedIcon(string fileName, bool large)
        {
            string            fileToUse      = String.Empty;
            SHGetFileInfoConstants flags     = 0;
            Icon              resultIcon     = null;
            SHFILEINFO        info;
            uint              cbFileInfo     = 0;
            int               returnValue    = 0;
            int               iconIndex      = 0;
            int               argLoc         = -1;
            IntPtr[]          icons          = new IntPtr[1];
            
            fileToUse = GetRelatedIconStore(fileName);
            // Splits the location at its first comma into a file and an index, so "icons.dll,3"
            // gives the file "icons.dll" and index 3. Convert.ToInt32 throws if the text after the
            // comma is not a number.
            argLoc = fileToUse.IndexOf(",");
            if (argLoc > -1)
            {
                iconIndex = Convert.ToInt32(fileToUse.Substring(argLoc + 1, fileToUse.Length - (argLoc + 1)));
                fileToUse = fileToUse.Substring(0, argLoc);
            }
            // With no DefaultIcon entry, or one with nothing before its comma, the handler
            // program's path is used instead. argLoc keeps its value, so a comma found above still
            // sends the call to ExtractIconEx with the parsed index.
            if (fileToUse.Length == 0)
            {
                fileToUse = GetRelatedApplication(fileName);
            }
            // USEFILEATTRIBUTES lets SHGetFileInfo work from the name and FILE_ATTRIBUTE_NORMAL
            // alone, so the path does not have to exist. OPENICON and SHELLICONSIZE pick which
            // image of the icon is returned.
            flags = SHGetFileInfoConstants.SHGFI_ICON | SHGetFileInfoConstants.SHGFI_ATTRIBUTES |
                SHGetFileInfoConstants.SHGFI_OPENICON | SHGetFileInfoConstants.SHGFI_SHELLICONSIZE | 
                SHGetFileInfoConstants.SHGFI_USEFILEATTRIBUTES;
            if (large)
            {
                flags |= SHGetFileInfoConstants.SHGFI_LARGEICON;
            }
            else
            {
                flags |= SHGetFileInfoConstants.SHGFI_SMALLICON;
            }
            info = new SHFILEINFO();
            // The shell is passed the structure's marshalled size, as Marshal.SizeOf measures it,
            // not its managed size.
            cbFileInfo = (uint)Marshal.SizeOf(info.GetType());
            // Where the shell cannot be called there is no icon, as when the shell finds none.
            try
            {
                if (argLoc > -1)
                {
                    // A registered index picks that icon out of the file.
                    if (large)
                    {
                        // Asks for one icon in either the large or the small slot. The return
                        // value counts the icons extracted, so 0 means none was found.
                        returnValue = (int)ExtractIconEx(fileToUse, iconIndex, icons, null, 1);
                    }
                    else
                    {
                        returnValue = (int)ExtractIconEx(fileToUse, iconIndex, null, icons, 1);
                    }
                    // The extracted handle goes into info.hIcon so that both paths share the check
                    // and cleanup below.
                    info.hIcon = icons[0];
                }
                else
                {
                    // Without an index, the shell is asked for the icon that belongs to the path's
                    // file type.
                    returnValue = SHGetFileInfo(fileToUse, FILE_ATTRIBUTE_NORMAL, ref info, cbFileInfo, (uint)flags);
                }
            }
            catch (DllNotFoundException)
            {
                returnValue = 0;
            }
            catch (EntryPointNotFoundException)
            {
                returnValue = 0;
            }
            // An icon is returned only when the call reported success and produced a handle; in
            // every other case the result is null, so callers must handle a missing icon.
            if ((returnValue != 0) && (info.hIcon != System.IntPtr.Zero))
            {
                // Icon.FromHandle does not take ownership, so the caller gets a copy and the
                // shell's handle is destroyed here.
                resultIcon = (Icon)Icon.FromHandle(info.hIcon).Clone();
                DestroyIcon(info.hIcon);
            }
            else
            {
                resultIcon = null;
            }
            return resultIcon;
        }
        #endregion
    }
}
