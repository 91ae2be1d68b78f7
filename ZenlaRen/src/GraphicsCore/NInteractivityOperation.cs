/*
 * Defines the abstract base for chart interactivity operations. Every input hook (mouse, key,
 * character, render) is a virtual method that does nothing or returns false, so a subclass
 * overrides only the events it handles. The owning collection calls these hooks in list order and
 * reads m_bActive to skip disabled operations during mouse routing. The rebinding methods keep
 * m_Parent in step with the owner, and two of them also pass this object to NReflectorReplicator.
 */
using System;
using System.ComponentModel;
using ZenlaRen.Utility;

namespace ZenlaRen.GraphicsCore
{
	[Serializable]
	abstract public class NInteractivityOperation : ICloneable, IDisposable, INRebindable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool		m_bActive;

		/// <summary>
		/// Not serialized, so after deserialization it stays null until UpdateBackpointers or
		/// SetParent assigns it again.
		/// </summary>
		[NonSerialized, EditorBrowsable(EditorBrowsableState.Never)]
		public INRebindableParent m_Parent;

		public NInteractivityOperation()
		{
			m_bActive = true;
		}

		/// <summary>
		/// MemberwiseClone is shallow, so the clone shares m_Parent and every other reference field
		/// with the original.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}

		public virtual void Dispose()
		{
		}

		#region INRebindable Members
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void UpdateBackpointers(INRebindableParent parent)
		{
			m_Parent = parent;
			// m_Parent is set before the replicator is called, which then receives this object and
			// the same parent.
			new NReflectorReplicator().UpdateBackpointers(this,parent);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_Parent = null;
			new NReflectorReplicator().ClearBackpointers(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void CreateNonSerializedObjects()
		{
			new NReflectorReplicator().CreateNonSerializedObjects(this);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual INRebindableParent GetParent()
		{
			return m_Parent;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetParent(INRebindableParent parent)
		{
			m_Parent = parent;
		}
		#endregion


		[Category("General"), 
		Description("Indicates whether the interactivity operation is active."),DefaultValue(true)
		]
		public bool Active
		{
			get
			{
				return m_bActive ;
			}
			set
			{
				m_bActive = value ;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public	virtual		void Render(NGraphicsDeviceBase device)
		{
			return;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnMouseAction(
			ref NEventDescription eventDescription,
			ref bool			  relayToParent
			)
		{
			return;
		}

		/// <summary>
		/// Returning true makes the collection hit-test the mouse position and fill
		/// m_EventSinkDescription before OnMouseAction runs.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool RequiresObjectSink(
			ref NEventDescription eventDescription)
		{
			return false;
		}

		// Tells whether no other operation can be simulusly excecuted
		// with this one (f.e.: drag and drop)
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool IsExclusive(
			ref NEventDescription eventDescription)
		{
			// In the collection's first pass, a true result makes this operation the only one that
			// receives the mouse event.
			return false;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public	virtual		bool ProcessKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			// A true result stops the collection from passing the key to the operations after this
			// one.
			return false;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public	virtual		bool ProcessKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			return false;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public	virtual		bool IsInputChar(char charCode)
		{
			return false;
		}
	}
}
