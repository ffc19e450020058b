/*
 * Makes a fresh GUID-named temp folder the current directory for one test. Dispose restores the
 * old directory first, so the temp folder is no longer current when it is deleted with its
 * contents.
 */
using System;
using System.IO;

namespace WitchTravel4.Tests
{
	/// <summary>ゲームが作業フォルダからファイルを読み書きするため、テストの間だけ空の一時フォルダを作業フォルダにします。</summary>
	sealed class WorkFolder : IDisposable
	{
		readonly string old = Environment.CurrentDirectory;
		readonly string path = Path.Combine(Path.GetTempPath(), "WitchTravel4.Tests." + Guid.NewGuid().ToString("N"));

		public WorkFolder()
		{
			Directory.CreateDirectory(path);
			Environment.CurrentDirectory = path;
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = old;
			Directory.Delete(path, true);
		}
	}
}
