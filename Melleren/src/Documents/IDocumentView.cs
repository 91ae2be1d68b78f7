/*
 * Contract for a view of a document: event subscription, updating and closing the document, plus
 * paired Can and Do methods for undo, clipboard, printing and Excel export.
 */
namespace Melleren.Documents
{
	internal interface IDocumentView
	{
		void SubscribeEvents(IDocument doc);
		void UnsubscribeEvents(IDocument doc);
		bool UpdateDocument(IDocument doc);
		bool Close(IDocument doc);

		IDocument Document { get; }

		bool CanUndo();
		void Undo();

		bool CanRedo();
		void Redo();

		bool CanCut();
		void Cut();

		bool CanCopy();
		void Copy();

		bool CanPaste();
		void Paste();

		bool CanPrint();
		void Print();

		bool CanExportToExcel();
		void ExportToExcel();
	}
}
