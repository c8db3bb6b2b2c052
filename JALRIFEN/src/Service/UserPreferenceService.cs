/*
 * Saves, reads and clears the stored language preference in local SQLite with the same pattern as
 * the credential store: a per-class static lock around writes, an unlocked read, and a synchronous
 * table check that must run first on a new database.
 */
namespace JALRIFEN.Service
{
    using System.Threading.Tasks;
    using SQLite.Net.Async;
    using Xamarin.Forms;
    using JALRIFEN.Helpers;
    using JALRIFEN.Interface;
    using JALRIFEN.SQLiteModel;

    public class UserPreferenceService
    {
        private SQLiteAsyncConnection Database { get; } = DependencyService.Get<ISQLite>().GetAsyncConnection();

        static readonly AsyncLock Locker = new AsyncLock();

        /// <summary>
        /// Inserting does not replace an earlier row, and GetPreference reads only one, so
        /// RemovePreference should precede a new AddPreference.
        /// </summary>
        public async Task AddPreference(UserPreferenceTable userPreferenceTable)
        {
            using (var releaser = await Locker.LockAsync())
            {
                await Database.InsertAsync(userPreferenceTable);
            }
        }

        public async Task RemovePreference()
        {
            using (var releaser = await Locker.LockAsync())
            {
                await Database.DeleteAllAsync<UserPreferenceTable>();
            }
        }

        /// <summary>
        /// Returns null when nothing has been saved yet.
        /// </summary>
        public Task<UserPreferenceTable> GetPreference()
        {
            return Database.Table<UserPreferenceTable>().FirstOrDefaultAsync();
        }

        public void CheckAndCreateTable()
        {     
            var conn = DependencyService.Get<ISQLite>().GetConnection(); 

            var tableName = typeof(UserPreferenceTable).Name;
            var sqlTableAvailability = "SELECT COUNT(*) AS NoOfRecords FROM sqlite_master WHERE type='table' AND name=?";
            var tableExists = conn.CreateCommand(sqlTableAvailability, tableName).ExecuteScalar<int>();

            if (tableExists <= 0)
            {
                conn.CreateTable<UserPreferenceTable>();
            }
        }
    }
}
