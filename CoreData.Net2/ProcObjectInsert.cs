/*
 * Inserts an object's row through a per-type stored procedure, and can generate and drop that
 * procedure. execute sends each member whose direct base is ObjectData as a parameter and reads
 * the new pk from an output parameter. When recursive, it then stores the relations of embedded
 * list members persisted beforehand. On the first SQL error for a state, it creates or updates the
 * table, rebuilds the procedure and retries once.
 */
using System;
using System.Data;
using System.Reflection;
using System.Collections;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace CoreData.Net2
{
	public class ProcObjectInsert : StoredProcObject
	{
		public ProcObjectInsert( )
		{
		}

		/// <summary>
		/// The procedure called is named by the insert type code followed by the class name, the
		/// same name create and drop use. The connection is closed in finally on every path.
		/// </summary>
		public override void execute( ObjectUser obj, DatabaseState state, bool isRecursive )
		{
			SqlCommand sqlCommand = null;
			SqlConnection con = obj.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;

			// Stays false unless the whole insert, embedded relations included, finishes.
			obj.IsSuccessfulRead = false;

			try
			{
				//-------------------------------------------------------------
				// construct sql command string with the correct procedure
				//
				sqlCommand = new SqlCommand( "[" + DatabaseOwner + "].[" + 
					(char) StoredProc.CDProcedureType.ProcedureInsert + obj.GetType().Name + "]", con );

				sqlCommand.CommandType = CommandType.StoredProcedure;

				//-------------------------------------------------------------
				// the editted array list of all objects to use, ignore all embedded data members
				//
				ArrayList list = obj.list;
		
				//-------------------------------------------------------------
				// lists of all embedded data members that need to wait for this parent object pk
				//
				ArrayList embeddedMemberList  = new ArrayList();
				ArrayList embeddedValueLists = new ArrayList();
				// data members sent as parameters, marked clean once the insert has run
				ArrayList insertedMemberList = new ArrayList();

				//-------------------------------------------------------------
				// pk parameter first as output
				//
				SqlParameter parameterPk = sqlCommand.Parameters.Add( "@pk", SqlDbType.Int );
				parameterPk.Direction = ParameterDirection.Output;

				//-------------------------------------------------------------
				// add all the other parameters
				//
				int count = list.Count;
				for ( int item = 0; item < count; item ++ )
				{
					// List and item members are not parameters. When recursive, their contents are
					// persisted now and their relations are written once the parent pk is known.
					// Only types whose direct base is ObjectData become parameters, so deeper
					// subclasses are skipped.
					CDObject member = obj[ (CDObjectKey) list[item] ];
					Type type = member.GetType();
					if ( type == typeof( ObjectList )                 ||
						type == typeof( ObjectItem )                 ||
						type == typeof( ObjectDynamicList )    )
					{
						if ( isRecursive )
						{
							embeddedMemberList.Add( member );
							embeddedValueLists.Add( persistList( (ObjectList) member ) ); 
						}
					}
					else if ( type.BaseType == typeof( ObjectData ) )
					{
						ObjectData data = (ObjectData) member;

						SqlParameter parameter =
							sqlCommand.Parameters.Add( "@p" + member.objectName, data.getDbType(), data.getDbSize() ); 

						// Reads the member's value property getter through reflection, cached per
						// type.
						MethodInfo method = CacheMethod( type, "get_value" ); 

						parameter.Value = method.Invoke( member, null );

						// Marked clean only after the insert runs, so a failed insert leaves
						// these members as they were.
						insertedMemberList.Add( member );
					}
				}

				//-------------------------------------------------------------
				// fire off the insert and retreive the embedded pk object pk 
				//
				sqlCommand.ExecuteNonQuery();

				foreach ( CDObject insertedMember in insertedMemberList )
				{
					insertedMember.objectState = ObjectState.StateClean;
				}

				// Also copies the pk into the first key of the member list, which is expected to
				// be the object's own key.
				obj.pk = (int) sqlCommand.Parameters["@pk"].Value; 
				((CDObjectKey)obj.list[0]).pk = obj.pk;

				//-------------------------------------------------------------
				// insert the embedded members with the pk of the parent object
				//
				count = embeddedMemberList.Count;
				// Relations need the parent pk, so they can only be written after the insert.
				for ( int item = 0; item < count; item ++ )
				{
					persistRelation( 
						obj, 
						(ObjectList)embeddedMemberList[item], 
						(ArrayList)embeddedValueLists[item] );
				}

				obj.IsSuccessfulRead = true;
			}
			catch (SqlException ex)
			{
				CDObject.Post( this.GetType().FullName + " database error: " + ex.Message + StoredProc.CommandData( sqlCommand ) ); 

				// Only the first SQL error per state triggers the rebuild and retry, which stops
				// endless recursion.
				if ( ! state.createdProcedure )
				{
					state.createdProcedure = true;

					createTable( obj );
					updateTable( obj );

					drop( obj );
					create( obj );

					execute( obj, state, isRecursive );
				}
			}
			catch (Exception ex)
			{
				// Other errors are only posted, and IsSuccessfulRead stays false.
				CDObject.Post( this.GetType().FullName + " database error: " + ex.Message + StoredProc.CommandData( sqlCommand ) ); 
			}
			finally
			{
				if ( con != null )
				{
					con.Close();
				}
			}
		}

		public override void create( ObjectUser obj )
		{
			string commandString;

			commandString = "create procedure [" + DatabaseOwner
			+ "].[" + (char)StoredProc.CDProcedureType.ProcedureInsert + obj.GetType().Name + "] \n@pk int output, \n";
								
			bool first = true;
			ArrayList list = obj.list;
			int count = list.Count;
			for ( int item = 0; item < count; item ++ )
			{
				CDObject member = obj[ (CDObjectKey) list[item] ];
				Type type = member.GetType();
				if ( type.BaseType != typeof( ObjectData ) ) continue;
				if ( type != typeof( ObjectList )             &&
					 type != typeof( ObjectItem )             &&
					 type != typeof( ObjectDynamicList ) )
				{
					if ( first )
					{
						first = false;
					}
					else
					{
						commandString += ", ";
					}
					commandString += "@p" + member.objectName + " " + ((ObjectData)member).getSqlType() + " \n";
				}
			}
			commandString += "as \nbegin \ninsert into [" + DatabaseOwner
				+ "].[" + obj.GetType().Name + "] \n(";
			
			first = true;
			for ( int item = 0; item < count; item ++ )
			{
				CDObject member = obj[ (CDObjectKey) list[item] ];
				Type type = member.GetType();
				if ( type.BaseType != typeof( ObjectData ) ) continue;
				if ( type != typeof( ObjectList )             &&
					 type != typeof( ObjectItem )             &&
					 type != typeof( ObjectDynamicList ) )
				{
					if ( first )
					{
						first = false;
					}
					else
					{
						commandString += ", ";
					}
					commandString += "[" + member.objectName + "]";
				}
        	}
			commandString += ") \nvalues (";

			first = true;
			for ( int item = 0; item < count; item ++ )
			{
				CDObject member = obj[ (CDObjectKey) list[item] ];
				Type type = member.GetType();
				if ( type.BaseType != typeof( ObjectData ) ) continue;
				if ( type != typeof( ObjectList )             &&
					 type != typeof( ObjectItem )             &&
					 type != typeof( ObjectDynamicList ) )
				{
					if ( first )
					{
						first = false;
					}
					else
					{
						commandString += ", ";
					}
					commandString += "@p" + member.objectName;
				}
			}
			commandString += ") \n";

			//-----------------------------------------------------------------
			// return pk in the parameter
			//
			commandString += "set @pk = @@identity \nend";

			createDatabaseObject( obj.ObjectContext, commandString );
		}

		/// <summary>
		/// Removes the procedure that execute calls and create builds.
		/// </summary>
		public override void drop( ObjectUser obj )
		{
			string commandString = "drop procedure [" + DatabaseOwner
			+ "].[" + (char)StoredProc.CDProcedureType.ProcedureInsert + obj.GetType().Name + "] \n";					

			createDatabaseObject( obj.ObjectContext, commandString );
		}
	}
}
