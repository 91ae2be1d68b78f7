using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using System.ComponentModel;
using ZenlaRen.Geometry;

namespace ZenlaRen.Diagram 
{
	/// <summary>
	/// <c>NDocumentEntityCloner</c> represents data provided from NDocument 
	///  and serializable between different instances of NDocument or NApplication
	/// </summary>
	/// <remarks>
	/// Internal ZenlaRen class. 
	/// </remarks>
	[Serializable]
	public class NDocumentEntityCloner : ISerializable
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public NDocumentEntityCloner() 
		{
			m_ItemMap = new NDocumentEntityItemMap();
			m_SourceDocUID = Guid.Empty;
		}
		/// <summary>
		/// Called during deserialization
		/// </summary>
		/// <param name="info">serialization information</param>
		/// <param name="context">streaming context</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NDocumentEntityCloner(SerializationInfo info, StreamingContext context) 
		{
			LoadStateFromString((string)info.GetValue("StringMap", typeof(string)));
		}
		
		/// <summary>
		/// Called during serialization.
		/// </summary>
		/// <param name="info">serialization information</param>
		/// <param name="context">streaming context</param>
		/// Not for external use.
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("StringMap", SaveStateToString());
		}

/// <summary>
/// Restore the entitiy.
/// </summary>
/// <param name="doc">An instance of NDocument.</param>
/// <param name="translateSize">The translation size.</param>
/// <returns>A bool value.</returns>
		public bool RestoreEntity(NDocument doc, SizeF translateSize) 
		{
			if (m_ItemMap.IsEmpty()) 
				return false;
			bool doResult = true;
			doc.m_History.StartBatch(NDocumentHistory.s_sInsertEntity);
			try 
			{  
				SortedList restoredZOrderList  = m_ItemMap.GetZOrderList();
				foreach (NDocumentEntityItem item in m_ItemMap.m_Items) 
				{
					if (item.m_Object  is NNode)
						item.RestoreObject(doc.m_arrNodes);
					else if (item.m_Object  is NLink)
						item.RestoreObject(doc.m_arrLinks);
				}
				int nZOrder0 = (int) restoredZOrderList.GetKey(0);
				for (int i = 0; i < restoredZOrderList.Count; i++)
					((NZOrderVisualObject) restoredZOrderList.GetByIndex(i)).ZOrder = ((int) restoredZOrderList.GetKey(i) - nZOrder0);

				TranslateEntity(doc, translateSize);
				doc.m_arrLinks.m_BridgeController.UpdateTotal();	 
				doc.m_Selection.DeselectAll(VisualObjectMask.All);
				doc.m_Selection.SelectVisualObjects(m_ItemMap.GetEntityObjects());
				doc.m_Manager.Refresh();
				m_ItemMap.Clear();
			}
			catch(Exception) 
			{
				doc.m_History.RollbackBatch();
				doResult = false;		
			}
			doc.m_History.EndBatch();
			return doResult;
		}

		/// <summary>
		/// Save the selection entity.
		/// </summary>
		/// <param name="doc">The NDocument object which contains the entity will be stored.</param>
		/// <returns>A bool value.</returns>
		public bool StoreSelectionEntity(NDocument doc)
		{
			m_ItemMap.Clear();
			ArrayList nodeList = doc.m_Selection.GetSelected(VisualObjectMask.Node);
			if (nodeList.Count != 0) 
			{
				foreach (NNode node in nodeList)
					m_ItemMap.AddNode(node);
			}
			ArrayList lineList = doc.m_Selection.GetSelected(VisualObjectMask.Link);
			if (lineList.Count != 0) 
			{
				foreach (NLink link in lineList)
					m_ItemMap.AddLink(link);
			}
			m_ItemMap.UpdateEntityGuids();
			m_SourceDocUID = doc.m_UID;
			return !m_ItemMap.IsEmpty();
		}

		/// <summary>
		/// Save the entity.
		/// </summary>
		/// <param name="doc">The NDocument object which contains the entity will be stored.</param>
		/// <returns>A bool value.</returns>
		public bool StoreEntity(NDocument doc)
		{
			m_ItemMap.Clear();
			foreach (NNode node in doc.m_arrNodes)
				m_ItemMap.AddNode(node);
			foreach (NLink link in doc.m_arrLinks)
				m_ItemMap.AddLink(link);
			m_ItemMap.UpdateEntityGuids();
			m_SourceDocUID = doc.m_UID;
			return !m_ItemMap.IsEmpty();
		}
		/// <summary>
		/// Return the union of the bounds of all stored objects.
		/// </summary>
		/// <returns>A RectangleF object.</returns>
		public RectangleF GetBounds() 
		{
			RectangleF rect = RectangleF.Empty;
			foreach (NDocumentEntityItem item in m_ItemMap.m_Items) 
			{
				if (rect.IsEmpty)
					rect = item.m_Object.Bounds;
				else
					rect = RectangleF.Union(rect, item.m_Object.Bounds);
			}
			return rect;
		}

		/// <summary>
		/// Save the state into a string.
		/// </summary>
		/// <returns>Saved string.</returns>
		internal string SaveStateToString()  
		{
			string result = "";
			try 
			{
				MemoryStream mStream = new MemoryStream();
				IFormatter encoder = new BinaryFormatter();
				encoder.Serialize(mStream, m_ItemMap);
				encoder.Serialize(mStream, m_SourceDocUID);
				byte[] buffer = mStream.ToArray();

				StringWriter w = new StringWriter();
				XmlTextWriter textWriter = new XmlTextWriter(w);
				textWriter.WriteStartElement("State");
				textWriter.WriteStartElement("StateSize");
				textWriter.WriteString(buffer.Length.ToString());
				textWriter.WriteEndElement();
				textWriter.WriteStartElement("BinaryState");
				textWriter.WriteBinHex(buffer, 0, buffer.Length);
				textWriter.WriteEndElement();
				textWriter.WriteEndElement();
				result = w.GetStringBuilder().ToString();
			} 
			catch (Exception) 
			{
				return "";
			}
			return  result;   
		}


		/// <summary>
		/// Load the state of the instance from a string.
		/// </summary>
		/// <param name="source">The string.</param>
		internal void LoadStateFromString(string source) 
		{
			try 
			{
				XmlTextReader reader = new XmlTextReader(new StringReader(source));	
				reader.DtdProcessing = DtdProcessing.Prohibit;
				reader.XmlResolver = null;
				while (reader.Read())
				{
					if ("StateSize"==reader.Name)
						break;
				}
					
				int size = int.Parse(reader.ReadString());

				byte[] buffer = new Byte[size];
				reader.Read();
				reader.ReadBinHex(buffer,0,size);
					
				MemoryStream m = new MemoryStream();
				m.Write(buffer, 0, size);
				m.Seek(0, SeekOrigin.Begin);
					
				IFormatter decoder = new BinaryFormatter();
				decoder.Binder = new NDocumentState.MySeBinder();
				m_ItemMap = (NDocumentEntityItemMap)decoder.Deserialize(m);
				m_SourceDocUID = (Guid) decoder.Deserialize(m);
			}
			catch (Exception) 
			{
				m_ItemMap = new NDocumentEntityItemMap();
			}
		}


		/// <summary>
		/// Translate the entity.
		/// </summary>
		/// <param name="doc">The NDocument object where the entity to translate.</param>
		/// <param name="translateSize">The translation size.</param>
		internal void TranslateEntity (NDocument doc,SizeF translateSize) 
		{
			if (translateSize.IsEmpty)
				return;
			NMVTranslateInfo info = new NMVTranslateInfo();
			info.m_dx = translateSize.Width;
			info.m_dy = translateSize.Height;
			info.m_matrix.Translate(translateSize.Width, translateSize.Height);
						
			SizeF viewSize = doc.m_Mapper.Model2View(translateSize);
			info.m_dxView = viewSize.Width;
			info.m_dyView = viewSize.Height;				
			info.m_matrixView.Translate(info.m_dxView, info.m_dyView);				
			foreach (NDocumentEntityItem item in m_ItemMap.m_Items)
				item.Translate(info);
		}

		internal NDocumentEntityItemMap m_ItemMap;
		internal Guid m_SourceDocUID;
	}
}
