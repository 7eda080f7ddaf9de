using System;
using System.IO;

namespace TalviVel.Tests
{
	/// <summary>
	/// A fresh temporary directory made the current one for a test, and removed on Dispose
	/// </summary>
	internal sealed class WorkDir : IDisposable
	{
		public readonly string Path;
		readonly string m_Old;

		public WorkDir()
		{
			Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tv" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path);
			m_Old = Environment.CurrentDirectory;
			Environment.CurrentDirectory = Path;
		}

		public string File(string name, string text)
		{
			string file = System.IO.Path.Combine(Path, name);
			System.IO.File.WriteAllText(file, text);
			return file;
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = m_Old;
			Directory.Delete(Path, true);
		}
	}
}
