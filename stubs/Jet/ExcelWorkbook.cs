// Stand-in for the Jet provider's Excel ISAM (Windows): a workbook read through ExcelDataReader into
// one DataTable per sheet, named "Sheet$" as Jet names them. HDR=YES (Jet's default) takes the first
// row as column names, HDR=NO names the columns F1, F2, ... A column whose cells all hold one type
// gets that type; a mixed column is text with IMEX=1, otherwise it keeps the type most of its cells
// hold and the other cells read as null, as Jet does.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using ExcelDataReader;

namespace Jet
{
    internal sealed class ExcelWorkbook
    {
        private readonly Dictionary<string, DataTable> _tables = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);

        public IEnumerable<string> TableNames
        {
            get { return _tables.Keys; }
        }

        public DataTable GetTable(string name)
        {
            DataTable table;
            if (!_tables.TryGetValue(name, out table) && !_tables.TryGetValue(name.Trim('\''), out table))
            {
                return null;
            }
            return table;
        }

        public static ExcelWorkbook Load(string path, string extendedProperties)
        {
            bool header = !HasSetting(extendedProperties, "HDR", "NO");
            bool imex = HasSetting(extendedProperties, "IMEX", "1");
            ExcelWorkbook workbook = new ExcelWorkbook();
            using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                        {
                            row[i] = reader.GetValue(i);
                        }
                        rows.Add(row);
                    }
                    string name = reader.Name + "$";
                    if (name.Any(c => !char.IsLetterOrDigit(c) && c != '_' && c != '$'))
                    {
                        name = "'" + name + "'";
                    }
                    workbook._tables[name] = BuildTable(name, rows, header, imex);
                }
                while (reader.NextResult());
            }
            return workbook;
        }

        private static bool HasSetting(string extendedProperties, string key, string value)
        {
            foreach (string part in extendedProperties.Split(';'))
            {
                string[] pair = part.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && string.Equals(pair[0].Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return string.Equals(pair[1].Trim(), value, StringComparison.OrdinalIgnoreCase);
                }
            }
            return false;
        }

        private static bool IsEmpty(object value)
        {
            return value == null || value is DBNull || (value is string && ((string)value).Length == 0);
        }

        private static DataTable BuildTable(string name, List<object[]> rows, bool header, bool imex)
        {
            // The used range: trailing empty rows and columns are left out.
            while (rows.Count > 0 && rows[rows.Count - 1].All(IsEmpty))
            {
                rows.RemoveAt(rows.Count - 1);
            }
            int width = 0;
            foreach (object[] row in rows)
            {
                for (int i = row.Length - 1; i >= width; i--)
                {
                    if (!IsEmpty(row[i]))
                    {
                        width = i + 1;
                        break;
                    }
                }
            }

            DataTable table = new DataTable(name);
            int first = header && rows.Count > 0 ? 1 : 0;
            for (int i = 0; i < width; i++)
            {
                string columnName = "F" + (i + 1);
                if (header && rows.Count > 0 && i < rows[0].Length && !IsEmpty(rows[0][i]))
                {
                    columnName = Convert.ToString(rows[0][i]);
                }
                if (table.Columns.Contains(columnName))
                {
                    columnName = "F" + (i + 1);
                }

                List<Type> types = new List<Type>();
                // Every data row counts toward the column type here, whereas Jet samples only the
                // first rows (eight by default, its TypeGuessRows setting).
                for (int r = first; r < rows.Count; r++)
                {
                    if (i < rows[r].Length && !IsEmpty(rows[r][i]))
                    {
                        types.Add(rows[r][i].GetType());
                    }
                }
                Type columnType = typeof(string);
                if (types.Count > 0)
                {
                    IGrouping<Type, Type> most = types.GroupBy(t => t).OrderByDescending(g => g.Count()).First();
                    if (most.Count() == types.Count || !imex)
                    {
                        columnType = most.Key;
                    }
                }
                table.Columns.Add(columnName, columnType);
            }

            for (int r = first; r < rows.Count; r++)
            {
                DataRow dataRow = table.NewRow();
                for (int i = 0; i < width; i++)
                {
                    object value = i < rows[r].Length ? rows[r][i] : null;
                    Type columnType = table.Columns[i].DataType;
                    if (IsEmpty(value))
                    {
                        dataRow[i] = DBNull.Value;
                    }
                    else if (value.GetType() == columnType)
                    {
                        dataRow[i] = value;
                    }
                    else if (columnType == typeof(string))
                    {
                        dataRow[i] = Convert.ToString(value);
                    }
                    else
                    {
                        dataRow[i] = DBNull.Value;
                    }
                }
                table.Rows.Add(dataRow);
            }
            return table;
        }
    }
}
