/*
 * Platform access to the SQLite database: synchronous and async connections, closing the
 * connection, and deleting the database.
 */
using SQLite.Net;
using SQLite.Net.Async;

namespace JALRIFEN.Interface
{
    public interface ISQLite
    {
        void CloseConnection();

        SQLiteConnection GetConnection();

        SQLiteAsyncConnection GetAsyncConnection();

        void DeleteDatabase();
    }
}
