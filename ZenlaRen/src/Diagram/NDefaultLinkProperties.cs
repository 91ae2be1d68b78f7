namespace ZenlaRen.Diagram
{
	using System;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.ComponentModel;
	using ZenlaRen.History;
	using ZenlaRen.Standard;
	using ZenlaRen.Utility;

	/// <summary>
	/// Gives you access to the default visual properties of links and the
	/// flags for applying specific properties
	/// </summary>
	[Serializable]
	public abstract class NDefaultLinkProperties : NDefaultVisualObjectProperties
	{
		/// <SUMMARY>
		/// Represents the default connector properties of link from connectors
		/// </SUMMARY>
		/// Default value:
		/// <TABLE DIR="LTR">
		/// <TR>
		/// <TD>Style</TD>
		/// <TD>ConnectorStyle.Circle</TD>
		/// </TR>
		/// </TABLE>
		internal NDefaultConnectorProperties m_FromConnector;

		/// <SUMMARY>
		/// Represents the default connector properties of link to connectors.
		/// </SUMMARY>
		/// Default value:
		/// <TABLE DIR="LTR">
		/// <TR>
		/// <TD>Style</TD>
		/// <TD>ConnectorStyle.Arrow</TD>
		/// </TR>
		/// </TABLE>
		internal NDefaultConnectorProperties m_ToConnector;

		/// <SUMMARY>
		/// Specifies that the child nodes of a rigid multi-point link are rigid too.
		/// </SUMMARY>
		/// Default value: false
		internal bool m_bRigid;

		// Apply flags

		internal bool m_bApplyFromConnector;
		/// <summary>
		/// Each apply flag gates one setting in Apply. A setting whose flag is false is left as it
		/// is on the target link, even though its value here is still kept and edited.
		/// </summary>
		internal bool m_bApplyToConnector;
		internal bool m_bApplyRigid;

		#region Public members

		/// <SUMMARY>
		/// Creates a NDefaultLinkProperties instance
		/// </SUMMARY>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NDefaultLinkProperties()
		{
			// The parameterless constructor creates connectors with no owning document. Apply and
			// Reset read m_Document, so an instance made this way depends on the base class or a
			// later step to supply one.
			m_FromConnector = new NDefaultConnectorProperties();
			m_ToConnector = new NDefaultConnectorProperties();
		}

		/// <SUMMARY>
		/// Creates a NDefaultLinkProperties instance
		/// </SUMMARY>
		/// <PARAM name="doc">The NDocument instance which is the owner of this NDefaultLinkProperties object.</PARAM>
		public NDefaultLinkProperties(NDocument doc) : base(doc)
		{
			// Both connectors are bound to the same document as this object, so their own Apply
			// calls record into the same history batch.
			m_FromConnector = new NDefaultConnectorProperties(doc);
			m_ToConnector = new NDefaultConnectorProperties(doc);
		}

		/// <summary>
		/// Gives you access to the properties applied to the link FromConnector.
		/// </summary>
		[Category("Properties")]
		[Description("Gives you access to the properties applied on the link FROM connector")]
		public NDefaultConnectorProperties FromConnector
		{
			get
			{
				return m_FromConnector;
			}
			set
			{
				m_FromConnector = value;
				// A replacement connector is re-pointed at this object's parent. Otherwise it
				// would keep the back-references of whatever owned it before.
				m_FromConnector.UpdateBackpointers(m_Parent);
			}
		}

		/// <summary>
		/// Gives you access to the properties applied to the link ToConnector.
		/// </summary>
		[Category("Properties")]
		[Description("Gives you access to the properties applied on the link TO connector")]
		public NDefaultConnectorProperties ToConnector
		{
			get
			{
				return m_ToConnector;
			}
			set
			{
				m_ToConnector = value;
				// This has the same rule as FromConnector: the new connector must be re-pointed at
				// m_Parent before it is used.
				m_ToConnector.UpdateBackpointers(m_Parent);
			}
		}

		/// <SUMMARY>
		/// Specifies that the child nodes of a rigid multi-point link are rigid too.
		/// </SUMMARY>
		[Category("Properties")]
		[Description("Specifies whether child nodes should be translated when this node is translated trough visual interface")]
		[DefaultValue(false)]
		public bool Rigid
		{
			get{return m_bRigid;}
			set{m_bRigid = value;}
		}

		/// <SUMMARY>
		/// Specifies whether the FromConnector property should be applied.
		/// </SUMMARY>
		[Category("Apply flags")]
		[Description("Specifies whether the FromConnector property should be applied")]
		[DefaultValue(true)]
		public bool ApplyFromConnector
		{
			get{return m_bApplyFromConnector;}
			set{m_bApplyFromConnector = value;}
		}

		/// <SUMMARY>
		/// Specifies whether the ToConnector property should be applied.
		/// </SUMMARY>
		[Category("Apply flags")]
		[Description("Specifies whether the ToConnector property should be applied")]
		[DefaultValue(true)]
		public bool ApplyToConnector
		{
			get{return m_bApplyToConnector;}
			set{m_bApplyToConnector = value;}
		}

		/// <SUMMARY>
		/// Specifies whether the Rigid property should be applied.
		/// </SUMMARY>
		[Category("Apply flags")]
		[Description("Specifies whether the Rigid property should be applied")]
		[DefaultValue(true)]
		public bool ApplyRigid
		{
			get{return m_bApplyRigid;}
			set{m_bApplyRigid = value;}
		}

		/// <SUMMARY>
		/// Creates a new object with the same properties.
		/// </SUMMARY>
		/// <RETURNS>
		/// The NDefaultLinkProperties object created
		/// </RETURNS>
		public object Clone()
		{
                	// The replicator copies the object graph by reflection, so the connector
                	// objects are copied rather than shared. The cast only narrows the static
                	// type.
                	object obj = new NReflectorReplicator().Replicate(this);
                	return (NDefaultLinkProperties)obj;
		}

		/// <summary>
		/// Resets all properties to their initial value.
		/// </summary>
		public override void Reset()
		{
			// The base class is reset first, so that the link defaults below win over anything the
			// base class sets. Each connector's Reset is followed by a Style override, which makes
			// the "from" end a circle and the "to" end an arrow.
			base.Reset ();
			// Default link properties
			m_bRigid = false;
			m_FromConnector.Reset();
			m_FromConnector.Style = ConnectorStyle.Circle;
			m_ToConnector.Reset();
			m_ToConnector.Style = ConnectorStyle.Arrow;
		}

		/// <summary>
		/// Applies this property over the visual object passed as a parameter.
		/// </summary>
		/// <param name="visualObject">The visual object over which to apply this property.</param>
		public override void Apply(NVisualObject visualObject)
		{
			// Objects that are not links are ignored silently, so callers may pass a mixed
			// selection. The shape override throws instead.
			if (!(visualObject is NLink))
			{
				return;
			}

			// Every change from here to EndBatch, including the base properties and both connector
			// applies, is recorded as one undo step. An exception before EndBatch would leave the
			// batch open.
			m_Document.m_History.StartSingleTargetBatch(visualObject, NDocumentHistory.s_sLinkProperties); // store undo information
			base.Apply (visualObject);

			NLink link = visualObject as NLink;

			if (m_bApplyFromConnector == true)
			{
				m_FromConnector.Apply(link.GetFromConnector());
			}

			if (m_bApplyToConnector == true)
			{
				m_ToConnector.Apply(link.GetToConnector());
			}

			if (m_bApplyRigid == true)
			{
				link.Rigid = m_bRigid;
			}

			m_Document.m_History.EndBatch(); // store undo information

			// The cascade update runs after the batch is closed, so that follow-on layout changes
			// are not part of this undo step.
			link.StartCascadeUpdate();
		}

		/// <SUMMARY>
		/// Sets all the Apply flags to true.
		/// </SUMMARY>
		public override void ApplyAll()
		{
			base.ApplyAll ();

			m_bApplyFromConnector = true;
			m_bApplyToConnector = true;
			m_bApplyRigid = true;
		}

		/// <SUMMARY>
		/// Sets all the Apply flags to false.
		/// </SUMMARY>
		public override void ApplyNone()
		{
			base.ApplyNone ();

			m_bApplyFromConnector = false;
			m_bApplyToConnector = false;
			m_bApplyRigid = false;
		}

		#endregion

		/// <summary>
		/// Both connectors are converted before the base class, so nested sizes and this object's
		/// own unit state change in the same call.
		/// </summary>
		internal override void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
			m_FromConnector.OnMeasurementUnitChanged(conv);
			m_ToConnector.OnMeasurementUnitChanged(conv);
			base.OnMeasurementUnitChanged(conv);
		}
	}
}
