/*
 * Batches whose operations all concern one target, either directly or through a nested path. Their
 * OverrideContext clears the update flag, so the children are replayed without notifying the
 * target. After the whole batch has run, the batch itself sends one OnStateChange, or
 * OnNestedStateChange with the path, if the incoming context allowed notifications. For example,
 * three property changes in such a batch produce a single notification on Undo instead of three.
 */
using System;
using System.Windows.Forms;

using ZenlaRen.Utility;

namespace ZenlaRen.History
{
/// <summary>
/// Summary description for NSingleTargetBatchHistoryOperation.
/// </summary>
internal class NSingleTargetBatchHistoryOperation : NBatchHistoryOperation
{
	public Guid m_ID;
	public Type m_Type;

	public NSingleTargetBatchHistoryOperation(INHistoryTarget target, string sDesc) : base(sDesc)
	{
		m_ID = target.GetGUID();
		m_Type = target.GetType();
	}

	public override NHistoryOperationContext OverrideContext(NHistoryOperationContext context)
	{
		NHistoryOperationContext modifiedcontext = (NHistoryOperationContext)context.Clone();
		modifiedcontext.m_bUpdateTarget = false;

		return modifiedcontext;
	}

	public override void Undo(NHistoryOperationContext context)
	{
		NHistoryOperationContext unmodifiedcontext = OverrideContext(context);

		base.Undo(unmodifiedcontext);

		// The original context is checked, not the cleared copy, so a batch nested inside another
		// silencing batch stays quiet too.
		if( context.m_bUpdateTarget )
		{
			INHistoryTarget target = context.m_objectPool.ResolveTarget(m_Type, m_ID);
			target.OnStateChange();
		}
	}

	public override void Redo(NHistoryOperationContext context)
	{
		NHistoryOperationContext unmodifiedcontext = OverrideContext(context);

		base.Redo(unmodifiedcontext);

		if( context.m_bUpdateTarget )
		{
			INHistoryTarget target = context.m_objectPool.ResolveTarget(m_Type, m_ID);
			target.OnStateChange();
		}
	}

	public override void ToTreeNode( TreeNode parent, NHistoryOperationContext context )
	{
		TreeNode mynode = new TreeNode( NHistory.s_sSingleTargetBatch + m_sDescription );
		context.UpdateNode(mynode);

		// Children are drawn with the cleared flag, so only this node is highlighted.
		NHistoryOperationContext unmodifiedcontext = OverrideContext(context);

		foreach( NHistoryOperation op in m_Operations )
			op.ToTreeNode(mynode, unmodifiedcontext);

		parent.Nodes.Add(mynode);
	}
}

/// <summary>
/// Summary description for NSingleTargetNestedBatchHistoryOperation.
/// </summary>
internal class NSingleTargetNestedBatchHistoryOperation : NBatchHistoryOperation
{
	public Guid m_ID;
	public Type m_Type;
	public string[] m_NestedObjectPath;

	public NSingleTargetNestedBatchHistoryOperation(INHistoryTarget target, string[] nestedObjectPath, string sDesc) : base(sDesc)
	{
		m_ID = target.GetGUID();
		m_Type = target.GetType();
		// Cloned so the caller can reuse its array without changing the path used for
		// notifications.
		m_NestedObjectPath = (string[])nestedObjectPath.Clone();
	}

	public override NHistoryOperationContext OverrideContext(NHistoryOperationContext context)
	{
		NHistoryOperationContext modifiedcontext = (NHistoryOperationContext)context.Clone();
		modifiedcontext.m_bUpdateTarget = false;

		return modifiedcontext;
	}

	public override void Undo(NHistoryOperationContext context)
	{
		NHistoryOperationContext unmodifiedcontext = OverrideContext(context);

		// The base batch undoes the children in reverse order before the notification, so the
		// target sees its final restored state.
		base.Undo(unmodifiedcontext);

		if( context.m_bUpdateTarget )
		{
			INHistoryTarget target = context.m_objectPool.ResolveTarget(m_Type, m_ID);
			target.OnNestedStateChange(m_NestedObjectPath);
		}
	}

	public override void Redo(NHistoryOperationContext context)
	{
		NHistoryOperationContext unmodifiedcontext = OverrideContext(context);

		base.Redo(unmodifiedcontext);

		if( context.m_bUpdateTarget )
		{
			INHistoryTarget target = context.m_objectPool.ResolveTarget(m_Type, m_ID);
			target.OnNestedStateChange(m_NestedObjectPath);
		}
	}

	public override void ToTreeNode( TreeNode parent, NHistoryOperationContext context )
	{
		// Uses the same label prefix as the non-nested batch, so the two kinds look alike in the
		// tree.
		TreeNode mynode = new TreeNode( NHistory.s_sSingleTargetBatch + m_sDescription );
		context.UpdateNode(mynode);

		NHistoryOperationContext unmodifiedcontext = OverrideContext(context);

		foreach( NHistoryOperation op in m_Operations )
			op.ToTreeNode(mynode, unmodifiedcontext);

		parent.Nodes.Add(mynode);
	}
}



}
