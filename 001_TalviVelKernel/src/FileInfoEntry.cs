/*
 * Turns either an archive entry or a user document into display strings for a file list (name,
 * path, type description, date, formatted size) plus a shell icon, using FileShellInfo for the
 * size, type and icon. The object is filled once in the constructor and then exposed read-only.
 * Dispose releases the icon and sets the strings to null.
 */
using System;
using System.Drawing;
using System.IO;
using TalviVel.Common;

namespace TalviVel.Kernel
{
    public sealed class FileInfoEntry: IDisposable
    {
        #region Private field declarations
        Icon              m_FileIcon   = null;
        string            m_FileName   = String.Empty;
        string            m_FilePath   = String.Empty;
        string            m_FileType   = String.Empty;
        string            m_FileDate   = String.Empty;
        string            m_FileSize   = String.Empty;
        #endregion

        #region Construction and destruction
        public FileInfoEntry()                            // Default constructor.
        {
        }

        /// <summary>
        /// Matches the exact runtime type, so subclasses of either type and any other object leave
        /// every field at its default. A null argument throws on GetType.
        /// </summary>
        public FileInfoEntry(object archiveFile)          // Overloaded constructor.
        {
            ArchiveFileEntry  archiveFileEntry  = null;
            UserDocument      documentFile      = null;
            FileInfo          fileInformation   = null;

            if (archiveFile.GetType() == typeof(ArchiveFileEntry))
            {
                archiveFileEntry = (ArchiveFileEntry)archiveFile;
                m_FileDate = archiveFileEntry.ActionDate.ToString("MM/dd/yyyy");
                m_FileName = archiveFileEntry.OriginalName;
                m_FilePath = archiveFileEntry.OriginalPath;
                // Size, type and icon all come from the stored original name and size, not from a
                // file on disk.
                m_FileSize = FileShellInfo.FormatFileSize(archiveFileEntry.OriginalSize);
                m_FileType = FileShellInfo.GetFileTypeDescription(m_FileName);
                // Asks for the small icon, which can be null when none is found. This entry owns
                // the icon and disposes it in Dispose.
                m_FileIcon = FileShellInfo.GetRelatedIcon(m_FileName, false);
                archiveFileEntry = null;
            }
            else if (archiveFile.GetType() == typeof(UserDocument))
            {
                documentFile = (UserDocument)archiveFile;
                m_FileName = documentFile.DocumentFileName;
                m_FilePath = documentFile.DocumentPath;
                // The size is filled only if the document's file exists at this moment; otherwise
                // FileSize stays empty. Type and icon are not set on this branch.
                if (File.Exists(Conversion.AddSlash(m_FilePath) + m_FileName))
                {
                    fileInformation = new FileInfo(Conversion.AddSlash(m_FilePath) + m_FileName);
                    m_FileSize = FileShellInfo.FormatFileSize(fileInformation.Length);
                }
                // In a custom format the '/' is the current culture's date separator, so the text
                // changes with the locale.
                m_FileDate = documentFile.LastFileTime.ToString("MM/dd/yyyy");
            }
        }

        /// <summary>
        /// After Dispose the string properties return null rather than an empty string.
        /// </summary>
        public void Dispose()
        {
            if (m_FileIcon != null)
            {
                m_FileIcon.Dispose();
            }
            m_FileIcon = null;
            m_FileName = null;
            m_FilePath = null;
            m_FileType = null;
            m_FileDate = null;
            m_FileSize = null;
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Public properties
        public Icon FileIcon
        {
            get
            {
                return m_FileIcon;
            }
        }

        public string FileName
        {
            get
            {
                return m_FileName;
            }
        }

        public string FilePath
        {
            get
            {
                return m_FilePath;
            }
        }

        public string FileType
        {
            get
            {
                return m_FileType;
            }
        }

        public string FileDate
        {
            get
            {
                return m_FileDate;
            }
        }

        public string FileSize
        {
            get
            {
                return m_FileSize;
            }
        }
        #endregion
    }
}
