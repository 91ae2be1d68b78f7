using System;
using System.Drawing;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D.Shapes;
using ZenlaRen.Utility;

namespace ZenlaRen.Graphics2D.Text
{
	/// <summary>
	/// NBullet a class that extends NTextLineElement to draw sequential numbers, alphas, and bullet characters in a list
	/// </summary>
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
	public class NBullet : NTextLineElement
	{
		#region Fields (1)

		public ListStyleType m_ListStyleType;

		#endregion Fields 

		#region Constructors (1)

		/// <summary>
		/// The base gets an empty string; the text is set here because it depends on the list
		/// style.
		/// </summary>
		public NBullet( ListStyleType listStyleType, int nNumber, string sText, NSharedFont font, TextFontType textFontType, StringFormat stringFormat, NFillEffectBase fillEffect, NLinePropertiesBase lineProperties, NShadowBase shadow ) : base( "", font, textFontType, stringFormat, fillEffect, lineProperties, shadow )
		{
			m_ListStyleType = listStyleType;
			m_sText         = sText;

			#region switch (m_ListStyleType) (6 cases)
			switch ( m_ListStyleType )
			{
				// The default case keeps the given text, as shape bullets and None do, so
				// character bullets use it as they are.
				default:
					{

					}
					break;
				case ListStyleType.Decimal:
					{
						// Numbered styles replace the given text with the generated marker plus ".
						// ", for example 3 gives "3. " or "iii. ".
						m_sText = nNumber.ToString() + ". ";
					}
					break;
				case ListStyleType.LowerRoman:
					{
						m_sText = NSystem.IntToRoman( nNumber ).ToLower() + ". ";
					}
					break;
				case ListStyleType.UpperRoman:
					{
						m_sText = NSystem.IntToRoman( nNumber ).ToUpper() + ". ";
					}
					break;
				case ListStyleType.LowerAlpha:
					{
						m_sText = NSystem.NumberToAlpha( nNumber ).ToLower() + ". ";
					}
					break;
				case ListStyleType.UpperAlpha:
					{
						m_sText = NSystem.NumberToAlpha( nNumber ).ToUpper() + ". ";
					}
					break;
			} 
			#endregion
		}
		
		#endregion Constructors 

		#region Methods (6)

		// Public Methods (4) 

		/// <summary>
		/// Overload this function so that it can be centered in a line of several text line elements
		/// </summary>
		public override void RenderCenter( TextRenderPass renderPass, NGraphicsDeviceGDI device, PointF ptPosition )
		{
			if ( IsCharacterBulltet() )
			{
				base.RenderCenter( renderPass, device, ptPosition );
			}
			else
			{
				RenderBullet( renderPass, device, ref ptPosition );
			}
		}

		/// <summary>
		/// Overload this function so that it can be aligned far in a line of several text line elements
		/// </summary>
		public override void RenderFar( TextRenderPass renderPass, NGraphicsDeviceGDI device, PointF ptPosition )
		{
			if ( IsCharacterBulltet() )
			{
				base.RenderFar( renderPass, device, ptPosition ); ;
			}
			else
			{
				RenderBullet( renderPass, device, ref ptPosition );
			}
		}

		/// <summary>
		/// Overload this function so that it can be aligned near in a line of several text line elements
		/// </summary>
		public override void RenderNear( TextRenderPass renderPass, NGraphicsDeviceGDI device, PointF ptPosition )
		{
			if ( IsCharacterBulltet() )
			{
				base.RenderNear( renderPass, device, ptPosition );
			}
			else
			{
				// The near-aligned shape bullet is moved one pixel to the left.
				ptPosition = new PointF( ptPosition.X - 1, ptPosition.Y );

				RenderBullet( renderPass, device, ref ptPosition );
			}
		}

		/// <summary>
		/// Ovveriden to finesse the spacing of the bullet
		/// </summary>
		public override void Measure( Graphics g )
		{
			base.Measure( g );

			// The lead and trail spacing are folded into the width and then zeroed, so they are
			// counted once and not added again when laid out.
			m_Size.Width += m_fLeadSpace + m_fTrailSpace;
			
			m_fLeadSpace  = 0;
			m_fTrailSpace = 0;
		}

		// Protected Methods (2) 

		protected void RenderBullet( TextRenderPass renderPass, NGraphicsDeviceGDI device, ref PointF ptPosition )
		{
			// None draws nothing; any style not matched below leaves shape null and would throw at
			// the m_Rect assignment.
			if ( m_ListStyleType == ListStyleType.None )
			{
				return;
			}

			// the bullet shape is a third of the line spacing in size
			float fFilledCircleSize = m_Font.m_fLineSpacing / 3;

			NShapeBase shape = null;

			#region switch (m_ListStyleType) (3 cases)
			switch ( m_ListStyleType )
			{
				case ListStyleType.Circle:
					shape = device.Ellipse;
					break;
				case ListStyleType.Pentagram:
					shape = device.Pentagram;
					break;
				case ListStyleType.Square:
					shape = device.Rectangle;
					break;
			} 
			#endregion

			// The square of side lineSpacing/3 sits above the baseline by two thirds of the gap
			// between its bottom and the baseline offset; for example, spacing 18 and baseline
			// offset 15 give size 6 and top Y+6, bottom Y+12.
			shape.m_Rect        = new RectangleF( ptPosition.X, ptPosition.Y + m_Font.m_fBaseLineOffset - fFilledCircleSize - ( m_Font.m_fBaseLineOffset - fFilledCircleSize ) / 3, fFilledCircleSize, fFilledCircleSize );

			RenderShape( device, shape, renderPass, false );
		}

		/// <summary>
		/// These are the styles drawn as text by the base class; all other styles are drawn as
		/// shapes.
		/// </summary>
		protected bool IsCharacterBulltet()
		{
			return m_ListStyleType == ListStyleType.Decimal || m_ListStyleType == ListStyleType.LowerAlpha || m_ListStyleType == ListStyleType.UpperAlpha || m_ListStyleType == ListStyleType.LowerRoman || m_ListStyleType == ListStyleType.UpperRoman;
		}
		#endregion Methods 
	}
}
