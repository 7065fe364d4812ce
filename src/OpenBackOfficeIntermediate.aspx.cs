using System;
using System.Linq;

// Behind OpenBackOfficeIntermediate.aspx and OpenHeckylNewsIntermediate.aspx: sends the browser on to
// the BackOfficeUrl of the query string with the other parameters as they came.
public class OpenBackOfficeIntermediate : FT.BasePageUI
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string parameters = string.Join("&", Request.ServerVariables["QUERY_STRING"].Split('&')
            .Where(p => !p.StartsWith("BackOfficeUrl=", StringComparison.OrdinalIgnoreCase)));
        string backOfficeUrl = Request.QueryString["BackOfficeUrl"];
        Response.Redirect(backOfficeUrl + (backOfficeUrl.Contains("?") ? "&" : "?") + parameters, false);
    }
}
