/*
 * Keeps undo and redo history as stacks of operations and groups operations into batches. The
 * Record methods build an operation that captures the current state and pass it to
 * RecordOperation. RecordOperation adds it to the innermost open batch if there is one; otherwise
 * it pushes it on the undo stack, trims that stack to UndoLevels and empties the redo stack. The
 * Start methods open batches on a separate batch stack, and EndBatch closes the newest one by
 * recording it like any other operation, so batches nest. Undo and Redo move one operation between
 * the two stacks, and nothing is recorded or replayed while either suspend flag is set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using ZenlaRen.Utility;

namespace ZenlaRen.History
{
/// <summary>
/// Summary description for History.
/// </summary>	
internal class NBatchHistoryOperation : NHistoryOperation
{
	/// <summary>
	/// Children in the order they were recorded; a child may itself be a batch closed inside this
	/// one.
	/// </summary>
	public ArrayList m_Operations;
	public string m_sDescription;

	public NBatchHistoryOperation(string sDesc)
	{
		m_Operations = new ArrayList();
		m_sDescription = sDesc;
	}

	public void Push( NHistoryOperation op )
	{
		m_Operations.Add(op);
	}

	/// <summary>
	/// Reverse order matters when several children touch the same field. Example: x is 1, a record
	/// stores 1, x is set to 2, a second record stores 2, and x is set to 3. Undoing the second
	/// child first writes 2, then the first child writes 1. Forward order would end at 2.
	/// </summary>
	public override void Undo( NHistoryOperationContext context )
	{
		for( int i = m_Operations.Count - 1; i >= 0; i-- )
		{
			NHistoryOperation op = (NHistoryOperation)m_Operations[i];
			op.Undo(context);
		}
	}

	/// <summary>
	/// Redo replays the children in recording order, the reverse of Undo.
	/// </summary>
	public override void Redo( NHistoryOperationContext context )
	{
		for( int i = 0; i < m_Operations.Count; i++ )
		{
			NHistoryOperation op = (NHistoryOperation)m_Operations[i];
			op.Redo(context);
		}
	}

	/// <summary>
	/// Children are drawn under this node with the same context, so they keep its highlight.
	/// </summary>
	public override void ToTreeNode( TreeNode parent, NHistoryOperationContext context )
	{
		TreeNode mynode = new TreeNode( NHistory.s_sBatch + m_sDescription );
		context.UpdateNode(mynode);

		foreach( NHistoryOperation op in m_Operations )
			op.ToTreeNode(mynode, context);

		parent.Nodes.Add(mynode);
	}

	public override string GetDescription() 
	{ 
		return m_sDescription;
	}
}

/// <summary>
/// Summary description for History.
/// </summary>	
public class NHistory
{
	/// <summary>
	/// Batches opened by the Start methods and not yet closed; the last entry receives new
	/// operations.
	/// </summary>
	internal NHistoryOperationStack m_BatchStack;
	internal NHistoryOperationStack m_UndoStack;
	internal NHistoryOperationStack m_RedoStack;
	internal bool m_bSuspend;
	/// <summary>
	/// Second suspend flag; unlike Suspend, setting it does not clear the history.
	/// </summary>
	internal bool m_bInternalSuspend;
	internal int m_nUndoLevels;

	/// <summary>
	/// Object pool handed to every context. It must be set through SetGUIDPool before Undo or Redo,
	/// because operations resolve their targets and collections through it.
	/// </summary>
	internal INHistoryGUIDPool m_GuidPool;

	public NHistory()
	{
		m_nUndoLevels = 100;
		m_BatchStack = new NHistoryOperationStack();
		m_UndoStack = new NHistoryOperationStack();
		m_RedoStack = new NHistoryOperationStack();
		m_bSuspend = false;
	}

	public event EventHandler OperationRecorded;
	public event EventHandler UndoExecuted;
	public event EventHandler RedoExecuted;
	public event EventHandler HistoryCleared;

	public void DumpToListBoxes( ListBox undoList, ListBox redoList )
	{
		undoList.Items.Clear();
		redoList.Items.Clear();

		foreach( NHistoryOperation op in m_UndoStack )
			undoList.Items.Add(op.GetDescription());

		foreach( NHistoryOperation op in m_RedoStack )
			redoList.Items.Add(op.GetDescription());
	}

	public void DumpToTrees( TreeView undoTree, TreeView redoTree )
	{
		undoTree.Nodes.Clear();
		redoTree.Nodes.Clear();

		TreeNode undonode = new TreeNode("UndoCommands");
		undoTree.Nodes.Add(undonode);

		TreeNode redonode = new TreeNode("RedoCommands");
		redoTree.Nodes.Add(redonode);

		// Each operation gets a fresh context with the update flag set, so top-level nodes are
		// drawn red by UpdateNode. Children of single-target batches and collection operations get
		// a context with the flag cleared and keep the default color.
		foreach( NHistoryOperation op in m_UndoStack )
		{
			NHistoryOperationContext context = new NHistoryOperationContext(true, m_GuidPool);
			op.ToTreeNode(undonode, context);
		}

		foreach( NHistoryOperation op in m_RedoStack )
		{
			NHistoryOperationContext context = new NHistoryOperationContext(true, m_GuidPool);
			op.ToTreeNode(redonode, context);
		}
	}

	public void SetGUIDPool( INHistoryGUIDPool pool )
	{
		m_GuidPool = pool;
	}

	public virtual void Undo()
	{
		if( !CanUndo() )
			return;

		NHistoryOperationContext context = new NHistoryOperationContext(true, m_GuidPool);
		// If ope.Undo throws, the popped operation ends up on neither stack.
		NHistoryOperation ope = m_UndoStack.Pop();
		ope.Undo(context);
		m_RedoStack.Push(ope);

		if( UndoExecuted != null )
			UndoExecuted(this, new EventArgs());
	}

	public virtual void Redo()
	{
		if( !CanRedo() )
			return;

		NHistoryOperationContext context = new NHistoryOperationContext(true, m_GuidPool);
		NHistoryOperation ope = m_RedoStack.Pop();
		ope.Redo(context);
		m_UndoStack.Push(ope);
		// Example of why the limit is enforced here: with 10 undo entries, three Undo calls leave
		// 7. Lowering UndoLevels to 5 trims those to 5, and three Redo calls would then reach 8
		// without this trim.
		m_UndoStack.EnforceDepth( m_nUndoLevels );

		if( RedoExecuted != null )
			RedoExecuted(this, new EventArgs());
	}

	public bool CanRedo()
	{
		// Both checks return false while suspended, so Undo and Redo silently do nothing then.
		return !m_RedoStack.IsEmpty() && !IsSuspended();
	}

	public bool CanUndo()
	{
		return !m_UndoStack.IsEmpty() && !IsSuspended();
	}

	public void Clear()
	{
		// Open batches are dropped too, so the operations collected in them are lost, and a later
		// EndBatch on the empty batch stack throws.
		m_BatchStack.Clear();
		m_UndoStack.Clear();
		m_RedoStack.Clear();

		if( HistoryCleared != null )
			HistoryCleared(this, new EventArgs());
	}

	public void Reset()
	{
		Clear();

		// Unlike Clear, Reset also lifts both suspensions.
		m_bSuspend = false;
		m_bInternalSuspend = false;
	}

	//
	// To undo/redo changes to a field, this method must be called BEFORE
	// the field is changed.
	//
	public void RecordFieldChange( INHistoryTarget target, string fieldname )
	{
		// While suspended the change is not captured at all, so it cannot be undone even after
		// resuming.
		if( IsSuspended() )
			return; 

		NFieldChangeHistoryOperation op = new NFieldChangeHistoryOperation( target, fieldname);

		RecordOperation(op);
	}

	public void RecordNestedFieldChange( INHistoryTarget target, string[] nestedObjectPath, string fieldname )
	{
		if( IsSuspended() )
			return; 

		// Undoing this operation does not notify the target; RecordNestedPropertyChange records an
		// operation that does.
		NNestedFieldChangeHistoryOperation op = new NNestedFieldChangeHistoryOperation( target, nestedObjectPath, fieldname);

		RecordOperation(op);
	}

	//
	// This is the same as RecordFieldChange, but with additional information about which catgories
	// have been affected by this change
	//
	public void RecordPropertyChange( INHistoryTarget target, string fieldname, FieldCategoryMask fieldCategory )
	{
		if( IsSuspended() )
			return; 

		// When replayed with the update flag set, this operation calls the target's OnFieldChange
		// with the field name and category.
		NPropertyChangeHistoryOperation op = new NPropertyChangeHistoryOperation( target, fieldname, fieldCategory);

		RecordOperation(op);
	}

	//
	// This is the same as RecordNestedFieldChange, but the target is notified
	// of the nested field change
	//
	public void RecordNestedPropertyChange( INHistoryTarget target, string[] nestedObjectPath, string fieldname )
	{
		if( IsSuspended() )
			return; 

		NNestedPropertyChangeHistoryOperation op = new NNestedPropertyChangeHistoryOperation( target, nestedObjectPath, fieldname);

		RecordOperation(op);
	}

	public void RecordStateChange( INHistoryTarget target )
	{
		if( IsSuspended() )
			return;

		NStateChangeHistoryOperation op = new NStateChangeHistoryOperation(target);

		RecordOperation(op);
	}

	public void RecordNestedStateChange( INHistoryTarget target, string[] nestedObjectPath )
	{
		if( IsSuspended() )
			return;

		NNestedStateChangeHistoryOperation op = new NNestedStateChangeHistoryOperation(target, nestedObjectPath);

		RecordOperation(op);
	}

	public void StartTargetAdded( INHistoryTarget target, INHistoryTargetCollection collection, string sDesc)
	{
		if( IsSuspended() )
			return;

		// The target's index in the collection is read now. The operation also acts as a batch,
		// collecting the changes recorded until EndBatch.
		NTargetAddedHistoryOperation op = new NTargetAddedHistoryOperation(target, collection, sDesc);
		m_BatchStack.Push(op);
	}

	public void StartTargetDeleted( INHistoryTarget target, INHistoryTargetCollection collection, string sDesc)
	{
		if( IsSuspended() )
			return;

		// Same as StartTargetAdded, except that Undo re-adds the target at the recorded index and
		// Redo deletes it.
		NTargetDeletedHistoryOperation op = new NTargetDeletedHistoryOperation(target, collection, sDesc);
		m_BatchStack.Push(op);
	}

	public void StartBatch( string sDesc )
	{
		if( IsSuspended() )
			return;

		NBatchHistoryOperation op = new NBatchHistoryOperation(sDesc);

		// Every Start call must be paired with EndBatch or RollbackBatch under the same suspension
		// state. If a Start is skipped while suspended and its End is not, the End closes the
		// wrong batch.
		m_BatchStack.Push(op);
	}

	public void StartSingleTargetBatch( INHistoryTarget target, string sDesc )
	{
		if( IsSuspended() )
			return;

		// Children of this batch do not notify the target one by one; the batch sends a single
		// OnStateChange after replaying them.
		NSingleTargetBatchHistoryOperation op = new NSingleTargetBatchHistoryOperation(target, sDesc);

		m_BatchStack.Push(op);
	}
	
	public void StartSingleTargetNestedBatch( INHistoryTarget target, string[] nestedObjectPath, string sDesc )
	{
		if( IsSuspended() )
			return;

		NSingleTargetNestedBatchHistoryOperation op = new NSingleTargetNestedBatchHistoryOperation(target, nestedObjectPath, sDesc);

		m_BatchStack.Push(op);
	}

	public void EndBatch()
	{
		if( IsSuspended() )
			return;

		// The closed batch goes into the enclosing batch if one is still open, and onto the undo
		// stack otherwise; an empty batch is recorded as well.
		RecordOperation( m_BatchStack.Pop() );
	}

	public void RollbackBatch()
	{
		if( IsSuspended() )
			return;

		// The batch and the operations it collected are discarded. Nothing is undone, so changes
		// already made stay in effect without history.
		m_BatchStack.Pop();
	}

	public bool Suspend
	{
		get
		{
			return m_bSuspend;
		}
		set
		{
			m_bSuspend = value;
			// Turning suspension on wipes all history and raises HistoryCleared; turning it off
			// restores nothing.
			if( m_bSuspend )
				Clear();
		}
	}

	public bool InternalSuspend
	{
		get
		{
			return m_bInternalSuspend;
		}
		set
		{
			// Does not clear the history, so recording resumes on top of the existing stacks once
			// the flag is lifted.
			m_bInternalSuspend = value;
		}
	}

	public int UndoLevels
	{
		get
		{
			return m_nUndoLevels;
		}
		set
		{
			if( value < 1 )
				throw new Exception("History depth must be at least one");

			m_nUndoLevels = value;
			// Lowering the limit trims the oldest entries at once: with 100 entries and a value of
			// 40, the 60 oldest are removed. The redo stack is not limited.
			m_UndoStack.EnforceDepth(m_nUndoLevels);
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public NHistoryOperationStack UndoStack
	{
		get
		{
			return m_UndoStack;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public NHistoryOperationStack RedoStack
	{
		get
		{
			return m_RedoStack;
		}
	}

	internal bool IsSuspended()
	{
		return m_bSuspend || m_bInternalSuspend;
	}

	internal void RecordOperation( NHistoryOperation op )
	{
		// Every object pushed on the batch stack derives from NBatchHistoryOperation, so the cast
		// below always succeeds.
		if( !m_BatchStack.IsEmpty() )
		{
			NBatchHistoryOperation batchop = (NBatchHistoryOperation)m_BatchStack.GetLast();
			batchop.Push(op);

			return;
		}

		m_UndoStack.Push(op);
		m_UndoStack.EnforceDepth(m_nUndoLevels);
		// A new operation invalidates the redo branch, so the redo stack is emptied.
		m_RedoStack.Clear();

		if( OperationRecorded != null )
			OperationRecorded(this, new EventArgs());
	}

	/// <summary>
	/// Text pieces joined into descriptions and tree labels. They are static and writable, so a
	/// change applies to every history.
	/// </summary>
	public static string s_sBatch = "Batch: ";
	public static string s_sProperty = "Property '";
	public static string s_sChange = "' change";
	public static string s_sSingleTargetBatch = "Single Target Batch: ";
	public static string s_sState = " State Change";
	public static string s_sStateTarget = "State change. Target type: ";
	public static string s_sPropertyField = "Property Change. Field: ";
	public static string s_sValue = " Value: ";
	public static string s_sCategory = " Category: ";
	public static string s_sField = " Field: ";
	public static string s_sNestedProperty = "Nested Property Change. ";
	public static string s_sFieldChangeField = "Field Change. Field: ";
	public static string s_sNestedField = "Nested Field Change. Field: ";
	public static string s_sTargerID = " Target ID: ";
}

/// <summary>
/// A batch tied to a collection, which it identifies by GUID and type just as targets are
/// identified. Its children are replayed without notifying targets, because the add or delete
/// operation notifies the target itself.
/// </summary>
internal class NHistoryCollectionOperation : NBatchHistoryOperation
{
	public Guid m_CollectionID;
	public Type m_CollectionType;

	public NHistoryCollectionOperation(INHistoryTargetCollection collection, string sDesc) : base(sDesc)
	{
		m_CollectionID = collection.GetGUID();
		m_CollectionType = collection.GetType();
	}

	public override NHistoryOperationContext OverrideContext(NHistoryOperationContext context)
	{
		NHistoryOperationContext modifiedcontext = (NHistoryOperationContext)context.Clone();
		// Clone returns a boxed copy, so clearing the flag leaves the caller's context unchanged.
		modifiedcontext.m_bUpdateTarget = false;

		return modifiedcontext;
	}
}

internal class NTargetAddedHistoryOperation : NHistoryCollectionOperation
{
	public int m_nIndex;
	public Guid m_TargetID;
	public Type m_TargetType;

	public NTargetAddedHistoryOperation(INHistoryTarget target, INHistoryTargetCollection collection, string sDesc) : base(collection, sDesc)
	{
		m_TargetID = target.GetGUID();
		m_TargetType = target.GetType();
		m_nIndex = collection.GetTargetIndex(target);
	}

	public override void Undo(NHistoryOperationContext context)
	{
		// Order matters here. The target is told first, while it can still be resolved; then the
		// children are undone; only then is it deleted from the collection at the recorded index.
		if( context.m_bUpdateTarget )
		{
			INHistoryTarget target = context.m_objectPool.ResolveTarget(m_TargetType, m_TargetID);
			target.OnBeforeDelete();
		}

		NHistoryOperationContext unmodifiedcontext = OverrideContext(context);
		base.Undo(unmodifiedcontext);

		INHistoryTargetCollection collection = context.m_objectPool.ResolveCollection(m_CollectionType, m_CollectionID);
		collection.DeleteTarget(m_nIndex);
	}

	public override void Redo(NHistoryOperationContext context)
	{
		// The target is re-added first so it can be resolved for the children's Redo and for
		// OnAfterAdd.
		INHistoryTargetCollection collection = context.m_objectPool.ResolveCollection(m_CollectionType, m_CollectionID);
		collection.AddTarget(m_nIndex, m_TargetType, m_TargetID);

		NHistoryOperationContext unmodifiedcontext = OverrideContext(context);
		base.Redo(unmodifiedcontext);

		if( context.m_bUpdateTarget )
		{
			INHistoryTarget target = context.m_objectPool.ResolveTarget(m_TargetType, m_TargetID);
			target.OnAfterAdd();
		}
	}

	public override void ToTreeNode( TreeNode parent, NHistoryOperationContext context )
	{
		// The base call below adds a second, batch-labelled node under this one, which holds the
		// children drawn with the update flag cleared.
		TreeNode mynode = new TreeNode( m_sDescription + " {SystemInfo: Type: " + m_TargetType.ToString() + " Index: " + m_nIndex.ToString() + "}" );
		context.UpdateNode(mynode);

		parent.Nodes.Add(mynode);

		NHistoryOperationContext unmodifiedcontext = OverrideContext(context);
		base.ToTreeNode(mynode, unmodifiedcontext);
	}
}

internal class NTargetDeletedHistoryOperation : NHistoryCollectionOperation
{
	public int m_nIndex;
	public Guid m_TargetID;
	public Type m_TargetType;

	public NTargetDeletedHistoryOperation(INHistoryTarget target, INHistoryTargetCollection collection, string sDesc) : base(collection, sDesc)
	{
		m_TargetID = target.GetGUID();
		m_TargetType = target.GetType();
		m_nIndex = collection.GetTargetIndex(target);
	}

	public override void Undo(NHistoryOperationContext context)
	{
		// This mirrors the added case's Redo: the target is restored before its children are
		// undone, and notified last.
		INHistoryTargetCollection collection = context.m_objectPool.ResolveCollection(m_CollectionType, m_CollectionID);
		collection.AddTarget(m_nIndex, m_TargetType, m_TargetID);

		NHistoryOperationContext unmodifiedcontext = OverrideContext(context);
		base.Undo(unmodifiedcontext);

		if( context.m_bUpdateTarget )
		{
			INHistoryTarget target = context.m_objectPool.ResolveTarget(m_TargetType, m_TargetID);
			target.OnAfterAdd();
		}
	}

	public override void Redo(NHistoryOperationContext context)
	{
		// This mirrors the added case's Undo: notify, undo the children, then delete at the
		// recorded index.
		if( context.m_bUpdateTarget )
		{
			INHistoryTarget target = context.m_objectPool.ResolveTarget(m_TargetType, m_TargetID);
			target.OnBeforeDelete();
		}

		NHistoryOperationContext unmodifiedcontext = OverrideContext(context);
		base.Redo(unmodifiedcontext);

		INHistoryTargetCollection collection = context.m_objectPool.ResolveCollection(m_CollectionType, m_CollectionID);
		collection.DeleteTarget(m_nIndex);
	}

	public override void ToTreeNode( TreeNode parent, NHistoryOperationContext context )
	{
		TreeNode mynode = new TreeNode( m_sDescription + " {SystemInfo: Type: " + m_TargetType.ToString() + " Index: " + m_nIndex.ToString() + "}" );
		context.UpdateNode(mynode);

		parent.Nodes.Add(mynode);

		NHistoryOperationContext unmodifiedcontext = OverrideContext(context);
		base.ToTreeNode(mynode, unmodifiedcontext);
	}
}

}
