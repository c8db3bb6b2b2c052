/*
 * Row shape for the stored login that LoginRememberService saves, reads back and deletes; it
 * declares no primary key.
 */
namespace JALRIFEN.SQLiteModel
{
    using SQLite.Net.Attributes;

    public class CredentialTable
    {
        public string UserID            { get; set; }
        public string Password          { get; set; }
        public string UserFirstName     { get; set; }
        public byte[] UserProfileImage  { get; set; }
    }
}
