/*
 * Keeps the set of open documents keyed by Guid, the list of views registered per document type,
 * and the single active document. Documents come in through the file open, database open and
 * new-plant paths. Each is created for its document type, loaded from a DataSourcePath, rejected
 * if its key is already present, stored, and then asked to open its default view. Changing the
 * active document raises a cancellable before-event, moves view subscriptions from the old
 * document to the new one, then raises the after-event. Closing asks to save modified documents
 * unless permissions are read-only, closes the matching views, and drops the document only when
 * every view agreed to close.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using Melleren.Common;
using Melleren.Facade;
using Melleren.Framework;
using Melleren.Properties;

namespace Melleren.Documents
{
	internal class DocumentManager
	{
		/// <summary>
		/// Pairs a view with a document type. Subscription, update and CloseAllViews lookups
		/// compare the document's exact runtime type with DocumentType, so subclasses do not match.
		/// </summary>
		private class ViewListItem
		{
			public Type DocumentType;
			public IDocumentView View;
			public ViewListItem()
			{
			}
		}

		private MellerenApplication app;
		/// <summary>
		/// Keyed by each document's Key and filled with Dictionary.Add, so a key can be present
		/// only once.
		/// </summary>
		private Dictionary<System.Guid, IDocument> documents = new Dictionary<System.Guid, IDocument>();
		/// <summary>
		/// Views are subscribed, updated and closed in registration order. Entries are removed only
		/// when a view closes successfully.
		/// </summary>
		private List<ViewListItem> views = new List<ViewListItem>();
        /// <summary>
        /// Null when no document is active; SetActiveDocument(Guid.Empty) sets it back to null.
        /// </summary>
        private IDocument activeDocument;
        
		public event CancelEventHandler BeforeSetActiveDocument;
		public event EventHandler AfterSetActiveDocument;
        
        public IDocument ActiveDocument
        {
            get { return activeDocument; }
        }

		public int DocumentCount
		{
			get { return documents.Count; }
		}

		public DocumentManager()
		{
			app = MellerenApplication.Current;
		}

		/// <summary>
		/// Linear scan using ordinal string equality. Returns false when no documents are open.
		/// </summary>
		public bool IsTitleInList(string title)
		{
			foreach (IDocument doc in documents.Values)
			{
				if (doc.Title == title)
				{
					return true;
				}
			}
			return false;
		}

		public bool IsDocumentLoaded(Guid key)
		{
			return documents.ContainsKey(key);
		}

		/// <summary>
		/// Throws KeyNotFoundException for a key that is not loaded, so check IsDocumentLoaded
		/// first.
		/// </summary>
		public IDocument GetDocument(Guid key)
		{
			return documents[key];
		}

		/// <summary>
		/// The Guid constructor throws FormatException on text that is not a Guid.
		/// </summary>
		internal bool SetActiveDocument(string key)
		{
			return SetActiveDocument(new Guid(key));
		}

		/// <summary>
		/// Returns true only when the switch happened. Guid.Empty clears the active document and a
		/// loaded key activates that document. An unknown key is traced and returns false with
		/// nothing changed. A BeforeSetActiveDocument handler can veto either successful path.
		/// </summary>
		internal bool SetActiveDocument(Guid key)
		{
			if (key == Guid.Empty)
			{
				// remove current active document --> there will be no active document
				if (!FireBeforeSetActiveDocument())
				{
					return false;
				}

				// UnsubscribeDocumentEvents ignores null, so clearing while nothing is active
				// still raises both events.
				UnsubscribeDocumentEvents(activeDocument);
				activeDocument = null;
                
				FireAfterSetActiveDocument();

				return true;
			}

			if (documents.ContainsKey(key))
			{
				if (!FireBeforeSetActiveDocument())
				{
					return false;
				}

				// Views attached to the outgoing document are detached before the new document is
				// attached. Re-activating the same document unsubscribes it and then subscribes it
				// again.
				if (activeDocument != null)
				{
					UnsubscribeDocumentEvents(activeDocument);
				}

				activeDocument = documents[key];
				SubscribeDocumentEvents(activeDocument);
                
				FireAfterSetActiveDocument();

				return true;
			}

			FWTrace.TraceWarning(String.Format("The document with the key [{0}] is not in the documents collection.", key));
			return false;
		}

		private void FireAfterSetActiveDocument()
		{
			if (AfterSetActiveDocument != null)
			{
				AfterSetActiveDocument(this, new EventArgs());
			}
		}

		/// <summary>
		/// Returns true when no handler is attached. All handlers share one CancelEventArgs, so
		/// whichever handler sets Cancel last decides the outcome.
		/// </summary>
		private bool FireBeforeSetActiveDocument()
		{
			if (BeforeSetActiveDocument != null)
			{
				CancelEventArgs args = new CancelEventArgs(false);

				BeforeSetActiveDocument(this, args);
				return !args.Cancel;
			}
			return true;
		}

		/// <summary>
		/// Calls SubscribeEvents on every view entry registered for the document's exact type. A
		/// null document is ignored.
		/// </summary>
		private void SubscribeDocumentEvents(IDocument doc)
		{
			if (doc == null)
			{
				return;
			}

			foreach (ViewListItem item in views)
			{
				if (doc.GetType() == item.DocumentType)
				{
					item.View.SubscribeEvents(doc);
				}
			}
		}

		private void UnsubscribeDocumentEvents(IDocument doc)
		{
			if (doc == null)
			{
				return;
			}

			foreach (ViewListItem item in views)
			{
				if (doc.GetType() == item.DocumentType)
				{
					item.View.UnsubscribeEvents(doc);
				}
			}
		}

		/// <summary>
		/// Unlike the open paths, there is no prior key check: Dictionary.Add throws
		/// ArgumentException for a key that is already loaded.
		/// </summary>
		public void AddDocument(IDocument doc)
		{
			if (doc.Key == Guid.Empty)
			{
				throw new ArgumentException("Der Dokumentenschlüssel darf nicht leer sein", "doc.Key");
			}

			documents.Add(doc.Key, doc);
		}

		/// <summary>
		/// Duplicates are not checked; the same view can be registered for several types, with one
		/// entry each.
		/// </summary>
		public void RegisterView(Type docType, IDocumentView view)
		{
			ViewListItem item = new ViewListItem();
			item.DocumentType = docType;
			item.View = view;
			views.Add(item);
		}

		/// <summary>
		/// Asks each matching view to update the document and stops at the first view that returns
		/// false, so later views are not asked.
		/// </summary>
		public bool UpdateViews(IDocument doc)
		{
			foreach (ViewListItem item in views)
			{
				if ((doc.GetType() == item.DocumentType)
					&& (!item.View.UpdateDocument(doc)))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Iterates over a copy because CloseDocumentView removes entries. Stops at the first view
		/// that refuses to close; views closed before that stay closed. The except view, when
		/// given, is left open.
		/// </summary>
		public bool CloseAllViews(IDocument doc, IDocumentView except = null)
		{
			foreach (ViewListItem item in views.ToArray())
			{
				if (doc.GetType() == item.DocumentType)
				{
					if (except == null || item.View != except)
					{
						if (!CloseDocumentView(doc, item.View))
						{
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// After the dialog, the choice is routed by extension: a plant template creates a new
		/// plant document from it, and any other file opens with the document type AlyFiles maps to
		/// its extension.
		/// </summary>
		public void OpenDocumentFile()
		{
			string fileName = null;

			// show open file dialog
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.DefaultExt = AlyFiles.DefaultXmlPlantExtension.Remove(0, 1);
				dlg.Title = StringResources.OpenDialogTitle;
				dlg.AddExtension = true;
				dlg.Filter = BuildOpenDocumentFilter();
				dlg.FilterIndex = 1;
				dlg.RestoreDirectory = true;
				dlg.InitialDirectory = Melleren.Properties.Settings.Default.GetOpenFromDirectory();

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					FileInfo fileInfo = new FileInfo(dlg.FileName);
					Melleren.Properties.Settings.Default.LastOpenedFromDirectory = fileInfo.Directory.FullName;
					fileName = dlg.FileName;
				}
			}

			// Repaints the main form once the dialog is gone and before the load starts.
			app.MainForm.Refresh();

			if (fileName != null)
			{
				FileInfo info = new FileInfo(fileName);
				if (AlyFiles.IsPlantTemplateExtension(info.Extension))
				{
					NewPlantDocument(info.FullName);
					return;
				}

				DocumentType type = AlyFiles.GetDocumentType(info.Extension);
				OpenDocumentFile(type, fileName);
				// The directory is stored again here even when the open returned null.
				Melleren.Properties.Settings.Default.LastOpenedFromDirectory = info.DirectoryName;
			}
		}

		/// <summary>
		/// Returns the new document, or null when the type is unknown, Load fails, the key is
		/// already open, or an exception occurs. Exceptions are shown to the user and not rethrown.
		/// The previous status is restored in every case through finally.
		/// </summary>
		public IDocument OpenDocumentFile(DocumentType docType, string fileName)
		{
			IDocument doc = null;
			ProgressInfo oldInfo = null;

			try
			{
				oldInfo = app.ShowStatus(StringResources.LoadingDocument, 0);

				DataSourcePath path = new DataSourcePath();

				doc = CreateDocument(docType);
				if (doc == null)
				{
					return null;
				}

				FileInfo info = new FileInfo(fileName);
				if (AlyFiles.IsDatabaseExtension(info.Extension))
				{
					path.SourceType = DataSourceType.Database;
					// Database files are opened through the SQL CE connection string template, with
					// the file path inserted.
					path.Connection = String.Format(Settings.Default.SqlCeConnectionStringTemplate, fileName);
				}
				else
				{
					path.SourceType = DataSourceType.XmlFile;
					path.Connection = fileName;
				}

				if (!doc.Load(path))
				{
					return null;
				}

				// The key is only known after Load, so duplicates are detected at this point. The
				// freshly loaded copy is dropped and the already-open document is left as it is.
				if (documents.ContainsKey(doc.Key))
				{
					String msg = String.Format(StringResources.MsgDocIsOpen, doc.Key);
					FWTrace.TraceWarning(msg);
					MellerenApplication.ShowWarning(msg, HelpId.NoHelpAvailiable);
					return null;
				}

				documents.Add(doc.Key, doc);
				// The document is stored before its default view opens. If OpenDefaultView throws,
				// the catch block returns null while the document remains in the collection.
				doc.OpenDefaultView();
				return doc;
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(String.Format(StringResources.MsgErrorOpenFile, fileName, ex.Message), ex);
				return null;
			}
			finally
			{
				app.ShowStatus(oldInfo);
			}
		}

		/// <summary>
		/// Builds the dialog filter from one entry per Util.BuildFileFilter call, separated by "|":
		/// plant documents, reports, plant templates, then all files. FilterIndex 1 therefore
		/// preselects plant documents.
		/// </summary>
		private string BuildOpenDocumentFilter()
		{
			StringBuilder sb = new StringBuilder();

			// plant documents
			sb.Append(Util.BuildFileFilter(StringResources.PlantDocuments, AlyFiles.GetXmlPlantDocExt()));
			sb.Append("|");

			// report files
			sb.Append(Util.BuildFileFilter(StringResources.ReportDocuments, AlyFiles.GetReportDocExt()));
			sb.Append("|");

			// plant templates
			sb.Append(Util.BuildFileFilter(StringResources.PlantTemplates, AlyFiles.GetPlantTemplateExt()));
			sb.Append("|");

			// all files
			sb.Append(StringResources.AllFiles);
			sb.Append(" (*.*)|*.*");

			return sb.ToString();
		}

		/// <summary>
		/// Opens the plant the user picked from the configured data source as a plant document. The
		/// returned document is not used here.
		/// </summary>
		public void OpenDbDocument()
		{
			using (OpenDbDocumentForm dlg = new OpenDbDocumentForm(Settings.Default.DefDataSourceType, Settings.Default.ConnectionString))
			{
				if (dlg.ShowDialog(app.DialogParent) == DialogResult.OK)
				{
					OpenDbDocument(DocumentType.Plant, dlg.PlantGuid);
				}
			}
		}

		/// <summary>
		/// Follows the same flow as OpenDocumentFile, except that the source type and connection
		/// come from settings and the plant is selected by Guid. Errors are traced and shown in an
		/// ExceptionInfoForm.
		/// </summary>
		public IDocument OpenDbDocument(DocumentType docType, Guid plantGuid)
		{
			IDocument doc = null;
			ProgressInfo oldInfo = null;

			try
			{
				oldInfo = app.ShowStatus(StringResources.LoadingDocument, 0);

				DataSourcePath path = new DataSourcePath();

				doc = CreateDocument(docType);
				if (doc == null)
				{
					return null;
				}

				path.SourceType = Melleren.Properties.Settings.Default.DefDataSourceType;
				path.PlantGuid = plantGuid;
				path.Connection = Melleren.Properties.Settings.Default.ConnectionString;
				if (!doc.Load(path))
				{
					return null;
				}

				if (documents.ContainsKey(doc.Key))
				{
					String msg = String.Format(StringResources.MsgDocIsOpen, doc.Key);
					FWTrace.TraceWarning(msg);
					MellerenApplication.ShowWarning(msg, HelpId.NoHelpAvailiable);
					return null;
				}

				documents.Add(doc.Key, doc);
				doc.OpenDefaultView();

				// do auto import if enabled
				if (doc is UiPlantDocument
					&& Settings.Default.IsAutoImportEnabled
					&& !app.Perms.ReadOnly)
				{
					new Melleren.DefaultImport.SpsImport(doc as UiPlantDocument, MellerenApplication.Current.MainForm).DoAutoImport();
				}

				return doc;
			}
			catch (Exception ex)
			{
				FWTrace.TraceException(ex);
				using (ExceptionInfoForm dlg = new ExceptionInfoForm())
				{
					dlg.TitleText  = StringResources.LoadingPlantDocFailed;
					dlg.ExceptionInfo = new ExceptionInfo(ex);
					dlg.ShowDialog();
				}
				return null;
			}
			finally
			{
				app.ShowStatus(oldInfo);
			}
		}

		/// <summary>
		/// Views are asked to write their edits into the document first. The result of UpdateViews
		/// is ignored, so a view returning false does not stop the save. Any exception is shown to
		/// the user and false is returned.
		/// </summary>
		public bool SaveDocument(IDocument doc)
		{
			ProgressInfo oldInfo = null;

			try
			{
				oldInfo = app.ShowStatus(String.Format(StringResources.SavingDocument, doc.Title), 0);
				UpdateViews(doc);
				doc.Save();
				return true;
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(StringResources.MsgErrorSavingDoc, ex);
			}
			finally
			{
				app.ShowStatus(oldInfo);
			}

			return false;
		}

		/// <summary>
		/// Same sequence as SaveDocument, but calls SaveAs.
		/// </summary>
		public bool SaveDocumentAs(IDocument doc)
		{
			ProgressInfo oldInfo = null;

			try
			{
				oldInfo = app.ShowStatus(String.Format(StringResources.SavingDocument, doc.Title), 0);
				UpdateViews(doc);
				doc.SaveAs();
				return true;
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(StringResources.MsgErrorSavingDoc, ex);
			}
			finally
			{
				app.ShowStatus(oldInfo);
			}

			return false;
		}

		/// <summary>
		/// Works on a copy of the keys because CloseDocument removes entries. Stops at the first
		/// document that stays open. For example, with three documents, a cancel on the second one
		/// visited leaves the third untried and returns false.
		/// </summary>
		public bool CloseAllDocuments()
		{
			Guid[] keys = new Guid[documents.Keys.Count];
			documents.Keys.CopyTo(keys, 0);

			foreach (Guid key in keys)
			{
				CloseDocument(key);

				if (documents.ContainsKey(key))
					break;
			}

			return (documents.Count == 0);
		}

		/// <summary>
		/// Read-only users get no save prompt. Views are matched by the document they hold, not by
		/// type. If any view refuses to close, the views that did close stay removed and the
		/// document stays loaded.
		/// </summary>
		private void CloseDocument(IDocument doc)
		{
			if (!app.Perms.ReadOnly)
			{
				if (!PromptClosingDocument(doc))
				{
					return;
				}
			}

			bool remove = true;
			foreach (ViewListItem item in views.ToArray())
			{
				if (doc == item.View.Document)
				{
					// GC.GetTotalMemory(true) forces a full collection, so each view close here
					// triggers two collections for the trace lines.
					FWTrace.TraceTodo(String.Format("MemUsed = {0:#,#} vor view '{1}' schließen", GC.GetTotalMemory(true), item.View.ToString()));
					if (item.View.Close(doc))
					{
						views.Remove(item);	
					}
					else
					{
						remove = false;
					}
					FWTrace.TraceTodo(String.Format("MemUsed = {0:#,#} nach schließen", GC.GetTotalMemory(true)));
				}
			}

			if (remove)
			{
				// remove the active document
				if (activeDocument == doc)
				{
					SetActiveDocument(Guid.Empty);
				}

				documents.Remove(doc.Key);
			}
		}

		/// <summary>
		/// Looks for the entry holding both this document and this view. Returns false if the view
		/// refuses to close or if no such entry exists; the second case is traced.
		/// </summary>
		public bool CloseDocumentView(IDocument doc, IDocumentView view)
		{
			foreach (ViewListItem item in views.ToArray())
			{
				if ((doc == item.View.Document) && (view == item.View))
				{
					if (item.View.Close(doc))
					{
						views.Remove(item);
						return true;
					}
					else
					{
						return false;
					}
				}
			}

			FWTrace.TraceWarning("CloseDocumentView konnte keinen entsprechenden View finden!");
			return false;
		}

		public void CloseDocument(Guid key)
		{
			if (documents.ContainsKey(key))
			{
				CloseDocument(documents[key]);
			}
			else
			{
				FWTrace.TraceWarning("Es existiert kein Dokument mit der Guid: " + key.ToString());
			}
		}

		/// <summary>
		/// Returns whether closing may go ahead. An unmodified document passes. Yes proceeds only
		/// if the save succeeded, No discards the changes, and any other answer stops the close.
		/// </summary>
		private bool PromptClosingDocument(IDocument doc)
		{
			if (doc.IsModified)
			{
				DialogResult result = MellerenApplication.ShowYesNoCancelQuestion(
					String.Format(StringResources.MsgSaveOnClosing, doc.Title),
					MessageType.Warning,
					HelpId.NoHelpAvailiable);

				if (result == DialogResult.Yes)
				{
					return SaveDocument(doc);
				}
				else if (result == DialogResult.No)
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Throws ApplicationException when the template file cannot be turned into plant data.
		/// </summary>
		public void NewPlantDocument(string fileName)
		{
			PlantSystem ps = new PlantSystem(app.Perms);
			PlantDocumentData pdd = ps.GetPlantTemplate(fileName);
			if (pdd == null)
				throw new ApplicationException(String.Format(StringResources.ExPlantTemplateNotLoaded, fileName));

			NewPlantDocument(pdd);
		}

		public void NewPlantDocument()
		{
			NewPlantDocument(Settings.Default.DefaultPlantTemplatePath);
		}

		/// <summary>
		/// The document is saved to the configured default data source before it is registered. It
		/// goes through AddDocument, which throws if the key is already loaded.
		/// </summary>
		public void NewPlantDocument(PlantDocumentData template)
		{
			UiPlantDocument doc = new UiPlantDocument();
			doc.LoadDefaults(template);

			// The stored plant Guid is the document's own key, so the saved plant and the open
			// document share one identifier.
			doc.SourcePath.PlantGuid = doc.Key;
			doc.SourcePath.SourceType = Settings.Default.DefDataSourceType;
			doc.SourcePath.Connection = Settings.Default.ConnectionString;

			doc.Save();
			doc.SaveRecordedValues(); // must be done after the document has been saved

			AddDocument(doc);
			((IDocument)doc).OpenDefaultView();
		}

		/// <summary>
		/// Returns null for any other type, and the open paths then return null without a message.
		/// </summary>
		private IDocument CreateDocument(DocumentType docType)
		{
			if (docType == DocumentType.Plant)
			{
				return new UiPlantDocument();
			}
			else if (docType == DocumentType.Report)
			{
				return new UiReportDocument();
			}
			else
			{
				return null;
			}
		}
	}
}
