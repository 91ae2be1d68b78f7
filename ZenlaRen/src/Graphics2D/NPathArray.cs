/*
 * A list of GraphicsPath objects that applies whole-array operations to each path: transforms,
 * scaling and offsets, bounds, figure closing, flattening, point rounding, deep cloning and
 * disposal. Prepare resizes the array to a requested count while reusing the paths it already has,
 * disposing only the surplus.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using ZenlaRen.Utility;

namespace ZenlaRen.Graphics2D
{
	[ EditorBrowsable( EditorBrowsableState.Never ) ]
	public class NPathArray : ArrayList, IDisposable
	{
		// Constructor and Inits
		public NPathArray() : base() { }

		/// <summary>
		/// Creates nPathCount empty paths.
		/// </summary>
		public NPathArray( int nPathCount )
		{
			for( int i = 0; i < nPathCount; i++ )
				this.Add( new GraphicsPath() );
		}

		// IList
		public GraphicsPath this[ int nIndex ]
		{
			// Typed indexer; the cast throws if something other than a GraphicsPath was stored
			// through the base list.
			get { return ( GraphicsPath ) base[ nIndex ]; }
			set { base[ nIndex ] = value; }
		}

		#region IClonable
		/// <summary>
		/// Deep copy: each path is cloned, so the copy and the original can be transformed or
		/// disposed independently.
		/// </summary>
		public override object Clone()
		{
			NPathArray newPathArray = new NPathArray();
			foreach( GraphicsPath path in this )
			{
				newPathArray.Add( path.Clone() );
			}
			return newPathArray;
		}

		#endregion

		#region IDisposable

		/// <summary>
		/// Disposes every path but leaves them in the list.
		/// </summary>
		public void Dispose()
		{
			foreach( GraphicsPath path in this )
			{
				path.Dispose();
			}
		}
		#endregion

		public void Transform( Matrix m )
		{
			foreach( GraphicsPath path in this )
			{
				path.Transform( m );
			}
		}

		/***************************************************
			Returns a Rectangle object that encloses all 
			graphics paths in a collection.
		 ***************************************************/
		public RectangleF GetBounds()
		{
			RectangleF rcBounds = RectangleF.Empty;
			bool bFirst = true;
			foreach( GraphicsPath path in this )
			{
				// The first path's bounds seed the union, so the Empty origin is not merged in; an
				// empty array returns RectangleF.Empty.
				if( bFirst )
				{
					rcBounds = path.GetBounds();
					bFirst = false;
				}
				else
				{
					rcBounds = RectangleF.Union( rcBounds,
						path.GetBounds() );
				}
			}
			return rcBounds;
		}

		public void CloseAllFigures()
		{
			foreach( GraphicsPath path in this )
			{
				path.CloseAllFigures();
			}
		}

		public void CloseFigure()
		{
			foreach( GraphicsPath path in this )
			{
				path.CloseFigure();
			}
		}

		#region Prepare
		/// <summary>
		/// Every remaining path is reset. Example: with 5 paths and a request for 3, the last two
		/// are disposed and removed. With 2 paths and a request for 4, both are reset and two new
		/// ones are appended.
		/// </summary>
		public void Prepare( int nRequestedCount )
		{
			if( this.Count > nRequestedCount )
			{
				do
				{
					((GraphicsPath)this[this.Count - 1]).Dispose();
					this.RemoveAt( this.Count - 1 );
				} while( this.Count > nRequestedCount );

				foreach( GraphicsPath path in this )
				{
					path.Reset();
				}
			}
			else
			{
				foreach( GraphicsPath path in this )
				{
					path.Reset();
				}

				while( this.Count < nRequestedCount )
				{
					this.Add( new GraphicsPath() );
				}
			}
		}
		#endregion //Prepare

		#region RoundPathPoints
		public void RoundPathPoints()
		{
			GraphicsPath	newPath;
			for( int j = 0; j < this.Count; j++ )
			{
				GraphicsPath	path = this[j];
				// Empty paths are left as they are.
				if( path.PointCount > 0 )
				{
					int i;
					PointF[] arrRoundedPts = new PointF[path.PointCount];
					PointF[] arrPts = path.PathPoints;
					for( i = 0; i < path.PointCount; i++ )
					{
						arrRoundedPts[i].X = (float)NSystem.Round( arrPts[i].X );
						arrRoundedPts[i].Y = (float)NSystem.Round( arrPts[i].Y );
					}
					// The path is rebuilt from the rounded points with the original point types,
					// replacing the slot; the old path is disposed after the swap.
					newPath = new GraphicsPath( arrRoundedPts, path.PathTypes );
					this[j] = newPath;
					path.Dispose();
				}
			}
		}
		#endregion // RoundPathPoints

		#region ScalePaths
		public void ScalePaths( float fScaleX, float fScaleY )
		{
			// A temporary matrix shared by all paths, disposed once they are scaled.
			Matrix transform = new Matrix();
			transform.Scale( fScaleX, fScaleY );
			foreach( GraphicsPath path in this )
			{
				path.Transform( transform );
			}
			transform.Dispose();
		}
		#endregion // ScalePaths

		#region OffsetPaths
		public void OffsetPaths( float fOffsetX, float fOffsetY )
		{
			// Same pattern as ScalePaths, with a translation.
			Matrix transform = new Matrix();
			transform.Translate( fOffsetX, fOffsetY );
			foreach( GraphicsPath path in this )
			{
				path.Transform( transform );
			}
			transform.Dispose();
		}
		#endregion // OffsetPaths

		#region FlattenPaths

		public void FlattenPaths()
		{
			foreach( GraphicsPath path in this )
			{
				path.Flatten();
			}
		}
		#endregion // FlattenPaths

	}
}
