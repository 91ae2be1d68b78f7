/*
 * Builds the tools-range commands: tree layout, symmetrical (force-directed) layout, the wizard
 * and image export. The two layout commands are drop commands. Their drop menus list the layout
 * variants, and each item carries an enum value as Param and points back at this command. When
 * Execute gets a null param, it reuses the last variant stored. That last choice lives in two
 * per-instance fields, and for the tree layout it also sets the button image. After each action,
 * Execute refreshes the diagram panel and calls OnCommandExecuted.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ZenlaRen.Diagram.Format;
using ZenlaRen.Diagram.VisualInterface;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Graphics2D;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram.Commands
{
	[Serializable]
	internal class NToolsCommand : ZenlaRenCommand
	{
		/// <summary>
		/// Holds the tree layout used when Execute receives a null param, and is replaced whenever
		/// a param is supplied. It is marked NonSerialized, so it is not written when the command
		/// is serialized.
		/// </summary>
		[NonSerialized]
		internal PredefinedTreeLayoutType m_DefTreeType;
		/// <summary>
		/// Plays the same role for the symmetrical layout: the force-directed variant used when no
		/// param is given.
		/// </summary>
		[NonSerialized]
		internal ForceDirectedLayoutRealization m_DefLayoutType;

		//CTOR

		internal NToolsCommand (NCommandType type) : base(type)
		{
			this.m_CommandRange = CommandRange.Tools;
			// This default matches the TreeTB image given to the tree command in GetToolsCommands.
			this.m_DefTreeType = PredefinedTreeLayoutType.TopBottomAlignmentLayout;
			this.m_DefLayoutType = ForceDirectedLayoutRealization.Standard;
		}

		//INTERFACE

		public override bool CanExecute ()
		{
			if (!base.CanExecute ())
				return false;

			switch (this.m_CommandID)
			{
				case (int) CommandID.ID_TREE_LAYOUT:
				case (int) CommandID.ID_DIRECT_LAYOUT:
					// Both layouts need at least two nodes; with zero or one node the command is
					// disabled.
					return ((NDocument)m_Document).GetObjects (VisualObjectMask.Node).Count > 1;
			}

			return true;
		}

		public override bool IsChecked ()
		{
			return false;
		}

		public override bool Execute (object param)
		{
			if (!this.CanExecute ())
				return false;

			switch (this.m_CommandID)
			{
				case (int) CommandID.ID_WIZARD:
				{
					m_Control.m_DiagramPanel.DocumentManager.ShowWizard();
					break;
				}
				case (int) CommandID.ID_TREE_LAYOUT:
				{
					// A param from the drop menu replaces the stored default, so the next call
					// without a param repeats this choice.
					if (param != null)
						m_DefTreeType = (PredefinedTreeLayoutType)param;

					((NDocument)m_Document).ApplyTreeLayout (m_DefTreeType);
					// Keeps the button image in step with the tree layout now stored.
					UpdateTreeImage ();
					break;
				}
				case (int) CommandID.ID_DIRECT_LAYOUT:
				{
					if (param != null)
						m_DefLayoutType = (ForceDirectedLayoutRealization)param;

					((NDocument)m_Document).ApplyForceDirectedLayout (m_DefLayoutType);
					break;
				}
				case (int) CommandID.ID_IMAGE_EXPORT:
				{
					// The export dialog is shown modally, and its result is not checked.
					NImageExport expDlg = new NImageExport((NDocument)m_Document);
					expDlg.ShowDialog ();
					break;
				}
			}

			m_Control.m_DiagramPanel.Refresh();
			OnCommandExecuted();
			// Returns true for every id once CanExecute passes, including the wizard and export,
			// whose outcome is not checked.
			return true;
		}

		public override NPopupWindow GetDropMenu ()
		{
			switch (this.m_CommandID)
			{
				case (int)CommandID.ID_TREE_LAYOUT:
					return GetTreeLayoutMenu ();
				case (int)CommandID.ID_DIRECT_LAYOUT:
					return GetDirectLayoutMenu();
			}
			return null;
		}


		//IMPLEMENTATION

		internal void UpdateTreeImage ()
		{
			// Maps each tree layout type to its toolbar image; a value not listed leaves the
			// current image unchanged.
			switch (m_DefTreeType)
			{
				case PredefinedTreeLayoutType.TopBottomAlignmentLayout:
					this.ImageIndex = (int)DiagramToolsImage.TreeTB;
					break;
				case PredefinedTreeLayoutType.BottomTopAlignmentLayout:
					this.ImageIndex = (int)DiagramToolsImage.TreeBT;
					break;
				case PredefinedTreeLayoutType.LeftRightAlignmentLayout:
					this.ImageIndex = (int)DiagramToolsImage.TreeLR;
					break;
				case PredefinedTreeLayoutType.RightLeftAlignmentLayout:
					this.ImageIndex = (int)DiagramToolsImage.TreeRL;
					break;
				case PredefinedTreeLayoutType.ContainmentLayout:
					this.ImageIndex = (int)DiagramToolsImage.TreeCont;
					break;
				case PredefinedTreeLayoutType.ExplorerLayout:
					this.ImageIndex = (int)DiagramToolsImage.TreeExpl;
					break;
			}
		}

		// GENERATE

		internal static ArrayList GetToolsCommands ()
		{
			// Builds the four tools commands in toolbar order. Only the two layout commands are
			// drop commands, and none of the four gets a keyboard shortcut.
			ArrayList res = new ArrayList();

			NToolsCommand c;

			// tree layout
			c = new NToolsCommand(NCommandType.Drop);
			c.Description = "Tree Layout";
			c.ID = (int)CommandID.ID_TREE_LAYOUT;
			c.ImageIndex = (int)DiagramToolsImage.TreeTB;
			res.Add (c);

			// symmetrical layout
			c = new NToolsCommand(NCommandType.Drop);
			c.Description = "Symmetrical Layout";
			c.ID = (int)CommandID.ID_DIRECT_LAYOUT;
			c.ImageIndex = (int)DiagramToolsImage.Direction;
			res.Add (c);

			// wizard
			c = new NToolsCommand (NCommandType.None);
			c.Description = "Show Wizard";;
			c.ID = (int) CommandID.ID_WIZARD;
			c.ImageIndex = 5;
			res.Add (c);

			// export image
			c = new NToolsCommand (NCommandType.None);
			c.Description = "Export Image";
			c.ID = (int)CommandID.ID_IMAGE_EXPORT;
			c.ImageIndex = 14;
			res.Add (c);
			
			return res;
		}

		internal NPopupWindow GetTreeLayoutMenu ()
		{
			NPopupWindow w = new NPopupWindow();

			NPopupItem item = new NPopupItem();
			item.Text = "Top To Bottom";
			item.Param = PredefinedTreeLayoutType.TopBottomAlignmentLayout;
			// Images come from the manager's tools image list, using the same indices as
			// UpdateTreeImage, so each menu entry matches the button image its choice produces.
			item.Image = m_Manager.m_ToolsImages.Images[(int)DiagramToolsImage.TreeTB];
			w.MenuItems.Add (item);

			item = new NPopupItem();
			item.Text = "Bottom To Top";
			item.Param = PredefinedTreeLayoutType.BottomTopAlignmentLayout;
			item.Image = m_Manager.m_ToolsImages.Images[(int)DiagramToolsImage.TreeBT];
			w.MenuItems.Add (item);

			item = new NPopupItem();
			item.Text = "Left To Right";
			item.Param = PredefinedTreeLayoutType.LeftRightAlignmentLayout;
			item.Image = m_Manager.m_ToolsImages.Images[(int)DiagramToolsImage.TreeLR];
			w.MenuItems.Add (item);

			item = new NPopupItem();
			item.Text = "Right To Left";
			item.Param = PredefinedTreeLayoutType.RightLeftAlignmentLayout;
			item.Image = m_Manager.m_ToolsImages.Images[(int)DiagramToolsImage.TreeRL];
			w.MenuItems.Add (item);

			item = new NPopupItem();
			item.Text = "Containment";
			item.Param = PredefinedTreeLayoutType.ContainmentLayout;
			item.Image = m_Manager.m_ToolsImages.Images[(int)DiagramToolsImage.TreeCont];
			w.MenuItems.Add (item);

			item = new NPopupItem();
			item.Text = "Explorer";
			item.Param = PredefinedTreeLayoutType.ExplorerLayout;
			item.Image = m_Manager.m_ToolsImages.Images[(int)DiagramToolsImage.TreeExpl];
			w.MenuItems.Add (item);

			// Each item points back at this command, and its Param is the layout type that Execute
			// casts and stores.
			foreach (NPopupItem i in w.MenuItems)
				i.Command = this;

			return w;
		}

		internal NPopupWindow GetDirectLayoutMenu ()
		{
			NPopupWindow w = new NPopupWindow();

			// Unlike the tree menu, these entries carry no images, and choosing one leaves the
			// button image as it is.
			NPopupItem item = new NPopupItem();
			item.Text = "Graph Embedder";
			item.Param = ForceDirectedLayoutRealization.Standard;
			w.MenuItems.Add (item);

			item = new NPopupItem();
			item.Text = "Logarithmic";
			item.Param = ForceDirectedLayoutRealization.Logarithmic;
			w.MenuItems.Add (item);

			item = new NPopupItem();
			item.Text = "KamadaKawai";
			item.Param = ForceDirectedLayoutRealization.KamadaKawai;
			w.MenuItems.Add (item);

			item = new NPopupItem();
			item.Text = "FruchtermanReingold";
			item.Param = ForceDirectedLayoutRealization.FruchtermanReingold;
			w.MenuItems.Add (item);

			foreach (NPopupItem i in w.MenuItems)
				i.Command = this;

			return w;
		}
	}
}
