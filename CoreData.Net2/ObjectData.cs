/*
 * Base for scalar fields of a persisted object: each keeps its value in the shared _object slot
 * and reports its SQL column type, SqlDbType and size through abstract methods. The nullable and
 * default clauses feed the column text that StoredProcObject builds for create table and alter
 * table. IsXmlAttribute lets subclasses choose attribute or element form when they serialize.
 */
using System.Data;

namespace CoreData.Net2
{
	/// <summary>
	///	This is a base class for the data types values such as
	///	string, int, small int, decimal, bit, small datetime, etc.
	/// </summary>
	public abstract class ObjectData : CDObject, IObjectData
	{
		/// <summary>
		/// Boxed current value; each subclass casts it to its own type, and ObjectInt and
		/// ObjectString store 0 or an empty string for a cleared value instead of null.
		/// </summary>
		protected  object           _object             =   null                                    ;
		protected  bool             _hasDefaultValue    =   false                                   ;
		protected  bool             _isXmlAttribute     =   false                                   ;

		public        ObjectData(string name) : base(name)                             
		{                                 
		}
		public        ObjectData(string name, Context context) : base(name, context)
		{                                 
		}

		// pure virtual functions to ensure the derived object implements the
		// correct SQL types to create the database		
		public abstract string              getSqlType()                                              ;
		public abstract SqlDbType           getDbType()                                               ;
		public abstract int                 getDbSize()                                               ;

		public override void                DisposeOf()   
            {
                base.DisposeOf();
                _object = null               ;
            }
		public bool                         HasDefaultValue()
		{
			return _hasDefaultValue         ;
		}
		public virtual object               DefaultValue() 
		{ 
			return null                     ;
		}
		public virtual void                 SetDefaultValue(object value) 
		{                                   
		}
		public virtual string               GetSqlDefaultClause()                                 
		{
			return string.Empty             ;
		}
		public virtual string               GetSqlNullableClause()                                
		{
			// Without an override every column is created as nullable; a default clause is
			// appended only when HasDefaultValue returns true.
			return " null "                 ;
		}
        public bool                         IsXmlAttribute
        {
            set
            {
                _isXmlAttribute             =       value           ;
            }
            get
            {
                return _isXmlAttribute      ;
            }
        }

		/// <summary>
		/// Relies on _object being set; ObjectBinary overrides this to return an empty string for
		/// null.
		/// </summary>
		public override string              ToString ()
		{
			return _object.ToString ()		; 
		}
	}
}
