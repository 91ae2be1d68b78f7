using System;
using System.Drawing;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using ZenlaRen.Utility;

namespace ZenlaRen.GraphicsCore
{
	/// <summary> A base class describes the projection and camera properties. </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Editor(typeof(ZenlaRen.Utility.NObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class NViewBase : ICloneable, INRebindable
	{
		/// <summary> 
		/// Represents the constructor of the <see cref="ZenlaRen.GraphicsCore.NViewBase"></see> class.
		/// <seealso cref="ZenlaRen.GraphicsCore.NViewBase"></seealso>
		/// </summary>
		public NViewBase()
		{
			// Margins are percentages of the camera surface, so the defaults (0 to 100 on both
			// axes) cover the whole surface.
			m_nMarginMode = MarginMode.None;
			m_fLeftMargin = 0.0f;
			m_fRightMargin = 100.0f;
			m_fTopMargin = 0.0f;
			m_fBottomMargin = 100.0f;
			m_fElevation = 0.0f;
			m_fRotation = 0.0f;
			m_fViewerRotation = 0.0f;
			m_fZoom = 100.0f;
			// Perspective angle and the x and y depth factors are independent settings; the
			// orthogonal presets never touch the perspective angle.
			m_fPerspectiveAngle = c_fDefaultPerspectiveAngle;
			m_fXDepth = 0.0f;
			m_fYDepth = 0.0f;
			m_nProjection = ProjectionType.Orthogonal;
			// The stored arrays are not serialized, so they must exist before Project or Unproject
			// index into them.
			CreateStoredMatrices();
		}

		/// <summary> The defalt angle of perspective projecting is 60f.</summary>
		public const float c_fDefaultPerspectiveAngle = 60.0f;
		/// <summary> The defalt depth of x is 0.25f.</summary>
		public const float c_fDefaultXDepth = 0.25f;
		/// <summary> The defalt depth of y id 0.25f.</summary>
		public const float c_fDefaultYDepth = 0.25f;

		/// <summary> Set the view depicted in predefined definitions.</summary>
		/// <param name="predefinedProjection">Predefined projection.</param>
		public void SetPredefinedProjection( PredefinedProjection predefinedProjection )
		{
			// Each preset overwrites projection type and all three angles. Orthogonal presets also
			// set both depth factors; perspective presets leave depth untouched and reset the
			// perspective angle. Unlisted values change nothing.
			switch( predefinedProjection )
			{
				case PredefinedProjection.Orthogonal:
					m_nProjection = ProjectionType.Orthogonal;
					m_fXDepth = 0f;
					m_fYDepth = 0f;
					m_fViewerRotation = 0f;
					m_fRotation = 0f;
					m_fElevation = 0f;
					break;
				case PredefinedProjection.OrthogonalElevated:
					m_nProjection = ProjectionType.Orthogonal;
					m_fXDepth = 0f;
					m_fYDepth = 0f;
					m_fViewerRotation = 0f;
					m_fRotation = 0f;
					m_fElevation = 330f;
					break;
				case PredefinedProjection.OrthogonalHorizontalLeft:
					m_nProjection = ProjectionType.Orthogonal;
					m_fXDepth = 0f;
					m_fYDepth = 0f;
					m_fViewerRotation = 270f;
					m_fRotation = 0f;
					m_fElevation = 0f;
					break;
				case PredefinedProjection.OrthogonalHorizontalRight:
					m_nProjection = ProjectionType.Orthogonal;
					m_fXDepth = 0f;
					m_fYDepth = 0f;
					m_fViewerRotation = 90f;
					m_fRotation = 0f;
					m_fElevation = 0f;
					break;
				case PredefinedProjection.OrthogonalHalf:
					m_nProjection = ProjectionType.Orthogonal;
					m_fXDepth = 0.25f;
					m_fYDepth = 0.25f;
					m_fViewerRotation = 0f;
					m_fRotation = 0f;
					m_fElevation = 0f;
					break;
				case PredefinedProjection.OrthogonalHalfHorizontalLeft:
					m_nProjection = ProjectionType.Orthogonal;
					m_fXDepth = 0.25f;
					m_fYDepth = 0.25f;
					m_fViewerRotation = 270f;
					m_fRotation = 0f;
					m_fElevation = 0f;
					break;
				case PredefinedProjection.OrthogonalHalfHorizontalRight:
					m_nProjection = ProjectionType.Orthogonal;
					// This preset alone uses a negative x depth, so the depth runs the other way
					// for the right-facing view.
					m_fXDepth = -0.25f;
					m_fYDepth = 0.25f;
					m_fViewerRotation = 90f;
					m_fRotation = 0f;
					m_fElevation = 0f;
					break;
				case PredefinedProjection.OrthogonalHalfRotated:
					m_nProjection = ProjectionType.Orthogonal;
					m_fXDepth = 0.25f;
					m_fYDepth = 0.25f;
					m_fViewerRotation = 0f;
					m_fRotation = -30f;
					m_fElevation = 0f;
					break;
				case PredefinedProjection.OrthogonalHalfElevated:
					m_nProjection = ProjectionType.Orthogonal;
					m_fXDepth = 0.25f;
					m_fYDepth = 0.25f;
					m_fViewerRotation = 0f;
					m_fRotation = 0f;
					m_fElevation = -30f;
					break;
				case PredefinedProjection.OrthogonalTop:
					m_nProjection = ProjectionType.Orthogonal;
					m_fXDepth = 0f;
					m_fYDepth = 0f;
					m_fViewerRotation = 0f;
					m_fRotation = 0f;
					m_fElevation = 90f;
					break;
				case PredefinedProjection.Perspective:
					m_nProjection = ProjectionType.Perspective;
					m_fPerspectiveAngle = NViewBase.c_fDefaultPerspectiveAngle;
					m_fViewerRotation = 0f;
					m_fRotation = 0f;
					m_fElevation = 0f;
					break;
				case PredefinedProjection.PerspectiveHorizontalLeft:
					m_nProjection = ProjectionType.Perspective;
					m_fPerspectiveAngle = NViewBase.c_fDefaultPerspectiveAngle;
					m_fViewerRotation = 270f;
					m_fRotation = 0f;
					m_fElevation = 0f;
					break;
				case PredefinedProjection.PerspectiveHorizontalRight:
					m_nProjection = ProjectionType.Perspective;
					m_fPerspectiveAngle = NViewBase.c_fDefaultPerspectiveAngle;
					m_fViewerRotation = 90f;
					m_fRotation = 0f;
					m_fElevation = 0f;
					break;
				case PredefinedProjection.PerspectiveRotated:
					m_nProjection = ProjectionType.Perspective;
					m_fPerspectiveAngle = NViewBase.c_fDefaultPerspectiveAngle;
					m_fViewerRotation = 0f;
					m_fRotation = -30f;
					m_fElevation = 0f;
					break;
				case PredefinedProjection.PerspectiveElevated:
					m_nProjection = ProjectionType.Perspective;
					m_fPerspectiveAngle = NViewBase.c_fDefaultPerspectiveAngle;
					m_fViewerRotation = 0f;
					m_fRotation = 0f;
					m_fElevation = -30f;
					break;
				case PredefinedProjection.PerspectiveTilted:
					m_nProjection = ProjectionType.Perspective;
					m_fPerspectiveAngle = NViewBase.c_fDefaultPerspectiveAngle;
					m_fViewerRotation = 0f;
					m_fRotation = -38f;
					m_fElevation = 28f;
					break;
			}
		}

		/// <summary> Clone. </summary>
		/// <returns> the new <see cref="ZenlaRen.GraphicsCore.NViewBase"></see> class object.</returns>
		/// <seealso cref="ZenlaRen.GraphicsCore.NViewBase"></seealso>
		public object Clone()
		{
			// Copies by reflection. The stored matrices are NonSerialized, so a caller may need
			// CreateNonSerializedObjects on the copy before projecting.
			return new NReflectorReplicator().Replicate( this );
		}

		/// <summary> Represents the function of cresting store matrix.
		/// <para>At the same time, it creates m_StoredModelMatrix matrix2, m_StoredProjectionMatrix matrix3, and m_StoredViewport rectangle. </para>
		/// </summary>
		protected void CreateStoredMatrices()
		{
			// Each array is created only when null, so repeated calls keep existing contents.
			if( m_StoredModelMatrix == null )
				m_StoredModelMatrix = new double[16];
			if( m_StoredProjectionMatrix == null )
				m_StoredProjectionMatrix = new double[16];
			if( m_StoredViewport == null )
				m_StoredViewport = new int[4];
		}

		/// <summary>Represents the pixel percent coordinates in the horizontal and vertical directions measured from the screen left edge, measured in percent.</summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float m_fLeftMargin;

		/// <summary>Represents the pixel percent coordinates in the horizontal and vertical directions measured from the screen right edge, measured in percent.</summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float m_fRightMargin;

		/// <summary>Represents the pixel percent coordinates in the horizontal and vertical directions measured from the screen up edge, measured in percent.</summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float m_fTopMargin;

		/// <summary>Represents the pixel percent coordinates in the horizontal and vertical directions measured from the screen low edge, measured in percent.</summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float m_fBottomMargin;

		/// <summary> Represents the the screen dimensions switching among none, sheet size, the maximum enclosing rectangle of all visible objects, and a user-defined size, while automatically updating <see cref="ZenlaRen.GraphicsCore.NViewBase.m_fLeftMargin"/>,
		/// <see cref="ZenlaRen.GraphicsCore.NViewBase.m_fRightMargin"/>, <see cref="ZenlaRen.GraphicsCore.NViewBase.m_fTopMargin"/>, and
		/// <see cref="ZenlaRen.GraphicsCore.NViewBase.m_fBottomMargin"/>.</summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public MarginMode m_nMarginMode;

		/// <summary>Represents the elevation angle.</summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float m_fElevation;

		/// <summary>Represents the object rotation angle.</summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float m_fRotation;

		/// <summary>Represents view rotation angle.</summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float m_fViewerRotation;

		/// <summary>Represents the scale.</summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float m_fZoom;

		/// <summary>Represents the angle of perspective projecting.</summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float m_fPerspectiveAngle;

		/// <summary>Represents the factor who's value is between [-1 ; 1] that x-axis will be multiplied by if projection is not <see cref="ZenlaRen.GraphicsCore.ProjectionType.Perspective">perspectiveprojecting</see>.</summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float m_fXDepth;

		/// <summary>Represents the factor who's value is between [-1 ; 1] that y-axis will be multiplied by if projection is not <see cref="ZenlaRen.GraphicsCore.ProjectionType.Perspective">perspectiveprojecting</see>.</summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float m_fYDepth;

		/// <summary>Represents the projection of one thing with <see cref="ZenlaRen.GraphicsCore.ProjectionType.Orthogonal">orthogonal</see> or <see cref="ZenlaRen.GraphicsCore.ProjectionType.Perspective">perspective</see>. </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public ProjectionType m_nProjection;

		/// <summary>Stored MODELVIEW matrix. </summary>
		[NonSerialized]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public double[] m_StoredModelMatrix;

		/// <summary>Stored projection matrix. </summary>
		[NonSerialized]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public double[] m_StoredProjectionMatrix;

		/// <summary>Stored view area. </summary>
		[NonSerialized]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public int[] m_StoredViewport;
  
		/// <summary>
		/// The view keeps no parent, so the rebinding hooks do nothing here; subclasses may
		/// override them.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void UpdateBackpointers( INRebindableParent parent )
		{
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void ClearBackpointers()
		{
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void CreateNonSerializedObjects()
		{
			// Rebuilds the NonSerialized matrix and viewport arrays after deserialization or
			// replication.
			CreateStoredMatrices();
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual INRebindableParent GetParent()
		{
			return null;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void SetParent( INRebindableParent parent )
		{
		}
	
		[EditorBrowsable( EditorBrowsableState.Never )]
		public RectangleF GetMarginsRect()
		{
			// Width and height are right minus left and bottom minus top, still in percent. They
			// come out negative if a margin was set out of order directly on the fields.
			return new RectangleF(
				m_fLeftMargin, 
				m_fTopMargin,
				m_fRightMargin - m_fLeftMargin,
				m_fBottomMargin - m_fTopMargin
				);
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public void SetMarginsRect( RectangleF rect )
		{
			// Left and top are taken as given; right and bottom are forced at least 1 percent past
			// them, e.g. a rect with Left 40 and Right 40.5 stores Right 41.
			m_fLeftMargin = rect.Left;
			m_fTopMargin = rect.Top;

			if( rect.Right >= rect.Left + 1.0f )
				m_fRightMargin = rect.Right;
			else
				m_fRightMargin = rect.Left + 1.0f;

			if( rect.Bottom >= rect.Top + 1.0f )
				m_fBottomMargin = rect.Bottom;
			else
				m_fBottomMargin = rect.Top + 1.0f;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public System.Drawing.PointF Project( float fX, float fY )
		{
			// Slots 0 to 5 of the stored projection array hold sin, cos, x scale, y scale, x
			// offset and y offset. This is not a 4x4 matrix here. The y scale is negated so y
			// grows upward before rotation.
			fX *= (float)m_StoredProjectionMatrix[2];
			fY *= -(float)m_StoredProjectionMatrix[3];
			
			float fAngleSin = (float)m_StoredProjectionMatrix[0];
			float fAngleCos = (float)m_StoredProjectionMatrix[1];
    
			float fTempX = fX * fAngleSin + fY * fAngleCos;
			float fTempY = fY * fAngleSin - fX * fAngleCos;

			// Results are rounded to whole pixels, so Unproject of a projected point only
			// approximately returns the input.
			float fReturnX = (float)Math.Round( fTempX + (float)m_StoredProjectionMatrix[4] );
			fTempY = (float)Math.Round( fTempY + (float)m_StoredProjectionMatrix[5] );

			return new System.Drawing.PointF( fReturnX, fTempY );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool Unproject( float fX, float fY, ref System.Drawing.PointF ptOut )
		{
			float fProjectionX = (float)m_StoredProjectionMatrix[2];
			float fProjectionY = (float)m_StoredProjectionMatrix[3];

			// A zero scale cannot be inverted; false is returned and ptOut is left unchanged.
			if( fProjectionX == 0f || fProjectionY == 0f )
      			return false;

			// Undoes Project in reverse order: remove the offset, apply the inverse rotation, then
			// divide by the scales with y negated again.
			fX -= (float)m_StoredProjectionMatrix[4];
			fY -= (float)m_StoredProjectionMatrix[5];

			float fAngleSin = (float)m_StoredProjectionMatrix[0];
			float fAngleCos = (float)m_StoredProjectionMatrix[1];

			float fTempX = fX * fAngleSin - fY * fAngleCos;
			float fTempY = fX * fAngleCos + fY * fAngleSin;

			fTempX /= fProjectionX;
			fTempY /= -fProjectionY;

			ptOut = new System.Drawing.PointF( fTempX, fTempY );
			return true;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public System.Drawing.Size GetCameraSurfaceSize( NGraphicsDeviceBase device, bool bUseViewportMargins )
		{
			// Without viewport margins the whole render surface is used; otherwise the device's
			// camera surface dimensions apply.
			if( bUseViewportMargins == false )
				return device.m_RenderSurface.SurfaceDimensions;
			else
				return device.CameraSurfaceDimensions;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public System.Drawing.Rectangle GetViewRect( NGraphicsDeviceBase device, bool bUseViewportMargins )
		{
			System.Drawing.Size cameraSurfaceSize = GetCameraSurfaceSize( device, bUseViewportMargins );
			System.Drawing.RectangleF sfMargins = GetMarginsRect();

			// Percent margins become pixels rounded half up, e.g. a width of 50 percent of 801
			// pixels gives (int)(400.5 + 0.5) = 401.
			int nWidth = (int)( sfMargins.Width * cameraSurfaceSize.Width / 100f + 0.5f );
			int nHeight = (int)( sfMargins.Height * cameraSurfaceSize.Height / 100f + 0.5f );

			// Inverted margins produce negative sizes, which are clamped to zero; the x and y
			// origin is not clamped.
			if( nWidth < 0 )
				nWidth = 0;

			if( nHeight < 0 )
				nHeight = 0;

			return new System.Drawing.Rectangle(
				(int)( sfMargins.Left * cameraSurfaceSize.Width / 100f + 0.5 ),
				(int)( sfMargins.Top * cameraSurfaceSize.Height / 100f + 0.5 ),
				nWidth,
				nHeight
			);
		}
	}
}
