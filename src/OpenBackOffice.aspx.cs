/*
 * On the first load of the page, reads the single sign-on settings for the link number in the
 * "Link" query value from a stored procedure and gets a back-office session key for the requesting
 * user. It encodes the user id, the session key and the configured parameters the way the
 * configured encode mode says. It then builds either a query string for an intermediate page or a
 * URL from a template with placeholders. The result goes out as a startup script that opens a
 * popup and closes the current window. Exceptions are logged and not rethrown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Timers;

using FT;
using FT.GenericBL;
using FT.iNetNet;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Web.UI.WebControls;
using ASP;

public partial class OpenBackOffice : FT.BasePageUI
{
    /// <summary>
    /// Server-side hidden fields and the form from the markup; OpenBackofficeUrl clears the first
    /// and fills the second on every first load.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidDietSessionKey;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidOdinDB;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Gives typed access to the request's profile by casting Context.Profile; nothing in the shown
    /// code reads it.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    
    /// <summary>
    /// Gives typed access to the application object by casting Context.ApplicationInstance to the
    /// global_asax class.
    /// </summary>
    protected global_asax ApplicationInstance 
    {
        get { return (global_asax)this.Context.ApplicationInstance; }
    }

    /// <summary>
    /// Starts the launch only on the initial GET, so a postback of this page does not open a second
    /// popup.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!Page.IsPostBack)
            {
                 ErrorLog.WriteLog("OpenBackOffice","OpenBackofficeUrl","PostBack");
                 OpenBackofficeUrl();
            }           
        }
        catch (Exception ex)
        {
            // OpenBackofficeUrl catches its own exceptions, so this handler only logs failures
            // from the postback check or the trace write before it.
            LogWriter.WriteLog("OpenBackOffice.aspx", "Page_Load", ex.ToString());
        }
    }

    /// <summary>
    /// All request data comes from the query string (Link, UserId, GroupID, AliasID, Key).
    /// Configuration comes from the stored procedure and ConfigManager. Output is one registered
    /// startup script, an error text written to the response, or a redirect when the AES key is
    /// missing.
    /// </summary>
    public void OpenBackofficeUrl()
    {
        try
        {
            ErrorLog.WriteLog("OpenBackOffice.aspx", "OpenBackofficeUrl","InPageLoad");
            string userId = ""; string groupId = ""; string key = ""; string encodeUserId = ""; string encodeSessionId = ""; string BackOfficeUrl = "";
            string encodeParam1 = ""; string encodeParam2 = ""; string strBackOfficeKey = ""; 
            // Defaults to link 1 when the query string has no "Link" value.
            string Link = "1"; 
            string encodeMode = ""; string OpURLStr = "";
            // The arrays hold "name=value" pairs split on '='. Index 0 is the parameter name and
            // index 1 is its value, as in "src=web" becoming ["src","web"].
            string[] arrKeyValue = null; string[] arrKeyValue1 = null; string payoutReportKeyVal = null; string sessionIdKeyVal = null; string payoutReport = null; string[] arrKeyValueForPayoutReport = null;
            // "QueryString" is the default parameter style; it stays in force if the configuration
            // row is missing or the lookup fails.
            string urlParametersInType = "QueryString"; string encKey = "";
            DataSet ds = new DataSet();           
            Database DBObject;

            

            // A failure in this inner block is only logged. Processing then continues with the
            // defaults above and any values already read.
            try
            {
                if (Request.QueryString["Link"] != null)
                {
                    Link = Request.QueryString["Link"].ToString();
                }

               
                DBObject = DatabaseFactory.CreateDatabase(GenericConfigManager.WEBADMIN_CONN_STRING);
                // Convert.ToInt32 throws on a non-numeric Link, and that lands in the catch below.
                ds = DBObject.ExecuteDataSet("stp_GetSSOConfiguration", Convert.ToInt32(Link));
               
                // A non-blank payout report setting is expected to be "name=value". For example,
                // "rpt=1" splits into ["rpt","1"] so the value can be encoded separately for link
                // 3.
                if (ConfigManager.PAYOUT_REPORT.Trim() != "")
                {
                    payoutReport = ConfigManager.PAYOUT_REPORT;
                    arrKeyValueForPayoutReport = payoutReport.Split('=');
                }
                // Only the first row of the first table is used.
                if (ds!= null && ds.Tables[0].Rows.Count > 0)
                {
                    //  Get values from SP
                    payoutReportKeyVal = ds.Tables[0].Rows[0]["UID"].ToString();
                    sessionIdKeyVal = ds.Tables[0].Rows[0]["SessionId"].ToString();
                    arrKeyValue = ds.Tables[0].Rows[0]["Param1"].ToString().Split('=');
                    arrKeyValue1 = ds.Tables[0].Rows[0]["Param2"].ToString().Split('=');
                    encodeMode = ds.Tables[0].Rows[0]["Encode"].ToString();
                    string Method = ds.Tables[0].Rows[0]["Method"].ToString();
                    // The stored link is URL-decoded before it is used as a template or passed on
                    // to the intermediate page.
                    BackOfficeUrl = HttpUtility.UrlDecode(Convert.ToString(ds.Tables[0].Rows[0]["SSOLink"]));
                    urlParametersInType = Convert.ToString(ds.Tables[0].Rows[0]["URLParametersIn"]);

                    // The encryption key is read only in AES mode ("6"). If it is blank, the
                    // method logs, redirects to the error page without ending the response, and
                    // returns before any script is registered.
                    if (ds.Tables[0].Columns.Contains("EncryptionKey") && encodeMode == "6")
                    {
                        encKey = Convert.ToString(ds.Tables[0].Rows[0]["EncryptionKey"]);
                        if (string.IsNullOrWhiteSpace(encKey))
                        {
                            LogWriter.WriteLog("OpenBackOffice.aspx", "OpenBackofficeUrl ", "AES encryption key is not configured for SSO Link " + Link + " ");
                            Response.Redirect("ApplicationError.aspx", false);
                            return;
                        }
                        // The stored key is itself held encrypted; it is decrypted here with a
                        // fixed key so that later calls can encrypt with it.
                        encKey = GenericMethods.AESEncodeDecode(encKey, 'D', "<SECURE_STRING_PLACEHOLDER>");
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("OpenBackOffice", "OpenBackofficeUrl", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
            // For link 4, the configured news URL replaces whatever link the configuration row
            // supplied.
            if (Link == "4")
            {
                BackOfficeUrl = ConfigManager.NEWS_URL_VALUE.ToString().Trim();
                var newsViewStatus = ConfigManager.NEWS_VIEW_STATUS.ToString().Trim();
            }

            Type RedirectType = this.GetType();
            userId = Request.QueryString["UserId"];
            groupId = Request.QueryString["GroupID"];
            string aliasId = Request.QueryString["AliasID"];
            key = Request.QueryString["Key"];
            // A non-empty key is logged as "****" and never as its value.
            ErrorLog.WriteLog("OpenBackOffice", "Params-Key-UrlParameter", string.IsNullOrEmpty(key) ? key : "****");

            hidDietSessionKey.Value = "";
            // Loads the user's details so that their profile database connection string can go
            // into the hidden field. Setting Visible to false means ASP.NET does not render that
            // field.
            OdinsysAppUser objuser = CommonMethods.SetUserInfo(userId);
            hidOdinDB.Value = objuser.OCProfileDBConString.Trim();
            hidOdinDB.Visible = false;
            // This session key is what the "Key" query value must match further down before the
            // QueryString style opens anything.
            strBackOfficeKey = CommonMethods.GetOCBackOfficeSessionId(userId, groupId, key);
            
            ErrorLog.WriteLog("OpenBackOffice", "strKey-StpOutPut", string.IsNullOrEmpty(strBackOfficeKey) ? strBackOfficeKey : "****");
            LoginInfo _loginInfo = SessionManager.GetLoggedinUser;
            // An empty URLParametersIn value, which is also what a database null converts to,
            // falls back to the QueryString style.
            urlParametersInType = (urlParametersInType != "" ? urlParametersInType : "QueryString");
            if (urlParametersInType == "QueryString")
            {
                // Links other than 3 and 4 share this path. Modes 2, 3 and 6 only fill the encode*
                // variables here, and their query string is built after the key check. Mode 5 and
                // the plain default build the final string at once.
                if (Link != "4" && Link != "3")
                {
                    if (encodeMode == "2")
                    {
                        encodeUserId = FT.TradingBL.CommonMethods.EncodeToBase64(userId);
                        encodeSessionId = FT.TradingBL.CommonMethods.EncodeToBase64(strBackOfficeKey);
                        // Only the value half of each Param pair is encoded; the name half is used
                        // as it is when the string is built.
                        encodeParam1 = FT.TradingBL.CommonMethods.EncodeToBase64(arrKeyValue[1]);
                        encodeParam2 = FT.TradingBL.CommonMethods.EncodeToBase64(arrKeyValue1[1]);
                    }
                    else if (encodeMode == "3")
                    {
                        encodeUserId = FT.GenericBL.GenericMethods.EncryptQueryString(userId);
                        encodeSessionId = FT.GenericBL.GenericMethods.EncryptQueryString(strBackOfficeKey);
                        encodeParam1 = FT.GenericBL.GenericMethods.EncryptQueryString(arrKeyValue[1]);
                        encodeParam2 = FT.GenericBL.GenericMethods.EncryptQueryString(arrKeyValue1[1]);
                    }
                    else if (encodeMode == "5")
                    {
                        // In mode 5 only the user id is transformed. The session key, the URL and
                        // the parameters are sent as they are.
                        OpURLStr = "?" + payoutReportKeyVal + "=" + FT.GenericBL.GenericMethods.EncodeToNextChar(userId) + "&" + sessionIdKeyVal + "=" + strBackOfficeKey + "&" + "BackOfficeUrl=" + BackOfficeUrl + "&" + arrKeyValue[0] + "=" + arrKeyValue[1] + "&" + arrKeyValue1[0] + "=" + arrKeyValue1[1] + "&Link=" + Convert.ToInt32(Link);

                    }
                    //START: Added for AES Encryption
                    else if (encodeMode == "6")
                    {
                        // AES output is escaped with Uri.EscapeDataString so that characters such
                        // as '+', '/' and '=' survive as query values.
                        encodeUserId = Uri.EscapeDataString(GenericMethods.AESEncodeDecode(userId, 'E', encKey));
                        encodeSessionId = Uri.EscapeDataString(GenericMethods.AESEncodeDecode(strBackOfficeKey, 'E', encKey));
                        encodeParam1 = Uri.EscapeDataString(GenericMethods.AESEncodeDecode(arrKeyValue[1], 'E', encKey));
                        encodeParam2 = Uri.EscapeDataString(GenericMethods.AESEncodeDecode(arrKeyValue1[1], 'E', encKey));
                    }
                    //END: Added for AES Encryption
                    else
                    {
                        // Any other mode value sends every value as it is, under the names from
                        // the configuration row.
                        OpURLStr = "?" + payoutReportKeyVal + "=" + userId + "&" + sessionIdKeyVal + "=" + strBackOfficeKey + "&" + "BackOfficeUrl=" + BackOfficeUrl + "&" + arrKeyValue[0] + "=" + arrKeyValue[1] + "&" + arrKeyValue1[0] + "=" + arrKeyValue1[1] + "&Link=" + Convert.ToInt32(Link);
                    }
                }
                else if (Link == "4")
                {

                    // The news link uses fixed parameter names uid, sid, BackOfficeUrl and Mode,
                    // whatever the configuration row says, and sends the values without encoding.
                    OpURLStr = "?uid=" + userId + "&sid=" + strBackOfficeKey + "&BackOfficeUrl=" + BackOfficeUrl + "&Mode=" + ConfigManager.NEWS_MODE;
                    
                }
                else if (Link == "3")
                {
                    // Link 3 follows the same modes as the general path and also encodes the
                    // payout report value when that setting is configured.
                    if (encodeMode == "2")
                    {
                        encodeUserId = FT.TradingBL.CommonMethods.EncodeToBase64(userId);
                        encodeSessionId = FT.TradingBL.CommonMethods.EncodeToBase64(strBackOfficeKey);
                        encodeParam1 = FT.TradingBL.CommonMethods.EncodeToBase64(arrKeyValue[1]);
                        encodeParam2 = FT.TradingBL.CommonMethods.EncodeToBase64(arrKeyValue1[1]);
                        if (ConfigManager.PAYOUT_REPORT.Trim() != "")
                        {
                            payoutReport = FT.TradingBL.CommonMethods.EncodeToBase64(arrKeyValueForPayoutReport[1]);
                        }
                    }
                    else if (encodeMode == "3")
                    {
                        encodeUserId = FT.GenericBL.GenericMethods.EncryptQueryString(userId);
                        encodeSessionId = FT.GenericBL.GenericMethods.EncryptQueryString(strBackOfficeKey);
                        if (ConfigManager.PAYOUT_REPORT != "")
                            payoutReport = FT.GenericBL.GenericMethods.EncryptQueryString(arrKeyValueForPayoutReport[1]);
                        encodeParam1 = FT.GenericBL.GenericMethods.EncryptQueryString(arrKeyValue[1]);
                        encodeParam2 = FT.GenericBL.GenericMethods.EncryptQueryString(arrKeyValue1[1]);
                    }
                    else if (encodeMode == "5")
                    {
                        // Here the raw "name=value" payout report setting is inserted as one query
                        // pair. The link number is written as the literal 3.
                        OpURLStr = "?" + payoutReportKeyVal + "=" + FT.GenericBL.GenericMethods.EncodeToNextChar(userId) + "&" + sessionIdKeyVal + "=" + strBackOfficeKey + "&" + "BackOfficeUrl=" + BackOfficeUrl + "&" + ConfigManager.PAYOUT_REPORT + "&" + arrKeyValue[0] + "=" + arrKeyValue[1] + "&" + arrKeyValue1[0] + "=" + arrKeyValue1[1] + "&Link=3";

                    }
                    //START: Added for AES Encryption
                    else if (encodeMode == "6")
                    {
                        encodeUserId = Uri.EscapeDataString(GenericMethods.AESEncodeDecode(userId, 'E', encKey));
                        encodeSessionId = Uri.EscapeDataString(GenericMethods.AESEncodeDecode(strBackOfficeKey, 'E', encKey));
                        encodeParam1 = Uri.EscapeDataString(GenericMethods.AESEncodeDecode(arrKeyValue[1], 'E', encKey));
                        encodeParam2 = Uri.EscapeDataString(GenericMethods.AESEncodeDecode(arrKeyValue1[1], 'E', encKey));
                        if (ConfigManager.PAYOUT_REPORT.Trim() != "")
                            payoutReport = Uri.EscapeDataString(GenericMethods.AESEncodeDecode(arrKeyValueForPayoutReport[1], 'E', encKey));
                    }
                    //END: Added for AES Encryption
                    else
                    {
                        OpURLStr = "?" + payoutReportKeyVal + "=" + userId + "&" + sessionIdKeyVal + "=" + strBackOfficeKey + "&" + "BackOfficeUrl=" + BackOfficeUrl + "&" + ConfigManager.PAYOUT_REPORT + "&" + arrKeyValue[0] + "=" + arrKeyValue[1] + "&" + arrKeyValue1[0] + "=" + arrKeyValue1[1] + "&Link=3";
                    }

                }
                // An empty session key and a "Key" value that differs from it both produce the
                // same error text, and no popup opens.
                if (strBackOfficeKey != "")
                {
                    if (Request.QueryString["Key"] == strBackOfficeKey)
                    {
                        // The intermediate page receives the built query string; for link 4 it is
                        // replaced by the news intermediate page below.
                        string IntermdtPageURL = "OpenBackOfficeIntermediate.aspx";
                        if (Link != "4" && Link != "3")
                        {
                            if (encodeMode == "2" || encodeMode == "3" || encodeMode == "6")
                            {
                                // For modes 2, 3 and 6 the query string is assembled only now,
                                // from the encoded values. This replaces the empty string left by
                                // the branches above.
                                OpURLStr = "?" + payoutReportKeyVal + "=" + encodeUserId + "&" + sessionIdKeyVal + "=" + encodeSessionId + "&" + "BackOfficeUrl=" + BackOfficeUrl + "&" + arrKeyValue[0] + "=" + encodeParam1 + "&" + arrKeyValue1[0] + "=" + encodeParam2 + "&Link=" + Convert.ToInt32(Link);
                                LogWriter.WriteLog("OpenBackOffice.aspx", "OpenBackofficeUrl ", "BackOfficeUrl: " + BackOfficeUrl + " Enc Mode: " + encodeMode);
                                // JavaScriptStringEncode escapes quotes and backslashes so the URL
                                // stays inside the single-quoted JavaScript literal. The script
                                // opens the popup and then closes the launching window by
                                // reopening it as "_self".
                                ClientScript.RegisterStartupScript(RedirectType, "OpenBackOffice", "<script>javascript:window.open('" + HttpUtility.JavaScriptStringEncode(IntermdtPageURL + OpURLStr) + "', '', 'maximize=no, toolbar=no, menubar=no, left=0, top=0, status=no, width=1200px, height=700px, scrollbars=yes,resizable=yes');window.open('', '_self');window.close();</script>");
                            }
                            else
                            {
                                // Modes 5 and the default already built their query string above,
                                // so it is sent without changes.
                                ClientScript.RegisterStartupScript(RedirectType, "OpenBackOffice", "<script>javascript:window.open('" + HttpUtility.JavaScriptStringEncode(IntermdtPageURL + OpURLStr) + "', '', 'maximize=no, toolbar=no, menubar=no, left=0, top=0, status=no, width=1200px, height=700px, scrollbars=yes,resizable=yes');window.open('', '_self');window.close();</script>");
                            }
                        }
                        else if (Link == "4")
                        {
                            IntermdtPageURL = "OpenHeckylNewsIntermediate.aspx";
                            // The news popup is smaller (900×500) and has no scrollbars, and its
                            // script is registered under the "News" key.
                            ClientScript.RegisterStartupScript(RedirectType, "News", "<script>javascript:window.open('" + HttpUtility.JavaScriptStringEncode(IntermdtPageURL + OpURLStr) + "', '','maximize=no,  toolbar=no, menubar=no, left=0, top=0, status=no, width=900px, height=500px, scrollbars=no,resizable=yes');window.open('', '_self');window.close();</script>");

                        }
                        else if (Link == "3")
                        {
                            if (encodeMode == "2" || encodeMode == "3" || encodeMode == "6")
                            {
                                if (ConfigManager.PAYOUT_REPORT.Trim() != "")
                                {
                                    // With a payout report configured, its name and encoded value
                                    // are added between the URL and the Param pairs.
                                    OpURLStr = "?" + payoutReportKeyVal + "=" + encodeUserId + "&" + sessionIdKeyVal + "=" + encodeSessionId + "&" + "BackOfficeUrl=" + BackOfficeUrl + "&" + arrKeyValueForPayoutReport[0] + "=" + payoutReport + "&" + arrKeyValue[0] + "=" + encodeParam1 + "&" + arrKeyValue1[0] + "=" + encodeParam2 + "&Link=" + Convert.ToInt32(Link);
                                }
                                else
                                {
                                    OpURLStr = "?" + payoutReportKeyVal + "=" + encodeUserId + "&" + sessionIdKeyVal + "=" + encodeSessionId + "&" + "BackOfficeUrl=" + BackOfficeUrl + "&" + arrKeyValue[0] + "=" + encodeParam1 + "&" + arrKeyValue1[0] + "=" + encodeParam2 + "&Link=" + Convert.ToInt32(Link);
                                }
                                LogWriter.WriteLog("OpenBackOffice.aspx", "OpenBackofficeUrl ", "BackOfficeUrl: " + BackOfficeUrl + " Enc Mode: " + encodeMode);
                                ClientScript.RegisterStartupScript(RedirectType, "OpenBackOffice", "<script>javascript:window.open('" + HttpUtility.JavaScriptStringEncode(IntermdtPageURL + OpURLStr) + "', '', 'maximize=no, toolbar=no, menubar=no, left=0, top=0, status=no, width=1200px, height=700px, scrollbars=yes,resizable=yes');window.open('', '_self');window.close();</script>");
                            }
                            else
                            {
                                ClientScript.RegisterStartupScript(RedirectType, "OpenBackOffice", "<script>javascript:window.open('" + HttpUtility.JavaScriptStringEncode(IntermdtPageURL + OpURLStr) + "', '', 'maximize=no, toolbar=no, menubar=no, left=0, top=0, status=no, width=1200px, height=700px, scrollbars=yes,resizable=yes');window.open('', '_self');window.close();</script>");
                            }
                        }
                    }
                    else
                    {
                        // The key came in but does not equal the session key from the database.
                        Response.Write("Error: Key does not match");
                    }
                }
                else
                {
                    Response.Write("Error: Key does not match");
                }
            }
            else if (urlParametersInType == "DynamicURL")
            {
                // DynamicURL
                var dUserId = userId; var dSessionId = strBackOfficeKey; var product = "Diet"; var dAliasId = aliasId;

                if (encodeMode == "2")
                {
                    dUserId = FT.TradingBL.CommonMethods.EncodeToBase64(userId);
                    dSessionId = FT.TradingBL.CommonMethods.EncodeToBase64(strBackOfficeKey);
                    dAliasId = FT.TradingBL.CommonMethods.EncodeToBase64(aliasId);
                }
                else if (encodeMode == "3")
                {
                    dUserId = FT.GenericBL.GenericMethods.EncryptQueryString(userId);
                    dSessionId = FT.GenericBL.GenericMethods.EncryptQueryString(strBackOfficeKey);
                    dAliasId = FT.GenericBL.GenericMethods.EncryptQueryString(aliasId);
                }
                else if (encodeMode == "5")
                {
                    // As in the QueryString style, mode 5 transforms only the user id; the session
                    // key and the alias stay as they are.
                    dUserId = GenericMethods.EncodeToNextChar(userId);
                }
                else if (encodeMode == "6")
                {
                    dUserId = Uri.EscapeDataString(GenericMethods.AESEncodeDecode(userId, 'E', encKey));
                    dSessionId = Uri.EscapeDataString(GenericMethods.AESEncodeDecode(strBackOfficeKey, 'E', encKey));
                    dAliasId = Uri.EscapeDataString(GenericMethods.AESEncodeDecode(aliasId, 'E', encKey));
                }

                ErrorLog.WriteLog("BackofficeforNetNet.aspx", "Page_Load", "DynamicURL params: " + BackOfficeUrl);

                // For example, with no encoding, userId "U1" and sessionId "S9", the template
                // "/sso/{userId}?s={sessionId}" becomes "/sso/U1?s=S9". Placeholders missing from
                // the template are simply not changed.
                BackOfficeUrl = BackOfficeUrl.Replace("{userId}", dUserId);
                BackOfficeUrl = BackOfficeUrl.Replace("{sessionId}", dSessionId);
                BackOfficeUrl = BackOfficeUrl.Replace("{product}", product);
                BackOfficeUrl = BackOfficeUrl.Replace("{aliasId}", dAliasId);

                // The filled-in link is opened directly, with no intermediate page.
                ClientScript.RegisterStartupScript(RedirectType, "OpenBackOffice", "<script>javascript:window.open('" + HttpUtility.JavaScriptStringEncode(BackOfficeUrl) + "', '', 'maximize=no, toolbar=no, menubar=no, left=0, top=0, status=no, width=1200px, height=700px, scrollbars=yes,resizable=yes');window.open('', '_self');window.close();</script>");
            }
            else
            {
                // Any other URLParametersIn value is handled like DynamicURL but without an
                // {aliasId} placeholder, so that token would stay unchanged in the URL.
                var qsUserId = userId; var qsSessionId = strBackOfficeKey; var product = "Diet";
                if (encodeMode == "2")
                {
                    qsUserId = FT.TradingBL.CommonMethods.EncodeToBase64(userId);
                    qsSessionId = FT.TradingBL.CommonMethods.EncodeToBase64(strBackOfficeKey);
                }
                else if (encodeMode == "3")
                {
                    qsUserId = FT.GenericBL.GenericMethods.EncryptQueryString(userId);
                    qsSessionId = FT.GenericBL.GenericMethods.EncryptQueryString(strBackOfficeKey);
                }
                else if (encodeMode == "5")
                {
                    qsUserId = GenericMethods.EncodeToNextChar(userId);
                }
                else if (encodeMode == "6")
                {
                    qsUserId = Uri.EscapeDataString(GenericMethods.AESEncodeDecode(userId, 'E', encKey));
                    qsSessionId = Uri.EscapeDataString(GenericMethods.AESEncodeDecode(strBackOfficeKey, 'E', encKey));
                }

                // The template is logged before substitution, so the encoded user and session
                // values do not appear in the log.
                LogWriter.WriteLog("OpenBackOffice.aspx", "Page_Load ", "QS params: " + BackOfficeUrl);

                BackOfficeUrl = BackOfficeUrl.Replace("{userId}", qsUserId);
                BackOfficeUrl = BackOfficeUrl.Replace("{sessionId}", qsSessionId);
                BackOfficeUrl = BackOfficeUrl.Replace("{product}", product);

                ClientScript.RegisterStartupScript(RedirectType, "OpenBackOffice", "<script>javascript:window.open('" + HttpUtility.JavaScriptStringEncode(BackOfficeUrl) + "', '', 'maximize=no, toolbar=no, menubar=no, left=0, top=0, status=no, width=1200px, height=700px, scrollbars=yes,resizable=yes');window.open('', '_self');window.close();</script>");

            }
        }
        catch (Exception ex)
        {
            // Any failure outside the inner configuration block, such as a missing array, a bad
            // Link number or an encoding error, ends here. It is logged, and no script is
            // registered.
            LogWriter.WriteLog("OpenBackOffice.aspx", "OpenBackofficeUrl", ex.ToString());
        }
    }
}
