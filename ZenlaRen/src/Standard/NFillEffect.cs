using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;

using ZenlaRen.GraphicsCore;
using ZenlaRen.History;
using ZenlaRen.Utility;
using System.Runtime.InteropServices;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// NFillEffect class extends the base fill effects object -- NFillEffectBase -- by adding
	/// support for ZenlaRen's history mechanism (the ability to record fill effect changes for undo/redo functE)
	/// and a method to invoke the Fill Effect Editor UI.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Editor(typeof(NFillEffectTypeEditor),typeof(UITypeEditor))]	
	public class NFillEffect: NFillEffectBase
	{
		/// <summary>
		/// This is null until InitHistoryStub runs, and while it is null every setter skips
		/// history.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]	
		public NNestedObjectHistoryStubHolder m_HistoryStubHolder = null;
		// m_Parent is a 'backpointer' to whoever created this NFillEffect (probably a graphics properties object)
		[NonSerialized][EditorBrowsable(EditorBrowsableState.Never)]	
		protected INRebindableParent m_Parent = null;

		/// <summary>
		/// Construt an NFillEffect with a solid black fill.
		/// </summary>
		public NFillEffect() : base()
		{
			m_Parent = null;
			m_HistoryStubHolder = null;
		}

		/// <summary>
		/// Construt an NFillEffect with the specified color.
		/// </summary>
		/// <param name="color">The fill color.</param>
		public NFillEffect(Color color) : base(color)
		{
			m_Parent = null;
			m_HistoryStubHolder = null;
		}
		
														 
		[EditorBrowsable(EditorBrowsableState.Never)]	
		public override void UpdateBackpointers(INRebindableParent parent)
		{
			// The parent must be assigned before RecreateStub, which rebuilds the stub against it.
			m_Parent = parent;
			if (m_HistoryStubHolder != null)
			{
				m_HistoryStubHolder.RecreateStub(m_Parent);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]	
		public override void ClearBackpointers()
		{
			// Only the parent is cleared. The history stub holder and its path are kept, so a
			// later UpdateBackpointers can recreate the stub.
			m_Parent = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]	
		public override void CreateNonSerializedObjects()
		{
			//m_HistoryStubHolder must be recreated by the parent
			if (m_ImageFiltersCollection != null)
			{
				m_ImageFiltersCollection.CreateNonSerializedObjects();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]	
		public override INRebindableParent GetParent()
		{
			return m_Parent;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]	
		public override void SetParent(INRebindableParent parent)
		{
			// Unlike UpdateBackpointers, this does not recreate the history stub.
			m_Parent = parent;
		}

		/// <summary>
		/// The fill effect's overall type.  This value indicates which overall fill effect method to use:
		/// solid color, image, gradient, pattern, or advanced gradient.  For example, if Type = FillEffectType.SolidColor, 
		/// then the fill will be a solid color (with optional transparency), the Color property should be set.
		/// If Type = FillEffectType.Gradient, then it is a gradient effect, and the various gradient and color properties for
		/// a gradient effect should be set.
		/// </summary>
		public FillEffectType Type
		{
			get { return m_nType; }
			set
			{
				// History is recorded before the field is assigned, so that undo restores the
				// previous value. Nothing is recorded unless a history stub exists and is valid.
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{
					m_HistoryStubHolder.m_Stub.RecordField("m_nType");
				}
				// m_nFastKey is cleared only when the type actually changes. Assigning the same
				// type leaves it as it is.
				if (m_nType != value)
				{
					m_nFastKey = 0;
				}
				m_nType = value;
				// Switching to AdvancedGradient guarantees a gradient object with a black
				// background. This lazy creation is not recorded in history.
				if (m_nType == FillEffectType.AdvancedGradient && m_AdvancedGradient == null)
				{					
					m_AdvancedGradient = new NAdvancedGradientFill();
					m_AdvancedGradient.BackgroundColor = Color.Black;
				}
			}
		}

		/// <summary>
		/// Gets or sets the Color used when Type = FillEffectType.SolidColor
		/// </summary>
		public Color Color
		{
			// Color and Diffuse read and write the same material channel.
			get{return m_Material.Diffuse.Color;}
			set
			{
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{ 
					m_HistoryStubHolder.m_Stub.RecordField("m_Material");
				}
				m_Material.Diffuse.Color = value;
			}
		}

		/// <summary>
		/// Gets or sets the diffuse color of the NFillEffect's NMaterial.
		/// </summary>
		public Color Diffuse
		{
			get{return m_Material.Diffuse.Color;}
			set
			{
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{ 
					m_HistoryStubHolder.m_Stub.RecordField("m_Material");
				}
				m_Material.Diffuse.Color = value;
			}
		}

		/// <summary>
		/// Gets or sets the ambient color of the NFillEffect's NMaterial.
		/// </summary>
		public Color Ambient
		{
			get{return m_Material.Ambient.Color;}
			set
			{
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{ 
					m_HistoryStubHolder.m_Stub.RecordField("m_Material");
				}
				m_Material.Ambient.Color = value;
			
			}
		}

		/// <summary>
		/// Gets or sets the specular color of the NFillEffect's NMaterial.
		/// </summary>
		public Color Specular
		{
			get{return m_Material.Specular.Color;}
			set
			{
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{ 
					m_HistoryStubHolder.m_Stub.RecordField("m_Material");
				}
				m_Material.Specular.Color = value;
			}
		}

		/// <summary>
		/// Gets or sets the emissive color of the NFillEffect's NMaterial.
		/// </summary>
		public Color Emissive
		{
			get{return m_Material.Emissive.Color;}
			set
			{
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{ 
					m_HistoryStubHolder.m_Stub.RecordField("m_Material");
				}
				m_Material.Emissive.Color = value;
			}
		}

		/// <summary>
		/// Gets or sets the shininess of the NFillEffect's NMaterial.
		/// </summary>
		public float Shininess
		{
			get{return m_Material.Shininess;}
			set
			{
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{ 
					m_HistoryStubHolder.m_Stub.RecordField("m_Material");
				}
				m_Material.Shininess = value;
			}
		}

		/// <summary>
		/// Gets or sets the legacy gradient style, which is one of the following: Horizontal,
		/// LightFromAbove, LightFromRight, or LightFromLeft.  This property is only used when Type = FillEffectType.Gradient.
		/// </summary>
		public GradientStyle GradientStyle
		{
			get{return m_nGradientStyle;}
			set
			{
				m_nFastKey = 0;
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{ 
					m_HistoryStubHolder.m_Stub.RecordField("m_nGradientStyle");
				}
				m_nGradientStyle = value;
			}
		}

		/// <summary>
		/// Gets or sets the legacy gradient variant, which is one of the following:  ShadeFromCenter,
		/// ShadeFromCenterOut, ShadeFromBottom, ShadeFromBottomAndTop, or ShadeFromBottomRight.  This property
		/// is only used when Type = FillEffectType.Gradient.
		/// </summary>
		public GradientVariant GradientVariant
		{
			get{return m_nGradientVariant;}
			set
			{
				m_nFastKey = 0;
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{ 
					m_HistoryStubHolder.m_Stub.RecordField("m_nGradientVariant");
				}
				m_nGradientVariant = value;
			}
		}

		/// <summary>
		/// Gets or sets the filename associated with the NFillEffect's custom image.  This property is only
		/// used when Type = FillEffectType.Image.  Note that when the fill effect is serialized, the image file
		/// is stored in the serialization stream, so it is no longer required to have the image file on disk
		/// when deserializing.  However, you will still need to set this property when using the fill effect because
		/// ZenlaRen will treat it as the original file on disk from which the image was obtained.
		/// </summary>
		public string ImageFileName
		{
			get {return m_sImageFileName;}
			set
			{
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{
					// RecordBitmapAndImageFileName dereferences the stub without checking it, so
					// it must only be called behind this validity test.
					RecordBitmapAndImageFileName();
				}
				m_nFastKey = 0;
				m_sImageFileName = value;
				// The file name and the bitmap are kept exclusive. Setting a file name drops the
				// bitmap reference without disposing it, and setting a bitmap (below) clears the
				// file name.
				m_Bitmap = null;
			}
		}

		/// <summary>
		/// Gets or sets the bitmap of the fill effect.  This is only used when Type = FillEffectType.Image.
		/// </summary>
		public Bitmap Bitmap
		{
			get {return m_Bitmap;}
			set
			{
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{
					RecordBitmapAndImageFileName();
				}
				m_nFastKey = 0;
				m_sImageFileName = null;
				m_Bitmap = value;
			}
		}

		/// <summary>
		/// Gets or sets the fill pattern.  This is only used when Type = FillEffectType.Pattern.
		/// </summary>
		public HatchStyle HatchStyle
		{
			get {return m_nHatchStyle;}
			set
			{
				m_nFastKey = 0;
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{
					m_HistoryStubHolder.m_Stub.RecordField("m_nHatchStyle");
				}
				m_nHatchStyle = value;
			}
		}

		/// <summary>
		/// Gets or sets the begin color of the fill pattern or gradient.  This is used when Type = FillEffectType.Gradient or FillEffectType.Pattern.
		/// When using a gradient, use EndColor to specify the other color of the gradient.
		/// </summary>
		public Color BeginColor
		{
			get{return m_Color1;}
			set
			{
				m_nFastKey = 0;
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{
					m_HistoryStubHolder.m_Stub.RecordField("m_Color1");
				}
				m_Color1 = value;
			}
		}

		/// <summary>
		/// Gets or sets the end color of the fill pattern or gradient.  This is used when Type = FillEffectType.Gradient or FillEffectType.Pattern.
		/// When using a gradient, use BeginColor to specify the other color of the gradient.
		/// </summary>
		public Color EndColor
		{
			get{return m_Color2;}
			set
			{
				m_nFastKey = 0;
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{
					m_HistoryStubHolder.m_Stub.RecordField("m_Color2");
				}
				m_Color2 = value;
			}
		}

		/// <summary>
		/// Gets or sets the fill effect mapping settings.  This is an NFillEffectMapping object whose 
		/// comments explain the available mapping options.
		/// </summary>
		public NFillEffectMapping Mapping
		{
			get {return m_Mapping;}
			set
			{
				m_nFastKey = 0;
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
				{
					m_HistoryStubHolder.m_Stub.RecordField("m_Mapping");
				}
				m_Mapping = value;
			}
		}

		/// <summary>
		/// Gets or sets the NAdvancedGradientFill object used when Type = FillEffectType.AdvancedGradient.
		/// </summary>
		public NAdvancedGradientFill AdvancedGradient
		{
			get 
			{
				// The getter never returns null. It builds the same default (black background) as
				// the Type setter, although the field itself may still be null.
				if (m_AdvancedGradient == null)
				{
					m_AdvancedGradient = new NAdvancedGradientFill();
					m_AdvancedGradient.BackgroundColor = Color.Black;
				}
				return m_AdvancedGradient;
			}
			set
			{
				// When no previous gradient exists, nothing is recorded for this field.
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid && m_AdvancedGradient != null)
				{
					m_HistoryStubHolder.m_Stub.RecordField("m_AdvancedGradient");
				}
				m_nFastKey = 0;
				m_AdvancedGradient = value;
			}
		}

		/// <summary>
		/// Gets or sets the NImageFiltersCollection object used to filter images for this
		/// fill effect when Type = FillEffectType.Image.  This value may be null.
		/// </summary>
		public NImageFiltersCollection ImageFiltersCollection
		{
			get
			{
				// The property never returns null, but the field can still be null. For that
				// reason CreateNonSerializedObjects and InitFromFillEffect test the field
				// directly.
				if (m_ImageFiltersCollection == null)
				{
					m_ImageFiltersCollection = new NImageFiltersCollection();
				}
				return m_ImageFiltersCollection;
			}
			set
			{
				if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid && m_ImageFiltersCollection != null)
				{
					m_HistoryStubHolder.m_Stub.RecordField("m_ImageFiltersCollection");
				}
				m_ImageFiltersCollection = value;
			}
		}
		
		/// <summary>
		/// Sets the NFillEffect's type to solid and also sets the solid fill color.
		/// </summary>
		/// <param name="color">The fill color.</param>
		public void SetSolidColor(Color color)
		{
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{ 
				NHistory history = m_HistoryStubHolder.m_Stub.m_History;
				INHistoryTarget target = m_HistoryStubHolder.m_Stub.m_Target;
				string[] path = m_HistoryStubHolder.m_NestedObjectPath;

				// The fields are recorded before SetSolidColorNH runs, so the batch captures the
				// values from before the change. The whole batch is undone as one step named
				// "Solid Color Fill".
				history.StartSingleTargetNestedBatch(target, path, "Solid Color Fill");
				history.RecordNestedFieldChange(target, path, "m_nType");
				history.RecordNestedFieldChange(target, path, "m_Material");
				history.EndBatch();
			} 
		
			SetSolidColorNH(color);
		}

		/// <summary>
		/// Sets the NFillEffect's type to gradient, and also sets the gradient style/variant and colors.
		/// </summary>
		/// <param name="gradientStyle">The legacy gradient style (horizontal, etc.).  Use this parameter
		/// when a two-color gradient is used.</param>
		/// <param name="gradientVariant">The legacy gradient variant (ShadeFromCenter, etc.)  Use this parameter
		/// when a two-color gradient is used.</param>
		/// <param name="beginColor">The begin color for the gradient.</param>
		/// <param name="endColor">The end color for the gradient.  If this is the same as the beginColor, than a solid color
		/// fill is used.</param>		
		public void SetGradient(GradientStyle gradientStyle, GradientVariant gradientVariant, Color beginColor, Color endColor)
		{
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{ 
				NHistory history = m_HistoryStubHolder.m_Stub.m_History;
				INHistoryTarget target = m_HistoryStubHolder.m_Stub.m_Target;
				string[] path = m_HistoryStubHolder.m_NestedObjectPath;

				history.StartSingleTargetNestedBatch(target, path, "Gradient Fill");
				history.RecordNestedFieldChange(target, path, "m_nType");
				history.RecordNestedFieldChange(target, path, "m_Material");
				history.RecordNestedFieldChange(target, path, "m_nGradientStyle");
				history.RecordNestedFieldChange(target, path, "m_nGradientVariant");
				history.RecordNestedFieldChange(target, path, "m_Color1");
				history.RecordNestedFieldChange(target, path, "m_Color2");
				history.RecordNestedFieldChange(target, path, "m_Mapping");
				history.EndBatch();
			}

			SetGradientNH(gradientStyle, gradientVariant, beginColor, endColor);
		}

		/// <summary>
		/// Sets the NFillEffect's type to imaged and sets the image filename.
		/// </summary>
		/// <param name="imageFileName">The filename of the image.  This can be a 
		/// full path to a .BMP file on disk</param>
		public void SetImage(string imageFileName)
		{
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{ 
				NHistory history = m_HistoryStubHolder.m_Stub.m_History;
				INHistoryTarget target = m_HistoryStubHolder.m_Stub.m_Target;
				string[] path = m_HistoryStubHolder.m_NestedObjectPath;

				history.StartSingleTargetNestedBatch(target, path, "Image Fill");
				history.RecordNestedFieldChange(target, path, "m_nType");
				history.RecordNestedFieldChange(target, path, "m_sImageFileName");
				history.RecordNestedFieldChange(target, path, "m_Mapping");
				history.RecordNestedFieldChange(target, path, "m_Material");
				// The bitmap is recorded only when one is currently held.
				if (m_Bitmap != null)
				{
					history.RecordNestedFieldChange(target, path, "m_Bitmap");
				}
				history.EndBatch();
			}

			SetImageNH(imageFileName);
		}

		/// <summary>
		/// Sets the NFillEffect's type to image and sets the image
		/// </summary>
		/// <param name="pBitmap">The Bitmap object to be used by the fill effect -- this should
		/// not be the same Bitmap object as used by any other objects; this method will pass ownership 
		/// of the Bitmap object passed in to this fill effect object.</param>
		public void SetBitmap(Bitmap pBitmap)
		{
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{ 
				NHistory history = m_HistoryStubHolder.m_Stub.m_History;
				INHistoryTarget target = m_HistoryStubHolder.m_Stub.m_Target;
				string[] path = m_HistoryStubHolder.m_NestedObjectPath;

				history.StartSingleTargetNestedBatch(target, path, "Image Fill");
				history.RecordNestedFieldChange(target, path, "m_nType");
				history.RecordNestedFieldChange(target, path, "m_sImageFileName");
				history.RecordNestedFieldChange(target, path, "m_Mapping");
				history.RecordNestedFieldChange(target, path, "m_Material");
				if (m_Bitmap != null)
				{
					history.RecordNestedFieldChange(target, path, "m_Bitmap");
				}
				history.EndBatch();
			}

			// This assigns fields directly instead of going through the property setters, so no
			// second history entry is made. The bitmap passed in becomes owned by this object, and
			// the mapping is reset to a new default.
			m_nType = FillEffectType.Image;
			m_sImageFileName = null;
			m_Mapping = new NFillEffectMapping();
			m_Bitmap = pBitmap;
			m_Material.SetAmbientDiffuse(1,1,1,1);
			m_nFastKey = 0;
		}


		/// <summary>
		/// Sets the NFillEffect's type to pattern and sets the HatchStyle, and begin
		/// and end colors.
		/// </summary>
		/// <param name="hatchStyle">A HatchStyle, which describes the fill geometry created
		/// by lines, dots, and lines.</param>
		/// <param name="beginColor">The begin color of the pattern.</param>
		/// <param name="endColor">The end color of the pattern.  If this color is slightly different
		///    than beginColor, a color dithering effect will be achieved, which can sometimes look really
		///    good.</param>
		public void SetPattern(HatchStyle hatchStyle, Color beginColor, Color endColor)
		{
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{ 
				NHistory history = m_HistoryStubHolder.m_Stub.m_History;
				INHistoryTarget target = m_HistoryStubHolder.m_Stub.m_Target;
				string[] path = m_HistoryStubHolder.m_NestedObjectPath;

				history.StartSingleTargetNestedBatch(target, path, "Pattern Fill");
				history.RecordNestedFieldChange(target, path, "m_nType");
				history.RecordNestedFieldChange(target, path, "m_nHatchStyle");
				history.RecordNestedFieldChange(target, path, "m_Color1");
				history.RecordNestedFieldChange(target, path, "m_Color2");
				history.RecordNestedFieldChange(target, path, "m_Mapping");
				history.RecordNestedFieldChange(target, path, "m_Material");
				history.EndBatch();
			}

			SetPatternNH(hatchStyle, beginColor, endColor);
		}

		/// <summary>
		/// Sets the NFillEffect's type to advanced gradient rendering -- i.e. this lets you
		/// create more sophisticated gradient fills created by an NAdvancedGradientFill object.
		/// </summary>
		/// <param name="advancedGradient">The NAdvancedGradientFill object that defines
		/// the gradient.</param>
		public void SetAdvancedGradient(NAdvancedGradientFill advancedGradient)
		{
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{ 
				NHistory history = m_HistoryStubHolder.m_Stub.m_History;
				INHistoryTarget target = m_HistoryStubHolder.m_Stub.m_Target;
				string[] path = m_HistoryStubHolder.m_NestedObjectPath;

				history.StartSingleTargetNestedBatch(target, path, "Advanced Gradient Fill");
				history.RecordNestedFieldChange(target, path, "m_nType");
				history.RecordNestedFieldChange(target, path, "m_Mapping");
				history.RecordNestedFieldChange(target, path, "m_Material");
				if (m_AdvancedGradient != null)
				{
					history.RecordNestedFieldChange(target, path, "m_AdvancedGradient");
				}
				history.EndBatch();
			}

			// The gradient object is stored by reference, not cloned, and it may be null. After
			// this call the AdvancedGradient getter lazily creates a black default if it is null.
			m_nType = FillEffectType.AdvancedGradient;
			m_AdvancedGradient = advancedGradient;
			m_Mapping = new NFillEffectMapping();
			m_Material.SetAmbientDiffuse(1,1,1,1);
			m_nFastKey = 0;
		}

		/// <summary>
		/// Sets the NFillEffect's type to advanced gradient rendering, using one of 150
		/// predefined gradient styles.
		/// </summary>
		/// <param name="scheme">One of the predefined gradient schemes.</param>
		/// <param name="variant">One of the variants for the specified scheme (valid values are
		/// scheme-dependent, check the AdvancedGradientScheme enum for details).</param>
		public void SetPredefinedAdvancedGradient(AdvancedGradientScheme scheme, int variant)
		{
			// This routes through SetAdvancedGradient so that the change is recorded in history.
			NAdvancedGradientFill advancedGradient = new NAdvancedGradientFill();
			advancedGradient.SetPredefindedAdvancedGradient(scheme, variant);
			SetAdvancedGradient(advancedGradient);
		}

		/// <summary>
		/// Sets the fill transparency level.  Works with SolidColor, Gradient, and Pattern fill types.
		/// </summary>
		/// <param name="percent">The transparency percentage (0 = opaque, 100 = completely transparent).</param>
		public void SetTransparencyPercent(float percent)
		{ 
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{
				NHistory history = m_HistoryStubHolder.m_Stub.m_History;
				INHistoryTarget target = m_HistoryStubHolder.m_Stub.m_Target;
				string[] path = m_HistoryStubHolder.m_NestedObjectPath;

				history.StartSingleTargetNestedBatch(target, path, "Transparent Fill");
				history.RecordNestedFieldChange(target, path, "m_Material");
				history.RecordNestedFieldChange(target, path, "m_Color1");
				history.RecordNestedFieldChange(target, path, "m_Color2");
				if (m_AdvancedGradient != null)
				{
					history.RecordNestedFieldChange(target, path, "m_AdvancedGradient");
				}
				history.EndBatch();
			}

			// Out-of-range input is clamped to 0..100 instead of rejected.
			if (percent < 0)
			{
				percent = 0;
			}
			else if (percent > 100)
			{
				percent = 100;
			}
			// Worked example: percent 25 gives alpha 0.75 and intAlpha (int)(0.75 * 255) = 191.
			// The cast truncates, so percent 50 gives 127, not 128. The material channels take the
			// 0..1 float, while the GDI colours take the 0..255 integer.
			float alpha = ((100 - percent) / 100);
			int intAlpha = (int) (alpha * 255);
			m_Material.Diffuse.A = alpha;
			m_Material.Ambient.A = alpha;
			m_Color1 = Color.FromArgb(intAlpha, m_Color1);
			m_Color2 = Color.FromArgb(intAlpha, m_Color2);
			// The background colour is changed only when a gradient object already exists. No
			// gradient object is created here.
			if (m_AdvancedGradient != null)
			{
				m_AdvancedGradient.BackgroundColor = Color.FromArgb(intAlpha, m_AdvancedGradient.BackgroundColor);
			}
			m_nFastKey = 0;
		}

		/// <summary>
		/// Copies all attributes (except the parent pointer) from another NFillEffect object.  One should
		/// always use this method rather than setting the NFillEffect object reference directly, so that
		/// the object can record history corresponding to the attribute changes.
		/// </summary>
		/// <param name="fillEffect"></param>
		public void InitFromFillEffect(NFillEffect fillEffect)
		{	
			// A null source is a silent no-op, and nothing is recorded.
			if (fillEffect == null)
			{
				return;
			}
			
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{ 
				// The whole state is recorded as one undo step, because nearly every field below
				// is overwritten. NotifyTarget runs here and again after the copy, so the target
				// is told both before and after the change.
				m_HistoryStubHolder.m_Stub.RecordState();
				m_HistoryStubHolder.m_Stub.NotifyTarget();
			}
			m_nFastKey = 0;

			m_Material = fillEffect.m_Material;
			m_Mapping = (NFillEffectMapping)fillEffect.m_Mapping.Clone();
			m_nHatchStyle  = fillEffect.m_nHatchStyle;
			m_nGradientStyle = fillEffect.m_nGradientStyle;
			m_nGradientVariant =  fillEffect.m_nGradientVariant;
			m_sImageFileName = fillEffect.m_sImageFileName;
			m_Color1 = fillEffect.m_Color1;
			m_Color2 = fillEffect.m_Color2;

			if (fillEffect.m_AdvancedGradient != null)
			{
				m_AdvancedGradient = (NAdvancedGradientFill)fillEffect.m_AdvancedGradient.Clone();
			}
			else
			{
				m_AdvancedGradient = null;
			}			
			// The existing bitmap is disposed and the source bitmap is cloned, so the two fill
			// effects never share one Bitmap instance and each disposes only its own.
			if (m_Bitmap != null)
			{
				m_Bitmap.Dispose();
				m_Bitmap = null;
			}
			if (fillEffect.m_Bitmap != null)
			{				
				m_Bitmap = (Bitmap)fillEffect.m_Bitmap.Clone();
			}
			if (fillEffect.m_ImageFiltersCollection != null)
			{
				m_ImageFiltersCollection = (NImageFiltersCollection)fillEffect.m_ImageFiltersCollection.Clone();
			}
			else
			{
				m_ImageFiltersCollection = null;
			}
			m_nType = fillEffect.m_nType;
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{ 
				m_HistoryStubHolder.m_Stub.NotifyTarget();
			}
		}
		
		/// <summary>
		/// Ensures that the mapping is appropriate (i.e. Gradient and Pattern fills only allow
		/// certain settings).
		/// </summary>
		public void SynchronizeMappingWithType()
		{
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{ 
				m_HistoryStubHolder.m_Stub.RecordField("m_Mapping");
			}

			// Pattern fills always get DesignByUV. Every other type is reset to Default, and any
			// other layout is overwritten.
			m_Mapping.MapLayout = (m_nType == FillEffectType.Pattern) ? MapLayout.DesignByUV : MapLayout.Default;
		}
		
		/// <summary>
		/// Creates a preview bitmap that shows what the fill effect would look like with the specified size.
		/// This function is mainly used when implementing the ShowEditor() method of UI object properties
		/// classes.
		/// </summary>
		/// <param name="size">The size of the bitmap.  This must be greater than 0 in both dimensions.</param>
		/// <returns></returns>
		public System.Drawing.Bitmap CreatePreviewBitmap(System.Drawing.Size size)
		{			
			// Zero or negative sizes are rejected before any GDI+ allocation. This also applies to
			// PaintValue when it is given empty bounds.
			if (size.Width <= 0 || size.Height <= 0)
			{
				throw new System.ArgumentException("Bitmap dimensions must be greater than 0");
			}

			// The result has no alpha channel. Translucent fills therefore show the checkerboard
			// blended into opaque pixels.
			System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage((Image)bitmap))
			{	
				// Draw a checkerboard pattern, which can be showed through by translucent fills
				HatchBrush checkerBoardBrush = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.Gray, Color.White);
				g.FillRectangle(checkerBoardBrush, 0, 0, size.Width , size.Height);
				checkerBoardBrush.Dispose();

				// Determine a good-sized tile for the bitmap (used mainly for patterns and bitmap fills)
				int nTileSize = Math.Min(32, Math.Max(size.Width, size.Height));

				// Construct a graphics properties object to draw into
				NFillType fillType = GetFillType();
				// The fill type is disposed as soon as its tile has been rendered. The tile itself
				// is disposed after drawing.
				System.Drawing.Bitmap tileBitmap = fillType.GetBitmap(new System.Drawing.Size(nTileSize,nTileSize), PixelFormat.Format32bppArgb);
				fillType.Dispose();
				
				// When the preview size is larger than a few tiles in either dimension, add a
				// a little space between tiles (if the preview size isn't more than a few tiles
				// big in either dimension, there is no need to add space between the tiles
				// used for the preview).
				int nTileWidth = size.Width;
				int nTileHeight = size.Height;
				// Worked example: a 100x20 preview gives nTileSize 32. The width 100 exceeds 64,
				// so nTileWidth becomes 100 + 100/32 = 103. The height 20 does not exceed 64, so
				// it stays 20. The tile bitmap is then drawn into a 103x20 rectangle at the
				// origin, and the part beyond the 100-pixel bitmap is clipped.
				if (size.Width > nTileSize + nTileSize)
				{
					nTileWidth += size.Width / nTileSize;
				}
				if (size.Height > nTileSize + nTileSize)
				{
					nTileHeight += size.Height / nTileSize;
				}

				// Draw the tiled image
				g.DrawImage(tileBitmap, 0, 0, nTileWidth, nTileHeight);
				tileBitmap.Dispose();
			}
			return bitmap;
		}

		/// <summary>
		/// Shows the Fill Effect Editor dialog -- i.e. shows the same dialog box that appears when you
		/// choose the "Properties | Fill" menu item in the ZenlaRen demo app
		/// </summary>
		/// <param name="startPosition">Whether the dialog should be centered to the parent or a custom position
		/// (see .NET's FormStartPosition enum for details).</param>
		/// <param name="location">The x,y position of the dialog (only valid when startPosition specifies a custom position).  This
		/// is relative to the upper left corner of the screen.</param>
		/// <returns>True if the user wants to keep the changes -- ie. Accept in the dialog (same as if the user hits the OK button),
		/// or false (if the user wants to revert back to the old settings -- ie. the Cancel option).</returns>
		public bool ShowEditor(FormStartPosition startPosition, Point location)
		{
			// Make a copy of the current settings in case the user cancels the dialog.
			NFillEffect actualFillEffect = (NFillEffect)Clone();
			// The dialog copies this clone into its own control's fill effect. Edits made in the
			// dialog never touch this object; it changes only through InitFromFillEffect when the
			// result is OK, and that call also records history.
			NFillEffectDialog dialog = new NFillEffectDialog(ref actualFillEffect);
			dialog.StartPosition = startPosition;
			dialog.Location = location;
			dialog.ShowDialog();
			if (dialog.DialogResult == DialogResult.OK)
			{
				InitFromFillEffect(dialog.FillEffect);	
			}
			// The result is true only for OK. Closing through the window's close box gives Cancel,
			// so it returns false.
			return (dialog.DialogResult == DialogResult.OK);
		}
		
		/// <summary>
		/// Shows the Fill Effect Editor dialog -- i.e. shows the same dialog box that appears when you
		/// choose the "Properties | Fill" menu item in the ZenlaRen demo app. This method uses the
		/// Windows default placement.
		/// </summary>
		/// <returns>True if the user wants to keep the changes -- ie. Accept in the dialog (same as if the user hits the OK button),
		/// or false (if the user wants to revert back to the old settings -- ie. the Cancel option).</returns>
		public bool ShowEditor()
		{
			// The location is ignored, because WindowsDefaultLocation is not a manual start
			// position.
			return ShowEditor(FormStartPosition.WindowsDefaultLocation, new Point(0,0));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]				
		public void InitHistoryStub(string[] pathFromHistoryTarget)
		{
			// A fresh holder is created without a stub. The stub is built later by RecreateStub in
			// UpdateBackpointers. The path is cloned, so the caller may reuse its array
			// afterwards.
			m_HistoryStubHolder = new NNestedObjectHistoryStubHolder();
			m_HistoryStubHolder.m_NestedObjectPath = (string[])pathFromHistoryTarget.Clone();
		}

		/// <summary>
		/// Precondition: m_HistoryStubHolder is non-null and its stub is valid. m_Bitmap is
		/// recorded only when one exists.
		/// </summary>
		private void RecordBitmapAndImageFileName()
		{		
			NHistory history = m_HistoryStubHolder.m_Stub.m_History;
			INHistoryTarget target = m_HistoryStubHolder.m_Stub.m_Target;
			string[] path = m_HistoryStubHolder.m_NestedObjectPath;

			history.StartSingleTargetNestedBatch(target, path, "Image Fill Changed");
			history.RecordNestedFieldChange(target, path, "m_sImageFileName");
			if (m_Bitmap != null)
			{
				history.RecordNestedFieldChange(target, path, "m_Bitmap");
			}
			history.EndBatch();
		}
	}

	/// <summary>
	/// Summary description for NFillEffectTypeEditor.
	/// </summary>
	class NFillEffectTypeEditor: UITypeEditor 
	{
		public NFillEffectTypeEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal makes the property grid open the dialog through EditValue.
			return UITypeEditorEditStyle.Modal;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{	
			return true;	
		}
						
		public override void PaintValue(PaintValueEventArgs e)
		{
			// Values that are not an NFillEffect fall back to the default painting.
			NFillEffect fillEffect = e.Value as NFillEffect;
			if (fillEffect == null)
			{
				base.PaintValue(e);
				return;
			}
			// The preview is rendered at exactly the cell bounds, and it is disposed even if
			// drawing throws.
			System.Drawing.Bitmap bmp = fillEffect.CreatePreviewBitmap(e.Bounds.Size);
			try
			{
				e.Graphics.DrawImage(bmp, e.Bounds);
			}
			finally
			{
				if (bmp != null)
				{
					bmp.Dispose();
				}
			}
		}


		public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object inObj)
		{
			NFillEffect fillEffect = (NFillEffect)inObj;
			// On Cancel the original object is returned unchanged. On OK the dialog's own
			// NFillEffect instance is returned, not inObj, so the property receives a different
			// object.
			NFillEffectDialog dialog = new NFillEffectDialog(ref fillEffect);
			dialog.StartPosition = FormStartPosition.CenterParent;
			if (dialog.ShowDialog() == DialogResult.Cancel)
			{
				return inObj;
			}
			return dialog.FillEffect;
		}		
	}

	/// <summary>
	/// Summary description for NFillEffectDialog.
	/// </summary>
	class NFillEffectDialog : Form
	{
		private NFillEffectUC nFillEffectUC1;
		private Button ButtonOK;
		private Button ButtonCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NFillEffectDialog(ref NFillEffect fillEffect)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The fill effect is copied into the control's own object, not kept by reference. The
			// ref argument is never reassigned.
			nFillEffectUC1.FillEffect.InitFromFillEffect(fillEffect);
		}

		public NFillEffectDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public NFillEffect FillEffect
		{
			get{return nFillEffectUC1.FillEffect;}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NFillEffectDialog));
			this.nFillEffectUC1 = new NFillEffectUC();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// nFillEffectUC1
			// 
			this.nFillEffectUC1.Location = new System.Drawing.Point(4, 5);
			this.nFillEffectUC1.Name = "nFillEffectUC1";
			this.nFillEffectUC1.Size = new System.Drawing.Size(424, 341);
			this.nFillEffectUC1.TabIndex = 0;
			// 
			// ButtonOK
			// 
			this.ButtonOK.Location = new System.Drawing.Point(267, 357);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.TabIndex = 1;
			this.ButtonOK.Text = "OK";
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Location = new System.Drawing.Point(353, 357);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.TabIndex = 2;
			this.ButtonCancel.Text = "Cancel";
			this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			// 
			// NFillEffectDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(437, 385);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.nFillEffectUC1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NFillEffectDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Fill Effect Editor";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.NFillEffectDialog_Closing);
			this.Load += new System.EventHandler(this.NFillEffectDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion



		private void NFillEffectDialog_Load(object sender, System.EventArgs e)
		{
		}

		private void ButtonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void ButtonOK_Click(object sender, System.EventArgs e)
		{
			// UpdateFillEffectProperties must run before Close. Callers read dialog.FillEffect
			// after ShowDialog returns and must see the values from the editor controls.
			DialogResult = DialogResult.OK;
			nFillEffectUC1.UpdateFillEffectProperties();
			Close();		
		}

		private void NFillEffectDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// This runs on every close, whether by OK, by Cancel or by the window's close box.
			nFillEffectUC1.UpdateRegistryCollections();
		}
	}
}
