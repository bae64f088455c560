/*
 * A composite database object whose children are built by reflection from its public fields at
 * construction: initInfo creates missing children, registers each through addCDObjectKey and
 * appends the field's TransactionTypeAttribute (or null) to _transactionAttributeList, so the
 * loops walk both with the same index. serialize, deserialize, createCopy and copy loop over those
 * keys and, for non-data children, decide from IsImplyAllData, IsContextServerSide and that
 * attribute whether to act. persist and destroy run database procedures through a reused
 * DatabaseState and keep a shared object cache in step, which RestoreFromCache checks before
 * building an instance. Static tables keyed by type name cache constructors, fields and accessors.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Reflection;

namespace CoreData.Net2
{
	// ObjectUser class

	public abstract class ObjectUser : ObjectDatabase 
	{
		/// <summary>
		/// Constructor signature (name, context) used by initInfo to build data, database and list
		/// children.
		/// </summary>
		public static Type[] TypeArrayOfStringContext = new Type[] { typeof (string), typeof (Context) };
		/// <summary>
		/// Constructor signature used first when building ObjectUser instances; the parameterless
		/// constructor is the fallback.
		/// </summary>
		private static Type[] TypeArrayOfContext = new Type[] { typeof (Context) };
		/// <summary>
		/// Two-level table: type name to a table of method name to MethodInfo, filled by
		/// CacheMethod.
		/// </summary>
		private static Hashtable _cacheMethod;
		/// <summary>
		/// Holds one entry per child that initInfo registers, in field order, so entry i belongs to
		/// the i-th child key in list.
		/// </summary>
		private ArrayList _transactionAttributeList = null;
		/// <summary>
		/// Created on first database call and Reset before each later one, so one instance serves
		/// every procedure run.
		/// </summary>
		private DatabaseState _databaseState = null;
		private bool _isSuccessfulRead = false;
		/// <summary>
		/// Name of the parent's field that holds this object; SetChild matches children by it,
		/// case-insensitively.
		/// </summary>
		private string _fieldName = string.Empty;

		public ObjectUser() 
		{
			// objectName must be set before initInfo, which looks up the type library by it.
			objectName = this.GetType().Name;
			initInfo();
		}

        public ObjectUser(Context context)
            : base(context)
        {
			// Same setup as the parameterless constructor, after the base has received the
			// context.
			objectName = this.GetType().Name;
			initInfo();
		}

		public override void DisposeOf()
		{
			// Only temporary objects release their state; for any other state the call does
			// nothing.
			if (objectState == ObjectState.StateTemporary)
			{
				base.DisposeOf();
				_transactionAttributeList = null;
				_databaseState = null;
				_fieldName = null;
			}
		}

		// new Context overrides the base function set context, so need to override again
		public override void SetObjectContext (Context context)
		{
			// After the base update, the same context is pushed down to every child reached
			// through the key list.
			base.SetObjectContext (context);
			CDObject aItem;
			ArrayList tmpList = this.list;
			int count = tmpList.Count;
			for (int i=0; i<count; i++)
			{ aItem = listTemp[((CDObjectKey)tmpList[i]).tempPk] as CDObject;
				aItem.SetObjectContext (context);
			}
		}
		
		// Inherited virtual functions for serializing the object data into a xml document
		public override void serialize(System.Xml.XmlDocument doc, System.Xml.XmlElement element)
		{
			// The element is named after the runtime type and carries the pk, which deserialize on
			// the server side reads back from the child node.
			System.Xml.XmlElement node = objectXml.addElementEx(doc, element, this.GetType().Name, string.Empty);
			node.SetAttribute(CDTypeAttribute, CDTypeClass);
			node.SetAttribute(PkXml, pk.ToString());
			CDObject aItem;
			TransactionTypeAttribute aTransactionAttribute;
			ArrayList tmpList = this.list;
			int count = tmpList.Count;
			Boolean serializeObject;
			for (int i=0; i<count; i++)
			{ aItem = listTemp[((CDObjectKey)tmpList[i]).tempPk] as CDObject;
				if (aItem is ObjectData)
				{ aItem.serialize(doc, node);
				}
				else
				{ serializeObject = false;
					// Plain data children are always written; for the rest, IsImplyAllData writes
					// everything, server side writes only children whose attribute is present and
					// marked output, and client side writes all of them.
					if (ObjectContext.IsImplyAllData)
					{ serializeObject = true;
					}
					else if (ObjectContext.IsContextServerSide)
					{ aTransactionAttribute = _transactionAttributeList[i] as TransactionTypeAttribute;
						if (aTransactionAttribute != null)
						{ if ((ObjectContext.IsContextServerSide && aTransactionAttribute.IsOutput) || (!ObjectContext.IsContextServerSide && aTransactionAttribute.IsInput))
							{ serializeObject = true;
							}
						}
					}
					else
					{ serializeObject = true;
					}
					if (serializeObject)
					{ aItem.serialize(doc, node);
					}
				}
			}
		}
		
		// Inherited virtual functions for de-serializing the object data from a xml document
		public override void deserialize(System.Xml.XmlNode node)
		{
			CDObject aItem;
			TransactionTypeAttribute aTransactionAttribute;
			ArrayList tmpList = this.list;
			int count = tmpList.Count;
			for (int i=0; i<count; i++)
			{ try
				{ aItem = listTemp[((CDObjectKey)tmpList[i]).tempPk] as CDObject;
					// A nested ObjectUser reads from its own sub-node, found by its type name, and
					// starts from hint 0 rather than from this object's index.
					if (aItem is ObjectUser)
					{ System.Xml.XmlNode childNode = node.SelectSingleNode(aItem.GetType().Name);
						// The child takes the parent's state before reading, so the read runs
						// under the same state as the parent.
						aItem.objectState = this.objectState;
						aItem.deserializeWithHint(childNode, 0);
						if (ObjectContext.IsContextServerSide)
						{ System.Xml.XmlAttributeCollection attribCollection = childNode.Attributes;
							// Use GetNamedItem to compare attribute names for performance
							System.Xml.XmlAttribute attrib = attribCollection[PkXml];
							// On the server a nested object without a pk attribute throws, but the
							// catch below turns that into a posted message.
							if (attrib != null)
							{ aItem.pk = Utility.intParse(attrib.Value);
							}
							else
							{ throw(new Exception("ObjectUser.deserialize () could not find Pk attribute for object in transaction"));
							}
						}
					}
					else
					{ Boolean deserializeObject = false;
						// Non-data children read from this same node with their index i as the
						// hint.
						aTransactionAttribute = _transactionAttributeList[i] as TransactionTypeAttribute;
						if (ObjectContext.IsImplyAllData)
						{ deserializeObject = true;
						}
						else if (ObjectContext.IsContextServerSide)
						{ if (aTransactionAttribute != null)
							{ if (aTransactionAttribute.IsInput)
								{ deserializeObject = true;
								}
							}
						}
						else
						{ if (aTransactionAttribute != null)
							{ if (aTransactionAttribute.IsOutput)
								{ deserializeObject = true;
								}
							}
						}
						if (deserializeObject)
						{ aItem.objectState = this.objectState;
							aItem.deserializeWithHint(node, i);
						}
					}
				}
				catch (Exception ex)
				{ if (!IsOptimizeForSilCore)
					{ Post("ObjectUser (" + objectName + ") deserialize exception: " + ex.Message);
					}
				}
			}
			// Set after every child, even when some failed, so the next persist inserts or updates
			// the object.
			objectState = ObjectState.StateNew;
		}
		
		// Write all the object attributes to the database
		// This writes/rewrites the object to the database
		public override void persist(bool isRecursive)
		{ switch (objectState)
			{ case ObjectState.StateNew:
					if (_databaseState == null) { _databaseState = new DatabaseState(); }
					else { _databaseState.Reset(); }
					new ProcObjectInsert().execute(this, _databaseState, isRecursive);
					objectState = ObjectState.StateClean;
					break;
				case ObjectState.StateClean:
					break;
				case ObjectState.StateDirty:
					if (_databaseState == null) { _databaseState = new DatabaseState(); }
					else { _databaseState.Reset(); }
					if (inDatabase)
					{ new ProcObjectUpdate().execute(this, _databaseState, isRecursive);
					}
					else
					{ new ProcObjectInsert().execute(this, _databaseState, isRecursive);
					}
					objectState = ObjectState.StateClean;
					break;
			}
			// Set for every state, including Clean and any state the switch does not handle.
			inDatabase = true;
	
			// Add the object to the object cache
			if (!_isInCache)
			{	AddToCache(this);
			}
		}
		
		// Read all the object data from the database
		[System.Obsolete("Use the RestoreFromCache () method instead", true)]
		public override void restore(bool isRecursive)
		{
			if (this.pk != 0)
			{
				restoring = true;
				if (_databaseState == null) { _databaseState = new DatabaseState(); }
				else { _databaseState.Reset(); }
				new ProcObjectRead().execute(this, _databaseState, isRecursive);
				objectState = ObjectState.StateClean;
				inDatabase = true;
				restoring = false;
			}
		}
		
		// Try to retrieve the object from the cache of objects
		// If it wasn't there then retrieve the object from the database and add it to the cache
		// If not create a new one
		public static ObjectUser RestoreFromCache(Context context, Type objectType, int pk)
		{
			ObjectUser user = null;
			if (pk != 0)
			{
				// The cache is looked up by the type's simple name and the pk.
				ObjectDatabase database = Cache(objectType.Name, pk);
				if (database != null)
				{
					user = (ObjectUser) database;
				}
				else
				{	Boolean constructorNone = false;
					// Cached constructors are checked first, a (Context) one before a
					// parameterless one; only when neither is cached is reflection used, and its
					// result is stored.
					ConstructorInfo constructor = (ConstructorInfo) _cacheConstructorContext[objectType.Name];
					if (constructor == null)
					{ constructor = (ConstructorInfo) _cacheConstructorNone[objectType.Name];
						if (constructor != null)
						{ constructorNone = true;
						}
						else
						{ constructor = objectType.GetConstructor(TypeArrayOfContext);
							if (constructor != null)
							{ _cacheConstructorContext[objectType.Name] = constructor;
							}
							else
							{ constructor = objectType.GetConstructor(Type.EmptyTypes);
								_cacheConstructorNone[objectType.Name] = constructor;
								constructorNone = true;
							}
						}
					}
					// A parameterless constructor leaves the context unset, so it is applied
					// afterwards.
					if (constructorNone)
					{ user = (ObjectUser) constructor.Invoke(null);
						user.SetObjectContext(context);
					}
					else
					{ user = (ObjectUser) constructor.Invoke(new Object[] { context });
					}
					user.pk = pk;
					user.restore();
					AddToCache(user);
				}
			}
			return user;
		}
		
		// Remove all the object attributes to the database
		public override void destroy(bool isRecursive)
		{
			if (_databaseState == null) { _databaseState = new DatabaseState(); }
			else { _databaseState.Reset(); }
			new ProcObjectDelete().execute(this, _databaseState, isRecursive);
			objectState = ObjectState.StateNew;
			inDatabase = false;
	
			// Remove the object from the object cache
			RemoveFromCache(this);
			// Zeroed only after RemoveFromCache, which receives the object while its pk still
			// holds the old value.
			pk = 0;
		}

		/// <summary>
		/// Looks up the type's table, then the method, and calls GetMethod on a miss at either
		/// level. A null result is stored but still counts as a miss next time.
		/// </summary>
		private MethodInfo CacheMethod(Type type, string methodName)
		{ MethodInfo methodInfo;
			Hashtable methodList = _cacheMethod[type.Name] as Hashtable;
			if (methodList != null)
			{ methodInfo = methodList[methodName] as MethodInfo;
				if (methodInfo == null)
				{ methodInfo = type.GetMethod(methodName);
					methodList[methodName] = methodInfo;
				}
			}
			else
			{ methodList = new Hashtable();
				_cacheMethod[type.Name] = methodList;
				methodInfo = type.GetMethod(methodName);
				methodList[methodName] = methodInfo;
			}
			return methodInfo;
		}
	    static ObjectUser () 
		{
			_cacheMethod = new Hashtable(100);
		}
	
		/// <summary>
		/// Builds a fresh instance of the same runtime type and copies the children index by index.
		/// Both lists come from initInfo on the same type, so their indexes line up. The copy ends
		/// in StateNew.
		/// </summary>
		public override CDObject createCopy()
		{
			this.restore();

			Type type = this.GetType();
			Boolean constructorNone = false;
			ConstructorInfo constructor = (ConstructorInfo) _cacheConstructorContext[type.Name];
			if (constructor == null)
			{ constructor = (ConstructorInfo) _cacheConstructorNone[type.Name];
				if (constructor != null)
				{ constructorNone = true;
				}
				else
				{ constructor = type.GetConstructor(TypeArrayOfContext);
					if (constructor != null)
					{ _cacheConstructorContext[type.Name] = constructor;
					}
					else
					{ constructor = type.GetConstructor(Type.EmptyTypes);
						_cacheConstructorNone[type.Name] = constructor;
						constructorNone = true;
					}
				}
			}
			ObjectUser user = null;
			if (constructorNone)
			{ user = (ObjectUser) constructor.Invoke(null);
				user.SetObjectContext(this.ObjectContext);
			}
			else
			{ user = (ObjectUser) constructor.Invoke(new Object[] { this.ObjectContext });
			}
			ArrayList fromList = this.list;
			ArrayList toList = user.list;
			CDObject fromObject, toObject;
			Type objectType;
			// The count comes from the new object's list, which has the same layout as this one.
			int count = toList.Count;
			ObjectData fromData, toData;
			MethodInfo getvalue, setvalue;
			Boolean copyObject;
			TransactionTypeAttribute aTransactionAttribute;
			ObjectList fromObjectList, toObjectList;
			int count2;
			for (int i=0; i<count; i++)
			{ fromObject = listTemp[((CDObjectKey)fromList[i]).tempPk] as CDObject;
				objectType = fromObject.GetType();
				// Only types deriving directly from ObjectData take the value path; their values
				// move through the get_value and set_value accessors.
				if (objectType.BaseType == typeof(ObjectData))
				{ fromData = (ObjectData) fromObject;
					getvalue = CacheMethod(objectType, "get_value");
					toData = (ObjectData) user.listTemp[((CDObjectKey)toList[i]).tempPk];
					setvalue = CacheMethod(objectType, "set_value");
					setvalue.Invoke(toData, new object[] { getvalue.Invoke(fromObject, null) } );
					toData.objectState = ObjectState.StateNew;
				}
				else
				// Copy ObjectUser objects, arrays, items and lists
				{ copyObject = false;
					// The same choice as serialize: all with IsImplyAllData, on the server only
					// children marked output, and everything on the client.
					if (ObjectContext.IsImplyAllData)
					{ copyObject = true;
					}
					else if (ObjectContext.IsContextServerSide)
					{ aTransactionAttribute = _transactionAttributeList[i] as TransactionTypeAttribute;
						if (aTransactionAttribute != null)
						{ if ((ObjectContext.IsContextServerSide && aTransactionAttribute.IsOutput) || !ObjectContext.IsContextServerSide)
							{ copyObject = true;
							}
						}
					}
					else
					{ copyObject = true;
					}
					if (copyObject && fromObject is ObjectUser)
					{ toObject = fromObject.createCopy();
						((ObjectUser) toObject).parent = user;
						// Replaces the placeholder child that initInfo created in the new object.
						// SetChild needs that placeholder's parent to be the new object, which
						// holds when initInfo created it.
						user.SetChild((ObjectUser) user.listTemp[((CDObjectKey)toList[i]).tempPk], (ObjectUser) toObject);
					}
					else if (copyObject)
					{ fromObjectList = (ObjectList) fromObject;
						toObjectList = (ObjectList) user.listTemp[((CDObjectKey)toList[i]).tempPk];
						count2 = fromObjectList.count;
						for (int j=0; j<count2; j++)
						{ toObjectList.addObject(fromObjectList[j].createCopy());
						}
					}
				}
			}
			user.objectState = ObjectState.StateNew;
			return user;
		}

		/// <summary>
		/// Swaps this object for value inside its parent; parent must be set and must hold this
		/// object under its FieldName.
		/// </summary>
		public void Set(ObjectUser value)
		{
			parent.SetChild(this, value);
		}

		/// <summary>
		/// Requires a non-null rhs with the same objectName (case-insensitive) and lhs to be a
		/// child of this. The child is replaced in the key list first, then in the matching public
		/// field.
		/// </summary>
		public void SetChild(ObjectUser lhs, ObjectUser rhs)
		{
			if (rhs != null)
			{ string existingLhsFieldName = lhs.FieldName;
				Boolean found = false;
				// Assigned before the checks below, so rhs keeps lhs's field name even when a
				// check throws.
				rhs.FieldName = lhs.FieldName;
				if (string.Compare(lhs.objectName, rhs.objectName, true) != 0)
				{ throw (new Exception("ObjectUser.SetChild(...) - lhs and rhs are not of the same type!"));
				}
				if (lhs.parent != this)
				{ throw (new Exception("ObjectUser.SetChild(...) - lhs is not a child of this!"));
				}

				// Work with the structures that do not have an associated member variable in this object
				CDObject tmpObject;
				string name;
				foreach (CDObjectKey myAction in list)
				{ tmpObject = listTemp[myAction.tempPk] as CDObject;
					if (tmpObject is ObjectUser)
					{ name = ((ObjectUser) tmpObject).FieldName;
						if (string.Compare(name, existingLhsFieldName, true) == 0)
						{ listTemp[myAction.tempPk] = rhs;
							found = true;
							break;
						}
					}
				}
				
				// Work with the structures with an associated member variable in this object
				if (found)
				{ Type type = this.GetType();
					string typeName = type.Name;
					// Shares the field cache that initInfo fills.
					FieldInfo[] myFieldArray = (FieldInfo[]) _cacheField[typeName];
					if (myFieldArray == null)
					{ myFieldArray = type.GetFields();
						_cacheField[typeName] = myFieldArray;
					}
					CDObject myObject = null;
					int myFieldArrayLength = myFieldArray.GetLength (0);
					FieldInfo myField;
					string fieldName;
					for (int MyFieldArrayIndex = 0; MyFieldArrayIndex < myFieldArrayLength; MyFieldArrayIndex++)
					{ myField = myFieldArray[MyFieldArrayIndex];
						// Only fields whose type derives directly from ObjectUser are candidates,
						// matched by name against the old field name.
						if (myField.FieldType.BaseType == typeof (ObjectUser))
						{ fieldName = myField.Name;
							myObject = (CDObject) myField.GetValue(this);
							if (string.Compare(fieldName, existingLhsFieldName, true) == 0)
							{ myField.SetValue(this, rhs);
								break;
							}
						}
					}
				}
				else
				{ throw (new Exception("ObjectUser.SetChild(...) - lhs is not a memeber of this. Misuse of ObjectUser.Set(...)"));
				}
			}
			else
			{ throw (new Exception("ObjectUser.SetChild(...) - SetChild refuses to set the reference to null."));
			}
		}
				
		/// <summary>
		/// Overwrites this object's children with values from fromObject, index by index; both must
		/// have the same child layout. Data children take the source pk and become Dirty.
		/// </summary>
		public void copy(ObjectUser fromObject)
		{
			this.restore();

			ArrayList toList = this.list;
			ArrayList fromList = fromObject.list;
			Type objectType;
			CDObject fromObject2, toObject;
			int count = toList.Count;
			for (int i=0; i<count; i++)
			{ toObject = listTemp[((CDObjectKey)toList[i]).tempPk] as CDObject;
				objectType = toObject.GetType();
				if (objectType.BaseType == typeof(ObjectData))
				{ ObjectData fromData = (ObjectData) fromObject.listTemp[((CDObjectKey)fromList[i]).tempPk];
					MethodInfo getvalue = CacheMethod(objectType, "get_value");
					ObjectData toData = (ObjectData) toObject;
					MethodInfo setvalue = CacheMethod(objectType, "set_value");
					setvalue.Invoke(toObject, new Object[] { getvalue.Invoke(fromData, null) } );
					toData.objectState = ObjectState.StateDirty;
					toData.pk = fromData.pk;
				}
				else
				{ TransactionTypeAttribute aTransactionAttribute;
					Boolean copyObject = false;
					if (ObjectContext.IsImplyAllData)
					{ copyObject = true;
					}
					else if (ObjectContext.IsContextServerSide)
					{ aTransactionAttribute = _transactionAttributeList[i] as TransactionTypeAttribute;
						if (aTransactionAttribute != null)
						{ if ((ObjectContext.IsContextServerSide && aTransactionAttribute.IsOutput) || !ObjectContext.IsContextServerSide)
							{ copyObject = true;
							}
						}
					}
					else
					{ copyObject = true;
					}
					// Nested objects copy in place, recursively.
					if (copyObject && toObject is ObjectUser)
					{ ((ObjectUser) toObject).copy((ObjectUser) fromObject.listTemp[((CDObjectKey)fromList[i]).tempPk]);
					}
					else if (copyObject)
					{ ObjectList toObjectList = (ObjectList) toObject;
						// Each existing element is destroyed, which deletes it from the database,
						// before the list is cleared and filled with copies of the source
						// elements.
						int count2 = toObjectList.count;
						for (int j=0; j<count2; j++)
						{ ObjectUser toObjectUser = (ObjectUser) toObjectList[j];
							toObjectUser.destroy();
						}
						toObjectList.clear();
						ObjectList fromObjectList = (ObjectList) fromObject.listTemp[((CDObjectKey)fromList[i]).tempPk];
						count2 = fromObjectList.count;
						for (int j=0; j<count2; j++)
						{ toObjectList.addObject(fromObjectList[j].createCopy());
						}
					}
				}
			}
			// A new object stays new, so persist still inserts it; only a clean object becomes
			// dirty.
			if (objectState == ObjectState.StateClean)
			{	objectState = ObjectState.StateDirty;
			}
		}
		
		public CDObject this[CDObjectKey nKey]
		{
			get
			{ // The CDObjectKey object contains the temporary reference to the actual item
				// Returns null when the entry is not a CDObject.
				CDObject foundObject = listTemp[nKey.tempPk] as CDObject;
				return foundObject;
			}
		}
		
		/// <summary>
		/// Attached by initInfo to each child on the server side. A child becoming New or Dirty
		/// marks this object Dirty, unless a restore is running; a change to Clean leaves this
		/// object's state as it is.
		/// </summary>
		public void subStatusChange (Object sender, ObjectEventArgs e)
		{
			if (!restoring)
			{ switch (e.state)
				{ case ObjectState.StateNew:
					case ObjectState.StateDirty:
						objectState = ObjectState.StateDirty;
						break;
				}
			}
		}

		/// <summary>
		/// Flags the field's current value as an XML attribute when the field has
		/// IsXmlAttributeAttribute; the value must already exist, so initInfo calls this after
		/// creating it.
		/// </summary>
		protected void PopulateFieldAttributes(FieldInfo fieldInfo)
		{
			object[] attribs = fieldInfo.GetCustomAttributes (typeof(IsXmlAttributeAttribute), true);
			if (attribs.Length > 0)
			{ object myData = fieldInfo.GetValue (this);
				if (myData is ObjectData)
				{ ((ObjectData) myData).IsXmlAttribute = true;
				}
			}
		}
		
		private void initInfo()
		{
			// Runs only while list is null, so the child setup happens once per instance.
			if (list == null)
			{ TypeLibrary aTypeLibrary = CDObject.GetTypeLibrary(objectName);
				// Without a type library for objectName, construction fails with this exception.
				if (aTypeLibrary == null)
				{ throw (new Exception("ObjectUser.initInfo () could not get TypeLibrary for object: " + objectName));
				}
				// Fields come from the type the library returns for objectName, not from
				// GetType().
				Type type = aTypeLibrary.GetTypeFromLibrary(this.objectName);
					
				this.ObjectContext.ContextTypeLibrary = aTypeLibrary;
				ArrayList myActionArray = new ArrayList();
				list = myActionArray;
				_transactionAttributeList = new ArrayList();
				string typeName = type.Name;
				FieldInfo[] myFieldArray = (FieldInfo[]) _cacheField[typeName];
				if (myFieldArray == null)
				{ myFieldArray = type.GetFields();
					_cacheField[typeName] = myFieldArray;
				}
				CDObject myObject = null;
				ConstructorInfo myConstructor;
				int myFieldArrayLength = myFieldArray.GetLength (0);
				FieldInfo myField;
				// Fields are classified by their type's direct base type; any other field is
				// skipped by continue and adds no attribute entry.
				for (int MyFieldArrayIndex = 0; MyFieldArrayIndex < myFieldArrayLength; MyFieldArrayIndex++)
				{ myField = myFieldArray[MyFieldArrayIndex];
					// Data fields left null are created with their field name and the context.
					if (myField.FieldType.BaseType == typeof (ObjectData))
					{ myObject = (CDObject) myField.GetValue (this);
						if (myObject == null)
						{ myConstructor = (ConstructorInfo) _cacheConstructorStringContext[myField.FieldType.Name];
							if (myConstructor == null)
							{ myConstructor = myField.FieldType.GetConstructor(TypeArrayOfStringContext);
								_cacheConstructorStringContext[myField.FieldType.Name] = myConstructor;
							}
							myObject = (CDObject) myConstructor.Invoke(new Object[] { myField.Name, this.ObjectContext });
							myField.SetValue(this, myObject);
						}
						if (!IsOptimizeForSilCore)
						{ PopulateFieldAttributes(myField);
						}
						// A ValueDefaultAttribute on an ObjectBool field sets that value's
						// default.
						if (myField.FieldType == typeof (CoreData.Net2.ObjectBool))
						{ ValueDefaultAttribute bDefault = (ValueDefaultAttribute) System.Attribute.GetCustomAttribute (myField, typeof (CoreData.Net2.ValueDefaultAttribute));
							if (bDefault != null)
							{ ((ObjectData) (object) myObject).SetDefaultValue(bDefault.BooleanValue);
							}
						}
						this.addCDObjectKey(myObject);
						// Change events are wired only for non-temporary objects on the server
						// side.
						if (objectState != ObjectState.StateTemporary)
						{ if (this.ObjectContext.IsContextServerSide)
							{ myObject.AddEventHandler (new ObjectEventHandler (this.subStatusChange));
							}
						}
					}
					else if (myField.FieldType.BaseType == typeof (ObjectDatabase))
					{ myObject = (CDObject) myField.GetValue (this);
						if (myObject == null)
						{ myConstructor = (ConstructorInfo) _cacheConstructorStringContext[myField.FieldType.Name];
							if (myConstructor == null)
							{ myConstructor = myField.FieldType.GetConstructor(TypeArrayOfStringContext);
							 	_cacheConstructorStringContext[myField.FieldType.Name] = myConstructor;
							}
							myObject = (CDObject) myConstructor.Invoke(new Object[] { myField.Name, this.ObjectContext });
							((ObjectDatabase) (object) myObject).parent = this;
							myField.SetValue(this, myObject);
						}
						// An ObjectList field takes its element type and weak-reference flag from
						// ObjectListTypeAttribute.
						if (myField.FieldType == typeof (CoreData.Net2.ObjectList))
						{ ObjectListTypeAttribute attrib = (ObjectListTypeAttribute) System.Attribute.GetCustomAttribute (myField, typeof (ObjectListTypeAttribute));
							if (attrib != null)
							{ ((ObjectList) (object) myObject).type = attrib.type;
								((ObjectList) (object) myObject).isWeakReference = attrib.isWeakReference;
							}
							((ObjectList) (object) myObject).parent = this;
						}
						((ObjectDatabase) (object) myObject).TransactionAttribute = (TransactionTypeAttribute) System.Attribute.GetCustomAttribute (myField, typeof (TransactionTypeAttribute));
						this.addCDObjectKey(myObject);
						if (objectState != ObjectState.StateTemporary)
						{ if (this.ObjectContext.IsContextServerSide)
							{ myObject.AddEventHandler (new ObjectEventHandler (this.subStatusChange));
							}
						}
					}
					else if (myField.FieldType.BaseType == typeof (ObjectList))
					{ myObject = (CDObject) myField.GetValue (this);
						if (myObject == null)
						{ myConstructor = (ConstructorInfo) _cacheConstructorStringContext[myField.FieldType.Name];
							if (myConstructor == null)
							{ myConstructor = myField.FieldType.GetConstructor(TypeArrayOfStringContext);
								_cacheConstructorStringContext[myField.FieldType.Name] = myConstructor;
							}
							myObject = (CDObject) myConstructor.Invoke(new Object[] { myField.Name, this.ObjectContext });
							myField.SetValue(this, myObject);
						}
						if (myField.FieldType == typeof (CoreData.Net2.ObjectItem))
						{ ObjectItemTypeAttribute attrib = (ObjectItemTypeAttribute) System.Attribute.GetCustomAttribute (myField, typeof (ObjectItemTypeAttribute));
							if (attrib != null)
							{ ((ObjectItem) (object) myObject).type = attrib.type;
								((ObjectItem) (object) myObject).isWeakReference = attrib.isWeakReference;
							}
						}
						((ObjectList) (object) myObject).parent = this;
						((ObjectDatabase) (object) myObject).TransactionAttribute = (TransactionTypeAttribute) System.Attribute.GetCustomAttribute (myField, typeof (TransactionTypeAttribute));
						this.addCDObjectKey(myObject);
						if (objectState != ObjectState.StateTemporary)
						{ if (this.ObjectContext.IsContextServerSide)
							{ myObject.AddEventHandler (new ObjectEventHandler (this.subStatusChange));
							}
						}
					}
					else if (myField.FieldType.BaseType == typeof (ObjectUser))
					{ myObject = (CDObject) myField.GetValue (this);
						if (myObject == null)
						{ Boolean myConstructorNone = false;
							myConstructor = (ConstructorInfo) _cacheConstructorContext[myField.FieldType.Name];
							if (myConstructor == null)
							{ myConstructor = (ConstructorInfo) _cacheConstructorNone[myField.FieldType.Name];
								if (myConstructor != null)
								{ myConstructorNone = true;
								}
								else
								{ myConstructor = myField.FieldType.GetConstructor(TypeArrayOfContext);
									if (myConstructor != null)
									{ _cacheConstructorContext[myField.FieldType.Name] = myConstructor;
									}
									else
									{ myConstructor = myField.FieldType.GetConstructor(Type.EmptyTypes);
										_cacheConstructorNone[myField.FieldType.Name] = myConstructor;
										myConstructorNone = true;
									}
								}
							}
							if (myConstructorNone)
							{ myObject = (CDObject) myConstructor.Invoke(null);
								myObject.SetObjectContext(this.ObjectContext);
							}
							else
							{ myObject = (CDObject) myConstructor.Invoke(new Object[] { this.ObjectContext });
							}
							((ObjectUser) (object) myObject).parent = this;
							((ObjectUser) (object) myObject).FieldName = myField.Name;
							// Parent and FieldName are set only for children created here; a field
							// that was already filled keeps its own values, and SetChild relies on
							// both.
							myField.SetValue(this, myObject);
						}
						((ObjectDatabase) (object) myObject).TransactionAttribute = (TransactionTypeAttribute) System.Attribute.GetCustomAttribute (myField, typeof (TransactionTypeAttribute));
						this.addCDObjectKey(myObject);
						if (objectState != ObjectState.StateTemporary)
						{ if (this.ObjectContext.IsContextServerSide)
							{ myObject.AddEventHandler (new ObjectEventHandler (this.subStatusChange));
							}
						}
					}
					else
					{ continue;
					}
					// This is appended for every field added above.
					_transactionAttributeList.Add ((TransactionTypeAttribute) System.Attribute.GetCustomAttribute (myField, typeof (TransactionTypeAttribute)));
				}
			}
		}

		/// <summary>
		/// Returns the live list, not a copy.
		/// </summary>
		public ArrayList transactionAttributeList { get { return _transactionAttributeList; } }
		public bool IsSuccessfulRead { get { return _isSuccessfulRead; } set { _isSuccessfulRead = value; } }
		/// <summary>
		/// Set by initInfo for ObjectUser children it creates, and copied to the replacement by
		/// SetChild.
		/// </summary>
		public string FieldName { get { return _fieldName; } set { _fieldName = value; } }
	}
}
