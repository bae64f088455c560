/*
 * Abstract base for objects backed by the database. Each object has a parent link, a restored
 * flag, a list of CDObjectKey entries and listTemp, a table that maps temp keys to child objects
 * held in memory. A static process-wide cache maps a runtime type name and pk to an object. Every
 * lookup and add counts as an access, and once the count passes _cacheCountClean (100 by default)
 * CleanCache evicts entries that have been idle for more than _cacheCutoffSecond (300 seconds by
 * default). The parameterless persist and restore only act in a server-side context.
 */
using System;
using System.Collections;
using System.Data.SqlClient;

using CoreData.Net2;
namespace CoreData.Net2
{
	/// <summary>
	/// CD .Net ObjectDatabase is the base class for ALL reference and database objects.
	/// </summary>
	public abstract class ObjectDatabase : CDObject, IObjectDatabase
	{
		/// <summary>
		/// All Objects descended from ObjectDatabase MUST implement this method
		/// Normally, this would write itself and all relationship tables.
		/// </summary>
		public abstract void persist (bool isRecursive);
		/// <summary>
		/// All Objects descended from ObjectDatabase MUST implement this method
		/// Normally, this would read itself and all relationship tables.
		/// </summary>
		/// <param name="isRecursive"></param>
		public abstract void restore (bool isRecursive);	
		/// <summary>
		/// All Objects descended from ObjectDatabase MUST implement this method
		/// Normally, this would remove itself and all a relationship tables.
		/// </summary>
		/// <param name="isRecursive"></param>
		public abstract void destroy (bool isRecursive);	
		/// <summary>
		/// The object that owns this one; ObjectList loads its contents only when this is set and
		/// has a nonzero pk.
		/// </summary>
		protected ObjectUser _parent = null;
		/// <summary>
		/// Restore Method Called?
		/// </summary>
		private bool _restored = false;
		/// <summary>
		/// TransactionAttribute attached to field if any
		/// </summary>
		private TransactionTypeAttribute _transactionAttribute = null;

		/// <summary>
		/// Accesses since the last clean, counting every lookup (hit or miss) and every add.
		/// </summary>
		protected static int _cacheCount = 0;

		private static int _cacheCountClean = 100;

		/// <summary>
		/// Seconds an entry may go untouched before CleanCache drops it.
		/// </summary>
		private static double _cacheCutoffSecond = 300;

		private static readonly object _cacheLock = new object ();

		/// <summary>
		/// One CDObjectKey per child, in list order; it stays null unless a subclass sets it.
		/// </summary>
		private ArrayList _list  = null;

		/// <summary>
		/// Child objects held in memory, keyed by the temp key stored in their CDObjectKey.
		/// </summary>
		private Hashtable _listTemp = new Hashtable ();

		/// <summary>
		/// Time this object was last touched; it is set at creation and refreshed on each Cache
		/// hit.
		/// </summary>
		private DateTime _cacheTime = new DateTime (System.DateTime.Now.Ticks);

		protected bool _isInCache = false;

		/// <summary>
		/// Temp key source shared by all instances; Interlocked.Increment returns the new value, so
		/// the first key handed out is 2.
		/// </summary>
		private static int _currTempPk = 1;

		private const int CACHE_COUNTCLEAN_DEFAULT = 100;

		private const double CACHE_CUTOFFSECOND_DEFAULT = 300.0;

		protected static Hashtable _cacheField = new Hashtable (CACHE_COUNTCLEAN_DEFAULT);

		protected static Hashtable _cacheConstructorStringContext = new Hashtable (CACHE_COUNTCLEAN_DEFAULT);
		
		protected static Hashtable _cacheConstructorContext = new Hashtable (CACHE_COUNTCLEAN_DEFAULT);

		protected static Hashtable _cacheConstructorNone = new Hashtable (CACHE_COUNTCLEAN_DEFAULT);


		/// <summary>
		/// Should this object do automatic sil client restore?
		/// </summary>
		private static bool _isOptimizeForSilCore = false;


		public override void DisposeOf ()
			{
			// Only children held in listTemp are disposed along with this object.
			base.DisposeOf ();

			_parent = null;
			_transactionAttribute = null;

			if (_list != null)
				{
				_list.Clear ();
				_list = null;
				}
			if (_listTemp != null)
				{
				CDObject cdObject;
				foreach (int key in _listTemp.Keys)
					{
					cdObject = (CDObject)_listTemp[key];
					cdObject.DisposeOf ();
					}
				_listTemp.Clear ();
				_listTemp = null;
				}

			// The cache entry is found by pk, which RemoveFromCache then sets to 0.
			RemoveFromCache (this);
			}


		/// <summary>
		/// Should this object do automatic sil client restore? - Default is "false"
		/// </summary>
		static public bool IsOptimizeForSilCore
			{
			get
				{
				return _isOptimizeForSilCore;
				}
			set
				{
				_isOptimizeForSilCore = value;
				}
			}

		/// <summary>
		/// Default constructor
		/// </summary>
		public ObjectDatabase ()
		{
		}
		/// <summary>
		/// Str Name Constructor
		/// </summary>
		/// <param name="strName"></param>
		public ObjectDatabase (string strName)
			: base (strName)
		{
		}
		/// <summary>
		/// Context Constructor
		/// </summary>
		/// <param name="context"></param>
		public ObjectDatabase ( Context context)
			: base (context)
		{ 
		}
		/// <summary>
		/// Str Name Context Constructor
		/// </summary>
		/// <param name="strName"></param>
		/// <param name="context"></param>
		public ObjectDatabase (string strName, Context context)
			: base (strName, context)
		{ 
		}
		/// <summary>
		/// virual public method to write to database
		/// </summary>
		public void persist ()
		{
			// A client-side context or a null context makes this call do nothing.
			if (ObjectContext != null) 
				if (ObjectContext.IsContextServerSide)
					{
					persist (true);
					restored = true;		// don't load on request - use what is loaded.
					}
			}

		/// <summary>
		/// any child of ObjectDatabase may implement these functions as needed
		/// </summary>
		public void restore ()
		{
			if (ObjectContext != null)
				if (ObjectContext.IsContextServerSide)
					{
					// restored is set before restore(true), so a restore() call made again during
					// loading does not load a second time.
					if (!restored)
						{
						restored	= true;
						restore (true);
						}
					}
			}
		public void destroy ()
			{
			destroy (true);
			}
		protected void addCDObjectKey (CDObject obj)
			{
			// A fresh temp key is taken on every call, even when the object is not stored under
			// it.
			int index = System.Threading.Interlocked.Increment (ref _currTempPk);

			// The object stays in listTemp when it has no pk, the context is client-side, or this
			// object or the child is Temporary. Otherwise only its pk is kept, so it is fetched
			// later by pk, and it is marked Clean unless it is Dirty.
			if (obj.pk == 0)
				listTemp [index] = obj ;
			else if (!ObjectContext.IsContextServerSide)
			{
			listTemp [index] = obj ;
			}
			else if (objectState == ObjectState.StateTemporary)
			{
			listTemp [index] = obj ;
			}
			else if (obj.objectState == ObjectState.StateTemporary)
			{
			listTemp [index] = obj ;
			}
			else 
				{
				if (obj.objectState != ObjectState.StateDirty)
					obj.objectState = ObjectState.StateClean;
				}

			list.Add (new CDObjectKey (obj.pk, index, obj.objectState));
			}
		protected void replaceCDObjectKey (CDObject obj, int index)
			{
			int key = System.Threading.Interlocked.Increment (ref _currTempPk);
			// The key at index receives the object's pk, a fresh temp key and the object's state;
			// the same four conditions as in addCDObjectKey decide whether the object is stored in
			// listTemp.
			CDObjectKey k =  (CDObjectKey)list[index];
			k.pk = obj.pk;
			k.tempPk = key;		
			k.state = obj.objectState; 
			if ((obj.pk == 0) || !ObjectContext.IsContextServerSide ||
				(objectState == ObjectState.StateTemporary) ||
				(obj.objectState == ObjectState.StateTemporary))
				listTemp [key] = obj;
			}
		static public void SetCacheCountClean (int count)
		{
			_cacheCountClean = count;
		}
		static public void SetCacheCutoffSecond (double interval)
		{
			_cacheCutoffSecond = interval;
		}
		public TransactionTypeAttribute TransactionAttribute
		{
			get 
			{
				return _transactionAttribute;
			}
			set 
			{
				_transactionAttribute = value;
			}
		}
		public ArrayList list
		{
			get 
			{
				return _list;
			}
			set 
			{
				_list = value;
			}
		}

		public Hashtable listTemp
		{
			get 
			{
				return _listTemp;
			}
			set 
			{
				_listTemp = value;
			}
		}		


		/// <summary>
		/// Two levels: the runtime type Name maps to a table, and that table maps pk to object.
		/// </summary>
		static private Hashtable _cache = new Hashtable (CACHE_COUNTCLEAN_DEFAULT); 

		static public Hashtable InternalCache 
			{
			get 
				{
				return _cache;
				}
			}
		static public ObjectDatabase Cache (string objectType, int pk)
		{

			ObjectDatabase objReturn = null;

			// The lookup and the counter update share one lock; CleanCache runs after the lock is
			// released and takes the lock itself.
			lock (_cacheLock)
			{
			Hashtable tableTypes = (Hashtable)_cache[objectType] ;
			if (tableTypes != null)
				{
				objReturn = (ObjectDatabase) tableTypes [pk];			
				if (objReturn != null)
					objReturn._cacheTime  = new DateTime (System.DateTime.Now.Ticks);
				}

			if (objReturn != null)
			{
			// A cached object without a name causes a throw, after the message is posted.
			if ((objReturn.objectName == null) ||
				(objReturn.objectName.Length < 1))
				{
				Utility.Post ("ObjectDatabase.Cache () object has no name: " + objReturn.GetType().Name);				
				throw new Exception ("ObjectDatabase.Cache () object has no name: " + objReturn.GetType().Name);				
				}
			}

			_cacheCount ++;
			}
			if (_cacheCount > _cacheCountClean)
				{
				CleanCache ();
				}

			return objReturn;
		}
		static public void AddToCache (ObjectDatabase newObject)
		{
			// Temporary objects are never cached.
			if (newObject.objectState == ObjectState.StateTemporary)
				return;
			
			if ((newObject.objectName == null) ||
				(newObject.objectName.Length < 1))
				{
				Utility.Post ("ObjectDatabase.AddToCache () object has no name: " + newObject.GetType().Name);				
				throw new Exception ("ObjectDatabase.AddToCache () object has no name: " + newObject.GetType().Name);				
				}

			lock (_cacheLock)
				{
			Hashtable tableTypes = (Hashtable)_cache[newObject.GetType().Name];
			if (tableTypes == null)
				{
				tableTypes = new Hashtable (CACHE_COUNTCLEAN_DEFAULT);
				_cache[newObject.GetType().Name] = tableTypes;
				}

			// The same type name and pk replaces the earlier entry; all objects with pk 0 share
			// one slot.
			tableTypes[newObject.pk] = newObject;
			newObject._isInCache = true;
			_cacheCount ++;
				}
			if (_cacheCount > _cacheCountClean)
				{
				CleanCache ();
				}			
		}


		static public void ResetCache ()
			{
			lock (_cacheLock)
			{
			// Keys are copied into arrays first, because DisposeOf calls RemoveFromCache, which
			// removes entries from these same tables; the lock is re-entrant on the same thread.
			string[] typeKeys = new string [_cache.Count];
			int i = 0;
			string typeKey;
			foreach (object val in _cache.Keys)
				{
				typeKey = (string)val;
				typeKeys[i] = typeKey;
				i++;
				}
			foreach (string val in typeKeys)
				{
				typeKey = val;
				Hashtable hash = (Hashtable) _cache[typeKey];
				int[] objectKeys = new int [hash.Count];
			int j = 0;
			foreach (int val2 in hash.Keys)
				{
				objectKeys[j] = val2;
				j++;
				}
				foreach (int val3 in objectKeys)
					{
					ObjectDatabase ob = (ObjectDatabase) hash[val3];
					if (ob != null)
						ob.DisposeOf ();
					}
				hash.Clear ();
				}
			_cache.Clear ();
			_cache = null;
			_cache = new Hashtable (CACHE_COUNTCLEAN_DEFAULT);
			}
			}
		static public void CleanCache ()
		{
			lock (_cacheLock)
			{
			// The counter resets first. An entry idle longer than the cutoff is removed: an object
			// untouched for 400 seconds against a 300-second cutoff goes. Removed objects are not
			// disposed, empty type tables are dropped, and any exception is only posted.
			_cacheCount = 0;

			try 
				{
				DateTime dt = new DateTime (DateTime.Now.Ticks);
				double seconds;

				string [] typeKeys = new string [_cache.Count];
				int i = 0;
				string typeKey;
				foreach	(object val in _cache.Keys)
					{
					typeKey = (string) val;
					typeKeys[i] = typeKey;
					i++;
					}
				foreach (string val in typeKeys)
					{
					typeKey = val;
				 	Hashtable hash = (Hashtable) _cache[typeKey];
					int[] objectKeys = new int [hash.Count];
					int j = 0;
					foreach (int val2 in hash.Keys)
						{
						objectKeys[j] = val2;
						j++;
						}
					foreach (int val3 in objectKeys)
						{
						ObjectDatabase ob = (ObjectDatabase) hash[val3];
						seconds = dt.Subtract (ob._cacheTime).TotalSeconds;
						if (seconds > _cacheCutoffSecond)
							hash.Remove (val3);
						}

					if (hash.Count == 0)
						_cache.Remove (typeKey);
					}
				}
			catch	(Exception e)
				{
				Utility.Post ("ObjectDatabase.CleanCache () ex: " + e.Message);
				}
			}
			}
		static public void RemoveFromCache (ObjectDatabase oldObject)
			{
			lock (_cacheLock)
			{
			Hashtable hash = (Hashtable)_cache[oldObject.GetType().Name];
			if (hash != null) {
			  hash.Remove (oldObject.pk);
			}
			}
			// pk becomes 0 even when no cache entry was found.
			oldObject.pk = 0;
			}

		public bool restored
		{
			get 
			{
				return _restored;
			}
			set 
			{
				_restored = value;
			}
		}
		public ObjectUser parent
		{
			get 
			{
				return _parent;
			}
			set 
			{
				_parent = value;
			}
		}
	}
}
