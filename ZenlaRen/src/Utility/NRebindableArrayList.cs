/*
 * Keeps a list of INRebindable elements whose backpointers follow their membership. Add, AddRange,
 * SetRange and the indexer setter point each incoming element at this list, while Remove,
 * RemoveAt, RemoveRange, SetRange and Clear clear the backpointers of elements leaving it. Most
 * mutations then call FireOnChange, which forwards to the parent only when it implements
 * INArrayListCallback. AddNoRebind, ClearAsReferences, RemoveAsReferense and Reset change contents
 * without touching backpointers. The rebinding paths cast elements to INRebindable without
 * checking, so each element must implement it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ZenlaRen.Utility
{
    /// <summary>
    /// Summary description for NRebindableArrayList.
	/// Implements rebindable semantics on ArrayLists.  Dependancy calculation will explicitly check for this class.
	/// Calls Clear() and it will attempt to set all previously added objects backpointers to null.
    /// </summary>
	
	[Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
	public class NRebindableArrayList : NArrayList, ICloneable, INRebindable, INRebindableParent
	{
		/// <summary>
		/// Marked NonSerialized, so after deserialization it is null until UpdateBackpointers,
		/// SetParent or Parent restores it.
		/// </summary>
		[NonSerialized] protected INRebindableParent m_Parent;

		public NRebindableArrayList( Type type ) : base( type )
		{
			m_Parent = null;
		}

		public NRebindableArrayList( Type type, INRebindableParent parent )	: base( type )
		{
			m_Parent = parent;
        }
		public NRebindableArrayList( String name, Type type ) : base( name, type )
		{
			m_Parent = null;
		}

		public NRebindableArrayList( String name, Type type, INRebindableParent parent )	: base( name, type )
		{
			m_Parent = parent;
		}

		#region ICloneable Implementation
        [EditorBrowsable( EditorBrowsableState.Never )]
		public virtual bool CanConvertTo(Type parentType)
		{
			// Walks up the parent chain: true if this list is a parentType or any ancestor's
			// CanConvertTo accepts it.
			if ( parentType.IsInstanceOfType( this ) )
				return true;

			if ( m_Parent != null && Parent.CanConvertTo(parentType) )
				return true;

			return false;
		}

        [EditorBrowsable( EditorBrowsableState.Never )]
		public virtual object ConvertTo(Type parentType)
		{
			if ( parentType.IsInstanceOfType( this ) )
				return this;

			// Delegates upward, so the nearest object in the chain that converts is returned, or
			// null if none does.
			if ( m_Parent != null )
				return Parent.ConvertTo( parentType );

			return null;
		}
		#endregion

		#region INRebindable Implementation
        [EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{
			// The list adopts the given parent, but its elements are pointed at the list itself,
			// not at that parent.
			m_Parent = parent;

			// pass my pointer on to elements contained within
            foreach (object obj in this)
                ((INRebindable)obj).UpdateBackpointers(this);
		}

        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual void ClearBackpointers()
		{
			m_Parent = null;

			// pass my null pointer on to elements contained within
            foreach (object obj in this)
                ((INRebindable)obj).ClearBackpointers();
		}

        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual void CreateNonSerializedObjects()
		{
			// call on all the non-serialized children
            foreach (object obj in this)
                ((INRebindable)obj).CreateNonSerializedObjects();
		}

        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual INRebindableParent GetParent()
		{
			return m_Parent;
		}

        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual void SetParent(INRebindableParent parent)
		{
			m_Parent = parent;
		}
		#endregion

		#region Overrides
		public override object Clone()
		{
			Type t = GetType();
			Type[] noTypes = new Type[]{};	
			// GetConstructor with an empty type array finds only a public parameterless
			// constructor; without one, Clone returns null.
			ConstructorInfo defCon = t.GetConstructor( noTypes );
			if ( defCon == null )
				return null;

			NRebindableArrayList obj = ( NRebindableArrayList ) defCon.Invoke( ( object[] ) noTypes );
			// Empties anything the parameterless constructor may have added before the copy
			// starts.
			obj.Clear();

			// copy the backpointer is a direct copy
			obj.m_Parent = m_Parent;

			// copy the full elements of this class
            foreach (object objectInside in this)
			{
				// Copying stops at the first element that is not ICloneable or whose Clone throws,
				// so the clone holds only the elements before it.
				if ( !( objectInside is ICloneable ) )
					break;
                
				object newObj = null;
				try
				{
					newObj = ( ( ICloneable ) objectInside ).Clone();
				}
				catch ( Exception )
				{
					break;
				}
				// AddNoRebind skips per-element binding and callbacks; binding happens once at the
				// end.
				obj.AddNoRebind( newObj );
            }

			// finish the objects by setting the backpointers
			obj.CreateNonSerializedObjects();
			// Points the clone at the same parent and every copied element at the clone.
			obj.UpdateBackpointers( m_Parent );

			return obj;

		}
		#endregion

		#region NRebindableParent Implementation

		public INRebindableParent Parent
		{
			get { return m_Parent; }
			set			{ m_Parent = value; }
		}

		// Rebindable access to base class
		public override object this[int index]
		{
			get
			{
				return base[index];
			}
			set
			{
				( (INRebindable) value ).UpdateBackpointers( this );
				// The value is bound to this list before it is stored; no change callback fires.
				base[index] = value;
			}
		}

        [EditorBrowsable( EditorBrowsableState.Never )]
        public int AddNoRebind(object value)
        {
			// Returns Count - 1 as the new index without binding the element or firing a callback.
			base.Add( value );
			return Count - 1;
		}

        /// <summary>
        /// Empties the list without clearing element backpointers, then notifies the parent.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void Reset()
		{
			base.Clear();
		
			// fire callback
			FireOnChange();
		}
		#endregion

		#region Functions from ArrayList
		// Here we want to intercept all "interesting" function calls

		// Update assignments & Fire Callbacks

        public override int Add(object value)
		{
			( (INRebindable) value ).UpdateBackpointers( this );
			// Binding happens before storing, so a value that is not INRebindable throws
			// InvalidCastException and is never added.
			base.Add( value );
			FireOnChange();
			return Count - 1;
		}


        public override void AddRange(ICollection c)
		{
            // Every element in c is bound before any is added, so a non-INRebindable element
            // throws before the contents change.
            foreach (object elem in c)
				( (INRebindable) elem ).UpdateBackpointers( this );



			base.AddRange(c);
			FireOnChange();
		}

        public override void Clear()
		{
			// go through and clear all the backpointers and null them out
			for ( int i = 0; i < Count; ++i )
				( ( INRebindable ) this[i] ).ClearBackpointers();

			base.Clear();
			FireOnChange();
		}

        /// <summary>
        /// Same effect as Reset: backpointers are left as they are.
        /// </summary>
        public void ClearAsReferences()
		{
			// don't go through list and clear all the backpointers
			base.Clear();
			FireOnChange();
		}

        public override void Remove(object obj)
		{
			// LastIndexOf guards the clear so an object not in the list keeps its backpointer;
			// base.Remove and the callback still run.
			if ( LastIndexOf( obj ) != -1 )
				( ( INRebindable ) obj ).ClearBackpointers();

			base.Remove( obj );
			FireOnChange();
		}

        /// <summary>
        /// Removes obj without clearing its backpointer, then notifies.
        /// </summary>
        public void RemoveAsReferense(object obj)
		{
			base.Remove( obj );
			FireOnChange();
		}

        public override void RemoveAt(int index)
		{
			( ( INRebindable ) base[index] ).ClearBackpointers();
			
			base.RemoveAt( index );
			FireOnChange();
		}

        public override void RemoveRange(int index, int count)
		{
			// Example: RemoveRange(2, 3) clears the backpointers of elements 2, 3 and 4 before
			// they are removed.
			for ( int i = 0; i < count; ++i )
				( ( INRebindable ) base[index + i] ).ClearBackpointers();

			base.RemoveRange( index, count );
			FireOnChange();
		}

        public override void SetRange(int index, ICollection c)
		{
			// The c.Count elements being overwritten are cleared before the new ones are bound, so
			// an object present in both ends up bound to this list.
			for ( int i = 0; i < c.Count; ++i )
				( ( INRebindable ) base[index + i] ).ClearBackpointers();


            foreach (object elem in c)
				( (INRebindable) elem ).UpdateBackpointers( this );

			base.SetRange( index, c );
			FireOnChange();
		}

        #endregion

        #region Helper Functions

        protected void FireOnChange()
        {
			// With no parent, or a parent that is not an INArrayListCallback, changes are silent.
			if ( ! ( m_Parent is INArrayListCallback ) )
				return;

			(m_Parent as INArrayListCallback).OnChange();
        }
        #endregion
    }

}
