namespace ZenlaRen.Standard
{
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;

/// <summary>
/// An array-list that holds NLabel elements. The count of labels can be manipulated at the 
/// design time using a custom user interface editor associated with NLabelCollection objects.
/// </summary>
/// <remarks>
/// </remarks>

[ClassInterface(ClassInterfaceType.AutoDual)]
[Serializable]
[Editor(typeof(NLabelCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
public class NLabelCollection : NRebindableArrayList
{
	// Construction
	public NLabelCollection()
		: base(typeof(NLabel))
	{
	}

	// Methods
	public NLabel AddHeader(string Text)
	{
		NLabel objNewLabel = new NLabel();
		objNewLabel.Text = Text;
		objNewLabel.InitAsHeader();
		// The text is set before InitAsHeader, which leaves the text alone. The label is appended,
		// so it ends up at the last index.
		Add(objNewLabel);
		return objNewLabel;
	}
	
	public NLabel AddFooter(string Text)
	{
		NLabel objNewLabel = new NLabel();
		objNewLabel.Text = Text;
		objNewLabel.InitAsFooter();
		Add(objNewLabel);
		return objNewLabel;
	}

	// Indexer
	new public NLabel this[int index]
	{
		get
		{
			return (NLabel)base[index];
		}
		set
		{
			base[index] = value;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public void Render2D(NGraphicsDeviceBase device)
	{
		// Labels are drawn in collection order, so later labels paint over earlier ones where they
		// overlap.
		foreach (NLabel objLabel in this)
		{
			objLabel.Render2D(device);
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public void Render(NGraphicsDeviceBase device)
	{
		foreach (NLabel objLabel in this)
		{
			objLabel.Render(device);
		}
	}
}


} // namespace
