/*
 * Edits an ordered list of image filters in a dialog. On load it clones the collection held in
 * m_FiltersCollection and lists each filter with a name and an icon. The property grid shows
 * whichever filter is selected. The toolbar adds, deletes and reorders filters, changing the
 * collection and the list at the same index each time. The edited clone stays in
 * m_FiltersCollection after the dialog closes. A second class holds a material and a mapping that
 * either follow a fill effect or override it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaRen.GraphicsCore;
using ZenlaRen.UIControls;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// A caller can set m_FiltersCollection before the form loads; Load then replaces the field
	/// with a clone, or with an empty collection when it was null.
	/// </summary>
	[ToolboxItem(false), EditorBrowsable(EditorBrowsableState.Never)]
	public class NFillEffectFiltersForm : Form
	{
		private ToolBarButton DeleteToolBarButton;
		private ToolBarButton AddToolbarButton;
		private ToolBarButton MoveUpToolBarButton;
		private ToolBarButton MoveDownToolBarButton;
		private ImageList FilterImageList;
		private ListView FiltersListView;
		private ImageList ToolbarImageList;
		private Button ButtonOk;
		private Button ButtonCancel;
        private System.ComponentModel.IContainer components = null;

		public NFillEffectFiltersForm()
		{
			InitializeComponent();
        }

        private System.Windows.Forms.ToolBar FiltersToolBar;
		protected System.Windows.Forms.PropertyGrid PropertyGrid;
		/// <summary>
		/// After Load this field refers to the clone, and every list handler looks up filters in it
		/// by the list's selected index.
		/// </summary>
		public NImageFiltersCollection m_FiltersCollection;

		protected NFilter m_CurrentFilter;

		/// <summary>
		/// Both Load and AddFilter use this name. A loaded filter of an unlisted type shows as
		/// "Other" but still uses its enum value as the icon index.
		/// </summary>
		protected string GetFriendlyName ( ImageFilterType filterType )
		{
			switch ( filterType )
			{
				case ImageFilterType.Blur:		return "Blur";
				case ImageFilterType.Glow:		return "Glow";
				case ImageFilterType.Lighting:	return "Lighting";
				case ImageFilterType.BevelEmboss:  return "Bevel and Emboss";
				default:               return "Other";
			}
		}

		/// <summary>
		/// Returns null for any type not listed; callers must check.
		/// </summary>
		public static NFilter CreateImageFilter ( ImageFilterType filterType )
		{
			// Each call builds a new filter with its constructor defaults, so an added filter
			// starts from those values.
			switch ( filterType )
			{
				case ImageFilterType.Blur:		return new NBlurFilter ( );
				case ImageFilterType.Glow:			return new NGlowFilter ( );
				case ImageFilterType.Lighting:	return new NLightingFilter ( );
				case ImageFilterType.BevelEmboss:	return new NBevelAndEmbossFilter ( );
				default:				return null;
			}
		}

		/// <summary>
		/// components owns both image lists, which InitializeComponent creates with it, so
		/// disposing it releases them.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ZenlaRen.Standard.NFillEffectFiltersForm));
            this.FiltersToolBar = new System.Windows.Forms.ToolBar();
            this.AddToolbarButton = new System.Windows.Forms.ToolBarButton();
            this.DeleteToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.MoveUpToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.MoveDownToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.ToolbarImageList = new System.Windows.Forms.ImageList(this.components);
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOk = new System.Windows.Forms.Button();
            this.PropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.FiltersListView = new System.Windows.Forms.ListView();
            this.FilterImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // FiltersToolBar
            // 
            this.FiltersToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.FiltersToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                               this.AddToolbarButton,
                                                                                               this.DeleteToolBarButton,
                                                                                               this.MoveUpToolBarButton,
                                                                                               this.MoveDownToolBarButton});
            this.FiltersToolBar.Dock = System.Windows.Forms.DockStyle.None;
            this.FiltersToolBar.DropDownArrows = true;
            this.FiltersToolBar.ImageList = this.ToolbarImageList;
            this.FiltersToolBar.Location = new System.Drawing.Point(8, 263);
            this.FiltersToolBar.Name = "FiltersToolBar";
            this.FiltersToolBar.ShowToolTips = true;
            this.FiltersToolBar.Size = new System.Drawing.Size(121, 28);
            this.FiltersToolBar.TabIndex = 2;
            this.FiltersToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.FiltersToolBar_ButtonClick);
            // 
            // AddToolbarButton
            // 
            this.AddToolbarButton.ImageIndex = 0;
            this.AddToolbarButton.ToolTipText = "Add filter";
            this.DeleteToolBarButton.ImageIndex = 1;
            this.DeleteToolBarButton.ToolTipText = "Delete filter";
            // 
            // MoveUpToolBarButton
            // 
            this.MoveUpToolBarButton.ImageIndex = 2;
            this.MoveUpToolBarButton.ToolTipText = "Move up";
            // 
            // MoveDownToolBarButton
            // 
            this.MoveDownToolBarButton.ImageIndex = 3;
            this.MoveDownToolBarButton.ToolTipText = "Move down";
            // 
            // ToolbarImageList
            // 
            this.ToolbarImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.ToolbarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ToolbarImageList.ImageStream")));
            this.ToolbarImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Location = new System.Drawing.Point(307, 300);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.TabIndex = 5;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ButtonOk
            // 
            this.ButtonOk.Location = new System.Drawing.Point(225, 300);
            this.ButtonOk.Name = "ButtonOk";
            this.ButtonOk.TabIndex = 4;
            this.ButtonOk.Text = "OK";
            this.ButtonOk.Click += new System.EventHandler(this.ButtonOk_Click);
            // 
            // PropertyGrid
            // 
            this.PropertyGrid.CommandsVisibleIfAvailable = true;
            this.PropertyGrid.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.PropertyGrid.LargeButtons = false;
            this.PropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.PropertyGrid.Location = new System.Drawing.Point(135, 10);
            this.PropertyGrid.Name = "PropertyGrid";
            this.PropertyGrid.Size = new System.Drawing.Size(247, 281);
            this.PropertyGrid.TabIndex = 3;
            this.PropertyGrid.Text = "PropertyGrid";
            this.PropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
            this.PropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // FiltersListView
            // 
            this.FiltersListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.FiltersListView.Location = new System.Drawing.Point(8, 10);
            this.FiltersListView.MultiSelect = false;
            this.FiltersListView.Name = "FiltersListView";
            this.FiltersListView.Size = new System.Drawing.Size(121, 248);
            this.FiltersListView.SmallImageList = this.FilterImageList;
            this.FiltersListView.TabIndex = 1;
            this.FiltersListView.View = System.Windows.Forms.View.Details;
            this.FiltersListView.SelectedIndexChanged += new System.EventHandler(this.FiltersListView_SelectedIndexChanged);
            // 
            // FilterImageList
            // 
            this.FilterImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.FilterImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("FilterImageList.ImageStream")));
            this.FilterImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // NFillEffectFiltersForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(391, 330);
            this.Controls.Add(this.FiltersListView);
            this.Controls.Add(this.PropertyGrid);
            this.Controls.Add(this.ButtonOk);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.FiltersToolBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NFillEffectFiltersForm";
            this.ShowInTaskbar = false;
            this.Text = "Image Filters";
            this.Load += new System.EventHandler(this.NFillEffectFiltersForm_Load);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Load, every selection change and the end of every toolbar click all call this, so the
		/// button states follow the current selection. The Add button is never touched here and
		/// stays enabled.
		/// </summary>
		private void UpdateToolbarButtons ( )
		{
			int nSelIndex = GetSelectedFilterIndex ( );

			// Disable all buttons
			if ( nSelIndex == -1 )
			{
				DeleteToolBarButton.Enabled	= false;
				MoveDownToolBarButton.Enabled	= false;
				MoveUpToolBarButton.Enabled	= false;
			}
			else
			{
				DeleteToolBarButton.Enabled	= true;
				// With a single item, both move buttons are disabled.
				MoveDownToolBarButton.Enabled	= ( nSelIndex != FiltersListView.Items.Count - 1 );
				MoveUpToolBarButton.Enabled	= ( nSelIndex != 0 );
			}
		}

		/// <summary>
		/// Appends the filter to the collection and the list, then selects the new last item. That
		/// selection raises SelectedIndexChanged, which shows the filter in the grid and updates
		/// the buttons.
		/// </summary>
		private void AddFilter ( ImageFilterType filterType )
		{
			NFilter theNewFilter = CreateImageFilter ( filterType );
			// Unknown types add nothing to either the list or the collection, so the two stay
			// aligned.
			if ( theNewFilter == null )
				return;

			string strFilterName = GetFriendlyName ( filterType );

			// Add filter to filter objects collection and filter names
			m_FiltersCollection.Add ( theNewFilter );

			// The image index is the enum value cast to int, so FilterImageList must hold one icon
			// per filter type in enum order.
			this.FiltersListView.Items.Add ( strFilterName, (int) filterType );

			// Select filter
			FiltersListView.Items[FiltersListView.Items.Count-1].Selected = true;
		}

		/// <summary>
		/// Swaps the collection entries and the list items at the two indices. The order of the
		/// arguments does not matter. Both indices must exist; the enabled state of the move
		/// buttons ensures this.
		/// </summary>
		private void SwapFiltersInCollection ( int nIndex, int nPrevIndex )
		{
			// Swap filters
			object obj = m_FiltersCollection[nPrevIndex];
			m_FiltersCollection[nPrevIndex] = m_FiltersCollection[nIndex];
			m_FiltersCollection[nIndex] = obj;


			// Swaps Listbox item
			obj = FiltersListView.Items[nPrevIndex].Clone();
			// Clones are assigned because an item that already belongs to the list cannot be
			// placed in it a second time.
			FiltersListView.Items[nPrevIndex] = (ListViewItem) FiltersListView.Items[nIndex].Clone();
			FiltersListView.Items[nIndex] = (ListViewItem) obj;
		}

		private void FiltersListView_SelectedValueChanged(object sender, EventArgs e)
		{
		
		}

		/// <summary>
		/// With MultiSelect off, the grid shows at most one filter. When the event fires with
		/// nothing selected, the grid is cleared.
		/// </summary>
		private void FiltersListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			int nSelIndex = GetSelectedFilterIndex ( );
			if ( nSelIndex == -1 )
			{
				PropertyGrid.SelectedObject = null;
			}
			else
			{
				// List items and collection entries share the same index; add, delete and swap
				// always change both together to keep it so.
				NFilter theFilter = (NFilter) m_FiltersCollection[nSelIndex];
				PropertyGrid.SelectedObject = theFilter;
			}

			UpdateToolbarButtons ( );
		}

		private void NFillEffectFiltersForm_Load(object sender, EventArgs e)
		{
			ColumnHeader header = new ColumnHeader();
			// The list has a single column with no header, sized to the list's width less 4.
			header.Width = FiltersListView.Width - 4;
			FiltersListView.Columns.Add( header );

			// A collection that was never set starts the dialog empty.
			if ( m_FiltersCollection == null )
				m_FiltersCollection = new NImageFiltersCollection ( );

			// Edits go to a clone, so the collection passed in is never changed by this dialog;
			// from here on the field refers to the copy.
			m_FiltersCollection = (NImageFiltersCollection) m_FiltersCollection.Clone ( );

			// Load filters from the collection
			foreach ( NFilter filter in m_FiltersCollection )
			{
				ImageFilterType filterType = filter.GetFilterType ( );
				FiltersListView.Items.Add ( GetFriendlyName(filterType), (int) filterType );
			}

			// Selecting item 0 shows it through SelectedIndexChanged. With no items the grid stays
			// empty and the call below disables Delete and both move buttons.
			if ( FiltersListView.Items.Count != 0 )
				FiltersListView.Items[0].Selected = true;

			UpdateToolbarButtons ( );
		}

		private void FiltersToolBar_ButtonClick ( Object sender, ToolBarButtonClickEventArgs e )
		{
            if (e.Button == AddToolbarButton)
            {
                NAddFilterForm fa = new NAddFilterForm();

                // Cancelling the chooser returns before anything changes, so the button update at
                // the end is skipped as well.
                if (fa.ShowDialog() != DialogResult.OK)
                    return;

                // A type that CreateImageFilter does not know adds nothing.
                AddFilter(fa.m_nSelectedFilter);
            }
            else if (e.Button == DeleteToolBarButton)
            {
                // The Delete button is disabled when nothing is selected, so nIndex is never -1
                // here.
                int nIndex = GetSelectedFilterIndex();
                // Removing from both keeps the later indices aligned: the item at index 3 becomes
                // index 2 in each.
                m_FiltersCollection.RemoveAt(nIndex);
                FiltersListView.Items.RemoveAt(nIndex);

                // Selects the item above the deleted one. Deleting index 0 of three selects the
                // new index 0; deleting the last remaining item gives Math.Min(0, -1) = -1, so
                // nothing is selected.
                nIndex--;
                if (nIndex < 0)
                    nIndex = Math.Min(0, FiltersListView.Items.Count - 1);

                if (nIndex != -1)
                    FiltersListView.Items[nIndex].Selected = true;
            }
            else if (e.Button == MoveUpToolBarButton)
            {
                // Move Up is enabled only when the selection is not at index 0, so nPrevIndex is
                // at least 0. With index 2 selected, entries 1 and 2 swap and index 1 is selected.
                int nIndex = GetSelectedFilterIndex();
                int nPrevIndex = nIndex - 1;

                SwapFiltersInCollection(nIndex, nPrevIndex);
                nIndex--;

                // Selecting the moved item deselects the old one because MultiSelect is off, and
                // the selection change refreshes the grid.
                FiltersListView.Items[nIndex].Selected = true;
            }
            else if (e.Button == MoveDownToolBarButton)
            {
                // Moving down swaps the selected item with the one below it. With 2 selected,
                // nIndex is 3, entries 2 and 3 swap, and 3 is selected.
                int nIndex = GetSelectedFilterIndex() + 1;
                int nPrevIndex = nIndex - 1;

                SwapFiltersInCollection(nIndex, nPrevIndex);

                // This is the moved item's new position, one below where it was.
                FiltersListView.Items[nIndex].Selected = true;
		    }

            // Runs after every branch except a cancelled add, so a changed count or selection
            // updates the move buttons.
            UpdateToolbarButtons();
		}

		/// <summary>
		/// Returns -1 when nothing is selected. Otherwise it returns the first selected index,
		/// which is the only one because MultiSelect is false.
		/// </summary>
		private int GetSelectedFilterIndex ( )
		{
			if ( FiltersListView.SelectedIndices.Count == 0 )
				return -1;

			return FiltersListView.SelectedIndices[0];
		}

		/// <summary>
		/// Neither OK nor Cancel copies or reverts anything: the edits are already in the cloned
		/// m_FiltersCollection, and only DialogResult tells the two apart.
		/// </summary>
		private void ButtonOk_Click ( object sender, EventArgs e )
		{
			DialogResult = DialogResult.OK;
			Close ( );
		}

		private void ButtonCancel_Click ( object sender, EventArgs e )
		{
			DialogResult = DialogResult.Cancel;
			Close ( );
		}
	}

	/// <summary>
	/// Mapping and material settings, each of which either follows the fill effect's own value or
	/// overrides it.
	/// </summary>
	class NFillEffectTypeDependentState
	{
		/// <summary>
		/// A true flag means the value follows the fill effect: InitFromFillEffect refreshes it and
		/// ApplyToFillEffect leaves the effect unchanged.
		/// </summary>
		public bool m_bUseDefaultTextureMapper;
		public bool m_bUseDefaultMaterial;

		public ZenlaRen.GraphicsCore.NFillEffectMapping m_Mapping;
		public ZenlaRen.GraphicsCore.NMaterial m_Material;

		/// <summary>
		/// Both flags start true, so the new material and mapping are replaced by the fill effect's
		/// values on the first InitFromFillEffect call.
		/// </summary>
		public NFillEffectTypeDependentState()
		{
			m_bUseDefaultTextureMapper	= true;
			m_bUseDefaultMaterial			= true;
			m_Material					= new ZenlaRen.GraphicsCore.NMaterial();
			m_Mapping						= new ZenlaRen.GraphicsCore.NFillEffectMapping();
		}

		/// <summary>
		/// The mapping is cloned, while the material is assigned as it is, the same way
		/// InitFromFillEffect and ApplyToFillEffect handle it.
		/// </summary>
		public NFillEffectTypeDependentState Copy ( )
		{
			NFillEffectTypeDependentState result = new NFillEffectTypeDependentState ( );

			result.m_bUseDefaultTextureMapper   = m_bUseDefaultTextureMapper;
			result.m_bUseDefaultMaterial        = m_bUseDefaultMaterial;
			result.m_Material			= m_Material;
			result.m_Mapping			= (ZenlaRen.GraphicsCore.NFillEffectMapping)m_Mapping.Clone ( );
			return result;
		}

		/// <summary>
		/// Only values still marked as default are taken from the fill effect.
		/// </summary>
		public void InitFromFillEffect ( NFillEffect fillEffect )
		{
			// The material is assigned from the effect while the mapping is cloned, so later edits
			// to m_Mapping do not reach the effect's mapping object.
			if ( m_bUseDefaultMaterial )
				m_Material = fillEffect.m_Material;

			if ( m_bUseDefaultTextureMapper )
				m_Mapping = (ZenlaRen.GraphicsCore.NFillEffectMapping)fillEffect.Mapping.Clone ( );
		}

		/// <summary>
		/// Only overridden values are written back; default ones leave the fill effect as it is.
		/// </summary>
		public void ApplyToFillEffect ( NFillEffect fillEffect )
		{
			// Writing back only when a flag is false means a state that still follows the effect
			// never overwrites values changed on the effect itself.
			if ( !m_bUseDefaultMaterial )
				fillEffect.m_Material = m_Material;

			if ( !m_bUseDefaultTextureMapper )
				fillEffect.Mapping = (ZenlaRen.GraphicsCore.NFillEffectMapping)m_Mapping.Clone ( );
		}
	}
}
