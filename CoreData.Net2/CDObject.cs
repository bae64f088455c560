/*
 * Abstract base for every CoreData object that is written to and read from XML. It holds the
 * object's name, pk, database flag, ObjectState and Context. Setting objectState raises the
 * statusChange event, except while a restore is in progress or events are suppressed. A static
 * registry of TypeLibrary instances resolves a type name to the library that defines it and
 * remembers each answer. A static logging switch decides whether Post forwards messages to
 * Utility.Post.
 */
using System;
using System.Collections;
using System.Xml;

using CoreData.Net2;
namespace CoreData.Net2
{
	/// <summary>
	/// CoreData .Net Object Base
	/// </summary>
	public abstract class CDObject : ICDObject
	{
		/// <summary>
		/// CD .Net Wide Attribute Names
		/// </summary>
		public const string CDTypeAttribute = "CDType";
		public const string CDListTypeAttribute = "CDListType";
		public const string PkXml = "Pk";
		public const string TransactionStateAttribute = "TxnState";

		public const string CDTypeString = "string";
		public const string CDTypeDateTime = "datetime";
		public const string CDTypeInt = "int";
		public const string CDTypeBool = "bool";
		public const string CDTypeDouble = "double"; 
		public const string CDTypeBinary = "binary";
		public const string CDTypeList = "list";
		public const string CDTypeDynamicList = "dynlist";
		public const string CDTypeClass = "class";
		public const string CDTypeTransaction = "txn";
		public const string CDTypeTransactionStatus = "txnStatus";
		public const string CDTypeColumnList = "columnList";

		/// <summary>
		/// Static, so this one switch covers the whole process; Post forwards messages only while
		/// it is true.
		/// </summary>
		private static bool _isLogging = false;

		private ObjectState _state = ObjectState.StateNew;
		
		private bool _inDatabase = false;
		private int _pk = 0;
		/// <summary>
		/// Depth of nested restore sections; restoring reports true whenever this is nonzero.
		/// </summary>
		private int _restoreCount = 0;
		/// <summary>
		/// Determines whether a change in ObjectState is notified
		/// </summary>
		private bool _suppressEvent = false;
		private CDXml _xml = new CDXml ();
		public abstract void serialize (XmlDocument doc, XmlElement element);
		public abstract void deserialize (XmlNode node);
		public abstract CDObject createCopy ();

		private Context _objectContext = new Context (); 


		private event ObjectEventHandler statusChange;

		public void AddEventHandler (ObjectEventHandler newHandler)
		{ 
			statusChange += newHandler;
		}
		public void RemoveEventHandle (ObjectEventHandler oldHandler)
		{
			statusChange -= oldHandler;
		}
	

		public virtual void deserializeWithHint (XmlNode node, int indexHint)
		{
			deserialize (node);
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		public CDObject ()
		{
			_name = string.Empty;
			_inDatabase = false;
		}
		public CDObject (string name)
		{
			_name = name;
			_inDatabase = false;
		}
		public CDObject (Context context)
		{
			_objectContext = context;
			_name = string.Empty;
			_inDatabase = false;
		}
		public CDObject (string name, Context context)
		{
			_objectContext = context;
			_name = name;
			_inDatabase = false; 	
		}
		/// <summary>
		/// Called from CDObject where needed
		/// </summary>
		public virtual void DisposeOf ()
		{
			// After this, ObjectContext and objectXml return null and all statusChange subscribers
			// are dropped; pk, objectState and inDatabase keep their values.
			statusChange = null;
			_name = null;
			_xml = null;
			_objectContext = null;
		}	


		/// <summary>
		/// ContextTypeLibrary containing all Types
		/// </summary>
		public Context ObjectContext
		{
			get 
			{
				return _objectContext;
			}
		}
		/// <summary>
		/// Placeholder for inherited classes
		/// </summary>
		/// <param name="context"></param>
		public virtual void SetObjectContext (Context context)
		{
			_objectContext = context;
		}	
	
		/// <summary>
		/// Nothing is raised when suppressEvent is set or no handler is attached; the objectState
		/// setter also skips this call while restoring.
		/// </summary>
		protected void onStatusChange (ObjectEventArgs e)
		{ 		
			if (!_suppressEvent)
				if (statusChange != null)
				statusChange (this, e);
		} 



		/// <summary>
		/// Libraries in the order they were added; GetTypeLibrary asks them in this order.
		/// </summary>
		private static ArrayList _library = new ArrayList ();

		/// <summary>
		/// Remembers each name-to-library answer, including null for a name no library knew, and is
		/// locked on each use.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, TypeLibrary> _typeDictionary =new System.Collections.Generic.Dictionary<string,TypeLibrary>(50);


		public static void 	AddTypeLibrary (TypeLibrary library)
		{

			_library.Add (library);
		}
		public static void  ClearTypeLibraryList ()
		{

			_library.Clear ();
			// The remembered answers are cleared too, so later lookups cannot return a library
			// that is no longer listed.
			lock (_typeDictionary)
			_typeDictionary.Clear ();
		}
	

		/// <summary>
		/// A remembered answer is returned at once. Otherwise each library is asked in order, the
		/// first one that returns a non-null Type wins, and the result is stored even when it is
		/// null. A name that missed keeps returning null until ClearTypeLibraryList runs, even if a
		/// library that knows it is added later.
		/// </summary>
		public static TypeLibrary GetTypeLibrary (string name)
		{

			System.Type type;

			TypeLibrary typeLibrary = null;

			lock (_typeDictionary)
			if (!_typeDictionary.TryGetValue (name, out typeLibrary) )
				{
				type = null;
				
				TypeLibrary library;

				int count = _library.Count;
				for (int i = 0; i < count; i++)
					{
					library = (TypeLibrary)_library[i];
					type  = library.GetTypeFromLibrary (name);
					if (type != null)
					{
					typeLibrary = library;
					break;
					}
					}
				
				// The dictionary is static and shared; any duplicate-key error is ignored.
				try
					{
					_typeDictionary.Add (name, typeLibrary);
					}
				catch
					{
					}
				}
			return typeLibrary;
		}

		public CDXml  objectXml
		{
			get 
			{
				return _xml;
			}
		}		
	
	
		private string  _name;
		 public string objectName
		{
			get 
			{
				return _name;
			}
			protected set 
			{
				_name = value;
			}	
		}

		public ObjectState objectState
		{
			get 
			{
				return _state;
			}
			set 
			{
				// A Temporary object can only move to Invalid; any other value is dropped, and no
				// event is raised.
				if ((_state == ObjectState.StateTemporary)&&(value != ObjectState.StateInvalid))
				{
					return;
				}

				_state = value;
				
				// The event fires on every assignment, even when the value does not change, except
				// while restoring.
				if (!restoring)
					{
					onStatusChange (new ObjectEventArgs (value));
					}
			}
		}
		public bool inDatabase
		{
			get 
			{
				return _inDatabase;
			}
			set 
			{
				_inDatabase = value;
			}
		}	
		public bool restoring
		{
			get 
			{
				bool state = true;
				if (_restoreCount == 0)
					state = false;

				return state;
			}
			// Each true adds one and each false takes one away, so sections can nest: true, true,
			// false still leaves restoring true.
			set 
			{
				if (value == true)
					_restoreCount ++;
				else
					_restoreCount -- ;
			}
		}
		public bool suppressEvent
		{
			get 
			{
				return _suppressEvent;
			}
			set 
			{
				_suppressEvent = value;
			}
		}

		public int pk
		{
			get 
			{
				return _pk;
			}
			set 
			{
				_pk = value;
			}
		}

		static public string Version()
		{
			return ("7.0");
		}

		static public void Post (string message)
			{
			if (_isLogging)
				Utility.Post (message);
			}
		static public bool IsLogging 
		{ 
			get 
			{
				return _isLogging;
			} 
			set 
			{ 
				_isLogging = value;
			} 
		}
	}	
}
