using System;
using System.Data;
using System.Reflection;

namespace CoreData.Net2
{
    /// <summary>
    /// Represents a parameter and its type/direction.
    /// </summary>
    public class Parameter
    {
        /// <summary>Storage for the property objValue</summary>
        private object _objValue;

        /// <summary>Storage for the property direction</summary>
        private ParameterDirection _direction;

        /// <summary>Storage for the property objType</summary>
        private SqlDbType _objType;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Parameter()
        {
            // objType is not set here, so it keeps the enum default until the caller assigns it.
            objValue = null;
            direction = ParameterDirection.Input;
        }

        /// <summary>
        /// Constructs an Input Parameter and initializes it 
        /// </summary>
        /// <param name="newObject">New Object</param>
        /// <param name="newObjectType">Data type of new object</param>
        public Parameter(object newObject, SqlDbType newObjectType)
        {
            // Input is the default direction. Only Output and InputOutput parameters get values
            // written back after execution.
            objValue = newObject;
            objType = newObjectType;
            direction = ParameterDirection.Input;
        }

        /// <summary>
        /// Constructs an Input Parameter and initializes it 
        /// </summary>
        /// <param name="newObject">New Object</param>
        /// <param name="newObjectType">Data type of new object</param>
        public Parameter(ObjectData newObject, SqlDbType newObjectType)
        {
            // The value is read through the object's value property rather than storing the
            // ObjectData itself, so a plain value is what gets bound to the SQL parameter.
            SetObjectAndType(newObject, newObjectType);
            direction = ParameterDirection.Input;
        }

        /// <summary>
        /// Constructs an Input Parameter and initializes it 
        /// </summary>
        /// <param name="newObject">New Object</param>
        public Parameter(ObjectData newObject)
        {
            // The SQL type comes from the ObjectData itself when the caller does not supply one.
            SqlDbType sqlType = newObject.getDbType();
            SetObjectAndType(newObject, sqlType);
            direction = ParameterDirection.Input;
        }


        /// <summary>
        /// Finds the value of the ObjectData passed in and sets the objValue; also sets the objType
        /// </summary>
        /// <param name="newObject"></param>
        /// <param name="newObjectType"></param>
        private void SetObjectAndType(ObjectData newObject, SqlDbType newObjectType)
        {
            // Looks up the getter of a public property named "value" by reflection. If the type
            // has no such property, GetMethod returns null and Invoke throws.
            MethodInfo myInfo = newObject.GetType().GetMethod("get_value");
            // The value is read once, at construction. Later changes to the ObjectData are not
            // reflected in this parameter.
            objValue = myInfo.Invoke(newObject, null);
            objType = newObjectType;
        }

        /// <summary>
        /// Constructs the Parameter and initializes it to an Output parameter if output is true
        /// </summary>
        /// <param name="newObject"></param>
        /// <param name="newObjectType"></param>
        public Parameter(object newObject, SqlDbType newObjectType, bool output)
        {
            objValue = newObject;
            objType = newObjectType;
            // This boolean form can express only Input or Output. InputOutput needs the
            // ParameterDirection overload.
            if (output)
            {
                direction = ParameterDirection.Output;
            }
            else
            {
                direction = ParameterDirection.Input;
            }
        }

        /// <summary>
        /// Constructs the Paramter and initializes it to a type: Input, Output, or InputOutput.
        /// This way any combination is supported.  If we allowed the output to determine the direction, then we would not be
        /// able to handle the InputOutput direction.
        /// </summary>
        /// <param name="newObject"></param>
        /// <param name="newObjectType"></param>
        /// <param name="paramDirection"></param>
        public Parameter(object newObject, SqlDbType newObjectType, ParameterDirection paramDirection)
        {
            objValue = newObject;
            objType = newObjectType;
            // This constructor is the only one that can create an InputOutput parameter from a
            // plain object.
            direction = paramDirection;
        }

        /// <summary>
        /// Constructs the Parameter and initializes it to a type: Input, Output, or InputOutput.
        /// </summary>
        /// <param name="newObject"></param>
        /// <param name="newObjectType"></param>
        /// <param name="paramDirection"></param>
        public Parameter(ObjectData newObject, SqlDbType newObjectType, ParameterDirection paramDirection)
        {
            SetObjectAndType(newObject, newObjectType);
            direction = paramDirection;
        }

        /// <summary>
        /// Constructs the Parameter and initializes it to a type: Input, Output, or InputOutput.
        /// </summary>
        /// <param name="newObject"></param>
        /// <param name="paramDirection"></param>
        public Parameter(ObjectData newObject, ParameterDirection paramDirection)
        {
            // The type is taken from getDbType, as in the single-argument ObjectData constructor,
            // and the direction is chosen by the caller.
            SqlDbType sqlType = newObject.getDbType();
            SetObjectAndType(newObject, sqlType);
            direction = paramDirection;
        }

        /// <summary>
        /// Sets and retrieve the value of the paramater
        /// </summary>
        public object objValue
        {
            // After execution this holds the returned value for Output and InputOutput parameters,
            // replacing what the caller set.
            get { return _objValue; }
            set { _objValue = value; }
        }

        /// <summary>
        /// Sets and retrieve the direction of the paramater
        /// </summary>
        public ParameterDirection direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        /// <summary>
        /// Sets and retrieve the type of the paramater
        /// </summary>
        public SqlDbType objType
        {
            get { return _objType; }
            set { _objType = value; }
        }
    }
}
