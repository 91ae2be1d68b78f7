/*
 * Defines the base operation, whose virtual members do nothing by default, and the context passed
 * through Undo, Redo and ToTreeNode. The context carries the object pool used to resolve targets
 * and a flag saying whether operations should notify their targets. Because it is a struct it is
 * copied on each call, so a batch that clears the flag in OverrideContext affects only the
 * operations below it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZenlaRen.History
{
/// <summary>
/// Summary description for NHistoryOperation.
/// </summary>
internal struct NHistoryOperationContext : ICloneable
{
	public bool m_bUpdateTarget;

	public INHistoryGUIDPool m_objectPool;

	public NHistoryOperationContext( bool bUpdateTarget, INHistoryGUIDPool objectPool )
	{
		m_bUpdateTarget = bUpdateTarget;
		m_objectPool = objectPool;
	}

	public object Clone()
	{
		NHistoryOperationContext newcontext = new NHistoryOperationContext();

		newcontext.m_bUpdateTarget = m_bUpdateTarget;
		newcontext.m_objectPool = m_objectPool;

		return newcontext;
	}

	public void UpdateNode( TreeNode node )
	{
		if( m_bUpdateTarget )
			node.ForeColor = Color.Red;
	}
}

//
// this is a template class, and to be overridden,
// by concrete history classes
//
internal class NHistoryOperation
{
	public virtual void Undo( NHistoryOperationContext context )
	{
	}

	public virtual void Redo( NHistoryOperationContext context )
	{
	}

	public virtual NHistoryOperationContext OverrideContext( NHistoryOperationContext context )
	{
		return context;
	}

	public virtual void ToTreeNode( TreeNode parent, NHistoryOperationContext context )
	{
	}

	public virtual string GetDescription()
	{ 
		return "";
	}
}

}
