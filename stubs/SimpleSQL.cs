// Stand-in for the SimpleSQL plug-in: a working replacement that hands on to sqlite-net
// (sqlite-net-pcl). The manager runs its SQL script into an in-memory database at first use.
using System;
using System.Collections.Generic;
using System.IO;
using SQLite;
using UnityEngine;

namespace SimpleSQL {
	public class PrimaryKeyAttribute : Attribute {
	}

	public class AutoIncrementAttribute : Attribute {
	}

	public class SimpleSQLManager : MonoBehaviour {
		// The SQL script, relative to the program's folder unless rooted.
		public string databaseFile;
		private SQLiteConnection connection;

		private SQLiteConnection Connection {
			get {
				if (connection == null) {
					// Each manager rebuilds the database in memory from the script, so nothing
					// written outlives the manager; the SimpleSQL plug-in works on a database file
					// that persists.
					connection = new SQLiteConnection(":memory:");
					string script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, databaseFile));
					if (SQLitePCL.raw.sqlite3_exec(connection.Handle, script) != SQLitePCL.raw.SQLITE_OK) {
						throw SQLiteException.New(SQLite3.Result.Error, SQLite3.GetErrmsg(connection.Handle));
					}
				}
				return connection;
			}
		}

		// Positional ? parameters; columns go to the properties of the same name.
		public List<T> Query<T>(string sql, params object[] args) where T : new() {
			return Connection.Query<T>(sql, args);
		}

		public SimpleDataTable QueryGeneric(string sql) {
			SimpleDataTable table = new SimpleDataTable();
			var statement = SQLite3.Prepare2(Connection.Handle, sql);
			try {
				int count = SQLite3.ColumnCount(statement);
				for (int i = 0; i < count; i++) {
					table.columns.Add(SQLite3.ColumnName16(statement, i));
				}
				while (SQLite3.Step(statement) == SQLite3.Result.Row) {
					object[] values = new object[count];
					for (int i = 0; i < count; i++) {
						switch (SQLite3.ColumnType(statement, i)) {
							case SQLite3.ColType.Integer: values[i] = SQLite3.ColumnInt64(statement, i); break;
							case SQLite3.ColType.Float: values[i] = SQLite3.ColumnDouble(statement, i); break;
							case SQLite3.ColType.Null: break;
							default: values[i] = SQLite3.ColumnString(statement, i); break;
						}
					}
					table.rows.Add(new SimpleDataRow(table.columns, values));
				}
			}
			finally {
				SQLite3.Finalize(statement);
			}
			return table;
		}
	}

	public class SimpleDataTable {
		public List<string> columns = new List<string>();
		public List<SimpleDataRow> rows = new List<SimpleDataRow>();
	}

	public class SimpleDataRow {
		private List<string> columns;
		private object[] values;

		public SimpleDataRow(List<string> columns, object[] values) {
			this.columns = columns;
			this.values = values;
		}

		public object this[int index] => values[index];

		public object this[string name] => values[columns.IndexOf(name)];
	}
}
