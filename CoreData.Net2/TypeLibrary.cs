/*
 * Holds SQL Server connection settings and hands out an opened SqlConnection on request, building
 * the connection string once and caching it. It also scans an assembly for classes whose direct
 * base is ObjectUser. For each, it creates or drops the class table and a link table for each
 * public ObjectList field, through ProcObjectUtility and ProcRelationUtility. A case-insensitive
 * name lookup of DatabaseProc text is kept as well. Resolving type names is left to subclasses.
 * Connections are available only after IsTypeServerSide is set to true, since the constructor
 * leaves it false.
 */
namespace CoreData.Net2 {
    using System;
    using System.Collections;
    using System.Reflection;
    using SqlClient;
    
    public abstract class TypeLibrary {
        /// <summary>
        /// Must be true before TypeLibraryDatabaseConnection is read, or the getter throws.
        /// </summary>
        public bool IsTypeServerSide;
        public bool IsImplyAllData = false;
        public ProcessTransaction Processor;
        /// <summary>
        /// Matched case-insensitively at the start of Server to choose the TCP connection-string
        /// form.
        /// </summary>
        public const string CONNECTION_TCP = "tcp:";

        public TypeLibrary () {
            IsTypeServerSide = false;
        }

        /// <summary>
        /// Each read opens and returns a new connection that the caller must close. The string is
        /// built on first use and then reused, so later changes to Server, DatabaseName, UserName
        /// or Password do not affect it.
        /// </summary>
        public SqlConnection TypeLibraryDatabaseConnection {
            get {
                SqlConnection connection = null;

                if (!IsTypeServerSide) {
                    throw new Exception ("TypeLibrary.GetTypeConnectionString ();  cannot get connection string because TypeLibrary is not on the server side.");
                }
                if (_connectionString == null || _connectionString.Length < 1) {
                    // Server and DatabaseName are both required whatever the login style.
                    if (Server == null || DatabaseName == null || Server.Length < 1 || DatabaseName.Length < 1) {
                        throw new Exception ("TypeLibrary.GetTypeConnectionString ();  cannot get connection string because Server and DatabaseName are not set.");
                    }
                    // If either credential is empty, integrated security is used. Example: Server
                    // db1 and DatabaseName Shop give "Trusted_Connection=true; Server=db1;
                    // Database=Shop".
                    if (UserName == null || Password == null || UserName.Length < 1 || Password.Length < 1) {
                        _connectionString = "Trusted_Connection=true; " + "Server=" + Server + "; Database=" + DatabaseName;
                    } else {
                        // The length test requires something after the prefix, so a bare "tcp:"
                        // uses the plain form. Example: "TCP:host,1433" becomes Data
                        // Source=host,1433 with Network Library=DBMSSOCN, SqlClient's TCP/IP
                        // library.
                        if (Server.Length > CONNECTION_TCP.Length && String.Compare (Server, 0, CONNECTION_TCP, 0, CONNECTION_TCP.Length, true) == 0) {
                            // ----
                            // Server begins with 'tcp:'.  We must construct the network library differently.
                            // ----
                            Logger.post ("TypeLibrary.TypeLibraryDatabaseConnection using TCP connection.");
                            string serverWithoutTCP = Server.Substring (CONNECTION_TCP.Length);
                            _connectionString = "User ID=" + UserName + "; Password=" + Password + 
                                "; Data Source=" + serverWithoutTCP +
                                ";Network Library=DBMSSOCN; Initial Catalog=" +
                                DatabaseName;
                        } else {
                            // Plain SQL login form, used when credentials are set and Server has
                            // no tcp: prefix.
                            _connectionString = "User ID=" + UserName + "; Password=" + Password + 
                                "; Server=" + Server + "; Database=" + DatabaseName;
                        }
                    }
                }
                connection = new SqlConnection (_connectionString);
                // Opened before returning; a failure to open propagates to the caller.
                connection.Open ();

                return connection;
            }
        }

        /// <summary>
        /// Eligible types have no '+' or '-' in their full name (nested types contain '+'), sit
        /// outside the CoreData.Net2 namespace, and derive directly from ObjectUser. The first
        /// exception is logged and returns false; tables already created stay in place.
        /// </summary>
        public bool CreateAllTable (Assembly assembly) {
            bool isSuccessful = false;
            
            try {
                // This context only carries this library into ObjectList instances constructed
                // below.
                Context context = new Context ();
                context.ContextTypeLibrary = this;

                Type [] arrayType = assembly.GetTypes ();
                foreach (Type type in arrayType) {
                    if (type.FullName.IndexOfAny (PLUS_MINUS) >= 0) {
                        // Do not accept Type that contains + or - as they conflict with Sql Server conventions
                        continue;
                    }
                    if (String.Compare (type.Namespace, "CoreData.Net2", true) == 0) {
                        // Do not accept anything in the library's own namespace.  These are utilities base classes
                        continue;
                    }
                    if (type.BaseType == null || String.Compare (type.BaseType.FullName, typeof (ObjectUser).FullName, true) != 0) {
                        continue;
                    }
                    // ----
                    ConstructorInfo constructor = type.GetConstructor (Type.EmptyTypes);
                    // A type with no public parameterless constructor makes constructor null, and
                    // the resulting exception ends the scan with false.
                    object obj = constructor.Invoke (null);
                    // ----
                    new ProcObjectUtility ().CreateTable ((ObjectUser) obj);

                    // ----
                    // Find sub-classes
                    // ----
                    FieldInfo [] fields = type.GetFields ();
                    int fieldsLength = fields.GetLength (0);
                    for (int i = 0; i < fieldsLength; ++i) {
                        FieldInfo fi = fields [i];
                        if (fi.FieldType == typeof (ObjectList)) {
                            object fiValue = fi.GetValue (obj);
                            if (fiValue == null) {
                                // An unset field is replaced by a list built with the constructor
                                // for ObjectUser.TypeArrayOfStringContext. The field name and the
                                // context are passed as its arguments.
                                constructor = fi.FieldType.GetConstructor (ObjectUser.TypeArrayOfStringContext);
                                fiValue = constructor.Invoke (new object [] { fi.Name, context });
                            }
                            new ProcRelationUtility ().CreateTable ((ObjectUser) obj, (ObjectList) fiValue);
                        }
                    }
                }
                isSuccessful = true;
            } catch (Exception e) {
                Logger.post ("TypeLibrary.CreateAllTable() exception: " + e.Message);
                isSuccessful = false;
            }
            return isSuccessful;
        }
        
        /// <summary>
        /// Mirrors CreateAllTable with the same type filters and error handling, dropping each
        /// table and link table instead of creating it.
        /// </summary>
        public bool DestroyAllTable (Assembly assembly) {
            bool isSuccessful = false;
            
            try {
                Context context = new Context ();
                context.ContextTypeLibrary = this;
                
                Type [] arrayType = assembly.GetTypes ();
                foreach (Type type in arrayType) {
                    if (type.FullName.IndexOfAny (PLUS_MINUS) >= 0) {
                        // Do not accept Type that contains + or - as they conflict with Sql Server conventions
                        continue;
                    }
                    if (String.Compare (type.Namespace, "CoreData.Net2", true) == 0) {
                        // Do not accept anything in the library's own namespace.  These are utilities base classes
                        continue;
                    }
                    if (type.BaseType == null || String.Compare (type.BaseType.FullName, typeof (ObjectUser).FullName, true) != 0) {
                        continue;
                    }
                    // ----
                    ConstructorInfo constructor = type.GetConstructor (Type.EmptyTypes);
                    object obj = constructor.Invoke (null);
                    // ----
                    new ProcObjectUtility ().DestroyTable ((ObjectUser) obj);

                    // ----
                    // Find sub-classes
                    // ----
                    FieldInfo [] fields = type.GetFields ();
                    int fieldsLength = fields.GetLength (0);
                    for (int i = 0; i < fieldsLength; ++i) {
                        FieldInfo fi = fields [i];
                        if (fi.FieldType == typeof (ObjectList)) {
                            object fiValue = fi.GetValue (obj);
                            if (fiValue == null) {
                                constructor = fi.FieldType.GetConstructor (ObjectUser.TypeArrayOfStringContext);
                                fiValue = constructor.Invoke (new object [] { fi.Name, context });
                            }
                            new ProcRelationUtility ().DestroyTable ((ObjectUser) obj, (ObjectList) fiValue);
                        }
                    }
                }
                isSuccessful = true;
            } catch (Exception e) {
                Logger.post ("TypeLibrary.DestroyAllTable() exception: " + e.Message);
                isSuccessful = false;
            }
            return isSuccessful;
        }
        
        /// <summary>
        /// Linear, case-insensitive search in insertion order, so the first proc added under a name
        /// wins. An empty string is returned when nothing matches.
        /// </summary>
        public string GetProcedure (string name) {
            string procedure = String.Empty;
            
            int len = _procedure.Count;
            for (int i = 0; i < len; ++i) {
                DatabaseProc sp = (DatabaseProc) _procedure [i];
                if (String.Compare (sp.name, name, true) == 0) {
                    procedure = sp.procedure;
                    break;
                }
            }

            return procedure;
        }
        
        /// <summary>
        /// Appends without checking for an existing name; a later duplicate is never found by
        /// GetProcedure.
        /// </summary>
        public void AddProcedure (DatabaseProc proc) {
            _procedure.Add (proc);
        }
        
        /// <summary>
        /// Subclasses map a stored type name to a Type; ObjectNet2TypeLibrary adds its namespace
        /// prefix.
        /// </summary>
        public abstract Type GetTypeFromLibrary (string type);
        
        // ----
        // Properties
        // ----
        public string UserName {
            get { return _userName; }
            set { _userName = value; }
        }

        public string Password {
            get { return _password; }
            set { _password = value; }
        }
        
        public string Server {
            get { return _server; }
            set { _server = value; }
        }

        public string DatabaseName {
            get { return _databaseName; }
            set { _databaseName = value; }
        }
        
        // ----
        // Member variables
        // ----
        ArrayList _procedure = new ArrayList ();
        /// <summary>
        /// Empty means "not built yet"; the getter treats it the same as null.
        /// </summary>
        string _connectionString = String.Empty;
        /// <summary>
        /// Empty credentials, the default, select the trusted connection form.
        /// </summary>
        string _userName = String.Empty;
        string _password = String.Empty;
        string _server = String.Empty;
        string _databaseName = String.Empty;

        /// <summary>
        /// Characters that exclude a type from table creation and destruction.
        /// </summary>
        private static Char[] PLUS_MINUS = new Char[] { '-', '+' };
    }
}
