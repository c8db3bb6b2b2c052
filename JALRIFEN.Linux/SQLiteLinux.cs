/*
 * Gives shared code, through DependencyService, SQLite connections to one database file in
 * LinuxPlatform.DataFolder; each Get call returns a new connection on that same path.
 */
using System.IO;
using JALRIFEN.Interface;
using JALRIFEN.Linux;
using SQLite.Net;
using SQLite.Net.Async;
using Xamarin.Forms;

[assembly: Dependency(typeof(SQLiteLinux))]
namespace JALRIFEN.Linux
{
    public class SQLiteLinux : ISQLite
    {
        static string DatabasePath => Path.Combine(LinuxPlatform.DataFolder, "JALRIFEN.db3");

        public SQLiteConnection GetConnection() => new SQLiteConnection(DatabasePath);

        public SQLiteAsyncConnection GetAsyncConnection() => new SQLiteAsyncConnection(DatabasePath);

        // Connections open the file per command, so none stays open.
        public void CloseConnection()
        {
        }

        /// <summary>
        /// Deletes the database file; File.Delete does nothing when the file is already gone.
        /// </summary>
        public void DeleteDatabase() => File.Delete(DatabasePath);
    }
}
