using System;
using System.Reflection;
using System.Collections;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace ZenlaRen.Utility
{
    /// <summary>
    /// Static class to force Replication on an Object such that all the values are
    /// properly copied in a deep sense.  Uses FieldInfo to determine what to copy and how.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class NReflectorReplicator
    {
        #region Members

        protected bool		m_bCopyNonSerializedFields;
		protected bool		m_bCopyContextFields;
		protected bool		m_bAutoNullNotCopiedFields;
        #endregion

        #region Construction

        public NReflectorReplicator()
        {
            m_bCopyNonSerializedFields = false;
			m_bCopyContextFields = true;
			m_bAutoNullNotCopiedFields = false;
        }

        #endregion

		#region Members
		public bool CopyContextFields
		{
			get { return m_bCopyContextFields; }
			set { m_bCopyContextFields = value; }
		}

		public bool CopyNonSerializedFields
		{
			get { return m_bCopyNonSerializedFields; }
			set { m_bCopyNonSerializedFields = value; }
		}

		public bool AutoNullNotCopiedFields
		{
			get { return m_bAutoNullNotCopiedFields; }
			set { m_bAutoNullNotCopiedFields = value; }
		}
		#endregion

		#region Functions that get invoked

		/// <summary>
		/// Replicate works under the assumption that all fields are set/cloned as necessary (ie.
		/// no clone() function is called.  It will examine all fields, and
		/// either copy or directly assign them.
		/// </summary>
		public object Replicate( object source )
		{
			// Needs a public parameterless constructor, otherwise returns null. If the copy is
			// INRebindable, the source is assumed to be INRebindable too.
			Type t = source.GetType();
			Type[] noTypes = new Type[]{};	
			ConstructorInfo defCon = t.GetConstructor( noTypes );
			if ( defCon == null )
				return null;

			// does the class support the no-argument constructor
			object newObject = defCon.Invoke( null );

			// set the newObject's parent to the source's parent if both are of the correct interface
            if (newObject is INRebindable)
            {
                INRebindable newRebind = ( INRebindable ) newObject;
                INRebindable sourceRebind = ( INRebindable ) source;
                newRebind.SetParent( sourceRebind.GetParent() );
            }

			// copy all the fields and deep copy as necessary!!!
			CopyFields( source, newObject );

			return newObject;
		}


        /// <summary>
        /// Type.GetFields does not return private fields declared on base classes, so those are not
        /// copied. Skipped fields keep the constructor's value unless AutoNullNotCopiedFields is
        /// set.
        /// </summary>
        public void CopyFields(object source, object target)
        {
            // copy all the fields and deep copy as necessary!!!
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            Type sourceType = source.GetType();

            FieldInfo[] fields = sourceType.GetFields(flags);
            foreach (FieldInfo fieldi in fields)
            {
                bool bSkip = false;

                // unconditionally skip delegates
                if (IsTypeDelegate(fieldi.FieldType))
                    bSkip = true;

                // skip non-serialized objects unless they should be copied
                if (IsFieldNonSerialized(fieldi) && !m_bCopyNonSerializedFields)
                    bSkip = true;

                // skip context fields unless they should be copied
                if (IsContextField(fieldi) && !m_bCopyContextFields)
                    bSkip = true;

                // if this field qualified for skipping, skip it
                if (bSkip)
                {
                    if (m_bAutoNullNotCopiedFields)
                        fieldi.SetValue(target, null);
                }
                else
                    CopyField(fieldi, target, source);
            }
        }

        /// <summary>
        /// Errors from individual children are swallowed, so one failing child does not stop the
        /// rest.
        /// </summary>
        public void UpdateBackpointers(object target, INRebindableParent parent)
        {
            ArrayList rebindableChildren = GetRebindableChildFields(target);

            foreach (object objectOnList in rebindableChildren)
            {
                FieldInfo fieldi = (FieldInfo)objectOnList;
                object oinst = fieldi.GetValue(target);

                if (oinst == null)
                    continue;

                try
                {
                    (oinst as INRebindable).UpdateBackpointers(parent);
                }
                catch (Exception )
                {
                }
            }
        }

        public void ClearBackpointers(object target)
        {
            ArrayList rebindableChildren = GetRebindableChildFields(target);

            foreach (object objectOnList in rebindableChildren)
            {
                FieldInfo fieldi = (FieldInfo)objectOnList;
                object oinst = fieldi.GetValue(target);
                if (oinst == null)
                    continue;

                try
                {
                    (oinst as INRebindable).ClearBackpointers();
                }
                catch (Exception )
                {
                }
            }
        }

        public void CreateNonSerializedObjects(object target)
        {
            ArrayList rebindableChildren = GetRebindableChildFields(target);

            foreach (object objectOnList in rebindableChildren)
            {
                FieldInfo fieldi = (FieldInfo)objectOnList;
                object oinst = fieldi.GetValue(target);
                if (oinst == null)
                    continue;

                try
                {
                    (oinst as INRebindable).CreateNonSerializedObjects();
                }
                catch (Exception )
                {
                }
            }
        }

		/// <summary>
		/// Returns a copy of the old value and stores a clone of newValue when it is cloneable. An
		/// unknown field name makes fi null, and SetValue throws.
		/// </summary>
		public static object ReplaceFieldValue(object target, string fieldName, object newValue)
		{
			Object oldValue = GetFieldValueCopy(target, fieldName);
			FieldInfo fi = target.GetType().GetField( fieldName, 
				BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance );

			if ( newValue is ICloneable )
				fi.SetValue( target, ( newValue as ICloneable ).Clone() );
			else
				fi.SetValue( target, newValue );

			return oldValue;
		}

		/// <summary>
		/// Throws NullReferenceException when the field does not exist on the runtime type.
		/// </summary>
		public static object GetFieldValue(object target, string fieldName)
		{
			// use reflection to determine what the current automation wrapper is
			Type type = target.GetType();
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

			Object	value = type.GetField( fieldName, flags ).GetValue( target );
			if ( value == null )
				return null;

			return value;
		}


		public static object GetFieldValueCopy(object target, string fieldName)
		{
			// use reflection to determine what the current automation wrapper is
			Type type = target.GetType();
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

			Object	value = type.GetField( fieldName, flags ).GetValue( target );
			if ( value == null )
				return null;

			if(value is ICloneable)
				return ((ICloneable)value).Clone();
			else
				return value;
		}

		/// <summary>
		/// Walks field names in order. A null intermediate value makes the next lookup throw.
		/// </summary>
		public static object GetNestedObject(object target, string[] nestedObjectPath)
		{
			Object	obj = target;

			for ( int i = 0; i < nestedObjectPath.Length; ++i )
				obj = GetFieldValue( obj, nestedObjectPath[i] );

			return obj;
		}
		#endregion

		#region Helper Functions

		// get children of target and return them as FieldInfo[]
		protected ArrayList GetChildFields(object target)
		{
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
			FieldInfo[] fields = target.GetType().GetFields( flags );
			ArrayList childFields = new ArrayList();

			foreach ( FieldInfo fieldi in fields )
				if ( !IsFieldBackpointer( fieldi ) )
					childFields.Add( fieldi );

			return childFields;
		}


        // get rebindable children objects of target and return them as FieldInfo[]
        protected ArrayList GetRebindableChildFields(object target)
        {
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            FieldInfo[] fields = target.GetType().GetFields(flags);
            ArrayList childFields = new ArrayList();

            foreach (FieldInfo fieldi in fields)
            {
                // compare the types use an interface comparison again since we don't want to expose our classname
                TypeFilter typeFilter = new TypeFilter(InterfaceFilter);
                if (fieldi.FieldType.FindInterfaces(typeFilter, "ZenlaRen.Utility.INRebindable").Length == 0)
                    continue;

                // ensure it is not a backpointer
                if (!IsFieldBackpointer(fieldi))
                    childFields.Add(fieldi);
            }

            return childFields;
        }


		/// <summary>
		/// A field counts as a backpointer when it is NonSerialized and has no NChildField
		/// attribute, and it is then never treated as a child.
		/// </summary>
		protected bool IsFieldBackpointer( FieldInfo fi )
		{
			// all Backpointers are as follows:
			//		1. non-serialized
			//		2. non-child

			// test for non-serialized
			return ( IsFieldNonSerialized( fi ) && !IsChildField( fi ) );
		}

		protected bool IsContextField( FieldInfo fi )
		{
            return fi.GetCustomAttributes(typeof(NContextFieldAttribute), false).Length != 0;
        }

		/// <summary>
		/// Walks the base types up to System.Object. Any type deriving from System.Delegate,
		/// including multicast delegates, counts.
		/// </summary>
		protected bool IsTypeDelegate( Type t )
		{
			// don't copy delegates, they are stateless
			if ( t.IsInterface )
				return false;

			if ( t.IsValueType )
				return false;

			// search your way up to make sure the type is of a Type
			bool bStop = false;
			bool bTypeDelegate = false;

			Type parent = t.BaseType;
			while ( parent != null && !bStop )
			{
				if ( parent.FullName == "System.Delegate" )
				{
					bTypeDelegate = true;
					bStop = true;
				}
                
				if ( parent.FullName == "System.Object" )
					bStop = true;

				parent = parent.BaseType;
			}

			return bTypeDelegate;
		}
    

		protected bool IsFieldNonSerialized( FieldInfo fi )
		{
			FieldAttributes att = fi.Attributes;	
			if ( ( att & FieldAttributes.NotSerialized ) == 0 )
				return false;

			return true;
		}

        // used to take an generic object and return whether it contains the NChildField

		protected bool IsChildField( FieldInfo fi )
		{
            return fi.GetCustomAttributes(typeof(NChildFieldAttribute), false).Length != 0;
        }

		/// <summary>
		/// Returns false and leaves the target field untouched for non-cloneable references. A
		/// Clone that throws results in null being assigned.
		/// </summary>
		protected bool CopyField( FieldInfo fi, object target, object source )
		{
			Type sourceType = source.GetType();
			Object oFieldValue = null;

			Object sourceFieldObject = fi.GetValue( source );
			if ( sourceFieldObject == null )
				oFieldValue = null;

			// if the valuetype, just copy it
			else if ( fi.FieldType.IsValueType )
				oFieldValue = sourceFieldObject;

            // if it is a matrix then look for specific cloning of all the sub-elements
            else if (sourceFieldObject.GetType() == typeof(Matrix))
                oFieldValue = ((Matrix)sourceFieldObject).Clone();

			// if its not a valuetype and it is non-clonable, don't copy it
			else if ( !( sourceFieldObject is ICloneable ) )
                // This is a bit odd, if it turns out that this field is not cloneable, we don't clone it. We may even leave target untouched, thus
                // making it deeply flawed and disastrous.
                // It turns out that this is the expected behaviour, for example when cloning serializations callback functions, which are clearly not cloneable. 
				return false;

			// if the field is valuetype or not type of null then clone it and place in target
			else
			{
				try
				{
					oFieldValue = ( ( ICloneable ) sourceFieldObject ).Clone();
				}
				catch ( Exception )
				{
				}
			}

			// assign result to target
			try
			{
				fi.SetValue( target, oFieldValue );
			}
			catch ( Exception )
			{
			}

			return true;
		}

        // this is kinda of funky, we are passing in an interface type in as the criteria
        // this is done purely so we can secretly pass in INRebindable without exposing it
        // as a public interface.
        // However, I am a bit worried here... is it possible that interface's ToString() functions
        // return different results....
        // yikes.
        static protected bool InterfaceFilter(Type typeObj, Object criteriaObj)
        {
            return typeObj.ToString() == criteriaObj.ToString();
        }

        #endregion
    }

}
