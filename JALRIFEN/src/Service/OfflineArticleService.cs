/*
 * Keeps articles saved for offline reading in local SQLite, scoped by user ID and, for most
 * lookups, by the app's current language. Writes and the async reads run under one static lock
 * shared by all instances, while the count and the table check use a separate synchronous
 * connection without it. CheckAndCreateTable has to run before any other call on a new database.
 */
namespace JALRIFEN.Service
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Linq;
    using SQLite.Net.Async;
    using Xamarin.Forms;
    using JALRIFEN.Helpers;
    using JALRIFEN.Interface;
    using JALRIFEN.SQLiteModel;

    public class OfflineArticleService
    {
        private SQLiteAsyncConnection Database { get; } = DependencyService.Get<ISQLite>().GetAsyncConnection();
        static readonly AsyncLock Locker = new AsyncLock();

        public async Task AddArticle(ArticleTable articleModel)
        {
            using (var releaser = await Locker.LockAsync())
            {
                await Database.InsertAsync(articleModel);
            }
        }

        /// <summary>
        /// Deletes by the primary key KeyID, not by PageID; a key with no matching row deletes
        /// nothing.
        /// </summary>
        public async Task RemoveArticle(int keyID)
        {
            using (var releaser = await Locker.LockAsync())
            {
                await Database.DeleteAsync<ArticleTable>(keyID);
            } 
        }

        /// <summary>
        /// The row is found by the object's KeyID, so the object needs the key SQLite assigned when
        /// it was inserted.
        /// </summary>
        public async Task UpdateArticle(ArticleTable articleModel)
        {
            using (var releaser = await Locker.LockAsync())
            {
                    await Database.UpdateAsync(articleModel);
            }
        }

        /// <summary>
        /// Counts the user's rows in every language, unlike GetAllArticles, which also filters by
        /// ApplicationSettings.CurrentLanguage.
        /// </summary>
        public int GetArticleCount(string userID)
        {
            var conn    = DependencyService.Get<ISQLite>().GetConnection();
            var tableName = typeof(ArticleTable).Name;
    
            var sqlArticleCount = string.Format("SELECT COUNT(*) AS NOOFRECORDS FROM {0} WHERE UserID=?", tableName);
             
            return conn.CreateCommand(sqlArticleCount, userID).ExecuteScalar<int>();
        }

        public async Task<IList<ArticleTable>> GetAllArticles(string userID)
        {
            using (var releaser = await Locker.LockAsync())
            {
                return await Database.Table<ArticleTable>().Where(x => x.Language == ApplicationSettings.CurrentLanguage && x.UserID == userID).ToListAsync(); 
            }
        }

        public async Task<ArticleTable> GetArticlesById(string id, string userID)
        {
            using (var releaser = await Locker.LockAsync())
            {
                // FirstAsync fails when no row matches; ArticleExists runs the same filter but
                // returns null instead.
                return await Database.Table<ArticleTable>().Where(x => x.PageID == id && x.UserID == userID && x.Language == ApplicationSettings.CurrentLanguage).FirstAsync();
            }
        }

        public async Task<ArticleTable> ArticleExists(string id, string userID)
        {
            using (var releaser = await Locker.LockAsync())
            {
                return await Database.Table<ArticleTable>().Where(x => x.PageID == id && x.UserID == userID && x.Language == ApplicationSettings.CurrentLanguage).FirstOrDefaultAsync();
            }
        }

        public void CheckAndCreateTable()
        {     
            var conn = DependencyService.Get<ISQLite>().GetConnection(); 

            var tableName = typeof(ArticleTable).Name;
            // Asks sqlite_master for a table named after the class, which is also the name
            // CreateTable uses for this type, since it carries no table attribute.
            var sqlTableAvailability = "SELECT COUNT(*) AS NoOfRecords FROM sqlite_master WHERE type='table' AND name=?";
            var tableExists = conn.CreateCommand(sqlTableAvailability, tableName).ExecuteScalar<int>();

            if (tableExists <= 0)
            {
                conn.CreateTable<ArticleTable>();
            }
        }
    }
}
