using System;
using System.ComponentModel;

using System.Windows.Forms;

namespace ZenlaRen.UIControls.CommandBars
{
	/// <summary>
	///  Represents a command with a unique identifier used for associating a user interface (UI) element, such as a ToolBarButton, MenuItem, or PopupItem, with an executable task. 
	/// </summary>
	[Serializable]
	public class NCommand 
	{
		#region Events
		
		/// <summary>
		/// Occurs when the command is changed. Typically this would marks the moment where the NCommandButton control association is to be done.
		/// </summary>
		public event EventHandler UpdateCommand;

		/// <summary>
		/// Occurs when the command has been executed. 
		/// </summary>
		public event EventHandler CommandExecuted;
		
		#endregion
		
		#region Methods

		/// <summary>
		/// Fires the UpdateCommand event.
		/// </summary>
		protected virtual void OnUpdateCommand()
		{
			if(UpdateCommand != null)
				UpdateCommand(this, new EventArgs());
		}

		/// <summary>
		/// Fires the CommandExecuted event.
		/// </summary>
		protected virtual void OnCommandExecuted()
		{
			if(CommandExecuted != null)
				CommandExecuted(this, new EventArgs());
		}

		/// <summary>
		/// Query the command if it can be executed. 
		/// </summary>
		/// <returns></returns>
		public virtual bool CanExecute()
		{
			// The base command is always executable; derived classes override this to disable it.
			return true;
		}

		/// <summary>
		/// Executes the command. The base implementation does nothing and returns false.
		/// </summary>
		/// <param name="param"></param>
		public virtual bool Execute(object param)
		{
			// Derived classes override this; the base reports false.
			return false;
		}

		/// <summary>
		/// Determines if user has checked the command.
		/// </summary>
		/// <returns></returns>
		public virtual bool IsChecked()
		{
			return false;
		}

		/// <summary>
		/// This method is used in cases where the command is used to show a pop up window. 
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual NPopupWindow GetDropMenu()
		{
			return null;
		}

		/// <summary>
		/// Returns control set in NCommand.
		/// </summary>
		/// <returns></returns>
		public virtual Control GetCommandControl()
		{
			return null;
		}

		/// <summary>
		/// Updates the control of specified command.
		/// </summary>
		/// <param name="ctrl"></param>
		public virtual void UpdateControl(Control ctrl)
		{
		}
		#endregion

		#region Initiallisation

		/// <summary>
		/// Initializes the object with its default values.
		/// </summary>
		protected virtual void InitDefault()
		{
			// -1 selects no image from the ImageList.
			m_iImageIndex					= -1;
			m_ImageList						= null;

			m_CommandID						= 0;
			m_ToolTipText					= string.Empty;

			// Until Description is set, both ToString and Tooltip return this text.
			m_Description					= "Default Description";
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Constructs an instance of the NCommand and sets its CommandType, which is read only later.
		/// </summary>
		/// <param name="type"></param>
		public NCommand(NCommandType type)
		{
			// set the full command type
			m_CommandType					= type;
			// InitDefault leaves m_CommandType alone, so the type assigned here is kept.
			InitDefault();
		}

		/// <summary>
		/// Constructs an instance of the NCommand.
		/// </summary>
		public NCommand()
		{
			// CommandType stays at its default value.
			InitDefault();
		}

		/// <summary>
		/// Constructs an instance of the NCommand using supplied comm parameter.
		/// </summary>
		/// <param name="comm"></param>
		public NCommand(NCommand comm)
		{
			// InitDefault is not called here. The same NShortcut and ImageList objects are
			// assigned rather than copied, Tag is not copied, and no UpdateCommand is raised.
			m_CommandID						= comm.ID;

			m_Shortcut						= comm.Shortcut;

			m_iImageIndex					= comm.ImageIndex;
			m_ImageList						= comm.ImageList;

			m_CommandType					= comm.CommandType;

			// Tooltip is the composed text, so when the source has a shortcut, the description is
			// followed by the shortcut in parentheses.
			m_ToolTipText					= comm.Tooltip;
			m_Description					= comm.Description;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Overrides System.Object's Tostring method. Returns the description.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{		
			return m_Description;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the Tag of the command.
		/// </summary>
		public object Tag
		{
			get
			{
				return m_Tag;
			}
			set
			{
				m_Tag = value;
			}
		}

		/// <summary>
		/// Gets or sets the ImageIndex of the command icon.
		/// </summary>
		public int ImageIndex
		{
			get
			{
				return m_iImageIndex;
			}
			set
			{
				m_iImageIndex				= value;

				// Image changes raise UpdateCommand so bound controls can refresh; the ID,
				// Shortcut and Description setters raise nothing.
				OnUpdateCommand();
			}
		}

		/// <summary>
		/// Gets or sets the ImageList object associated with this command.
		/// </summary>
		public ImageList ImageList
		{
			get
			{
				return m_ImageList;
			}
			set
			{
				m_ImageList					= value;

				OnUpdateCommand();
			}
		}

		/// <summary>
		/// Retrieves the tooltiptext for this command.
		/// </summary>
		public string Tooltip
		{
			get
			{
				// With a shortcut, its text is appended in parentheses with no space, e.g. "Save"
				// becomes "Save(" + shortcut + ")".
				if(m_Shortcut == null)
					return m_Description;

				return m_Description + "(" + m_Shortcut.ToString() + ")";
			}
		}

		/// <summary>
		/// Gets or set the CommandID for this command. 
		/// </summary>
		public int ID
		{
			get
			{
				return m_CommandID;
			}
			set
			{
				m_CommandID					= value;
			}
		}

		/// <summary>
		/// Gets or sets the NShortcut object associated with this command.
		/// </summary>
		public NShortcut Shortcut
		{
			get
			{
				return m_Shortcut;
			}
			set
			{
				m_Shortcut					= value;
			}
		}

		/// <summary>
		/// Gets or sets the description for the command.
		/// </summary>
		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description				= value;
			}
		}

		/// <summary>
		/// Gets the type of the command.
		/// </summary>
		public NCommandType CommandType
		{
			get
			{
				return m_CommandType;
			}
		}
		#endregion

		#region Fields

		/// <summary>
		/// Specifies the unique ID of this command.
		/// </summary>
		protected int m_CommandID;

		/// <summary>
		///  Specifies the shortcut to the command.
		/// </summary>
		protected NShortcut m_Shortcut;

		/// <summary>
		/// Specifies the ImageIndex to use with the ImageList. The CommandButton will need the same ImageIndex.
		/// </summary>
		protected int m_iImageIndex;

		/// <summary>
		/// Specifies the image list used with this command.
		/// </summary>
		[NonSerialized]
		protected ImageList m_ImageList;

		/// <summary>
		/// Specifies the used tooltiptext. By default the m_Description is used.
		/// </summary>
		protected string m_ToolTipText;

		/// <summary>
		/// Decription text used in items like Popups, ToolBarButton or Popup Menu Items.
		/// </summary>
		protected string m_Description;
		
		/// <summary>
		/// Command type. Specifies what type of command this instance brings.
		/// </summary>
		[NonSerialized]
		protected NCommandType m_CommandType;

		/// <summary>
		/// Used internally to suspend execution of commands.
		/// </summary>
		[NonSerialized]
		protected bool m_bSuspendExecute;

		/// <summary>
		/// Used to tag useful extra information.
		/// </summary>
		[NonSerialized]
		protected object m_Tag;
		
		#endregion
	}
}
