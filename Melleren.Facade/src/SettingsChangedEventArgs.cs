using System;

namespace Melleren.Facade {
	/// <summary>
	/// event arguments for PlantDocumentSettings.SettingsChanged
	/// </summary>
	public class SettingsChangedEventArgs : EventArgs {

		/// <summary>
		/// the <see cref="PlantDocSettingItems"/> that has benn changed
		/// <seealso cref="PlantDocumentSettings.SettingChanged"/>
		/// </summary>
		public PlantDocSettingItems SettingItem;
		/// <summary>
		/// creates new instance of SettingChangeEventArgs
		/// </summary>
		/// <param name="item"></param>
		public SettingsChangedEventArgs(PlantDocSettingItems item) {
			// The item is stored as given; handlers read it to tell which setting changed, since
			// one event covers all settings.
			SettingItem = item;
		}
	}
}
