using System.Web;

namespace FT.iNetNet
{
    public class LoginInfo
    {
    }

    public static class SessionManager
    {
        // The user kept in the session, null when none.
        public static LoginInfo GetLoggedinUser
        {
            get { return HttpContext.Current.Session["LoggedinUser"] as LoginInfo; }
        }
    }
}
