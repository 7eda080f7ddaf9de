/*
 * Builds each layer on the one below it: an ApplicationIdentity, a RegistryInterface at a path in
 * the work directory, users in that registry, and archives owned by a user. Persistence is checked
 * by ending one object and opening a new one on the same path or document id, then comparing what
 * it reads. The Collection attribute puts these tests in one xUnit collection, so the tests in it
 * run one at a time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using TalviVel.Kernel;
using Xunit;
using ApplicationIdentity = TalviVel.Kernel.ApplicationIdentity;

namespace TalviVel.Tests
{
	/// <summary>
	/// The kernel's jobs through ApplicationIdentity, RegistryInterface and ArchiveInterface. The
	/// identity works in the current directory, so every test runs in a fresh one.
	/// </summary>
	[Collection("CurrentDirectory")]
	public sealed class KernelTests
	{
		/// <summary>
		/// Fails the test at once if no identity can be generated, so later failures point at the
		/// layer under test.
		/// </summary>
		static ApplicationIdentity NewIdentity()
		{
			ApplicationIdentity id = new ApplicationIdentity();
			Assert.True(id.GenerateNewIdentity());
			return id;
		}

		/// <summary>
		/// Every registry in these tests is initialised straight after construction, before any
		/// user call.
		/// </summary>
		static RegistryInterface NewRegistry(ApplicationIdentity id, string path)
		{
			RegistryInterface reg = new RegistryInterface(id, path);
			reg.Initialize();
			return reg;
		}

		/// <summary>
		/// Appends numbered lines until the length reaches n, so the result can run past n by up to
		/// one line; every line holds the phrase that later asserts look for in sealed output.
		/// </summary>
		static string Text(int n)
		{
			StringBuilder sb = new StringBuilder();
			for(int i = 0; sb.Length < n; i++) sb.Append("plain line " + i + " of a secret file\n");
			return sb.ToString();
		}

		/// <summary>
		/// Makes an archive of two files and closes it; returns its document id.
		/// </summary>
		static string MakeArchive(RegistryInterface reg, string user, string archive, int cycles, string[] files,
			bool aes, bool ai1, bool ai2, bool blowfish, bool des, bool tripleDes, bool rc2)
		{
			// Cipher options and the cycle count are set before CreateNew, and the document id is
			// read before Close so that callers can reopen the archive by id.
			ArchiveInterface arc = new ArchiveInterface(reg, user, reg.GetUserTestValue(user), archive);
			arc.AesOption = aes; arc.Ai1Option = ai1; arc.Ai2Option = ai2; arc.BlowfishOption = blowfish;
			arc.DesOption = des; arc.TripleDesOption = tripleDes; arc.Rc2Option = rc2;
			arc.CycleCount = cycles;
			arc.CreateNew();
			foreach(string f in files) arc.AddNewFile(f);
			arc.Save();
			string docId = arc.DocumentId;
			arc.Close();
			return docId;
		}

		[Fact]
		public void IdentityIsCreatedSavedAndLoaded()
		{
			using(WorkDir dir = new WorkDir())
			{
				NewIdentityEventArgs created = null;
				ApplicationIdentity id = new ApplicationIdentity();
				// The handler keeps the event's arguments, so they can be compared below with the
				// identity's own id and name.
				id.NewIdCreated += delegate(object s, NewIdentityEventArgs e) { created = e; };
				Assert.True(id.GenerateNewIdentity());
				Assert.Equal(32, id.ApplicationId.Length);
				Assert.Equal(id.ApplicationId, created.ApplicationId);
				Assert.Equal(id.Name, created.NewName);
				// The generated name has exactly three space-separated words.
				Assert.Equal(3, id.Name.Split(' ').Length);
				// The identity file lands in a Registry folder under the work directory.
				Assert.True(File.Exists(Path.Combine(dir.Path, "Registry", "TalviVel.id")));
				Assert.Equal("[Not Registered]", id.RegisteredCustomerName);
				Assert.Equal(30, id.SetupInfo.Customer.TrialDays);
				Assert.False(id.SetupInfo.Registered);
				byte[] key = Enumerable.Range(0, 40).Select(i => (byte)i).ToArray();
				byte[] wrapped = id.ProtectKey(key);
				Assert.NotEqual(key, wrapped);
				Assert.Equal(key, id.UnprotectKey(wrapped));
				// The key-encryption key, in Base64, must not appear inside the registration
				// string.
				Assert.DoesNotContain(Convert.ToBase64String(id.GetKeyEncryptionKey()), id.ToRegistrationString());

				// A new instance with no state of its own must read everything checked below from
				// the file written above.
				ApplicationIdentity loaded = new ApplicationIdentity();
				Assert.True(loaded.Load());
				Assert.Equal(id.ApplicationId, loaded.ApplicationId);
				Assert.Equal(id.Name, loaded.Name);
				Assert.Equal("[Not Registered]", loaded.RegisteredCustomerName);
				Assert.Equal(30, loaded.SetupInfo.Customer.TrialDays);
				// the keys came back with the file
				Assert.Equal(key, loaded.UnprotectKey(wrapped));
				Assert.Equal(id.GetKeyEncryptionIV(), loaded.GetKeyEncryptionIV());
			}
			using(WorkDir dir = new WorkDir())
			{
				bool required = false;
				ApplicationIdentity id = new ApplicationIdentity();
				id.NewIdRequired += delegate(object s, NewIdentityEventArgs e) { required = true; };
				// In a directory with no identity file, Load returns false, raises NewIdRequired
				// and leaves ApplicationId empty.
				Assert.False(id.Load());
				Assert.True(required);
				Assert.Equal(string.Empty, id.ApplicationId);
			}
		}

		[Fact]
		public void UsersAreCreatedCheckedAndKept()
		{
			using(WorkDir dir = new WorkDir())
			{
				ApplicationIdentity id = NewIdentity();
				string path = Path.Combine(dir.Path, "app");
				RegistryInterface reg = NewRegistry(id, path);
				Assert.Equal(0, reg.UserCount);
				reg.CreateUser("Ann", "Lee", "ann@example.org", "ann", "first secret");
				reg.CreateUser("Bob", "Ray", "bob@example.org", "bob", "pw2");
				Assert.True(reg.UserExists("ann"));
				Assert.False(reg.UserExists("zed"));
				// No password is returned before a successful TestLogin for that user; after one,
				// GetUserPwd returns the tested password.
				Assert.Equal(string.Empty, reg.GetUserPwd("ann"));
				Assert.True(reg.TestLogin("ann", "first secret"));
				Assert.Equal("first secret", reg.GetUserPwd("ann"));
				// Passwords are compared case-sensitively, and an empty password or an unknown
				// login fails.
				Assert.False(reg.TestLogin("ann", "first secreT"));
				Assert.False(reg.TestLogin("ann", ""));
				Assert.False(reg.TestLogin("zed", "first secret"));
				Assert.Equal(new[] { "ann", "bob" }, reg.GetUserList());
				reg.SaveUserSmtpServer("ann", "smtp.example.org");
				reg.SaveUserPop3Server("ann", "pop.example.org");
				reg.SaveUserEmail("ann", "lee@example.org");
				// An unknown user's document list is null, not an empty list.
				Assert.Null(reg.GetUserDocumentList("zed"));
				// Deinitialize and Dispose end this registry; the next one on the same path must
				// find the users and mail settings saved here.
				reg.Deinitialize();
				reg.Dispose();

				RegistryInterface again = NewRegistry(id, path);
				Assert.Equal(new[] { "ann", "bob" }, again.GetUserList());
				Assert.True(again.TestLogin("bob", "pw2"));
				Assert.True(again.TestLogin("ann", "first secret"));
				// A password opens only its own user.
				Assert.False(again.TestLogin("bob", "first secret"));
				Assert.Equal("smtp.example.org", again.GetUserSmtpServer("ann"));
				Assert.Equal("pop.example.org", again.GetUserPop3Server("ann"));
				Assert.Equal("lee@example.org", again.GetUserEmail("ann"));
				Assert.Equal("Ray", again.GetUserLastName("bob"));

				// a password longer than the 32-byte key is checked, and taken for a new user
				string longPassword = "a pass phrase longer than 32 characters";
				// Testing an over-long password against an existing user returns false rather than
				// throwing.
				Assert.False(again.TestLogin("ann", longPassword));
				again.CreateUser("Cy", "Poe", "cy@example.org", "cy", longPassword);
				Assert.True(again.TestLogin("cy", longPassword));
				// checkpoints save in turn with Deinitialize, and one that runs after Dispose saves nothing
				again.CheckPoint();
				again.Deinitialize();
				again.CheckPoint();
				again.Dispose();
				// A third registry still finds the user created in the second one.
				RegistryInterface third = NewRegistry(id, path);
				Assert.True(third.TestLogin("cy", longPassword));
				third.Dispose();
			}
		}

		[Fact]
		public void ArchivesKeepFilesForEachCycleCount()
		{
			using(WorkDir dir = new WorkDir())
			{
				ApplicationIdentity id = NewIdentity();
				RegistryInterface reg = NewRegistry(id, Path.Combine(dir.Path, "app"));
				reg.CreateUser("Ann", "Lee", "ann@example.org", "ann", "pw");
				// The flags follow MakeArchive's order: AES, Ai1, Ai2, Blowfish, DES, TripleDES,
				// RC2; Ai2 is tried only in the last row, where all seven are on.
				bool[][] options = {
					new[] { true, false, false, false, true, false, false },	// AES, DES
					new[] { false, false, false, false, false, true, true },	// 3DES, RC2
					new[] { false, true, false, true, false, false, false },	// Ai1, Blowfish
					new[] { true, true, true, true, true, true, true } };
				// Cycle counts 1 to 4 each take the options row at index cycles - 1, so cycle
				// count 3 runs Ai1 with Blowfish.
				for(int cycles = 1; cycles <= 4; cycles++)
				{
					bool[] o = options[cycles - 1];
					// The names carry the cycle count, so every pass starts from new files; the
					// first file holds about 20000 characters of text.
					string one = dir.File("one" + cycles + ".txt", Text(20000));
					string two = dir.File("two" + cycles + ".bin", "two " + cycles);
					byte[] oneBytes = File.ReadAllBytes(one), twoBytes = File.ReadAllBytes(two);
					string archive = Path.Combine(dir.Path, "box" + cycles + ".tva");
					string docId = MakeArchive(reg, "ann", archive, cycles, new[] { one, two },
						o[0], o[1], o[2], o[3], o[4], o[5], o[6]);
					// Read as ASCII, the archive must not contain the phrase from Text, so the
					// file contents were not stored in the clear.
					Assert.DoesNotContain("of a secret file", Encoding.ASCII.GetString(File.ReadAllBytes(archive)));

					// Reopened by user and document id alone, without the extra value MakeArchive
					// passes.
					ArchiveInterface arc = new ArchiveInterface(reg, "ann", docId);
					arc.Load();
					FileInfoEntryCollection files = arc.Files;
					Assert.Equal(2, files.Count);
					// Files are keyed by the full source path, while FileName holds only the name.
					Assert.Equal("one" + cycles + ".txt", files[one].FileName);
					Assert.Equal(FileShellInfo.FormatFileSize(oneBytes.Length), files[one].FileSize);
					Assert.Null(files[two].FileIcon);
					// The originals are deleted first, so matching bytes afterwards can only come
					// from the archive, written back to the same paths.
					File.Delete(one);
					File.Delete(two);
					arc.ExtractSelected(new[] { one, two });
					Assert.Equal(oneBytes, File.ReadAllBytes(one));
					Assert.Equal(twoBytes, File.ReadAllBytes(two));
					// The deletion is checked only after Close and a fresh Load, which must find
					// just the second file.
					arc.DeleteSelected(new[] { one });
					arc.Close();

					arc = new ArchiveInterface(reg, "ann", docId);
					arc.Load();
					Assert.Equal(1, arc.Files.Count);
					Assert.NotNull(arc.Files[two]);
					arc.Close();
				}
			}
		}

		[Fact]
		public void ArchiveErrorsReachTheCallerAndKeepTheArchive()
		{
			using(WorkDir dir = new WorkDir())
			using(ScratchMount mount = new ScratchMount(1))
			{
				ApplicationIdentity id = NewIdentity();
				RegistryInterface reg = NewRegistry(id, Path.Combine(dir.Path, "app"));
				reg.CreateUser("Ann", "Lee", "ann@example.org", "ann", "pw");
				Directory.CreateDirectory(Path.Combine(dir.Path, "sub"));
				string file = dir.File(Path.Combine("sub", "a.txt"), "alpha");
				// The archive is made on the mount, and its bytes are kept for comparison after
				// the failures.
				string archive = mount.Path + "box.tva";
				string docId = MakeArchive(reg, "ann", archive, 1, new[] { file },
					true, false, false, false, false, false, false);
				byte[] before = File.ReadAllBytes(archive);
				ArchiveInterface arc = new ArchiveInterface(reg, "ann", docId);
				arc.Load();

				// a file that cannot be read is not added in silence
				Assert.Throws<FileNotFoundException>(() => arc.AddNewFile(Path.Combine(dir.Path, "none.txt")));
				// nor is a file that cannot be written back where it came from
				Directory.Delete(Path.Combine(dir.Path, "sub"), true);
				dir.File("sub", "now a file");
				Assert.ThrowsAny<IOException>(() => arc.ExtractSelected(new[] { file }));
				// a save that does not fit on the disk leaves the archive as it was
				byte[] noise = new byte[2 << 20];
				new Random(1).NextBytes(noise);
				File.WriteAllBytes(Path.Combine(dir.Path, "noise.bin"), noise);
				arc.AddNewFile(Path.Combine(dir.Path, "noise.bin"));
				// Close fails while saving, Dispose still runs, and the archive file must be
				// byte-for-byte as before.
				Assert.ThrowsAny<IOException>(() => arc.Close());
				arc.Dispose();
				Assert.Equal(before, File.ReadAllBytes(archive));
			}
		}

		[Fact]
		public void ViewOpensACopyWithTheRegisteredProgram()
		{
			using(WorkDir dir = new WorkDir())
			{
				string seen = Path.Combine(dir.Path, "seen.txt");
				// the viewer keeps running a while after it has read its copy
				string viewer = dir.File("viewer.sh", "#!/bin/sh\necho \"$1\" > '" + seen + ".path'\ncp \"$1\" '" + seen + "'\nsleep 3\n");
				System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
				// A random six-character suffix keeps the extension and program id apart from
				// other registry keys; the program id is the extension without its dot.
				string ext = ".tvk" + Guid.NewGuid().ToString("N").Substring(0, 6);
				string progId = "TalviVelTest" + ext.Substring(1);
				Registry.ClassesRoot.CreateSubKey(ext).SetValue(string.Empty, progId);
				// The extension key names the program id, whose shell\Open\command runs the script
				// on the file, with both parts quoted.
				Registry.ClassesRoot.CreateSubKey(progId + "\\shell\\Open\\command").SetValue(string.Empty, "\"" + viewer + "\" \"%1\"");
				try
				{
					ApplicationIdentity id = NewIdentity();
					RegistryInterface reg = NewRegistry(id, Path.Combine(dir.Path, "app"));
					reg.CreateUser("Ann", "Lee", "ann@example.org", "ann", "pw");
					string doc = dir.File("note" + ext, "view me");
					string docId = MakeArchive(reg, "ann", Path.Combine(dir.Path, "v.tva"), 1, new[] { doc },
						true, false, false, false, false, false, false);
					ArchiveInterface arc = new ArchiveInterface(reg, "ann", docId);
					arc.Load();
					arc.ViewSelected(new[] { doc });
					// Polls up to 100 times, 100 ms apart, until the copy exists with 7 bytes, the
					// length of the viewed text.
					for(int i = 0; i < 100 && !(File.Exists(seen) && new FileInfo(seen).Length == 7); i++) Thread.Sleep(100);
					Assert.Equal("view me", File.ReadAllText(seen));
					// closing the archive while the viewer runs removes the decrypted copy
					arc.Close();
					// The path the viewer got, trimmed of echo's newline, must no longer exist
					// after Close.
					Assert.False(File.Exists(File.ReadAllText(seen + ".path").Trim()));

					// an unquoted command is cut before its switches
					Registry.ClassesRoot.CreateSubKey(progId + "\\shell\\Open\\command").SetValue(string.Empty, viewer + " -n %1");
					// Only the program path is returned, without the switch or %1.
					Assert.Equal(viewer, FileShellInfo.GetRelatedApplication(doc));
				}
				finally
				{
					// The finally removes both test keys even when an assert fails.
					Registry.ClassesRoot.DeleteSubKeyTree(ext);
					Registry.ClassesRoot.DeleteSubKeyTree(progId);
				}
			}
		}

		[Fact]
		public void DocumentsAreListedFoundClearedAndDeleted()
		{
			// the registry and the archive are written and read back where dates are day-first
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// The previous culture is saved above and restored in the finally, so later tests keep
			// their own formatting.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
			try
			{
				using(WorkDir dir = new WorkDir())
				{
					ApplicationIdentity id = NewIdentity();
					string path = Path.Combine(dir.Path, "app");
					RegistryInterface reg = NewRegistry(id, path);
					reg.CreateUser("Ann", "Lee", "ann@example.org", "ann", "pw");
					string file = dir.File("a.txt", "alpha");
					// Two archives of the same file under different settings: two cycles with
					// Blowfish, and one cycle with TripleDES.
					string first = MakeArchive(reg, "ann", Path.Combine(dir.Path, "first.tva"), 2, new[] { file },
						false, false, false, true, false, false, false);
					string second = MakeArchive(reg, "ann", Path.Combine(dir.Path, "second.tva"), 1, new[] { file },
						false, false, false, false, false, true, false);
					reg.Deinitialize();
					reg.Dispose();

					reg = NewRegistry(id, path);
					// Documents come back in creation order, with name, folder and a month-first
					// date even though the culture is day-first.
					FileInfoEntryCollection docs = reg.GetUserDocumentList("ann");
					Assert.Equal(2, docs.Count);
					Assert.Equal("first.tva", docs[0].FileName);
					Assert.Equal(dir.Path, docs[0].FilePath);
					Assert.Equal(DateTime.Today.ToString("MM/dd/yyyy"), docs[0].FileDate);
					// The file name is matched without regard to case, and an unknown name yields
					// an empty id.
					Assert.Equal(first, reg.GetUserDocumentId("ann", dir.Path, "FIRST.tva"));
					Assert.Equal(string.Empty, reg.GetUserDocumentId("ann", dir.Path, "none.tva"));
					// the document's keys came back with the registry
					ArchiveInterface arc = new ArchiveInterface(reg, "ann", first);
					arc.Load();
					Assert.Equal(1, arc.Files.Count);
					Assert.Equal(DateTime.Today.ToString("MM/dd/yyyy"), arc.Files[file].FileDate);
					arc.Close();

					// Clearing history keeps documents whose file still exists; once first.tva is
					// deleted, only the second remains.
					reg.ClearUserHistory("ann");
					Assert.Equal(2, reg.GetUserDocumentList("ann").Count);
					File.Delete(Path.Combine(dir.Path, "first.tva"));
					reg.ClearUserHistory("ann");
					Assert.Equal(second, reg.GetUserDocumentId("ann", dir.Path, "second.tva"));
					Assert.Equal(1, reg.GetUserDocumentList("ann").Count);
					// Deleting by id removes the last entry, leaving the list empty.
					reg.DeleteUserDocument("ann", second);
					Assert.Equal(0, reg.GetUserDocumentList("ann").Count);
					reg.Dispose();
				}
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void StorageEnginesSplicerAndSizes()
		{
			// A protected unit must give back exactly what it stored and report no fault.
			ProtectedStorageUnit unit = new ProtectedStorageUnit();
			byte[] data = Encoding.UTF8.GetBytes(Text(3000));
			Assert.True(unit.StoreData(data));
			Assert.Equal(data, unit.ReadData());
			Assert.Equal(PsuFault.None, unit.FaultIndicator);
			unit.Dispose();

			EngineKey key = new EngineKey();
			key.GenerateNewData();
			// Every algorithm is tried with the single, dual, triple and quad cycle engines, all
			// sharing one generated key.
			CryptographicAlgorithm[] algorithms = { CryptographicAlgorithm.DES, CryptographicAlgorithm.TripleDES,
				CryptographicAlgorithm.RC2, CryptographicAlgorithm.AES, CryptographicAlgorithm.Blowfish, CryptographicAlgorithm.AiLevelOne, CryptographicAlgorithm.RSA };
			foreach(CryptographicAlgorithm a in algorithms)
			{
				CryptographicEngineBlock[][] pairs = {
					new CryptographicEngineBlock[] { new SingleCycleCryptographicEngine(a), new SingleCycleCryptographicEngine(a) },
					new CryptographicEngineBlock[] { new DualCycleCryptographicEngine(a), new DualCycleCryptographicEngine(a) },
					new CryptographicEngineBlock[] { new TripleCycleCryptographicEngine(a), new TripleCycleCryptographicEngine(a) },
					new CryptographicEngineBlock[] { new QuadCycleCryptographicEngine(a), new QuadCycleCryptographicEngine(a) } };
				foreach(CryptographicEngineBlock[] pair in pairs)
				{
					// One instance encrypts and a separate new one decrypts, so the round trip
					// rests only on the key data and the sealed bytes.
					pair[0].KeyData = key.KeyData;
					pair[0].OriginalData = data;
					pair[0].Encrypt();
					byte[] sealedData = pair[0].Result;
					Assert.DoesNotContain("of a secret file", Encoding.ASCII.GetString(sealedData));
					pair[1].KeyData = key.KeyData;
					pair[1].OriginalData = sealedData;
					pair[1].Decrypt();
					Assert.Equal(data, pair[1].Result);
					pair[0].Dispose();
					pair[1].Dispose();
				}
			}
			key.Dispose();

			string file = Path.Combine(Path.GetTempPath(), "tvk" + Guid.NewGuid().ToString("N"));
			// 1001 bytes, an odd length, each byte being i * 7 cut to a byte.
			byte[] content = Enumerable.Range(0, 1001).Select(i => (byte)(i * 7)).ToArray();
			File.WriteAllBytes(file, content);
			BitSplicer splicer = new BitSplicer();
			// Splicing rewrites the file in place so that it differs; unsplicing must restore it
			// exactly.
			splicer.SpliceDataFile(file);
			Assert.NotEqual(content, File.ReadAllBytes(file));
			splicer.UnSpliceDataFile(file);
			Assert.Equal(content, File.ReadAllBytes(file));
			File.Delete(file);

			// Sizes under 1024 stay in bytes; 1536 / 1024 = 1.5 KB; 2097152 / 1024 = 2048 is still
			// shown in KB, with a group separator and one decimal.
			Assert.Equal("1023 bytes", FileShellInfo.FormatFileSize(1023));
			Assert.Equal("1.5 KB", FileShellInfo.FormatFileSize(1536));
			Assert.Equal("2,048.0 KB", FileShellInfo.FormatFileSize(2097152));
		}
	}
}
