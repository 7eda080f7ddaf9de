/*
 * Drives the user-interface controls and dialogs the way a user would, each hosted in a shown form
 * with real message handling. Keystrokes and mouse clicks go straight to the control's window
 * procedure, and buttons are clicked with the message queue pumped afterwards, so handlers have
 * run before the assertions. Tests that need the kernel build a UiWorkDir, which generates an
 * application identity, sets up a registry in a scratch directory and adds the users ann and bob
 * with their own passwords. Archives written through that registry feed the document-list and
 * status tests. The helpers are internal because the Windows Forms and wipe-disk tests reuse Click
 * and ClickAt.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TalviVel.Common;
using TalviVel.Kernel;
using TalviVel.UI;
using TalviVel.Windows.Forms;
using Xunit;
using ApplicationIdentity = TalviVel.Kernel.ApplicationIdentity;

namespace TalviVel.Tests
{
	/// <summary>
	/// The 003 controls and dialogs, hosted in shown forms over the real kernel. The identity works
	/// in the current directory, so the tests that make one run in a fresh directory.
	/// </summary>
	[Collection("CurrentDirectory")]
	public sealed class UiControlTests
	{
		/// <summary>
		/// Scratch environment for kernel-backed tests, and the order of the constructor matters:
		/// the registry takes the identity, and it must be initialized before users can be created.
		/// Dispose releases in the reverse order, so the registry closes before its identity and
		/// the directory goes last.
		/// </summary>
		internal sealed class UiWorkDir : IDisposable
		{
			public readonly string Path;
			public readonly ApplicationIdentity Id;
			public readonly RegistryInterface Registry;
			readonly WorkDir m_Dir = new WorkDir();

			public UiWorkDir()
			{
				Path = m_Dir.Path;
				Id = new ApplicationIdentity();
				// Generation must succeed before the registry is built on this identity, and the
				// test fails here otherwise.
				Assert.True(Id.GenerateNewIdentity());
				Registry = new RegistryInterface(Id, System.IO.Path.Combine(Path, "app"));
				Registry.Initialize();
				// Ann's password is first secret and bob's is second secret; the login test pairs
				// bob with ann's password to get a bad combination.
				Registry.CreateUser("Ann", "Lee", "ann@example.org", "ann", "first secret");
				Registry.CreateUser("Bob", "Ray", "bob@example.org", "bob", "second secret");
			}

			public void Dispose()
			{
				Registry.Dispose();
				Id.Dispose();
				m_Dir.Dispose();
			}
		}

		/// <summary>
		/// Sizes a new form so the control fills its client area, shows it, and pumps messages once
		/// so that handles exist and layout has run before the test reads or drives the control.
		/// The caller owns the form and disposes it.
		/// </summary>
		internal static Form Host(Control control)
		{
			Form form = new Form();
			form.ClientSize = control.Size;
			form.Controls.Add(control);
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Searches the whole control tree under root by name and takes the first match. A missing
		/// name throws instead of returning null, and a control of the wrong type throws on the
		/// cast.
		/// </summary>
		internal static T Find<T>(Control root, string name) where T : Control
		{
			return (T)root.Controls.Find(name, true)[0];
		}

		internal static void Click(Control root, string name)
		{
			// PerformClick raises Click synchronously, and the DoEvents that follows runs anything
			// the handler posted to the queue.
			Find<Button>(root, name).PerformClick();
			Application.DoEvents();
		}

		/// <summary>
		/// Hands a window message to the control, as the system would.
		/// </summary>
		internal static void Send(Control control, int message, IntPtr wParam, IntPtr lParam)
		{
			// WndProc is protected, so reflection calls it directly with the control's handle. The
			// message is handled synchronously, without passing through the queue, and reading
			// Handle creates the window if it does not exist yet.
			typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { Message.Create(control.Handle, message, wParam, lParam) });
		}

		/// <summary>
		/// Types the text as WM_CHAR messages, as the keyboard would.
		/// </summary>
		internal static void Type(Control box, string text)
		{
			// Each character is sent as its own message with its code in wParam, so a control that
			// filters or reformats keystrokes sees them one at a time. Carriage return and
			// backspace arrive as the Enter and Backspace characters.
			foreach(char c in text) Send(box, 0x0102, (IntPtr)c, IntPtr.Zero);
		}

		/// <summary>
		/// Presses and releases the left mouse button at a point of the control.
		/// </summary>
		internal static void ClickAt(Control control, Point at)
		{
			// lParam packs client coordinates with y in the high word and x in the low word: the
			// point (5, 6) becomes 6 << 16 | 5 = 393221.
			IntPtr point = (IntPtr)(at.Y << 16 | at.X);
			// A wParam of 1 marks the left button as held during the press; the release carries no
			// buttons.
			Send(control, 0x0201, (IntPtr)1, point);
			Send(control, 0x0202, IntPtr.Zero, point);
			Application.DoEvents();
		}

		[Fact]
		public void LoginChecksIdAndPasswordAndReportsEnter()
		{
			using(UiWorkDir dir = new UiWorkDir())
			using(UserLoginControl login = new UserLoginControl())
			using(Form form = Host(login))
			{
				// Counters for the two events. bad must rise once for each failed credential check
				// and must not rise when the ID is missing.
				int bad = 0, enter = 0;
				login.BadLogin += delegate { bad++; };
				login.ReturnPressed += delegate { enter++; };
				login.Registry = dir.Registry;
				TextBox id = Find<TextBox>(login, "UserIdText"), password = Find<TextBox>(login, "PasswordText");

				// With an empty ID, validation fails on the message alone and does not raise
				// BadLogin.
				Assert.False(login.IsValid());
				Assert.Equal("Please enter a User ID.", login.ValidationMessage);
				Assert.Equal(0, bad);

				// bob with ann's password is a real user with the wrong password, and it counts as
				// the first bad login.
				Type(id, "bob");
				Type(password, "first secret");
				Assert.False(login.IsValid());
				Assert.Equal(1, bad);
				Assert.Equal("You have entered a bad user ID and password combinbation.", login.ValidationMessage);

				// An unknown ID with the same password is the second bad login.
				id.Text = "nobody";
				Assert.False(login.IsValid());
				Assert.Equal(2, bad);

				// Ann's own ID with her password passes, and the bad count stays at 2.
				id.Text = "ann";
				Assert.True(login.IsValid());
				Assert.Equal("ann", login.UserId);
				Assert.Equal(2, bad);

				// Enter raises ReturnPressed once and is not added to the password text.
				Type(password, "\r");
				Assert.Equal(1, enter);
				Assert.Equal("first secret", password.Text);
			}
		}

		[Fact]
		public void NewUserIdIsCheckedAndItsButtonListsTheUsers()
		{
			using(UiWorkDir dir = new UiWorkDir())
			using(NewUserIdControl control = new NewUserIdControl())
			using(Form form = Host(control))
			{
				control.Registry = dir.Registry;
				TextBox id = Find<TextBox>(control, "NewUserIdText");
				// The new ID is rejected while empty or already taken by an existing user, and
				// accepted once it is free.
				Assert.False(control.IsValid());
				Assert.Equal("Please enter a User ID.", control.ValidationMessage);
				id.Text = "bob";
				Assert.False(control.IsValid());
				Assert.Equal("That User ID is already in use.", control.ValidationMessage);
				id.Text = "cal";
				Assert.True(control.IsValid());
				Assert.Equal("cal", control.NewUserId);

				// The user-list dialog is read and closed by a timer that polls the open forms
				// every 50 ms during the click. The timer copies the names from the visible dialog
				// and closes it through the dialog's own button; listed stays null if the dialog
				// never appears.
				string[] listed = null;
				Timer timer = new Timer();
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach(Form open in Application.OpenForms)
					{
						if(open is CurrentUserListDialog && open.Visible)
						{
							timer.Stop();
							ListBox list = Find<ListBox>(open, "UserList");
							listed = new string[list.Items.Count];
							list.Items.CopyTo(listed, 0);
							Find<Button>(open, "CloseButton").PerformClick();
							return;
						}
					}
				};
				timer.Start();
				Click(control, "UserEllipseButton");
				timer.Dispose();
				// Both registry users are listed, ann before bob.
				Assert.Equal(new[] { "ann", "bob" }, listed);
			}
		}

		[Fact]
		public void NewPasswordNeedsEightCharactersTypedTwice()
		{
			using(NewUserPasswordControl control = new NewUserPasswordControl())
			using(Form form = Host(control))
			{
				TextBox a = Find<TextBox>(control, "PasswordTextA"), b = Find<TextBox>(control, "PasswordTextB");
				// a short pair that also differs reports the length rule only
				a.Text = "short"; b.Text = "other";
				Assert.False(control.IsValid());
				Assert.Equal("Your password must be at least eight (8) characters long.", control.ValidationMessage);
				// Eight characters meet the length rule. This pair differs only in case, so the
				// comparison is expected to be case-sensitive.
				a.Text = "eight ch"; b.Text = "Eight ch";
				Assert.False(control.IsValid());
				Assert.Equal("The supplied passwords do not match.", control.ValidationMessage);
				b.Text = "eight ch";
				Assert.True(control.IsValid());
				Assert.Equal(string.Empty, control.ValidationMessage);
				Assert.Equal("eight ch", control.NewPassword);
			}
		}

		/// <summary>
		/// Writes a one-file archive for ann, named name, in the scratch directory, with the AES
		/// option and a cycle count of 1. It passes the test value the registry holds for ann.
		/// </summary>
		static void Archive(UiWorkDir dir, string name, string file)
		{
			ArchiveInterface arc = new ArchiveInterface(dir.Registry, "ann", dir.Registry.GetUserTestValue("ann"), Path.Combine(dir.Path, name));
			arc.AesOption = true;
			arc.CycleCount = 1;
			arc.CreateNew();
			arc.AddNewFile(file);
			arc.Save();
			arc.Close();
		}

		[Fact]
		public void DocumentListShowsAvailableOrMissingArchivesAndRaisesItsEvents()
		{
			using(UiWorkDir dir = new UiWorkDir())
			using(DocumentListControl control = new DocumentListControl())
			using(Form form = Host(control))
			{
				string file = Path.Combine(dir.Path, "a.txt");
				File.WriteAllText(file, "alpha");
				Archive(dir, "one.tva", file);
				Archive(dir, "two.tva", file);
				// Three archives are made, then one file is deleted, so ann's history has two
				// entries whose files exist and one whose file is gone.
				Archive(dir, "gone.tva", file);
				File.Delete(Path.Combine(dir.Path, "gone.tva"));
				DocumentItemEventArgs opened = null, deleted = null;
				int opens = 0, cleared = 0;
				control.OpenFile += delegate(object s, DocumentItemEventArgs e) { opened = e; opens++; };
				control.DeleteEntry += delegate(object s, DocumentItemEventArgs e) { deleted = e; };
				control.ClearHistory += delegate { cleared++; };
				ListView view = Find<ListView>(control, "FileListView");

				// The list comes from ann's registry history, and with ShowAvailable set to true
				// it shows only the archives whose files still exist.
				control.FileList = dir.Registry.GetUserDocumentList("ann");
				control.ShowAvailable = true;
				Application.DoEvents();
				Assert.Equal(2, view.Items.Count);
				Assert.DoesNotContain(view.Items.Cast<ListViewItem>(), i => i.Text == "gone.tva");
				// Any default selection is cleared so that Open acts on two.tva alone.
				view.SelectedItems.Clear();
				view.Items.Cast<ListViewItem>().First(i => i.Text == "two.tva").Selected = true;
				Click(control, "OpenButton");
				Assert.Equal(1, opens);
				Assert.Equal("two.tva", opened.FileName);
				Assert.Equal(dir.Path, opened.FilePath);
				Assert.True(opened.Open && !opened.Delete);

				// Switching to missing entries leaves only gone.tva. Deleting it raises
				// DeleteEntry and not OpenFile, so opens stays at 1.
				control.ShowAvailable = false;
				Application.DoEvents();
				Assert.Equal("gone.tva", view.Items.Cast<ListViewItem>().Single().Text);
				Click(control, "DeleteItemButton");
				Assert.Equal(1, opens);
				Assert.Equal("gone.tva", deleted.FileName);
				Assert.Equal(dir.Path, deleted.FilePath);
				Assert.True(deleted.Delete && !deleted.Open);
				Click(control, "ClearHistoryButton");
				Assert.Equal(1, cleared);
			}
		}

		[Fact]
		public void NewIdentityShowsItsIdAndName()
		{
			using(UiWorkDir dir = new UiWorkDir())
			using(NewApplicationIdentityControl control = new NewApplicationIdentityControl())
			using(Form form = Host(control))
			{
				// A fresh identity, not the directory's, so the control sees it go from not yet
				// generated to generated.
				ApplicationIdentity id = new ApplicationIdentity();
				control.AppId = id;
				// Before generation, the panel holding the ID and name is hidden.
				Assert.False(Find<Panel>(control, "BottomPanel").Visible);
				Assert.True(id.GenerateNewIdentity());
				// Pumps messages repeatedly so the control can react to the generation and show
				// the panel with the new values.
				for(int i = 0; i < 20; i++) Application.DoEvents();
				Assert.True(Find<Panel>(control, "BottomPanel").Visible);
				Assert.Equal(id.ApplicationId, Find<Control>(control, "IdLabel").Text);
				Assert.Equal(id.Name, Find<Control>(control, "NameLabel").Text);
			}
		}

		[Fact]
		public void CharacterSelectionScrollsPreviewsSelectsAndCopies()
		{
			using(CharacterSelection control = new CharacterSelection())
			using(Form form = Host(control))
			{
				SymbolList symbols = Find<SymbolList>(control, "Symbols");
				Panel panel = Find<Panel>(control, "ContainerPanel");
				control.Refresh();
				Application.DoEvents();
				// once painted, the grid keeps its size and the control goes idle
				int resizes = 0;
				symbols.Resize += delegate { resizes++; };
				for(int i = 0; i < 10; i++) Application.DoEvents();
				Assert.Equal(0, resizes);
				// Cells are square and ten of them span the grid's width. Clicks aim at a cell's
				// centre, which is (5.5 * cell, 6.5 * cell) for the cell below.
				int cell = symbols.Width / 10;
				// 'A' is code 65: column 5 of row 6
				ClickAt(symbols, new Point(5 * cell + cell / 2, 6 * cell + cell / 2));
				Assert.Equal("A", Find<Control>(control, "SelectedChar").Text);
				// The preview takes the grid's font, so the selected glyph looks the same as it
				// does in the grid.
				Assert.Equal(symbols.Font, Find<Control>(control, "SelectedChar").Font);
				// Select appends the selected character to the copy text.
				Click(control, "SelectButton");

				// scrolled to the end, the panel's bottom row is the grid's last: 255 in column 5
				panel.AutoScrollPosition = new Point(0, symbols.Height);
				Application.DoEvents();
				// The point is measured in the panel's client area, half a cell above its bottom
				// edge, then carried through screen coordinates into the scrolled grid's own
				// coordinates. 255 = 25 * 10 + 5 puts the character in row 25.
				ClickAt(symbols, symbols.PointToClient(panel.PointToScreen(new Point(5 * cell + cell / 2, panel.ClientSize.Height - cell / 2))));
				Assert.Equal("\u00ff", symbols.SelectedCharacter);
				Assert.Equal("\u00ff", Find<Control>(control, "SelectedChar").Text);
				Click(control, "SelectButton");
				Assert.Equal("A\u00ff", Find<TextBox>(control, "CopyText").Text);
				Click(control, "CopyButton");
				Assert.Equal("A\u00ff", Clipboard.GetText());

				// the size box stops at the smallest font
				NumericUpDown size = Find<NumericUpDown>(control, "SizeValue");
				// Twenty steps down go past the minimum. The value stops there, and the grid's
				// font follows it to the same positive size.
				for(int i = 0; i < 20; i++) size.DownButton();
				Assert.Equal(size.Value, (decimal)symbols.Font.Size);
				Assert.True(symbols.Font.Size > 0);
			}
		}

		[Fact]
		public void HelpDialogShowsTheWholePageAndItsCloseButtonClosesIt()
		{
			// Two pages with different content, each shown in a fresh dialog.
			foreach(BaseHelpControl page in new BaseHelpControl[] { new PasswordWarningControl(), new DocumentListAvailableHelp() })
			{
				using(HelpDisplayDialog dialog = new HelpDisplayDialog())
				{
					dialog.ShowHelp(page);
					dialog.Show();
					Application.DoEvents();
					Button close = Find<Button>(page, "BaseCloseButton");
					// The dialog must be large enough to contain the whole page. The close
					// button's screen rectangle, mapped back into the dialog, must also lie inside
					// the client area, so the button is reachable.
					Assert.True(dialog.ClientRectangle.Contains(page.Bounds));
					Assert.True(dialog.ClientRectangle.Contains(dialog.RectangleToClient(close.RectangleToScreen(close.ClientRectangle))));
					// The page's own close button hides the dialog.
					Click(page, "BaseCloseButton");
					Assert.False(dialog.Visible);
				}
			}
		}

		[Fact]
		public void WindowsInformationShowsTheComputerSystem()
		{
			using(ComputerSystem system = new ComputerSystem())
			using(WindowsInformationControl control = new WindowsInformationControl())
			using(Form form = Host(control))
			{
				// Each label must match the system-information value in the format the control
				// uses: the OS type enum by name, Debug as Yes or No, and the last boot as
				// month/day/year.
				Assert.Equal(system.CSName, Find<Control>(control, "CsNameLabel").Text);
				Assert.Equal(system.Version, Find<Control>(control, "SecondVersionLabel").Text);
				Assert.Equal(system.OSType.ToString(), Find<Control>(control, "OsTypeLabel").Text);
				Assert.Equal(system.Debug ? "Yes" : "No", Find<Control>(control, "DebugLabel").Text);
				Assert.Equal(system.LastBootUpTime.ToString("MM/dd/yyyy"), Find<Control>(control, "LastBootLabel").Text);
				// The first version label shows the runtime's OS version, not the one from the
				// system information.
				Assert.Equal(Environment.OSVersion.Version.ToString(), Find<Control>(control, "FirstVersionLabel").Text);
			}
		}

		[Fact]
		public void StatusDialogAndControlShowAnArchivesProgress()
		{
			using(UiWorkDir dir = new UiWorkDir())
			using(AppendStatusDialog dialog = new AppendStatusDialog())
			using(StatusUpdateControl status = new StatusUpdateControl())
			{
				// The status control sits on the dialog, so both displays are live during the
				// archive work.
				dialog.Controls.Add(status);
				dialog.Show();
				ProgressEventArgs last = null, lastSub = null;
				ArchiveInterface arc = new ArchiveInterface(dir.Registry, "ann", dir.Registry.GetUserTestValue("ann"), Path.Combine(dir.Path, "s.tva"));
				// The handlers record the last event before forwarding it, so each display's final
				// state can be compared with the last reported values.
				arc.Update += delegate(object s, ProgressEventArgs e) { last = e; dialog.Update(e.Status, e.PercentComplete); };
				// The status control takes Update events directly through its own handler.
				arc.Update += new ProgressEventHandler(status.HandleStatusEvent);
				arc.SubUpdate += delegate(object s, ProgressEventArgs e) { lastSub = e; dialog.UpdateSub(e.Status, e.PercentComplete); };
				arc.AesOption = true;
				arc.CycleCount = 1;
				arc.CreateNew();
				string file = Path.Combine(dir.Path, "a.txt");
				File.WriteAllText(file, "alpha");
				arc.AddNewFile(file);
				arc.Save();
				arc.Close();

				Assert.Equal(last.Status, Find<Control>(dialog, "StatusLabel").Text);
				Assert.Equal(last.PercentComplete, Find<ProgressBar>(dialog, "StatusProgress").Value);
				Assert.Equal(lastSub.Status, Find<Control>(dialog, "SubStatusLabel").Text);
				Assert.True(Find<ProgressBar>(dialog, "SubStatusProgress").Visible);
				Assert.Equal(last.Status, status.Status);
				Assert.Equal(last.PercentComplete, status.PercentComplete);
				// Clearing the sub-status hides its label.
				dialog.ClearSubStatus();
				Assert.False(Find<Control>(dialog, "SubStatusLabel").Visible);
			}
		}

		[Fact]
		public void KeyEntryTakesHexDigitsOnceInUpperCaseUpToKeySize()
		{
			using(KeyEntryTextBox box = new KeyEntryTextBox())
			using(Form form = Host(box))
			{
				// Lower-case hex digits come out in upper case, and the non-hex g is dropped.
				Type(box, "a1f");
				Assert.Equal("A1F", box.Text);
				Type(box, "g");
				Assert.Equal("A1F", box.Text);
				// With KeySize set to 4, only the b of b2c fits; the remaining digits are ignored
				// once the text holds four digits.
				box.KeySize = 4;
				Type(box, "b2c");
				Assert.Equal("A1FB", box.Text);
				// Backspace takes back the last digit
				box.SelectionStart = box.Text.Length;
				Type(box, "\b");
				Assert.Equal("A1F", box.Text);
			}
		}
	}
}
