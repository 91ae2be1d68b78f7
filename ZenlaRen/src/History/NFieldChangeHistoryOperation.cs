/*
 * Records one field's value on a history target, either directly on the target or on an object
 * reached through a path of nested fields, so the change can be undone and redone. Each operation
 * keeps the target's GUID and type rather than a reference, and resolves the live object through
 * the context's object pool each time it runs. The value is captured when the operation is built.
 * Undo and Redo both run Execute, which writes the stored value and keeps whatever
 * ReplaceFieldValue returns for the next call, so the same operation alternates without tracking
 * direction.
 */
using System;
using System.Windows.Forms;

using ZenlaRen.Utility;

namespace ZenlaRen.History
{
/// <summary>
/// NFieldChangeOperation contains all requried information for undo and redo
/// private field changes of objects that implement INHistoryTarget,
/// as part of NHistory.
/// </summary>
internal class NFieldChangeHistoryOperation : NHistoryOperation
{
	internal Guid m_ID;
	internal Type m_Type;
	internal string m_FieldName;
	internal object m_FieldValue;

	public NFieldChangeHistoryOperation( INHistoryTarget target, string fieldName)
	{
		m_ID = target.GetGUID();
		m_Type = target.GetType();
		m_FieldName = fieldName;
		m_FieldValue = NReflectorReplicator.GetFieldValueCopy(target, fieldName);
	}

	public override string GetDescription()
	{
		return NHistory.s_sProperty + NSystem.RemoveConvention(m_FieldName) + NHistory.s_sChange;
	}

	public override void Undo( NHistoryOperationContext context )
	{
		Execute(context);
	}

	public override void Redo( NHistoryOperationContext context )
	{
		Execute(context);
	}

	public override void ToTreeNode( TreeNode parent, NHistoryOperationContext context )
	{
		TreeNode mynode = new TreeNode(NHistory.s_sFieldChangeField + m_FieldName + NHistory.s_sValue + Convert.ToString(m_FieldValue));
		context.UpdateNode(mynode);

		parent.Nodes.Add(mynode);
	}

	internal virtual void Execute( NHistoryOperationContext context )
	{
		INHistoryTarget target = context.m_objectPool.ResolveTarget(m_Type, m_ID);
		m_FieldValue = NReflectorReplicator.ReplaceFieldValue(target, m_FieldName, m_FieldValue);
	}
}

//
// This class can update data that is in a nested field, inside
// the target
//
internal class NNestedFieldChangeHistoryOperation : NHistoryOperation
{
	internal Guid m_ID;
	internal Type m_Type;
	internal string m_FieldName;
	internal string[] m_NestedObjectPath;
	internal object m_FieldValue;

	public NNestedFieldChangeHistoryOperation( INHistoryTarget target, string[] nestedObjectPath, string fieldName )
	{
		m_ID = target.GetGUID();
		m_Type = target.GetType();
		// The path is cloned so later edits to the caller's array do not alter the recorded path.
		m_NestedObjectPath = (string[])nestedObjectPath.Clone();
		m_FieldName = fieldName;
		object nestedobject = NReflectorReplicator.GetNestedObject(target, m_NestedObjectPath);
		m_FieldValue = NReflectorReplicator.GetFieldValueCopy(nestedobject, fieldName);
	}

	public override string GetDescription()
	{
		return NHistory.s_sProperty + NSystem.RemoveConvention(m_FieldName) + NHistory.s_sChange;
	}

	public override void Undo( NHistoryOperationContext context )
	{
		Execute(context);
	}

	public override void Redo( NHistoryOperationContext context )
	{
		Execute(context);
	}

	public override void ToTreeNode( TreeNode parent, NHistoryOperationContext context )
	{
		TreeNode mynode = new TreeNode(NHistory.s_sNestedField + m_FieldName + NHistory.s_sValue + Convert.ToString(m_FieldValue));
		context.UpdateNode(mynode);

		parent.Nodes.Add(mynode);
	}

	internal virtual void Execute( NHistoryOperationContext context )
	{
		INHistoryTarget target = context.m_objectPool.ResolveTarget(m_Type, m_ID);
		// The nested object is looked up again on each run rather than cached, so it is reached
		// through the target's current field values.
		object nestedobject = NReflectorReplicator.GetNestedObject(target, m_NestedObjectPath);
		m_FieldValue = NReflectorReplicator.ReplaceFieldValue(nestedobject, m_FieldName, m_FieldValue);
	}
}

}
