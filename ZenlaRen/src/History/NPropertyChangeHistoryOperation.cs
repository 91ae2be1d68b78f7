using System.Windows.Forms;

using ZenlaRen.Utility;

namespace ZenlaRen.History
{
/// <summary>
/// NPropertyChangeOperation contains all requried information for undo and redo
/// property field changes of objects that implement INHistoryTarget,
/// as part of NHistory.
/// 
/// Unlike the NFieldChangeHistoryOperation, it will call the OnFieldChange method
/// on the target with field and category information, allowing, for example, a Diagram
/// to forward only the required modification events to it's diagram items.
/// </summary>
internal class NPropertyChangeHistoryOperation : NFieldChangeHistoryOperation
{
	/// <summary>
	/// Passed back to OnFieldChange on undo and redo, so the target can limit which dependents it
	/// refreshes.
	/// </summary>
	internal FieldCategoryMask m_FieldCategory;

	public NPropertyChangeHistoryOperation( INHistoryTarget target, string fieldName, FieldCategoryMask fieldCategory ) : base(target, fieldName)
	{
		m_FieldCategory = fieldCategory;
	}

	public override void ToTreeNode( TreeNode parent, NHistoryOperationContext context )
	{
		TreeNode mynode = new TreeNode(NHistory.s_sPropertyField + m_FieldName + NHistory.s_sValue + System.Convert.ToString(m_FieldValue) + NHistory.s_sCategory + m_FieldCategory);
		context.UpdateNode(mynode);

		parent.Nodes.Add(mynode);
	}

	public override string GetDescription()
	{
		return NHistory.s_sProperty + NSystem.RemoveConvention(m_FieldName) + NHistory.s_sChange;
	}

	/// <summary>
	/// The value is swapped first, so the target sees the restored value when it is notified, and
	/// only if the context allows notifications.
	/// </summary>
	internal override void Execute( NHistoryOperationContext context )
	{
		base.Execute( context );

		if( context.m_bUpdateTarget )
		{
			INHistoryTarget target = context.m_objectPool.ResolveTarget(m_Type, m_ID);
			target.OnFieldChange(m_FieldName, m_FieldCategory);
		}
	}
}

internal class NNestedPropertyChangeHistoryOperation : NNestedFieldChangeHistoryOperation
{
	public NNestedPropertyChangeHistoryOperation( INHistoryTarget target, string[] nestedObjectPath, string fieldName ) : base(target, nestedObjectPath, fieldName)
	{
	}

	public override void ToTreeNode(TreeNode parent, NHistoryOperationContext context)
	{
		TreeNode mynode = new TreeNode(NHistory.s_sNestedProperty + NHistory.s_sField + m_FieldName + NHistory.s_sValue + System.Convert.ToString(m_FieldValue));
		context.UpdateNode(mynode);

		parent.Nodes.Add(mynode);
	}

	public override string GetDescription()
	{
		return NHistory.s_sProperty + NSystem.RemoveConvention(m_FieldName) + NHistory.s_sChange;
	}

	/// <summary>
	/// The nested value is replaced before OnNestedFieldChange runs, so handlers read the restored
	/// data.
	/// </summary>
	internal override void Execute(NHistoryOperationContext context)
	{
		base.Execute(context);

		if( context.m_bUpdateTarget )
		{
			INHistoryTarget target = context.m_objectPool.ResolveTarget(m_Type, m_ID);
			target.OnNestedFieldChange(m_FieldName, m_NestedObjectPath);
		}
	}
}

}
