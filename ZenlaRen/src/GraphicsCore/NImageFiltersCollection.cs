using System;
using System.ComponentModel;
using System.Drawing;
using ZenlaRen.GraphicsCore.SVG;
using ZenlaRen.Utility;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// The class represents a collection of image filters.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class NImageFiltersCollection : NRebindableArrayList
	{
		/// <summary>
		/// Public constructor.
		/// </summary>
		public NImageFiltersCollection() : base(typeof(NFilter))
		{}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public override object Clone()
		{
			ZenlaRen.Utility.NArrayList objNew = new NImageFiltersCollection();
			base.CloneContent(objNew);
			return objNew;
		}

		/// <summary>
		/// This method is used internally and it is not intended to be used from the user code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Size GetMaxRequiredExtraBitmapSize()
		{
			Size size;
			Size maxSize = new Size(0, 0);

			// Each axis takes its maximum separately, so the result can combine the width of one
			// filter with the height of another. An empty collection gives 0 by 0.
			for(int i = 0; i < Count; i++)
			{
				size = ((NFilter)this[i]).GetRequiredExtraBitmapSize();

				if (size.Width > maxSize.Width)
				{
					maxSize.Width = size.Width;
				}
				if (size.Height > maxSize.Height)
				{
					maxSize.Height = size.Height;
				}
			}

			return maxSize;
		}

		/// <summary>
		/// This method is used internally and it is not intended to be used from the user code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ApplyFilters(NFilterContext fc)
		{
			// Filters run in list order on the shared context. Each one swaps the source and
			// destination, so the order of the collection is the order in which the effects stack.
			for(int i = 0; i < Count; i++)
			{
				((NFilter)this[i]).ApplyFilter(fc);
			}
		}

		/// <summary>
		/// This method is used internally and it is not intended to be used from the user code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool Equals(NImageFiltersCollection imageFiltersCollection)
		{
			// Equality is by position, so the same filters in a different order are not equal.
			if (Count != imageFiltersCollection.Count)
			{
				return false;
			}

			NFilter filter1;
			NFilter filter2;

			for(int i = 0; i < Count; i++)
			{
				filter1 = (NFilter)this[i];
				filter2 = (NFilter)imageFiltersCollection[i];

				if (!filter1.Equals(filter2))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// This method is used internally and it is not intended to be used from the user code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string GetKey()
		{
			NKeyCreator keyCreator = new NKeyCreator(0);

			NFilter filter;

			for(int i = 0; i < Count; i++)
			{
				filter = (NFilter)this[i];
				// The combined key keeps the order of the filters, matching the position-based
				// Equals.
				keyCreator.AddKey(filter.GetKey());
			}

			return keyCreator.GetKeyString();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public string GetSVGDefinition(string sId)
		{
			NFilter filter;

			string sDef = "";

			SVGFilter.OpenTag(ref sDef);

			SVGElement.AddIdAttribute(ref sDef, sId);
			SVGFilter.AddFilterUnitAttribute(ref sDef, SVGFilterUnits.objectBoundingBox);
			// The filter region extends 10% beyond the bounding box on every side, which leaves
			// room for effects that spread outside the shape.
			SVGElement.AddPercentDimensionsAttributes(ref sDef, -10, -10, 120, 120);

			SVGElement.CloseOpenTag(ref sDef);

			for(int i = 0; i < Count; i++)
			{
				filter = (NFilter)this[i];
				// Each filter's primitives are given the id prefix sId_i. The merge below refers
				// to their results as sId_i_Result, so both must use the same naming.
				sDef += filter.GetSVGDefinition(sId + "_" + i, true);
			}
			
			SVGFeMerge.OpenTag(ref sDef);

			// Results are merged in collection order, so later filters are drawn over earlier ones
			// in the SVG output.
			for(int i = 0; i < Count; i++)
			{
				SVGFeMerge.AddMergeNode(ref sDef, sId + "_" + i + "_Result");
			}

			SVGFeMerge.CloseTag(ref sDef);


			SVGFilter.CloseTag(ref sDef);

			return sDef;
		}
	}
}
