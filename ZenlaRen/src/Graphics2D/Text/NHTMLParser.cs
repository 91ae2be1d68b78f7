using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;

namespace ZenlaRen.Graphics2D.Text
{
	/// <summary>
	/// NHTMLParser is a simple HTML parser
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class NHTMLParser
	{
		#region CLASS MEMBERS

		protected XmlDocument m_XmlDocument;

		#endregion

		#region CLASS CREATORS


		/// <summary>
		/// Standard Consturctor
		/// </summary>
		public NHTMLParser()
		{
		}

		#endregion

		#region PUBLIC PARSING FUNCTION

		/// <summary>
		/// Parses a given text with HTML tags.
		/// </summary>
		/// <param name="sText">Text with HTML tags.</param>
		/// <param name="context">NHTMLParserContext to fill.</param>
		public void ParseHTML( string sText, NHTMLParserContext context )
		{
			// Any exception from loading or walking the markup lands in the catch below, so a bad
			// tag, attribute value or number never reaches the caller; the whole input is then
			// shown as plain text.
			try
			{
				// Creation a new Document if it is necessary
				if( m_XmlDocument == null )
				{
					m_XmlDocument = new XmlDocument();
					// With no resolver set, the document does not fetch external entities or DTDs
					// while loading the markup.
					m_XmlDocument.XmlResolver = null;
				}

				// Temporarily remove line feeds
				// This is necessary because Microsoft XML parser
				// will automatically convert <BR> into Line Ends (even LF)
				m_XmlDocument.LoadXml( "<xml>"+sText.Replace("\n", "")+"</xml>" );

				// Passes all Child Nodes
				foreach( XmlNode node in m_XmlDocument.ChildNodes[0].ChildNodes )
				{
					// Top-level nodes are walked in document order; each ParseNode call pushes and
					// pops its own context changes, so siblings do not inherit each other's
					// styles.
					ParseNode( node, context );
				}
			}
			catch( Exception )
			{
				// When Parsing fails (bad XML), we're always pass parameter
				// as a plain text so it won't crash our application.

				context.Clear();
				// The context is reset to its initial stack entries before the fallback line is
				// built, so any styles pushed before the failure are dropped.
				context.InitBlankParagraph();
				// The original text is used here, including its line feeds and tags, exactly as
				// passed in.
				context.CreateTextLineElement( sText );
			}
		}

		#endregion

		#region PRIVATE CONVERTATIONS

		#region CONVERTATION String[] From Comma Separated String

		/// <summary>
		/// Convertes Comma Separated String into an Atrray
		/// </summary>
		/// <param name="sValue">String with Commas to parse.</param>
		/// <returns>Array with SubStrings that were delimited with Commas in the original String.</returns>
		protected string[] ParseCommas( string sValue )
		{
			// Split into Array (string.Split is the easiest algorithm)
			string[] arrValues = sValue.Split( new Char[] {','} );

			// Trim spaces
			for( int nIndex=0; nIndex<arrValues.Length; nIndex++ )
				arrValues[nIndex] = arrValues[nIndex].Trim();

			// Empty pieces are kept, so "1,,2" gives three entries and "" gives one empty entry;
			// callers check the count themselves.
			return arrValues;
		}

		#endregion

		#region CONVERTATION Color From String ("RRGGBB" Formatted String)

		/// <summary>
		/// Converts String (should be "#RRGGBB" or a color name) into Color STructure
		/// </summary>
		/// <param name="sValue">Value to Convert. Should be "#RRGGBB" or a color name</param>
		/// <returns>Color from String</returns>
		protected Color ConvertStringToColor( string sValue )
		{
			// Throws on an empty string. A name that is not a known colour gives a colour with all
			// components zero rather than an exception.
			if( sValue[0] != '#' ) return Color.FromName( sValue );

			// Only the first six hex digits after '#' are read, so "#FF8000" gives (255, 128, 0);
			// fewer than six digits throws, and any extra characters are ignored.
			return Color.FromArgb(
				int.Parse(sValue.Substring(1, 2), System.Globalization.NumberStyles.HexNumber),
				int.Parse(sValue.Substring(3, 2), System.Globalization.NumberStyles.HexNumber),
				int.Parse(sValue.Substring(5, 2), System.Globalization.NumberStyles.HexNumber));
		}

		#endregion

		#region CONVERTATION SizeF From String ("W,H" Formatted String)

		/// <summary>
		/// Converts String (should be "W,H" Formatted) into SizeF STructure
		/// </summary>
		/// <param name="sValue">Value to Convert. Should be "W,H" Formatted</param>
		/// <returns>SizeF from String</returns>
		protected SizeF ConvertStringToSize( string sValue )
		{
			// Exactly two parts are needed, as in "3,4"; any other count gives (0, 0), while a
			// part that is not a number throws and falls through to the plain-text path.
			string[] arrValue = ParseCommas( sValue );

			// Should have exactly 2 values
			if( arrValue.Length != 2 )
				return new SizeF( 0, 0 );

			// float.Parse uses the current culture, so the decimal separator follows the thread's
			// culture settings.
			return new SizeF( float.Parse(arrValue[0]),  float.Parse(arrValue[1]) );
		}

		#endregion

		#region CONVERTATION PointF From String ("X,Y" Formatted String)

		/// <summary>
		/// Converts String (should be "X,Y" Formatted) into PointF STructure
		/// </summary>
		/// <param name="sValue">Value to Convert. Should be "X,Y" Formatted</param>
		/// <returns>PointF from String</returns>
		protected PointF ConvertStringToPoint( string sValue )
		{
			// Same rule as for sizes: "2.5,-1" gives (2.5, -1), any other count of parts gives (0,
			// 0).
			string[] arrValue = ParseCommas( sValue );

			// Should have exactly 2 values
			if( arrValue.Length != 2 )
				return new PointF( 0, 0 );

			return new PointF( float.Parse(arrValue[0]),  float.Parse(arrValue[1]) );
		}

		#endregion

		#region CONVERTATION of VALUE TYPE from String

		/// <summary>
		/// Converts String into value type. This type will be taken from the value list
		/// or from Integer value if numerical is specified.
		/// </summary>
		/// <param name="sValue">Value to Convert. Could be name (string) or numercial type.</param>
		/// <returns>Value type from string.</returns>
		protected int ConvertStringToTypeValue( Type type, string sValue )
		{
			// An empty value maps to 0, the same result as an unknown name.
			if( sValue.Length == 0 ) 
				return 0;

			// A value starting with a digit is treated as a number; a numeric value not defined in
			// the enum falls through to 0 instead of being passed on.
			if( char.IsDigit(sValue[0]) )
			{
				// Numeric Convertation
				int nValue = int.Parse( sValue );
				if( Enum.IsDefined( type, nValue ) ) return nValue;
			}
			else
			{
				// Value Name Convertation
				string[] arrValueNames = Enum.GetNames( type );
				// Names and values are taken from the same enum in the same order, so index nValue
				// of one matches index nValue of the other.
				Array arrValues = Enum.GetValues( type );

				// Converts String Value into Lowercase
				string sLowercaseValue = sValue.ToLower();

				// Checks Values consist in current type
				for( int nValue=0; nValue<arrValueNames.Length; nValue++ )
					if( arrValueNames[nValue].ToLower() == sLowercaseValue )
						return (int)arrValues.GetValue( nValue );
			}

			// Returns Default value - Zero
			return 0;
		}

		#endregion

		#endregion

		#region PARAMETERS PARSING

		#region PARSING of NHTML_BORDER Node

		/// <summary>
		/// Parses NHTML_BORDER attribute node and chages parser context if necessary
		/// </summary>
		/// <param name="context">NHTMLParserContext to change if some border properties has changed.</param>
		/// <param name="sAttributeName">NHTML_BORDER node atteibute name.</param>
		/// <param name="sAttributeValue">NHTML_BORDER node atteibute value.</param>
		protected void ParseBorder( NHTMLParserContext context, string sAttributeName, string sAttributeValue, ref NLinePropertiesBase lineProperties )
		{
			// Check that we got NHTML_BORDER attribute
			switch( sAttributeName )
			{
				case "border":
				{
					// The clone is made on the first border attribute only, so several border
					// attributes on one tag change a single copy of the current border and leave
					// the one below it on the stack untouched.
					if( lineProperties == null ) lineProperties = context.CreateNewLineProperties();
					// A nonzero width later turns on the border render pass when this copy is
					// applied.
					lineProperties.m_nWidth = int.Parse( sAttributeValue );
					break;
				}

				case "bordercolor":
				{
					if( lineProperties == null ) lineProperties = context.CreateNewLineProperties();
					lineProperties.m_Color = ConvertStringToColor( sAttributeValue );
					break;
				}

				case "borderpattern":
				{
					if( lineProperties == null ) lineProperties = context.CreateNewLineProperties();
					lineProperties.m_nPattern = int.Parse( sAttributeValue );
					break;
				}

				case "borderfactor":
				{
					if( lineProperties == null ) lineProperties = context.CreateNewLineProperties();
					lineProperties.m_nFactor = int.Parse( sAttributeValue );
					break;
				}
			}
		}

		#endregion

		#region PARSING of SHADOW Node

		/// <summary>
		/// Parses SHADOW attribute node and chages parser context if necessary
		/// </summary>
		/// <param name="context">NHTMLParserContext to change if some border properties has changed.</param>
		/// <param name="sAttributeName">SHADOW node atteibute name.</param>
		/// <param name="sAttributeValue">SHADOW node atteibute value.</param>
		protected void ParseShadow( NHTMLParserContext context, string sAttributeName, string sAttributeValue, ref NShadowBase shadowProperties )
		{
			// Check that we got SHADOW attribute
			switch( sAttributeName )
			{
				// Any non-border attribute name falls through this switch with no effect, which
				// lets every attribute of a tag be offered to all three parsers.
				case "shadowtype":
				{
					if( shadowProperties == null ) shadowProperties = context.CreateNewShadow();
					// An unknown type name gives 0 cast to ShadowType.
					shadowProperties.m_nType = (ShadowType)ConvertStringToTypeValue( typeof(ShadowType), sAttributeValue );
					break;
				}

				case "shadowcolor":
				{
					if( shadowProperties == null ) shadowProperties = context.CreateNewShadow();
					shadowProperties.m_Color = ConvertStringToColor( sAttributeValue );
					break;
				}

				case "shadowoffset":
				{
					if( shadowProperties == null ) shadowProperties = context.CreateNewShadow();
					shadowProperties.m_Offset = ConvertStringToPoint( sAttributeValue );
					break;
				}

				case "shadowfadearea":
				{
					if( shadowProperties == null ) shadowProperties = context.CreateNewShadow();
					float fShadowArea = Convert.ToSingle( sAttributeValue );
					// Clamped to 0 .. 100000; the single value is used for both width and height.
					NSystem.ClampValueFloat( 0, 100000, ref fShadowArea );
					shadowProperties.m_ShadowArea = new SizeF( fShadowArea, fShadowArea );
					break;
				}

				case "shadowscale":
				{
					if( shadowProperties == null ) shadowProperties = context.CreateNewShadow();
					float fScale = Convert.ToSingle( sAttributeValue );
					// The lower bound is 0.01 rather than 0, so the shadow scale never reaches
					// zero.
					NSystem.ClampValueFloat( 0.01f, 100000, ref fScale );
					shadowProperties.m_Scale = new SizeF( fScale, fScale );
					break;
				}
			}
		}

		#endregion

		#region PARSING of FILLING Node

		/// <summary>
		/// Parses FILLING attribute node and chages parser context if necessary
		/// </summary>
		/// <param name="context">NHTMLParserContext to change if some border properties has changed.</param>
		/// <param name="sAttributeName">GRADIENT node atteibute name.</param>
		/// <param name="sAttributeValue">GRADIENT node atteibute value.</param>
		protected void ParseFilling( NHTMLParserContext context, string sAttributeName, string sAttributeValue, ref NFillEffectBase fillEffect )
		{
			// Check that we got FILLING attribute
			switch( sAttributeName )
			{
				case "color":
				{
					// Unlike borders and shadows, the fill starts from a new default object and
					// not from a copy of the current fill.
					if( fillEffect == null ) fillEffect = new NFillEffectBase();
					fillEffect.SetSolidColorNH( ConvertStringToColor(sAttributeValue) );
					break;
				}

				case "gradient":
				{
					if( fillEffect == null ) fillEffect = new NFillEffectBase();
					string[] arrValues = ParseCommas( sAttributeValue );
					// A gradient needs exactly four parts, style, variant, colour and colour; any
					// other count leaves the fill object created but with no gradient set, and it
					// is still applied.
					if( arrValues.Length == 4 )
					{
						fillEffect.SetGradientNH(
							(GradientStyle)ConvertStringToTypeValue(typeof(GradientStyle), arrValues[0]),
							(GradientVariant)ConvertStringToTypeValue(typeof(GradientVariant), arrValues[1]),
							ConvertStringToColor( arrValues[2] ), ConvertStringToColor( arrValues[3] ) );
					}
					break;
				}

				case "image":
				{
					if( fillEffect == null ) fillEffect = new NFillEffectBase();
					fillEffect.SetImageNH( sAttributeValue );
					break;
				}

				// "pattern" and "hatch" are synonyms; both need exactly three parts, hatch style
				// then two colours.
				case "pattern": case "hatch":
				{
					if( fillEffect == null ) fillEffect = new NFillEffectBase();
					string[] arrValues = ParseCommas( sAttributeValue );
					if( arrValues.Length == 3 )
					{
						fillEffect.SetPatternNH(
							(HatchStyle)ConvertStringToTypeValue(typeof(HatchStyle), arrValues[0]),
							ConvertStringToColor( arrValues[1] ), ConvertStringToColor( arrValues[2] ) );
					}
					break;
				}
			}
		}

		#endregion

		#region PARSING of <LI> Node

		/// <summary>
		/// Parses NHTML_LIELEMENT node and changes context if nessesary.
		/// </summary>
		/// <param name="node">NHTML_LIELEMENT XML Node.</param>
		/// <param name="context">NHTMLParserContext.</param>
		protected void ParseListElementNode( XmlNode node, NHTMLParserContext context )
		{
			// Without attributes nothing is pushed; the bullet is still created by the caller.
			if( node.Attributes == null ) return; // nothing to do

			string sAttributeName;
			NFillEffectBase fillEffect = null;
			NLinePropertiesBase lineProperties = null;
			NShadowBase shadowProperties = null;
			foreach( XmlAttribute xmlAttribute in node.Attributes )
			{
				// Attribute names are lower-cased before the case-sensitive switches, so
				// "BorderColor" and "bordercolor" behave the same.
				sAttributeName = xmlAttribute.Name.ToLower();

				// Parse Filling
				ParseFilling( context, sAttributeName, xmlAttribute.Value, ref fillEffect );

				// Parse Border
				ParseBorder( context, sAttributeName, xmlAttribute.Value, ref lineProperties );

				// Parse Shadow
				ParseShadow( context, sAttributeName, xmlAttribute.Value, ref shadowProperties );
			}

			// Apply New Fill Effect
			if( fillEffect != null )
				context.ApplyFillEffect( fillEffect );

			// Apply New Line Properties
			if( lineProperties != null )
				context.ApplyLineProperties( lineProperties );

			// Apply New Shadow
			if( shadowProperties != null )
				context.ApplyShadow( shadowProperties );
		}

		#endregion

		#region PARSING of <UL> Node

		/// <summary>
		/// Parses NHTML_LIST node and changes context if nessesary.
		/// </summary>
		/// <param name="node">NHTML_LIST XML Node.</param>
		/// <param name="context">NHTMLParserContext.</param>
		protected void ParseListNode( XmlNode node, NHTMLParserContext context )
		{
			// Create a new List
			context.StartNewListElementCount();

			// The new list counter is pushed before this check, so even a bare list restarts its
			// numbering at 1, and the counter is popped when the node is restored.
			if( node.Attributes == null ) return; // nothing to do

			string sAttributeName;
			NFillEffectBase fillEffect = null;
			NLinePropertiesBase lineProperties = null;
			NShadowBase shadowProperties = null;
			foreach( XmlAttribute xmlAttribute in node.Attributes )
			{
				sAttributeName = xmlAttribute.Name.ToLower();

				switch( sAttributeName )
				{
					// Parse List Style
					case "liststyletype":
					{
						// Only "liststyletype" is handled here; every other attribute goes on to
						// the fill, border and shadow parsers.
						context.ApplyListStyleType( (ListStyleType)ConvertStringToTypeValue(typeof(ListStyleType), xmlAttribute.Value.ToString()) );
						break;
					}

					default:
					{
						// Parse Filling
						ParseFilling( context, sAttributeName, xmlAttribute.Value, ref fillEffect );

						// Parse Border
						ParseBorder( context, sAttributeName, xmlAttribute.Value, ref lineProperties );

						// Parse Shadow
						ParseShadow( context, sAttributeName, xmlAttribute.Value, ref shadowProperties );
						break;
					}
				}
			}

			// Apply New Fill Effect
			if( fillEffect != null )
				context.ApplyFillEffect( fillEffect );

			// Apply New Line Properties
			if( lineProperties != null )
				context.ApplyLineProperties( lineProperties );

			// Apply New Shadow
			if( shadowProperties != null )
				context.ApplyShadow( shadowProperties );
		}

		#endregion

		#region PARSING of <FONT> Node

		/// <summary>
		/// Parses NHTML_FONT node and changes context if nessesary.
		/// </summary>
		/// <param name="node">NHTML_FONT XML Node.</param>
		/// <param name="context">NHTMLParserContext.</param>
		protected void ParseFontNode( XmlNode node, NHTMLParserContext context )
		{
			// Returning early here also skips ApplyFontChange, so a font tag without attributes
			// pushes nothing.
			if( node.Attributes == null ) return; // nothing to do

			// Temporary parameters to get font
			string sFontName = "";
			// -1 marks "size not given", which ApplyFontChange treats as "keep the current size";
			// an explicit size of -1 is therefore indistinguishable from no size.
			float fFontSize = -1;

			string sAttributeName;

			// Temporary Border parameters
			NFillEffectBase fillEffect = null;
			NLinePropertiesBase lineProperties = null;
			NShadowBase shadowProperties = null;

			foreach( XmlAttribute xmlAttribute in node.Attributes )
			{
				sAttributeName = xmlAttribute.Name.ToLower();

				switch( sAttributeName )
				{
					case "face":
					{
						sFontName = xmlAttribute.Value;
						break;
					}

					case "size":
					{
						fFontSize = float.Parse( xmlAttribute.Value );
						break;
					}

					default:
					{
						// Parse Filling
						ParseFilling( context, sAttributeName, xmlAttribute.Value, ref fillEffect );

						// Parse Border
						ParseBorder( context, sAttributeName, xmlAttribute.Value, ref lineProperties );

						// Parse Shadow
						ParseShadow( context, sAttributeName, xmlAttribute.Value, ref shadowProperties );

						break;
					}
				}
			}

			// Apply New NSharedFont
			context.ApplyFontChange( sFontName, fFontSize );

			// Apply New Fill Effect
			if( fillEffect != null )
				context.ApplyFillEffect( fillEffect );

			// Apply New Line Properties
			if( lineProperties != null )
				context.ApplyLineProperties( lineProperties );

			// Apply New Shadow
			if( shadowProperties != null )
				context.ApplyShadow( shadowProperties );
		}

		#endregion

		#region PARSING of "Complex" Node (recursive parser)

		/// <summary>
		/// Parses all nodes recursively.
		/// </summary>
		/// <param name="node">Node to parse. Could be any kind of Node.</param>
		/// <param name="context">NHTMLParserContext.</param>
		protected void ParseNode( XmlNode node, NHTMLParserContext context )
		{
			// Each node records one change entry before it applies styles and removes it in
			// RestoreContext after its children are parsed; this pairing must hold for every node,
			// including text and unknown tags, or styles would leak to siblings.
			context.StartRecordContextChange();	// Target: Record length of context changes list to know how much
												// changes we should restore for to return to the current context

			switch( node.Name.ToLower() )
			{
				case "font":
				{
					ParseFontNode( node, context );
					break;
				}
		
				// Tag names are compared after lower-casing, so "B" and "b" match; unknown tags
				// change no style but their children are still parsed.
				case "b":
				{
					context.ApplyFontStyle( FontStyle.Bold );
					break;
				}

				case "strong":
				{
					context.ApplyFontStyle( FontStyle.Bold );
					break;
				}
		
				case "i":
				{
					context.ApplyFontStyle( FontStyle.Italic );
					break;
				}

				case "em":
				{
					context.ApplyFontStyle( FontStyle.Italic );
					break;
				}
		
				case "u":
				{
					context.ApplyFontStyle( FontStyle.Underline );
					break;
				}

				case "strike":
				{
					context.ApplyFontStyle( FontStyle.Strikeout );
					break;
				}

				case "br":
				{
					// A line break only starts a new line; it has no children, so nothing is
					// pushed for it.
					context.CreateNewLine();
					break;
				}

				case "sup":
				{
					// Sub- and superscript halve the current size; nesting them halves it again
					// each time.
					context.ApplyFontType( TextFontType.SuperScript );
					break;
				}
		
				case "sub":
				{
					context.ApplyFontType( TextFontType.SubScript );
					break;
				}

				case "ul":
				{
					ParseListNode( node, context );
					break;
				}

				case "li":
				{
					ParseListElementNode( node, context );
					// Styles from the list item's attributes are applied before the bullet is
					// created, so the bullet uses them too.
					context.CreateBullet();
					break;
				}
			}

			// The record is closed before children are parsed so that changes made by child nodes
			// go into their own entries.
			context.EndRecordContextChange();	// Target: Complete one more item in list.
												// Item should have a byte wich shows what kind of
												// changes was being produced for this change.

			// Check if it is a text data
			if( node.Name == "#text" )
			{
				// Text nodes inherit whatever is on top of every style stack at this moment.
				context.CreateTextLineElement( node.Value );
			}

			// Check if have child nodes
			if( node.HasChildNodes )
			{
				// Is Node is a coposite (has childs) - let's parse child nodes
				foreach( XmlNode childNode in node.ChildNodes )
				{
					ParseNode( childNode, context );
				}
			}

			// Pops exactly the stacks this node pushed, in the state recorded for it.
			context.RestoreContext();	// Target: Restore changes that we added in previous lines
										// (step back)
		}

		#endregion

		#endregion
	}
}
