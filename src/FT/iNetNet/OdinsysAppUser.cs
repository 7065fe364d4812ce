/*
 * Holds a user's profile-database connection string, set from configuration by SetUserInfo.
 */
namespace FT.iNetNet
{
    public class OdinsysAppUser
    {
        public string OCProfileDBConString { get; set; }
    }
}
