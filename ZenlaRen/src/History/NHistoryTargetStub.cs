/*
 * Helper objects that let a history target change its own fields, or fields of an object nested
 * inside it, while recording the change in NHistory. UpdateField first records the operation,
 * which copies the current value, then writes the new value by reflection and notifies the target;
 * the recording must come before the write. The holder keeps the nested path across serialization
 * and rebuilds its stub with RecreateStub, because the stub itself is not serialized.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using ZenlaRen.Utility;

namespace ZenlaRen.History
{
/// <summary>
/// Summary description for NHistoryTargetStub.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class NHistoryTargetStub
{
	public NHistory m_History;
	public INHistoryGUIDPool m_GuidPool;
	public INHistoryTarget m_Target;

	public NHistoryTargetStub( NHistory history, INHistoryGUIDPool guidPool, INHistoryTarget target )
	{
		m_History = history;
		m_GuidPool = guidPool;
		m_Target = target;
	}

	/// <summary>
	/// Compares by value, so setting an equal value records nothing and returns false.
	/// </summary>
	public virtual bool UpdateField( object oldValue, object newValue, string fieldName, FieldCategoryMask fieldCategory )
	{
		if( object.Equals(oldValue, newValue) )
			return false;

		// When the history is suspended nothing is recorded, but the field is still written and
		// the target notified.
		m_History.RecordPropertyChange(m_Target, fieldName, fieldCategory);
        
		Type type = m_Target.GetType();
		BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		// If no field of that name is found, GetField returns null and SetValue throws a
		// NullReferenceException.
		FieldInfo field = type.GetField( fieldName, flags );
		field.SetValue(m_Target, newValue);

		m_Target.OnFieldChange( fieldName, fieldCategory );

		return true;
	}
};

/// <summary>
/// This is essentially a NHistoryTargetStub, but handles nested structures.
/// Because the nested fields are now not direct members of the stub, this little class
/// is required.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
[Serializable()]
public class NNestedObjectHistoryStubHolder : ICloneable
{
	public string[] m_NestedObjectPath;

	[System.NonSerialized()]
	public NNestedObjectHistoryStub m_Stub;

	public NNestedObjectHistoryStubHolder()
	{
		m_NestedObjectPath = null;
		m_Stub = null;
	}

	public object Clone()
	{
		// The stub is not copied, so the clone reports IsStubValid false until RecreateStub is
		// called on it.
		return new NNestedObjectHistoryStubHolder() { m_NestedObjectPath = (m_NestedObjectPath == null ? null : (string[])m_NestedObjectPath.Clone()) };
	}

	public bool IsNestedObjectPathValid
	{
		get
		{
			if( m_NestedObjectPath == null )
				return false;

			if( m_NestedObjectPath.Length == 0 )
				return false;

			return true;
		}
	}

	public bool IsStubValid
	{
		get
		{
			return m_Stub != null;
		}
	}

	public void RecreateStub( INRebindableParent parent )
	{
		// The stub is bound only if the parent converts to an NHistory and the path is non-empty.
		// If the parent is not an INHistoryTarget, the as cast yields null and the stub stays
		// unbound.
		if( parent.CanConvertTo(typeof(NHistory)) && IsNestedObjectPathValid )
		{
			NHistory history = (NHistory)parent.ConvertTo(typeof(NHistory));

			m_Stub = new NNestedObjectHistoryStub(m_NestedObjectPath);
			m_Stub.BindToHistoryTarget(history, parent as INHistoryTarget);
		}
		else
			m_Stub = null;

	}
}

[EditorBrowsable(EditorBrowsableState.Never)]
public class NNestedObjectHistoryStub
{
	public NHistory m_History;
	public INHistoryTarget m_Target;
	public string[] m_NestedObjectPath;

	public NNestedObjectHistoryStub( NHistory history, INHistoryTarget target, string[] nestedObjectPath )
	{
		m_History = history;
		m_Target = target;
		m_NestedObjectPath = (string[])nestedObjectPath.Clone();
	}

	public NNestedObjectHistoryStub( string[] nestedObjectPath )
	{
		m_History = null;
		m_Target = null;
		m_NestedObjectPath = (string[])nestedObjectPath.Clone();
	}

	public bool IsBound
	{
		get { return m_History != null && m_Target != null; }
	}

	/// <summary>
	/// Requires BindToHistoryTarget or the three-argument constructor first; on an unbound stub the
	/// call through m_History throws.
	/// </summary>
	public virtual bool UpdateField( object oldValue, object newValue, string fieldName )
	{
		if( object.Equals(oldValue, newValue) )
			return false;

		m_History.RecordNestedPropertyChange(m_Target, m_NestedObjectPath, fieldName);

		object nestedobject = NReflectorReplicator.GetNestedObject( m_Target, m_NestedObjectPath );

		Type type = nestedobject.GetType();
		BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		FieldInfo field = type.GetField( fieldName, flags );
		field.SetValue(nestedobject, newValue);

		m_Target.OnNestedFieldChange( fieldName, m_NestedObjectPath );

		return true;
	}

	/// <summary>
	/// Records only: the caller makes the change afterwards and calls NotifyTarget itself.
	/// </summary>
	public virtual bool RecordField( string fieldName )
	{
		m_History.RecordNestedPropertyChange(m_Target, m_NestedObjectPath, fieldName);

		return true;
	}

	public virtual bool RecordState()
	{
		m_History.RecordNestedStateChange(m_Target, m_NestedObjectPath);

		return true;
	}

	public virtual void NotifyTarget()
	{
		m_Target.OnNestedStateChange(m_NestedObjectPath);
	}

	public virtual void BindToHistoryTarget( NHistory history, INHistoryTarget target )
	{
		m_History = history;
		m_Target = target;
	}	
};
}
