/*
 * Keeps a set of file entries in one disk file whose body is encrypted by a chain of cipher
 * passes, chosen by seven option flags and run by an engine family picked by a cycle count of 1 to
 * 4. Save serializes a header and the entries into memory, encrypts those bytes and writes them
 * after a plain outer header. Load reads the outer header, checks the stored user id, decrypts
 * with the keys held by the UserDocument and rebuilds the entries. Encryption and decryption share
 * the option fields and the document's two keys and run the passes in opposite orders, so flags,
 * cycle count and keys must match between save and load. Progress goes out through Update for
 * whole steps and through SubUpdate for the engines' and entries' own reports.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TalviVel.Common;

namespace TalviVel.Kernel
{
    /// <summary>
    /// Owns the open archive FileStream and the entry collection; Dispose closes the stream and
    /// disposes the collection.
    /// </summary>
    internal sealed class Archive: IDisposable
    {
        /// <summary>
        /// Backing delegate for Update; it is changed under the instance lock by the event
        /// accessors and invoked through OnUpdate.
        /// </summary>
        ProgressEventHandler m_UpdateHandler;
        /// <summary>
        /// Backing delegate for SubUpdate, which relays progress raised inside cryptographic
        /// engines and inside entries being prepared for append.
        /// </summary>
        ProgressEventHandler m_SubUpdateHandler;
        /// <summary>
        /// Document id, a hex string from GenerateId or taken from the UserDocument; Load replaces
        /// it with the id stored in the file, and then with the id in the encrypted header.
        /// </summary>
        string m_Id = string.Empty;
        string m_FileName = String.Empty;
        string m_UserId = String.Empty;
        ArchiveFileEntryCollection m_Files;
        /// <summary>
        /// Written into the encrypted header and compared with ReadHeader's copy; WriteHeader reads
        /// its Length, so it must be non-null before any save.
        /// </summary>
        byte[] m_TestValue = null;
        /// <summary>
        /// The seven flags that follow are packed by CreateOptionsByte into one byte, Aes as 64
        /// down to Rc2 as 1, and each set flag adds one encrypt or decrypt pass.
        /// </summary>
        bool m_Aes;
        bool m_Ai1;
        bool m_Ai2;
        bool m_Blowfish;
        bool m_Des;
        bool m_TripleDes;
        bool m_Rc2;
        /// <summary>
        /// Archive stream; Save and Load close and reopen it, leaving it open for ReadWrite after a
        /// successful save or load.
        /// </summary>
        FileStream m_File;
        /// <summary>
        /// Selects the engine family; the CycleCount setter keeps it in 1 to 4, while Load and
        /// ReadHeader assign the stored value directly.
        /// </summary>
        int m_CycleCount;
        /// <summary>
        /// Source of the standard and extended key data every cipher pass uses; it is null after
        /// the first two constructors until CreateNew builds one.
        /// </summary>
        UserDocument m_UserDocument;
        Thread m_LoadThread;
        Thread m_SaveThread;
        /// <summary>
        /// Set by the constructors, CreateNew and AppendFile; cleared by Save, AsyncSave,
        /// Load(string) and ExtractFilesFromArchive. Close saves only while it is set.
        /// </summary>
        bool m_Modified;
        /// <summary>
        /// Hand-off from PerformUpdate to the DoUpdate thread, which reads this and m_UpdatePercent
        /// when it runs.
        /// </summary>
        string m_UpdateMessage;
        int m_UpdatePercent;

        /// <summary>
        /// The accessors are Synchronized, so they lock on this instance and subscribers added from
        /// different threads don't overwrite each other's delegates.
        /// </summary>
        public event ProgressEventHandler Update
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_UpdateHandler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_UpdateHandler -= value; }
        }

        /// <summary>
        /// Same locking as Update; this event carries finer progress from each engine pass and from
        /// entry preparation.
        /// </summary>
        public event ProgressEventHandler SubUpdate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_SubUpdateHandler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_SubUpdateHandler -= value; }
        }

        /// <summary>
        /// Starts an unsaved archive with a fresh id and no file name; m_UserDocument stays null
        /// until CreateNew builds one.
        /// </summary>
        public Archive(string userId, byte[] testValue)
        {
            m_Id = GenerateId();
            m_Files = new ArchiveFileEntryCollection();
            m_UserId = userId;
            m_TestValue = testValue;
            m_Modified = true;
        }

        /// <summary>
        /// Like the first constructor but records the target path; no file is created or opened
        /// here.
        /// </summary>
        public Archive(string userId, byte[] testValue, string pathAndFileName)
        {
            m_Id = GenerateId();
            m_Files = new ArchiveFileEntryCollection();
            m_FileName = pathAndFileName;
            m_UserId = userId;
            m_TestValue = testValue;
            m_Modified = true;
        }

        /// <summary>
        /// Describes an existing document: the id, full path (folder joined to name through
        /// Conversion.AddSlash) and test value come from it, and it supplies the keys that
        /// decryption needs.
        /// </summary>
        public Archive(string userId, UserDocument userDocument)
        {
            m_Id = userDocument.DocumentId;
            m_Files = new ArchiveFileEntryCollection();
            m_FileName = Conversion.AddSlash(userDocument.DocumentPath) + userDocument.DocumentFileName;
            m_UserId = userId;
            m_TestValue = userDocument.TestValue;
            m_UserDocument = userDocument;
            m_Modified = true;
        }

        /// <summary>
        /// Closes the stream and disposes the entry collection before dropping references; after
        /// this m_Files is null, so the archive can't be used again.
        /// </summary>
        public void Dispose()
        {
            if (m_File != null)
                m_File.Close();
            if (m_Files != null)
                m_Files.Dispose();
            m_LoadThread = null;
            m_SaveThread = null;
            m_UserDocument = null;
            m_Files = null;
            m_FileName = null;
            m_UserId = null;
            m_TestValue = null;
            m_Id = null;
            GC.Collect();
            GC.SuppressFinalize(this);
        }

        public string DocumentId
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public ArchiveFileEntryCollection Files
        {
            get { return m_Files; }
        }

        public bool AesOption
        {
            get { return m_Aes; }
            set { m_Aes = value; }
        }

        public bool Ai1Option
        {
            get { return m_Ai1; }
            set { m_Ai1 = value; }
        }

        public bool Ai2Option
        {
            get { return m_Ai2; }
            set { m_Ai2 = value; }
        }

        public bool BlowfishOption
        {
            get { return m_Blowfish; }
            set { m_Blowfish = value; }
        }

        public bool DesOption
        {
            get { return m_Des; }
            set { m_Des = value; }
        }

        public bool TripleDesOption
        {
            get { return m_TripleDes; }
            set { m_TripleDes = value; }
        }

        public bool Rc2Option
        {
            get { return m_Rc2; }
            set { m_Rc2 = value; }
        }

        /// <summary>
        /// Values are clamped into 1 to 4: 0 or any negative becomes 1, 7 becomes 4, and 3 stays 3.
        /// This keeps the count within the four cases PerformContentEncryption handles.
        /// </summary>
        public int CycleCount
        {
            get { return m_CycleCount; }
            set
            {
                if (value < 1)
                {
                    m_CycleCount = 1;
                }
                else
                {
                    if (value > 4)
                    {
                        m_CycleCount = 4;
                    }
                    else
                    {
                        m_CycleCount = value;
                    }
                }
            }
        }

        public UserDocument Document
        {
            get { return m_UserDocument; }
        }

        /// <summary>
        /// Handlers run on whatever thread calls this: a new thread when coming through
        /// PerformUpdate, the working thread for engine passes.
        /// </summary>
        private void OnUpdate(ProgressEventArgs e)
        {
            if (m_UpdateHandler != null)
                m_UpdateHandler(this, e);
        }

        private void OnSubUpdate(ProgressEventArgs e)
        {
            if (m_SubUpdateHandler != null)
                m_SubUpdateHandler(this, e);
        }

        /// <summary>
        /// Converts a new Guid's 16 bytes to text with Conversion.ToHex, so each call gives a
        /// different id.
        /// </summary>
        public static String GenerateId()
        {
            String result = string.Empty;
            result = Conversion.ToHex(Guid.NewGuid().ToByteArray());
            return result;
        }

        /// <summary>
        /// Sets every option and a clamped cycle count, then builds a fresh UserDocument with newly
        /// generated standard and extended keys, replacing any earlier document and keys before the
        /// file is touched.
        /// </summary>
        public bool CreateNew(string pathAndFileName, bool aes, bool ai1, bool ai2, bool des, bool tripleDes, bool rc2, bool blowFish, int cycleCount)
        {
            BinaryWriter writer = null;
            bool result = false;
            m_Aes = aes;
            m_Ai1 = ai1;
            m_Ai2 = ai2;
            m_Des = des;
            m_TripleDes = tripleDes;
            m_Rc2 = rc2;
            m_Blowfish = blowFish;
            // Goes through the property so an out-of-range count is clamped.
            this.CycleCount = cycleCount;

            m_UserDocument = new UserDocument();
            m_UserDocument.DocumentFileName = Path.GetFileName(pathAndFileName);
            m_UserDocument.DocumentId = m_Id;
            m_UserDocument.DocumentPath = Path.GetDirectoryName(pathAndFileName);
            m_UserDocument.ExtendedKey.GenerateNewData();
            m_UserDocument.LastFileTime = DateTime.Now;
            m_UserDocument.StandardKey.GenerateNewData();
            m_UserDocument.TestValue = m_TestValue;

            if (m_File != null)
                m_File.Close();
            try
            {
                // An existing file is removed first because FileMode.CreateNew throws IOException
                // when the file already exists.
                if (File.Exists(pathAndFileName))
                    File.Delete(pathAndFileName);
                m_File = new FileStream(pathAndFileName, FileMode.CreateNew, FileAccess.Write | FileAccess.Read);
                writer = new BinaryWriter(m_File);
                // Only the plain header goes into the new file here; Save later rewrites the whole
                // file with the outer header and encrypted body.
                WriteHeader(writer);
                // The writer is dropped without closing it, so m_File, which it wraps, stays open.
                writer = null;
                m_FileName = pathAndFileName;
                result = true;
            }
            catch (IOException)
            {
            }
            // An IOException from delete, create or write makes the result false with m_FileName
            // unchanged; any other exception propagates. The archive is marked modified either
            // way.
            m_Modified = true;
            return result;
        }

        /// <summary>
        /// Requires an open m_File. When modified, Save rewrites the archive and reopens the
        /// stream, which is then closed again before all state is reset.
        /// </summary>
        public void Close()
        {
            m_File.Close();
            if (m_Modified)
            {
                Save();
                m_File.Close();
            }
            m_Modified = false;
            m_LoadThread = null;
            m_SaveThread = null;
            m_FileName = null;
            m_File = null;
        }

        /// <summary>
        /// Runs Save on a separate thread while this thread sleeps in 10 ms steps and pumps Windows
        /// messages, so the caller waits until the save ends while the window keeps handling input
        /// and painting.
        /// </summary>
        public void AsyncSave()
        {
            m_SaveThread = new Thread(new ThreadStart(Save));
            m_SaveThread.Name = "SaveThread";
            m_SaveThread.Priority = ThreadPriority.Highest;
            m_SaveThread.Start();
            while (m_SaveThread.IsAlive)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            m_SaveThread = null;
            m_Modified = false;
        }

        /// <summary>
        /// The body before encryption is the WriteHeader header followed by the entries from
        /// WriteContent; the encrypted result is then written after a plain outer header.
        /// </summary>
        public void Save()
        {
            MemoryStream stream = null;
            BinaryWriter writer = null;
            byte[] bData = null;

            stream = new MemoryStream();
            writer = new BinaryWriter(stream);
            WriteHeader(writer);
            m_Files.WriteContent(writer);
            writer.Flush();
            stream.Seek(0, SeekOrigin.Begin);
            bData = stream.ToArray();
            writer.Close();
            stream.Close();
            // The bytes go through the passes chosen by the flags and cycle count; with no flags
            // set they come back unchanged, and a count outside 1 to 4 gives null.
            bData = PerformContentEncryption(bData);

            // The document's file time is stamped with the moment of this save.
            m_UserDocument.LastFileTime = DateTime.Now;
            if (m_File != null)
                m_File.Close();
            // The new archive is written beside the old one, which is replaced only once the new
            // one is whole.
            m_File = new FileStream(m_FileName + ".new", FileMode.Create, FileAccess.Write);
            // Outer header that Load reads back in this same order: user id, document id, cycle
            // count, options byte, body length, body.
            writer = new BinaryWriter(m_File);
            writer.Write(m_UserId);
            writer.Write(m_Id);
            writer.Write(m_CycleCount);
            writer.Write(CreateOptionsByte());
            writer.Write(bData.Length);
            writer.Write(bData);
            writer.Close();
            m_File.Close();
            if (File.Exists(m_FileName))
                File.Delete(m_FileName);
            File.Move(m_FileName + ".new", m_FileName);
            // Zeroes the encrypted buffer once it is on disk.
            Array.Clear(bData, 0, bData.Length);
            // Reopens the replaced file for reading and writing, so m_File refers to the new file
            // on return.
            m_File = new FileStream(m_FileName, FileMode.Open, FileAccess.ReadWrite);
            writer = null;
            stream = null;
            bData = null;
            GC.Collect();
            m_Modified = false;
        }

        /// <summary>
        /// Calls CreateNew with the current options, which also gives the archive a new
        /// UserDocument and new keys, then saves every entry encrypted under them. If CreateNew
        /// fails, the earlier file name is kept, but the document and keys have already been
        /// replaced.
        /// </summary>
        public bool SaveAs(string newPathAndFileName)
        {
            bool result = false;
            string sOldFileName = m_FileName;

            result = CreateNew(newPathAndFileName, this.m_Aes, this.m_Ai1, this.m_Ai2, this.m_Des, this.m_TripleDes, this.m_Rc2, this.m_Blowfish, this.m_CycleCount);
            if (result)
                Save();
            if (!result)
                m_FileName = sOldFileName;
            sOldFileName = null;
            return result;
        }

        /// <summary>
        /// Records the source's name, folder and length in a new entry, lets the entry prepare its
        /// data while its progress is relayed to SubUpdate, then appends it to the collection.
        /// </summary>
        public void AppendFile(User currentUser, string fileName)
        {
            FileStream fs = null;
            BinaryReader reader = null;
            ArchiveFileEntry entry = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                reader = new BinaryReader(fs);
                entry = new ArchiveFileEntry();
                entry.ActionDate = DateTime.Now;
                entry.OriginalName = Path.GetFileName(fileName);
                entry.OriginalPath = Path.GetDirectoryName(fileName);
                entry.OriginalSize = fs.Length;
                // The handler is attached only around PrepareDataForAppend, so later updates from
                // this entry don't reach SubUpdate.
                entry.Update += new ProgressEventHandler(HandleFileUpdate);
                entry.PrepareDataForAppend(fileName);
                entry.Update -= new ProgressEventHandler(HandleFileUpdate);
                reader.Close();
                fs.Close();
                m_Files.Append(entry);
            }
            catch
            {
                // On any failure the source stream is closed and the exception rethrown, so no
                // entry is appended and m_Modified keeps its value.
                if (fs != null)
                    fs.Close();
                throw;
            }
            m_Modified = true;
            entry = null;
            reader = null;
            fs = null;
            fileName = null;
        }

        /// <summary>
        /// Sets the path, loads, and marks the archive unmodified; the parameterless Load leaves
        /// m_Modified as it was.
        /// </summary>
        public void Load(string newPathAndFileName)
        {
            m_FileName = newPathAndFileName;
            Load();
            m_Modified = false;
        }

        /// <summary>
        /// Starts Load on its own thread and returns at once; EndAsyncLoad waits for it, and Update
        /// events from Load arrive off the caller's thread.
        /// </summary>
        public void AsyncLoad()
        {
            m_LoadThread = new Thread(new ThreadStart(Load));
            m_LoadThread.Name = "ArchiveLoadingThread";
            m_LoadThread.Priority = ThreadPriority.Highest;
            m_LoadThread.Start();
        }

        /// <summary>
        /// Polls every 10 ms while pumping messages until the load thread ends; with no load
        /// started, the null check ends the loop at once.
        /// </summary>
        public void EndAsyncLoad()
        {
            while (!(m_LoadThread == null) && (m_LoadThread.IsAlive))
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            m_LoadThread = null;
        }

        /// <summary>
        /// Copies the archive to a ".bak" file before reading; when the stored user id doesn't
        /// match, that copy is put back over the archive, and in both cases the backup is deleted
        /// at the end.
        /// </summary>
        public void Load()
        {
            MemoryStream stream = null;
            BinaryReader reader = null;
            byte opByte;
            int cycleCount = 0;
            byte[] bData = null;
            string sUserId = string.Empty;
            string newDocId = string.Empty;
            int cnt = 0;
            bool success = false;

            PerformUpdate("Reading Archive Data...", 0);
            if (m_File != null)
                m_File.Close();
            File.Copy(m_FileName, m_FileName + ".bak", true);
            m_File = new FileStream(m_FileName, FileMode.Open, FileAccess.Read);
            reader = new BinaryReader(m_File);
            // The outer header starts with the user id written by Save, so a file saved under
            // another user id stops here.
            sUserId = reader.ReadString();
            PerformUpdate("Validating Archive...", 5);
            // With a different user id the rest of the outer header is not read, success stays
            // false, and nothing is decrypted or loaded.
            if (sUserId == m_UserId)
            {
                newDocId = reader.ReadString();
                cycleCount = reader.ReadInt32();
                opByte = reader.ReadByte();
                // Flags and cycle count are set before decryption because PerformContentDecryption
                // picks the engine family and pass order from them.
                ParseOptionByte(opByte);
                m_CycleCount = cycleCount;
                cnt = reader.ReadInt32();
                // BinaryReader.ReadBytes returns fewer bytes than asked if the file ends early.
                bData = reader.ReadBytes(cnt);
                success = true;
            }
            reader.Close();
            m_File.Close();
            PerformUpdate("Decrypting Archive...", 8);
            if (success)
            {
                m_File = new FileStream(m_FileName, FileMode.Open, FileAccess.ReadWrite);
                reader = null;
                // Decryption reads key data from m_UserDocument, so the archive must have been
                // built with a UserDocument or through CreateNew.
                bData = PerformContentDecryption(bData);
                // The outer document id is applied first; ReadHeader then overwrites m_Id and
                // m_CycleCount with the encrypted header's values.
                m_Id = newDocId;
                stream = new MemoryStream(bData);
                reader = new BinaryReader(stream);
                // ReadHeader consumes the encrypted header so the reader sits at the first entry;
                // it reapplies the options only when both the user id and the test value match.
                this.ReadHeader(reader);
                m_Files.ReadContent(reader);
                reader.Close();
                stream.Close();
            }
            else
                File.Copy(this.m_FileName + ".bak", m_FileName, true);
            if (File.Exists(m_FileName + ".bak"))
                File.Delete(m_FileName + ".bak");
            PerformUpdate("Complete.", 100);
        }

        /// <summary>
        /// For each listed name found in m_Files, raises Update with the entry's name and a percent
        /// computed before that item: with 4 names the events report 0, 25, 50 and 75. Names not in
        /// the collection raise no event.
        /// </summary>
        public void ExtractFilesFromArchive(string[] fileList, string newPath, bool overWrite, bool useFolderNames)
        {
            ProgressEventArgs e = null;
            int i;
            int fileCount;
            ArchiveFileEntry tempFile = null;

            fileCount = fileList.Length;
            e = new ProgressEventArgs();

            for (i = 0; i < fileCount; i++)
            {
                tempFile = m_Files[fileList[i]];
                if (tempFile != null)
                {
                    e.Status = "Extracting " + tempFile.OriginalName + "...";
                    // Float division keeps the fraction: for item 1 of 3, 1/3 × 100 is 33.3,
                    // truncated to 33.
                    e.PercentComplete = (int)(((float)i / (float)fileCount) * 100f);
                    OnUpdate(e);
                }
                tempFile = null;
            }
            m_Modified = false;
            e = null;
            tempFile = null;
        }

        /// <summary>
        /// Walks the collection's cursor from first to end, wrapping each entry in a FileInfoEntry;
        /// the cursor is left at the end.
        /// </summary>
        public FileInfoEntryCollection GetUiFileList()
        {
            FileInfoEntryCollection result = null;
            FileInfoEntry fi = null;

            result = new FileInfoEntryCollection();
            m_Files.MoveFirst();
            while (!m_Files.Eof)
            {
                fi = new FileInfoEntry(m_Files.Value);
                result.Append(fi);
                m_Files.MoveNext();
            }
            fi = null;
            return result;
        }

        /// <summary>
        /// Each flag owns one bit, so sums never collide. Example: Aes, Blowfish and Rc2 give 64 +
        /// 8 + 1 = 73.
        /// </summary>
        private byte CreateOptionsByte()
        {
            byte result = 0;

            if (this.m_Aes)
                result += 64;
            if (this.m_Ai1)
                result += 32;
            if (this.m_Ai2)
                result += 16;
            if (this.m_Blowfish)
                result += 8;
            if (this.m_Des)
                result += 4;
            if (this.m_TripleDes)
                result += 2;
            if (this.m_Rc2)
                result += 1;

            return result;
        }

        /// <summary>
        /// Clears every flag, then tests bit values from high to low, subtracting each one found.
        /// Example 73: 73 ≥ 64 sets Aes leaving 9; 9 ≥ 8 sets Blowfish leaving 1; 1 sets Rc2. The
        /// checks assume a byte made by CreateOptionsByte.
        /// </summary>
        private void ParseOptionByte(byte byteValue)
        {
            this.m_Aes = false;
            this.m_Ai1 = false;
            this.m_Ai2 = false;
            this.m_Blowfish = false;
            this.m_Des = false;
            this.m_TripleDes = false;
            this.m_Rc2 = false;

            if (byteValue >= 64)
            {
                this.m_Aes = true;
                byteValue -= 64;
            }
            if (byteValue >= 32)
            {
                this.m_Ai1 = true;
                byteValue -= 32;
            }
            if (byteValue >= 16)
            {
                this.m_Ai2 = true;
                byteValue -= 16;
            }
            if (byteValue >= 8)
            {
                this.m_Blowfish = true;
                byteValue -= 8;
            }
            if (byteValue >= 4)
            {
                this.m_Des = true;
                byteValue -= 4;
            }
            if (byteValue >= 2)
            {
                this.m_TripleDes = true;
                byteValue -= 2;
            }
            if (byteValue == 1)
                this.m_Rc2 = true;
        }

        /// <summary>
        /// Encrypted header; ReadHeader reads the same six fields in this order: id, user id, test
        /// value length, test value bytes, options, cycle count.
        /// </summary>
        private void WriteHeader(BinaryWriter writer)
        {
            writer.Write(this.m_Id);
            writer.Write(this.m_UserId);
            writer.Write(this.m_TestValue.Length);
            writer.Write(this.m_TestValue);
            writer.Write(this.CreateOptionsByte());
            writer.Write(this.m_CycleCount);
            writer.Flush();
        }

        /// <summary>
        /// Reads every field whatever the outcome, so the reader always ends at the entry data; id
        /// and cycle count are assigned unconditionally. Returns true only when both the user id
        /// and the test value match.
        /// </summary>
        private bool ReadHeader(BinaryReader reader)
        {
            string uId = string.Empty;
            int testValueLength = 0;
            byte[] testValue = null;
            byte options = 0;
            bool result = false;

            this.m_Id = reader.ReadString();
            uId = reader.ReadString();
            testValueLength = reader.ReadInt32();
            testValue = reader.ReadBytes(testValueLength);
            options = reader.ReadByte();
            this.m_CycleCount = reader.ReadInt32();

            if (((this.m_UserId == uId) && (this.CompareByteValues(this.m_TestValue, testValue))))
            {
                this.ParseOptionByte(options);
                result = true;
            }
            testValue = null;
            uId = null;
            return result;
        }

        /// <summary>
        /// Picks the engine family from m_CycleCount; a value outside 1 to 4 returns null.
        /// </summary>
        private byte[] PerformContentEncryption(byte[] data)
        {
            byte[] result = null;
            switch (m_CycleCount)
            {
                case 1:
                    result = PerformSingleCycleEncrypt(data);
                    break;
                case 2:
                    result = PerformDualCycleEncrypt(data);
                    break;
                case 3:
                    result = PerformTripleCycleEncrypt(data);
                    break;
                case 4:
                    result = PerformQuadCycleEncrypt(data);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Must see the same cycle count and flags used when saving, since the engine family and
        /// the order of passes depend on them.
        /// </summary>
        private byte[] PerformContentDecryption(byte[] data)
        {
            byte[] result = null;
            switch (m_CycleCount)
            {
                case 1:
                    result = PerformSingleCycleDecrypt(data);
                    break;
                case 2:
                    result = PerformDualCycleDecrypt(data);
                    break;
                case 3:
                    result = PerformTripleCycleDecrypt(data);
                    break;
                case 4:
                    result = PerformQuadCycleDecrypt(data);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns false on a length mismatch; otherwise checks every byte without stopping early.
        /// Example: {1,2,3} against {1,2,4} is false, and against {1,2} also false. A null argument
        /// throws on Length.
        /// </summary>
        private bool CompareByteValues(byte[] left, byte[] right)
        {
            bool result = true;
            int i = 0;
            int count = 0;

            if (left.Length != right.Length)
                result = false;
            if (result)
            {
                count = left.Length;
                for (i = 0; i < count; i++)
                {
                    if (left[i] != right[i])
                        result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Relays an entry's progress while AppendFile prepares it.
        /// </summary>
        private void HandleFileUpdate(object sender, ProgressEventArgs e)
        {
            OnSubUpdate(e);
        }

        /// <summary>
        /// Passes run in a fixed order, DES, TripleDES, Blowfish, RC2, AES, then the Ai1 and Ai2
        /// flags, each output feeding the next. DES, TripleDES and RC2 use the extended key, the
        /// others the standard key; i counts finished passes for progress.
        /// </summary>
        private byte[] PerformSingleCycleEncrypt(byte[] original)
        {
            byte[] result = null;
            int i = 0;
            int ops = 0;
            result = original;
            ops = this.GetOperationCount();
            if (m_Des)
                result = this.OperateEncryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new SingleCycleCryptographicEngine(CryptographicAlgorithm.DES), ref i, ops);
            if (m_TripleDes)
                result = this.OperateEncryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new SingleCycleCryptographicEngine(CryptographicAlgorithm.TripleDES), ref i, ops);
            if (m_Blowfish)
                result = this.OperateEncryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new SingleCycleCryptographicEngine(CryptographicAlgorithm.Blowfish), ref i, ops);
            if (m_Rc2)
                result = this.OperateEncryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new SingleCycleCryptographicEngine(CryptographicAlgorithm.RC2), ref i, ops);
            if (m_Aes)
                result = this.OperateEncryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new SingleCycleCryptographicEngine(CryptographicAlgorithm.AES), ref i, ops);
            if (m_Ai1)
                result = this.OperateEncryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new SingleCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            if (m_Ai2)
                result = this.OperateEncryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new SingleCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            return result;
        }

        /// <summary>
        /// Undoes the passes in exact reverse order, Ai2 back to DES, with the same key for each
        /// algorithm; changing the order or key mapping here without the matching encrypt method
        /// makes saved archives unreadable.
        /// </summary>
        private byte[] PerformSingleCycleDecrypt(byte[] original)
        {
            byte[] result = null;
            int i = 0;
            int ops = 0;

            result = original;
            ops = this.GetOperationCount();
            if (m_Ai2)
                result = this.OperateDecryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new SingleCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            if (m_Ai1)
                result = this.OperateDecryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new SingleCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            if (m_Aes)
                result = this.OperateDecryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new SingleCycleCryptographicEngine(CryptographicAlgorithm.AES), ref i, ops);
            if (m_Rc2)
                result = this.OperateDecryptEngine(this.m_UserDocument.ExtendedKey.KeyData, result,
                    new SingleCycleCryptographicEngine(CryptographicAlgorithm.RC2), ref i, ops);
            if (m_Blowfish)
                result = this.OperateDecryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new SingleCycleCryptographicEngine(CryptographicAlgorithm.Blowfish), ref i, ops);
            if (m_TripleDes)
                result = this.OperateDecryptEngine(this.m_UserDocument.ExtendedKey.KeyData, result,
                    new SingleCycleCryptographicEngine(CryptographicAlgorithm.TripleDES), ref i, ops);
            if (m_Des)
                result = this.OperateDecryptEngine(this.m_UserDocument.ExtendedKey.KeyData, result,
                    new SingleCycleCryptographicEngine(CryptographicAlgorithm.DES), ref i, ops);
            return result;
        }

        /// <summary>
        /// Same order and key mapping as the single-cycle version, using
        /// DualCycleCryptographicEngine.
        /// </summary>
        private byte[] PerformDualCycleEncrypt(byte[] original)
        {
            byte[] result = null;
            int i = 0;
            int ops = 0;

            result = original;
            ops = this.GetOperationCount();
            if (m_Des)
                result = this.OperateEncryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new DualCycleCryptographicEngine(CryptographicAlgorithm.DES), ref i, ops);
            if (m_TripleDes)
                result = this.OperateEncryptEngine(this.m_UserDocument.ExtendedKey.KeyData, result,
                    new DualCycleCryptographicEngine(CryptographicAlgorithm.TripleDES), ref i, ops);
            if (m_Blowfish)
                result = this.OperateEncryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new DualCycleCryptographicEngine(CryptographicAlgorithm.Blowfish), ref i, ops);
            if (m_Rc2)
                result = this.OperateEncryptEngine(this.m_UserDocument.ExtendedKey.KeyData, result,
                    new DualCycleCryptographicEngine(CryptographicAlgorithm.RC2), ref i, ops);
            if (m_Aes)
                result = this.OperateEncryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new DualCycleCryptographicEngine(CryptographicAlgorithm.AES), ref i, ops);
            if (m_Ai1)
                result = this.OperateEncryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new DualCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            if (m_Ai2)
                result = this.OperateEncryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new DualCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            return result;
        }

        /// <summary>
        /// Reverse of PerformDualCycleEncrypt, pass for pass and key for key.
        /// </summary>
        private byte[] PerformDualCycleDecrypt(byte[] original)
        {
            byte[] result = null;
            int i = 0;
            int ops = 0;

            result = original;
            ops = GetOperationCount();
            if (m_Ai2)
                result = OperateDecryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new DualCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            if (m_Ai1)
                result = OperateDecryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new DualCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            if (m_Aes)
                result = OperateDecryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new DualCycleCryptographicEngine(CryptographicAlgorithm.AES), ref i, ops);
            if (m_Rc2)
                result = OperateDecryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new DualCycleCryptographicEngine(CryptographicAlgorithm.RC2), ref i, ops);
            if (m_Blowfish)
                result = OperateDecryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new DualCycleCryptographicEngine(CryptographicAlgorithm.Blowfish), ref i, ops);
            if (m_TripleDes)
                result = OperateDecryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new DualCycleCryptographicEngine(CryptographicAlgorithm.TripleDES), ref i, ops);
            if (m_Des)
                result = OperateDecryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new DualCycleCryptographicEngine(CryptographicAlgorithm.DES), ref i, ops);
            return result;
        }

        /// <summary>
        /// Same order and key mapping as the other encrypt methods, using
        /// TripleCycleCryptographicEngine.
        /// </summary>
        private byte[] PerformTripleCycleEncrypt(byte[] original)
        {
            byte[] result = null;
            int i = 0;
            int ops = 0;

            result = original;
            ops = GetOperationCount();
            if (m_Des)
                result = OperateEncryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new TripleCycleCryptographicEngine(CryptographicAlgorithm.DES), ref i, ops);
            if (m_TripleDes)
                result = OperateEncryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new TripleCycleCryptographicEngine(CryptographicAlgorithm.TripleDES), ref i, ops);
            if (m_Blowfish)
                result = OperateEncryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new TripleCycleCryptographicEngine(CryptographicAlgorithm.Blowfish), ref i, ops);
            if (m_Rc2)
                result = OperateEncryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new TripleCycleCryptographicEngine(CryptographicAlgorithm.RC2), ref i, ops);
            if (m_Aes)
                result = OperateEncryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new TripleCycleCryptographicEngine(CryptographicAlgorithm.AES), ref i, ops);
            if (m_Ai1)
                result = OperateEncryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new TripleCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            if (m_Ai2)
                result = OperateEncryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new TripleCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            return result;
        }

        /// <summary>
        /// Reverse of PerformTripleCycleEncrypt, pass for pass and key for key.
        /// </summary>
        private byte[] PerformTripleCycleDecrypt(byte[] original)
        {

            byte[] result = null;
            int i = 0;
            int ops = 0;

            result = original;
            ops = GetOperationCount();
            if (m_Ai2)
                result = OperateDecryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new TripleCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            if (m_Ai1)
                result = OperateDecryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new TripleCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            if (m_Aes)
                result = OperateDecryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new TripleCycleCryptographicEngine(CryptographicAlgorithm.AES), ref i, ops);
            if (m_Rc2)
                result = OperateDecryptEngine(this.m_UserDocument.ExtendedKey.KeyData, result,
                    new TripleCycleCryptographicEngine(CryptographicAlgorithm.RC2), ref i, ops);
            if (m_Blowfish)
                result = OperateDecryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new TripleCycleCryptographicEngine(CryptographicAlgorithm.Blowfish), ref i, ops);
            if (m_TripleDes)
                result = OperateDecryptEngine(this.m_UserDocument.ExtendedKey.KeyData, result,
                    new TripleCycleCryptographicEngine(CryptographicAlgorithm.TripleDES), ref i, ops);
            if (m_Des)
                result = OperateDecryptEngine(this.m_UserDocument.ExtendedKey.KeyData, result,
                    new TripleCycleCryptographicEngine(CryptographicAlgorithm.DES), ref i, ops);
            return result;
        }

        /// <summary>
        /// Same order and key mapping as the other encrypt methods, using
        /// QuadCycleCryptographicEngine.
        /// </summary>
        private byte[] PerformQuadCycleEncrypt(byte[] original)
        {
            byte[] result = null;
            int i = 0;
            int ops = 0;

            result = original;
            ops = GetOperationCount();
            if (m_Des)
                result = OperateEncryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new QuadCycleCryptographicEngine(CryptographicAlgorithm.DES), ref i, ops);
            if (m_TripleDes)
                result = OperateEncryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new QuadCycleCryptographicEngine(CryptographicAlgorithm.TripleDES), ref i, ops);
            if (m_Blowfish)
                result = OperateEncryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new QuadCycleCryptographicEngine(CryptographicAlgorithm.Blowfish), ref i, ops);
            if (m_Rc2)
                result = OperateEncryptEngine(this.m_UserDocument.ExtendedKey.KeyData, result,
                    new QuadCycleCryptographicEngine(CryptographicAlgorithm.RC2), ref i, ops);
            if (m_Aes)
                result = OperateEncryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new QuadCycleCryptographicEngine(CryptographicAlgorithm.AES), ref i, ops);
            if (m_Ai1)
                result = OperateEncryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new QuadCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            if (m_Ai2)
                result = OperateEncryptEngine(this.m_UserDocument.StandardKey.KeyData, result,
                    new QuadCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            return result;
        }

        /// <summary>
        /// Reverse of PerformQuadCycleEncrypt, pass for pass and key for key.
        /// </summary>
        private byte[] PerformQuadCycleDecrypt(byte[] original)
        {
            byte[] result = null;
            int i = 0;
            int ops = 0;

            result = original;
            ops = GetOperationCount();
            if (m_Ai2)
                result = OperateDecryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new QuadCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            if (m_Ai1)
                result = OperateDecryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new QuadCycleCryptographicEngine(CryptographicAlgorithm.AiLevelOne), ref i, ops);
            if (m_Aes)
                result = OperateDecryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new QuadCycleCryptographicEngine(CryptographicAlgorithm.AES), ref i, ops);
            if (m_Rc2)
                result = OperateDecryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new QuadCycleCryptographicEngine(CryptographicAlgorithm.RC2), ref i, ops);
            if (m_Blowfish)
                result = OperateDecryptEngine(m_UserDocument.StandardKey.KeyData, result,
                    new QuadCycleCryptographicEngine(CryptographicAlgorithm.Blowfish), ref i, ops);
            if (m_TripleDes)
                result = OperateDecryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new QuadCycleCryptographicEngine(CryptographicAlgorithm.TripleDES), ref i, ops);
            if (m_Des)
                result = OperateDecryptEngine(m_UserDocument.ExtendedKey.KeyData, result,
                    new QuadCycleCryptographicEngine(CryptographicAlgorithm.DES), ref i, ops);
            return result;
        }


        /// <summary>
        /// Gives the engine its data and key, relays its progress to SubUpdate, takes Result,
        /// disposes the engine, then advances current and reports current/total on Update. Example:
        /// with 3 flags the passes report 33, 66 and 100.
        /// </summary>
        private byte[] OperateEncryptEngine(byte[] keyData, byte[] data, CryptographicEngineBlock engine, ref int current, int total)
        {
            ProgressEventArgs e = null;
            byte[] result = null;

            e = new ProgressEventArgs("Encrypting Data...", 0);
            engine.Update += new ProgressEventHandler(HandleEngineUpdate);
            engine.OriginalData = data;
            engine.KeyData = keyData;
            engine.Encrypt();
            // Result is read before Dispose because the engine is released right after.
            result = engine.Result;
            engine.Dispose();
            engine.Update -= new ProgressEventHandler(HandleEngineUpdate);
            engine = null;
            current++;
            e.PercentComplete = (int)(((float)current / (float)total) * 100f);
            OnUpdate(e);
            e = null;
            return result;
        }

        /// <summary>
        /// Mirrors OperateEncryptEngine with Decrypt, sharing the same pass counter and percent
        /// formula.
        /// </summary>
        private byte[] OperateDecryptEngine(byte[] keyData, byte[] data, CryptographicEngineBlock engine, ref int current, int total)
        {
            ProgressEventArgs e = null;
            byte[] result = null;

            e = new ProgressEventArgs("Decrypting Data...", 0);
            engine.Update += new ProgressEventHandler(HandleEngineUpdate);
            engine.OriginalData = data;
            engine.KeyData = keyData;
            engine.Decrypt();
            result = engine.Result;
            engine.Update -= new ProgressEventHandler(HandleEngineUpdate);
            engine.Dispose();
            engine = null;
            current++;
            e.PercentComplete = (int)(((float)current / (float)total) * 100f);
            OnUpdate(e);
            e = null;
            return result;
        }

        /// <summary>
        /// Counts set flags to give the total for the percent; with none, no pass runs, so the
        /// division is never reached.
        /// </summary>
        private int GetOperationCount()
        {
            int result = 0;

            if (m_Des)
                result++;
            if (m_TripleDes)
                result++;
            if (m_Aes)
                result++;
            if (m_Rc2)
                result++;
            if (m_Blowfish)
                result++;
            if (m_Ai1)
                result++;
            if (m_Ai2)
                result++;
            return result;
        }

        /// <summary>
        /// Relays an engine's progress during a single encrypt or decrypt pass.
        /// </summary>
        void HandleEngineUpdate(object sender, ProgressEventArgs e)
        {
            OnSubUpdate(e);
        }

        /// <summary>
        /// Stores message and percent in fields and raises Update from a new thread, so the caller
        /// doesn't wait on handlers.
        /// </summary>
        void PerformUpdate(string message, int percentDone)
        {
            Thread thread = null;

            m_UpdateMessage = message;
            m_UpdatePercent = percentDone;
            thread = new Thread(new ThreadStart(DoUpdate));
            thread.Start();
        }

        /// <summary>
        /// Builds the event from the stored fields, raises Update, then clears the stored message.
        /// </summary>
        void DoUpdate()
        {
            ProgressEventArgs e = new ProgressEventArgs(m_UpdateMessage, m_UpdatePercent);
            OnUpdate(e);
            e = null;
            m_UpdateMessage = null;
        }
    }
}
