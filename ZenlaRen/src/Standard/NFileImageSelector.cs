/*
 * Builds a panel grid of image files from the stored gallery, keeping only entries whose files
 * exist. SelectedImageFile maps the selection to a file path, and setting it selects a matching
 * panel or appends a new one. StoreGallery writes the panels flagged StoreInGallery back to the
 * registry.
 */
using System;
using System.Drawing;
using System.IO;

namespace ZenlaRen.Standard
{
	internal class NFileImageSelector : NImageSelector
	{
		public NFileImageSelector(Size panelSize, Size panelDistance, LayoutStrategy layoutStrategy)
			: base(panelSize, panelDistance, layoutStrategy)
		{
			// Init runs before the delete-button flag is set.
			Init();
			// Whether to accept the delete-button
			m_bAcceptDeleteButton = true;
		}

		public NFileImageSelector()
			: base(new Size(60, 60), new Size(2, 2), LayoutStrategy.lsHorizontalOverflow)
		{
			Init();
		}

		internal String SelectedImageFile
		{
			get
			{
				NImagePanel panel = (NImagePanel) SelectedPanel;
				// Returns "" when nothing is selected, when the file no longer exists, or when
				// FileInfo throws on the path.
				if (panel == null)
					return "";
				try
				{
					if (new FileInfo(panel.FileName).Exists)
					{
						return panel.FileName;
					}
				}
				catch (Exception) {
					return "";
				}
				return "";
			}
			set
			{
				if ((value == null) || ((System.String) value == "" ))
					return;
				// Matches by exact, case-sensitive string comparison of file names.
				for (int i = 0; i < this.m_arrPanels.Count; i++)
				{
					if (((NImagePanel)m_arrPanels[i]).FileName == value)
					{
						SelectedPanelIndex = i;
						return;
					}
				}
				// An unknown path becomes a new last panel, and the grid is relaid out before
				// selecting it.
				AddPanel(new NImagePanel(this, 4, value, "", false));
				RearrangePanels();
				SelectedPanelIndex = m_arrPanels.Count - 1;
			}
		}

		internal void StoreGallery()
		{
			NImageGallery gallery = new NImageGallery();
			// The gallery is cleared first, so only flagged panels remain after the write.
			gallery.Clear();
			for (int i = 0; i < this.m_arrPanels.Count; i++)
			{
				NImagePanel panel = (NImagePanel)m_arrPanels[i];
				if (panel.StoreInGallery)
				{
					gallery.Add(new NImageGalleryItem(panel.FileName, panel.Alias));
				}
			}
			gallery.WriteToRegistry();
		}

		protected void Init()
		{
			NImageGallery gallery = new NImageGallery();
			m_arrPanels.Clear();

			for (int i = 0; i < gallery.Count; i++)
			{
				NImagePanel panel = null;
				NImageGalleryItem item = (NImageGalleryItem)gallery[i];
				try
				{
					// Entries with missing files, or paths that make FileInfo throw, are skipped
					// without error.
					if (new FileInfo(item.FileName).Exists)
					{
						panel = new NImagePanel(this, 4, item.FileName, item.Alias, true);
					}
				}
				catch (Exception) {}

				if (panel != null)
					m_arrPanels.Add(panel);
			}
			RearrangePanels();
		}
	}
}
