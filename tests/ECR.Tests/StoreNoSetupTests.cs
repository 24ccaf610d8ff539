/*
 * Checks the store-number page end to end. Each test inserts its own stores with fresh numbers
 * from Site.NewStoreNo, signs in, drives the grid through postbacks, and then checks both the
 * returned HTML and the stored rows. All tests share one database and the rule of a single head
 * store (TYPE_STORE 1), so tests that need a head store create one only when none exists. Row cuts
 * one grid row out of the page by store number, so that the shown lookup texts can be matched in
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace ECR.Tests
{
    /// <summary>店號設定's jobs over HTTP against the started site (bash start.sh).</summary>
    public class StoreNoSetupTests
    {
        const string E = Site.Editor;

        /// <summary>
        /// These are valid values for every required field. The office is 台中營業所 rather than the
        /// default 台北營業所, so a stored row shows that the choice was kept.
        /// </summary>
        static Dictionary<string, string> RequiredFields(string no)
        {
            return new Dictionary<string, string>
            {
                { E + "NO_STORE", no }, { E + "NM_STORE", "新店" + no }, { E + "AD_STORE", "台北市" }, { E + "NO_RECEIPT", "87654321" },
                { E + "NO_TELAREA", "02" }, { E + "NO_TEL", "27001234" }, { E + "DT_OPEN", "20261211" }, { E + "NO_VANONL1", "VAN" },
                { E + "QT_CONTM", "3" }, { E + "ID_OFFICE$cbID_OFFICE", "台中營業所" },
            };
        }

        static string Row(Site site, string no)
        {
            // The pattern runs from <tr through the row whose second cell holds the number.
            // Singleline lets .*? cross lines and stop at the first </tr>, and no match gives "".
            return Regex.Match(site.Html, "<tr[^>]*>\\s*<td><a[^\n]*?</td><td>" + no + "</td>.*?</tr>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void OpenPage_ListsStoresWithLookupTexts()
        {
            string head = Site.NewStoreNo(), branch = Site.NewStoreNo();
            // Type "3" with FG_STORE "1" should show as 加盟店 and 停用 in the list.
            Site.InsertStore(head, "加盟" + head, "3", "1", "高雄營業所");
            Site.InsertStore(branch, "分店" + branch, "2", "0", "台北營業所");

            Site site = Site.SignIn("admin", "系統管理者");

            // After the sign-in redirect, the final URL being the store page shows that the admin
            // user has the right.
            Assert.Equal(Site.Page, site.Response.RequestMessage.RequestUri.ToString());
            string row = Row(site, head);
            Assert.Contains("onmouseover=\"defcolor=this.style.backgroundColor;", row);
            Assert.Contains("onmouseout=\"this.style.backgroundColor=defcolor;\"", row);
            Assert.Matches(">加盟店<.*>加盟" + head + "<.*>高雄營業所<.*>停用<.*>是<", row);
            Assert.Matches(">分店<.*>分店" + branch + "<.*>台北營業所<.*>正常使用<", Row(site, branch));
        }

        [Fact]
        public void OpenPage_WithoutTheRight_RedirectsToMainPage()
        {
            Site site = Site.SignIn("nobody", "無權限");

            // A user without the right is sent back to MainPage with the same Sel, and no grid is
            // rendered.
            Assert.Equal(Site.Root + "MainPage.aspx?Sel=ECR_StoreNoSetup", site.Response.RequestMessage.RequestUri.ToString());
            Assert.DoesNotContain("ASPxGridViewSTORE", site.Html);
        }

        [Fact]
        public void AddStore_InsertsTheRowWithItsDefaultsAndChoices()
        {
            Site site = Site.SignIn("admin", "系統管理者");
            // Two rounds on one session show that a second New after an Update starts again from
            // the defaults.
            foreach (string no in new[] { Site.NewStoreNo(), Site.NewStoreNo() })
            {
                site.Command("New");
                Dictionary<string, string> form = site.Fields();
                Assert.Equal("5", form[E + "RA_TAX"]);
                Assert.Equal("系統管理者", form[E + "CREATE_ID"]);
                Assert.Equal(DateTime.Now.Date, DateTime.Parse(form[E + "CREATE_DT"]).Date);
                Assert.Equal("2", form[E + "TYPE_STORE$cbTYPE_STORE"]);
                Assert.Equal("1", form[E + "FG_TAXSTORE$cbFG_TAXSTORE"]);
                Assert.Equal("0", form[E + "FG_STORE$cbFG_STORE"]);
                Assert.Equal("台北營業所", form[E + "ID_OFFICE$cbID_OFFICE"]);
                // Required fields are labelled in red and optional ones such as 稅率 in plain text.
                Assert.Contains("<td style=\"color:Red;\">店號</td>", site.Html);
                Assert.Contains("<td>稅率</td>", site.Html);

                // Only the required fields are overlaid, so the type, flags and tax rate are
                // stored with their New defaults.
                site.Command("Update", RequiredFields(no));

                // The Update link is gone once the edit form has closed, which means the insert
                // went through.
                Assert.DoesNotContain("Update</a>", site.Html);
                Assert.Matches(">分店<.*>新店" + no + "<.*>台中營業所<.*>正常使用<", Row(site, no));
                Assert.True(Guid.TryParse((string)Site.Execute("SELECT MsgId FROM POS_STORE WHERE NO_STORE = @p0", no), out Guid _));
                Assert.Equal(int.Parse(no), Convert.ToInt32(Site.Execute("SELECT IDX FROM POS_STORE WHERE NO_STORE = @p0", no)));
                // The expected string reads: type 2, FG_AREABASE 1, ID_DEP 1, FG_TAXSTORE 1,
                // FG_STORE 0, the chosen office, and tax 5.
                Assert.Equal("2|1|1|1|0|台中營業所|5", Site.Execute("SELECT CONCAT_WS('|', TYPE_STORE, FG_AREABASE, ID_DEP, FG_TAXSTORE, FG_STORE, ID_OFFICE, RA_TAX) FROM POS_STORE WHERE NO_STORE = @p0", no));
            }
        }

        /// <summary>
        /// Each case breaks one field. The value "existing" is swapped for an inserted store
        /// number, and {0} in the message is filled with that number.
        /// </summary>
        [Theory]
        [InlineData("NO_STORE", "abc", "新增錯誤(請輸入 店號必須為數字 )")]
        [InlineData("NO_STORE", "existing", "新增錯誤(請輸入 店號{0}已存在 )")]
        [InlineData("TYPE_STORE$cbTYPE_STORE", "1", "新增錯誤(請輸入 總店只能一家 )")]
        public void AddStore_RefusesWhatTheRulesForbid(string field, string value, string rowError)
        {
            string no = Site.NewStoreNo(), existing = Site.NewStoreNo();
            Site.InsertStore(existing, "既有" + existing, "2", "0", "台北營業所");
            // A head store must exist so that choosing type 1 breaks the single-head rule.
            if (Convert.ToInt32(Site.Execute("SELECT COUNT(*) FROM POS_STORE WHERE TYPE_STORE = '1'")) == 0)
                Site.InsertStore(Site.NewStoreNo(), "總店", "1", "0", "台北營業所");
            Site site = Site.SignIn("admin", "系統管理者");
            site.Command("New");
            Dictionary<string, string> form = RequiredFields(no);
            form[E + field] = value == "existing" ? existing : value;

            site.Command("Update", form);

            Assert.Equal(string.Format(rowError, existing), site.RowError);
            // After a refusal the form keeps what was typed.
            Assert.Equal(form[E + "NO_STORE"], site.Fields()[E + "NO_STORE"]);
            Assert.Equal(form[E + "NM_STORE"], site.Fields()[E + "NM_STORE"]);
            // Nothing is stored under either the number or the name; MySQL's COUNT comes back as a
            // long, hence 0L.
            Assert.Equal(0L, Site.Execute("SELECT COUNT(*) FROM POS_STORE WHERE NO_STORE = @p0 OR NM_STORE = @p1", no, "新店" + no));
        }

        [Fact]
        public void AddStore_NamesEveryEmptyRequiredField()
        {
            Site site = Site.SignIn("admin", "系統管理者");
            site.Command("New");

            // Only RA_TAX is cleared on an otherwise empty New form. It is not required, so it is
            // absent from the message, which names the nine empty required fields in form order.
            site.Command("Update", new Dictionary<string, string> { { E + "RA_TAX", "" } });

            Assert.Equal("新增錯誤(請輸入 店號 店名 店址 統一編號 電話區域碼 電話號碼 開店日期 VAN電話號碼一 收銀機台數 )", site.RowError);
            Assert.Contains("<td>請輸入 收銀機台數</td>", site.Html);
        }

        [Fact]
        public void EditStore_UpdatesTheRow()
        {
            string first = Site.NewStoreNo(), second = Site.NewStoreNo();
            Site.InsertStore(first, "甲店", "2", "0", "台北營業所");
            Site.InsertStore(second, "乙店", "2", "1", "高雄營業所");
            if (Convert.ToInt32(Site.Execute("SELECT COUNT(*) FROM POS_STORE WHERE TYPE_STORE = '1'")) == 0)
                Site.InsertStore(Site.NewStoreNo(), "總店", "1", "0", "台北營業所");
            // This takes the head store's number, or the first row's if several exist.
            string head = (string)Site.Execute("SELECT NO_STORE FROM POS_STORE WHERE TYPE_STORE = '1'");
            Site site = Site.SignIn("admin", "系統管理者");

            // RowOf reads the page just received, so the index matches the list as it is shown.
            site.Command("Edit|" + site.RowOf(second));

            Dictionary<string, string> form = site.Fields();
            Assert.Equal("乙店", form[E + "NM_STORE"]);
            Assert.Equal("1", form[E + "FG_STORE$cbFG_STORE"]);
            Assert.Equal("3", form[E + "FG_AREABASE$cbFG_AREABASE"]);
            Assert.Equal("高雄營業所", form[E + "ID_OFFICE$cbID_OFFICE"]);
            // In edit mode the store number is rendered read-only and greyed.
            Assert.Matches("name=\"ASPxGridViewSTORE\\$E_NO_STORE\" value=\"" + second + "\" readonly=\"readonly\" style=\"background-color:LightGrey;\"", site.Html);

            // Only the name and FG_STORE change; every other field posts back as loaded, so
            // FG_AREABASE must stay 3.
            site.Command("Update", new Dictionary<string, string> { { E + "NM_STORE", "乙店改" }, { E + "FG_STORE$cbFG_STORE", "0" } });

            Assert.Matches(">乙店改<.*>高雄營業所<.*>正常使用<", Row(site, second));
            Assert.Equal("乙店改|0|3", Site.Execute("SELECT CONCAT_WS('|', NM_STORE, FG_STORE, FG_AREABASE) FROM POS_STORE WHERE NO_STORE = @p0", second));
            // The other store's row stays as inserted.
            Assert.Equal("甲店|0", Site.Execute("SELECT CONCAT_WS('|', NM_STORE, FG_STORE) FROM POS_STORE WHERE NO_STORE = @p0", first));

            site.Command("Edit|" + site.RowOf(second));
            site.Command("Update", new Dictionary<string, string> { { E + "NM_STORE", "" } });

            Assert.Equal("修改錯誤(請輸入 店名 )", site.RowError);
            // A refused edit leaves the stored name unchanged.
            Assert.Equal("乙店改", Site.Execute("SELECT NM_STORE FROM POS_STORE WHERE NO_STORE = @p0", second));

            // Cancel closes the refused edit before another row is opened.
            site.Command("Cancel");
            site.Command("Edit|" + site.RowOf(head));
            site.Command("Update", new Dictionary<string, string> { { E + "NM_STORE", "總店" + second } });

            // Editing the head store itself while it keeps type 1 raises no single-head error.
            Assert.Equal("", site.RowError);
            Assert.Equal("總店" + second, Site.Execute("SELECT NM_STORE FROM POS_STORE WHERE NO_STORE = @p0", head));

            site.Command("Edit|" + site.RowOf(first));
            // Making a second store type 1 while a head store exists is refused.
            site.Command("Update", new Dictionary<string, string> { { E + "TYPE_STORE$cbTYPE_STORE", "1" } });

            Assert.Equal("修改錯誤(請輸入 總店只能一家 )", site.RowError);
        }

        [Fact]
        public void Detail_ShowsEachExpandedStoresValues()
        {
            string first = Site.NewStoreNo(), second = Site.NewStoreNo();
            Site.InsertStore(first, "甲店", "3", "0", "台北營業所");
            Site.InsertStore(second, "乙店", "2", "1", "高雄營業所");
            Site site = Site.SignIn("admin", "系統管理者");

            site.Command("Detail|" + site.RowOf(first));
            // Both Detail commands run in turn, and both rows stay expanded.
            site.Command("Detail|" + site.RowOf(second));

            // Splitting on the label id prefix gives three parts when exactly two detail blocks
            // are shown; each part starts with its index digits.
            string[] details = Regex.Split(site.Html, "ASPxLabel2_");
            Assert.Equal(3, details.Length);
            // Newlines are removed so that .* can span the block. The texts expected are the
            // lookup texts for InsertStore's fixed codes.
            Assert.Matches("^\\d+\">" + first + "<.*>加盟店<.*>甲店<.*>南區<.*>加盟部<.*>台北營業所<.*>正常使用<.*>訂貨<.*>免稅<.*>折扣<.*>是<", details[1].Replace("\n", ""));
            Assert.Matches("^\\d+\">" + second + "<.*>分店<.*>乙店<.*>高雄營業所<.*>停用<", details[2].Replace("\n", ""));
        }

        [Fact]
        public void Export_WritesTheListedStoresAsXls()
        {
            string no = Site.NewStoreNo();
            Site.InsertStore(no, "匯出店", "2", "0", "台北營業所");
            Site site = Site.SignIn("admin", "系統管理者");

            // The export button is posted with the page's current fields, not as a grid command.
            site.Post(Site.Page, new Dictionary<string, string> { { "btnEXPORT", "匯出Excel" } });

            Assert.Equal("application/vnd.ms-excel", site.Response.Content.Headers.ContentType.MediaType);
            // WebUtility.UrlEncode writes uppercase hex, so the expected value is lowercased to
            // match the header.
            Assert.Equal("inline; filename=" + WebUtility.UrlEncode("店號設定.xls").ToLowerInvariant(), site.Response.Content.Headers.GetValues("Content-Disposition").Single());
            ISheet sheet = new HSSFWorkbook(new MemoryStream(site.Response.Content.ReadAsByteArrayAsync().Result)).GetSheetAt(0);
            Assert.Equal("店號", sheet.GetRow(0).GetCell(0).StringCellValue);
            // LastRowNum is zero-based and row 0 is the header, so it equals the number of stores
            // listed, which is every POS_STORE row.
            Assert.Equal(Convert.ToInt32(Site.Execute("SELECT COUNT(*) FROM POS_STORE")), sheet.LastRowNum);
            IRow row = sheet.GetRow(sheet.LastRowNum);
            // The newly inserted store is expected on the last row, with its cells read as
            // strings.
            Assert.Equal(new[] { no, "2", "匯出店" }, new[] { row.GetCell(0).StringCellValue, row.GetCell(1).StringCellValue, row.GetCell(2).StringCellValue });
        }
    }
}
