/*
 * Constants and shared settings for the charting side of the application: file extensions and
 * display names for saved data, short label strings, and chart colours. Two enums, one for line
 * dash styles and one for a fixed palette, each come with a mapping to a display string, and the
 * palette also maps to a System.Drawing.Color. The list builders walk each enum with
 * Enum.GetValues, so the colour list and its name list line up index for index and can back the
 * same picker.
 */
namespace InterfaceFactoryNS
{
  using System.Collections.Generic;
  using System.Drawing;

  /// <summary>
  /// File-type extensions and matching display names for the saved data file and its settings file.
  /// </summary>
  public class SweepSettings
  {
    public const string FileExtension = "edswp";
    public const string FileExtensionSettings = "edswpset";
    public const string FileExtensionName = "Sweeps Data";
    public const string FileExtensionNameSettings = "Sweeps Settings";
  }

  /// <summary>
  /// Short label strings for axis titles, units and UI text.
  /// </summary>
  public class GString
  {
    public const string Scan = "Scan";
    public const string Channel = "Channel";

    public const string Voltage = "Volt";
    public const string VoltageShort = "V";
    public const string Time = "Time";
    public const string TimeShort = "t";
    public const string GainNoneAvaiable = "No Avaiable Gains";
    public const string Delta = "Δ";
  }

  public class ApplicationGlobals
  {
    public const string Applicationname = "Sweeps";

    public const int ChartAreasLineColorWidth = 2;
    public const int ChartCursorWidth = 1;
    /// <summary>
    /// Colors are static fields, not const, because Color is a struct and cannot be a compile-time
    /// constant; they are not readonly, so any code can reassign them at run time.
    /// </summary>
    public static Color CommentsBorderColour = Color.Black;
    public static Color CommentsTextColour = Color.Black;
    public static Color CommentsBackGroundColour = Color.LightGray;

    /// <summary>
    /// An alpha of 40 out of 255 makes the strip line mostly transparent, so the plotted data stays
    /// visible behind it.
    /// </summary>
    public static Color VoltageStripLineGroundColour = Color.FromArgb( 40, Color.IndianRed);

    public static Color ChartAreasTextColour = Color.Black;
    public static Color ChartAreasBorderColour = Color.Black;
    public static Color ChartAreasBackGroundColour = Color.LightGray;

    public static Color ChartAreasSelectionColor = Color.LightBlue;
    /// <summary>
    /// SystemColors.Control follows the current Windows theme instead of a fixed colour.
    /// </summary>
    public static Color ChartBoradAreaColour = SystemColors.Control;


    public enum MyChartDashStyle
    {
      NotSet,
      Dot,
      Solid,
    }

    /// <summary>
    /// The default branch is reached only for integers cast to the enum that match no member, and
    /// gives the same text as NotSet.
    /// </summary>
    public static string GetStylesString(MyChartDashStyle style)
    {
      switch (style)
      {
        case MyChartDashStyle.NotSet: return "Not Set";
        case MyChartDashStyle.Dot: return "Dot";
        case MyChartDashStyle.Solid: return "Solid";
       
        default:
          return "Not Set";
      }
    }

    /// <summary>
    /// Enum.GetValues returns members ordered by value, and these values are implicit 0, 1 and 2,
    /// so list index i holds the text for the style with value i.
    /// </summary>
    public static List<string> StyleString()
    {
      List<string> x = new List<string>();
      foreach (var style in System.Enum.GetValues(typeof(MyChartDashStyle)))
      {
        x.Add(GetStylesString((MyChartDashStyle) style));
      }
      return x;
    }

    /// <summary>
    /// Members take implicit values 0 to 16 in declaration order; GetColor, GetColorString and both
    /// list builders rely on that order to keep their outputs aligned.
    /// </summary>
    public enum ColorListE
    {
      Blue,
      LightBlue,
      Green,
      Red,
      DarkCyan,
      Cyan,

      DarkGray,
      LightGray,
      Brown,
      Purple,

      LightGreen,
      DarkOrange,
      Orange,
      Yellow,
      Tan,
      Pink,
      Black,
    }

    /// <summary>
    /// Values outside the enum fall back to Pink, the same result as ColorListE.Pink.
    /// </summary>
    public static Color GetColor(ColorListE color)
    {
      switch (color)
      {
        case ColorListE.Blue: return Color.Blue;
        case ColorListE.LightBlue: return Color.LightBlue;
        case ColorListE.Green: return Color.Green;
        case ColorListE.Red: return Color.Red;
        case ColorListE.DarkCyan: return Color.DarkCyan;
        case ColorListE.Cyan: return Color.Cyan;
        case ColorListE.DarkGray: return Color.DarkGray;
        case ColorListE.LightGray: return Color.LightGray;
        case ColorListE.Brown: return Color.Brown;
        case ColorListE.Purple: return Color.Purple;
        case ColorListE.LightGreen: return Color.LightGreen;
        case ColorListE.DarkOrange: return Color.DarkOrange;
        case ColorListE.Orange: return Color.Orange;
        case ColorListE.Yellow: return Color.Yellow;
        case ColorListE.Tan: return Color.Tan;
        case ColorListE.Pink: return Color.Pink;
        case ColorListE.Black: return Color.Black;
     
        default:
          return Color.Pink;
      }
    }

    /// <summary>
    /// Multi-word names get a space, for example DarkCyan gives "Dark Cyan"; the default falls back
    /// to "Pink" to match GetColor.
    /// </summary>
    public static string GetColorString(ColorListE color)
    {
      switch (color)
      {
        case ColorListE.Blue: return "Blue";
        case ColorListE.LightBlue: return "Light Blue";
        case ColorListE.Green: return "Green";
        case ColorListE.Red: return "Red";
        case ColorListE.DarkCyan: return "Dark Cyan";
        case ColorListE.Cyan: return "Cyan";
        case ColorListE.DarkGray: return "Dark Gray";
        case ColorListE.LightGray: return "Light Gray";
        case ColorListE.Brown: return "Brown";
        case ColorListE.Purple: return "Purple";
        case ColorListE.LightGreen: return "Light Green";
        case ColorListE.DarkOrange: return "Dark Orange";
        case ColorListE.Orange: return "Orange";
        case ColorListE.Yellow: return "Yellow";
        case ColorListE.Tan: return "Tan";
        case ColorListE.Pink: return "Pink";
        case ColorListE.Black: return "Black";
      
        default:
          return "Pink";
      }
    }

    /// <summary>
    /// Index i of the result is the colour for enum value i, for example index 0 is Blue and index
    /// 16 is Black.
    /// </summary>
    public static List<Color> ChartColourList()
    {
      List<Color> x = new List<Color>();

      foreach (var color in System.Enum.GetValues(typeof(ColorListE)))
      {
        x.Add(GetColor((ColorListE) color));
      }

      return x;
    }

    /// <summary>
    /// Built in the same order as ChartColourList, so a selected index in this name list picks the
    /// colour at the same index there.
    /// </summary>
    public static List<string> ChartColourString()
    {
      List<string> x = new List<string>();

      foreach (var color in System.Enum.GetValues(typeof(ColorListE)))
      {
        x.Add(GetColorString((ColorListE)color));
      }

      return x;
    }

  }
}
