/*
 * Runs diagram commands against one visual object held in m_Object, which stays null until
 * something assigns it. CanExecute screens the object, and Execute branches on the command ID.
 * Execute either applies the style or rotation value passed as param, or calls a method or editor
 * on the object. It then refreshes the diagram panel and raises the executed notification.
 * GetMenuItems builds the submenu entries for the style and rotation commands and checks the entry
 * matching the object's current value. GetVisualObjectCommands creates one command instance per
 * supported ID.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using ZenlaRen.UIControls;
using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.UIControls.Menus;
using ZenlaRen.Graphics2D;
using ZenlaRen.Diagram.Connectors;
using ZenlaRen.Diagram.Links;
using ZenlaRen.Diagram.Menus;
using ZenlaRen.Diagram.WinForm;

namespace ZenlaRen.Diagram.Commands
{
	/// <summary>
	/// Summary description for NVisualObjectCommand.
	/// </summary>
	#region internal class NVisualObjectCommand
	[Serializable]
	internal class NVisualObjectCommand : ZenlaRenCommand
	{
		#region Members

		/// <summary>
		/// The target object is skipped during serialization, so a deserialized command holds null
		/// here and CanExecute reports false until a new object is assigned.
		/// </summary>
		[NonSerialized()] internal NVisualObject m_Object;

		#endregion

		#region Constructor
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="type">The type of the command</param>
		internal NVisualObjectCommand(NCommandType type) : base(type)
		{
			// Marks the command as scoped to a single visual object rather than the wider range
			// kinds the base class tracks.
			m_CommandRange = CommandRange.VisualObject;
		}

		#endregion

		#region Methods

		#region Command Methods

		/// <summary>
		/// Returns true if command can be executed.
		/// </summary>
		/// <returns></returns>
		#region Overrides
		public override bool CanExecute()
		{
			if (!base.CanExecute())
			{
				return false;
			}
			// With no target object, every command ID is disabled.
			if (m_Object == null)
				return false;
			switch (m_CommandID)
			{
					//the following commands only apply to line links.
					case (int)CommandID.ID_REROUTE:
					// Both case labels share this check, so reroute and reverse are disabled
					// unless the target is a line link; every other ID passes through to true.
					case (int)CommandID.ID_REVERSE:
						if (!(m_Object is NLineLink))
							return false;
						break;
			}
			return true;
		}

		/// <summary>
		/// Checked returns true if the command is checked.
		/// </summary>
		/// <returns></returns>
		public override bool IsChecked()
		{
			// Every branch returns false, so these commands never report a checked state
			// themselves; the check marks shown in submenus are set in GetMenuItems instead.
			switch (m_CommandID)
			{
				case (int)CommandID.ID_SHAPE_STYLE:
					return false;
				case (int)CommandID.ID_LINK_STYLE:
					return false;
				default:
					return false;
			}
		}

		public override bool Execute(object param)
		{
			// The suspension flag is tested before CanExecute, so a suspended command returns
			// false without evaluating the object.
			if (m_bSuspendExecute)
				return false;
			if (!CanExecute())
				return false;
			switch (m_CommandID)
			{
				case (int)CommandID.ID_SHAPE_STYLE:
					// The style and rotation cases need a value; a null param returns false before
					// the refresh and the executed notification. The direct casts assume m_Object
					// is the node, link or connector type matching the command ID.
					if (param == null)
						return false;
					((NShapeNode)m_Object).Style = (ShapeStyle)param;
					break;
				case (int)CommandID.ID_LINK_STYLE:
					if (param == null)
						return false;
					((NLineLink)m_Object).Style = (LineLinkStyle)param;
					break;
				case (int)CommandID.ID_CONNECTOR_STYLE:
					if (param == null)
						return false;
					((NConnector)m_Object).Style = (ConnectorStyle)param;
					break;
				case (int)CommandID.ID_ROTATION:
					if (param == null)
						return false;
					((NShapeNode)m_Object).Rotation = (ShapeRotation)param;
					break;
				case (int)CommandID.ID_PROPERTIES:
					// This case returns early, so showing the properties editor skips the panel
					// refresh and the executed notification that the other cases reach.
					m_Object.ShowEditor();
					return true;
				case (int)CommandID.ID_REROUTE:
					if (m_Object is NLineLink)
					{
						((NLineLink)m_Object).Reroute();
					}
					break;
				case (int)CommandID.ID_REVERSE:
					if (m_Object is NLineLink)
					{
						((NLineLink)m_Object).Reverse();
					}
					break;
				case (int)CommandID.ID_BRING_TO_FRONT:
					if (m_Object is NZOrderVisualObject)
					{
						((NZOrderVisualObject)m_Object).BringToFront();
					}
					break;
				case (int)CommandID.ID_SEND_TO_BACK:
					if (m_Object is NZOrderVisualObject)
					{
						((NZOrderVisualObject)m_Object).SendToBack();
					}
					break;
				case (int)CommandID.ID_FILL_EFFECT:
					if (m_Object is NShapeNode)
					{
						((NShapeNode)m_Object).FillEffect.ShowEditor(System.Windows.Forms.FormStartPosition.CenterParent,Point.Empty);
					}
					// The shape and connector checks are independent, so an object that is neither
					// opens no editor but still reaches the refresh below.
					if (m_Object is NConnector)
					{
						((NConnector)m_Object).FillEffect.ShowEditor(System.Windows.Forms.FormStartPosition.CenterParent,Point.Empty);
					}
					break;
				case (int)CommandID.ID_LINE_PROPERTIES:
					if (m_Object is NShapeNode)
					{
						((NShapeNode)m_Object).Border.ShowEditor(System.Windows.Forms.FormStartPosition.CenterParent,Point.Empty);
					}
					if (m_Object is NConnector)
					{
						((NConnector)m_Object).Border.ShowEditor(System.Windows.Forms.FormStartPosition.CenterParent,Point.Empty);
					}
					if (m_Object is NLineLink)
					{
						((NLineLink)m_Object).LineProps.ShowEditor(System.Windows.Forms.FormStartPosition.CenterParent,Point.Empty);
					}
					break;
				case (int)CommandID.ID_SHADOW:
					if (m_Object is NShapeNode)
					{
						((NShapeNode)m_Object).Shadow.ShowEditor(System.Windows.Forms.FormStartPosition.CenterParent,Point.Empty);
					}
					if (m_Object is NLineLink)
					{
						((NLineLink)m_Object).Shadow.ShowEditor(System.Windows.Forms.FormStartPosition.CenterParent,Point.Empty);
					}
					break;
			}
			// Runs for every case that breaks out of the switch, including unknown IDs, which
			// therefore return true without changing anything.
			m_Control.m_DiagramPanel.Refresh();
			OnCommandExecuted();
			return true;
		}

		#endregion
		
		#endregion

		#region Other methods and functions

		internal ArrayList GetMenuItems()
		{
			// IDs other than the three styles and rotation return this list empty.
			ArrayList arrMenuItems = new ArrayList();
			switch (m_CommandID)
			{
				case (int)CommandID.ID_SHAPE_STYLE:
				{
					// A new collection is created on each call, so every menu built gets fresh
					// item instances tied to this command and the control's status bar.
					foreach (NShapeMenuItem item in new NShapeMenuItemCollection())
					{
						item.Command = this;
						item.StatusBar = m_Control.m_StatusBar;
						arrMenuItems.Add(item);
						// The item whose Param equals the node's current style is checked; the
						// others keep the collection's default state.
						if (((NShapeNode)m_Object).Style == (ShapeStyle)item.Param)
							item.Checked = true;
					}
				}
				break;
				case (int)CommandID.ID_LINK_STYLE:
				{
					foreach (NLinkMenuItem item in new NLinkMenuItemCollection())
					{
						item.Command = this;
						item.StatusBar = m_Control.m_StatusBar;
						arrMenuItems.Add(item);
						if (((NLineLink)m_Object).Style == (LineLinkStyle)item.Param)
							item.Checked = true;
					}
				}
				break;
				case (int)CommandID.ID_CONNECTOR_STYLE:
				{
					foreach (NConnectorMenuItem item in new NConnectorMenuItemCollection())
					{
						item.Command = this;
						item.StatusBar = m_Control.m_StatusBar;
						arrMenuItems.Add(item);
						if (((NConnector)m_Object).Style == (ConnectorStyle)item.Param)
							item.Checked = true;
					}
				}
				break;
				case (int)CommandID.ID_ROTATION:
					// Rotation has no owner-draw collection, so its four entries are plain text
					// items built here, each carrying the rotation value in Param.
					NOwnerDrawMenuItem item1 = new NOwnerDrawMenuItem("0 Degrees");
					item1.Command = this;
					item1.Param = ShapeRotation.Rotate0;
					arrMenuItems.Add(item1);
					item1 = new NOwnerDrawMenuItem("90 Degrees");
					item1.Command = this;
					item1.Param = ShapeRotation.Rotate90;
					arrMenuItems.Add(item1);
					item1 = new NOwnerDrawMenuItem("180 Degrees");
					item1.Command = this;
					item1.Param = ShapeRotation.Rotate180;
					arrMenuItems.Add(item1);
					item1 = new NOwnerDrawMenuItem("270 Degrees");
					item1.Command = this;
					item1.Param = ShapeRotation.Rotate270;
					arrMenuItems.Add(item1);
					//determine which of the menu item 
					//is to be checked and check it.
					foreach (NOwnerDrawMenuItem item2 in arrMenuItems)
					{
						ShapeRotation param = (ShapeRotation)item2.Param;
						item2.Checked = (((NShapeNode)m_Object).Rotation == param);
					}
					break;
			}
			return arrMenuItems;
		}

		#endregion

		#endregion

		/// <summary>
		/// Returns a new set of twelve commands on each call; none has a target object yet, so each
		/// stays disabled until m_Object is set.
		/// </summary>
		internal static ArrayList GetVisualObjectCommands()
		{
			ArrayList list = new ArrayList();
			NVisualObjectCommand cmd;

			// The three style commands and rotation use the Check type, matching the commands that
			// provide checked submenu items.
			cmd = new NVisualObjectCommand(NCommandType.Check);
			cmd.ID = (int)CommandID.ID_SHAPE_STYLE;
			cmd.Description = "Shape Style";
			list.Add(cmd);

			cmd = new NVisualObjectCommand(NCommandType.Check);
			cmd.ID = (int)CommandID.ID_LINK_STYLE;
			cmd.Description = "Link Style";
			list.Add(cmd);

			cmd = new NVisualObjectCommand(NCommandType.Check);
			cmd.ID = (int)CommandID.ID_CONNECTOR_STYLE;
			cmd.Description = "Connector Style";
			list.Add(cmd);

			cmd = new NVisualObjectCommand(NCommandType.Normal);
			cmd.ID = (int)CommandID.ID_BRING_TO_FRONT;
			cmd.Description = "Bring to Front";
			// Image indexes select toolbar or menu images from a list owned elsewhere; commands
			// without one keep the base default.
			cmd.ImageIndex = 2;
			list.Add(cmd);

			cmd = new NVisualObjectCommand(NCommandType.Normal);
			cmd.ID = (int)CommandID.ID_SEND_TO_BACK;
			cmd.ImageIndex = 3;
			cmd.Description = "Send to Back";
			list.Add(cmd);

			cmd = new NVisualObjectCommand(NCommandType.Normal);
			cmd.ID = (int)CommandID.ID_PROPERTIES;
			cmd.ImageIndex = 1;
			cmd.Description = "Properties";
			list.Add(cmd);

			cmd = new NVisualObjectCommand(NCommandType.Normal);
			cmd.ID = (int)CommandID.ID_REROUTE;
			cmd.Description = "Reroute";
			list.Add(cmd);

			cmd = new NVisualObjectCommand(NCommandType.Normal);
			cmd.ID = (int)CommandID.ID_REVERSE;
			cmd.Description = "Reverse";
			list.Add(cmd);

			cmd = new NVisualObjectCommand(NCommandType.Check);
			cmd.ID = (int)CommandID.ID_ROTATION;
			cmd.Description = "Rotation";
			list.Add(cmd);

			cmd = new NVisualObjectCommand(NCommandType.Normal);
			cmd.ID = (int)CommandID.ID_FILL_EFFECT;
			cmd.ImageIndex = 4;
			cmd.Description = "Fill Effect...";
			// Fill Effect is bound to Ctrl+Alt+F and Line Properties to Ctrl+Alt+L; the other
			// commands have no shortcut.
			cmd.Shortcut = new NShortcut(Keys.F, Keys.Control | Keys.Alt);
			list.Add(cmd);

			cmd = new NVisualObjectCommand(NCommandType.Normal);
			cmd.ID = (int)CommandID.ID_LINE_PROPERTIES;
			cmd.ImageIndex = 5;
			cmd.Description = "Line Properties...";
			cmd.Shortcut = new NShortcut(Keys.L, Keys.Control | Keys.Alt);
			list.Add(cmd);

			cmd = new NVisualObjectCommand(NCommandType.Normal);
			cmd.ID = (int)CommandID.ID_SHADOW;
			cmd.ImageIndex = 6;
			cmd.Description = "Shadow...";
			list.Add(cmd);

			return list;
		}
	}
	#endregion
}
