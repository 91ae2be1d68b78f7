/*
 * Holds the options for SVG output: whether to add a header, embed images, enable interactivity,
 * an embedded script string, the description used for embedded images, and a free-form attribute
 * table. The three flags serialize as XML attributes. The Hashtable is hidden from XmlSerializer
 * and serializes instead through AttributesKeyValuePairs, which rebuilds an array or a table on
 * every get or set. Clone returns whatever NReflectorReplicator produces for this instance.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using ZenlaRen.Utility;

namespace ZenlaRen.GraphicsCore
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class NSVGRenderSettings : ICloneable
	{
		protected bool m_bEmbedImagesInSVG;
		protected bool m_bAddSVGHeader;
		protected bool m_bEnableInteractivity;
		protected NImageDescription m_EmbeddedImageDescription;
		protected string m_EmbeddedScript;
		/// <summary>Our internal store for attributes presented as a hashtable to support fast lookup and retrieval.</summary>
		protected Hashtable m_Attributes;

		/// <summary>指定 SVG 图片为 XML 的默认 Tag。</summary>
		protected static string c_sEmbedImagesInSVG;
		/// <summary>制定 SVG 图片为 XML 的默认 Header.</summary>
		protected static string c_sAddSVGHeader;
		protected static string c_sEnableInteractivity;
		protected static string c_sEmbeddedImageDescription;
		protected static string c_sEmbeddedScript;
		protected static string c_sAttributes;

		/// <summary>
		/// The header is on and both interactivity and image embedding are off. Embedded images
		/// default to a PNG description, and the attribute table starts as null, so nothing is
		/// written for it until one is assigned.
		/// </summary>
		public NSVGRenderSettings()
		{
			m_bAddSVGHeader = true;
			m_bEnableInteractivity = false;
			m_bEmbedImagesInSVG = false;
			m_EmbeddedImageDescription = new NPNGDescription();
			m_Attributes = null;
		}

		[XmlAttribute]
		public bool EmbedImagesInSVG
		{
			get{return m_bEmbedImagesInSVG;}
			set{m_bEmbedImagesInSVG = value;}
		}

		/// <summary>返回 <see cref = "ZenlaRen.GraphicsCore.NImageDescription">图像描述</see> 对象。</summary>
		public NImageDescription EmbeddedImageDescription
		{
			get{return m_EmbeddedImageDescription;}
			set{m_EmbeddedImageDescription = value;}
		}

		/// <summary>获取或设置是否初始化 SVG XML 默认 Tag.</summary>
		/// <value>添加 SVG 图片为 XML 的默认 Header. 如 <c>true</c>, 添加 SVG Header. <c>false</c>, 不添加。</value>
		[XmlAttribute]
		public bool AddSVGHeader
		{
			get{return m_bAddSVGHeader;}
			set{m_bAddSVGHeader = value;}
		}

		[XmlAttribute]
		public bool EnableInteractivity
		{
			get{return m_bEnableInteractivity;}
			set{m_bEnableInteractivity = value;}
		}

		public string EmbeddedScript
		{
			get{return m_EmbeddedScript;}
			set{m_EmbeddedScript = value;}
		}

		[XmlIgnore]
		public Hashtable Attributes
		{
			get{return m_Attributes;}
			set{m_Attributes = value;}
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		[XmlElement( "Attributes", Type = typeof( ZenlaRen.Utility.NKeyValuePair ) )]
		public NKeyValuePair[] AttributesKeyValuePairs
		{
			get
			{
				if( m_Attributes == null )
					return null;

				// The array is sized to Count and filled in the Hashtable's enumeration order,
				// which need not match insertion order. Keys and values are turned into strings,
				// so a table holding non-string objects comes back as strings after a
				// serialization round trip.
				NKeyValuePair[] s = new NKeyValuePair[m_Attributes.Count];
				int i = 0;
				foreach( object key in m_Attributes.Keys )
				{
					s[i].Key = key.ToString();
					s[i].Value = m_Attributes[key].ToString();
					i++;
				}

				return s;
			}
			set
			{
				// A null or empty array gives a null table rather than an empty one, matching what
				// the getter returns for no attributes. Hashtable.Add throws ArgumentException on
				// a repeated key, so an array with duplicate keys fails here.
				if( value == null || value.Length == 0 )
				{
					m_Attributes = null;
					return;
				}

				m_Attributes = new Hashtable();
				for( int i = 0; i < value.Length; i++ )
					m_Attributes.Add( value[i].Key, value[i].Value );
			}
		}
		
		/// <summary>Clone</summary>
		/// <returns>
		///	<para><see cref="ZenlaRen.GraphicsCore.NSVGRenderSettings">NSVGRenderSettings</see>.</para>
		/// </returns>
		public object Clone()
		{
			// The cast only checks that the replicator returned this type; the result is still
			// passed back as object for ICloneable.
			return (NSVGRenderSettings)new NReflectorReplicator().Replicate( this );
		}
	}
}
