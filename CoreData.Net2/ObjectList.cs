/*
 * Typed list of CDObjects held as CDObjectKey entries plus listTemp. On the server side it loads
 * its contents lazily through restoreOnDemand, which runs the relation-clean and object-read
 * procedures for the parent, and almost every accessor calls it first. Items are resolved from the
 * static cache by pk or from listTemp by temp key. Serialization writes an element with CDType
 * list and CDListType attributes; deserialization rebuilds children from each CDType, creating
 * classes by reflection with cached constructors. Subscribing to child status changes lets the
 * list become dirty when a child does.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Xml;
using System.Data.SqlClient;

using CoreData.Net2;
namespace CoreData.Net2
{
	/// <summary>
	/// ObjectList is the container for all lists on the client or in the database.
	/// </summary>
	public class ObjectList : ObjectDatabase, IEnumerable
	{
		private System.Type _type;




		override public void serialize (XmlDocument doc, XmlElement element)
		{
				
			// The element and its two type attributes are always written; only writing the
			// children depends on isSerialize.
			XmlElement root = objectXml.addElementEx (doc, element,  objectName, string.Empty);
			root.SetAttribute (CDTypeAttribute, CDTypeList);
			root.SetAttribute (CDListTypeAttribute, type.Name);

			// Children are written for an ObjectItem, when the context implies all data, on the
			// client side, and on the server side only when the field's TransactionAttribute marks
			// it as output.
			bool isSerialize = false;
			if (this is ObjectItem)
				isSerialize = true;
			else if (ObjectContext.IsImplyAllData)
				isSerialize = true;		
			else if (ObjectContext.IsContextServerSide)
				{
				if (TransactionAttribute != null)
					if (TransactionAttribute.IsOutput)
						isSerialize = true;
				}
			else
				isSerialize = true;

			if (isSerialize)
				{
				// Loads first, so on the server side the stored children are the ones written.
				restoreOnDemand ();
	
				int count = list.Count;
				for (int i = 0; i < count; i ++)
					{
					CDObject item = this[i];
		
					item.serialize (doc, root);
					}
				}
		}
		public override void deserialize (XmlNode node)
		{
			// On the server side this sets restored before clearing, so a later access does not
			// reload over the items read from XML.
			restoreOnDemand ();
			
			list.Clear ();
			listTemp.Clear ();
	
			XmlNode root = objectXml.getNodeByName (node, objectName);
			// With no matching element, the list is left empty and objectState is not changed.
			if (root == null)
				{
				return;	
				}

			XmlNodeList listClass = root.ChildNodes;
			int size = listClass.Count;

			CDObject obj = null;
	
			for (int i = 0; i < size; i ++)
				{
				XmlNode item = listClass[i];
				XmlAttributeCollection attributes = item.Attributes;
				// Child elements without attributes, or without a CDType attribute, are skipped.
				if (attributes == null)
					{
					continue;
					}
				XmlAttribute attribute;
				TypeLibrary library = null;
				if (null != (attribute = attributes[CDTypeAttribute]))
   					{
					bool isClass = false;
					 
					switch (attribute.Value)
						{
						case CDTypeString:
							{
							obj = new ObjectString (item.Name)  ; 
							break;
							}
						case CDTypeDateTime:
							{
							obj = new ObjectDateTime (item.Name)  ; 
							break;
							}
						case CDTypeInt:
							{		
							obj = new ObjectInt (item.Name)  ;			
							break;
							}
						case CDTypeBool:
							{	
							obj = new ObjectBool (item.Name)  ;
							break;
							}		
						case CDTypeDouble:
							{
							obj = new ObjectDouble (item.Name)  ;
							break;
							}		
						case CDTypeBinary:
							{
							obj = new ObjectBinary (item.Name)  ;
							break;
							}		
						case CDTypeList:
							{
							// A nested list takes its element type from the library that knows the
							// CDListType name; this list's context is given that library and
							// passed on.
							attribute = attributes[CDListTypeAttribute];
							obj = new ObjectList (item.Name)  ;
							library = CDObject.GetTypeLibrary (attribute.Value);
							((ObjectList)obj).type = library.GetTypeFromLibrary (attribute.Value);
							Context objContext = this.ObjectContext;
							objContext.ContextTypeLibrary = library;
							obj.SetObjectContext (objContext);
							break;
							}		
				 
						case CDTypeClass:
						case CDTypeTransactionStatus:
							// Class and txnStatus elements are resolved by element name; a name no
							// library knows throws.
							library = CDObject.GetTypeLibrary (item.Name);
							if (library == null)
								{
								throw new Exception ("class named " + item.Name + " was not found.");	
								}
							isClass = true;
							break;
		
						default:
							throw new Exception ("the type " + attribute.Value + " is not valid.");	
						}

					if (isClass)
					{
					Type typeClass = library.GetTypeFromLibrary (item.Name);
	
					bool isConstruct = false;

					// get cached constructor info - much faster than lookup!!!
					ConstructorInfo constructor =  (ConstructorInfo) (_cacheConstructorContext [typeClass.Name]);
					// Caches are keyed by type Name. A constructor taking a Context is preferred,
					// otherwise the parameterless one is used, and isConstruct marks the
					// parameterless case.
					if (constructor == null)
					{
		
					constructor =  (ConstructorInfo) (_cacheConstructorNone [typeClass.Name]);
					if (constructor != null)
						{
						isConstruct = true;
						}
					else
					{
											
					constructor = typeClass.GetConstructor (TypeArrayOfContext);
					if (constructor != null)
						{			
						_cacheConstructorContext [typeClass.Name] = constructor;
						}
					else
						{
						constructor = typeClass.GetConstructor (Type.EmptyTypes);	
						_cacheConstructorNone [typeClass.Name] = constructor;
						isConstruct = true;
						}
					}
					}

	
					if (isConstruct)
						{
						// An object built without arguments receives this list's context
						// afterwards.
						obj = (CDObject) constructor.Invoke (null);
						obj.SetObjectContext (this.ObjectContext); 
						}
					else
						{
						obj = (CDObject) constructor.Invoke (new object[] { ObjectContext });
						}

					// The Pk attribute, when present, sets the pk before the child is registered.
					attribute = attributes[PkXml];
					if (attribute != null)
						obj.pk = Utility.intParse (attribute.Value);
					}

					// Each child takes this list's state before reading its own XML.
					obj.objectState = objectState;
		
					obj.deserializeWithHint (item, 0);
		
					addCDObjectKey (obj);
					}
				}	
		
			// The list ends New; the setter raises the event unless a restore is in progress.
			objectState = ObjectState.StateNew;
		}
		/// <summary>
		/// All Objects descended from ObjectDatabase MUST implement this method
		/// Normally, this would write itself and all relationship tables.
		/// </summary>
		public override void persist (bool isRecursive)
		{
		}
		/// <summary>
		/// All Objects descended from ObjectDatabase MUST implement this method
		/// Normally, this would read itself and all relationship tables.
		/// </summary>
		/// <param name="isRecursive"></param>
		public override void restore (bool isRecursive)
		{
		}	
		/// <summary>
		/// All Objects descended from ObjectDatabase MUST implement this method
		/// Normally, this would remove itself and all a relationship tables.
		/// </summary>
		/// <param name="isRecursive"></param>
		public override void destroy (bool isRecursive)
		{
		}	

		/// <summary>
		/// Default Constructor
		/// </summary>
		public ObjectList (string strName) : base (strName)
		{
		  
			list = new ArrayList ();
		}
		/// <summary>
		/// Cache Context Constructor
		/// </summary>
		/// <param name="strName"></param>
		/// <param name="context"></param>
		public ObjectList (string strName, Context context) : base (strName, context)
		{
			list = new ArrayList ();
		}

		/// <summary>
		/// set type of objects
		/// </summary>
		public System.Type type
		{
			get 
			{
				return _type;
			}
			set 
			{
				_type = value;
			}
		}



		/// <summary>
		/// ObjectListEnumerator
		/// </summary>
		public class ObjectListEnumerator :IEnumerator, IDisposable
			{
			private int nIndex;
			private ObjectList collection;
			public ObjectListEnumerator(ObjectList coll)
				{
				collection = coll;
				nIndex = -1;
				}
			public void Reset() // IEnumerator
				{
				nIndex = -1;
				}
			/// <summary>
			/// The bound is count, which triggers loading; Current goes through the indexer, so
			/// each item is resolved when it is read.
			/// </summary>
			public bool MoveNext()
				{
				nIndex ++;
				return ( nIndex < collection.count );
				}
			public CDObject Current
				{
				get
					{
					return collection[nIndex];
					}
				}
			object IEnumerator.Current
				{
				get
					{
					return Current;
					}
				}
			public void Dispose ()	// IDisposable
				{
				collection = null;
				}
			}
		public ObjectListEnumerator GetEnumerator()
			{
			return new ObjectListEnumerator(this);
			}
		IEnumerator IEnumerable.GetEnumerator()
			{
			return GetEnumerator();
			}
		/// <summary>
		/// Passes a child's non-Clean state on to this list: a child going Dirty makes the list
		/// Dirty and raises the list's own event. It is ignored while restoring, so loading does
		/// not mark the list.
		/// </summary>
		public void subStatusChange (object sender, ObjectEventArgs e)
		{
			if (!restoring)
				{
				if (e.state != ObjectState.StateClean)
					objectState = e.state;  
				}
		}
		public override CDObject createCopy ()
		{
			ObjectList ol = new ObjectList (objectName);
			ol.type = type;	
			int count = list.Count;
			for (int i = 0; i < count; i ++)
				{
				// Each item must be an ObjectData or the cast throws; copies go through addObject,
				// so the type check applies to them.
				ol.addObject (((ObjectData)this[i]).createCopy ());
				}
			return ol;
		}

		private bool _isWeakReference = false;

		private DatabaseState _databaseState = null;

		public bool isWeakReference
		{
			get 
			{
				return _isWeakReference;
			}
			set 
			{
				_isWeakReference = value;
			}
		}
		public void fixDanglingReferences ()
			{
			restored = false;
			restoreOnDemand ();
			}

		/// <summary>
		/// Restore ObjectList if Necessary
		/// </summary>
		protected void restoreOnDemand ()
			{
			// Loads at most once until restored is cleared, and only on the server side, for a
			// list that is not Temporary and whose parent has a nonzero pk. restored is set before
			// loading so accessor calls made during the read do not start a second load, and
			// restoring is raised so state changes during loading fire no events. The
			// relation-clean step is skipped when IsOptimizeForSilCore is true.
			if (objectState == ObjectState.StateTemporary)
				return;
			
			if (ObjectContext.IsContextServerSide)
				{
			if (_parent.pk == 0)
			{
			return;
			}
		
			if (!restored)
				{
				restoring = true;
				
				if (_databaseState == null)
					{
					_databaseState = new DatabaseState ();
					}
				else
					{
					_databaseState.Reset ();
					}
				restored = true;
				
				if (!ObjectDatabase.IsOptimizeForSilCore)
					{
					ProcRelationClean rel = new ProcRelationClean ();
				
					rel.execute (_parent, this, _databaseState);
				
					}

				ProcObjectRead pRead = new ProcObjectRead ();
	
				pRead.restoreList (_parent, this);
				
				restoring = false;			
				}
				}
			}
		public void removeAt (int index)
			{
			restoreOnDemand ();

			// An index past the end is ignored; the object's temp entry is removed along with its
			// key.
			if (index < list.Count)
				{
				listTemp.Remove (((CDObjectKey)this.list[index]).tempPk);
				list.RemoveAt (index);
					objectState = ObjectState.StateDirty;
				}
			}
		public bool removeChild (CDObject obj)
			{
			// Returns true after removing the first match only; returns false when nothing
			// matches.
			bool b = false;

			restored = false;						// don't use cached list, go to db if possible

			restoreOnDemand ();

			int count = list.Count;
			for (int i = 0; i < count; i ++)
				{
				// Matches by pk; an unsaved object (pk 0) is matched by its own entry in listTemp.
				CDObjectKey key = (CDObjectKey) this.list[i];
				if (key.pk == obj.pk && (obj.pk != 0 || object.ReferenceEquals (listTemp [key.tempPk], obj))) 
					{
					removeAt (i);
					b = true;
					break;
					}
				}

			return b;
			}
		public void addObject (CDObject obj)
		{
			restoreOnDemand ();

			Type objType = obj.GetType();
			// Only the list's type or a direct subclass passes: for a list of type A, B : A is
			// accepted but C : B is rejected.
			if ((objType != _type) && (objType.BaseType != _type))
				throw new Exception ("Cannot add object of type " + objType.FullName + " to a list of type " + _type.FullName); 

			addCDObjectKey (obj);
			// A Temporary list neither subscribes nor changes state; a New list stays New.
			if (objectState != ObjectState.StateTemporary)
				{
				if (ObjectContext.IsContextServerSide)
					obj.AddEventHandler (new ObjectEventHandler (subStatusChange));
				if (objectState == ObjectState.StateClean)
					objectState = ObjectState.StateDirty;
				}
		}
		public void addObjectWithPersist (CDObject obj)
		{
			addObject (obj);

			((ObjectDatabase)obj).persist ();		// persist to get pk if needed (maybe already done)

			ProcRelationInsert rel = new ProcRelationInsert ();
			// fk is the child's pk after persisting; on the client side persist() does nothing, so
			// the pk may still be 0.
			rel.fk = obj.pk;			// add one key to our objectList
			rel.execute (parent, this, new DatabaseState ());
		}
		public void clear()
			{
			// Works in memory only; clearAll also destroys each item and deletes the relation
			// rows.
			restoreOnDemand ();

			list.Clear();
			listTemp.Clear ();
			objectState = ObjectState.StateDirty; 
			}
		public void clearAll()
			{
			restoreOnDemand ();

			for (int i = 0; i < this.list.Count; i ++)
				{
				// Each item must be an ObjectUser or the cast throws.
				ObjectUser item = (ObjectUser)this[i];
				item.destroy ();      // forces it out of client cache
				}

			ProcRelationDeleteAll rel = new ProcRelationDeleteAll ();

			rel.execute (parent, this, new DatabaseState ());

			list.Clear();
			listTemp.Clear ();
			objectState = ObjectState.StateDirty; 
			}
		public virtual int count
		{
			get 
			{
				restoreOnDemand ();

				return list.Count;
			}
		}
		public virtual CDObject this[int nIndex]
		{
			get 
			{
				restoreOnDemand ();

				// A Temporary list reads straight from listTemp; an out-of-range index throws from
				// ArrayList, not with the message below.
				if (objectState == ObjectState.StateTemporary)
					return (CDObject) listTemp [((CDObjectKey)list[nIndex]).tempPk];

				ObjectDatabase obj = null;
				if (nIndex >= list.Count)
					throw new Exception ("Index out of range. Must be less than Count=" + list.Count + "."); 
	
				if (ObjectContext.IsContextServerSide)
					{
					bool isTempPk = false;

					// When the field attribute is IsTemporary, items live only in listTemp.
					TransactionTypeAttribute attr = this.TransactionAttribute;
					if (attr != null)
						if (attr.IsTemporary)
							{
							isTempPk = true;
							}

					if (isTempPk)
						{
						obj = (ObjectDatabase) listTemp [((CDObjectKey)list[nIndex]).tempPk];
						}
					else
						{
						restoreOnDemand ();
						//	if not in cache - create and restore
						obj =ObjectUser.RestoreFromCache (ObjectContext, type, ((CDObjectKey)list[nIndex]).pk);
						// Falls back to the object held in memory when the cache yields nothing;
						// the result is null when listTemp has no entry either.
						if (obj == null)
							obj = (ObjectDatabase) listTemp [((CDObjectKey)list[nIndex]).tempPk];
	
						}
					}
				else
					{
					obj =  (ObjectDatabase) listTemp [((CDObjectKey)list[nIndex]).tempPk];
					}

				return obj;
			}
			set 
			{
				if (ObjectContext.IsContextServerSide)
				{
				restoreOnDemand ();
						
				if (nIndex >= list.Count)
					{
					// An index past the end pads with empty keys and then appends: with count 2,
					// index 4 adds placeholders at 2 and 3 and the value at 4.
					while (nIndex > list.Count)
						{
						this.list.Add (new CDObjectKey ());
						objectState = ObjectState.StateNew;
						}

					addCDObjectKey (value);
						
					if (objectState != ObjectState.StateTemporary)
						{
						value.AddEventHandler (new ObjectEventHandler (subStatusChange));
						objectState = ObjectState.StateDirty;
						}
					}
				else 
					{
					replaceCDObjectKey (value, nIndex);
					
					if (objectState != ObjectState.StateTemporary)
						{
						value.AddEventHandler (new ObjectEventHandler (subStatusChange));
						objectState = ObjectState.StateDirty;
						}
					}
				}
				else 
				{
				if (nIndex >= list.Count)
					{
					while (nIndex > list.Count)
						{
						this.list.Add (new CDObjectKey ());
						}

					addCDObjectKey (value);
					}
				else
					{
					replaceCDObjectKey (value, nIndex);
					}
				// On the client side, any assignment marks the list Dirty and no handler is
				// attached.
				objectState = ObjectState.StateDirty;
					
				}

			}
		}
		public CDObject[] SortedList ()
			{
				ArrayList al = new ArrayList ();
				foreach (CDObject ob in this)
					{
					al.Add (ob);
					}
				
				// Sort relies on the items' IComparable; items that do not implement it make Sort
				// throw.
				al.Sort ();

				return (CDObject[]) al.ToArray (typeof (CDObject));
			}
		/// <summary>
		/// Parameter list used to find a constructor that takes a Context.
		/// </summary>
		private static Type[] TypeArrayOfContext = new Type [] { typeof (Context) };
	}
}
