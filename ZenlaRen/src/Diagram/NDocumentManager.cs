/*
 * Owns one diagram document, its settings and a unit converter, and forwards repaint, invalidation
 * and text box requests to the hosting panel once UpdateBackpointers has resolved one from the
 * parent. Replacing the active document, either through the WinFormDocument setter or by loading a
 * stream, follows one order: fire BeforeActiveDocumentChange, rebind the document to this manager,
 * fire AfterActiveDocumentChange, then update the document context. NDocumentState writes a
 * version header and then the document's fields in a fixed order with a binary formatter, and
 * reads them back in that same order. Its nested binder rewrites assembly names matched by a
 * pattern to the loaded library assembly and creates only library types and a short list of
 * framework types.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using ZenlaRen.Utility;

using ZenlaRen.Graphics2D;
using ZenlaRen.Geometry;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Standard;

using ZenlaRen.Diagram;
using ZenlaRen.Diagram.Trackers;

using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Diagram.VisualInterface;
using ZenlaRen.Diagram.Wizard;

namespace ZenlaRen.Diagram
{
	/// <summary>
	/// Diagram System object that operates similarly to the Document Manager 
	/// in formal MFC/Windows context terms.
	/// </summary>
	[Serializable]
	public class NDocumentManager : ICloneable, INRebindable, INRebindableParent, INTrackerController
	{
		#region Fields

		/// <summary>
		/// Set once in a constructor; it picks the document class, decides whether the clipboard is
		/// part of a saved file, and gates WinFormDocument and DiagramPanel.
		/// </summary>
		internal WindowsFormsType m_WindowsFormsType;
		/// <summary>
		/// The WinFormDocument setter replaces this object, while loading a file overwrites its
		/// fields in place and keeps the same instance.
		/// </summary>
		internal NDocument m_Document;
		/// <summary>
		/// The settings object keeps a back reference to this manager, and the Settings setter
		/// copies values into it instead of replacing it, so that reference stays valid.
		/// </summary>
		internal NSettings m_Settings;

		/// <summary>
		/// Assigned by the typed constructor or by the RenderSurfaceDescriptor setter; only the
		/// setter also reinitializes the unit converter from it.
		/// </summary>
		internal NRenderSurfaceDescriptor m_RenderSurfaceDescriptor;
 	
		/// <summary>
		/// Not written by serialization, so a manager produced by deserialization starts with this
		/// field null.
		/// </summary>
		[NonSerialized, NChildField]
		internal NMeasureUnitConverter m_UnitConverter;

		/// <summary>
		/// Set by UpdateBackpointers or SetParent; only UpdateBackpointers also refreshes
		/// m_DiagramPanel from it.
		/// </summary>
		[NonSerialized]
		internal INRebindableParent m_Parent;

		/// <summary>
		/// Null whenever the parent cannot convert to a panel; every forwarding method then drops
		/// its request without error.
		/// </summary>
		[NonSerialized]
		internal ZenlaRenPanel m_DiagramPanel;
		
		#endregion

		#region Constructors
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public NDocumentManager()
		{
			m_WindowsFormsType = WindowsFormsType.WinForms;
			m_Document = new NWinFormDocument();

			m_DiagramPanel = null;

			m_UnitConverter = new NMeasureUnitConverter();

			m_Settings = new NSettings();
			m_Settings.m_Manager = this;
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public NDocumentManager(WindowsFormsType type)
		{
			m_WindowsFormsType = type;

			// Both enum cases create an NWinFormDocument; a value outside the two cases leaves
			// m_Document null.
			switch (m_WindowsFormsType)
			{
				case WindowsFormsType.WinForms:					
					m_Document = new NWinFormDocument();
					break;

				case WindowsFormsType.WebForms:
					m_Document = new NWinFormDocument();
					break;
			}

			m_DiagramPanel = null;

			m_UnitConverter = new NMeasureUnitConverter();

			m_Settings = new NSettings();
			m_Settings.m_Manager = this;

			// Resolution of 96 by 96 and a zero size; the unit converter is not initialized from
			// this value here, only through the property setter.
			m_RenderSurfaceDescriptor = new NRenderSurfaceDescriptor(96, 96, new SizeF(0,0));
		}


		#endregion

		#region Public Events
		/// <summary>
		/// Occurs before the active diagram document changes. 
		/// </summary>
		public event EventHandler BeforeActiveDocumentChange;

		/// <summary>
		/// Occurs after the active diagram document has changed. 
		/// </summary>
		public event EventHandler AfterActiveDocumentChange;
		#endregion

		#region Overriden Methods
		public object Clone()
		{
			// The copy is rebound to this manager's parent, so it resolves the same panel and its
			// children point at the copy rather than at this manager.
			NDocumentManager d = (NDocumentManager)new NReflectorReplicator().Replicate(this); 
			d.UpdateBackpointers(m_Parent);

			return d;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Accumulates the provided rectangle in the internal update rectangle of the 
		/// underlying 'DiagramPanel' control.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void AccumulateInvalidRect(RectangleF rect)
		{
			if(m_DiagramPanel != null)
				m_DiagramPanel.AccumulateInvalidRect(rect);
		}
		
		/// <summary>
		/// Gets the default tracker style.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public TrackersStyle GetTrackerStyle()
		{
			return m_Settings.m_TrackersStyle;
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual bool CanConvertTo(Type parentType)
		{
			// True for this manager's own class, a base class, or any interface it implements,
			// such as INRebindableParent.
			if(parentType.IsInstanceOfType(this))
				return true;

			return false;
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual object ConvertTo(Type parentType)
		{
			// Hands back this same instance when the type fits; children use it to locate the
			// manager through their parent pointer.
			if(parentType.IsInstanceOfType(this))
				return this;

			return null;
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{
			m_Parent = parent;

			// Only a parent that converts to ZenlaRenPanel supplies a panel; any other parent, or
			// none, clears it.
			if(m_Parent != null && m_Parent.CanConvertTo(typeof(ZenlaRenPanel)))
				m_DiagramPanel = (ZenlaRenPanel)m_Parent.ConvertTo(typeof(ZenlaRenPanel));
			else
				m_DiagramPanel = null;

			// After its own pointers are set, the replicator walks this object's fields so that
			// child objects are rebound with this manager as their parent.
			NReflectorReplicator d =  new NReflectorReplicator();
			d.UpdateBackpointers(this, this);
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_Parent = null;
			m_DiagramPanel = null;

			NReflectorReplicator d =  new NReflectorReplicator();
			d.ClearBackpointers(this);
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
			NReflectorReplicator d =  new NReflectorReplicator();
			d.CreateNonSerializedObjects(this);
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual INRebindableParent GetParent()
		{
			return m_Parent;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void SetParent(INRebindableParent parent)
		{
			// Unlike UpdateBackpointers, leaves m_DiagramPanel and the children's back pointers as
			// they were.
			m_Parent = parent;
		}

		
		#endregion

		#region Properties
		public WindowsFormsType WinFormsType
		{
			get{ return m_WindowsFormsType; }
		}
		
		public NDocument Document
		{
			get{ return m_Document; }
		}

		public NSettings Settings
		{
			get{ return m_Settings; }
			set
			{ 
				// Copying keeps every existing reference to m_Settings valid; the panel is then
				// repainted to show the new values.
				m_Settings.InitFromSettings(value);
				Refresh();
			}
		}

		public NMeasureUnitConverter MeasureUnitConverter
		{
			get{ return m_UnitConverter; }
		}

		public NRenderSurfaceDescriptor RenderSurfaceDescriptor
		{
			set
			{
				m_RenderSurfaceDescriptor = value;
				// Reinitialized on each assignment so that unit conversions follow the new surface
				// resolution.
				m_UnitConverter.InitFromRenderSurfaceDescriptor(m_RenderSurfaceDescriptor);
			}
			get{ return m_RenderSurfaceDescriptor; }
		}
		

		
		public NWinFormDocument WinFormDocument
		{
			get
			{
				// Both accessors throw for a manager that was not created with the WinForms type.
				if(m_WindowsFormsType != WindowsFormsType.WinForms)
					throw new Exception("The manager does not operate under windows forms context");

				return (NWinFormDocument)m_Document;
			}
			set
			{
				if(m_WindowsFormsType != WindowsFormsType.WinForms)
					throw new Exception("The manager does not operate under windows forms context");
				if(value == null)
					throw new Exception("The provided document cannot be null");

				// Before handlers still see the old document through Document.
				FireBeforeActiveDocumentChange();

				m_Document = value;
				// Rebinding before the After event means its handlers already find the new
				// document attached to this manager.
				m_Document.UpdateBackpointers(this);
				
				FireAfterActiveDocumentChange();

				// The document context is updated last, after every handler has run.
				m_Document.UpdateDocumentContext();
			}
		}

		public ZenlaRenPanel DiagramPanel
		{
			get
			{
				if(m_WindowsFormsType != WindowsFormsType.WinForms)
					throw new Exception("The manager does not operate under windows forms context");

				return m_DiagramPanel;
			}
		}

		#endregion

		#region Methods

		public void Reset()
		{
			// Both objects are reset in place; no document or settings instance is replaced.
			m_Document.Reset();
			m_Settings.Reset();
		}

		public void ShowWizard()
		{
			ZenlaRenWizard wizard = new ZenlaRenWizard(this);
			wizard.ShowDialog();
		}

		public void ShowOptions()
		{
			ZenlaRenOptionsForm frm = new ZenlaRenOptionsForm(this);

			// The panel is repainted only when the options dialog closes with OK.
			if(frm.ShowDialog() == DialogResult.OK)
				Refresh();
		}		

		public bool NewDocument()
		{
			// Yes saves first and stops if the save dialog is cancelled or writing fails; No goes
			// straight on; Cancel returns false with nothing changed.
			DialogResult res = MessageBox.Show("Do you want to save the current document first?", "Save Current Document?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if(res == DialogResult.Cancel)
				return false;

			if(res == DialogResult.Yes)
			{
				// save document
				if(!SaveDocument())
					return false;
			}

			// The current document is cleared in place before the wizard runs on this manager.
			m_Document.Reset();
			
			ShowWizard();

			return true;
		}

		public bool SaveDocument()
		{
			FileDialog fileDlg = new SaveFileDialog();
			fileDlg.Filter = "Nevron Diagram Files (*.ndf)|*.ndf|All files (*.*)|*.*";
				
			if(fileDlg.ShowDialog() != DialogResult.OK)
				return false;

			// SaveToFile returns false when serialization throws, which is reported here in a
			// message box.
			if(!m_Document.State.SaveToFile(fileDlg.FileName))
			{
				MessageBox.Show("Failed to save Diagram Document", "Save Document Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		public bool OpenDocument()
		{
			DialogResult res = MessageBox.Show("Do you want to save the current document first?", "Save Current Document?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if(res == DialogResult.Cancel)
				return false;

			if(res == DialogResult.Yes)
			{
				// save document
				if(!SaveDocument())
					return false;
			}
			
			FileDialog fileDlg = new OpenFileDialog();
			fileDlg.Filter = "Nevron Diagram Files (*.ndf)|*.ndf|All files (*.*)|*.*";
				
			if(fileDlg.ShowDialog() != DialogResult.OK)
				return false;

			m_Document.State.LoadFromFile(fileDlg.FileName);
			
			return true;
		}

		public void Paint(Graphics g, bool bSmartPaint)
		{
			// Only a full paint runs BeforePaint; a smart paint skips it, and AfterPaint runs in
			// both cases.
			if(!bSmartPaint)
				m_Document.BeforePaint();

			m_Document.Paint(g, bSmartPaint);

			m_Document.AfterPaint();
		}

		public void OnPaintBackground(Graphics g)
		{	
			m_Document.PaintBackground(g);
		}

		#endregion

		#region Internal Methods

		internal void HideTextBox()
		{
			// Acts only when a panel is bound and its text box is currently visible.
			if(m_DiagramPanel != null && m_DiagramPanel.m_TextBox.Visible)
				m_DiagramPanel.HideTextBox(false);
		}

		internal void Refresh()
		{
			if(m_DiagramPanel != null)
				m_DiagramPanel.Refresh();
		}

		internal void SmartRefresh()
		{
			if(m_DiagramPanel != null)
				m_DiagramPanel.SmartRefresh();
		}

		internal bool LockRefresh
		{
			get
			{
				// With no panel bound the getter reports false and the setter has no effect.
				return m_DiagramPanel == null ? false : m_DiagramPanel.LockRefresh;
			}
			set
			{
				if(m_DiagramPanel != null)
					m_DiagramPanel.LockRefresh = value;
			}
		}

		internal void AccumulateInvalidRect(NGRectangle rect)
		{
			if(m_DiagramPanel != null)
				m_DiagramPanel.AccumulateInvalidRect(rect);
		}

		internal void UpdateDocumentsMeasurementUnit()
		{
			m_Document.UpdateMeasurementUnit(m_UnitConverter);
		}

		internal void FireBeforeActiveDocumentChange()
		{
			// A null delegate means no subscribers, so nothing is raised.
			if(BeforeActiveDocumentChange != null)
				BeforeActiveDocumentChange(this, new EventArgs());
		}

		internal void FireAfterActiveDocumentChange()
		{
			if(AfterActiveDocumentChange != null)
				AfterActiveDocumentChange(this, new EventArgs());
		}
		#endregion
	}
    


	#region Document State

	[Serializable]
	internal class NDocumentStateHeader
	{
		public WindowsFormsType m_WindowsFormsType;
		public int m_nMajorVersion;
		public int m_nMinorVersion;
		/// <summary>
		/// Zero in both constructors and never compared by CheckCompatability.
		/// </summary>
		public int m_nSize;
	
		public NDocumentStateHeader(WindowsFormsType type)
		{
			m_WindowsFormsType = type;

			m_nMajorVersion = 1;
			m_nMinorVersion = 0;
			
			m_nSize = 0;   
		}

		public NDocumentStateHeader()
		{
			m_WindowsFormsType = WindowsFormsType.WinForms;
			
			m_nMajorVersion = 1;
			m_nMinorVersion = 0;
			
			m_nSize = 0;   
		}

		/// <summary>
		/// Only the major and minor numbers are compared, not the forms type; a file written as 1.0
		/// loads into a 1.0 reader, while 1.1 or 2.0 is refused.
		/// </summary>
		public bool CheckCompatability(NDocumentStateHeader header)
		{
			if(m_nMajorVersion != header.m_nMajorVersion)
				return false;
			if(m_nMinorVersion != header.m_nMinorVersion)
				return false;
			return true;
		}
	}

	public class NDocumentState : INRebindable
	{
		#region Overriden Methods

		/// <summary>
		/// Set only by UpdateBackpointers; Save and Load dereference it, so the state must be bound
		/// to a document first.
		/// </summary>
		[NonSerialized]
		internal NDocument m_Document;

		[NonSerialized]
		internal WindowsFormsType m_FormsType;

		[NonSerialized]
		internal INRebindableParent m_Parent;
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public NDocumentState(WindowsFormsType type)
		{
			m_Document = null;
			m_FormsType = type;
		}
	
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{
			m_Parent = parent;
			// The parent has to convert to NDocument, or this field ends up null.
			m_Document = (NDocument)m_Parent.ConvertTo(typeof(NDocument));
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_Parent = null;
			m_Document = null;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual INRebindableParent GetParent()
		{
			return m_Parent;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void SetParent(INRebindableParent parent)
		{
			m_Parent = parent;
		}
		
		#endregion

		public virtual bool SaveToFile(string filePath)
		{
			// FileMode.Create truncates an existing file before anything is written.
			System.IO.Stream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
			bool res = SaveToStream(stream);
			stream.Close();

			return res;
		}

		public virtual bool LoadFromFile(string filePath)
		{
			System.IO.Stream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			bool res = LoadFromStream(stream);
			stream.Close();

			return res;
		}

		public virtual bool SaveToStream(System.IO.Stream stream)
		{
			System.Runtime.Serialization.IFormatter formatter  = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			
			return SaveDocument(stream, formatter);
		}
		
		public virtual bool LoadFromStream(System.IO.Stream stream)
		{
			// Both the document and its manager have to be bound before loading.
			NDocumentManager mngr = m_Document.m_Manager;
			NDocument doc = m_Document;

			mngr.FireBeforeActiveDocumentChange();

			// Non-serialized members are created before the fields are replaced and again by the
			// replicator afterwards, because objects produced by deserialization come without
			// them.
			doc.CreateNonSerializedObjects();
			
			System.Runtime.Serialization.IFormatter formatter  = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			bool res = LoadDocument(stream, formatter);

			NReflectorReplicator rep = new NReflectorReplicator();
			rep.CreateNonSerializedObjects(doc);

			// Rebinding attaches every freshly read object to the document and manager.
			doc.UpdateBackpointers(mngr);

			// The events and the context update run whether or not loading succeeded.
			mngr.FireAfterActiveDocumentChange();

			doc.UpdateDocumentContext();
			
			return res;
		}

		internal bool LoadDocument(System.IO.Stream stream, System.Runtime.Serialization.IFormatter formatter)
		{
			// Stored System.Type values name their assembly too and are loaded without the binder.
			ResolveEventHandler resolve = new ResolveEventHandler(MySeBinder.ResolveOldAssembly);
			// The handler is removed in the finally block, so it is active only while this stream
			// is read.
			AppDomain.CurrentDomain.AssemblyResolve += resolve;
			try
			{
				// The binder stays on the passed formatter after this method returns.
				formatter.Binder = new MySeBinder();
				
				NDocumentStateHeader header = (NDocumentStateHeader)formatter.Deserialize(stream);
				NDocumentStateHeader header2 = new NDocumentStateHeader(m_FormsType);
				// A version mismatch returns before any document field has been touched.
				if(!header2.CheckCompatability(header))
					return false;

				// Each Deserialize call reads the next object in the stream, so this order has to
				// match SaveDocument exactly; a field added to only one of them shifts every later
				// cast, which throws and makes the method return false.
				m_Document.m_MeasurementUnit = (MeasurementUnit)formatter.Deserialize(stream);
				m_Document.m_arrNodes = (NNodeCollection)formatter.Deserialize(stream);
				m_Document.m_arrConnectors = (NConnectorCollection)formatter.Deserialize(stream);
				m_Document.m_arrLinks = (NLinkCollection)formatter.Deserialize(stream);
				m_Document.m_bAllowOutsideNodes = (bool)formatter.Deserialize(stream);
				m_Document.m_bAllowOutsideLinks = (bool)formatter.Deserialize(stream);
				m_Document.m_BoundsMode = (DocumentBoundsMode)formatter.Deserialize(stream);
				m_Document.m_Bounds = (RectangleF)formatter.Deserialize(stream);
				m_Document.m_MinSize = (SizeF)formatter.Deserialize(stream);
				m_Document.m_Background = (NBackground)formatter.Deserialize(stream);
				m_Document.m_Page = (NPage)formatter.Deserialize(stream);
				m_Document.m_View = (NView)formatter.Deserialize(stream);
				m_Document.m_Grid = (NGrid)formatter.Deserialize(stream);
				m_Document.m_Selection = (NSelection)formatter.Deserialize(stream);
				m_Document.m_Interactivity = (NInteractivity)formatter.Deserialize(stream);
                m_Document.m_DefaultTreeLayoutProperties = (NDefaultTreeLayoutProperties)formatter.Deserialize(stream);
                m_Document.m_DefaultForceDirectedLayoutProperties = (NDefaultForceDirectedLayoutProperties)formatter.Deserialize(stream);
		
				// Only WinForms documents carry a clipboard object in the stream.
				switch(m_FormsType)
				{
					case WindowsFormsType.WinForms:
						((NWinFormDocument)m_Document).m_Clipboard = (NClipboard)formatter.Deserialize(stream);
						break;
					case WindowsFormsType.WebForms:
						break;
				}

				// version
				if(stream.Position < stream.Length)
					m_Document.m_sVersion = (string)formatter.Deserialize(stream);

				// Governed by a static flag shared by all documents.
				if(NDocument.m_bCreateDemoLabel)
					m_Document.CreateDemoLabel();
			}
			catch(Exception)
			{
				// Fields assigned before the failing read keep their new values.
				return false;
			}
			finally
			{
				AppDomain.CurrentDomain.AssemblyResolve -= resolve;
			}
			return true;
		}
	
		internal bool SaveDocument(System.IO.Stream stream, System.Runtime.Serialization.IFormatter formatter)
		{
			try
			{
				// The header written is always version 1.0 with this state's forms type.
				NDocumentStateHeader header = new NDocumentStateHeader(m_FormsType);
				
				formatter.Serialize(stream, header);
				
				formatter.Serialize(stream, m_Document.m_MeasurementUnit);
				formatter.Serialize(stream, m_Document.m_arrNodes);
				formatter.Serialize(stream, m_Document.m_arrConnectors);
				formatter.Serialize(stream, m_Document.m_arrLinks);
				formatter.Serialize(stream, m_Document.m_bAllowOutsideNodes);
				formatter.Serialize(stream, m_Document.m_bAllowOutsideLinks);
				formatter.Serialize(stream, m_Document.m_BoundsMode);
				formatter.Serialize(stream, m_Document.m_Bounds);
				formatter.Serialize(stream, m_Document.m_MinSize);
				formatter.Serialize(stream, m_Document.m_Background);
				formatter.Serialize(stream, m_Document.m_Page);
				formatter.Serialize(stream, m_Document.m_View);
				formatter.Serialize(stream, m_Document.m_Grid);
				formatter.Serialize(stream, m_Document.m_Selection);
				formatter.Serialize(stream, m_Document.m_Interactivity);
                formatter.Serialize(stream, m_Document.m_DefaultTreeLayoutProperties);
                formatter.Serialize(stream, m_Document.m_DefaultForceDirectedLayoutProperties);
		
				switch(m_FormsType)
				{
					case WindowsFormsType.WinForms:
						formatter.Serialize(stream, ((NWinFormDocument)m_Document).m_Clipboard);
						break;
					case WindowsFormsType.WebForms:
						break;
				}

				//version
				formatter.Serialize(stream, m_Document.m_sVersion);
			}
			catch(Exception)
			{
				return false;
			}
			return true;
		
		}

		/// <summary>
		/// Used only while loading; it maps every stored type name onto the loaded library assembly
		/// and allows a restricted set of types.
		/// </summary>
		internal sealed class MySeBinder : System.Runtime.Serialization.SerializationBinder 
		{
			// A full assembly name of the library as older builds wrote it: the utility assembly of
			// the first versions or any ZenlaRen* assembly the library was split into, at any version.
			static readonly System.Text.RegularExpressions.Regex s_OldAssemblyName = new System.Text.RegularExpressions.Regex(
				@"(Evrivik\.Dagram\.Utility|ZenlaRen[\w.]*), Version=[^,\]]+, Culture=[^,\]]+, PublicKeyToken=[^,\]]+");

			public override Type BindToType(string assemblyName, string typeName)
			{
				// All of them are now the one assembly that holds this class; type names with
				// generic arguments carry assembly names too.
				string sThisAssembly = System.Reflection.Assembly.GetAssembly(typeof(NSystem)).FullName;
				// Each matched name is replaced in full; for example "ZenlaRen.Diagram, Version=x,
				// Culture=neutral, PublicKeyToken=null" becomes the full name of the assembly that
				// holds NSystem, and the same rewrite applies inside generic type arguments.
				assemblyName = s_OldAssemblyName.Replace(assemblyName, sThisAssembly);
				typeName = s_OldAssemblyName.Replace(typeName, sThisAssembly);
			
				// Only the library's own types and the framework types its files hold are created;
				// any other type in the data ends the deserialization.
				Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
				// Type.GetType returns null for a name it cannot resolve, so an unknown type ends
				// the read with the same exception.
				if(type == null || !IsStoredType(type))
					throw new System.Runtime.Serialization.SerializationException("Type not allowed in saved data: " + typeName);
				return type;
			}

			// Of the framework, values such as Color, PointF, Guid or Keys and these classes.
			static readonly string[] s_FrameworkAssemblies = { "mscorlib", "System", "System.Drawing", "System.Windows.Forms" };
			/// <summary>
			/// Reference types of the framework assemblies have to appear in this list by full
			/// name; value types of those assemblies pass without being listed.
			/// </summary>
			static readonly string[] s_FrameworkClasses = { "System.Collections.ArrayList", "System.Collections.SortedList",
				"System.Collections.Comparer", "System.Globalization.CompareInfo", "System.UnitySerializationHolder",
				"System.Drawing.Font", "System.Drawing.Bitmap" };

			static bool IsStoredType(Type type)
			{
				// Arrays and other element-bearing types are checked through their element type,
				// so Color[] passes as a System.Drawing value type and Font[][] passes because
				// Font is listed.
				if(type.HasElementType)
					return IsStoredType(type.GetElementType());
				// Every type declared in the library assembly is accepted.
				if(type.Assembly == typeof(NSystem).Assembly)
					return true;
				return Array.IndexOf(s_FrameworkAssemblies, type.Assembly.GetName().Name) >= 0
					&& (type.IsValueType || Array.IndexOf(s_FrameworkClasses, type.FullName) >= 0);
			}

			internal static System.Reflection.Assembly ResolveOldAssembly(object sender, ResolveEventArgs args)
			{
				// For a matching name the library assembly itself is returned; null lets the
				// runtime keep looking and otherwise fail the load.
				return s_OldAssemblyName.IsMatch(args.Name) ? System.Reflection.Assembly.GetAssembly(typeof(NSystem)) : null;
			}
		}

	}
	#endregion
}
