/*
 * Acts as a browser on the running site. It keeps one HttpClient with a cookie container so that
 * the session from sign-in carries into later requests. Every Post rebuilds the form from the last
 * received Html through Fields, lays the caller's changes over it, and then replaces Response and
 * Html. Calls therefore depend on the page returned by the call before them and must run in
 * sequence. Command wraps grid postbacks, and the static helpers write and read MySQL directly to
 * set up data and check it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MySqlConnector;

namespace ECR.Tests
{
    /// <summary>A user's browser on the started site (bash start.sh): signs in through MainPage.aspx and posts
    /// 店號設定's form back with the fields it holds, as the page's links and buttons do.</summary>
    public class Site
    {
        public const string Root = "http://127.0.0.1:8080/";
        public const string Page = Root + "ECR_StoreNoSetup.aspx?Sel=ECR_StoreNoSetup";
        /// <summary>
        /// This is the name prefix of the grid's edit-form fields; a column name is appended to it,
        /// for example Editor + "NO_STORE".
        /// </summary>
        public const string Editor = "ASPxGridViewSTORE$E_";
        /// <summary>
        /// The seed is whole seconds modulo 10,000,000, times 100. For example, 63,800,000,123
        /// seconds gives 123, so the seed is 12,300 and the first number handed out is "12301". The
        /// largest seed, 999,999,900, still fits in an int.
        /// </summary>
        static int lastStoreNo = (int)(DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond % 10000000) * 100;

        /// <summary>
        /// HttpClientHandler follows redirects by default, so Response.RequestMessage.RequestUri
        /// holds the final URL the tests check.
        /// </summary>
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        public HttpResponseMessage Response { get; private set; }
        public string Html { get; private set; }

        public static Site SignIn(string userId, string userName)
        {
            Site site = new Site();
            // The first GET loads the login form so that Post can send back its hidden fields.
            site.Html = site.client.GetStringAsync(Root + "MainPage.aspx").Result;
            // Fields leaves out submit inputs, so the login button's name and value are added
            // here.
            site.Post(Root + "MainPage.aspx", new Dictionary<string, string> { { "txtUSER_ID", userId }, { "txtUSER_NAME", userName }, { "btnLOGIN", "登入" } });
            return site;
        }

        /// <summary>A grid command (New, Edit|i, Update, Cancel, Detail|i), with these fields changed.</summary>
        public void Command(string argument, Dictionary<string, string> changes = null)
        {
            // The caller's dictionary is copied so that setting the event fields does not change
            // it.
            Dictionary<string, string> fields = new Dictionary<string, string>(changes ?? new Dictionary<string, string>());
            fields["__EVENTTARGET"] = "ASPxGridViewSTORE";
            // These are the ASP.NET postback target and argument, for example "Edit|3" for the row
            // at visible index 3.
            fields["__EVENTARGUMENT"] = argument;
            Post(Page, fields);
        }

        public void Post(string url, Dictionary<string, string> changes)
        {
            Dictionary<string, string> fields = Fields();
            foreach (KeyValuePair<string, string> change in changes)
                fields[change.Key] = change.Value;
            string body = string.Join("&", fields.Select(field => WebUtility.UrlEncode(field.Key) + "=" + WebUtility.UrlEncode(field.Value)));
            Response = client.PostAsync(url, new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
            // The body is decoded as UTF-8 from raw bytes, whatever charset the response declares.
            Html = Encoding.UTF8.GetString(Response.Content.ReadAsByteArrayAsync().Result);
        }

        /// <summary>The form's fields as the browser would post them: inputs (but buttons) and each select's chosen value.</summary>
        public Dictionary<string, string> Fields()
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            // The lookahead captures name wherever it appears in the tag, and the negative
            // lookahead skips type="submit". An input with no value posts "". Every named input is
            // taken whatever its type, and attributes must use double quotes.
            foreach (Match input in Regex.Matches(Html, "<input (?=[^>]*name=\"([^\"]*)\")(?![^>]*type=\"submit\")(?:[^>]*value=\"([^\"]*)\")?"))
                fields[WebUtility.HtmlDecode(input.Groups[1].Value)] = WebUtility.HtmlDecode(input.Groups[2].Value);
            foreach (Match select in Regex.Matches(Html, "<select [^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
                fields[select.Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(select.Groups[2].Value, "<option value=\"([^\"]*)\" selected").Groups[1].Value);
            return fields;
        }

        /// <summary>The visible index of the store's row in the grid.</summary>
        public int RowOf(string storeNo)
        {
            // Finds the Edit link in the row whose next cell holds the store number; the digits
            // after "Edit|" are the visible index. If there is no match, int.Parse gets "" and
            // throws.
            return int.Parse(Regex.Match(Html, @"Edit\|(\d+)'\)"">Edit</a>[^\n]*?</td><td>" + storeNo + "</td>").Groups[1].Value);
        }

        public string RowError
        {
            // Returns the text of the first div right after a table close, or "" when there is
            // none; the tests treat "" as no error.
            get { return WebUtility.HtmlDecode(Regex.Match(Html, "</table><div>(.*?)</div>").Groups[1].Value); }
        }

        public static string NewStoreNo()
        {
            // Interlocked gives tests running at the same time distinct numbers.
            return Interlocked.Increment(ref lastStoreNo).ToString();
        }

        /// <summary>A store put straight into POS_STORE, every field the page checks filled.</summary>
        public static void InsertStore(string no, string name, string type, string fgStore, string office)
        {
            // @p0 fills both IDX and NO_STORE, and the fixed literals cover every other column the
            // page requires. Arguments map in order: no, type, name, fgStore, office become @p0 to
            // @p4.
            Execute("INSERT INTO POS_STORE (MsgId, IDX, NO_STORE, TYPE_STORE, NM_STORE, AD_STORE, NO_RECEIPT, NO_TELAREA, NO_TEL, FG_AREABASE, ID_DEP, ID_OFFICE, DT_OPEN, FG_STORE, FG_ORD, FG_TAXSTORE, NO_VANONL1, RA_TAX, FG_DISTYPE, FG_TFMINV, QT_CONTM, CREATE_ID, CREATE_DT) " +
                "VALUES (UUID(), @p0, @p0, @p1, @p2, '高雄市', '12345678', '07', '5551234', '3', '2', @p4, '20240101', @p3, '1', '0', 'VAN1', '5', '1', '1', '2', 'test', NOW())", no, type, name, fgStore, office);
        }

        public static object Execute(string sql, params object[] values)
        {
            // Goes straight to the local MySQL database, bypassing the site, with a fresh
            // connection on each call.
            using (MySqlConnection connection = new MySqlConnection("Server=localhost;Database=ECR;User ID=ecr;Password=ecr;CharSet=utf8mb4"))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                connection.Open();
                // Returns the first column of the first row. MySQL returns COUNT(*) as a long, and
                // an INSERT gives null.
                return command.ExecuteScalar();
            }
        }
    }
}
