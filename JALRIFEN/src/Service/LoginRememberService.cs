/*
 * Stores, reads back and clears a remembered login in local SQLite, through a connection obtained
 * from the platform's ISQLite service. CheckAndCreateTable has to run before the async calls on a
 * new database, since none of them create the table.
 */
namespace JALRIFEN.Service
{
    using System.Threading.Tasks;
    using SQLite.Net.Async;
    using Xamarin.Forms;
    using JALRIFEN.Helpers;
    using JALRIFEN.Interface;
    using JALRIFEN.SQLiteModel;

    public class LoginRememberService
    {
        private SQLiteAsyncConnection Database { get; } = DependencyService.Get<ISQLite>().GetAsyncConnection();

        /// <summary>
        /// Static, so every instance of this service shares one lock and their inserts and deletes
        /// run one at a time.
        /// </summary>
        static readonly AsyncLock Locker = new AsyncLock();

        public async Task AddCredential(CredentialTable credential)
        {
            using (var releaser = await Locker.LockAsync())
            {
                await Database.InsertAsync(credential);
            }
        }

        public async Task RemoveCredential()
        {
            using (var releaser = await Locker.LockAsync())
            {
                await Database.DeleteAllAsync<CredentialTable>();
            }
        }

        /// <summary>
        /// Reads without the lock and yields null when no row is stored; only one row is read, so
        /// RemoveCredential should run before AddCredential for a new login to be the one returned.
        /// </summary>
        public Task<CredentialTable> GetCredential()
        {
            return Database.Table<CredentialTable>().FirstOrDefaultAsync();
        }

        public void CheckAndCreateTable()
        {     
            var conn = DependencyService.Get<ISQLite>().GetConnection(); 

            var tableName = typeof(CredentialTable).Name;
            var sqlTableAvailability = "SELECT COUNT(*) AS NoOfRecords FROM sqlite_master WHERE type='table' AND name=?";
            var tableExists = conn.CreateCommand(sqlTableAvailability, tableName).ExecuteScalar<int>();

            if (tableExists <= 0)
            {
                conn.CreateTable<CredentialTable>();
            }
        }
    }
}
