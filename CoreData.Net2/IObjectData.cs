/*
 * Contract for a value column to report its SQL type, SqlDbType, size and default value, plus its
 * default and nullable clauses.
 */
using System;
using System.Data;

namespace CoreData.Net2
{
   /// <summary>
   /// Summary description for IObjectData.
   /// </summary>
   public interface IObjectData
   {
      string getSqlType ();
      SqlDbType getDbType ();
      int getDbSize ();
      bool HasDefaultValue ();
      object DefaultValue ();
      void SetDefaultValue (object value);
      String GetSqlDefaultClause ();
      String GetSqlNullableClause ();
   }
}
