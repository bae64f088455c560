// Stand-in for JRO.JetEngine (Jet and Replication Objects, a Windows COM library) as the project
// reaches it late-bound: CompactDatabase(source, destination) writes a compacted copy of the SQLite
// file that stands in for the Access database (SQLite's VACUUM INTO).
using System.IO;
using Jet;
using Mono.Data.Sqlite;

namespace JRO
{
    public class JetEngine
    {
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            string source = new OleDbConnectionStringBuilder(SourceConnection).DataSource;
            string destination = new OleDbConnectionStringBuilder(Destconnection).DataSource;
            if (File.Exists(destination))
            {
                throw new OleDbException("Database '" + destination + "' already exists.");
            }
            using (SqliteConnection connection = OleDbConnection.OpenSqlite(source, true))
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "VACUUM main INTO @destination";
                command.Parameters.Add(new SqliteParameter("@destination", destination));
                command.ExecuteNonQuery();
            }
        }
    }
}
