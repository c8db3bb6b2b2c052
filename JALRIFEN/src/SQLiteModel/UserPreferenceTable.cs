/*
 * Row shape for the stored language choice, kept as a single flag.
 */
namespace JALRIFEN.SQLiteModel
{
    using SQLite.Net.Attributes;
    using Newtonsoft.Json;

    public class UserPreferenceTable
    {
        public bool IsEnglish { get; set; }
    }
}
