using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;


namespace ZenlaRen.Utility
{
	/// <summary>
	/// Members are numbered from 0 (Pixels to Inches), so default(MeasurementUnit), as in an
	/// unset field, is Pixels.
	/// </summary>
	/// <remarks>
	/// The other names used by the callers each stay one of the four units, since
	/// NMeasureUnitConverter indexes its 4x4 scale matrices with the value. Inside one value the
	/// order of the names matters: Enum.ToString (the status bar, the options dialog) picks a name
	/// by a binary search over the names sorted by value, and this order makes it give Pixels,
	/// Millimeters, Centimeters and Inches.
	/// </remarks>
	public enum MeasurementUnit
	{
		Pixel = Pixels,
		/// <summary>View (device) coordinates: pixels.</summary>
		ViewCoords = Pixels,
		Pixels = 0,
		/// <summary>A device point, as on the printer graphics with GraphicsUnit.Pixel.</summary>
		Point = Pixels,
		Millimeter = Millimeters,
		/// <summary>The library's default unit of measure.</summary>
		Unit = Millimeters,
		Millimeters = 1,
		/// <summary>Millimetres, in which the wizard keeps its default sizes.</summary>
		mmHigh = Millimeters,
		Centimeter = Centimeters,
		Centimeters = 2,
		Inch = Inches,
		Inches = 3,
		/// <summary>A sixth of an inch; shown by NMeasurementNumericUpDown only, the converter
		/// does not convert it.</summary>
		Pica = 4
	}

  [EditorBrowsable(EditorBrowsableState.Never)]
	public interface INArrayListCallback
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		void OnChange ();
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IChecksum
	{
		long Value { get; }
		void	Reset();
		void	Update(int bval);
		void	Update(byte[] buffer);
		void	Update(byte[] buf, int off, int len);
	}

  [EditorBrowsable(EditorBrowsableState.Never)]
	public enum DeflateStrategy 
  { 
    Default = 0, 
    Filtered = 1, 
    HuffmanOnly = 2 
  };

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface INUserControlSupport
	{
		NUserControlBase GetUserControl ();
	}

  [EditorBrowsable(EditorBrowsableState.Never)]
	public interface INRebindable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		void UpdateBackpointers (INRebindableParent parent);
    [EditorBrowsable(EditorBrowsableState.Never)]
    void ClearBackpointers ();
		[EditorBrowsable(EditorBrowsableState.Never)]
		void CreateNonSerializedObjects ();
		[EditorBrowsable(EditorBrowsableState.Never)]
		INRebindableParent GetParent ();
        [EditorBrowsable(EditorBrowsableState.Never)]
        void SetParent (INRebindableParent parent);
	}

    [EditorBrowsable(EditorBrowsableState.Never)]
	public interface INRebindableParent
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		bool CanConvertTo (Type parentType);
        [EditorBrowsable(EditorBrowsableState.Never)]
        object ConvertTo (Type parentType);
	}

    /// <summary>
    /// Members take implicit values 0 to 9 in declaration order, so inserting or reordering changes
    /// the number of every later member. default(ValueFormat) is CustomNumber, not Default.
    /// </summary>
    public enum ValueFormat
    {
      CustomNumber,
      CustomDateTime,
      Default,
      Currency,
      Scientific,
      Percentage,
      Date,
      LongDate,
      Time,
      DateTime
    }
}
