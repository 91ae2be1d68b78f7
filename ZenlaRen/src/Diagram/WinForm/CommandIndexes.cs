using System;

namespace ZenlaRen.Diagram.WinForm
{
	#region Command indexes
	// Positions of the commands in the manager's command arrays. Each enum follows the order in
	// which the Get*Commands factory of its range adds the commands, since the menus and toolbars
	// index the arrays with these values.

	/// <summary>Index into m_arrStandardCommands (NStandardCommand.GetStandardCommands).</summary>
	internal enum ENStandardCommand
	{
		enscNew,
		enscOpen,
		enscSave,
		enscCut,
		enscCopy,
		enscPaste,
		enscDelete,
		enscUndo,
		enscRedo,
		enscPrintPreview,
		enscDiagramOptions
	}

	/// <summary>Index into m_arrViewCommands (NViewCommand.GetViewCommands).</summary>
	internal enum ENViewCommand
	{
		envcRulers,
		envcStatusBar,
		envcNormalView,
		envcPageView,
		envcZoomIn,
		envcZoomOut,
		envcZoom,
		envcZoomActual,
		envcZoomToFit,
		envcZoomToRect
	}

	/// <summary>Index into m_arrGridCommands (NGridCommand.GetGridCommands).</summary>
	internal enum ENGridCommand
	{
		engcShow,
		engcShowOrigin,
		engcSnap,
		engcStyle,
		engcMajorPenColor,
		engcMajorPenStyle,
		engcEditMajorLines,
		engcEditMinorLines,
		engcEditHorStripes,
		engcEditVerStripes
	}

	/// <summary>Index into m_arrPageCommands (NPageCommand.GetPageCommands).</summary>
	internal enum ENPageCommand
	{
		enpcPageMode,
		enpcFitStrategy,
		enpcDocAlign,
		enpcFillEffect,
		enpcBorder
	}

	/// <summary>Index into m_arrDocumentCommands (NDocumentCommand.GetDocumentCommands).</summary>
	internal enum ENDocumentCommand
	{
		endcBoundsCustom,
		endcBoundsInflate,
		endcBoundsExact,
		endcOutsideNodes,
		endcOutsideLinks,
		endcBackground
	}

	/// <summary>Index into m_arrInteractivityCommands (NInteractivityCommand.GetInteractivityCommands).</summary>
	internal enum ENInteractivityCommand
	{
		enicmSelector,
		enicmPointer,
		enicmShapeTool,
		enicmLinkTool,
		enicmFlowDiagramTool,
		enicmSelectAll,
		enicmFlowTool
	}

	/// <summary>Index into m_arrToolsCommands (NToolsCommand.GetToolsCommands).</summary>
	internal enum ENToolsCommand
	{
		etcTreeLayout,
		etcDirectLayout,
		etcWizard,
		etcExportImage
	}
	#endregion

	#region Image indexes

	/// <summary>Image positions in the standard strip (standard.bmp).</summary>
	internal enum StandardImage
	{
		New,
		Open,
		Save,
		Cut,
		Copy,
		Paste,
		Delete,
		Undo,
		Redo,
		PrintPreview,
		Options
	}

	/// <summary>Image positions of the layout commands in the tools strip (tools.bmp). The strip
	/// also holds the document commands (2, 3, 4, 6, 7, 18), the wizard (5) and image export (14).</summary>
	internal enum DiagramToolsImage
	{
		TreeTB = 8,
		TreeBT = 9,
		TreeLR = 10,
		TreeRL = 11,
		TreeCont = 12,
		TreeExpl = 13,
		Direction = 15
	}
	#endregion
}
