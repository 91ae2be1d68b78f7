/*
 * Manages a matrix of gradient panels that can show either a custom list or 15 predefined
 * gradients from a scheme. On construction, Init builds custom panels from the entries of a new
 * NAdvancedGradientGallery and then loads the active set into m_arrPanels. Setting the selected
 * description selects an equal panel, or else adds a new custom panel. StoreGallery writes the
 * flagged custom panels back through the gallery's WriteToRegistry.
 */
using System;
using System.Drawing;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Represents a gallery for NAdvancedGradientPanel items.
	/// </summary>
	internal class NAdvancedGradientGallery: NGallery
	{
		/// <summary>
		/// constructor
		/// </summary>
		public NAdvancedGradientGallery() : base("AdvancedGradientGallery")
		{
		}

		/// <summary>
		/// Factory method
		/// </summary>
		/// <returns></returns>
		protected override NGalleryItem CreateNewGalleryItem()
		{
			// Makes the gallery create NAGGalleryItem entries, which Init and StoreGallery cast to
			// and construct.
			return new NAGGalleryItem();
		}
	}

	/// <summary>
	/// A panel for advanced gradient selection in a matrix structure.
	/// </summary>
	internal class NAdvancedGradientSelector : NImageSelector
	{
		/// <summary>
		/// Picks which set Init loads. Both constructors set it to true before Init runs.
		/// </summary>
		protected bool m_bUseCustomGradients;
		/// <summary>
		/// Custom panels. In custom mode these same panel objects are also placed in m_arrPanels.
		/// </summary>
		protected System.Collections.ArrayList m_arrCustomAdvancedGradients;


		#region contructors
		public NAdvancedGradientSelector(Size panelSize, Size panelDistance, LayoutStrategy layoutStrategy) :
			base(panelSize, panelDistance, layoutStrategy)
		{
			m_bUseCustomGradients = true;
			m_arrCustomAdvancedGradients = new System.Collections.ArrayList();
			Init();
		}

		public NAdvancedGradientSelector() : base(new Size(60, 60), new Size(2, 2), LayoutStrategy.lsHorizontalOverflow)
		{
			m_bUseCustomGradients = true;
			m_arrCustomAdvancedGradients = new System.Collections.ArrayList();
			Init();
		}
		#endregion
		#region Properties
		public System.Collections.ArrayList CustomAdvancedGradients
		{
			get
			{
				return m_arrCustomAdvancedGradients;
			}
		}
		
		public NAdvancedGradientFill SelectedAdvancedGradientDescription
		{
			get
			{
				NAdvancedGradientPanel panel = 
					(NAdvancedGradientPanel)SelectedPanel;
				if (panel == null) 
				{
					return null;
				}
				return panel.AdvancedGradientDescription;
			}
			set
			{
				int i;
				// Linear search that compares each panel's description with == against value. When
				// nothing matches, i ends equal to Count.
				for (i=0; i<m_arrPanels.Count; i++)
				{
					if (((NAdvancedGradientPanel)
						m_arrPanels[i]).AdvancedGradientDescription == value)
						break;
				}
				if (i<m_arrPanels.Count)
				{
					SelectedPanelIndex = i;
				}
				else
				{
					// An unmatched value becomes a new panel appended to both lists. It is
					// selected at the last index, so the layout must be rearranged.
					NAdvancedGradientPanel newPanel = new NAdvancedGradientPanel(
						this,4, value);
					m_arrPanels.Add(newPanel);
					m_arrCustomAdvancedGradients.Add(newPanel);
					SelectedPanelIndex = m_arrPanels.Count - 1;
					RearrangePanels();
				}
				SmartInvalidate();
			}
		}
		#endregion
		#region Methods
		public void LoadGradientsInSelector(
			bool bUseCustomGradients,
			GraphicsCore.AdvancedGradientScheme nAdvancedGradientScheme)
		{
			//rescue selected panel index
			int nPanelIndex = SelectedPanelIndex;
			ClearPanels();//clears panels and frees resources

			if (bUseCustomGradients)
			{
				for (int i=0; i<m_arrCustomAdvancedGradients.Count; i++)
				{
            		m_arrPanels.Add(m_arrCustomAdvancedGradients[i]);
				}
			}
			else
			{
				NAdvancedGradientPanel newPanel; 
				// Builds 15 panels, passing index i (0–14) to choose each predefined gradient of
				// the scheme.
				for (int i=0; i<15; i++)
				{
					NAdvancedGradientFill description;
					description = new NAdvancedGradientFill();
                    description.SetPredefindedAdvancedGradient(nAdvancedGradientScheme, i);
					newPanel = new NAdvancedGradientPanel(this, 
						4,  description);
					m_arrPanels.Add(newPanel);
				}
			}

			RearrangePanels();
			// Restores the earlier selection, clamped to the new size. For example, index 20 with
			// 15 panels becomes 14. With no panels it becomes -1, and no selection is set.
			if (nPanelIndex>=m_arrPanels.Count)
			{
				nPanelIndex = m_arrPanels.Count-1;
			}
			if (nPanelIndex>=0)
			{
				SelectedPanelIndex = nPanelIndex;
			}
		}

		internal void StoreGallery()
		{
			NAdvancedGradientPanel panel;
			// Builds a fresh gallery that is cleared and then filled only with custom panels
			// flagged StoreInGallery, so the written contents match the current flags.
			NAdvancedGradientGallery gallery = new NAdvancedGradientGallery();
			gallery.Clear();
			for (int i=0; i<m_arrCustomAdvancedGradients.Count; i++)
			{
				panel = (NAdvancedGradientPanel)m_arrCustomAdvancedGradients[i];
				if (panel.StoreInGallery)
				{
					gallery.Add(
						new NAGGalleryItem(panel.AdvancedGradientDescription, 
						        panel.Alias));
				}
			}
        		gallery.WriteToRegistry();
		}
		#endregion

		#region privates
		protected void Init()
		{
			ClearPanels(); //the constructor has been called by the base class maybe some 
			//panels are in there. the custom panels are freed.
			//clear the remaining panels even if they are the predefined ones so no cleanup
			//is done!!!
			m_arrCustomAdvancedGradients.Clear();
			NAdvancedGradientPanel newPanel;
			NAdvancedGradientGallery gallery = new NAdvancedGradientGallery();
			// Each gallery entry becomes a custom panel flagged StoreInGallery, so StoreGallery
			// writes it back.
			for (int i=0; i<gallery.Count; i++)
			{
				NAGGalleryItem item = (NAGGalleryItem)gallery[i];
				newPanel = new NAdvancedGradientPanel(this, 
					4,  item.AdvancedGradientDescription);
				newPanel.Alias = item.Alias;
				newPanel.StoreInGallery = true;
				m_arrCustomAdvancedGradients.Add(newPanel);
			}
			LoadGradientsInSelector(m_bUseCustomGradients,
				GraphicsCore.AdvancedGradientScheme.agsClassic);
			RearrangePanels();
		}

		protected void ClearPanels()
		{
			// Disposes every panel currently shown before emptying the list, including panels that
			// are shared with the custom list.
			for (int i=0; i<m_arrPanels.Count; i++)
			{
				//free panels!
				((NAdvancedGradientPanel)m_arrPanels[i]).Dispose();
			}
			m_arrPanels.Clear();
		}
		#endregion
	}
}
