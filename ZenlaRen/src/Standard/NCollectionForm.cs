/*
 * Shows an editing dialog for a list of cloneable objects: a list view on the left and, on the
 * right, either a PropertyGrid or a custom user control for the selected item. When the form
 * loads, each item of m_CollectionIn is cloned into a working m_Collection, and OK clones the
 * working items again into m_CollectionOut, so the input list is never edited directly. Subclasses
 * supply the collection type, new items, display names, icons and extra toolbar buttons through
 * the virtual hooks. m_nSelObj, m_bModeDetermined and m_bDisableObjectUpdate are shared between
 * the selection handler and the panel update methods, and they decide when edits shown in the
 * panel are written back.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using ZenlaRen.Utility;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Dialog base class: m_CollectionIn is expected to be set before the form loads, and
	/// m_CollectionOut is only filled when OK is pressed.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never), ToolboxItem(false)]
	public class NCollectionForm : System.Windows.Forms.Form
	{
		public  ArrayList m_CollectionIn;
		public  ArrayList m_CollectionOut;
		public  ArrayList m_Collection;
		/// <summary>
		/// When set, overrides the input collection's Parent as the parent of the working
		/// NRebindableArrayList.
		/// </summary>
		public  INRebindableParent m_ExplicitParent;
		/// <summary>
		/// Index of the item shown in the edit panel, or -1 when none is shown; edits are only
		/// written back to this slot.
		/// </summary>
		public  int m_nSelObj;
		public  string m_sTitle;
		public  bool m_bHasToolbar;
		public  bool m_bHasAddButton;
		public  bool m_bHasDeleteButton;
		public  string m_sAddButtonTooltip;
		public  string m_sDeleteButtonTooltip;
		/// <summary>
		/// While true, UpdateObjectFromPanel does nothing, so selection events raised while the
		/// view is rebuilt cannot write panel contents into the freshly cloned items.
		/// </summary>
		public  bool m_bDisableObjectUpdate;

		public System.Windows.Forms.ToolBarButton DeleteButton;
		public System.Windows.Forms.ToolBarButton AddButton;

		private System.Windows.Forms.Label EmptyCollectionLabel;
		private System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.Button ButtonCancel;
		private System.Windows.Forms.Splitter Splitter;
		private System.Windows.Forms.GroupBox EditAreaSeparator;
		private System.Windows.Forms.ImageList ImageList;
		private System.Windows.Forms.ImageList ToolbarImageList;
		private System.Windows.Forms.PropertyGrid PropertyGrid;

		protected System.Windows.Forms.ToolBar ToolBar;
		private System.Windows.Forms.ToolBarButton ToolbarSeparator;
		protected System.Windows.Forms.ListView ObjView;
		private System.Windows.Forms.Panel panelEditArea;
		private System.Windows.Forms.Panel panelCollection;
		private System.Windows.Forms.Panel panelObject;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel panelButtons;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set by the first non-null object shown: if that object supplies a user control, later
		/// items also go to that control; otherwise they all go to the PropertyGrid, until an empty
		/// collection resets the flag.
		/// </summary>
		bool				m_bModeDetermined;
		bool				m_bUserControl;
		NUserControlBase	m_UserControl;
		bool				m_bTopLevel;

		public NCollectionForm(string sTitle, bool bTopLevel)
		{
			m_bDisableObjectUpdate	=false;
			m_CollectionIn			= null;
			m_CollectionOut			= null;
			m_Collection			= null;
			m_ExplicitParent		= null;
			// Form.SetTopLevel(false) lets the form be embedded as a child control instead of a
			// separate window.
			SetTopLevel(bTopLevel);
			m_bTopLevel				= bTopLevel;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_sTitle				=sTitle;
			m_bHasToolbar			=true;
			m_bHasAddButton			=true;
			m_bHasDeleteButton		=true;
			m_sAddButtonTooltip		="Add";
			m_sDeleteButtonTooltip	="Delete";

			m_bModeDetermined		=false;
			m_bUserControl			=false;
			m_UserControl			=null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NCollectionForm));
			this.ImageList = new System.Windows.Forms.ImageList(this.components);
			this.ButtonOK = new System.Windows.Forms.Button();
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.DeleteButton = new System.Windows.Forms.ToolBarButton();
			this.ToolbarSeparator = new System.Windows.Forms.ToolBarButton();
			this.ToolbarImageList = new System.Windows.Forms.ImageList(this.components);
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.panelEditArea = new System.Windows.Forms.Panel();
			this.panelObject = new System.Windows.Forms.Panel();
			this.Splitter = new System.Windows.Forms.Splitter();
			this.panelCollection = new System.Windows.Forms.Panel();
			this.ObjView = new System.Windows.Forms.ListView();
			this.ToolBar = new System.Windows.Forms.ToolBar();
			this.PropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.EditAreaSeparator = new System.Windows.Forms.GroupBox();
			this.EmptyCollectionLabel = new System.Windows.Forms.Label();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelEditArea.SuspendLayout();
			this.panelCollection.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// ImageList
			// 
			this.ImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
			this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(418, 17);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.TabIndex = 23;
			this.ButtonOK.Text = "OK";
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// AddButton
			// 
			this.AddButton.ImageIndex = 0;
			this.AddButton.ToolTipText = "Add";
			// 
			// DeleteButton
			// 
			this.DeleteButton.ImageIndex = 1;
			this.DeleteButton.ToolTipText = "Delete";
			// 
			// ToolbarSeparator
			// 
			this.ToolbarSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// ToolbarImageList
			// 
			this.ToolbarImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.ToolbarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ToolbarImageList.ImageStream")));
			this.ToolbarImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(499, 17);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.TabIndex = 24;
			this.ButtonCancel.Text = "Cancel";
			// 
			// panelEditArea
			// 
			this.panelEditArea.Controls.Add(this.panelObject);
			this.panelEditArea.Controls.Add(this.Splitter);
			this.panelEditArea.Controls.Add(this.panelCollection);
			this.panelEditArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEditArea.Location = new System.Drawing.Point(0, 0);
			this.panelEditArea.Name = "panelEditArea";
			this.panelEditArea.Size = new System.Drawing.Size(582, 352);
			this.panelEditArea.TabIndex = 22;
			// 
			// panelObject
			// 
			this.panelObject.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelObject.Location = new System.Drawing.Point(203, 0);
			this.panelObject.Name = "panelObject";
			this.panelObject.Size = new System.Drawing.Size(379, 352);
			this.panelObject.TabIndex = 0;
			// 
			// Splitter
			// 
			this.Splitter.Location = new System.Drawing.Point(200, 0);
			this.Splitter.Name = "Splitter";
			this.Splitter.Size = new System.Drawing.Size(3, 352);
			this.Splitter.TabIndex = 2;
			this.Splitter.TabStop = false;
			// 
			// panelCollection
			// 
			this.panelCollection.Controls.Add(this.ObjView);
			this.panelCollection.Controls.Add(this.ToolBar);
			this.panelCollection.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelCollection.Location = new System.Drawing.Point(0, 0);
			this.panelCollection.Name = "panelCollection";
			this.panelCollection.Size = new System.Drawing.Size(200, 352);
			this.panelCollection.TabIndex = 1;
			// 
			// ObjView
			// 
			this.ObjView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ObjView.FullRowSelect = true;
			this.ObjView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.ObjView.HideSelection = false;
			this.ObjView.Location = new System.Drawing.Point(0, 0);
			this.ObjView.MultiSelect = false;
			this.ObjView.Name = "ObjView";
			this.ObjView.Size = new System.Drawing.Size(200, 310);
			this.ObjView.SmallImageList = this.ImageList;
			this.ObjView.TabIndex = 2;
			this.ObjView.View = System.Windows.Forms.View.Details;
			this.ObjView.SelectedIndexChanged += new System.EventHandler(this.View_SelectedIndexChanged);
			// 
			// ToolBar
			// 
			this.ToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.ToolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ToolBar.DropDownArrows = true;
			this.ToolBar.ImageList = this.ToolbarImageList;
			this.ToolBar.Location = new System.Drawing.Point(0, 310);
			this.ToolBar.Name = "ToolBar";
			this.ToolBar.ShowToolTips = true;
			this.ToolBar.Size = new System.Drawing.Size(200, 42);
			this.ToolBar.TabIndex = 1;
			this.ToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar_ButtonClick);
			// 
			// PropertyGrid
			// 
			this.PropertyGrid.CommandsVisibleIfAvailable = true;
			this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PropertyGrid.LargeButtons = false;
			this.PropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.PropertyGrid.Location = new System.Drawing.Point(203, 0);
			this.PropertyGrid.Name = "PropertyGrid";
			this.PropertyGrid.Size = new System.Drawing.Size(377, 344);
			this.PropertyGrid.TabIndex = 0;
			this.PropertyGrid.Text = "PropertyGrid";
			this.PropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.PropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// EditAreaSeparator
			// 
			this.EditAreaSeparator.Location = new System.Drawing.Point(-21, -21);
			this.EditAreaSeparator.Name = "EditAreaSeparator";
			this.EditAreaSeparator.Size = new System.Drawing.Size(574, 8);
			this.EditAreaSeparator.TabIndex = 25;
			this.EditAreaSeparator.TabStop = false;
			this.EditAreaSeparator.Text = "EditAreaSeparator";
			// 
			// EmptyCollectionLabel
			// 
			this.EmptyCollectionLabel.Location = new System.Drawing.Point(0, 0);
			this.EmptyCollectionLabel.Name = "EmptyCollectionLabel";
			this.EmptyCollectionLabel.TabIndex = 0;
			this.EmptyCollectionLabel.Text = "Collection is Empty";
			this.EmptyCollectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.groupBox1);
			this.panelButtons.Controls.Add(this.ButtonCancel);
			this.panelButtons.Controls.Add(this.ButtonOK);
			this.panelButtons.Controls.Add(this.EditAreaSeparator);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Location = new System.Drawing.Point(0, 355);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(582, 48);
			this.panelButtons.TabIndex = 26;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Location = new System.Drawing.Point(8, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(567, 3);
			this.groupBox1.TabIndex = 26;
			this.groupBox1.TabStop = false;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 352);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(582, 3);
			this.splitter1.TabIndex = 27;
			this.splitter1.TabStop = false;
			// 
			// NCollectionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(582, 403);
			this.Controls.Add(this.panelEditArea);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panelButtons);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(590, 430);
			this.Name = "NCollectionForm";
			this.Text = "NCollectionForm";
			this.Load += new System.EventHandler(this.NCollectionForm_Load);
			this.panelEditArea.ResumeLayout(false);
			this.panelCollection.ResumeLayout(false);
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns the item to append, or null to cancel the add; any exception it throws is shown
		/// in a message box and nothing is added.
		/// </summary>
		protected virtual object OnAddButtonClicked()
		{
			MessageBox.Show("Must override");
			return null;
		}

		protected virtual void OnCustomButtonClicked(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{			
		}

		/// <summary>
		/// A non-zero count makes the toolbar add a separator before AddCustomButtonsToToolbar is
		/// called.
		/// </summary>
		protected virtual int GetCustomButtonCount()
		{
			return 0;
		}
		
		protected virtual void AddCustomButtonsToToolbar()
		{	
		}

		protected virtual bool CanDeleteAtIndex(int nIndex)
		{
			return true;
		}

		/// <summary>
		/// Must return an ArrayList, because callers cast the result and clear it before filling
		/// it.
		/// </summary>
		protected virtual object CreateCollection()
		{
			MessageBox.Show("Must override");
			return null;
		}

		protected virtual string GetObjectName(object obj, int index)
		{
			return "object";
		}

		protected virtual int	GetImageIndex(object obj, int index)
		{
			return 0;
		}

		protected virtual void OnSelChanged()
		{	
		}

		/// <summary>
		/// Runs after each full copy (input to working, working to output), with the finished
		/// target and its source.
		/// </summary>
		protected virtual void OnCollectionCopy(ArrayList colTarget, ArrayList colSource)
		{
		}

		/// <summary>
		/// Refills the list view in collection order, so list row i always matches m_Collection[i].
		/// </summary>
		protected void RebuildView()
		{
			int i;
			ObjView.Items.Clear();
			i=0;

			foreach(object obj in m_Collection)
			{
				ObjView.Items.Add(GetObjectName(obj, i), GetImageIndex(obj, i));
				i++;
   			}
		}

		/// <summary>
		/// Negative indexes are clamped to 0, so deleting the first item (index 0 - 1 = -1) selects
		/// the new first row. Selecting a row raises SelectedIndexChanged, which updates the edit
		/// panel.
		/// </summary>
		public void SelectObject(int nIndex)
		{
			if(nIndex < 0)
			{
				nIndex=0;
			}

			if(ObjView.Items.Count > 0)
			{
				ObjView.Items[nIndex].Selected=true;
				DeleteButton.Enabled=CanDeleteAtIndex(nIndex);
			}
			else
			{
				// An empty list shows the empty-collection label and resets the panel mode, so the
				// next item added can choose between user control and PropertyGrid again.
				DeleteButton.Enabled=false;
				m_nSelObj=-1;
				panelObject.Controls.Clear();
				EmptyCollectionLabel.Dock=DockStyle.Fill;
				panelObject.Controls.Add(EmptyCollectionLabel);

				m_bModeDetermined=false;
				OnSelChanged();
			}
		}

		public void UpdateFromInCollection()
		{
			System.Windows.Forms.ColumnHeader		hColumn;

			// An embedded form hides its OK and Cancel panel and shrinks it to zero size.
			if(!m_bTopLevel)
			{
				panelButtons.Enabled=false;
				panelButtons.Visible=false;
				panelButtons.Size=new Size(0, 0);
			}

			// Without an input collection the toolbar is hidden, the view and edit panel are
			// cleared, and m_Collection keeps its previous value.
			if(m_CollectionIn == null)
			{
				ToolBar.Visible=false;
				ObjView.Items.Clear();
				UpdatePanelFromObject(null);
				return;
			}

			m_bDisableObjectUpdate=true;

			// clone collection;
			m_Collection	=(ArrayList)CreateCollection();
			m_Collection.Clear();

			if(m_Collection is NRebindableArrayList)
			{
				if(m_ExplicitParent != null)
				{
					((NRebindableArrayList)m_Collection).Parent=m_ExplicitParent;
				}
				else
				{
					((NRebindableArrayList)m_Collection).Parent=((NRebindableArrayList)m_CollectionIn).Parent;
				}
			}

			foreach(object obj in m_CollectionIn)
			{
				// Every item must implement ICloneable; otherwise the cast throws and nothing here
				// catches it.
				object copy = ((ICloneable)obj).Clone();

				if(m_Collection is NRebindableArrayList)
				{
					((NRebindableArrayList)m_Collection).AddNoRebind(copy);
				}
				else
				{
					m_Collection.Add(copy);
				}
			}

   			OnCollectionCopy(m_Collection, m_CollectionIn);

			// configure toolbar;
			Text=m_sTitle;

			if(m_bHasToolbar)
				ToolBar.Visible=true;
			else
				ToolBar.Visible=false;

			// The buttons are rebuilt on every load in a fixed order: Add, Delete, and then a
			// separator and the custom buttons.
			ToolBar.Buttons.Clear();

			if(m_bHasAddButton)
				ToolBar.Buttons.AddRange(new ToolBarButton[] {AddButton});

			if(m_bHasDeleteButton)
				ToolBar.Buttons.AddRange(new ToolBarButton[] {DeleteButton});

			if(GetCustomButtonCount() != 0)
			{
				ToolBar.Buttons.AddRange(new ToolBarButton[] {ToolbarSeparator});
				AddCustomButtonsToToolbar();
			}
				

			AddButton.ToolTipText=m_sAddButtonTooltip;
			DeleteButton.ToolTipText=m_sDeleteButtonTooltip;

			// configure object view;
			hColumn=new System.Windows.Forms.ColumnHeader();
			// One header-less column almost as wide as the list, for example 196 pixels when the
			// list is 200 wide.
			hColumn.Width=ObjView.Width-4;

			ObjView.Columns.Clear();
			ObjView.Columns.Add(hColumn);

			RebuildView();
			SelectObject(0);

			m_bDisableObjectUpdate=false;
		}

		/// <summary>
		/// Clones the working items into a new m_CollectionOut, after first committing the edit
		/// that is showing in a user control.
		/// </summary>
		public void UpdateOutCollection()
		{
			if(m_Collection == null)
				return;

			UpdateObjectFromPanel();
			m_CollectionOut=(ArrayList)CreateCollection();
			m_CollectionOut.Clear();

			if(m_CollectionOut is NRebindableArrayList)
			{
				((NRebindableArrayList)m_CollectionOut).Parent=((NRebindableArrayList)m_Collection).Parent;
			}

			for(int i=0; i < m_Collection.Count; i++)
			{
				object	copy=((ICloneable)m_Collection[i]).Clone();

				// A failed Add is reported and skipped, so the output can have fewer items than
				// the working list; an exception from Clone is not caught here.
				try
				{
					if(m_CollectionOut is NRebindableArrayList)
					{
						((NRebindableArrayList)m_CollectionOut).AddNoRebind(copy);
					}
					else
					{
						m_CollectionOut.Add(copy);
					}
				}
				catch(Exception e)
				{
					MessageBox.Show(e.Message);
				}
			}

			OnCollectionCopy(m_CollectionOut, m_Collection);
		}

		/// <summary>
		/// Once the mode is decided, the object is only handed to the existing control; before
		/// that, the object's type decides which control is placed in panelObject.
		/// </summary>
		private void UpdatePanelFromObject(object obj)
		{
			if(m_bModeDetermined)
			{
				if(m_bUserControl)
				{
					m_UserControl.UpdateFromObject(obj);
				}
				else
				{
					PropertyGrid.SelectedObject=obj;
				}
			}
			else
			{
				if(obj == null)
				{
					panelObject.Controls.Clear();
				}
				else if(obj is INUserControlSupport)
				{
					m_UserControl	=((INUserControlSupport)obj).GetUserControl();
					m_UserControl.SetCollection(m_Collection);
					m_UserControl.SetContainer(this);
					m_UserControl.UpdateFromObject(obj);

					m_UserControl.Dock=DockStyle.Fill;
					panelObject.Controls.Clear();
					panelObject.Controls.Add(m_UserControl);
					m_bUserControl=true;
				}
				else
				{
					PropertyGrid.SelectedObject=obj;

					PropertyGrid.Dock=DockStyle.Fill;
					panelObject.Controls.Clear();
					panelObject.Controls.Add(PropertyGrid);
					m_bUserControl=false;
				}

				m_bModeDetermined=true;
			}
		}

		private void UpdateObjectFromPanel()
		{
			if(m_bDisableObjectUpdate)
				return;

			if(m_nSelObj == -1)
				return;

			// PropertyGrid edits its SelectedObject directly, so only the user control needs its
			// changes copied back.
			if(!m_bUserControl)
				return;

			object obj=m_Collection[m_nSelObj];
			// UpdateObject takes the object by ref and may replace it, so the result is stored
			// back into the collection slot.
			m_UserControl.UpdateObject(ref obj);
			m_Collection[m_nSelObj]=obj;
		}

		private void NCollectionForm_Load(object sender, System.EventArgs e)
		{
			UpdateFromInCollection();
		}

		private void ButtonOK_Click(object sender, System.EventArgs e)
		{
			UpdateOutCollection();
		}

		private void View_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			object obj;
			// Commits edits to the previously selected item before m_nSelObj moves to the new
			// selection.
			UpdateObjectFromPanel();

			if(ObjView.SelectedIndices.Count == 0)
			{
				m_nSelObj=-1;
				UpdatePanelFromObject(null);
				DeleteButton.Enabled=false;
			}
			else
			{
				m_nSelObj=ObjView.SelectedIndices[0];
				obj=m_Collection[m_nSelObj];
				UpdatePanelFromObject(obj);
				DeleteButton.Enabled=CanDeleteAtIndex(m_nSelObj);
			}

			OnSelChanged();
		}

		private void ToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			int index;

			if(e.Button == AddButton)
			{
				object obj=null;

				try
				{
					obj=OnAddButtonClicked();

					if(obj == null)
						return;
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
					return;
				}

				m_Collection.Add(obj);
				index=m_Collection.Count-1;
			}
			else if(e.Button == DeleteButton)
			{
				// The row before the deleted one is selected next. This assumes a row is selected,
				// and the Delete button is disabled whenever no row is selected.
				index=ObjView.SelectedIndices[0]-1;
				m_Collection.RemoveAt(ObjView.SelectedIndices[0]);
				// Clearing the index stops the selection event raised by RebuildView from writing
				// the panel's old object into the slot that now holds a different item.
				m_nSelObj=-1;
			}
			else
			{
				// Custom buttons get the event but no view rebuild; a subclass must rebuild the
				// view itself if it changes the collection.
				OnCustomButtonClicked(sender, e);
				return;
			}

			RebuildView();
			// After an add, index is the new last item, for example 3 when a fourth item is
			// appended.
			SelectObject(index);
		}
	}
}
