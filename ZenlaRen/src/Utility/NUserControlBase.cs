/*
 * Base user control for panels that edit an object. A host passes it a list and a container
 * through the two setters. Derived controls override UpdateFromObject to show an object,
 * UpdateObject to write edits back (the ref allows replacing the object) and GetCaption for a
 * title. The base versions do nothing or return an empty caption.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaRen.Utility
{
	[EditorBrowsable(EditorBrowsableState.Never), ToolboxItem(false)]
	public class NUserControlBase : System.Windows.Forms.UserControl
	{
		public NUserControlBase()
		{
		}
		protected ArrayList m_Collection;
		protected object m_Container;

		public void SetCollection(ArrayList col)
		{
			m_Collection = col;
		} // NUserControlBase.SetCollection()

		public void SetContainer(object cont)
		{
			m_Container = cont;
		} // NUserControlBase.SetContainer()

		public virtual void UpdateObject(ref object obj)
		{

		} // NUserControlBase.UpdateObject()

		public virtual void UpdateFromObject(object obj)
		{

		} // NUserControlBase.UpdateFromObject()

		public virtual string GetCaption()
		{
			return "";
		} // NUserControlBase.GetCaption()

		#region Component Designer generated code
		private void InitializeComponent()
		{
			// 
			// NUserControlBase
			// 
			this.Name = "NUserControlBase";
			this.Load += new System.EventHandler(this.NUserControlBase_Load);

		}
		#endregion

		private void NUserControlBase_Load(object sender, System.EventArgs e)
		{
		}
	}
}
