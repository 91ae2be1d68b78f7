/*
 * Sets up and runs printing of a diagram document through System.Drawing.Printing, holding the
 * chosen printer, paper, margin and fit settings, with lengths in the document's measurement unit.
 * The constructor lists the installed printers and loads the system default settings. Setting
 * PrinterName re-reads that printer's paper sizes and sources, loads its defaults and rebuilds the
 * unit converter. For preview and printing, NBitmapRenderer draws a copy of the document to a
 * bitmap. Print builds a PrintDocument from the stored settings, and its page handler renders one
 * bitmap sized to the printable margin area and draws it.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using ZenlaRen.Graphics2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;
using ZenlaRen.Diagram.VisualInterface;
using System.Collections;

namespace ZenlaRen.Diagram
{
	public class NPrintManager
	{
		#region private members
		/// <summary>
		/// The printer name must be one of m_arrInstalledPrinters; the paper size and source names
		/// must match an entry in m_arrPaperSizes and m_arrPaperSources, or GetPrintDocument
		/// returns null.
		/// </summary>
		internal		string						m_sPrinterName;
		internal		string						m_sPaperSize;
		internal		string						m_sPaperSource;
		internal		short						m_nCopies;
		internal		bool						m_bLandscape;
		internal		bool						m_bGrayScale;
		internal		bool						m_bUseAntialiasing;
		/// <summary>
		/// The margins are in the document's measurement unit; GetPrintDocument converts them to
		/// hundredths of an inch.
		/// </summary>
		internal		float						m_fLeftMargin;
		internal		float						m_fRightMargin;
		internal		float						m_fTopMargin;
		internal		float						m_fBottomMargin;
		internal		FitStrategy					m_FitStrategy;
		internal		ContentAlignment			m_DocumentAlignment;

		internal		NDocument					m_Document;
		/// <summary>
		/// Renders the whole document into a 32bpp ARGB bitmap, for both the preview and the
		/// printed page.
		/// </summary>
		internal		NBitmapRenderer				m_Renderer;	

		/// <summary>
		/// Converts between inches and the document unit; UpdateMeasureUnitConverter sets it from
		/// the current printer's measurement graphics.
		/// </summary>
		internal		NMeasureUnitConverter		m_Converter;
		internal		ArrayList					m_arrInstalledPrinters;
		internal		ArrayList					m_arrPaperSources;
		/// <summary>
		/// Holds PaperSize objects. Once a printer is set, the last entry is the "Custom" size,
		/// which UpdatePaperSize resizes in place.
		/// </summary>
		internal		ArrayList					m_arrPaperSizes;

		private static	string						s_CustomPaperSize;
		#endregion

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		static NPrintManager()
		{
			// This name marks the appended custom paper size and is matched by name like any
			// printer size.
			s_CustomPaperSize				= "Custom";
		}

		#region constructors
		public NPrintManager( NDocument document )
		{
			// The wait cursor covers printer enumeration and the loading of default settings,
			// which query the print system.
			System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;


			// document
			m_Document						= document;
			m_Converter						= new NMeasureUnitConverter();

			// renderer
			m_Renderer						= new NBitmapRenderer( m_Document );
			m_Renderer.m_ExportedContent	= ExportedDocumentContent.EntireDocument;
			m_Renderer.m_PixelFormat		= System.Drawing.Imaging.PixelFormat.Format32bppArgb;			

			// lists
			m_arrInstalledPrinters			= new ArrayList();
			m_arrPaperSources				= new ArrayList();
			m_arrPaperSizes					= new ArrayList();

			EnumerateInstalledPrinters( m_arrInstalledPrinters );

			// The PrinterName setter needs the printer list filled first, because it rejects names
			// not found in m_arrInstalledPrinters.
			LoadDefaultSettings();

			// other members
			m_FitStrategy					= FitStrategy.Fit;
			m_DocumentAlignment				= ContentAlignment.TopLeft;

			// restore cursor
			System.Windows.Forms.Cursor.Current = cursor;
		}
		#endregion


		#region public properties
		public  string						PrinterName				
		{ 
			get 
			{ 
				return m_sPrinterName; 
			}
			set 
			{ 
				// Leaving early when the name is unchanged means a repeat assignment does not
				// re-enumerate paper sizes or reload defaults.
				if ( m_sPrinterName == value )
					return;

				if ( m_arrInstalledPrinters.IndexOf( value ) == -1 )
					throw new Exception("This is not a valid printer name");
				
				m_sPrinterName			= value;			

				// The paper list is rebuilt before the defaults load, because the PaperSize and
				// PaperSource setters check names against these lists.
				EnumeratePaperSizes( m_arrPaperSizes, true );
				EnumeratePaperSources( m_arrPaperSources );

				LoadPrinterDefaultSettings( m_sPrinterName );
				UpdateMeasureUnitConverter();
			} 
		}

		public  string						PaperSource
		{ 
			get 
			{ 
				return m_sPaperSource; 
			}
			set 
			{ 
				if ( m_sPaperSource	== value )
					return;

				if ( GetPaperSourceIndex( value ) == -1 )
					throw new Exception("This is not a valid paper source for the current printer");

				m_sPaperSource = value;
			} 
		}

		public  string						PaperSize				
		{ 
			get 
			{ 
				return m_sPaperSize; 
			}
			set 
			{ 
				if ( m_sPaperSize == value )
					return;

				if ( GetPaperSizeIndex( value ) == -1 )
					throw new Exception("This is not a valid paper size for the current printer");

				m_sPaperSize = value;
			} 
		}

		/// <summary>
		/// Reads the selected PaperSize, stored in hundredths of an inch, and converts it to the
		/// document unit. For example, a width of 850 with an inch scale of 1 gives 850 * 1 / 100 =
		/// 8.5.
		/// </summary>
		public  float						PaperWidth				
		{ 
			get
			{
				int						nPaperSizeIndex = GetPaperSizeIndex( m_sPaperSize );
				PaperSize				paperSize		= (PaperSize)m_arrPaperSizes[ nPaperSizeIndex ];
				float					fScale			= m_Converter.GetScaleX( MeasurementUnit.Inch, m_Document.m_MeasurementUnit );

				return paperSize.Width * fScale / 100;
			}
			set
			{
				// The height is kept as it is, so both sides can be matched together against the
				// printer's standard sizes.
				float					fWidth			= value;
				float					fHeight			= PaperHeight;

				// Converts both sides to hundredths of an inch, the unit of the PaperSize entries
				// that UpdatePaperSize compares them against.
				GetSizeInHundredsOfInch( ref fWidth, ref fHeight );
				UpdatePaperSize( fWidth, fHeight );
			}
		}

		public  float						PaperHeight				
		{
			get
			{
				int						nPaperSizeIndex = GetPaperSizeIndex( m_sPaperSize );
				PaperSize				paperSize		= (PaperSize)m_arrPaperSizes[ nPaperSizeIndex ];
				float					fScale			= m_Converter.GetScaleY( MeasurementUnit.Inch, m_Document.m_MeasurementUnit );

				return paperSize.Height * fScale / 100;
			}
			set
			{
				float					fWidth			= PaperWidth;
				float					fHeight			= value;
				
				GetSizeInHundredsOfInch( ref fWidth, ref fHeight );
				UpdatePaperSize( fWidth, fHeight );
			} 
		}

		public  short						Copies	
		{ 
			get 
			{ 
				return m_nCopies;
			}
			set 
			{ 
				if ( m_nCopies == value )
					return;

				m_nCopies = value;
			} 
		}

		public  bool						Landscape				
		{ 
			get 
			{ 
				return m_bLandscape;
			}
			set 
			{ 
				if ( m_bLandscape == value )
					return;

				m_bLandscape = value;
			} 
		}

		public  bool						GrayScale				
		{ 
			get 
			{ 
				return m_bGrayScale;
			}
			set 
			{ 
				if ( m_bGrayScale == value )
					return;

				m_bGrayScale = value;
			} 
		}

		public  bool						UseAntialiasing			
		{ 
			get 
			{ 
				return m_bUseAntialiasing;
			}
			set 
			{ 
				if ( m_bUseAntialiasing == value )
					return;

				m_bUseAntialiasing = value;
			} 
		}

		public  float						LeftMargin				
		{ 
			get 
			{ 
				return m_fLeftMargin;
			}
			set 
			{ 
				if ( m_fLeftMargin == value )
					return;

				m_fLeftMargin = value;
			} 
		}
		public  float						RightMargin				
		{ 
			get 
			{ 
				return m_fRightMargin;
			}
			set 
			{ 
				if ( m_fRightMargin == value )
					return;

				m_fRightMargin = value;
			} 
		}
		public  float						TopMargin				
		{ 
			get 
			{ 
				return m_fTopMargin;
			}
			set 
			{ 
				if ( m_fTopMargin == value )
					return;

				m_fTopMargin = value;
			} 
		}
		public  float						BottomMargin			
		{ 
			get 
			{ 
				return m_fBottomMargin;
			}
			set 
			{ 
				if ( m_fBottomMargin == value )
					return;

				m_fBottomMargin = value;
			} 
		}

		public  FitStrategy					FitStrategy				
		{ 
			get 
			{ 
				return m_FitStrategy;
			}
			set 
			{ 
				if ( m_FitStrategy == value )
					return;

				m_FitStrategy = value;
			} 
		}

		public  ContentAlignment			DocumentAlignment		
		{ 
			get 
			{ 
				return m_DocumentAlignment;
			}
			set 
			{ 
				if ( m_DocumentAlignment == value )
					return;

				m_DocumentAlignment = value;
			} 
		}
		#endregion

		#region public methods
		/// <summary>
		/// Fills the list with the printer names from PrinterSettings.InstalledPrinters, clearing
		/// it first so repeated calls do not add duplicates.
		/// </summary>
		public void				EnumerateInstalledPrinters( ArrayList installedPrinters )
		{
			installedPrinters.Clear();

			foreach( string s in PrinterSettings.InstalledPrinters )
			{
				installedPrinters.Add(s);
			}
		}

		/// <summary>
		/// Throws when no printer is named. Otherwise it lists that printer's paper sizes and can
		/// append a "Custom" entry sized to the document page.
		/// </summary>
		public void				EnumeratePaperSizes( ArrayList paperSizes, bool includeCustomSize )
		{
			if ( m_sPrinterName.Length == 0 )
				throw new Exception("PrinterName not specified");

			paperSizes.Clear();

			PrintDocument		doc		= new PrintDocument();
			doc.PrinterSettings.PrinterName = m_sPrinterName;

			foreach( PaperSize p in doc.PrinterSettings.PaperSizes )
			{
				paperSizes.Add(p);
			}

			if ( includeCustomSize )
			{
				float fWidth			= m_Document.m_Page.m_fWidth;
				float fHeight			= m_Document.m_Page.m_fHeight;
				// The page size is in the document unit; the custom PaperSize needs whole
				// hundredths of an inch, so the values are converted and then truncated.
				GetSizeInHundredsOfInch( ref fWidth, ref fHeight );

				PaperSize				paperSize = new PaperSize(s_CustomPaperSize, (int)fWidth, (int)fHeight );
				paperSizes.Add( paperSize );
			}
		}

		/// <summary>
		/// Lists the paper sources of the current printer, and throws when no printer name is set.
		/// </summary>
		public void				EnumeratePaperSources( ArrayList paperSources )
		{
			if ( m_sPrinterName.Length == 0 )
				throw new Exception("PrinterName not specified");

			PrintDocument		doc		= new PrintDocument();
			paperSources.Clear();

			doc.PrinterSettings.PrinterName = m_sPrinterName;

			foreach( PaperSource p in doc.PrinterSettings.PaperSources )
			{
				paperSources.Add(p);
			}
		}

		/// <summary>
		/// Applies the system default printer's page settings. Assigning PrinterName first runs the
		/// setter, which fills the paper lists that the PaperSize and PaperSource setters then
		/// check against.
		/// </summary>
		public void LoadDefaultSettings()
		{
			PrintDocument			doc				= new PrintDocument();

			PrinterName				= doc.DefaultPageSettings.PrinterSettings.PrinterName;			
			PaperSize				= doc.DefaultPageSettings.PaperSize.PaperName;
			PaperSource				= doc.DefaultPageSettings.PaperSource.SourceName;
			Landscape				= doc.DefaultPageSettings.Landscape;	
			GrayScale				= ! (doc.DefaultPageSettings.Color); 

			float					fScaleX = m_Converter.GetScaleX( MeasurementUnit.Inch, 
																	m_Document.m_MeasurementUnit );
			float					fScaleY = m_Converter.GetScaleY( MeasurementUnit.Inch, 
																	m_Document.m_MeasurementUnit );

			// Margins come in hundredths of an inch; each is scaled to the document unit and
			// divided by 100. For example, 100 with a scale of 1 gives 1.
			Margins					margins = doc.DefaultPageSettings.Margins;

			m_fLeftMargin			= margins.Left * fScaleX / 100;
			m_fRightMargin			= margins.Right * fScaleX / 100;
			m_fTopMargin			= margins.Top * fScaleY / 100;
			m_fBottomMargin			= margins.Bottom * fScaleY / 100;

			Copies					= doc.DefaultPageSettings.PrinterSettings.Copies;
		}
		#endregion


		#region private helper methods
		/// <summary>
		/// Loads a given printer's default paper size, source, orientation, color mode, margins and
		/// copies, in the same way as LoadDefaultSettings but for a named printer.
		/// </summary>
		private void			LoadPrinterDefaultSettings( string sPrinterName )
		{
			PrintDocument			doc		= new PrintDocument();
			doc.PrinterSettings.PrinterName = sPrinterName;

			PaperSize				= doc.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
			PaperSource				= doc.PrinterSettings.DefaultPageSettings.PaperSource.SourceName;
			Landscape				= doc.PrinterSettings.DefaultPageSettings.Landscape;	
			GrayScale				= ! (doc.PrinterSettings.DefaultPageSettings.Color); 

			float					fScaleX = m_Converter.GetScaleX( MeasurementUnit.Inch, 
				m_Document.m_MeasurementUnit );
			float					fScaleY = m_Converter.GetScaleY( MeasurementUnit.Inch, 
				m_Document.m_MeasurementUnit );

			Margins					margins = doc.PrinterSettings.DefaultPageSettings.Margins;

			m_fLeftMargin			= margins.Left * fScaleX / 100;
			m_fRightMargin			= margins.Right * fScaleX / 100;
			m_fTopMargin			= margins.Top * fScaleY / 100;
			m_fBottomMargin			= margins.Bottom * fScaleY / 100;

			Copies					= doc.PrinterSettings.Copies;
		}

		/// <summary>
		/// Takes margins, fit and alignment from the document page. The width is assigned first and
		/// the height second; each goes through UpdatePaperSize, which picks a matching standard
		/// size or resizes the custom entry.
		/// </summary>
		public void LoadFromPage()
		{
			NPage	page				= m_Document.m_Page;

			m_fLeftMargin				= page.m_fLeftMargin;
			m_fRightMargin				= page.m_fRightMargin;
			m_fTopMargin				= page.m_fTopMargin;
			m_fBottomMargin				= page.m_fBottomMargin;
			m_FitStrategy				= page.m_FitStrategy;
			m_DocumentAlignment			= page.m_DocumentAlignment;

			PaperWidth					= page.Width;
			PaperHeight					= page.Height;
		}

		/// <summary>
		/// Writes the current settings back to the document page. In page view style the view
		/// transformations are updated and the manager is refreshed, so the new page size shows.
		/// </summary>
		public void SaveToPage()
		{
			NPage	page				= m_Document.m_Page;
			
			page.m_fLeftMargin			= m_fLeftMargin;
			page.m_fRightMargin			= m_fRightMargin;
			page.m_fTopMargin			= m_fTopMargin;
			page.m_fBottomMargin		= m_fBottomMargin;
			page.m_FitStrategy			= m_FitStrategy;
			page.m_DocumentAlignment	= m_DocumentAlignment;

			page.m_fWidth				= PaperWidth;
			page.m_fHeight				= PaperHeight;

			if ( m_Document.m_View.m_ViewStyle == ViewStyle.Page )
			{
				m_Document.m_View.UpdateTransformations();
				m_Document.m_Manager.Refresh();
			}
		}

		/// <summary>
		/// Returns false when the settings cannot form a PrintDocument, the printer settings are
		/// not valid, or printing throws.
		/// </summary>
		public bool Print()
		{
			PrintDocument	doc = GetPrintDocument();
			
			if ( doc == null )
				return false;

			if ( doc.PrinterSettings.IsValid == false )
				return false;

			try
			{
				doc.PrintPage	+= new PrintPageEventHandler( OnPrintPage );
				doc.Print();
			}
			catch( Exception )
			{
				return false;
			}
			finally
			{
				// The handler is removed in finally so it does not stay attached whether Print
				// succeeds or throws.
				doc.PrintPage	-= new PrintPageEventHandler( OnPrintPage );
			}

			return true;
		}

		public void ShowDialog()
		{
			NPrintPreviewForm	form = new NPrintPreviewForm( this );
			form.ShowDialog();
		}


		/// <summary>
		/// Returns the index of the first paper size whose name equals the given one, or -1 when
		/// there is none.
		/// </summary>
		internal int GetPaperSizeIndex( string sPaperSize )
		{
			int			nRes = -1;

			for( int i = 0; i < m_arrPaperSizes.Count; i++ )
			{
				if ( ((PaperSize)m_arrPaperSizes[i]).PaperName == sPaperSize )
				{
					nRes = i;
					break;
				}
			}

			return nRes;
		}

		internal int GetPaperSourceIndex( string sPaperSource )
		{
			int			nRes = -1;

			for( int i = 0; i < m_arrPaperSources.Count; i++ )
			{
				if ( ((PaperSource)m_arrPaperSources[i]).SourceName == sPaperSource )
				{
					nRes = i;
					break;
				}
			}

			return nRes;
		}

		/// <summary>
		/// Among paper sizes whose width and height each fall within the given tolerance, returns
		/// the index of the one with the smallest total difference. Ties keep the earlier entry,
		/// and -1 means none fits. For example, for 850x1100 with tolerance 0.5, an 850x1100 entry
		/// matches and an 827x1169 entry is skipped.
		/// </summary>
		internal int GetNearestPaperSize( float fWidth, float fHeight, float fDeltaX, float fDeltaY )
		{
			bool	bFirst		= true;
			float	fDeltaH		= 0;
			float	fDeltaV		= 0;
			int		nRes		= -1;

			foreach( PaperSize size in m_arrPaperSizes )
			{
				float	fDH		= Math.Abs( fWidth - size.Width );
				float	fDV		= Math.Abs( fHeight - size.Height );

				if ( fDH > fDeltaX || fDV > fDeltaY )
					continue;

				if ( bFirst )
				{
					fDeltaH		= fDH;
					fDeltaV		= fDV;
					bFirst		= false;
					nRes		= m_arrPaperSizes.IndexOf( size );
					continue;
				}
		
				if ( fDeltaH + fDeltaV > fDH + fDV )
				{
					fDeltaH		= fDH;
					fDeltaV		= fDV;
					nRes		= m_arrPaperSizes.IndexOf( size );
				}		
			}

			return nRes;
		}


		/// <summary>
		/// Converts a size in the document unit to hundredths of an inch in place. For example, 8.5
		/// inches at a scale of 1 becomes 850.
		/// </summary>
		internal void GetSizeInHundredsOfInch( ref float fWidth, ref float fHeight )
		{
			float fScaleX = m_Converter.GetScaleX( m_Document.m_MeasurementUnit,
				MeasurementUnit.Inch );
			float fScaleY = m_Converter.GetScaleY( m_Document.m_MeasurementUnit,
				MeasurementUnit.Inch );
			
			fWidth			*= fScaleX * 100;
			fHeight			*= fScaleY * 100;
		}
		/// <summary>
		/// Builds a PrintDocument from the stored settings. It returns null when the printer, paper
		/// size or paper source cannot be resolved, or when applying the settings throws.
		/// </summary>
		internal PrintDocument GetPrintDocument()
		{
			if ( m_sPrinterName.Length == 0 )
				return null;

			int				nPaperSizeInx = GetPaperSizeIndex( m_sPaperSize );
			if ( nPaperSizeInx == -1 )
				return null;

			int				nPaperSourceInx	= GetPaperSourceIndex( m_sPaperSource );
			if ( nPaperSourceInx == -1 )
				return null;

			PrintDocument	doc				= new PrintDocument();
			
			try 
			{
				doc.PrinterSettings.PrinterName		= m_sPrinterName;
				doc.PrinterSettings.Copies			= m_nCopies;

				doc.DefaultPageSettings.Landscape	= m_bLandscape;
				doc.DefaultPageSettings.PaperSize	= (PaperSize)m_arrPaperSizes[ nPaperSizeInx ];
				doc.DefaultPageSettings.PaperSource	= 
					(PaperSource)m_arrPaperSources[ nPaperSourceInx ];

				NMeasureUnitConverter	converter = new NMeasureUnitConverter();

				// A separate converter, set up from this printer's measurement graphics, converts
				// the margins. The graphics is disposed right after use.
				Graphics				gr = doc.PrinterSettings.CreateMeasurementGraphics();
				converter.InitFromGraphics( gr );
				gr.Dispose();

				MeasurementUnit			fromUnit = m_Document.m_MeasurementUnit;
				MeasurementUnit			toUnit	= MeasurementUnit.Inch;
				
				float					fscaleX = converter.GetScaleX( fromUnit, toUnit );
				float					fscaleY = converter.GetScaleY( fromUnit, toUnit );				

				float					fleftMargin		= fscaleX * m_fLeftMargin * 100;
				float					frightMargin	= fscaleX * m_fRightMargin * 100;
				float					ftopMargin		= fscaleY * m_fTopMargin * 100;
				float					fbottomMargin	= fscaleY * m_fBottomMargin * 100;

				// Margins takes whole hundredths of an inch, so the converted values are
				// truncated.
				doc.DefaultPageSettings.Margins			= new Margins( (int)fleftMargin, 
														(int)frightMargin, 
														(int)ftopMargin, 
														(int)fbottomMargin );
			}
			catch ( Exception )
			{
				return null;
			}

			return doc;
		}


		/// <summary>
		/// Rebuilds m_Converter from the current printer's measurement graphics, so conversions
		/// between the document unit and inches follow that device.
		/// </summary>
		internal void UpdateMeasureUnitConverter()
		{
			PrintDocument			doc				= new PrintDocument();
			doc.PrinterSettings.PrinterName			= m_sPrinterName;

			Graphics				gr				= doc.PrinterSettings.CreateMeasurementGraphics();
			m_Converter.InitFromGraphics( gr );
			gr.Dispose();
		}

		internal void UpdatePaperSize( float fWidth, float fHeight )
		{
			// The tolerance of 0.5 hundredths of an inch treats only nearly exact sizes as a
			// standard paper.
			int			nPaperSize		= GetNearestPaperSize( fWidth, fHeight, 0.5f, 0.5f );

			if ( nPaperSize != -1 )
			{
				m_sPaperSize			= ((PaperSize)m_arrPaperSizes[ nPaperSize ]).PaperName;
			}
			else
			{
				// When no standard size is near, the custom entry, which is the last in the list,
				// takes the size rounded to the nearest hundredth of an inch.
				m_sPaperSize			= s_CustomPaperSize;
				PaperSize paperSize		= (PaperSize)m_arrPaperSizes[ m_arrPaperSizes.Count - 1 ];
				paperSize.Width			= (int)(fWidth + 0.5f );
				paperSize.Height		= (int)(fHeight + 0.5f );
			}
		}

		/// <summary>
		/// Renders the preview at the control's DPI and size. The render surface is created on
		/// first use and resized after that.
		/// </summary>
		public Bitmap RenderPreviewBitmap( System.Windows.Forms.Control control )
		{
			Graphics			gr		= control.CreateGraphics();

			if ( m_Renderer.m_bRenderSurfaceCreated )
			{
				m_Renderer.ChangeSurfaceResolution( gr.DpiX, gr.DpiY );
				m_Renderer.ChangeSurfaceSize( control.Size );
			}
			else
			{
				NRenderSurfaceDescriptor  rs = new NRenderSurfaceDescriptor( gr.DpiX,
					gr.DpiY, control.Size );
				m_Renderer.CreateRenderSurface( rs );
			}

			gr.Dispose();

			// The document content is copied into the renderer's target document only once, and
			// later previews reuse it.
			if ( ! m_Renderer.m_bContentTransferred )
				m_Renderer.TransferDocumentContent();

			// set settings
			SetCommonRendererSettings();

			// target settings
			NDocument			doc = m_Renderer.m_DocTarget;

			doc.m_bPaintClippedDocBorder	= true;
			NPage				page		= doc.m_Page;
			
			// The preview page gets the chosen margins so they show inside the page border.
			page.LeftMargin					= m_fLeftMargin;
			page.RightMargin				= m_fRightMargin;
			page.TopMargin					= m_fTopMargin;
			page.BottomMargin				= m_fBottomMargin;

			// In landscape the paper's width and height are swapped, so the preview page is drawn
			// wider than it is tall.
			if ( m_bLandscape )
			{
				page.Width					= PaperHeight;
				page.Height					= PaperWidth;
			}
			else
			{
				page.Width					= PaperWidth;
				page.Height					= PaperHeight;
			}

			// FitInWindow shows the whole page inside the control, where the print path stretches
			// it instead.
			page.PageMode					= PageMode.FitInWindow;

			doc.m_View.UpdateTransformations();
			
			return m_Renderer.Render();
		}

		/// <summary>
		/// Renders the page for the printer at the device DPI and the printable size. The content
		/// is copied again on every call.
		/// </summary>
		internal Bitmap RenderPrintBitmap( NRenderSurfaceDescriptor rs )
		{
			if ( m_Renderer.m_bRenderSurfaceCreated )
			{
				m_Renderer.ChangeSurfaceResolution( rs.DpiX, rs.DpiY );
				m_Renderer.ChangeSurfaceSize( rs.Size );
			}
			else
			{
				m_Renderer.CreateRenderSurface( rs );
			}

			m_Renderer.TransferDocumentContent();

			// set settings
			SetCommonRendererSettings();

			// target settings
			NDocument						doc = m_Renderer.m_DocTarget;

			doc.m_bPaintClippedDocBorder	= false;
			NPage							page = doc.m_Page;
			
			// The margins are zero here because the caller already limits the bitmap to the
			// printer's margin bounds. The white border and StretchToWindow make the content fill
			// the bitmap without a visible frame.
			page.LeftMargin					= 0;
			page.RightMargin				= 0;
			page.TopMargin					= 0;
			page.BottomMargin				= 0;
			page.Border.Color				= Color.White;
			page.PageMode					= PageMode.StretchToWindow;

			doc.m_View.UpdateTransformations();
			
			return m_Renderer.Render();
		}

		/// <summary>
		/// Applies the settings that preview and print share: antialiasing and grayscale, page view
		/// style, an opaque white page with a thin solid black border, and the chosen fit strategy
		/// and alignment.
		/// </summary>
		internal void SetCommonRendererSettings()
		{
			m_Renderer.m_bUseAntialiasing	= m_bUseAntialiasing;
			m_Renderer.m_bGrayScale			= m_bGrayScale;

			// The target document exists only after the content has been copied, and the following
			// lines change it.
			if ( ! m_Renderer.m_bContentTransferred )
				m_Renderer.TransferDocumentContent();

			// other stuff			
			m_Renderer.m_DocTarget.m_View.ViewStyle	= ViewStyle.Page;

			NPage			page				= m_Renderer.m_DocTarget.m_Page;
			
			page.FillEffect.SetSolidColor( Color.White );
			page.FillEffect.SetTransparencyPercent( 0 );
			page.Border.Color					= Color.Black;
			page.Border.Width					= 1;
			page.Border.Pattern					= LinePattern.ST_Solid;
			page.Border.Factor					= 1;

			page.FitStrategy					= m_FitStrategy;
			page.DocumentAlignment				= m_DocumentAlignment;
		}
		#endregion


		#region eventHandler prototypes
		/// <summary>
		/// Handles each page the print system asks for. It works in device pixels, renders the
		/// document to a bitmap that fits the margin area, and draws it there.
		/// </summary>
		private void OnPrintPage( object sender, PrintPageEventArgs e )
		{
			e.Graphics.PageUnit					= GraphicsUnit.Pixel;
			e.Graphics.PageScale				= 1;

			NMeasureUnitConverter			converter = new NMeasureUnitConverter();
			converter.InitFromGraphics( e.Graphics );

			float			scaleX				= 
				e.Graphics.DpiX;
			float			scaleY				= 
				e.Graphics.DpiY;

			// MarginBounds is in hundredths of an inch. Each value is scaled by the device DPI
			// and divided by 100, so 100 becomes 600 on a 600 DPI printer. The intersection
			// with the visible clip keeps the image inside the printable area.
			RectangleF		bounds				= RectangleF.Intersect( 
				new RectangleF(	e.MarginBounds.X * scaleX / 100, 
								e.MarginBounds.Y * scaleY / 100,
								e.MarginBounds.Width * scaleX / 100,
								e.MarginBounds.Height * scaleY / 100),
				e.Graphics.VisibleClipBounds );

			NRenderSurfaceDescriptor	rs			= new NRenderSurfaceDescriptor( 
				e.Graphics.DpiX, e.Graphics.DpiY, bounds.Size );

			Bitmap						bitmap		= RenderPrintBitmap( rs );
			if ( bitmap != null )
			{
				e.Graphics.DrawImage( bitmap, bounds );
			}

			// The whole document goes on one sheet, so printing stops after this page.
			e.HasMorePages						= false;
		}
		#endregion
	}

}
