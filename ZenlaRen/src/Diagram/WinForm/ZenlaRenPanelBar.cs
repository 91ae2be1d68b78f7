/*
 * Hosts two palette bands, one for shapes and one for links, and ties them to a diagram control
 * once one is attached through DiagramControl. Attaching wires each band's image selector so that
 * picking an item switches the document's interactivity to insert-shape or insert-link mode and
 * sets the default style for the next inserted element. The normal, hover and selected fill
 * effects and line properties, plus a shadow and a GDI device, are shared state held in fields. A
 * context menu opens editors on copies of that state and writes the accepted changes back. Both
 * bands stay disabled until a control is attached, and the context menu can only be built after
 * m_Control is set, because it reads images from the control's command manager.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenlaRen.UIControls;
using ZenlaRen.UIControls.Menus;
using ZenlaRen.UIControls.PanelBar;

using ZenlaRen.Utility;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;
using ZenlaRen.Standard;

using ZenlaRen.Diagram;


namespace ZenlaRen.Diagram.WinForm
{
	/// <summary>
	/// Panel bar hosting shape and link palettes for a diagram control.
	/// </summary>
	[ToolboxBitmap(typeof(ZenlaRenPanelBar), "ZenlaRenPanelBar.bmp")]
	[Designer(typeof(ZenlaRenPanelBarDesigner))]
	[ToolboxItem(true)]
	public class ZenlaRenPanelBar : NPanelBar
	{	
		// editor options
		[NonSerialized]internal ZenlaRenControl			m_Control;
		/// <summary>
		/// These come from the attached control and are null while none is attached. Both selection
		/// handlers return early when m_Interactivity is null.
		/// </summary>
		[NonSerialized]internal NWinFormInteractivity	m_Interactivity;
		[NonSerialized]internal NWinFormDocument		m_Document;
		
		// rendering options
		[NonSerialized]internal ZenlaRenGraphicsDeviceGDI	m_Device;
		/// <summary>
		/// These start with defaults in the constructor and are replaced through the property
		/// setters. The editors modify them in place, and OnSystemColorsChanged recolors the three
		/// fill effects.
		/// </summary>
		[NonSerialized]internal NFillEffect					m_HoverFillEffect;
		[NonSerialized]internal NFillEffect					m_FillEffect;
		[NonSerialized]internal NFillEffect					m_SelectFillEffect;
		[NonSerialized]internal NLineProperties				m_LineProperties;
		[NonSerialized]internal NLineProperties				m_HoverLineProperties;
		[NonSerialized]internal NLineProperties				m_SelectLineProperties;
		[NonSerialized]internal NShadow						m_Shadow;

		/// <summary>
		/// Created once in the constructor and kept for the panel's lifetime. Unlike the fields
		/// above, they are not marked NonSerialized.
		/// </summary>
		internal NShapesBand						m_ShapesBand;
		internal NLinksBand							m_LinksBand;

		#region ZenlaRenPanelBar() constructor

		/// <summary>
		/// Creates a new instance of the <see cref="ZenlaRenPanelBar"/> class.
		/// </summary>
		public ZenlaRenPanelBar()
		{
			// This assigns the ImageList whose entries the caption image indexes 0 and 1 below
			// refer to.
			InitializeComponent();

            m_Device = new ZenlaRenGraphicsDeviceGDI();
            m_Device.InitPrimitives();

            m_ShapesBand = new NShapesBand();
            m_LinksBand = new NLinksBand();
            // Both bands stay disabled until DiagramControl receives a non-null control.
            m_ShapesBand.Enabled = false;
            m_LinksBand.Enabled = false;
            
			this.Bands.Add(m_ShapesBand);
			this.Bands.Add(m_LinksBand);
									   
            // naming
            m_ShapesBand.CaptionImageIndex = 0;
            m_LinksBand.CaptionImageIndex = 1;

			// create basic defaults
			m_FillEffect = new NFillEffect();
			// This is only the initial color; OnSystemColorsChanged replaces it with a color
			// blended from ControlLightLight and Control.
			m_FillEffect.SetSolidColor(SystemColors.Window);

			m_HoverFillEffect = new NFillEffect();
			m_HoverFillEffect.SetSolidColor(SystemColors.Info);

			m_SelectFillEffect = new NFillEffect();
			// NDrawHelper.CalculateColor derives the selection color from Highlight and
			// ControlLightLight, using the weight argument 100.
			Color color = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 100);
			m_SelectFillEffect.SetSolidColor(color);
			
			m_LineProperties = new NLineProperties(1, SystemColors.WindowText);
			m_SelectLineProperties = new NLineProperties(1, SystemColors.Highlight);
			m_HoverLineProperties = new NLineProperties(1, SystemColors.WindowText);

			// shadow
			m_Shadow = new NShadow();
			// The shadow is offset 3 units right and 3 units down from the shape.
			m_Shadow.Type = ShadowType.Normal;
			m_Shadow.Color = SystemColors.ControlDark;
			m_Shadow.Offset = new PointF(3, 3);
		}

		#endregion

		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// The selectors are resized after the base load has run.
			m_ShapesBand.m_ImageSelector.UpdateSize();
			m_LinksBand.m_ImageSelector.UpdateSize();
		}

		protected override void OnSystemColorsChanged(EventArgs e)
		{
			base.OnSystemColorsChanged (e);
			// Each effect is recolored in place rather than replaced, so any holder of the same
			// reference sees the new color. The line properties and the shadow keep their colors.
			Color color;

			// Normal
			{
				color = NDrawHelper.CalculateColor(SystemColors.ControlLightLight, SystemColors.Control, 150);
				m_FillEffect.SetSolidColor(color);

				color = NDrawHelper.CalculateColor(SystemColors.ControlLightLight, SystemColors.Highlight, 150);
				m_HoverFillEffect.SetSolidColor(color);

				color = NDrawHelper.CalculateColor(SystemColors.ControlLightLight, SystemColors.Highlight, 100);
				m_SelectFillEffect.SetSolidColor(color);
			}
		}

		#endregion

		#region UI

		internal void ShowFillEffectEditor(NFillEffect effect)
		{
			// The editor works on a clone, so cancelling leaves the effect untouched. On
			// acceptance, the clone's values are copied back into the same instance, and only the
			// currently expanded band, if any, is refreshed.
			NFillEffect copy = (NFillEffect)effect.Clone();
			if (copy.ShowEditor(FormStartPosition.CenterParent, Point.Empty))
			{
				effect.InitFromFillEffect(copy);
				NBand expanded_band = this.GetExpandedBand();
				if (expanded_band != null)
					expanded_band.Refresh();
			}
		}

		internal void ShowLinePropertiesEditor(NLineProperties line)
		{
			// Uses the same clone, edit and copy-back pattern as ShowFillEffectEditor, so a
			// cancelled dialog leaves the line unchanged.
			NLineProperties copy = (NLineProperties)line.Clone();
			if (copy.ShowEditor(FormStartPosition.CenterParent, Point.Empty))
			{
				line.InitFromLineProperties(copy);
				NBand expanded_band = this.GetExpandedBand();
				if (expanded_band != null)
					expanded_band.Refresh();
			}
		}

		internal void InitContextMenu()
		{
			// This dereferences m_Control without a null check, so it may only run after a control
			// is attached. The DiagramControl setter calls it on every attach and replaces any
			// previous menu.
			ContextMenu menu = new ContextMenu();
			NOwnerDrawMenuItem menu_item;
			
			EventHandler handler = new System.EventHandler(this.MenuItemClicked);

			// normal
			{
				// The order of items matters because MenuItemClicked chooses the edited object by
				// each item's Index.
				menu_item = new NOwnerDrawMenuItem("Fill Effect...");
				menu_item.Click += handler;
				menu_item.Image = m_Control.m_CommandManager.m_StandardImages.Images[15];
				menu.MenuItems.Add(menu_item);
			
				menu_item = new NOwnerDrawMenuItem("Hover Fill Effect...");
				menu_item.Click += handler;
				menu_item.Image = m_Control.m_CommandManager.m_StandardImages.Images[15];
				menu.MenuItems.Add(menu_item);
			
				menu_item = new NOwnerDrawMenuItem("Select Fill Effect...");
				menu_item.Click += handler;
				menu_item.Image = m_Control.m_CommandManager.m_StandardImages.Images[15];
				menu.MenuItems.Add(menu_item);
			
				// The separator occupies index 3, which MenuItemClicked ignores because it has no
				// case for it.
				menu_item = new NOwnerDrawMenuItem("-");
				menu.MenuItems.Add(menu_item);
			
				menu_item = new NOwnerDrawMenuItem("Line Properties...");
				menu_item.Click += handler;
				menu_item.Image = m_Control.m_CommandManager.m_GridImages.Images[4];
				menu.MenuItems.Add(menu_item);
			
				menu_item = new NOwnerDrawMenuItem("Hover Line Properties...");
				menu_item.Click += handler;
				menu_item.Image = m_Control.m_CommandManager.m_GridImages.Images[4];
				menu.MenuItems.Add(menu_item);
			
				menu_item = new NOwnerDrawMenuItem("Select Line Properties...");
				menu_item.Click += handler;
				menu_item.Image = m_Control.m_CommandManager.m_GridImages.Images[4];
				menu.MenuItems.Add(menu_item);
			}

			this.ContextMenu = menu;
		}

		private void MenuItemClicked(object sender, System.EventArgs e)
		{
			// Index is the item's position in the menu. For example, "Hover Line Properties..." is
			// the sixth item, so its index is 5 and it opens m_HoverLineProperties.
			int index = (sender as MenuItem).Index;

			switch (index)
			{
				case 0: ShowFillEffectEditor(m_FillEffect); break;
				case 1: ShowFillEffectEditor(m_HoverFillEffect); break;
				case 2: ShowFillEffectEditor(m_SelectFillEffect); break;
				
				case 4: ShowLinePropertiesEditor(m_LineProperties); break;
				case 5: ShowLinePropertiesEditor(m_HoverLineProperties); break;
				case 6: ShowLinePropertiesEditor(m_SelectLineProperties); break;
			}
		}
		
		/// <summary>
		/// This runs when the shapes selector's selection changes while a control is attached.
		/// </summary>
		private void ShapeSelector_SelectedItemChanged(object sender, EventArgs e)
		{
			if (m_Interactivity == null)
				return;

			// set insert shape mode
			m_Interactivity.ActiveOperation = InteractivityOperation.InsertShape;

			// set the style for the next inserted shape
			NShapeItem item = (NShapeItem)m_ShapesBand.m_ImageSelector.SelectedPanel;
			// The cast assumes every panel in the shapes selector is an NShapeItem; the chosen
			// style becomes the default for shapes inserted next.
			m_Document.Nodes.DefaultShapeProps.Style = item.m_Style;
		}
		
		private void LinkSelector_SelectedItemChanged(object sender, EventArgs e)
		{
			if (m_Interactivity == null)
				return;
            
			// set insert link mode
			m_Interactivity.ActiveOperation = InteractivityOperation.InsertLink;

			// set the style for the next inserted link
			NLinkItem item = (NLinkItem)m_LinksBand.m_ImageSelector.SelectedPanel;
			// The links counterpart stores the item's Style as the default line style for the next
			// inserted link.
			m_Document.Links.DefaultLineProps.Style = item.Style;
		}

		#endregion

		#region Designer

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList m_Images;

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ZenlaRenPanelBar));
			this.m_Images = new System.Windows.Forms.ImageList(this.components);
			// 
			// m_Images
			// 
			this.m_Images.ImageSize = new System.Drawing.Size(16, 16);
			this.m_Images.ImageStream = ((System.Windows.Forms.ImageListStreamer )(resources.GetObject("m_Images.ImageStream")));
			this.m_Images.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ZenlaRenPanelBar
			// 
			this.ImageList = this.m_Images;
			this.Name = "ZenlaRenPanelBar";
		}
		#endregion
		#endregion

		#region Properties

		/// <summary>
		/// Attach a ZenlaRenControl object this panel bar will serve to
		/// </summary>
		[DefaultValue(null)]
		[Category("Nevron ZenlaRenPanelBar")]
		[Description("Attach a ZenlaRenControl object this panel bar will serve to")]
		public ZenlaRenControl DiagramControl
		{
			get
			{
				return m_Control;
			}

			set
			{
				// The field is assigned before the null test, so after a detach the getter returns
				// null.
				m_Control = value;
				if (value != null)
				{
					m_Document = m_Control.Document;
					m_Interactivity = m_Document.Interactivity;

					// Any subscription from a previously attached control is removed first, so attaching
					// one control after another does not run each selection handler twice.
					m_ShapesBand.m_ImageSelector.SelectedItemChanged -= new System.EventHandler(this.ShapeSelector_SelectedItemChanged);
					// In C#, removing a handler that was never added has no effect, so the first
					// attach also passes through this step.
					m_LinksBand.m_ImageSelector.SelectedItemChanged -= new System.EventHandler(this.LinkSelector_SelectedItemChanged);
					m_ShapesBand.m_ImageSelector.SelectedItemChanged += new System.EventHandler(this.ShapeSelector_SelectedItemChanged);
					m_LinksBand.m_ImageSelector.SelectedItemChanged += new System.EventHandler(this.LinkSelector_SelectedItemChanged);

					// Each attach builds a new context menu with images from this control's
					// command manager.
					this.InitContextMenu();

					m_ShapesBand.Enabled = true;
					m_LinksBand.Enabled = true;
				}
				else
				{
					m_Interactivity = null;
					m_Document = null;
					
					// Detaching stops selector changes from touching the former document.
					m_ShapesBand.m_ImageSelector.SelectedItemChanged -= new System.EventHandler(this.ShapeSelector_SelectedItemChanged);
					m_LinksBand.m_ImageSelector.SelectedItemChanged -= new System.EventHandler(this.LinkSelector_SelectedItemChanged);
				   
					m_ShapesBand.Enabled = false;
					m_LinksBand.Enabled = false;

					// The menu is disposed but the ContextMenu property is not cleared; a later
					// attach assigns a new menu.
					if (this.ContextMenu != null)
						this.ContextMenu.Dispose();
				}
			}
		}

		/// <summary>
		/// Gives you access to the normal fill effect value of the panel bar.
		/// </summary>
		[Category("Nevron ZenlaRenPanelBar")]
		[Description("Gives you access to the normal fill effect value of the panel bar.")]
		public NFillEffect NormalFillEffect
		{
			get
			{
				return m_FillEffect;
			}

			set
			{
				// A null value is ignored and the previous effect is kept, so the getter never
				// returns null through this setter.
				if (value == null)
					return;

				m_FillEffect = value;
				// The panel is repainted only once its handle exists. Before that, the new value
				// simply takes effect at the first paint.
				if (this.Created)
					this.Refresh();
			}
		}

		/// <summary>
		/// Gives you access to the hover fill effect (applied to the shapes when the mouse is over them)
		/// </summary>
		[Category("Nevron ZenlaRenPanelBar")]
		[Description("Gives you access to the hover fill effect (applied to the shapes when the mouse is over them)")]
		public NFillEffect HoverFillEffect
		{
			get
			{
				return m_HoverFillEffect;
			}

			set
			{
				// As with NormalFillEffect, a null value is ignored.
				if (value == null)
					return;

				m_HoverFillEffect = value;
				if (this.Created)
					this.Refresh();
			}
		}

		/// <summary>
		/// Gives you access to the selected fill (applied to the currently selected shape)
		/// </summary>
		[Category("Nevron ZenlaRenPanelBar")]
		[Description("Gives you access to the selected fill (applied to the currently selected shape)")]
		public NFillEffect SelectedFillEffect
		{
			get
			{
				return m_SelectFillEffect;
			}

			set
			{
				if (value == null)
					return;

				m_SelectFillEffect = value;
				if (this.Created)
					this.Refresh();
			}
		}

		/// <summary>
		/// Gives you access to the line properties used for shape borders and line links.
		/// </summary>
		[Category("Nevron ZenlaRenPanelBar")]
		[Description("Gives you access to the line properties used for shape borders and line links.")]
		public NLineProperties LineProperties
		{
			get
			{
				return m_LineProperties;
			}

			set
			{
				// As with the fill effects, a null value is ignored, and Refresh runs only after
				// the control is created.
				if (value == null)
					return;

				m_LineProperties = value;
				if (this.Created)
					this.Refresh();
			}
		}
		
		/// <summary>
		/// Gives you access to the hover line properties applied to shape borders and line links when the mouse is over them.
		/// </summary>
		[Category("Nevron ZenlaRenPanelBar")]
		[Description("Gives you access to the hover line properties applied to shape borders and line links when the mouse is over them.")]
		public NLineProperties HoverLineProperties
		{
			get
			{
				return m_HoverLineProperties;
			}

			set
			{
				if (value == null)
					return;

				m_HoverLineProperties = value;
				if (this.Created)
					this.Refresh();
			}
		}

		/// <summary>
		/// Gives you access to the selected line properties (applied to the currently selected shape border or line link)
		/// </summary>
		[Category("Nevron ZenlaRenPanelBar")]
		[Description("Gives you access to the selected line properties (applied to the currently selected shape border or line link)")]
		public NLineProperties SelectLineProperties
		{
			get
			{
				return m_SelectLineProperties;
			}

			set
			{
				if (value == null)
					return;

				// The property replaces the object reference. In contrast, the context menu editor
				// changes the existing instance in place.
				m_SelectLineProperties = value;
				if (this.Created)
					this.Refresh();
			}
		}

		#endregion
	}
}
