/*
 * Detects Windows XP or later and an active visual theme, and converts and formats lengths between
 * pixels and physical units. Conversions pass through millimetres, use the Graphics object's
 * vertical or horizontal DPI as dpiY selects, and update the value in place.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using ZenlaRen.Utility;

namespace ZenlaRen.UIControls
{
  [EditorBrowsable (EditorBrowsableState.Never)]
  public class NEnvironment
  {
    #region visual style functions

    public static bool IsOperatingSystemWinXP()
    {
      OperatingSystem os = System.Environment.OSVersion ;
      if (os.Platform == PlatformID.Win32NT )
      {
        Version osVersion = os.Version ;
        // NT 5.0 gives false; 5.1 and 6.0 give true.
        if (osVersion.Major > 5 || (osVersion.Major == 5 && osVersion.Minor >= 1))
          return true ;
      }

      return false ;
    }

    public static bool IsXPAppearance()
    {
      if (! IsOperatingSystemWinXP() )
        return false ;
      
      StringBuilder colorScheme = new StringBuilder(256);
      StringBuilder size = new StringBuilder(256);
      NInterop.GetCurrentThemeName(colorScheme, colorScheme.Capacity, size, size.Capacity, null, 0);
      // An empty size string from the theme query is taken to mean no active theme.
      if (size.ToString() == string.Empty)
        return false;
      return true ;
    }
    #endregion

    #region measure functions
    internal static void MMToPixels (Graphics g, ref float value, bool dpiY)
    {
      float dpi;
      if ( dpiY )
        dpi = g.DpiY ;
      else
        dpi = g.DpiX ;
      // At 25.4 mm per inch, 10 mm at 96 dpi becomes 37.8 pixels.
      value = value * (dpi / 25.4f ) ;
    }

    internal static void PixelsToMM (Graphics g, ref float value, bool dpiY)
    {
      float dpi;
      if ( dpiY )
        dpi = g.DpiY ;
      else
        dpi = g.DpiX ;
      value = (value / dpi) * 25.4f;
    }

    public static void MeasureUnitToPixels (Graphics g, MeasurementUnit unit, ref float value, bool dpiY)
    {
      // Pixels return unchanged; otherwise 1 inch at 96 dpi becomes 25.4 mm, then 96 pixels.
      if (unit == MeasurementUnit.Pixels)
        return ;
      switch (unit)
      {
        case MeasurementUnit.Centimeters:            
          value = value * 10;            
          break ;
        case MeasurementUnit.Inches:            
          value = value * 25.4f ;            
          break ;
        case MeasurementUnit.Millimeters:          
          break ;
      }      
      MMToPixels (g, ref value, dpiY );
    }
   
    public static void PixelsToMeasureUnit(Graphics g, MeasurementUnit unit, ref float value, bool dpiY)
    {
      if( unit == MeasurementUnit.Pixels)
        return ;
      // Reverse path: pixels to millimetres first, then divided down to the requested unit.
      PixelsToMM (g, ref value, dpiY);
      switch (unit)
      {
        case MeasurementUnit.Centimeters:          
          value = value / 10 ;
          break ;
        case MeasurementUnit.Inches:          
          value = value / 25.4f;
          break ;
        case MeasurementUnit.Millimeters:            
          break ;
      }
    }

    /// <summary>
    /// Suffix for FormatValue; inches use two single quotes, unlisted units give an empty string.
    /// </summary>
    public static string GetMeasurementString(MeasurementUnit unit)
    {
      string str = "";
      switch (unit)
      {
        case MeasurementUnit.Pixels:
          str = "px";
          break;
        case MeasurementUnit.Inches:
          str = "''";
          break;
        case MeasurementUnit.Millimeters:
          str = "mm";
          break;
        case MeasurementUnit.Centimeters:
          str = "cm";
          break;
      }
      return str;
    }


    public static string FormatValue(float value, MeasurementUnit unit, short places)
    {
        StringBuilder PatternString = new StringBuilder();
        // Below 1 keeps a leading zero: 0.5 with 2 places uses "0.00" and gives "0.50"; 12.345
        // with 1 place gives "12.3", then the suffix. Separators follow the current culture.
        if (value < 1)
            PatternString.Append("0.");
        else
            PatternString.Append("#########.");
        for (int i = 0; i < places; i++)
        {
            PatternString.Append("0");
        }
        string pattern = PatternString.ToString();
        return value.ToString(pattern) + GetMeasurementString(unit);
    }

    public static string FormatValue(float value, short decimalPlaces)
    {
        StringBuilder PatternString = new StringBuilder();
        // The leading zero applies between -1 and 1 here, so -0.5 with 2 places gives "-0.50".
        if (value < 1 && value > -1)
            PatternString.Append("0.");
        else
            PatternString.Append("#########.");
        for (int i = 0; i < decimalPlaces; i++)
        {
            PatternString.Append("0");
        }
        string pattern = PatternString.ToString();
        return value.ToString(pattern);
    }
    #endregion
}
}
