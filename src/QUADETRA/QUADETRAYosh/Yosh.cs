/*
 * Maps plain objects to rows of one SQLite file. The public methods build SQL from the row type's
 * name and its public read-write properties and hand it to SelectRows, which reads rows back into
 * new objects, or to Execute, which binds property values as @Name parameters. Both hold the
 * static sync lock and open a fresh connection per call through Open, the only user of
 * createdPath. Values pass through ToDb on the way in and ToType on the way out, so bools and
 * enums are stored as integers. A SqliteException is logged and gives an empty list or 0; other
 * exceptions are not caught.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Microsoft.Data.Sqlite;
using UnityEngine;
using QUADETRA.QUADETRALoom;

namespace QUADETRA.QUADETRAYosh
{
	/// <summary>
	/// The local SQLite store: one file in persistentDataPath, made from StreamingAssets/schema.sql when it
	/// is missing (also after persistentDataPath changed). Table = type name, columns = public properties by
	/// name. Calls without "Sync" run now and call back on the main thread in the next frame; Sync ones call
	/// back before they return.
	/// </summary>
	public class Yosh
	{
		const string DB_FILE = "yosh.db";

		/// <summary>
		/// Serialises SelectRows and Execute, so calls from several threads never use the file at
		/// once and createdPath is only touched under it.
		/// </summary>
		static readonly object sync = new object();
		static readonly Yosh instance = new Yosh();
		/// <summary>
		/// The last path opened; while it equals the current path, Open skips the File.Exists check
		/// and the schema read.
		/// </summary>
		string createdPath;

		public static Yosh Instance
		{
			get { return instance; }
		}

		public void SelectTable<T>(Action<List<T>> onRows) where T : new()
		{
			Later(onRows, SelectRows<T>(All<T>()));
		}

		public void SelectTableSync<T>(Action<List<T>> onRows) where T : new()
		{
			List<T> rows = SelectRows<T>(All<T>());
			// A null callback still runs the query; the rows are dropped.
			if (onRows != null)
				onRows(rows);
		}

		/// <summary>
		/// Runs the given query as is.
		/// </summary>
		public void Select<T>(string sql, Action<List<T>> onRows) where T : new()
		{
			// sql is run without parameters, so any values in it must already be quoted; its
			// columns fill T's properties by name as in SelectRows.
			Later(onRows, SelectRows<T>(sql));
		}

		public void InsertSync<T>(T row, Action<int> onAffectedRows)
		{
			List<string> names = new List<string>();
			List<string> values = new List<string>();
			foreach (PropertyInfo p in Columns(typeof(T)))
			{
				names.Add("\"" + p.Name + "\"");
				values.Add("@" + p.Name);
			}
			int affected = Execute("INSERT INTO " + Table<T>() + " (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", values) + ")", row, Columns(typeof(T)));
			if (onAffectedRows != null)
				onAffectedRows(affected);
		}

		/// <summary>
		/// Deletes by the [PrimaryKey] property, or by every column when the type has none.
		/// </summary>
		public void Delete<T>(T row, Action<int> onDeleted)
		{
			List<PropertyInfo> keys = Columns(typeof(T)).FindAll(p => p.IsDefined(typeof(SQLite4Unity3d.PrimaryKeyAttribute), true));
			// With no key, every column must match, so rows equal in all columns are all deleted
			// together.
			if (keys.Count == 0)
				keys = Columns(typeof(T));
			// IS rather than = so a null property matches a NULL column; a key Id gives "Id" IS
			// @Id.
			List<string> where = keys.ConvertAll(p => "\"" + p.Name + "\" IS @" + p.Name);
			Later(onDeleted, Execute("DELETE FROM " + Table<T>() + " WHERE " + string.Join(" AND ", where), row, keys));
		}

		public void DeleteAll<T>(Action<int> onDeleted)
		{
			// No WHERE clause, so every row goes and the count of deleted rows is passed on.
			Later(onDeleted, Execute("DELETE FROM " + Table<T>(), null, null));
		}

		static string Table<T>()
		{
			return "\"" + typeof(T).Name + "\"";
		}

		static string All<T>()
		{
			// A table declared WITHOUT ROWID has no rowid, so this query fails there and gives an
			// empty list.
			return "SELECT * FROM " + Table<T>() + " ORDER BY rowid";
		}

		static List<PropertyInfo> Columns(Type type)
		{
			List<PropertyInfo> columns = new List<PropertyInfo>();
			// Indexers and properties lacking a getter or setter are skipped, since both reading
			// and writing a row need get and set.
			foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
					columns.Add(p);
			return columns;
		}

		static void Later<R>(Action<R> callback, R result)
		{
			if (callback != null)
				Loom.DispatchToMainThread(() => callback(result));
		}

		List<T> SelectRows<T>(string sql) where T : new()
		{
			List<T> rows = new List<T>();
			// Case-insensitive like SQLite identifiers, so a column id fills a property Id;
			// properties differing only by case keep the last one.
			Dictionary<string, PropertyInfo> byName = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
			foreach (PropertyInfo p in Columns(typeof(T)))
				byName[p.Name] = p;
			lock (sync)
			{
				try
				{
					using (SqliteConnection connection = Open())
					using (SqliteCommand command = connection.CreateCommand())
					{
						command.CommandText = sql;
						using (SqliteDataReader reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								// Boxed once so SetValue changes this object even when T is a
								// struct; setting through an unboxed copy would be lost.
								object row = new T();
								for (int i = 0; i < reader.FieldCount; i++)
								{
									PropertyInfo p;
									// Columns without a matching property are ignored; properties
									// without a column keep the value new T() gave them.
									if (byName.TryGetValue(reader.GetName(i), out p))
										p.SetValue(row, ToType(reader.GetValue(i), p.PropertyType));
								}
								rows.Add((T)row);
							}
						}
					}
				}
				catch (SqliteException e)
				{
					// Rows read before the error are still returned.
					QUADETRALogger.Logger.e("Yosh: " + e.Message + " in " + sql);
				}
			}
			return rows;
		}

		// Runs sql with @Name parameters taken from row's properties; returns the affected rows (0 on error).
		int Execute(string sql, object row, List<PropertyInfo> parameters)
		{
			lock (sync)
			{
				try
				{
					using (SqliteConnection connection = Open())
					using (SqliteCommand command = connection.CreateCommand())
					{
						command.CommandText = sql;
						if (parameters != null)
							foreach (PropertyInfo p in parameters)
								command.Parameters.AddWithValue("@" + p.Name, ToDb(p.GetValue(row)));
						return command.ExecuteNonQuery();
					}
				}
				catch (SqliteException e)
				{
					QUADETRALogger.Logger.e("Yosh: " + e.Message + " in " + sql);
					return 0;
				}
			}
		}

		// Opens the database of the current persistentDataPath, making it from the schema when it is missing.
		SqliteConnection Open()
		{
			// Read on each call, so a changed persistentDataPath opens a new file, which gets its
			// own schema.
			string path = Path.Combine(Application.persistentDataPath, DB_FILE);
			string schema = null;
			if (path != createdPath && !File.Exists(path))
			{
				// The schema is read before the connection opens, because opening creates an empty
				// file and File.Exists could no longer tell.
				schema = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "schema.sql"));
				Directory.CreateDirectory(Path.GetDirectoryName(path));
			}
			// Pooling off so disposing the connection at the end of each call releases the file.
			SqliteConnection connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
			connection.Open();
			if (schema != null)
			{
				using (SqliteCommand command = connection.CreateCommand())
				{
					command.CommandText = schema;
					// Microsoft.Data.Sqlite runs each statement of schema.sql in turn.
					command.ExecuteNonQuery();
				}
			}
			createdPath = path;
			return connection;
		}

		static object ToDb(object value)
		{
			if (value == null)
				return DBNull.Value;
			if (value is bool)
				return (bool)value ? 1 : 0;
			// Enums are stored by number: a member with value 2 is stored as 2, not by name.
			if (value is Enum)
				return Convert.ToInt64(value);
			return value;
		}

		static object ToType(object value, Type type)
		{
			if (value == null || value is DBNull)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(bool))
				return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
			if (type.IsEnum)
				return Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
			// SQLite returns Int64 for integers, so an INTEGER 7 becomes an int 7 here; a value
			// too large for an int throws OverflowException, which is not a SqliteException and
			// leaves SelectRows.
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
