/*
 * Holds the brush used to fill one shape from a fill effect, and fits that brush's transform to
 * the shape's rectangle before painting. SetFillEffect chooses between two brushes: a reused solid
 * color brush, or a texture brush cached in the device's shared brush collection. It also records
 * the effect's mapping. Calibrate must run after it, because it reads m_Brush, m_Size and
 * m_Mapping. It resets the transform and builds a scale and translate for the mapping's layout. It
 * also writes NPaintInfo: the paint pass and, when the image leaves part of the rectangle
 * uncovered, a clip region and the border brush for the uncovered part. ApplyRotationAngle then
 * appends the shape's rotation.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;

namespace ZenlaRen.Graphics2D {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NActiveBrush:NActiveBrushBase {
		/// <summary>
		/// Wrap mode used only by the Stretch layout; the constructor sets it to Clamp.
		/// </summary>
		public WrapMode				m_StretchWrapMode;
		public NFillEffectBase		m_FillEffect;
		public	NFillEffectMapping	m_Mapping;
		/// <summary>
		/// Takes the fill effect's color and is handed out as OutsideBrush to paint the part of the
		/// shape the image does not cover.
		/// </summary>
		public SolidBrush			m_BorderBrush;
		/// <summary>
		/// Reused for every solid fill: only its color changes, so SetBrush receives it without
		/// ownership.
		/// </summary>
		public SolidBrush			m_ColorBrush;
		/// <summary>
		/// When set, Calibrate maps the brush onto m_rcCalibrationRectangle instead of the
		/// rectangle it is given.
		/// </summary>
		public bool					m_bUseCalibrationRectangle;
		public RectangleF			m_rcCalibrationRectangle;
		public NActiveBrush(NGraphicsDeviceGDI device):base(device){
			m_StretchWrapMode		=	WrapMode.Clamp;
			m_Mapping				=	null;
			// The brush held in m_Brush belongs elsewhere (the shared collection or m_ColorBrush),
			// so the base class must not dispose it.
			m_bNeedDispose			=	false;
			m_bUseCalibrationRectangle	=	false;
			m_BorderBrush			=	new SolidBrush(Color.Black);
			m_ColorBrush			=	new SolidBrush(Color.Black);
		}

		public override void Dispose() {
			// Disposes only the two brushes this class creates; shared texture brushes stay alive
			// in the device collection.
			m_BorderBrush.Dispose();
			m_ColorBrush.Dispose();
			base.Dispose ();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetFillEffect(
			NFillEffectBase fe){
			m_FillEffect			=	fe;
			if(fe == null){
				m_Mapping			=	null;
				// A null effect leaves no brush, so m_bValid becomes false.
				SetBrush(null,new Size(0,0),false);
			}else{
				// Only non-solid effects keep a mapping, so Calibrate returns right after setting
				// the paint brush for solid colors and null effects.
				if(fe.m_nType != FillEffectType.ColorSolid){
					NSharedBrush	brush	=	GetSharedBrushFromFillEffect(fe);
					m_Mapping			=	fe.m_Mapping;
					SetBrush(brush.Brush,brush.Size,false);
				}else{
					m_Mapping			=	null;
					m_ColorBrush.Color	=	fe.GetColor();
					SetBrush(m_ColorBrush,new Size(0,0),false);
				}
				m_BorderBrush.Color		=	fe.GetColor();
			}
		}

		/// <summary>
		/// Looks up the brush in two steps: first by the fast key cached on the effect, then by its
		/// string key. A slow-key result of 0 means no entry exists, so a texture brush is built at
		/// the fill type's best size and added. The returned fast key is stored on the effect, so
		/// the next call hits the first lookup.
		/// </summary>
		internal NSharedBrush GetSharedBrushFromFillEffect(NFillEffectBase fe){
			NSharedObjectCollection	brushCollection		=	m_Device.m_SharedBrushes;
			NSharedBrush			sharedBrush			=	(NSharedBrush)
				brushCollection.GetObjectFromFastKey(fe.m_nFastKey);

			if(sharedBrush == null){
				string				key					=	fe.GetKey(false);
				long				fkSlow				=	brushCollection.GetFastKeyFromSlowKey(key);
				if(fkSlow==0){// not exist
					NFillType			fillType			=	fe.GetFillType();
					Size				ss					=	fillType.GetBestSize();
					// The cast throws InvalidCastException if the fill type returns any other
					// brush type.
					TextureBrush		texBrush			=	(TextureBrush)fillType.GetTextureBrush(ss);
					sharedBrush								=	new NSharedBrush(texBrush,ss);
					fe.m_nFastKey							=	brushCollection.AddObject(key,sharedBrush);
					// Only the fill type is released here; the texture brush it produced lives on
					// in the collection.
					fillType.Dispose();
				}else{
					fe.m_nFastKey							=		fkSlow;
					sharedBrush								=		(NSharedBrush)brushCollection.GetObjectFromFastKey(fkSlow);
				}
			}

			return	sharedBrush;
		}

		internal void Calibrate(RectangleF rect,ref NPaintInfo pi,ref NShapeRenderInfo ri){
			pi.PaintPass	=	1;
			pi.PaintBrush	=	m_Brush;
			if(m_Mapping == null)
				return;

			// Every later transform is appended, so without this reset the transforms from earlier
			// calls would pile up.
			ResetTransform();
			
			if(m_bUseCalibrationRectangle){
				rect	=	m_rcCalibrationRectangle;
			}
			float		tmp;
			// Swaps the axes, so a 100x40 rectangle is treated as 40x100.
			if(pi.InvertScaling){
				tmp			=	rect.Height;
				rect.Height	=	rect.Width;
				rect.Width	=	tmp;
			}

			MapLayout layout	=	m_Mapping.MapLayout;


			switch(layout){
				case MapLayout.Stretch:
					// Scales the image to the rectangle plus one unit and shifts it half a unit up
					// and left. Example: a 50x20 brush on a 99x39 rectangle gets a scale of 2 on
					// both axes.
					ScaleTransform((1+rect.Width)/m_Size.Width,(1+rect.Height)/m_Size.Height,MatrixOrder.Append);
					TranslateTransform(rect.Left-0.5f,rect.Top-0.5f,MatrixOrder.Append);
					SetWrapMode(m_StretchWrapMode);
					break;
				case MapLayout.Fit:
					StretchToFit(ref rect,ref pi,true);
					break;
				case MapLayout.ScaleInside: {
					float	fCenterX	=	rect.X+rect.Width/2;
					float	fCenterY	=	rect.Y+rect.Height/2;
					float	fWidthScale;
					float	fHeightScale;
					float	fWidth;
					float	fHeight;

					// Centers the scaled image on the rectangle. Example: a 40x30 image at scale 1
					// in a 100x50 rectangle is narrower than the rectangle, so bit 2 is set. The
					// region then starts 20 left and 15 above the center, with size 39.5x29.5.
					fWidthScale				=	m_Size.Width*m_Mapping.HorizontalScale;
					fHeightScale			=	m_Size.Height*m_Mapping.VerticalScale;
					fWidth					=	fWidthScale/2;
					fHeight					=	fHeightScale/2;
					
					if(fWidthScale<rect.Width||fHeightScale<rect.Height){
						pi.PaintPass		|=	2;
						
						pi.PaintRegion			=	new Region(new RectangleF(fCenterX-fWidth,fCenterY-fHeight,fWidthScale-0.5f,fHeightScale-0.5f));
						pi.OutsideBrush			=	m_BorderBrush;
					}
					ScaleTransform(m_Mapping.HorizontalScale,m_Mapping.VerticalScale,MatrixOrder.Append);
					TranslateTransform(fCenterX-fWidth,fCenterY-fHeight,MatrixOrder.Append);
					SetWrapMode(WrapMode.Clamp);
					break;
				}

				// Keeps the mapping's scale, anchors the image at the rectangle's corner and tiles
				// it.
				case MapLayout.Scale:
					ScaleTransform(m_Mapping.HorizontalScale,m_Mapping.VerticalScale,MatrixOrder.Append);
					TranslateTransform(rect.X,rect.Y,MatrixOrder.Append);
					SetWrapMode(WrapMode.Tile);
					break;
				case MapLayout.Stretch_inside:
					Stretch(ref rect,ref pi, true);
					break;

				case MapLayout.Stretch_inside_no_repaint:
					Stretch(ref rect,ref pi,false);
					break;
				case MapLayout.StretchToFit:
					StretchToFit(ref rect,ref pi,false);
					break;
			}

			ApplyRotationAngle(ri,ref pi);
		}

		/// <summary>
		/// Rotates around the shape center by moving the center to the origin, rotating, and moving
		/// it back. When InvertScaling is set, both axes get an extra shift of wd2-hd2, positive at
		/// 90 degrees and negative otherwise.
		/// </summary>
		internal void ApplyRotationAngle(NShapeRenderInfo ri,ref NPaintInfo pi){
			if(pi.Angle==0) return;
			TranslateTransform(-ri.centerX,-ri.centerY,MatrixOrder.Append);
			RotateTransform(pi.Angle,MatrixOrder.Append);
			TranslateTransform(ri.centerX,ri.centerY,MatrixOrder.Append);
			if(pi.InvertScaling){
				
				float dxdy = ri.wd2-ri.hd2;

				if(pi.Angle == 90)
					TranslateTransform(dxdy,dxdy,MatrixOrder.Append);
				else
					TranslateTransform(-dxdy,-dxdy,MatrixOrder.Append);
			}

			// The clip region built by Calibrate is given the same rotation through a separate
			// matrix, so clip and brush stay aligned. This happens only when the angle is
			// non-zero.
			if(pi.PaintRegion == null)return;
			Matrix	mxReverted		=	new Matrix();
			mxReverted.Translate(-ri.centerX,-ri.centerY,MatrixOrder.Append);
			mxReverted.Rotate(pi.Angle,MatrixOrder.Append);
			mxReverted.Translate(ri.centerX,ri.centerY,MatrixOrder.Append);
			if(pi.InvertScaling){
				
				float dxdy = ri.wd2-ri.hd2;

				if(pi.Angle == 90)
					mxReverted.Translate(dxdy,dxdy,MatrixOrder.Append);
				else
					mxReverted.Translate(-dxdy,-dxdy,MatrixOrder.Append);
			}
			pi.PaintRegion.Transform(mxReverted);
			mxReverted.Dispose();
		}


		/// <summary>
		/// Compares aspect ratios to choose which axis Stretch scales by. Example: a 200x100
		/// rectangle (ratio 2) with a 50x50 brush, bFitInside true and no inversion, calls
		/// Stretch(false). Stretch then scales by height: 100/50 = 2 gives 100x100. That is
		/// narrower than 200, so the image fits inside with a border region.
		/// </summary>
		internal void StretchToFit(ref RectangleF rect,ref NPaintInfo pi,bool bFitInside){
			float fWidth		=	m_Size.Width;
			float fHeight		=	m_Size.Height;
			
			if(fHeight!=0 && fWidth!=0 && rect.Width!=0 && rect.Height!=0){
				float	fRectRatio		=	rect.Width/rect.Height;
				float	fBrushRatio		=	fWidth/fHeight;
				if(bFitInside==pi.InvertScaling){
					Stretch(ref rect,ref pi,fRectRatio>fBrushRatio);
				}else{
					Stretch(ref rect,ref pi,fRectRatio<fBrushRatio);
				}
			}else{
				// If any size is zero, no transform is built. The parameterless Region covers an
				// infinite area in GDI+, and it is paired with the border brush.
				pi.PaintPass		|=	2;
				pi.PaintRegion		=	new Region();
				pi.OutsideBrush		=	m_BorderBrush;
			}
		}

		/// <summary>
		/// Applies one uniform factor taken from the chosen axis and centers the image on the
		/// rectangle. If the other axis comes out shorter than the rectangle, a clip region of the
		/// image area is recorded along with the border brush.
		/// </summary>
		internal void Stretch(ref RectangleF rect,ref NPaintInfo pi,bool	bWidhtOrHeight){
			float				fX			=	rect.X+rect.Width/2;
			float				fY			=	rect.Y+rect.Height/2;
			float				fFactor,fWidth,fHeight,fWidth2,fHeight2;
			if(bWidhtOrHeight==pi.InvertScaling){
				fFactor		=	rect.Height/m_Size.Height;
			}else{
				fFactor		=	rect.Width/m_Size.Width;
			}
			ScaleTransform(fFactor,fFactor,MatrixOrder.Append);

			fWidth		=	m_Size.Width*fFactor;
			fWidth2		=	fWidth/2;
			fHeight		=	m_Size.Height*fFactor;
			fHeight2	=	fHeight/2;

			TranslateTransform(fX-fWidth2,fY-fHeight2,MatrixOrder.Append);

			if(bWidhtOrHeight==pi.InvertScaling){
				if(fWidth<rect.Width){
					pi.PaintPass		=	3;						
					pi.PaintRegion		=	new Region(new RectangleF(fX-fWidth2,fY-fHeight2,fWidth-0.5f,fHeight-0.5f));
					pi.OutsideBrush		=	m_BorderBrush;
				}
			}else if(fHeight<rect.Height){
				pi.PaintPass		|=	2;
				pi.PaintRegion		=	new Region(new RectangleF(fX-fWidth2,fY-fHeight2,fWidth-0.5f,fHeight-0.5f));
				pi.OutsideBrush		=	m_BorderBrush;
			}
			
			// Clamp keeps the image from repeating into the area painted by the border brush.
			SetWrapMode(WrapMode.Clamp);
		}

	}
}
