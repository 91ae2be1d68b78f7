using System;
using System.ComponentModel;
using System.Drawing;
using ZenlaRen.Utility;

namespace ZenlaRen.GraphicsCore
{
	#region NSharedFontCollection
	/// <summary>
	/// Used to store all fonts used during rendering and drawing.
	/// </summary>
	/// <exclude/>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NSharedFontCollection : NSharedObjectCollection
	{

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="graphics">The device to which all fonts are related.</param>
		public NSharedFontCollection(NGraphicsDeviceBase graphics) : base(graphics)
		{
		}

		/// <summary>
		/// Gets a shared Font object with the specified attributes. The NSharedFont object has some additional features.
		/// </summary>
		/// <param name="textProps">The TextProperties object containing the desired Font.</param>
		/// <returns>A shared Font object with the specified attributes and some additional features.</returns>
		public NSharedFont GetSharedFont(NTextBase textProps)
		{
			// A nonzero fast key cached on the text properties skips building the string key. A
			// stale or zero key returns null and falls through to the slow path.
			NSharedFont sharedFont = (NSharedFont)GetObjectFromFastKey(textProps.m_nFastKey);
			if(sharedFont != null)
				return sharedFont;

			Font font = textProps.m_Font;
			// The slow key uses SizeInPoints, so the same size given in different units creates
			// different keys only through the unit field.
			string sKeySlow = GetKey(font);
			long nFastKey = GetFastKeyFromSlowKey(sKeySlow);
			// Zero means the slow key is not in the collection, since AddObject always combines a
			// device counter with the object counter.
			if(nFastKey == 0)
			{
				sharedFont = CreateSharedFont(font.Name, font.Size, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
				// Metrics are measured on the device's current Graphics when the font is created,
				// before other callers can read them.
				sharedFont.InitTextMetric( m_GraphicsDevice.m_Graphics );
				textProps.m_nFastKey = AddObject(sKeySlow, sharedFont);
			}
			else
			{
				// The fast key is written back so that later calls for these text properties take
				// the fast path.
				textProps.m_nFastKey = nFastKey;
				sharedFont = (NSharedFont)GetObjectFromFastKey(nFastKey);
			}
			return sharedFont;
		}

		/// <summary>
		/// Gets a shared Font object with the specified attributes. The NSharedFont object has some additional features.
		/// </summary>
		/// <param name="sFontName">The font type name.</param>
		/// <param name="emSize">The size of the font in units.</param>
		/// <param name="style">The style.</param>
		/// <param name="unit">The unit in which the emSize is measured.</param>
		/// <param name="gdiCharSet">The gdi character set.</param>
		/// <param name="gdiVerticalFont">Indicates whether the font is vertical (True) or not (False).</param>
		/// <returns>A shared Font object with the specified attributes and some additional features.</returns>
		public NSharedFont GetSharedFont(string sFontName, float emSize, FontStyle style, GraphicsUnit unit, Byte gdiCharSet, bool gdiVerticalFont)
		{
			string sKeySlow = GetKey(sFontName, emSize, style, unit, gdiCharSet, gdiVerticalFont);
			long nFastKey = GetFastKeyFromSlowKey(sKeySlow);
			// A miss gives fast key 0, and GetObjectFromFastKey returns null for 0, which leads to
			// creating the font.
			NSharedFont sharedFont = (NSharedFont)GetObjectFromFastKey(nFastKey);
			if(sharedFont == null)
			{
				sharedFont = CreateSharedFont(sFontName, emSize, style, unit, gdiCharSet, gdiVerticalFont);
				sharedFont.InitTextMetric( m_GraphicsDevice.m_Graphics );
				AddObject(sKeySlow, sharedFont);
			}
			return sharedFont;
		}

		/// <summary>
		/// Enables you to scale (recreate) all fonts.
		/// </summary>
		/// <param name="fScale">The scale factor.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void Recreate2DFonts(float fScale)
		{
			Graphics g = m_GraphicsDevice.m_Graphics;
			// Unused fonts are dropped first so that only fonts still in use are recreated at the
			// new scale.
			DisposeUnusedObjects();
			foreach(object item in m_arrFastKeyToObject.Values)
			{
				((NSharedFont)item).ScaleFont(fScale, g);
			}
		}

		/// <summary>
		/// Allows the overriding class to specify a special NSharedFont object, i.e. NLSFont for large diagrams.
		/// </summary>
		/// <param name="sFontName">The font type name.</param>
		/// <param name="emSize">The size of the font in units.</param>
		/// <param name="style">The style.</param>
		/// <param name="unit">The unit in which the emSize is measured.</param>
		/// <param name="gdiCharSet">The gdi character set.</param>
		/// <param name="gdiVerticalFont">Indicates whether the font is vertical (True) or not (False).</param>
		/// <returns></returns>
		protected virtual NSharedFont CreateSharedFont(string sFontName, float emSize, FontStyle style, GraphicsUnit unit, Byte gdiCharSet, bool gdiVerticalFont)
		{
			// New fonts start at the device's current 2D scale, so cached fonts match fonts
			// already scaled by Recreate2DFonts.
			return new NSharedFont(
				m_GraphicsDevice.m_fScale2DObjects,
				sFontName, 
				emSize, 
				style, 
				unit, 
				gdiCharSet, 
				gdiVerticalFont);
		}


		/// <summary>
		/// Creates a unique key for the combination of specified arguments.
		/// </summary>
		/// <param name="sFontName">The font type name.</param>
		/// <param name="emSize">The size of the font in units.</param>
		/// <param name="style">The style.</param>
		/// <param name="unit">The unit in which the emSize is measured.</param>
		/// <param name="gdiCharSet">The gdi character set.</param>
		/// <param name="gdiVerticalFont">Indicates whether the font is vertical (True) or not (False).</param>
		/// <returns>The key to the specified font.</returns>
		protected string GetKey(string sFontName, float emSize, FontStyle style, GraphicsUnit unit, Byte gdiCharSet, bool gdiVerticalFont)
		{
			// Every field that affects the created font is part of the key. Two requests share one
			// NSharedFont only when all of them are equal.
			NKeyCreator keyCreator = new NKeyCreator(0);
			keyCreator.AddString(sFontName);
			keyCreator.AddFloat(emSize);
			keyCreator.AddInt((int)style);
			keyCreator.AddInt((int)unit);
			keyCreator.AddByte(gdiCharSet);
			keyCreator.AddBool(gdiVerticalFont);
			return keyCreator.GetKeyString();
		}

		/// <summary>
		/// Creates a unique key for the combination of specified arguments.
		/// </summary>
		/// <param name="font">The Font object containing the desired values.</param>
		/// <returns>The key to the specified font.</returns>
		protected string GetKey(Font font)
		{
			NKeyCreator keyCreator = new NKeyCreator(0);
			keyCreator.AddString(font.Name);
			keyCreator.AddFloat(font.SizeInPoints);
			keyCreator.AddInt((int)font.Style);
			keyCreator.AddInt((int)font.Unit);
			keyCreator.AddByte(font.GdiCharSet);
			keyCreator.AddBool(font.GdiVerticalFont);
			return keyCreator.GetKeyString();
		}
	}
	#endregion
}
