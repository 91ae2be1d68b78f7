/*
 * Serves as the base class for the diagram commands. It caches references, taken from a bound
 * control, to the objects a command acts on, and it gates execution on a numeric ID range chosen
 * by the subclass. BindToControl must run before a command can execute, since CanExecute refuses
 * while no document is bound; binding null undoes this. CreateMenuItem turns a command into a menu
 * item using the same checks.
 */
using System;
using System.Windows.Forms;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.UIControls.Menus;
using ZenlaRen.Diagram.WinForm;

namespace ZenlaRen.Diagram.Commands
{
	[Serializable]
	internal class ZenlaRenCommand : NCommand
	{
		/// <summary>
		/// Every reference is marked NonSerialized, so a deserialized command carries none of them
		/// and stays disabled until it is bound again.
		/// </summary>
		[NonSerialized]
		internal ZenlaRenCommandManager m_Manager;

		[NonSerialized]
		internal ZenlaRenControl m_Control;

		[NonSerialized]
		internal ZenlaRenPanel m_DiagramPanel;

		[NonSerialized]
		internal NDocumentManager m_DocumentManager;

		[NonSerialized]
		internal NWinFormDocument m_Document;

		[NonSerialized]
		internal NView	m_View;

		[NonSerialized]
		internal NGrid	m_Grid;

        [NonSerialized]
        internal NPage m_Page;
     
        [NonSerialized]
        internal CommandRange m_CommandRange;

        internal ZenlaRenCommand(NCommandType type) : base(type)
        {
        }
        
        /// <summary>
        /// Resolves everything from control.DiagramPanel: its DocumentManager, that manager's
        /// WinFormDocument, and the document's view, grid and page. The references are captured
        /// once, so they do not follow a later change of document until BindToControl runs again.
        /// </summary>
        public void BindToControl( ZenlaRenControl control )
        {
            // Null clears every reference, which makes CanExecute return false through the
            // m_Document check.
            if ( control == null )
            {
                m_Control = null;
				m_DocumentManager = null;
                m_DiagramPanel	= null;
                m_Document      = null;
                m_View          = null;
		        m_Grid	        = null;
				m_Page			= null;
                return;
            }

            m_Control       = control;
			m_DocumentManager = control.DiagramPanel.DocumentManager;
            m_DiagramPanel	= control.DiagramPanel;
            m_Document      = m_DocumentManager.WinFormDocument;
            m_View          = m_Document.View;
            m_Grid			= m_Document.Grid;
			m_Page			= m_Document.Page;
        }

		public bool IsCommandInRange()
		{
			// Each range owns a block of 100 IDs, with Document at 1000–1099. For example, a Grid
			// command with ID 250 passes, while the same command with ID 1050 fails. An
			// unrecognised range accepts nothing.
			switch ( m_CommandRange )
			{
				case CommandRange.Standard:		return ( m_CommandID >= 100 && m_CommandID <= 199 );
				case CommandRange.Grid:			return ( m_CommandID >= 200 && m_CommandID <= 299 );
				case CommandRange.Layout:		return ( m_CommandID >= 300 && m_CommandID <= 399 );
				case CommandRange.View:			return ( m_CommandID >= 400 && m_CommandID <= 499 );
				case CommandRange.VisualObject:	return ( m_CommandID >= 500 && m_CommandID <= 599 );
				case CommandRange.Interactivity: return ( m_CommandID >= 600 && m_CommandID <= 699 );
				case CommandRange.Tools:		return ( m_CommandID >= 700 && m_CommandID <= 799 );
				case CommandRange.Page:			return ( m_CommandID >= 800 && m_CommandID <= 899 );
				case CommandRange.Help:			return ( m_CommandID >= 900 && m_CommandID <= 999 );
				case CommandRange.Document:		return ( m_CommandID >= 1000 && m_CommandID <= 1099 );
			}
			return false;
		}

		public override bool CanExecute()
		{
			// The checks run in order: base conditions, then the ID range, then a bound document.
			// Subclasses add their own checks on top.
			if ( !base.CanExecute() )
				return false;

			// Do not execute outside its range
			if ( !IsCommandInRange() )
				return false;

			if ( m_Document == null )
				return false;

			return true;
		}
   
		public NOwnerDrawMenuItem CreateMenuItem()
		{
            // Enabled and Checked are read once here, so the item reflects the command's state at
            // the time it is created.
            NOwnerDrawMenuItem item = new NOwnerDrawMenuItem( m_Description );
            item.Command	= this;
            item.Enabled	= CanExecute();
            item.Checked	= IsChecked();
            return item;
		}
	}
}
