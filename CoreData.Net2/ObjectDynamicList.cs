/*
 * Holds one DynamicData entry per dynamic column defined for a parent type and member, so its
 * length follows the column definitions rather than the entries it holds. The count and every
 * indexer call look up the column pks for the parent and member names. The indexer creates missing
 * entries on demand: in memory on a client or in a temporary server-side transaction, and as
 * persisted records otherwise. Columns are added and removed as DynamicColumn records, with the
 * column cache invalidated afterwards. XML deserialization remaps incoming column and combo box
 * pks to local ones. Prefix search runs through a stored procedure that is rebuilt and retried
 * once on a SQL error.
 */
using System;
using System.Xml;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace CoreData.Net2
{
	public class ObjectDynamicList : ObjectList
	{
		public ObjectDynamicList( string strName ) : base( strName )
		{
			type = typeof( DynamicData );
		}

		/// <summary>
		/// The list element and its type attributes are always written; only the entries depend on
		/// the branch below.
		/// </summary>
		public override void serialize(XmlDocument doc, XmlElement element)
		{
			//-----------------------------------------------------------------
			// add the list name element
			//
			XmlElement newElement = objectXml.addElementEx( doc, element, objectName, String.Empty );
			newElement.SetAttribute( CDTypeAttribute, CDTypeList );
			newElement.SetAttribute( CDListTypeAttribute, type.Name );
			
			bool SerializeData = false;

			//-----------------------------------------------------------------
			// different serialization when this is a context or not
			//
			if ( ObjectContext.IsImplyAllData )
			{
				//-------------------------------------------------------------
				// common serializer where contexts automatically turn everything on
				//
				SerializeData = true;
			}
			else if ( ObjectContext.IsContextServerSide )
			{
				//-------------------------------------------------------------
				// special setting for a context, follow the transaction attribute
				//
				if ( TransactionAttribute != null && TransactionAttribute.IsOutput )
				{
					SerializeData = true;
				}
			}
			else
			{
				//-------------------------------------------------------------
				// server requirement.  serialize everything since it is a client.
				//
				SerializeData = true;
			}

			//-----------------------------------------------------------------
			// only serialize the data column if it should be serialized
			//
			if ( SerializeData )
			{
				// Reloads the held entries before they are read.
				restoreOnDemand();

				//-------------------------------------------------------------
				// serialize the list of object pks
				//
				int aCount = count;
				// Loops to the column count, so reading each position through the indexer fills in
				// entries for columns that have none yet.
				for ( int item = 0; item < aCount; item ++ )
				{
					DynamicData data = (DynamicData) this[item];

					//---------------------------------------------------------
					// persist the member that doesn't fit the relational model, it must work
					//	and not pause the system.
					//
					data.persist();

					data.serialize( doc, newElement );
				}
			}
		}		
		
		/// <summary>
		/// Clears the held entries first, so each position is rebuilt through the indexer. More
		/// child nodes than defined columns make the indexer throw.
		/// </summary>
		public override void deserialize(XmlNode node)
		{
			restoreOnDemand();

			ArrayList list = this.list;

			list.Clear();

			// Expects the member element to exist under node.
			XmlNode memberNode = objectXml.getNodeByName( node, objectName );

			//-----------------------------------------------------------------
			// get the child array list of object pks
			//
			XmlNodeList objectPks = memberNode.ChildNodes;
			int count = objectPks.Count;

			DynamicData temp = null;

			//-----------------------------------------------------------------
			// restore each object pk in the list 
			//
			for ( int item = 0; item < count; item ++ )
			{
				XmlNode aNode = objectPks[item];

				//-------------------------------------------------------------
				// restore the object from an xml node ... could be column pk data when renaming
				//	columns
				//
				temp = new DynamicData( ObjectContext );
				// The throwaway entry only carries the incoming value and column pk.
				temp.deserialize( aNode );

				//-------------------------------------------------------------
				// find the equivalent column on the local system
				//
				DynamicData data = (DynamicData) this[item];
				// The value and the remapped column pk are written into the entry from the
				// indexer, and that entry is what the list holds at this position.
				data.data.value = temp.data.value;
				data.columnPk.value = DynamicColumn.FindNewColumnPk( 
					ObjectContext,
					parent.objectName, objectName,
					temp.columnPk.value, new DatabaseState() );

				DynamicColumn column = (DynamicColumn) ObjectUser.RestoreFromCache(
					ObjectContext,typeof(DynamicColumn), data.columnPk.value );

				// Combo box values hold selected pks. Each one is remapped to its local pk before
				// the list is written back.
				if ( column.displayType.value == (int) DynamicColumn.DisplayType.ComboBox )
				{
					DynamicComboBoxInfo info = data.GetComboBoxInfo();

					if ( info.PkList.Count > 0 )
					{
						//-----------------------------------------------------
						// find all combo data pks and update them as needed.
						//
						for ( int pk = 0;pk < info.PkList.Count; pk ++ )
						{
							info.PkList[ pk ] = DynamicColumn.FindNewComboPk( 
								ObjectContext, 
								info.ParentType, 
								info.ListName, 
								(int) info.PkList[pk], 
								new DatabaseState() );
						}
						data.PutComboBoxSelectedPkList( info.PkList );
					}

					// Only combo box entries are persisted here; other entries keep their new
					// values in memory.
					data.persist();
				}

				//-------------------------------------------------------------
				// keep the remapped object in its slot of the list 
				//
				list[ item ] = data;
			}

			//-----------------------------------------------------------------
			// mark all the objects as new so they will be saved correctly, if necessary
			//
			objectState = ObjectState.StateNew;
		}

		/// <summary>
		/// Wraps a name and a value into column info with an empty description and a column type
		/// derived from the value.
		/// </summary>
		public int AddColumn( string newName, ObjectData newData )
		{
			DynamicColumnInfo tempInfo = new DynamicColumnInfo( newName, "" );
			tempInfo.ColumnType = DynamicColumn.ObjectDataToColumnType( newData ); 					
			tempInfo.Data = newData;
			return AddColumn( tempInfo );
		}

		/// <summary>
		/// The new column's order is one above the highest existing order: orders 1, 3 and 2 give
		/// 4, and no columns gives 1. The column record is persisted first so its pk exists for the
		/// new entry. Returns the column count including the new column, counted from the pks read
		/// at the start.
		/// </summary>
		public int AddColumn( DynamicColumnInfo tempInfo )
		{
			ArrayList columnPks = DynamicColumn.FindAllByParentMember( ObjectContext, parent.objectName, objectName );
			int orderHigh = 0;

			//-----------------------------------------------------------------
			// find out what the current high order is.
			//
			for ( int item = 0; item < columnPks.Count; item ++ )
			{
				DynamicColumn column = (DynamicColumn) ObjectUser.RestoreFromCache(
					ObjectContext,typeof(DynamicColumn), (int) columnPks[item] );

				if ( column.order.value > orderHigh )
				{
					orderHigh = column.order.value;
				}
			}

			//-----------------------------------------------------------------
			// create the base information operator for column pk and data pk
			//
			DynamicColumn info = new DynamicColumn( ObjectContext );
			
			info.order.value = orderHigh + 1;
			info.name.value = tempInfo.Name;
			info.description.value = tempInfo.Description;
			info.columnType.value = (int) tempInfo.ColumnType;
			info.displayType.value = (int) tempInfo.DisplayType;
			info.ParentName.value = parent.objectName;
			info.member.value = objectName;			
			info.isInternal.value = tempInfo.isInternal;
			info.userAttribute.value = tempInfo.UserAttribute;
			info.defaultValue.value = tempInfo.DefaultValue;
			
			info.persist();
			
			DynamicData data = new DynamicData( ObjectContext );

			data.columnPk.value = info.pk;

			// Stores the value in its string form.
			data.data.value = tempInfo.Data.ToString();
			addObject( data );

			//-----------------------------------------------------------------
			// clear the cached list for columns, to force refresh
			//
			DynamicColumn.InvalidateCache( parent.objectName, objectName );

			return columnPks.Count + 1;
		}

		/// <summary>
		/// Assumes the held entry at nIndex belongs to the column at the same position. The column
		/// record is removed before the held entry.
		/// </summary>
		public void RemoveColumn( int nIndex )
		{
			ArrayList columnPks = DynamicColumn.FindAllByParentMember( ObjectContext, parent.objectName, objectName );

			if ( nIndex >= columnPks.Count )
			{
				throw new Exception( "ObjectList.RemoveColumn () index out of range;  " + nIndex.ToString()
					+ " is greater than " + columnPks.Count.ToString()
					+ ", the number of columns.  Parent: " + parent.objectName + "  Member: " + objectName );
			}

			DynamicColumn info = (DynamicColumn) ObjectUser.RestoreFromCache(
				ObjectContext,typeof(DynamicColumn), (int) columnPks[ nIndex ] );

			info.Remove( new DatabaseState() ); 

			// Invalidated so later lookups no longer see the removed column.
			DynamicColumn.InvalidateCache( parent.objectName, objectName );

			if ( list.Count > nIndex )
			{
				list.RemoveAt( nIndex );
			}
		}

        /// <summary>
        /// Queries the column pks on every read, so the result reflects the column definitions, not
        /// the number of held entries.
        /// </summary>
        public override int count
        {
			get
			{ 
				ArrayList columnPks = DynamicColumn.FindAllByParentMember( ObjectContext, parent.objectName, objectName );

				return columnPks.Count; 
			}
		}

		/// <summary>
		/// Pads the held entries up to the column count when nIndex is past them, giving each new
		/// entry the column pk at its position. Example: with 3 columns and 1 held entry, asking
		/// for index 2 appends entries for the columns at positions 1 and 2.
		/// </summary>
		public override CDObject this[ int nIndex ]
		{
            get 
			{ 
				ArrayList columnPks = DynamicColumn.FindAllByParentMember( ObjectContext, parent.objectName, objectName );

				if ( nIndex >= columnPks.Count )
				{
					throw new Exception( "ObjectList.this [int].get index out of range;  " + nIndex.ToString()
						+ " is greater than " + columnPks.Count.ToString()
						+ ", the number of columns.  Parent: " + parent.objectName + "  Member: " + objectName );
				}

				ArrayList myList = list;

				DynamicData result;
				// On the server, a temporary transaction keeps new entries in memory only, while
				// any other server-side call persists them.
				if ( ObjectContext.IsContextServerSide )
				{
					bool temp = false;
					TransactionTypeAttribute tempAttribute = TransactionAttribute;

					if ( tempAttribute != null )
				    {
						if ( tempAttribute.IsTemporary )
						{
							temp = true;
						}
					}

					if ( temp )
					{
						if ( nIndex >= myList.Count )
						{
							for ( int item = myList.Count; item < columnPks.Count; item ++ )
							{
								DynamicData tempData = new DynamicData( ObjectContext );
								tempData.columnPk.value = (int) columnPks[ item ];
								
								myList.Add( tempData );
								objectState = ObjectState.StateNew;
							}
						}

						result = (DynamicData) myList[ nIndex ];
					}
					else
					{
						// Reloads the held entries before counting them, so persisted entries are
						// included.
						restoreOnDemand();

						if ( nIndex >= myList.Count )
						{
							for ( int item = myList.Count; item < columnPks.Count; item ++ )
							{
								DynamicData tempData = new DynamicData( ObjectContext );
								tempData.columnPk.value = (int) columnPks[ item ];

								tempData.persist();

								addObject( tempData );
							}

							// The parent is persisted after the new entries, and the list is
							// reloaded before the entry is read.
							parent.persist();

							restoreOnDemand();
						}

						// Returns the cached object for the entry's pk rather than the held entry
						// itself.
						result = (DynamicData) 
							ObjectUser.RestoreFromCache( ObjectContext, typeof( DynamicData ), ((DynamicData)myList[nIndex]).pk );
					}
				}
				else
				{
					// Client side: new entries stay in memory and the list is marked new.
					if ( nIndex >= myList.Count )
					{
						for ( int item = myList.Count; item < columnPks.Count; item ++ )
						{
							DynamicData tempData = new DynamicData( ObjectContext );
							tempData.columnPk.value = (int) columnPks[ item ];
							
							myList.Add( tempData );
							objectState = ObjectState.StateNew;
						}
					}

					result = (DynamicData) myList[ nIndex ];
				}

				return result;
			}
			// Copies only the data value of the given entry into the entry at nIndex; its column
			// pk is not taken over.
			set 
			{
				ArrayList columnPks = DynamicColumn.FindAllByParentMember( ObjectContext, parent.objectName, objectName );

				if ( nIndex >= columnPks.Count )
				{
					throw new Exception( "ObjectList.this [int].set index out of range;  " + nIndex.ToString()
						+ " is greater than " + columnPks.Count.ToString()
						+ ", the number of columns.  Parent: " + parent.objectName + "  Member: " + objectName );
				}

				// Requires exactly DynamicData, so a subclass instance is rejected too.
				if ( value.GetType() != typeof( DynamicData ) )
				{
					throw new Exception( "ObjectList.this [int].set the object is not a DynamicData object.  "
						+ "Parent: " + parent.objectName + "  Member: " + objectName );
				}

				DynamicColumn column = (DynamicColumn) ObjectUser.RestoreFromCache(
					ObjectContext, typeof(DynamicColumn), (int) columnPks[nIndex] );

				ArrayList myList = list;

				if ( ObjectContext.IsContextServerSide )
				{
					restoreOnDemand();
				}

				if ( ObjectContext.IsContextServerSide )
				{
					bool temp = false;
					TransactionTypeAttribute tempAttribute = TransactionAttribute;

					if ( tempAttribute != null )
					{
						if ( tempAttribute.IsTemporary )
						{
							temp = true;
						}
					}

					if ( temp )
					{
						if ( nIndex >= myList.Count )
						{
							for ( int item = myList.Count; item < columnPks.Count; item ++ )
							{
								DynamicData tempData = new DynamicData( ObjectContext );
								tempData.columnPk.value = (int) columnPks[ item ];
								
								myList.Add( tempData );

								objectState = ObjectState.StateNew;
							}
						}

						((DynamicData) list[ nIndex ]).data.value = ((DynamicData) value).data.value;
						objectState = ObjectState.StateDirty;
					}
					else
					{
						if ( nIndex >= myList.Count )
						{
							for ( int item = myList.Count; item < columnPks.Count; item ++ )
							{
								DynamicData tempData = new DynamicData( ObjectContext );
								tempData.columnPk.value = (int) columnPks[ item ];
								
								tempData.persist();

								addObject( tempData );
							}

							parent.persist();

							restoreOnDemand();
						}
						((DynamicData) list[ nIndex ]).data.value = ((DynamicData) value).data.value;
						objectState = ObjectState.StateDirty;
					}
				}
				else
				{
					if ( nIndex >= myList.Count )
					{
						for ( int item = myList.Count; item < columnPks.Count; item ++ )
						{
							DynamicData tempData = new DynamicData( ObjectContext );
							tempData.columnPk.value = (int) columnPks[ item ];
							
							myList.Add( tempData );
							objectState = ObjectState.StateNew;
						}
					}

					((DynamicData) list[ nIndex ]).data.value = ((DynamicData) value).data.value;
					objectState = ObjectState.StateDirty;
				}
			}
		}

		/// <summary>
		/// Matches the name case-insensitively against the column definitions to get a column pk.
		/// It then scans entries through the indexer, which may create missing ones, for the entry
		/// holding that pk.
		/// </summary>
		public int ColumnNameToIndex( string columnName )
		{
			int result = -1;
			ArrayList columnPks = DynamicColumn.FindAllByParentMember( ObjectContext, parent.objectName, objectName );

			int columnPk = 0;
			for ( int item = 0; item < columnPks.Count; item ++ )
			{
				DynamicColumn column = (DynamicColumn) ObjectUser.RestoreFromCache(
					ObjectContext,typeof(DynamicColumn), (int) columnPks[ item ] );

				if ( String.Compare( columnName, column.name.value, true ) == 0 )
				{
					columnPk = column.pk;
					break;
				}
			}

			for ( int item = 0; item < columnPks.Count; item ++ )
			{
				DynamicData data = (DynamicData) this[ item ];

				if ( data.columnPk.value == columnPk )
				{
					result = item;
					break;
				}
			}

            // Throws when no entry carries the matched column pk.
            if ( result == -1 )
			{
				throw new Exception( "ObjectList.ColumnNameToIndex () column name was not found: " + columnName );
			}

			return result;
		}		

		/// <summary>
		/// Lookups by name go through ColumnNameToIndex, so an unknown name throws.
		/// </summary>
		public CDObject this[ string columnName ]
		{
			get
			{ 
				return this[ ColumnNameToIndex( columnName ) ];
			}
			set
			{
				this[ ColumnNameToIndex( columnName ) ] = value;
			}
		}

		public CDObject this[ DynamicColumnInfo info ]
		{
			get
			{ 
				return this[ ColumnNameToIndex( info.Name ) ];
			}
			set
			{
				this[ ColumnNameToIndex( info.Name ) ] = value;
			}
		}

		public ArrayList GetMatchArray( int columnPk, string match, DatabaseState state )
		{
			ArrayList result = new ArrayList();
			SqlCommand sqlCommand = null;
			SqlDataReader reader = null;
			SqlConnection con = ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;

			try
			{
				//-------------------------------------------------------------
				// construct sql command string with the correct procedure
				//

				string commandString = "[dbo].[" + ((char) StoredProc.SEARCH).ToString() + (char)StoredProcSearch.MATCH
					+ this.parent.objectName + this.objectName + "]";

				// The procedure name is built from the parent and member names, the same name that
				// CreateMatchProcedure and DropMatchProcedure use.
				sqlCommand = new SqlCommand( commandString, con );
				sqlCommand.CommandType = CommandType.StoredProcedure;

				//-------------------------------------------------------------
				// column pk parameter
				//
				SqlParameter columnPkParameter
					= sqlCommand.Parameters.Add( "@columnPk", SqlDbType.Int );
				columnPkParameter.Value = columnPk;

				//-------------------------------------------------------------
				// data parameter
				//
				SqlParameter baseParameter
					= sqlCommand.Parameters.Add( "@base", SqlDbType.NText );
				baseParameter.Value = StoredProcCustom.EscapeInputValue( match );

				//-------------------------------------------------------------
				// data parameter
				//
				SqlParameter matchParameter
					= sqlCommand.Parameters.Add( "@match", SqlDbType.NText );
				matchParameter.Value = StoredProcCustom.EscapeInputValue( match ) + "%";

				reader = sqlCommand.ExecuteReader();

				while (reader.Read())
				{
					AddSorted( result, reader.GetString( 0 ) );
				}

				reader.Close();
				reader = null;
			}
			catch (SqlException ex)
			{
				if ( reader != null )
				{ 
					reader.Close();
					reader = null;
				}

				Post( "ObjectDynamicList.GetMatchArray database error: " + ex.Message + StoredProc.CommandData( sqlCommand ) ); 

				// state.createdProcedure limits this to one drop, recreate and retry per state, so
				// a lasting error cannot recurse without end.
				if ( ! state.createdProcedure )
				{
					state.createdProcedure = true;

					DropMatchProcedure( );
					CreateMatchProcedure( );

					result = GetMatchArray( columnPk, match, state );					
				}
			}
			catch (Exception ex)
			{
				// Other failures are only posted, and whatever was read so far is returned.
				Post( "ObjectDynamicList.GetMatchArray database error: " + ex.Message + StoredProc.CommandData( sqlCommand ) ); 
			}
			finally
			{
				if ( reader != null )
				{
					reader.Close();
					reader = null;
				}

				// The connection is closed on every path; the retry runs in its own call and
				// closes it there as well.
				if ( con != null )
				{
					con.Close();
				}
			}

			return result;
		}

		/// <summary>
		/// Inserts into an already sorted list, ignoring case, and drops an entry equal to one
		/// already present. Example: into apple, cherry, the text banana goes at position 1, and
		/// APPLE is not added.
		/// </summary>
		private void AddSorted( ArrayList list, string data )
		{
			int result;
			bool added = false;
			for ( int item = 0; item < list.Count; item ++ )
			{
				result = String.Compare( data, (string)list[item], true );
				if ( result < 0 )
				{
					list.Insert( item, data );
					added = true;
					break;
				}
				else if (result == 0)
				{
					added = true;
					break;
				}
			}
			if ( ! added )
			{
				list.Add( data );
			}
		}

		private void CreateMatchProcedure()
		{ 
			string commandString 
				= "create procedure [dbo].[" + (char)StoredProc.SEARCH + (char)StoredProcSearch.MATCH
				+ this.parent.objectName + this.objectName + "] \n@columnPk int, \n@base ntext, \n@match ntext \n";
			
			commandString += "as \nbegin \nselect [data] \nfrom [dbo].[DynamicData] \nwhere [columnPk] = @columnPk \n";
			commandString += "and [data] like @match escape '\\' \nand [data] not like @base escape '\\' \n";
			commandString += "end"; 

			SqlCommand sqlCommand;
			SqlConnection con = ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;

			sqlCommand = null;
			try
			{
				//-------------------------------------------------------------
				// construct sql command string with the correct procedure
				//
				sqlCommand = new SqlCommand( commandString, con );

				sqlCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				Post( "ObjectDynamicList.GetMatchArray database error: " + ex.Message + "\n command: " + commandString );
			}
			finally
			{
				if ( con != null )
				{
					con.Close();
				}
			}
		}

		/// <summary>
		/// Failures, such as the procedure not existing yet, are only posted, so GetMatchArray goes
		/// on to create it.
		/// </summary>
		private void DropMatchProcedure()
		{
			string commandString 
				= "drop procedure [dbo].[" + (char)StoredProc.SEARCH + (char)StoredProcSearch.MATCH
				+ this.parent.objectName + this.objectName + "] \n";

			SqlCommand sqlCommand = null;
			SqlConnection con = ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;

			try
			{
				//-------------------------------------------------------------
				// construct sql command string with the correct procedure
				//
				sqlCommand = new SqlCommand( commandString, con );

				sqlCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				Post( "ObjectDynamicList.GetMatchArray database error: " + ex.Message + "\n command: " + commandString );
			}
			finally
			{
				if ( con != null )
				{
					con.Close();
				}
			}
		}
	}
}
