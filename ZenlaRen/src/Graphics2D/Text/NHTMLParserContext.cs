using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Text
{
	/// <summary>
	/// NHTMLParserContext stores HTML Context Changes.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class NHTMLParserContext
	{
		#region CLASS MEMBERS

		#region Minimum Context - Changes cannot be restored

		/// <summary>
		/// Flags are only ever added during parsing and reset in Init, so a pass needed by any part
		/// of the text stays on for the whole paragraph.
		/// </summary>
		public TextRenderPass			m_nRequiredTextRenderPasses;	// Required Text passes

		#endregion

		#region Current Context - Changes registering for ability to restore later

		/// <summary>
		/// Collects flags for the node being parsed; it is overwritten in StartRecordContextChange,
		/// which means all Apply calls for one node must come between that call and
		/// EndRecordContextChange.
		/// </summary>
		protected ParserContextChange	m_CurrentParserContextChange;	// (Current operation) registering changes


		#endregion

		#region Other Context - NOT a Context but Temporary

		/// <summary>
		/// Holds one ParserContextChange entry per open node; entries are pushed and popped
		/// strictly in nesting order.
		/// </summary>
		protected ArrayList m_arrParserContextChanges;	// Parser Context Changes in Bits
														// to tell what kind of context changes
														// was running at every single time

		protected NTextParagraph m_TextParagraph;		// Text Paragraph (will fill with Lines of Text)
		protected NTextLine m_CurrentTextLine;			// Current Text Line
		protected string m_sDefaultBulletText;			// Default Bullet
		
		#endregion

		#region Styles Stack (for every<this change> parser should "go a step back" )

		protected NGraphicsDeviceGDI	m_GraphicsDeviceGDI;
		protected Graphics				m_Graphics;

		/// <summary>
		/// Every style stack keeps the entry from Init at index 0; Clear and RestoreContext only
		/// remove entries above it, so the "current" value is always the last element.
		/// </summary>
		protected ArrayList m_arrFonts;					// Fonts Stack
		protected ArrayList m_arrStringFormats;			// String Formats Stack

		protected ArrayList m_arrFillEffects;			// Fill Effects Stack
		protected ArrayList m_arrBorders;				// Border Properties Stack
		protected ArrayList m_arrShadows;				// Shadow Properties Stack

		protected ArrayList m_arrTextFontTypes;			// Font Types Stack

		protected ArrayList m_arrListStyleTypes;		// List Style Types Stack
		protected ArrayList m_arrListElementCounts;		// List Element Counts Stack

		#endregion

		#endregion

		#region CLASS CREATORS

		/// <summary>
		/// NHTMLParserContext Standard Constructor.
		/// </summary>
		public NHTMLParserContext()
		{
			m_arrFonts = new ArrayList();
			m_arrStringFormats = new ArrayList();
			
			m_arrFillEffects = new ArrayList();
			m_arrBorders = new ArrayList();
			m_arrShadows = new ArrayList();

			m_arrParserContextChanges = new ArrayList();

			m_arrTextFontTypes = new ArrayList();

			m_arrListStyleTypes = new ArrayList();
			m_arrListElementCounts = new ArrayList();
		}

		#endregion

		#region INIT CONTEXT for a first time

		/// <summary>
		/// Initializes NHTMLParserContext to a first time.
		/// </summary>
		/// <param name="graphicsDevice">Graphics device.</param>
		/// <param name="font">Font structure filled with first font.</param>
		/// <param name="stringFormat">Start string format.</param>
		/// <param name="fillEffect">Start filling effect.</param>
		/// <param name="border">Start border settings.</param>
		/// <param name="shadow">Start shadow settings.</param>
		/// <param name="textParagraph">Paragraph of text to fill.</param>
		/// <param name="firstTextLine">First text line to fill.</param>
		public void Init( NGraphicsDeviceGDI graphicsDevice, NSharedFont font, StringFormat stringFormat, 
			string sDefaultBulletText, NFillEffectBase fillEffect, NLinePropertiesBase border, NShadowBase shadow, 
			NTextParagraph textParagraph, NTextLine firstTextLine )
		{
			// Clears the stack and recent elements
			Clear();

			// Clears the stack
			m_arrFonts.Clear();;
			// Fill is always painted; border and shadow passes are added below only when the
			// initial styles need them.
			m_nRequiredTextRenderPasses = TextRenderPass.PassPaintFill;	// by default Fills all the graphics with fill effect.

			m_arrStringFormats.Clear();

			m_arrFillEffects.Clear();
			m_arrBorders.Clear();
			m_arrShadows.Clear();

			m_arrTextFontTypes.Clear();

			m_arrListStyleTypes.Clear();
			m_arrListElementCounts.Clear();

			m_GraphicsDeviceGDI = graphicsDevice;
			m_Graphics = graphicsDevice.m_Graphics;

			// Put current Font to Stack
			m_arrFonts.Add( font );

			// Put current String Format to Stack
			m_arrStringFormats.Add( stringFormat );

			// Put current Fill Effects to Stack
			m_arrFillEffects.Add( fillEffect );

			// Put current Border Properties to Stack
			m_arrBorders.Add( border );
			// A nonzero starting border width needs the border pass even if the markup never sets
			// a border.
			if( border.m_nWidth != 0 ) m_nRequiredTextRenderPasses |= TextRenderPass.PassPaintBorder;

			// Put Current Shadow Properties to Stack
			m_arrShadows.Add( shadow );
			if( shadow.m_nType != ShadowType.ShadowTypeNoShadow ) m_nRequiredTextRenderPasses |= TextRenderPass.PassPaintShadow;

			m_arrTextFontTypes.Add( TextFontType.Normal );

			// List Regulators
			m_arrListStyleTypes.Add( ListStyleType.ListStyleTypeBullets );
			// List numbering starts at 1 for items outside any list.
			m_arrListElementCounts.Add( 1 );

			// Add blank (empty) text line
			textParagraph.m_arrTextElements.Add( firstTextLine );
			m_CurrentTextLine = firstTextLine;
			// A new line is given the current font's ascent as its starting height, so even an
			// empty line takes up vertical space.
			m_CurrentTextLine.m_Size.Height = font.m_fAscent;

			// Work Paragraph
			m_TextParagraph = textParagraph;

			// Work List Bullet
			m_sDefaultBulletText = sDefaultBulletText;
		}
		
		#endregion

		#region COMMANDS WHICH CREATE NEW LINES / PARAGRAPHS and So On...

		/// <summary>
		/// Creates a new NTextLineElement and puts it into the current text line.
		/// The new Text Line Element depends on current changes in the context.
		/// </summary>
		/// <param name="sText">Text of the new Line.</param>
		public void CreateTextLineElement( string sText )
		{
			// Each element takes the top of every style stack at the moment of creation.
			m_CurrentTextLine.m_arrTextElements.Add(
				new NTextLineElement( sText,
				(NSharedFont)m_arrFonts[m_arrFonts.Count-1],
				(TextFontType)m_arrTextFontTypes[m_arrTextFontTypes.Count-1],
				(StringFormat)m_arrStringFormats[m_arrStringFormats.Count-1],
				(NFillEffectBase)m_arrFillEffects[m_arrFillEffects.Count-1],
				(NLinePropertiesBase)m_arrBorders[m_arrBorders.Count-1],
				(NShadowBase)m_arrShadows[m_arrShadows.Count-1] ) );
		}

		/// <summary>
		/// Creates a new Bullet and attaches it to the current text line,
		/// creating a new text line first if necessary.
		/// The new Bullet depends on current changes in the context.
		/// </summary>
		public void CreateBullet()
		{
			// Create New Text Line if we require it
			if( m_CurrentTextLine.m_arrTextElements.Count != 0 ||
				m_CurrentTextLine.m_Bullet != null )
			{
				// If we are not in the first line - create new Text Line
				CreateNewLine();
			}

			// The bullet number is read before being incremented, so items in a list are numbered
			// 1, 2, 3 and so on.
			m_CurrentTextLine.m_Bullet = new NBullet(
				(ListStyleType)m_arrListStyleTypes[m_arrListStyleTypes.Count-1],
				(int)m_arrListElementCounts[m_arrListElementCounts.Count-1],
				m_sDefaultBulletText,
				(NSharedFont)m_arrFonts[m_arrFonts.Count-1],
				(TextFontType)m_arrTextFontTypes[m_arrTextFontTypes.Count-1],
				(StringFormat)m_arrStringFormats[m_arrStringFormats.Count-1],
				(NFillEffectBase)m_arrFillEffects[m_arrFillEffects.Count-1],
				(NLinePropertiesBase)m_arrBorders[m_arrBorders.Count-1],
				(NShadowBase)m_arrShadows[m_arrShadows.Count-1] );

			// Increases Element Count
			m_arrListElementCounts[m_arrListElementCounts.Count-1] = (int)m_arrListElementCounts[m_arrListElementCounts.Count-1]+1;
		}

		/// <summary>
		/// Create's a New Line.
		/// </summary>
		public void CreateNewLine()
		{
			NSharedFont font = (NSharedFont)m_arrFonts[m_arrFonts.Count-1];

			// Create New Text Line
			m_CurrentTextLine = new NTextLine();
			// The new line uses the ascent of the font on top of the stack at the time of the
			// break, not the font of any later text.
			m_CurrentTextLine.m_Size = new SizeF( 0, font.m_fAscent );
			m_TextParagraph.m_arrTextElements.Add( m_CurrentTextLine );
		}

		#endregion

		#region COMMANDS APPLIES CHANGES TO THE CONTEXT

		#region Applying of LINE PROPERTIES

		/// <summary>
		/// Applies Line Properties to the context
		/// </summary>
		/// <param name="linePropertiesBase">Line Properties Structure</param>
		public void ApplyLineProperties( NLinePropertiesBase linePropertiesBase )
		{
			// Put new Border Properties to Stack
			m_arrBorders.Add( linePropertiesBase );

			// Check if we require new Pass in Border Render
			if( linePropertiesBase.m_nWidth != 0 ) m_nRequiredTextRenderPasses |= TextRenderPass.PassPaintBorder;

			// Change context information to tell HTML Render what to do
			m_CurrentParserContextChange |= ParserContextChange.Border;
		}

		#endregion

		#region Applying of SHADOW

		/// <summary>
		/// Applies Shadow to the context
		/// </summary>
		/// <param name="shadowBase">Shadow Structure</param>
		public void ApplyShadow( NShadowBase shadowBase )
		{
			// Put new Shadow Properties to Stack
			m_arrShadows.Add( shadowBase );

			// Check if we require new Pass in Shadow Render
			if( shadowBase.m_nType != ShadowType.ShadowTypeNoShadow ) m_nRequiredTextRenderPasses |= TextRenderPass.PassPaintShadow;

			// Change context information to tell HTML Render what to do
			m_CurrentParserContextChange |= ParserContextChange.Shadow;
		}

		#endregion

		#region Applying of Filling EFFECTS

		/// <summary>
		/// Applies Fill Effect to the context
		/// </summary>
		/// <param name="fillEffectBase">Fill Effect Structure</param>
		public void ApplyFillEffect( NFillEffectBase fillEffectBase )
		{
			// Put new Fill Effect to Stack
			m_arrFillEffects.Add( fillEffectBase );

			// Change context information to tell HTML Render what to do
			m_CurrentParserContextChange |= ParserContextChange.FillEffect;
		}

		#endregion

		#region Applying of LIST Styles

		/// <summary>
		/// Applies List Style Type to context
		/// </summary>
		/// <param name="listStyleType">List Style Type Structure</param>
		public void ApplyListStyleType( ListStyleType listStyleType )
		{
			// Put new List Style Type to Stack
			m_arrListStyleTypes.Add( listStyleType );

			// Change context information to tell HTML Render what to do
			m_CurrentParserContextChange |= ParserContextChange.ListStyle;
		}

        public void StartNewListElementCount()
        {
            // Pushed with the node's change flag, so the count is popped when the list ends and an
            // outer list continues where it left off.
            m_arrListElementCounts.Add( 1 );

            // Change context information to tell HTML Render what to do
            m_CurrentParserContextChange |= ParserContextChange.ListNumber;
        }

		#endregion

		#region Applying of FONT CHANGE Command

		/// <summary>
		/// Applyes Font change to the context. The same way as <FONT> tag in HTML.
		/// </summary>
		/// <param name="sFontName">New Font name. If string is empty then do NOT Change Font Name.</param>
		/// <param name="fFontSize">New Font size. If size if -1, do NOT change Font Size.</param>
		public void ApplyFontChange( string sFontName, float fFontSize )
		{
			// An empty name and a size of -1 together mean nothing changes, and nothing is pushed
			// or flagged.
			NSharedFont prevFont = (NSharedFont)m_arrFonts[m_arrFonts.Count-1];

			// Check if we need to update a font
			if( sFontName.Length == 0 && fFontSize == -1 )
				return;

			// Detect Font name
			if( sFontName.Length == 0 )
			{
				// Font name did not specified - use previous font name
				// replace sFontName string to prevous one
				sFontName = prevFont.m_Font.Name;
			}

			// Detect Font size
			if( fFontSize == -1 )
				fFontSize = prevFont.OriginalSize;

			// Create a new Font
			Font currentFont = prevFont.Font;
			// Style, unit and character set come from the current font, so bold or italic set by
			// an outer tag carry through a face or size change.
			prevFont = m_GraphicsDeviceGDI.m_SharedFonts.GetSharedFont( sFontName, fFontSize,
				currentFont.Style, currentFont.Unit, currentFont.GdiCharSet, currentFont.GdiVerticalFont );
	
			// Put new Font to Stack
			m_arrFonts.Add( prevFont );

			// Change context information to tell HTML Render what to do
			m_CurrentParserContextChange |= ParserContextChange.Font;
		}

		#endregion

		#region Applying of FONT STYLE Command

		/// <summary>
		/// Applyes Font style (Bold, Italic, Underline) to the context. The same as <STRONG>, <EM>, <U> .. and so on.
		/// </summary>
		/// <param name="fontStyle">Font style to apply.</param>
		public void ApplyFontStyle( FontStyle fontStyle )
		{
			NSharedFont prevFont = (NSharedFont)m_arrFonts[m_arrFonts.Count-1];

			// Create a new Font
			Font currentFont = prevFont.Font;
			// The new style is OR-ed with the current one, so nested tags combine, for example
			// bold inside italic gives bold italic.
			prevFont = m_GraphicsDeviceGDI.m_SharedFonts.GetSharedFont( currentFont.Name, prevFont.OriginalSize, 
				fontStyle | currentFont.Style, currentFont.Unit, currentFont.GdiCharSet, currentFont.GdiVerticalFont );
			
			// Put new Font to Stack
			m_arrFonts.Add( prevFont );

			// Change context information to tell HTML Render what to do
			m_CurrentParserContextChange |= ParserContextChange.Font;
		}

		/// <summary>
		/// Applyes Font type to the context. The same as <SUB>, <SUP> tags.
		/// </summary>
		/// <param name="textType">Font type to apply.</param>
		public void ApplyFontType( TextFontType textType )
		{
			NSharedFont prevFont = (NSharedFont)m_arrFonts[m_arrFonts.Count-1];
			
			// Create a new Font
			Font currentFont = prevFont.Font;
			// The halving starts from the original size, so text-type changes do not compound
			// rounding from an already derived size.
			float fNewFontSize = prevFont.OriginalSize;
			if( textType == TextFontType.SuperScript || textType == TextFontType.SubScript )
				fNewFontSize /= 2.0f;

			prevFont = m_GraphicsDeviceGDI.m_SharedFonts.GetSharedFont( currentFont.Name, fNewFontSize,
				currentFont.Style, currentFont.Unit, currentFont.GdiCharSet, currentFont.GdiVerticalFont );

			// Create and Initialify Font Metrics
			prevFont.InitTextMetric( m_Graphics );
	
			// Put new Font to Stack
			m_arrFonts.Add( prevFont );

			// Put new Font Type to Stack
			m_arrTextFontTypes.Add( textType );
	
			// Change context information to tell HTML Render what to do
			m_CurrentParserContextChange |= ParserContextChange.Font | ParserContextChange.FontType;
		}

		#endregion

		#region Creating New Line Properties

		/// <summary>
		/// Create a new Line Properties based oon current context values
		/// </summary>
		/// <returns>A Clone of NLinePropertiesBase.</returns>
		public NLinePropertiesBase CreateNewLineProperties()
		{
			// Create Clone of the NLineProperties.
			return (NLinePropertiesBase)((NLinePropertiesBase)m_arrBorders[m_arrBorders.Count-1]).Clone();
		}

		/// <summary>
		/// Create a new Shadow based on current context values
		/// </summary>
		/// <returns>A Clone of NShadowBase.</returns>
		public NShadowBase CreateNewShadow()
		{
			// Create Clone of the NShadow.
			return (NShadowBase)((NShadowBase)m_arrShadows[m_arrShadows.Count-1]).Clone();
		}

		#endregion

		#region Clear All Context

		/// <summary>
		/// Clears all context to the first element that was applied by Init() command.
		/// This function should be used to reload HTML.
		/// </summary>
		public void Clear()
		{
			// Clear fonts
			if( m_arrFonts.Count > 1 )
				m_arrFonts.RemoveRange( 1, m_arrFonts.Count-1 );

			// Clear string formats
			if( m_arrStringFormats.Count > 1 )
			{
				// String formats above the initial one are disposed here but not in
				// RestoreContext.
				for( int nIndex=1; nIndex<m_arrStringFormats.Count; nIndex++ )
					((StringFormat)m_arrStringFormats[nIndex]).Dispose();

				m_arrStringFormats.RemoveRange( 1, m_arrStringFormats.Count-1 );
			}

			// Clear fill effects
			if( m_arrFillEffects.Count > 1 )
				m_arrFillEffects.RemoveRange( 1, m_arrFillEffects.Count-1 );

			// Clear all border properties
			if( m_arrBorders.Count > 1 )
				m_arrBorders.RemoveRange( 1, m_arrBorders.Count-1 );

			// Clear shadow
			if( m_arrShadows.Count > 1 )
				m_arrShadows.RemoveRange( 1, m_arrShadows.Count-1 );

			// Clear Font Types
			if( m_arrTextFontTypes.Count > 1 )
				m_arrTextFontTypes.RemoveRange( 1, m_arrTextFontTypes.Count-1 );

			// Clear List Styles Types
			if( m_arrListStyleTypes.Count > 1 )
				m_arrListStyleTypes.RemoveRange( 1, m_arrListStyleTypes.Count-1 );

            // Index 0 of every stack survives so that the next parse starts from the Init values.
            if( m_arrListElementCounts.Count > 1 )
                m_arrListElementCounts.RemoveRange( 1, m_arrListElementCounts.Count-1 );

			// Clear context recorded changes
			m_arrParserContextChanges.Clear();
		}

		#endregion

		#region Init Blank Paragraph

		/// <summary>
		/// Creates blank paragraph
		/// </summary>
		public void InitBlankParagraph()
		{
			// Clear previous paragraph elements
			m_TextParagraph.Clear();

			// Create New Text Line
			m_CurrentTextLine = new NTextLine();

			// Add new Text Line
			m_TextParagraph.m_arrTextElements.Add( m_CurrentTextLine );
		}

		#endregion

		#endregion

		#region REGISTER / RESTORE CONTEXT CHANGES SYSTEM

		#region Starts/Ends recording of context changes

		/// <summary>
		/// Register start pos of all context changes
		/// </summary>
		public void StartRecordContextChange()
		{
			// Start Creating Style Settings
			m_CurrentParserContextChange = ParserContextChange.None;
		}

		/// <summary>
		/// End Register last object in context changes list
		/// </summary>
		public void EndRecordContextChange()
		{
			// Adds element into changes list
			m_arrParserContextChanges.Add( m_CurrentParserContextChange );
		}

		#endregion

		#region Restore last Context Change

		/// <summary>
		/// Restores last context changes
		/// </summary>
		public void RestoreContext()
		{
			// Restore Changes in the context
			// Context Changes will be Deleted from Changes List
			int nLastChangeIndex = m_arrParserContextChanges.Count-1;
			// Needs a matching EndRecordContextChange; with an empty list this index is -1 and
			// throws.
			m_CurrentParserContextChange = (ParserContextChange)m_arrParserContextChanges[nLastChangeIndex];
			m_arrParserContextChanges.RemoveAt( nLastChangeIndex );
			if( m_CurrentParserContextChange == ParserContextChange.None )
				return;	// Nothing to restore

			// Flags are tested one by one and each pops one entry; a node that pushed the same
			// stack twice would have one entry left behind.
			if( (m_CurrentParserContextChange & ParserContextChange.Font) != 0 )
				m_arrFonts.RemoveAt( m_arrFonts.Count-1 );

			if( (m_CurrentParserContextChange & ParserContextChange.StringFormat) != 0 )
				m_arrStringFormats.RemoveAt( m_arrStringFormats.Count-1 );

			if( (m_CurrentParserContextChange & ParserContextChange.FillEffect) != 0 )
				m_arrFillEffects.RemoveAt( m_arrFillEffects.Count-1 );

			if( (m_CurrentParserContextChange & ParserContextChange.Border) != 0 )
				m_arrBorders.RemoveAt( m_arrBorders.Count-1 );

			if( (m_CurrentParserContextChange & ParserContextChange.Shadow) != 0 )
				m_arrShadows.RemoveAt( m_arrShadows.Count-1 );

			if( (m_CurrentParserContextChange & ParserContextChange.FontType) != 0 )
				m_arrTextFontTypes.RemoveAt( m_arrTextFontTypes.Count-1 );

			if( (m_CurrentParserContextChange & ParserContextChange.ListStyle) != 0 )
				m_arrListStyleTypes.RemoveAt( m_arrListStyleTypes.Count-1 );

			if( (m_CurrentParserContextChange & ParserContextChange.ListNumber) != 0 )
				m_arrListElementCounts.RemoveAt( m_arrListElementCounts.Count-1 );
		}

		#endregion

		#endregion
	}
}
