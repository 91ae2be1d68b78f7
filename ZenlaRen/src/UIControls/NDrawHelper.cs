/*
 * Static painting helpers shared by the controls: images drawn disabled or faded through colour
 * matrices, Marlett glyphs, three-dimensional border styles, text measurement, and colour blending
 * and conversion. The methods are independent and keep no state; callers supply the Graphics, pens
 * and formats they use.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ZenlaRen.UIControls
{
  [EditorBrowsable (EditorBrowsableState.Never)]
  public class NDrawHelper
  {    
    #region utility functions

    public static void DrawImage(Graphics g, Image img, Rectangle r, int xOffset, int yOffset, 
                                 bool disabled, bool fade)
    {       
      // Rectangle is a value type, so only this copy is offset. Disabled takes precedence over
      // fade.
      r.Offset(xOffset, yOffset);

      if ( disabled )
      {
        ImageAttributes attribs = new ImageAttributes();
        ColorMatrix matrix = GetGrayScaleMatrix();
        // Greyscale plus alpha scaled by 0.4, so disabled images are also faded.
        matrix.Matrix33 = 0.4f ;
        attribs.SetColorMatrix(matrix);        
        g.DrawImage(img, r, 0, 0, img.Width, img.Height, 
          GraphicsUnit.Pixel, attribs);     
      }
      else if (fade)
      {
        ImageAttributes attribs = new ImageAttributes();
        // Identity colours with alpha at 0.7 leave the image 30 percent transparent.
        ColorMatrix matrix = new ColorMatrix();
        matrix.Matrix00 = 1f;
        matrix.Matrix11 = 1f;
        matrix.Matrix22 = 1f;
        matrix.Matrix33 = 0.7f;
        matrix.Matrix44 = 1f;
        attribs.SetColorMatrix(matrix);        
        g.DrawImage(img, r, 0, 0, img.Width, img.Height, 
          GraphicsUnit.Pixel, attribs);
      }
      else
        g.DrawImage (img, r) ;
    }

    public static void DrawGlyph (Graphics g, string s,  Rectangle bounds, Color c, float fontSize)
    {
      Font f = new Font("Marlett", fontSize);
      StringFormat format = new StringFormat() ;
      format.LineAlignment = StringAlignment.Center;
      format.Alignment = StringAlignment.Center;
      SolidBrush br = new SolidBrush(c);
      g.DrawString(s, f, br, bounds, format) ; 
      f.Dispose() ;
      br.Dispose() ;
    }

    public static  ColorMatrix GetGrayScaleMatrix()
    {
      // Each output channel becomes 0.299 R + 0.587 G + 0.114 B: pure red (255, 0, 0) gives about
      // 76 in all three, and alpha passes through.
      return new ColorMatrix (new float [][]
         {
           new float[]{.299f, .299f, .299f, 0, 0},
           new float[]{.587f, .587f, .587f, 0, 0},
           new float[]{.114f, .114f, .114f, 0, 0},
           new float[]{0, 0, 0, 1, 0},
           new float[]{0, 0, 0, 0, 1}         
         }) ;      
    }
   
    /// <summary>
    /// Flat draws one dark rectangle, Sunken dark top and left with light bottom and right, Raised
    /// the reverse; Etched pairs light and dark lines a pixel apart, ModalFrame nests four
    /// system-colour lines per side. Other values draw nothing.
    /// </summary>
    public static void DrawBorder(Graphics g, Rectangle bounds, Border border,
                                  Pen light, Pen dark)
    {
      // These corners, used only by Etched and ModalFrame, place the left edge at x = 0.
      Point topLeft = new Point (0, bounds.Top ) ;
      Point topRight = new Point (bounds.Right , bounds.Top ) ;
      Point bottomLeft = new Point (0 , bounds.Bottom) ;
      Point bottomRight = new Point ( bounds.Right , bounds.Bottom ) ;
      
      switch (border)
      {
        default:
          break ;
        case Border.Flat:          
          g.DrawRectangle(dark, bounds ) ;
          break ;
        case Border.Sunken:
          g.DrawLine(dark, bounds.Left, bounds.Top, 
                     bounds.Left, bounds.Bottom);
          g.DrawLine (dark, bounds.Left, bounds.Top, 
                      bounds.Right, bounds.Top);
          g.DrawLine (light, bounds.Right, bounds.Top, 
                      bounds.Right, bounds.Bottom);
          g.DrawLine (light, bounds.Left, bounds.Bottom, 
                      bounds.Right,bounds.Bottom);
          break ;
        case Border.Raised:
          g.DrawLine (light, bounds.Left, bounds.Top, 
                      bounds.Left, bounds.Bottom); 
          g.DrawLine (light, bounds.Left, bounds.Top, 
                      bounds.Right, bounds.Top);
          g.DrawLine (dark, bounds.Right, bounds.Top, 
                      bounds.Right, bounds.Bottom);
          g.DrawLine (dark, bounds.Left, bounds.Bottom, 
                      bounds.Right,bounds.Bottom);
          break ;
        case Border.Etched:
          g.DrawLine(light, topLeft.X + 1, topLeft.Y + 1, topRight.X , topLeft.Y + 1 ) ;
          g.DrawLine(dark, topLeft.X, topLeft.Y, topRight.X - 1, topLeft.Y );
          g.DrawLine(light, topLeft.X + 1, topLeft.Y + 1, bottomLeft.X + 1, bottomLeft.Y ) ;
          g.DrawLine(dark, topLeft.X, topLeft.Y, bottomLeft.X, bottomLeft.Y - 1 );
          g.DrawLine(light, bottomLeft.X, bottomLeft.Y, bottomRight.X, bottomLeft.Y );
          g.DrawLine(dark, bottomLeft.X, bottomLeft.Y - 1, bottomRight.X, bottomLeft.Y - 1 );
          g.DrawLine(light, topRight.X, topRight.Y, bottomRight.X, bottomRight.Y );
          g.DrawLine(dark, topRight.X - 1, topRight.Y, bottomRight.X - 1 , bottomRight.Y -1);
          break ;
        case Border.ModalFrame:
          g.DrawLine (SystemPens.ControlLightLight, topLeft.X, topLeft.Y , topRight.X , topRight.Y ) ;
          g.DrawLine (SystemPens.Control, topLeft.X + 1, topLeft.Y + 1 , topRight.X - 2 , topRight.Y + 1 );
          g.DrawLine (SystemPens.ControlDark, topLeft.X + 2, topLeft.Y + 2 , topRight.X - 3 , topRight.Y + 2 );
          g.DrawLine (SystemPens.ControlDarkDark, topLeft.X + 3, topLeft.Y + 3 , topRight.X - 4 , topRight.Y + 3 );
          g.DrawLine (SystemPens.ControlLightLight, topLeft.X, topLeft.Y , bottomLeft.X , bottomLeft.Y );
          g.DrawLine (SystemPens.Control, topLeft.X + 1, topLeft.Y + 1 , bottomLeft.X + 1 , bottomLeft.Y - 2 );
          g.DrawLine (SystemPens.ControlDark, topLeft.X + 2, topLeft.Y + 2 , bottomLeft.X + 2, bottomLeft.Y - 3 );
          g.DrawLine (SystemPens.ControlDarkDark, topLeft.X + 3, topLeft.Y + 3 , bottomLeft.X + 3, bottomLeft.Y - 4 );
          g.DrawLine (SystemPens.ControlDarkDark, topLeft.X, bottomLeft.Y, bottomRight.X , bottomRight.Y );
          g.DrawLine (SystemPens.ControlDark, topLeft.X + 1, bottomLeft.Y - 1, bottomRight.X - 2 , bottomRight.Y - 1 );
          g.DrawLine (SystemPens.Control, topLeft.X + 2, bottomLeft.Y - 2, bottomRight.X - 2 , bottomRight.Y - 2 );
          g.DrawLine (SystemPens.ControlLightLight, topLeft.X + 3, bottomLeft.Y - 3, bottomRight.X - 3 , bottomRight.Y - 3);
          g.DrawLine (SystemPens.ControlDarkDark, topRight.X, topRight.Y , bottomRight.X , bottomRight.Y );
          g.DrawLine (SystemPens.ControlDark, topRight.X - 1, topRight.Y + 1, bottomRight.X - 1 , bottomRight.Y - 1 );
          g.DrawLine (SystemPens.Control, topRight.X - 2, topRight.Y + 2, bottomRight.X - 2 , bottomRight.Y - 2 )  ;
          g.DrawLine (SystemPens.ControlLightLight, topRight.X - 3, topRight.Y + 3, bottomRight.X - 3 , bottomRight.Y - 4 ); 
          break ;
      }
    }
    
    
    public static void DrawSingleBorder(IntPtr hwnd, Rectangle bounds, Pen pen)
    {
      // GetWindowDC covers the whole window including the non-client area, so bounds are in window
      // coordinates.
      IntPtr dc =  NInterop.GetWindowDC(hwnd);
      Graphics g = Graphics.FromHdc(dc);
      g.DrawRectangle(pen, bounds);
      NInterop.ReleaseDC(hwnd, dc);  
      g.Dispose();
    }
    
    public static Size MeasureText( Graphics g,  string text,  Font f,  StringFormat format)
    {   
      if (text == "")
        return Size.Empty;

      // Every ampersand is stripped so mnemonic markers don't add width.
      text = text.Replace("&", "") ;

      RectangleF r = new RectangleF(0, 0, 1000, 1000);
      CharacterRange[] ranges = new CharacterRange[1];
      ranges[0] = new CharacterRange(0, text.Length);
      // The measurable ranges stay set on the caller's StringFormat afterwards.
      format.SetMeasurableCharacterRanges (ranges);
      r = g.MeasureCharacterRanges (text, f , r , format)[0].GetBounds (g); 

      SizeF s = new SizeF(r.Width +1 , r.Height );
      // Bounds of 52.3 by 13.6 give (int)53.3 + 1 = 54 wide and 13 + 1 = 14 high.
      return new Size ((int)s.Width + 1  , (int)s.Height + 1  );
    }
    
    
    /// <summary>
    /// Each value adjusts one field only: (10, 10, 50, 20) with 2, 2, -4, -4 becomes (12, 12, 46,
    /// 16).
    /// </summary>
    public static void InflateRect(ref Rectangle rect, int x, int y, int width, int height)
    {
      rect.X	+= x;		
      rect.Y     += y;
      rect.Width += width;
      rect.Height+= height;
    }

    #endregion
    

    /// <summary> Calculates a color between a background and forground value based on the alpha
    /// NOTE this method doesnt take in account an alpha channel in the colors
    /// </summary> 
    public static Color CalculateColor( Color front,  Color back, int alpha)
    {
      // solid color obtained as a result of alpha compositing devoid of alpha
      float fr = front.R ;
      float fg = front.G ;
      float fb = front.B;

      float br = back.R ;
      float bg = back.G ;
      float bb = back.B;
      // Front R 200, back R 100, alpha 100 gives 78.4 + 60.8 = 139.2, truncated to 139. Alpha 255
      // yields front, 0 yields back; the result is always opaque.
      float nr =  fr *  alpha / 255 + br * ((255 - alpha) / 255f)  ;
      float ng =  fg *  alpha / 255 + bg * ((255 - alpha) / 255f) ;
      float nb =  fb *  alpha / 255 + bb * ((255 - alpha) / 255f)  ;
      byte R = (byte)nr;
      byte G = (byte)ng;
      byte B = (byte)nb;

      return Color.FromArgb (255, (int)R, (int)G, (int)B) ;
    }

    public static Color ToGrayScale (Color value, float brightness) 
    {       
      // All channels come from brightness: 0.5 gives 127.5, truncated to 127.
      byte L = (byte) (brightness * 255)  ;
      int G = (byte) (brightness * 255)  ;      
      int B = (byte) (brightness * 255)  ;      
      return Color.FromArgb ((int)L, G, B) ;
    }

    public static void ReInitSystemColor ( ref System.Drawing.Color c )
    {      
      // Non-system colours stay untouched; system ones are matched by name against each KnownColor
      // and replaced by a fresh value, or left unchanged if none matches.
      if (! c.IsSystemColor )
        return ;
      foreach (int val in Enum.GetValues (typeof (KnownColor)))
      {
        Color sys = System.Drawing.Color.FromKnownColor ((KnownColor)val);
        if (c.Name ==  sys.Name )
        {
          c = sys ;
          return ;
        }
      }
    }

  }
}
