/*
 * Document contract: load from a data source path, save, track modification and title, identified
 * by a Guid.
 */
using System;
using Melleren.Common;

namespace Melleren.Documents
{
	interface IDocument
	{
		void Save();
		void SaveAs();
		string Title { get; }
		Guid Key { get; }
		bool Load(DataSourcePath path);
		void OpenDefaultView();
		bool IsModified { get; }
		bool CanSaveAs { get; }
		event EventHandler TitleChanged;
	}
}
