/*
 * Describes one row of the SQLite table that OfflineArticleService reads and writes, holding a
 * saved article's text, image data and the user, page and language it was stored under.
 */
namespace JALRIFEN.SQLiteModel
{
    using System;
    using SQLite.Net.Attributes;

    public class ArticleTable
    {
        /// <summary>
        /// SQLite assigns this key on insert, and RemoveArticle and UpdateArticle locate rows by
        /// it.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int      KeyID                       { get; set; }
        public string   Title                       { get; set; }
        public DateTime PublishDate                 { get; set; }
        public string   Content                     { get; set; }
        public string   SubContent                  { get; set; }
        public string   PublishingPageImage         { get; set; }
        public byte[]   PublishingPageImageArray    { get; set; }
        public string   UserID                      { get; set; }
        public string   PageID                      { get; set; }
        public string   Language                    { get; set; }
        public bool     ShowDisclaimer              { get; set; }
    }
}
