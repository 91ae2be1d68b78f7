/*
 * Keeps three GDI+ pens, one per level 0 to 2. Levels 0 and 1 are exposed as PrimaryPen and
 * SecondaryPen. Each level remembers the line description its pen was built from, so a pen is
 * rebuilt only when color, width, pattern or factor change. A per-level validity flag is kept
 * apart from the pen: SetLineProperties sets it, and SetValid lets callers clear it. Any level
 * outside 0 to 2 throws IndexOutOfRangeException.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct NLineDescription{
		public Color	m_Color;
		public int		m_nWidth;
		public int		m_nPattern;
		public int		m_nFactor;
		public NLineDescription(Color color,int nWidth,int nPattern,int nFactor){
			m_nWidth	=	nWidth;
			m_Color		=	color;
			m_nPattern	=	nPattern;
			m_nFactor	=	nFactor;
		}
		/// <summary>
		/// Compares all four fields; NActivePen uses it to skip rebuilding an unchanged pen.
		/// </summary>
		public bool Equals(NLineDescription ld){
			return	(m_Color==ld.m_Color &&
					m_nWidth==ld.m_nWidth &&
					m_nPattern==ld.m_nPattern &&
					m_nFactor==ld.m_nFactor);
		}
		
	}
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NActivePen:NActivePenBase {
		protected	Pen[]					m_arrPen;
		protected	bool[]					m_arrPenValid;
		protected					NLineDescription[]		m_arrLineDescription;
		public NActivePen(NGraphicsDeviceGDI device):base(device){
			m_arrPen							=	new Pen[3];
			m_arrPenValid						=	new bool[3];
			m_arrLineDescription				=	new NLineDescription[3];
			for(int	i=0;i<3;i++){
				m_arrPen[i]						=	new Pen(Color.Black,1);
				m_arrPenValid[i]				=	false;
				// The starting description uses the same color and width as the pen created above,
				// so a first call with exactly these values returns without replacing the pen.
				m_arrLineDescription[i]			=	new NLineDescription(Color.Black,1,65535,1);
			}
		}
		public override void Dispose() {
			foreach(Pen p in m_arrPen){
				p.Dispose();
			}
		}
		public Pen PrimaryPen{
			get{return m_arrPen[0];}
		}
		public Pen SecondaryPen{
			get{return m_arrPen[1];}
		}
		public Pen this[int index]{
			get{return m_arrPen[index];}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void CalibrateLine(int nLevel){
			// Clears any transform left on this level's pen from earlier drawing.
			m_arrPen[nLevel].ResetTransform();
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsValid(int nLevel){
			return	m_arrPenValid[nLevel];
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetValid(int nLevel,bool bValid){
			m_arrPenValid[nLevel]				=	bValid;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetLineProperties(Color color,int nWidth,int nPattern,int nFactor,int nLevel){
			// The level is marked valid even when the early return below keeps the existing pen.
			m_arrPenValid[nLevel]				=	true;
			
			NLineDescription	tmpLD			=	new NLineDescription(color,nWidth,nPattern,nFactor);
			
			if(m_arrLineDescription[nLevel].Equals(tmpLD))return;
			
			m_arrLineDescription[nLevel]		=	tmpLD;
			// The old pen is disposed, so any Pen reference taken earlier from PrimaryPen,
			// SecondaryPen or the indexer now points at a disposed object.
			m_arrPen[nLevel].Dispose();
			Pen	pen								=	new Pen(color);
			m_arrPen[nLevel]					=	pen;
			pen.Width							=	nWidth;
			DashStyle	dashStyle				=	NLinePropertiesBase.DashStyleFromPattern((LinePattern)nPattern);
			// A predefined dash style is used only with factor 1 and a pattern that maps to a
			// standard style. Otherwise a custom dash array is built from width, factor and
			// pattern.
			if(nFactor==1 && dashStyle!=DashStyle.Custom){
				pen.DashStyle					=	dashStyle;
			}else{
				pen.DashStyle					=	DashStyle.Custom;
				pen.DashPattern					=	NLinePropertiesBase.CreateCustomLinePattern(nWidth,nFactor,nPattern);
			}
		}


	}
}
