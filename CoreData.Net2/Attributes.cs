/*
 * Declares two attributes that attach metadata to fields. One carries a default boolean value. The
 * other records an object item's Type and whether it is held as a weak reference.
 */
using System;

namespace CoreData.Net2
{
    /// <summary>
    /// Attribute used to give a default value to a field 
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ValueDefaultAttribute : Attribute
    {
        #region Public Methods
        public ValueDefaultAttribute()
        {

        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Stays false when the attribute is applied without setting BooleanValue.
        /// </summary>
        private bool _defaultBooleanValue = false;
        public virtual bool BooleanValue
        {
            get { return this._defaultBooleanValue; }
            set { this._defaultBooleanValue = value; }
        }
        #endregion
    }

    /// <summary>
    /// Attribute used to specify the Type of an ObjectItem 
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ObjectItemTypeAttribute : Attribute
    {
        #region Instance Variables
        private Type _type;
        private bool _isWeakReference = false;
        #endregion

        #region Constructors
        /// <summary>
        /// The Type is fixed here and is read-only afterwards. isWeakReference defaults to false
        /// and can be set as a named argument where the attribute is applied.
        /// </summary>
        public ObjectItemTypeAttribute(Type type)
        {
            this._type = type;
        }
        #endregion

        #region Properties
        public virtual Type type
        {
            get { return _type; }
        }

        public virtual bool isWeakReference
        {
            get { return _isWeakReference; }
            set { _isWeakReference = value; }
        }
        #endregion
    }
}
