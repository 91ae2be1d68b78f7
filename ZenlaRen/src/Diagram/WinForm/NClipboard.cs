/*
 * Copies, cuts and pastes the diagram selection through the Windows clipboard under one custom
 * data format, and stores how pasted content is repositioned. Store and restore go through
 * NDocumentEntityCloner: StoreEntityInClipboard captures the document's selection into a cloner
 * and places it on the clipboard; Paste takes it back, computes a translation from
 * PastePositionMode and restores the entities into the bound document. The document is bound
 * through UpdateBackpointers, so every operation that touches m_Document needs that call first.
 * NClipboardEditor exposes the settings to a property grid through a modal object dialog.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Diagram.WinForm
{
	/// <summary>
	///   Provides methods for editing, copying and pasting clipboard contents 
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.Editor(typeof(NClipboardEditor), typeof(UITypeEditor))]
	public class NClipboard : System.ICloneable, INRebindable
	{
        /// <summary>
        /// Set only by UpdateBackpointers; Reset, Cut, Copy, Paste and CanCopy dereference it.
        /// </summary>
        [System.NonSerialized]
        internal NWinFormDocument           m_Document;
        [System.NonSerialized]
        internal INRebindableParent        m_Parent;
        /// <summary>
        /// Chooses how Paste offsets the restored entities; defaults to translating only when
        /// pasting into the document the entities came from.
        /// </summary>
        internal ClipboardPastePositionMode m_PastePositionMode;
        /// <summary>
        /// Offset used by the translate modes, in the document's measurement unit;
        /// OnMeasurementUnitChanged converts it in place.
        /// </summary>
        internal System.Drawing.SizeF       m_TranslateSize;
        //----------------------------------------------------------------
        static private bool                         s_bFormatDefined;  
        /// <summary>
        /// Shared format registered once per type, used both for storing and for querying clipboard
        /// data.
        /// </summary>
        static private System.Windows.Forms.DataFormats.Format  s_Format;      
        //----------------------------------------------------------------  

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public NClipboard()
        {
            m_PastePositionMode = ClipboardPastePositionMode.TranslateInSameDocument;
			m_TranslateSize = new System.Drawing.SizeF(0f,0f);        	
        }
        static NClipboard()
        {
            if (s_bFormatDefined)
                return;
            // GetFormat registers the name with the system if needed and returns its format, so
            // other instances see the same format name.
            s_Format = System.Windows.Forms.DataFormats.GetFormat("ZenlaRen.Diagram.Entity.1");
            s_bFormatDefined = true;
        }
		///	<summary>
		///	Returns a deep copy of this object
		///	</summary>
		///	<returns>a cloned object</returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public object Clone()
		{
			// Deep copy through reflection; the copy is then bound to the same parent, since the
			// non-serialized document and parent references are not part of the copy.
			NClipboard clonedObject = (NClipboard) new NReflectorReplicator().Replicate( this );
			clonedObject.UpdateBackpointers( m_Parent );		
			return clonedObject;
		}

		///	<summary>
		///	Update backpointers of current object. Automatical method.
		///	</summary>
		///	<param name="parent">
		///	Root of the object's tree structure.
		///	
		///	</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers( INRebindableParent parent )
		{
			m_Parent = parent;
			// Throws if parent is null; the document is whatever the parent converts to for
			// NWinFormDocument.
			m_Document = (NWinFormDocument)m_Parent.ConvertTo( typeof(NWinFormDocument) );
		}
		///	<summary>
		///	Clear backpointers of current object. Automatical method.
		///	</summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_Parent	  = null;
			m_Document	  = null;
		}
		///	<summary>
		///	Create all non-serialized objects after deserialization
		///	</summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
		}
		/// <summary>
		/// Gets the parent of current object
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual INRebindableParent GetParent()
		{
			return m_Parent;
		}
		/// <summary>
		/// Sets the parent of current object
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void SetParent( INRebindableParent parent )
		{
			m_Parent = parent;
		}

        [System.ComponentModel.Category("General")]
        [System.ComponentModel.Description("Defines the way in which pasted content coordinates are modified")]
        public ClipboardPastePositionMode PastePositionMode
        {
        	get{return m_PastePositionMode;}
        	set{m_PastePositionMode = value;}
        }

        [System.ComponentModel.Editor(typeof(NSizeEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.Description("Defines the translation size")]
        public System.Drawing.SizeF TranslateSize
        {
			get{return m_TranslateSize;}
			set{m_TranslateSize = value;}
        }
        
        /// <summary>
        /// Restores defaults: same-document translation and an offset of 5 pixels expressed in the
        /// document's current unit, so the default shift looks the same on screen whatever unit the
        /// document uses.
        /// </summary>
        public void Reset()
        {
            m_PastePositionMode = ClipboardPastePositionMode.TranslateInSameDocument;
            NMeasureUnitConverter conv = m_Document.m_Manager.m_UnitConverter;
            m_TranslateSize = new System.Drawing.SizeF(
                conv.ConvertX(MeasurementUnit.Pixel, m_Document.m_MeasurementUnit, 5f),
                conv.ConvertY(MeasurementUnit.Pixel, m_Document.m_MeasurementUnit, 5f));
        }
        /// <summary>
        /// The selection is deleted only after it was stored, so a failed store never loses
        /// content.
        /// </summary>
        public bool Cut()
        {
            bool result = StoreEntityInClipboard();
            if(result)
            {
                m_Document.m_Selection.DeleteObjects();
                m_Document.m_Manager.Refresh();
            }
            return result;
        }
        public bool Copy()
        {
            bool result = StoreEntityInClipboard();
            if(result)
                m_Document.m_Manager.Refresh();
            return result;
        }
        /// <summary>
        /// Returns false when the clipboard holds no usable data or any step throws.
        /// </summary>
        public bool Paste()
        {
            try
            {
                NDocumentEntityCloner cloner = RestoreEntityFromClipboard();
                if(cloner == null)
                    return false;

                System.Drawing.SizeF translateSize = new System.Drawing.SizeF(0,0);
                switch(m_PastePositionMode)
                {
                    case ClipboardPastePositionMode.TranslateAlways:
                        translateSize = m_TranslateSize;
                        break;
                    case ClipboardPastePositionMode.TranslateInSameDocument:
                        // Entities copied from another document keep their coordinates; only a
                        // paste back into the source document is shifted.
                        if(cloner.m_SourceDocUID == m_Document.m_UID)
                            translateSize = m_TranslateSize;
                        break;
                    case ClipboardPastePositionMode.PositionInDocumentCenter:
                        // Shifts the content so the centre of its bounds meets the document's
                        // centre. Example: document bounds 0..1000 by 0..800 (centre 500,400) and
                        // content bounds 100..300 by 50..150 (centre 200,100) give a translation
                        // of (300, 300).
                        System.Drawing.RectangleF rcHull = cloner.GetBounds();
                        //-------------------------------------------
                        translateSize.Width  = (m_Document.Bounds.Left + m_Document.Bounds.Right) / 2f   - 
                                               (rcHull.Left + rcHull.Right) / 2f;

                        translateSize.Height = (m_Document.Bounds.Top + m_Document.Bounds.Bottom) / 2f  - 
                                               (rcHull.Top + rcHull.Bottom) / 2f;
                        break;
                }
                cloner.RestoreEntity(m_Document, translateSize);
                // Replaces the clipboard content with whatever the document's selection is after
                // the restore.
                StoreEntityInClipboard();
                // Runs after the restore so that newly added entities are subject to the
                // document's bounds mode.
                m_Document.EnforceBoundsMode();

            }
            catch(System.Exception)
            {
                return false;   
            }            
            return true;            
        }
        public bool CanPaste()
        {
            System.Windows.Forms.IDataObject iData;
            iData = System.Windows.Forms.Clipboard.GetDataObject();   
            if(iData == null)
                return false;
                
            // Only presence of the custom format is checked; the data itself is not read.
            if(!iData.GetDataPresent(s_Format.Name))
                return false;
            
            return true;
        }
        public bool CanCopy()
        {
        	// Only nodes and links count as copyable.
        	return m_Document.m_Selection.GetSelected(VisualObjectMask.Nodes_Links).Count != 0;
        }
        internal bool StoreEntityInClipboard()
        {
            try
            {
                NDocumentEntityCloner cloner = new NDocumentEntityCloner();
                // A selection the cloner cannot capture yields false and leaves the clipboard
                // unchanged.
                if(!cloner.StoreSelectionEntity(m_Document))
                    return false;
                System.Windows.Forms.DataObject data = new System.Windows.Forms.DataObject();
                // The cloner object itself is the payload under the custom format name.
                data.SetData(s_Format.Name, cloner);
                System.Windows.Forms.Clipboard.SetDataObject(data);
            }
            catch(System.Exception)
            {
                return false;
            }
            return true;
        }
        internal NDocumentEntityCloner RestoreEntityFromClipboard()
        {
            System.Windows.Forms.IDataObject iData;
            iData = System.Windows.Forms.Clipboard.GetDataObject();   

            if(iData == null)
                return null;
                
            if(!iData.GetDataPresent(s_Format.Name))
                return null;

            object obj = iData.GetData(s_Format.Name);
            
            if(obj == null)
                return null;

            // Direct cast: data of another type under this format throws here; Paste catches it
            // and returns false.
            NDocumentEntityCloner cloner = (NDocumentEntityCloner)obj;
            if(cloner == null)
                return null;

            return cloner;
        }
        /// <summary>
        /// Receives the converter from the caller and rewrites the offset in place via ref.
        /// </summary>
        internal void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
        {
            conv.ConvertSize(ref m_TranslateSize);
        }
    }

	/// <summary>
	/// Modal property-grid editor for NClipboard settings.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	internal class NClipboardEditor : UITypeEditor
	{
		public NClipboardEditor()
		{
		}	

		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}			

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object inObj)
		{
			// The dialog edits the incoming object; on Cancel the original instance is returned
			// untouched.
			NObjectForm dlg = new NObjectForm(true);
			dlg.Text = "Clipboard Editor";
			dlg.m_ObjectIn = inObj;
			
            if(dlg.ShowDialog() == DialogResult.Cancel)
                return inObj;
   
            // On any result other than Cancel, the dialog's output object replaces the edited
            // value.
            return dlg.m_ObjectOut;
		}				
	}	
}
