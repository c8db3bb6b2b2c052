// Stand-in for SQLite.Net-PCL: its connection, async connection and attributes, storing rows in a real
// SQLite file through Microsoft.Data.Sqlite. Rows map to tables by public properties; the key is the
// property marked [PrimaryKey] ([AutoIncrement] gets its value filled in on insert).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using SQLite.Net.Attributes;

namespace SQLite.Net.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute
    {
    }
}

namespace SQLite.Net
{
    public class SQLiteConnection
    {
        readonly string _connectionString;

        /// <summary>
        /// Unlike SQLite.Net, whose connection opens the database file when it is built and keeps
        /// it open, this keeps only a connection string, and Run opens and closes a connection for
        /// each call.
        /// </summary>
        public SQLiteConnection(string databasePath)
        {
            _connectionString = new SqliteConnectionStringBuilder { DataSource = databasePath, Pooling = false }.ToString();
        }

        internal T Run<T>(Func<SqliteConnection, T> action)
        {
            lock (this)
            {
                using (var connection = new SqliteConnection(_connectionString))
                {
                    connection.Open();
                    return action(connection);
                }
            }
        }

        internal static PropertyInfo[] Columns(Type type) => type.GetProperties().Where(p => p.CanRead && p.CanWrite).ToArray();

        // Null for a table without a key: its rows can be inserted, read and deleted all at once.
        internal static PropertyInfo Key(Type type) => Columns(type).FirstOrDefault(p => p.IsDefined(typeof(PrimaryKeyAttribute)));

        internal static SqliteCommand Command(SqliteConnection connection, string sql, IEnumerable<object> args)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            var i = 0;
            foreach (var arg in args)
                command.Parameters.AddWithValue("?" + ++i, ToDb(arg));
            return command;
        }

        static object ToDb(object value) => value == null ? DBNull.Value : value is DateTime date ? date.Ticks : value;

        static string SqlType(Type type)
            => type == typeof(string) ? "TEXT" : type == typeof(byte[]) ? "BLOB" : type == typeof(double) || type == typeof(decimal) ? "REAL" : "INTEGER";

        public int CreateTable<T>()
        {
            var columns = Columns(typeof(T)).Select(p => "\"" + p.Name + "\" " + SqlType(p.PropertyType)
                + (p.IsDefined(typeof(PrimaryKeyAttribute)) ? " PRIMARY KEY" : "")
                + (p.IsDefined(typeof(AutoIncrementAttribute)) ? " AUTOINCREMENT" : ""));
            // A table that already exists is left as it is, so a property added later gets no
            // column and reading that type in All then fails, whereas SQLite.Net's CreateTable
            // adds the missing columns.
            var sql = "CREATE TABLE IF NOT EXISTS \"" + typeof(T).Name + "\" (" + string.Join(", ", columns) + ")";
            return Run(c => Command(c, sql, new object[0]).ExecuteNonQuery());
        }

        public SQLiteCommand CreateCommand(string cmdText, params object[] args) => new SQLiteCommand(this, cmdText, args);

        internal int Insert(object row)
        {
            var type = row.GetType();
            var key = Key(type);
            var columns = Columns(type).Where(p => !(p == key && key.IsDefined(typeof(AutoIncrementAttribute)))).ToArray();
            var sql = "INSERT INTO \"" + type.Name + "\" (" + string.Join(", ", columns.Select(p => "\"" + p.Name + "\""))
                + ") VALUES (" + string.Join(", ", columns.Select((p, i) => "?" + (i + 1))) + "); SELECT last_insert_rowid();";
            return Run(c =>
            {
                var id = Convert.ToInt64(Command(c, sql, columns.Select(p => p.GetValue(row))).ExecuteScalar());
                if (key != null && key.IsDefined(typeof(AutoIncrementAttribute)))
                    key.SetValue(row, Convert.ChangeType(id, key.PropertyType));
                return 1;
            });
        }

        internal int Update(object row)
        {
            var type = row.GetType();
            var key = Key(type);
            var columns = Columns(type).Where(p => p != key).ToArray();
            // A type with no [PrimaryKey] fails here with a NullReferenceException, as Delete
            // below does too, whereas SQLite.Net throws NotSupportedException for an update or
            // delete without a key.
            var sql = "UPDATE \"" + type.Name + "\" SET " + string.Join(", ", columns.Select((p, i) => "\"" + p.Name + "\" = ?" + (i + 1)))
                + " WHERE \"" + key.Name + "\" = ?" + (columns.Length + 1);
            return Run(c => Command(c, sql, columns.Select(p => p.GetValue(row)).Concat(new[] { key.GetValue(row) })).ExecuteNonQuery());
        }

        internal int Delete<T>(object primaryKey)
        {
            var sql = "DELETE FROM \"" + typeof(T).Name + "\" WHERE \"" + Key(typeof(T)).Name + "\" = ?1";
            return Run(c => Command(c, sql, new[] { primaryKey }).ExecuteNonQuery());
        }

        internal int DeleteAll<T>() => Run(c => Command(c, "DELETE FROM \"" + typeof(T).Name + "\"", new object[0]).ExecuteNonQuery());

        internal List<T> All<T>() where T : new()
        {
            return Run(c =>
            {
                var rows = new List<T>();
                using (var reader = Command(c, "SELECT * FROM \"" + typeof(T).Name + "\"", new object[0]).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new T();
                        foreach (var p in Columns(typeof(T)))
                        {
                            var value = reader[p.Name];
                            if (value == DBNull.Value)
                                continue;
                            var type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                            p.SetValue(row, type == typeof(DateTime) ? new DateTime(Convert.ToInt64(value))
                                : type == typeof(byte[]) ? value : Convert.ChangeType(value, type));
                        }
                        rows.Add(row);
                    }
                }
                return rows;
            });
        }
    }

    public class SQLiteCommand
    {
        readonly SQLiteConnection _connection;
        readonly string _text;
        readonly object[] _args;

        internal SQLiteCommand(SQLiteConnection connection, string text, object[] args)
        {
            _connection = connection;
            _text = text;
            _args = args;
        }

        public T ExecuteScalar<T>()
        {
            // SQLite.Net numbers plain "?" parameters by position.
            var parts = _text.Split('?');
            // With no result row, ExecuteScalar gives null, which Convert.ChangeType cannot turn
            // into a value type such as int, so this throws, whereas SQLite.Net returns
            // default(T).
            var sql = parts[0] + string.Concat(parts.Skip(1).Select((part, i) => "?" + (i + 1) + part));
            return _connection.Run(c => (T)Convert.ChangeType(SQLiteConnection.Command(c, sql, _args).ExecuteScalar(), typeof(T)));
        }
    }
}

namespace SQLite.Net.Async
{
    public class SQLiteAsyncConnection
    {
        readonly SQLiteConnection _connection;

        public SQLiteAsyncConnection(string databasePath)
        {
            _connection = new SQLiteConnection(databasePath);
        }

        static readonly object Gate = new object();
        static Task _last = Task.CompletedTask;
        [ThreadStatic]
        static bool _inWork;

        // Work runs on the thread pool one item at a time, in the order it was asked for, and the code
        // awaiting an item goes on (up to its next await) before the next item starts, as results
        // reach a device's UI thread one after another; work that code asks for runs at once.
        internal static Task<T> Run<T>(Func<T> work)
        {
            var result = new TaskCompletionSource<T>();
            if (_inWork)
            {
                Complete(result, work);
                return result.Task;
            }
            lock (Gate)
                _last = _last.ContinueWith(_ =>
                {
                    _inWork = true;
                    try
                    {
                        Complete(result, work);
                    }
                    finally
                    {
                        _inWork = false;
                    }
                }, TaskScheduler.Default);
            return result.Task;
        }

        static void Complete<T>(TaskCompletionSource<T> result, Func<T> work)
        {
            T value;
            try
            {
                value = work();
            }
            catch (Exception e)
            {
                result.SetException(e);
                return;
            }
            result.SetResult(value);
        }

        public Task<int> InsertAsync(object item) => Run(() => _connection.Insert(item));

        public Task<int> UpdateAsync(object item) => Run(() => _connection.Update(item));

        public Task<int> DeleteAsync<T>(object primaryKey) => Run(() => _connection.Delete<T>(primaryKey));

        public Task<int> DeleteAllAsync<T>() => Run(() => _connection.DeleteAll<T>());

        public AsyncTableQuery<T> Table<T>() where T : new() => new AsyncTableQuery<T>(_connection, x => true);
    }

    public class AsyncTableQuery<T> where T : new()
    {
        readonly SQLiteConnection _connection;
        readonly Func<T, bool> _filter;

        internal AsyncTableQuery(SQLiteConnection connection, Func<T, bool> filter)
        {
            _connection = connection;
            _filter = filter;
        }

        public AsyncTableQuery<T> Where(Expression<Func<T, bool>> predicate)
        {
            // The predicate is compiled and run over rows read into memory, so any expression
            // works, whereas SQLite.Net turns it into SQL and throws NotSupportedException for
            // what it cannot translate.
            var test = predicate.Compile();
            return new AsyncTableQuery<T>(_connection, x => _filter(x) && test(x));
        }

        public Task<List<T>> ToListAsync() => SQLiteAsyncConnection.Run(() => _connection.All<T>().Where(_filter).ToList());

        public Task<T> FirstAsync() => SQLiteAsyncConnection.Run(() => _connection.All<T>().First(_filter));

        public Task<T> FirstOrDefaultAsync() => SQLiteAsyncConnection.Run(() => _connection.All<T>().FirstOrDefault(_filter));
    }
}
