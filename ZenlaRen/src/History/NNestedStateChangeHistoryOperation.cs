using System;
using System.Windows.Forms;
using ZenlaRen;
using ZenlaRen.Utility;

namespace ZenlaRen.History
{
	/// <summary>
	/// History operation for save a copy of an object being nest in another object
	/// , and restore / save when undo / undo it
	/// </summary>
	internal class NNestedStateChangeHistoryOperation : NHistoryOperation
	{
		/// <summary>
		/// Target ID
		/// </summary>
		public Guid m_ID;

		/// <summary>
		/// Target Type
		/// </summary>
		public Type m_Type;

		/// <summary>
		/// Target State copy
		/// </summary>
		public object m_State;

		/// <summary>
		/// Object path to nested object
		/// </summary>
		internal string[] m_NestedObjectPath;

		/// <summary>
		/// Constructor to save a copy of target
		/// </summary>
		/// <param name="target">changing target</param>
		/// <param name="nestedObjectPath">object path to nested object</param>
		public NNestedStateChangeHistoryOperation (INHistoryTarget target, String[] nestedObjectPath)
		{
			m_ID = target.GetGUID ();
			m_Type = target.GetType ();
			// The path is copied so that later changes to the caller's array do not alter this
			// operation.
			m_NestedObjectPath = (string[])nestedObjectPath.Clone ();
			// The path is walked from the target, and only the nested object's state is kept, not
			// the whole target.
			object oNested = NReflectorReplicator.GetNestedObject (target, m_NestedObjectPath);
			m_State = GetTargetState (oNested);
		}

		#region Operator methods
		/// <summary>
		/// Get represent string
		/// </summary>
		/// <returns>represent string</returns>
		public override string ToString ()
		{
			return NHistory.s_sStateTarget + m_Type.ToString ();
		}

		/// <summary>
		/// The description puts the type first and has no ID, unlike the tree node label.
		/// </summary>
		public override string GetDescription()
		{
			return m_Type.ToString () + NHistory.s_sState;
		}

		/// <summary>
		/// Undo saved state
		/// </summary>
		/// <param name="context">operation context</param>
		public override void Undo (NHistoryOperationContext context)
		{
			Execute (context);
		}

		/// <summary>
		/// Redo saved state
		/// </summary>
		/// <param name="context">operation context</param>
		public override void Redo (NHistoryOperationContext context)
		{
			Execute (context);
		}

		/// <summary>
		/// Build a tree node to represent this operation
		/// </summary>
		/// <param name="parent">parent node to build</param>
		/// <param name="context">History operation context</param>
		public override void ToTreeNode(TreeNode parent, NHistoryOperationContext context)
		{
			TreeNode nodeThis = new TreeNode (NHistory.s_sStateTarget + m_Type.ToString () + NHistory.s_sTargerID + m_ID.ToString ());
			context.UpdateNode (nodeThis);
			parent.Nodes.Add (nodeThis);
		}
		#endregion

		#region Internal methods
		/// <summary>
		/// Execute this operation, save old state of target, and restore target state as saved.
		/// </summary>
		/// <param name="context">operation context</param>
		internal void Execute (NHistoryOperationContext context)
		{
			INHistoryTarget target = context.m_objectPool.ResolveTarget (m_Type, m_ID);
			// The nested object is found again from the path on each call, so it is the one the
			// target holds now.
			object oNested = NReflectorReplicator.GetNestedObject (target, m_NestedObjectPath);
			// The nested object's state must be read before the saved one is written over it, so
			// Undo and Redo can keep swapping.
			object tempState = GetTargetState (oNested);
			SetTargetState (oNested, m_State);
			m_State = tempState;
			if (context.m_bUpdateTarget)
			{
                // The path tells the target which nested part changed, and this is only reported
                // when the context asks for updates.
                target.OnNestedStateChange (m_NestedObjectPath);
			}
		}

		/// <summary>
		/// Set target state as state specified
		/// </summary>
		/// <param name="target">changing target</param>
		/// <param name="state">object to provide target state</param>
		internal void SetTargetState (object target, object state)
		{
			NReflectorReplicator replicator = new NReflectorReplicator ();
			replicator.CopyFields (state, target);
		}
		/// <summary>
		/// Get changing target state
		/// </summary>
		/// <param name="target">changing target</param>
		/// <returns>state object for target</returns>
		internal object GetTargetState (object target)
		{
			// Only ICloneable objects get a separate snapshot; otherwise the nested object itself
			// is kept as the state.
			if (target is ICloneable)
				return ((ICloneable)target).Clone ();
			else
				return target;
		}
		#endregion
	}
}
