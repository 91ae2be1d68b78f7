/*
 * Exposes document-level settings as commands: three check buttons that each select one bounds
 * mode, two check buttons that toggle whether nodes and links may lie outside the document, and a
 * plain command that opens the background editor. GetDocumentCommands builds the set. Each
 * instance must first be bound through the inherited BindToControl so that m_Document and
 * m_DiagramPanel are set. After that, IsChecked reflects the bound document's settings and Execute
 * changes them.
 */
using System;
using System.Collections;
using System.Drawing;
using ZenlaRen.Graphics2D;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.Diagram.WinForm;

namespace ZenlaRen.Diagram.Commands
{
	[Serializable]
	internal class NDocumentCommand : ZenlaRenCommand
	{
		/// <summary>
		/// Puts the command in the Document range, so the inherited CanExecute accepts it only when
		/// its ID lies in the 1000–1099 block.
		/// </summary>
		internal NDocumentCommand( NCommandType type ): base(type)
		{
            m_CommandRange = CommandRange.Document;
		}

		public override bool IsChecked()
		{
			// Returns false whenever the command cannot run, so an unbound command never shows as
			// checked. The three bounds tests all compare the same BoundsMode, so at most one of
			// them is checked at a time.
			if ( !CanExecute() )
				return false;

			switch ( m_CommandID )
			{
				case (int)CommandID.ID_DOCUMENT_AUTOBOUNDS_INFLATE:	return m_Document.BoundsMode == DocumentBoundsMode.Inflate;
				case (int)CommandID.ID_DOCUMENT_AUTOBOUNDS_EXACT:	return m_Document.BoundsMode == DocumentBoundsMode.Exact;
				case (int)CommandID.ID_DOCUMENT_AUTOBOUNDS_CUSTOM:	return m_Document.BoundsMode == DocumentBoundsMode.Custom;
				case (int)CommandID.ID_DOCUMENT_NODES_OUTSIDE:		return m_Document.AllowOutsideNodes;
				case (int)CommandID.ID_DOCUMENT_LINKS_OUTSIDE:		return m_Document.AllowOutsideLinks;
			}
			return false;
		}

		public override bool Execute( Object param )
		{
			if ( !CanExecute() )
				return false;

			switch ( m_CommandID )
			{
				case (int)CommandID.ID_DOCUMENT_AUTOBOUNDS_INFLATE:
					m_Document.BoundsMode = DocumentBoundsMode.Inflate;
					break;
				case (int)CommandID.ID_DOCUMENT_AUTOBOUNDS_EXACT:
					m_Document.BoundsMode = DocumentBoundsMode.Exact;
					break;
				case (int)CommandID.ID_DOCUMENT_AUTOBOUNDS_CUSTOM:
					m_Document.BoundsMode = DocumentBoundsMode.Custom;
					break;
				case (int)CommandID.ID_DOCUMENT_BACKGROUND:
					m_Document.Background.ShowEditor( System.Windows.Forms.FormStartPosition.CenterParent, Point.Empty );
					break;
				case (int)CommandID.ID_DOCUMENT_NODES_OUTSIDE:
					// Flips the flag: IsChecked returns the current value, so true becomes false
					// and false becomes true.
					m_Document.AllowOutsideNodes = !IsChecked();
					break;
				case (int)CommandID.ID_DOCUMENT_LINKS_OUTSIDE:
					m_Document.AllowOutsideLinks = !IsChecked();
					break;
			}
			// Runs for every ID that passes CanExecute, including the background case after its
			// editor call returns, so the panel repaints with the new settings before listeners
			// are notified.
			m_DiagramPanel.Refresh();
			OnCommandExecuted();
			return true;
		}

		internal static ArrayList GetDocumentCommands()
		{
			ArrayList commands = new ArrayList();

			// The bounds and outside-object commands are CheckButton types, so their check state
			// comes from IsChecked. The background entry below is a plain Command because it only
			// opens an editor.
			NDocumentCommand cmdCustom = new NDocumentCommand ( NCommandType.CheckButton );
			cmdCustom.Description	= "Document Bounds - Custom";
			cmdCustom.ID			= (int)CommandID.ID_DOCUMENT_AUTOBOUNDS_CUSTOM;
			cmdCustom.ImageIndex	= 4;
			commands.Add( cmdCustom );

			NDocumentCommand cmdAutoInflate = new NDocumentCommand ( NCommandType.CheckButton );
			cmdAutoInflate.Description	= "Document Bounds - Inflate Fit";
			cmdAutoInflate.ID			= (int)CommandID.ID_DOCUMENT_AUTOBOUNDS_INFLATE;
			cmdAutoInflate.ImageIndex	= 2;
			commands.Add( cmdAutoInflate );
			
			NDocumentCommand cmdAutoExact = new NDocumentCommand ( NCommandType.CheckButton );
			cmdAutoExact.Description	= "Document Bounds - Exact Fit";
			cmdAutoExact.ID				= (int)CommandID.ID_DOCUMENT_AUTOBOUNDS_EXACT;
			cmdAutoExact.ImageIndex		= 3;
			commands.Add( cmdAutoExact );

			NDocumentCommand cmdNodesOutside = new NDocumentCommand ( NCommandType.CheckButton );
			cmdNodesOutside.Description	= "Allow Outside Nodes";
			cmdNodesOutside.ID			= (int)CommandID.ID_DOCUMENT_NODES_OUTSIDE;
			cmdNodesOutside.ImageIndex	= 6;
			commands.Add( cmdNodesOutside );

			NDocumentCommand cmdLinksOutside = new NDocumentCommand ( NCommandType.CheckButton );
			cmdLinksOutside.Description	= "Allow Outside Links";
			cmdLinksOutside.ID			= (int)CommandID.ID_DOCUMENT_LINKS_OUTSIDE;
			cmdLinksOutside.ImageIndex	= 7;
			commands.Add( cmdLinksOutside );

			NDocumentCommand cmdBackground = new NDocumentCommand ( NCommandType.Command );
			cmdBackground.Description	= "Document Background";
			cmdBackground.ID			= (int)CommandID.ID_DOCUMENT_BACKGROUND;
			cmdBackground.ImageIndex	= 18;
			commands.Add( cmdBackground );

			return commands;
		}
	}
}
