using Melleren.Properties;
using Xunit;

namespace Melleren.Tests
{
	/// <summary>
	/// The program's user settings saved as the program saves them and read back at the next start.
	/// </summary>
	public class SettingsTests
	{
		[Fact]
		public void SavedSettingsKeepTheirDefaultsAndChanges()
		{
			Settings.Default.DbBackupPath = "/tmp/backups";
			Settings.Default.Save();

			Settings next = new Settings();
			Assert.Equal(@"%LIBPATH%\Symbols\Standard.xml", next.InstalledSymbolLibs);
			Assert.Equal("/tmp/backups", next.DbBackupPath);
		}
	}
}
