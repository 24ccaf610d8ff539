/*
 * Runs a store-setup page whose DevExpress grid lists store records and lets users add, edit,
 * inspect and export them. Page_Load first asks mainlib.mainfunc whether the logged-in user may
 * open this menu and redirects if not. Grid events then work in sequence: InitNewRow or
 * StartRowEditing prepare the edit form, RowValidating checks required and unique fields, and
 * RowInserting or RowUpdating copy combo-box selections from the edit templates into the values to
 * be saved. HtmlDataCellPrepared and DetailRowExpandedChanged turn stored codes into display text
 * through lookup calls. Session entries LoginUserId and LoginUserName are read by several
 * handlers, and FindControl is the shared way to reach the grid.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DevExpress.Web.ASPxGridView;
using DevExpress.Web.Data;
using DevExpress.Web.ASPxGridView.Export;
using System.Data.SqlClient;
using DevExpress.Web.ASPxEditors;

public partial class ECR_StoreNoSetup : System.Web.UI.Page
{
    #region System
    /// <summary>
    /// Instance shortcut for the recursive search below, always starting from this page's own
    /// control tree; the handlers use it to reach ASPxGridViewSTORE by ID.
    /// </summary>
    public T FindControl<T>(string id) where T : Control
    {
        // Passing this.Page means the whole page tree is searched, so any control of type T with a
        // matching ID can be found, however deeply it is nested.
        return FindControl<T>(this.Page, id);
    }

    /// <summary>
    /// Depth-first search for the first control of type T whose ID matches, ignoring case. Children
    /// are only searched inside controls that are not T. A T control whose ID does not match is
    /// skipped without looking at its children. Returns null when nothing matches or when
    /// startingControl has no children.
    /// </summary>
    public static T FindControl<T>(Control startingControl, string id) where T : Control
    {
        // Declare Local Variable
        T found = default(T);
        // The count is read once before the loop, so the loop assumes the child collection does
        // not change while it is being searched.
        int controlCount = startingControl.Controls.Count;

        // Test to see if the item has child controls.
        if (controlCount > 0)
        {
            // Children are visited in collection order, so when two controls share an ID the one
            // met first in depth-first order wins.
            for (int i = 0; i < controlCount; i++)
            {
                // Each child is either tested directly (type T) or searched recursively (any other
                // type); it is never both.
                Control activeControl = startingControl.Controls[i];
                // Type test first: only controls that really are T are compared by ID, so a
                // control of another type with the right ID is not returned.
                if (activeControl is T)
                {
                    // The third argument true to string.Compare makes the comparison
                    // case-insensitive, so "aspxgridviewstore" would also match
                    // "ASPxGridViewSTORE".
                    found = startingControl.Controls[i] as T;
                    // Convert to a string and do a case insensitive comparison.
                    if (string.Compare(id, found.ID, true) == 0)
                        break;
                    else // Didn't find it, so reset the control variable before we check again.
                        found = default(T);
                }
                else
                {
                    // Recursion into a non-T child; a non-null result ends the whole search,
                    // otherwise the loop goes on to the next sibling with found still null.
                    found = FindControl<T>(activeControl, id);
                    // Is it null?
                    if (found != null)
                        break;
                }
            }
        }
        // Returns default(T), i.e. null, when the loop ends without a match.
        return found;
    }
    #endregion

    #region Funcation
    /// <summary>
    /// Fixed result codes and level strings held as instance fields; a new set exists for each page
    /// object, that is, for each request.
    /// </summary>
    int COSNT_FAILURE = 1;
    string COSNT_L1 = "1";
    string COSNT_L2 = "2";
    string COSNT_L3 = "3";
    int COSNT_SUCCEED = 0;
    /// <summary>
    /// Status values are shorts, so they compare with short-typed data without casts.
    /// </summary>
    short COSNT_USED = 0;     // 正常使用
    short COSNT_NOUSED = 1;   // 停用

    /// <summary>
    /// Constructed together with the page object on every request, before any event handler runs.
    /// </summary>
    dblib.cPOS_passwd _POS_passwd = new dblib.cPOS_passwd();

    /// <summary>
    /// 顯示訊息視窗
    /// </summary>
    /// <param name="mesg">訊息</param>
    public void showAlert(string mesg)
    {
        // The key "ALERT" plus the page type identifies the startup script, so the alert text is
        // placed in a script block that runs when the page finishes loading; the final true makes
        // ScriptManager add the script tags itself.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "ALERT", "alert('" + mesg + "');", true);
    }
    #endregion

    #region Page
    /// <summary>
    /// Runs on every request, including postbacks and grid callbacks, so the menu-right check below
    /// guards every grid operation as well as the first load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Each handler creates its own mainfunc instance; no instance is shared between handlers
        // or requests.
        mainlib.mainfunc thisSystem = new mainlib.mainfunc();

        // 判斷是否有權限使用
        if (thisSystem.CheckUserMenu(Session["LoginUserId"].ToString(), "ECR_StoreNoSetup") == 0)
        {
            // A result of 0 from CheckUserMenu sends the user back to MainPage with this page's
            // name in the Sel query value.
            Response.Redirect("MainPage.aspx?Sel=ECR_StoreNoSetup");
            // Response.Redirect ends the response by default; the return keeps the method from
            // touching controls should execution continue.
            return;
        }

        // Only on the first GET is the first tab selected; on postbacks the tab the user chose is
        // kept from view state.
        if (!this.Page.IsPostBack)
        {
            // Index 0 is the first tab of ASPxPageControl1.
            this.ASPxPageControl1.ActiveTabIndex = 0;
        }
    }

    /// <summary>
    /// 視窗框格的開始事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxGridViewSTORE_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Only data rows get hover scripts; header, footer, group and edit-form rows are left
        // without them.
        if (e.RowType == GridViewRowType.Data)
        {
            // The current background is saved in the browser-global variable defcolor before the
            // highlight is applied; all rows share that one variable.
            e.Row.Attributes.Add("onmouseover", "defcolor=this.style.backgroundColor;this.style.backgroundColor='#FFBB33';");
            // Restores whatever colour was saved by the last mouseover; because mouseout of one
            // row fires before mouseover of the next, the shared variable holds the right colour.
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=defcolor;");
        }
    }

    /// <summary>
    /// 開始編輯或插入模式行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxGridViewSTORE_StartRowEditing(object sender, ASPxStartRowEditingEventArgs e)
    {
        // 設定欄位於編輯表單中顯示
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_BUSINESS"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_TAX"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_TAXNUM"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_AREABASE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["ID_DEP"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_ORD"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_TAXSTORE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_VANONL1"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_VANONL2"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_VANONL3"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["RA_TAX"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP1"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP2"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP3"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP4"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP5"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP6"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_RCPTAXNUM"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_OLDSTORE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["RA_STOREDIS"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_DISTYPE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["CS_CHECK"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FU_SPACE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["LF"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["CREATE_ID"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["CREATE_DT"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;

        // 必填欄位
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["TYPE_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["AD_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_RECEIPT"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_TELAREA"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_TEL"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["DT_OPEN"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_VANONL1"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_TFMINV"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["QT_CONTM"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["ID_OFFICE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;

        // 關閉Detail
        ((ASPxGridView)sender).DetailRows.CollapseAllRows();
    }

    /// <summary>
    /// 新增一筆紀錄
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxGridViewSTORE_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // Runs after RowValidating has accepted the row; the grid does not call RowInserting while
        // the validation errors dictionary holds entries.
        mainlib.mainfunc thisSystem = new mainlib.mainfunc();
        // The grid is looked up through the recursive FindControl because the combo boxes read
        // below live inside its edit-form templates.
        ASPxGridView grid = this.FindControl<ASPxGridView>("ASPxGridViewSTORE");

        // 賦予直實
        e.NewValues["MsgId"] = Guid.NewGuid().ToString();
        // IDX is the store number turned into an int, e.g. "0012" gives 12. int.Parse throws on
        // non-digits, which RowValidating already rejects for new rows with its own numeric check.
        e.NewValues["IDX"] = int.Parse(thisSystem.ISDBNULLT(e.NewValues["NO_STORE"]));
        // Each text field is passed through ISDBNULLT and the result written back under the same
        // key, so the data source receives the processed value rather than the raw editor value.
        e.NewValues["NO_STORE"] = thisSystem.ISDBNULLT(e.NewValues["NO_STORE"]);
        e.NewValues["NM_STORE"] = thisSystem.ISDBNULLT(e.NewValues["NM_STORE"]);
        e.NewValues["AD_STORE"] = thisSystem.ISDBNULLT(e.NewValues["AD_STORE"]);
        e.NewValues["NO_BUSINESS"] = thisSystem.ISDBNULLT(e.NewValues["NO_BUSINESS"]);
        e.NewValues["NO_RECEIPT"] = thisSystem.ISDBNULLT(e.NewValues["NO_RECEIPT"]);
        e.NewValues["NM_TAX"] = thisSystem.ISDBNULLT(e.NewValues["NM_TAX"]);
        e.NewValues["NO_TAXNUM"] = thisSystem.ISDBNULLT(e.NewValues["NO_TAXNUM"]);
        e.NewValues["NO_TELAREA"] = thisSystem.ISDBNULLT(e.NewValues["NO_TELAREA"]);
        e.NewValues["NO_TEL"] = thisSystem.ISDBNULLT(e.NewValues["NO_TEL"]);
        e.NewValues["DT_OPEN"] = thisSystem.ISDBNULLT(e.NewValues["DT_OPEN"]);
        e.NewValues["NO_VANONL1"] = thisSystem.ISDBNULLT(e.NewValues["NO_VANONL1"]);
        e.NewValues["NO_VANONL2"] = thisSystem.ISDBNULLT(e.NewValues["NO_VANONL2"]);
        e.NewValues["NO_VANONL3"] = thisSystem.ISDBNULLT(e.NewValues["NO_VANONL3"]);
        // RA_TAX gets "5" only when the editor supplied null; an empty string or any other value
        // is kept as typed. InitNewRow starts new rows with the same "5".
        if (e.NewValues["RA_TAX"] == null)
            e.NewValues["RA_TAX"] = "5";
        e.NewValues["NM_RCPTOP1"] = thisSystem.ISDBNULLT(e.NewValues["NM_RCPTOP1"]);
        e.NewValues["NM_RCPTOP2"] = thisSystem.ISDBNULLT(e.NewValues["NM_RCPTOP2"]);
        e.NewValues["NM_RCPTOP3"] = thisSystem.ISDBNULLT(e.NewValues["NM_RCPTOP3"]);
        e.NewValues["NM_RCPTOP4"] = thisSystem.ISDBNULLT(e.NewValues["NM_RCPTOP4"]);
        e.NewValues["NM_RCPTOP5"] = thisSystem.ISDBNULLT(e.NewValues["NM_RCPTOP5"]);
        e.NewValues["NM_RCPTOP6"] = thisSystem.ISDBNULLT(e.NewValues["NM_RCPTOP6"]);
        e.NewValues["NO_RCPTAXNUM"] = thisSystem.ISDBNULLT(e.NewValues["NO_RCPTAXNUM"]);
        e.NewValues["NO_OLDSTORE"] = thisSystem.ISDBNULLT(e.NewValues["NO_OLDSTORE"]);
        e.NewValues["RA_STOREDIS"] = thisSystem.ISDBNULLT(e.NewValues["RA_STOREDIS"]);
        e.NewValues["QT_CONTM"] = thisSystem.ISDBNULLT(e.NewValues["QT_CONTM"]);
        e.NewValues["CS_CHECK"] = thisSystem.ISDBNULLT(e.NewValues["CS_CHECK"]);
        e.NewValues["FU_SPACE"] = thisSystem.ISDBNULLT(e.NewValues["FU_SPACE"]);
        e.NewValues["LF"] = thisSystem.ISDBNULLT(e.NewValues["LF"]);
        // CREATE_ID is taken from Session LoginUserName only if the form left it null; InitNewRow
        // normally fills it already, and the editor is read-only.
        if (e.NewValues["CREATE_ID"] == null)
            e.NewValues["CREATE_ID"] = Session["LoginUserName"].ToString();
        // CREATE_DT falls back to the server's current local time under the same null-only rule.
        if (e.NewValues["CREATE_DT"] == null)
            e.NewValues["CREATE_DT"] = DateTime.Now;
        // TYPE_STORE and the other coded fields are taken from the template combo boxes, not from
        // NewValues, so the saved value is whatever item is selected in the edit form.
        GridViewDataColumn col1 = (GridViewDataColumn)grid.Columns["TYPE_STORE"];
        // FindEditRowCellTemplateControl looks in the edit-row template of that column for the
        // control named cbTYPE_STORE; the as cast yields null if the control is not an
        // ASPxComboBox.
        ASPxComboBox cb1 = grid.FindEditRowCellTemplateControl(col1, "cbTYPE_STORE") as ASPxComboBox;
        // Requires a selected item; InitNewRow preselects one on every combo so a new row always
        // starts with a selection.
        e.NewValues["TYPE_STORE"] = cb1.SelectedItem.Value.ToString();
        GridViewDataColumn col2 = (GridViewDataColumn)grid.Columns["FG_AREABASE"];
        // The edit-form column is set visible again before its template control is looked up.
        col2.EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ASPxComboBox cb2 = grid.FindEditRowCellTemplateControl(col2, "cbFG_AREABASE") as ASPxComboBox;
        // The stored value is the selected item's Value, converted to text.
        e.NewValues["FG_AREABASE"] = cb2.SelectedItem.Value.ToString();
        GridViewDataColumn col3 = (GridViewDataColumn)grid.Columns["ID_DEP"];
        col3.EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ASPxComboBox cb3 = grid.FindEditRowCellTemplateControl(col3, "cbID_DEP") as ASPxComboBox;
        e.NewValues["ID_DEP"] = cb3.SelectedItem.Value.ToString();
        GridViewDataColumn col4 = (GridViewDataColumn)grid.Columns["FG_STORE"];
        ASPxComboBox cb4 = grid.FindEditRowCellTemplateControl(col4, "cbFG_STORE") as ASPxComboBox;
        // FG_STORE is read like the others but without the visibility line, matching the columns
        // StartRowEditing already makes visible.
        e.NewValues["FG_STORE"] = cb4.SelectedItem.Value.ToString();
        GridViewDataColumn col5 = (GridViewDataColumn)grid.Columns["FG_ORD"];
        col5.EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ASPxComboBox cb5 = grid.FindEditRowCellTemplateControl(col5, "cbFG_ORD") as ASPxComboBox;
        e.NewValues["FG_ORD"] = cb5.SelectedItem.Value.ToString();
        GridViewDataColumn col6 = (GridViewDataColumn)grid.Columns["FG_TAXSTORE"];
        col6.EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ASPxComboBox cb6 = grid.FindEditRowCellTemplateControl(col6, "cbFG_TAXSTORE") as ASPxComboBox;
        e.NewValues["FG_TAXSTORE"] = cb6.SelectedItem.Value.ToString();
        GridViewDataColumn col7 = (GridViewDataColumn)grid.Columns["FG_DISTYPE"];
        col7.EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ASPxComboBox cb7 = grid.FindEditRowCellTemplateControl(col7, "cbFG_DISTYPE") as ASPxComboBox;
        e.NewValues["FG_DISTYPE"] = cb7.SelectedItem.Value.ToString();
        GridViewDataColumn col8 = (GridViewDataColumn)grid.Columns["FG_TFMINV"];
        col8.EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ASPxComboBox cb8 = grid.FindEditRowCellTemplateControl(col8, "cbFG_TFMINV") as ASPxComboBox;
        e.NewValues["FG_TFMINV"] = cb8.SelectedItem.Value.ToString();
        GridViewDataColumn col9 = (GridViewDataColumn)grid.Columns["ID_OFFICE"];
        ASPxComboBox cb9 = grid.FindEditRowCellTemplateControl(col9, "cbID_OFFICE") as ASPxComboBox;
        // ID_OFFICE alone is saved from the item's Text rather than its Value;
        // HtmlDataCellPrepared relies on this by showing the stored value as-is and matching combo
        // items by Text.
        e.NewValues["ID_OFFICE"] = cb9.SelectedItem.Text.ToString();

    }

    /// <summary>
    /// 初始化新增紀錄
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxGridViewSTORE_InitNewRow(object sender, ASPxDataInitNewRowEventArgs e)
    {
        // The mainfunc instance is created but the defaults below are set from literals and combo
        // boxes.
        mainlib.mainfunc thisSystem = new mainlib.mainfunc();

        // 設定欄位於編輯表單中顯示
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_BUSINESS"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_TAX"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_TAXNUM"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_AREABASE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["ID_DEP"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_ORD"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_TAXSTORE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_VANONL1"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_VANONL2"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_VANONL3"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["RA_TAX"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP1"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP2"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP3"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP4"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP5"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP6"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_RCPTAXNUM"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_OLDSTORE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["RA_STOREDIS"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_DISTYPE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["CS_CHECK"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FU_SPACE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["LF"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["CREATE_ID"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["CREATE_DT"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;

        // 必填欄位
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["TYPE_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["AD_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_RECEIPT"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_TELAREA"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_TEL"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["DT_OPEN"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_VANONL1"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_TFMINV"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["QT_CONTM"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        ((GridViewDataColumn)ASPxGridViewSTORE.Columns["ID_OFFICE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;

        // The grid is needed here to reach the edit-form combo boxes, which exist once the new-row
        // form is being built.
        ASPxGridView grid = this.FindControl<ASPxGridView>("ASPxGridViewSTORE");

        // A fresh GUID per new row; RowInserting replaces it with another fresh GUID at save time.
        e.NewValues["MsgId"] = Guid.NewGuid().ToString();
        // IDX starts at 0 as a placeholder; RowInserting recomputes it from NO_STORE.
        e.NewValues["IDX"] = 0;
        // Coded fields start empty and are overwritten further down by the combo-box defaults.
        e.NewValues["TYPE_STORE"] = "";
        e.NewValues["NO_STORE"] = "";
        e.NewValues["NM_STORE"] = "";
        e.NewValues["AD_STORE"] = "";
        e.NewValues["NO_BUSINESS"] = "";
        e.NewValues["NO_RECEIPT"] = "";
        e.NewValues["NM_TAX"] = "";
        e.NewValues["NO_TAXNUM"] = "";
        e.NewValues["NO_TELAREA"] = "";
        e.NewValues["NO_TEL"] = "";
        e.NewValues["FG_AREABASE"] = "";
        e.NewValues["ID_DEP"] = "";
        e.NewValues["ID_OFFICE"] = "";
        // DT_OPEN starts as an empty string, so RowValidating reports it as missing if the user
        // does not fill it in.
        e.NewValues["DT_OPEN"] = "";
        e.NewValues["FG_STORE"] = "";
        e.NewValues["FG_ORD"] = "";
        e.NewValues["FG_TAXSTORE"] = "";
        e.NewValues["NO_VANONL1"] = "";
        e.NewValues["NO_VANONL2"] = "";
        e.NewValues["NO_VANONL3"] = "";
        // Default of "5", the same value RowInserting and RowUpdating apply when RA_TAX arrives
        // null.
        e.NewValues["RA_TAX"] = "5";
        e.NewValues["NM_RCPTOP1"] = "";
        e.NewValues["NM_RCPTOP2"] = "";
        e.NewValues["NM_RCPTOP3"] = "";
        e.NewValues["NM_RCPTOP4"] = "";
        e.NewValues["NM_RCPTOP5"] = "";
        e.NewValues["NM_RCPTOP6"] = "";
        e.NewValues["NO_RCPTAXNUM"] = "";
        e.NewValues["NO_OLDSTORE"] = "";
        e.NewValues["RA_STOREDIS"] = "";
        e.NewValues["FG_DISTYPE"] = "";
        e.NewValues["FG_TFMINV"] = "";
        // QT_CONTM starts empty and is one of the fields RowValidating requires.
        e.NewValues["QT_CONTM"] = "";
        e.NewValues["CS_CHECK"] = "";
        e.NewValues["FU_SPACE"] = "";
        e.NewValues["LF"] = "";
        // Requires Session LoginUserName to be set; the value is shown in a read-only editor (see
        // CellEditorInitialize).
        e.NewValues["CREATE_ID"] = Session["LoginUserName"].ToString();
        // Server local time at the moment the form opens, not the moment the row is saved, because
        // RowInserting keeps any non-null value.
        e.NewValues["CREATE_DT"] = DateTime.Now;

        // Each combo gets a fixed starting index and NewValues is set from that item, so the form
        // opens with a valid selection for every coded field.
        GridViewDataColumn col1 = (GridViewDataColumn)grid.Columns["TYPE_STORE"];
        ASPxComboBox cb1 = grid.FindEditRowCellTemplateControl(col1, "cbTYPE_STORE") as ASPxComboBox;
        // TYPE_STORE starts at the second item (index 1), so cbTYPE_STORE must hold at least two
        // items or SelectedItem is null on the next line.
        cb1.SelectedIndex = 1;
        e.NewValues["TYPE_STORE"] = cb1.SelectedItem.Value.ToString();
        GridViewDataColumn col2 = (GridViewDataColumn)grid.Columns["FG_AREABASE"];
        ASPxComboBox cb2 = grid.FindEditRowCellTemplateControl(col2, "cbFG_AREABASE") as ASPxComboBox;
        // The remaining combos start at the first item, except FG_TAXSTORE below, which also
        // starts at index 1.
        cb2.SelectedIndex = 0;
        e.NewValues["FG_AREABASE"] = cb2.SelectedItem.Value.ToString();
        GridViewDataColumn col3 = (GridViewDataColumn)grid.Columns["ID_DEP"];
        ASPxComboBox cb3 = grid.FindEditRowCellTemplateControl(col3, "cbID_DEP") as ASPxComboBox;
        cb3.SelectedIndex = 0;
        e.NewValues["ID_DEP"] = cb3.SelectedItem.Value.ToString();
        GridViewDataColumn col4 = (GridViewDataColumn)grid.Columns["FG_STORE"];
        ASPxComboBox cb4 = grid.FindEditRowCellTemplateControl(col4, "cbFG_STORE") as ASPxComboBox;
        cb4.SelectedIndex = 0;
        e.NewValues["FG_STORE"] = cb4.SelectedItem.Value.ToString();
        GridViewDataColumn col5 = (GridViewDataColumn)grid.Columns["FG_ORD"];
        ASPxComboBox cb5 = grid.FindEditRowCellTemplateControl(col5, "cbFG_ORD") as ASPxComboBox;
        cb5.SelectedIndex = 0;
        e.NewValues["FG_ORD"] = cb5.SelectedItem.Value.ToString();
        GridViewDataColumn col6 = (GridViewDataColumn)grid.Columns["FG_TAXSTORE"];
        ASPxComboBox cb6 = grid.FindEditRowCellTemplateControl(col6, "cbFG_TAXSTORE") as ASPxComboBox;
        // Second item again; cbFG_TAXSTORE needs at least two entries for this line to succeed.
        cb6.SelectedIndex = 1;
        e.NewValues["FG_TAXSTORE"] = cb6.SelectedItem.Value.ToString();
        GridViewDataColumn col7 = (GridViewDataColumn)grid.Columns["FG_DISTYPE"];
        ASPxComboBox cb7 = grid.FindEditRowCellTemplateControl(col7, "cbFG_DISTYPE") as ASPxComboBox;
        cb7.SelectedIndex = 0;
        e.NewValues["FG_DISTYPE"] = cb7.SelectedItem.Value.ToString();
        GridViewDataColumn col8 = (GridViewDataColumn)grid.Columns["FG_TFMINV"];
        ASPxComboBox cb8 = grid.FindEditRowCellTemplateControl(col8, "cbFG_TFMINV") as ASPxComboBox;
        cb8.SelectedIndex = 0;
        e.NewValues["FG_TFMINV"] = cb8.SelectedItem.Value.ToString();
        GridViewDataColumn col9 = (GridViewDataColumn)grid.Columns["ID_OFFICE"];
        ASPxComboBox cb9 = grid.FindEditRowCellTemplateControl(col9, "cbID_OFFICE") as ASPxComboBox;
        cb9.SelectedIndex = 0;
        // Text, not Value, as in RowInserting, so the default office is stored in the same form as
        // a chosen one.
        e.NewValues["ID_OFFICE"] = cb9.SelectedItem.Text.ToString();

        // 關閉Detail
        ((ASPxGridView)sender).DetailRows.CollapseAllRows();
    }

    /// <summary>
    /// HTML控制項的外觀
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxGridViewSTORE_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
    {
        // Fires once per data cell as the grid renders, so a mainfunc instance and possibly a
        // lookup call are made for each cell of the coded columns.
        mainlib.mainfunc thisSystem = new mainlib.mainfunc();
        // The grid is found by ID rather than from sender; if it is not found, no cell is changed.
        ASPxGridView grid = this.FindControl<ASPxGridView>("ASPxGridViewSTORE");
        if (grid != null)
        {
            // Stored codes are turned into text: KEY_ID carries the cell value in, the Get call
            // returns the item, and its KEY_TEXT is written into the cell's template label.
            if (e.DataColumn.FieldName == "TYPE_STORE")
            {
                // The label is found by visible row index within this column's data-cell template.
                ASPxLabel label1 = grid.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labTYPE_STORE") as ASPxLabel;
                dblib.cSYS_STORETYPE item1 = new dblib.cSYS_STORETYPE();
                // KEY_TEXT is cleared before the call so the label is blank if the lookup leaves
                // it unchanged.
                item1.KEY_ID = thisSystem.ISDBNULLT(e.CellValue.ToString());
                item1.KEY_TEXT = "";
                item1 = thisSystem.GetTYPE_STORE(item1);
                label1.Text = item1.KEY_TEXT;
            }
            // Same lookup pattern for FG_STORE using its own key/text type.
            if (e.DataColumn.FieldName == "FG_STORE")
            {
                ASPxLabel label1 = grid.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labFG_STORE") as ASPxLabel;
                dblib.cSYS_STOREFG_STORE item1 = new dblib.cSYS_STOREFG_STORE();
                item1.KEY_ID = thisSystem.ISDBNULLT(e.CellValue.ToString());
                item1.KEY_TEXT = "";
                item1 = thisSystem.GetSTOREFG_STORE(item1);
                label1.Text = item1.KEY_TEXT;
            }
            // Same lookup pattern for FG_TFMINV.
            if (e.DataColumn.FieldName == "FG_TFMINV")
            {
                ASPxLabel label1 = grid.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labFG_TFMINV") as ASPxLabel;
                dblib.cSYS_STOREFG_TFMINV item1 = new dblib.cSYS_STOREFG_TFMINV();
                item1.KEY_ID = thisSystem.ISDBNULLT(e.CellValue.ToString());
                item1.KEY_TEXT = "";
                item1 = thisSystem.GetSTOREFG_TFMINV(item1);
                label1.Text = item1.KEY_TEXT;
            }
            // ID_OFFICE is stored as text already (see RowInserting), so the label shows the value
            // with no lookup.
            if (e.DataColumn.FieldName == "ID_OFFICE")
            {
                ASPxLabel label1 = grid.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labID_OFFICE") as ASPxLabel;
                label1.Text = thisSystem.ISDBNULLT(e.CellValue.ToString());

                // Searches the whole grid for the first cbID_OFFICE combo in depth-first order; it
                // only exists while an edit form is shown, otherwise comboBox is null and nothing
                // more happens.
                ASPxComboBox comboBox = FindControl<ASPxComboBox>(grid, "cbID_OFFICE");

                if (comboBox != null)
                {
                    //判斷如果只有一筆資料
                    if (comboBox.Items.Count == 1)
                    {
                        comboBox.SelectedIndex = 0;
                        return;
                    }
                    else
                    {
                        // Otherwise the first item whose Text equals the cell text exactly
                        // (case-sensitive) is selected, e.g. items "A","B","C" with cell "B"
                        // select index 1; with no match the selection stays as it was.
                        for (int i = 0; i < comboBox.Items.Count; i++)
                        {
                            string val = comboBox.Items[i].Text.ToString();
                            //顯示的文字等於查詢的文字，可將其Combobox的Index最為目前選擇的文字
                            bool IsFind = false;
                            // IsFind is declared inside the loop, so it starts false on each item
                            // and is only true on the item just matched.
                            if (val.Equals(thisSystem.ISDBNULLT(e.CellValue.ToString())))
                            {
                                comboBox.SelectedIndex = i;
                                IsFind = true;
                            }
                            if (IsFind)
                                return; //不跑迴圈 
                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// 存取一筆紀錄
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxGridViewSTORE_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        // Runs after RowValidating has accepted an edited row; NO_STORE cannot be changed in edit
        // mode because CellEditorInitialize makes it read-only.
        mainlib.mainfunc thisSystem = new mainlib.mainfunc();
        // Needed to read the edit-form combo boxes, as in RowInserting.
        ASPxGridView grid = this.FindControl<ASPxGridView>("ASPxGridViewSTORE");
       
        // Unlike RowInserting, MsgId and IDX are not touched, so an edit keeps the row's existing
        // values for both.
        e.NewValues["NO_STORE"] = thisSystem.ISDBNULLT(e.NewValues["NO_STORE"]);
        e.NewValues["NM_STORE"] = thisSystem.ISDBNULLT(e.NewValues["NM_STORE"]);
        e.NewValues["AD_STORE"] = thisSystem.ISDBNULLT(e.NewValues["AD_STORE"]);
        e.NewValues["NO_BUSINESS"] = thisSystem.ISDBNULLT(e.NewValues["NO_BUSINESS"]);
        e.NewValues["NO_RECEIPT"] = thisSystem.ISDBNULLT(e.NewValues["NO_RECEIPT"]);
        e.NewValues["NM_TAX"] = thisSystem.ISDBNULLT(e.NewValues["NM_TAX"]);
        e.NewValues["NO_TAXNUM"] = thisSystem.ISDBNULLT(e.NewValues["NO_TAXNUM"]);
        e.NewValues["NO_TELAREA"] = thisSystem.ISDBNULLT(e.NewValues["NO_TELAREA"]);
        e.NewValues["NO_TEL"] = thisSystem.ISDBNULLT(e.NewValues["NO_TEL"]);
        // ID_OFFICE is processed here but is overwritten at the end from the combo box's Text.
        e.NewValues["ID_OFFICE"] = thisSystem.ISDBNULLT(e.NewValues["ID_OFFICE"]);
        e.NewValues["DT_OPEN"] = thisSystem.ISDBNULLT(e.NewValues["DT_OPEN"]);
        e.NewValues["NO_VANONL1"] = thisSystem.ISDBNULLT(e.NewValues["NO_VANONL1"]);
        e.NewValues["NO_VANONL2"] = thisSystem.ISDBNULLT(e.NewValues["NO_VANONL2"]);
        e.NewValues["NO_VANONL3"] = thisSystem.ISDBNULLT(e.NewValues["NO_VANONL3"]);
        // Same null-only default of "5" as on insert.
        if (e.NewValues["RA_TAX"] == null)
            e.NewValues["RA_TAX"] = "5";
        e.NewValues["NM_RCPTOP1"] = thisSystem.ISDBNULLT(e.NewValues["NM_RCPTOP1"]);
        e.NewValues["NM_RCPTOP2"] = thisSystem.ISDBNULLT(e.NewValues["NM_RCPTOP2"]);
        e.NewValues["NM_RCPTOP3"] = thisSystem.ISDBNULLT(e.NewValues["NM_RCPTOP3"]);
        e.NewValues["NM_RCPTOP4"] = thisSystem.ISDBNULLT(e.NewValues["NM_RCPTOP4"]);
        e.NewValues["NM_RCPTOP5"] = thisSystem.ISDBNULLT(e.NewValues["NM_RCPTOP5"]);
        e.NewValues["NM_RCPTOP6"] = thisSystem.ISDBNULLT(e.NewValues["NM_RCPTOP6"]);
        e.NewValues["NO_RCPTAXNUM"] = thisSystem.ISDBNULLT(e.NewValues["NO_RCPTAXNUM"]);
        e.NewValues["NO_OLDSTORE"] = thisSystem.ISDBNULLT(e.NewValues["NO_OLDSTORE"]);
        e.NewValues["RA_STOREDIS"] = thisSystem.ISDBNULLT(e.NewValues["RA_STOREDIS"]);
        e.NewValues["QT_CONTM"] = thisSystem.ISDBNULLT(e.NewValues["QT_CONTM"]);
        e.NewValues["CS_CHECK"] = thisSystem.ISDBNULLT(e.NewValues["CS_CHECK"]);
        e.NewValues["FU_SPACE"] = thisSystem.ISDBNULLT(e.NewValues["FU_SPACE"]);
        e.NewValues["LF"] = thisSystem.ISDBNULLT(e.NewValues["LF"]);
        // Both audit fields keep their existing values when present; the fallbacks apply only if
        // the editor sent null.
        if (e.NewValues["CREATE_ID"] == null)
            e.NewValues["CREATE_ID"] = Session["LoginUserName"].ToString();
        if (e.NewValues["CREATE_DT"] == null)
            e.NewValues["CREATE_DT"] = DateTime.Now;

        // Coded fields are again taken from the selected combo items, so whatever the user chose
        // in the edit form replaces the stored code.
        GridViewDataColumn col1 = (GridViewDataColumn)grid.Columns["TYPE_STORE"];
        ASPxComboBox cb1 = grid.FindEditRowCellTemplateControl(col1, "cbTYPE_STORE") as ASPxComboBox;
        // Requires a selected item in cbTYPE_STORE; otherwise SelectedItem is null.
        e.NewValues["TYPE_STORE"] = cb1.SelectedItem.Value.ToString();
        GridViewDataColumn col2 = (GridViewDataColumn)grid.Columns["FG_AREABASE"];
        col2.EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ASPxComboBox cb2 = grid.FindEditRowCellTemplateControl(col2, "cbFG_AREABASE") as ASPxComboBox;
        e.NewValues["FG_AREABASE"] = cb2.SelectedItem.Value.ToString();
        GridViewDataColumn col3 = (GridViewDataColumn)grid.Columns["ID_DEP"];
        col3.EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ASPxComboBox cb3 = grid.FindEditRowCellTemplateControl(col3, "cbID_DEP") as ASPxComboBox;
        e.NewValues["ID_DEP"] = cb3.SelectedItem.Value.ToString();
        GridViewDataColumn col4 = (GridViewDataColumn)grid.Columns["FG_STORE"];
        ASPxComboBox cb4 = grid.FindEditRowCellTemplateControl(col4, "cbFG_STORE") as ASPxComboBox;
        e.NewValues["FG_STORE"] = cb4.SelectedItem.Value.ToString();
        GridViewDataColumn col5 = (GridViewDataColumn)grid.Columns["FG_ORD"];
        col5.EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ASPxComboBox cb5 = grid.FindEditRowCellTemplateControl(col5, "cbFG_ORD") as ASPxComboBox;
        e.NewValues["FG_ORD"] = cb5.SelectedItem.Value.ToString();
        GridViewDataColumn col6 = (GridViewDataColumn)grid.Columns["FG_TAXSTORE"];
        col6.EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ASPxComboBox cb6 = grid.FindEditRowCellTemplateControl(col6, "cbFG_TAXSTORE") as ASPxComboBox;
        e.NewValues["FG_TAXSTORE"] = cb6.SelectedItem.Value.ToString();
        GridViewDataColumn col7 = (GridViewDataColumn)grid.Columns["FG_DISTYPE"];
        col7.EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ASPxComboBox cb7 = grid.FindEditRowCellTemplateControl(col7, "cbFG_DISTYPE") as ASPxComboBox;
        e.NewValues["FG_DISTYPE"] = cb7.SelectedItem.Value.ToString();
        GridViewDataColumn col8 = (GridViewDataColumn)grid.Columns["FG_TFMINV"];
        col8.EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
        ASPxComboBox cb8 = grid.FindEditRowCellTemplateControl(col8, "cbFG_TFMINV") as ASPxComboBox;
        e.NewValues["FG_TFMINV"] = cb8.SelectedItem.Value.ToString();
        GridViewDataColumn col9 = (GridViewDataColumn)grid.Columns["ID_OFFICE"];
        ASPxComboBox cb9 = grid.FindEditRowCellTemplateControl(col9, "cbID_OFFICE") as ASPxComboBox;
        // Text of the selected office, matching how insert stores it and how the cell display
        // matches items.
        e.NewValues["ID_OFFICE"] = cb9.SelectedItem.Text.ToString();
    
    }

    /// <summary>
    /// 當資料編輯器初始化時的風格
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxGridViewSTORE_CellEditorInitialize(object sender, ASPxGridViewEditorEventArgs e)
    {
        // Called for each editor as the edit form is built; the field name decides which editors
        // are locked.
        string col = e.Column.FieldName;
        ASPxGridView gridView = sender as ASPxGridView;
        // A null sender is treated like an existing-row edit, so NO_STORE is locked in that case
        // too.
        if (gridView == null || !gridView.IsNewRowEditing)
        {
            // The store number is the key of an existing row, so it can only be typed when adding;
            // RowUpdating relies on it staying unchanged.
            if (col == "NO_STORE")
            {
                e.Editor.ReadOnly = true;
                e.Editor.BackColor = System.Drawing.Color.LightGray;
            }
        }

        // The audit fields are locked for both new and existing rows; their values come from
        // InitNewRow or from the stored row.
        if (col == "CREATE_ID" || col == "CREATE_DT")
        {
            e.Editor.ReadOnly = true;
            e.Editor.BackColor = System.Drawing.Color.LightGray;
        }
    }

    /// <summary>
    /// 驗證某一行的數據
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxGridViewSTORE_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Collects every problem rather than stopping at the first, so the user sees all missing
        // fields at once.
        mainlib.mainfunc thisSystem = new mainlib.mainfunc();
        // isError and ErrInfo run alongside e.Errors; ErrInfo builds the row-level message while
        // e.Errors marks the individual editors.
        bool isError = false;
        string ErrInfo = string.Empty;

        // A direct cast, so this handler requires the sender to be an ASPxGridView.
        ASPxGridView gridView = (ASPxGridView)sender;

        // 主要欄位檢查
        if (thisSystem.ISDBNULLT(e.NewValues["TYPE_STORE"]).Length == 0)
        {
            AddError(e.Errors, gridView.Columns["TYPE_STORE"], "請輸入 店舖類型");
            isError = true;
            ErrInfo += " 店舖類型";
        }
        else if (thisSystem.ISDBNULLT(e.NewValues["TYPE_STORE"]) == "1")
        {
            // For a new row the check gets an empty string, for an edit it gets the row's own
            // NO_STORE; any count above 0 from CheckTYPE_STORE rejects a TYPE_STORE of "1".
            int STORE_CNT = thisSystem.CheckTYPE_STORE(gridView.IsNewRowEditing ? "" : thisSystem.ISDBNULLT(e.NewValues["NO_STORE"]));
            if (STORE_CNT>0)
            {
                // This message is attached to the NO_STORE column; because AddError keeps the
                // first message per column, an empty store number in the same row adds only to
                // ErrInfo, not to the editor.
                AddError(e.Errors, gridView.Columns["NO_STORE"], "總店只能一家");
                isError = true;
                ErrInfo += " 總店只能一家";
            }
        }
        
        // Required on both insert and edit; the numeric and duplicate checks below run for new
        // rows only.
        if (thisSystem.ISDBNULLT(e.NewValues["NO_STORE"]).Length == 0)
        {
            AddError(e.Errors, gridView.Columns["NO_STORE"], "請輸入 店號");
            isError = true;
            ErrInfo += " 店號";
            
        }
        else if (gridView.IsNewRowEditing)
        {

            // Any exception in this block, from int.Parse or from CheckNO_STORE, is reported as
            // the numeric-format error.
            try
            {
                // The parsed number is only a format test: "12A" or a value beyond the int range
                // throws and lands in the catch, while "0012" passes.
                int number = int.Parse(e.NewValues["NO_STORE"].ToString());
                // The duplicate check receives the string as typed, e.g. "0012", not the parsed
                // 12.
                int store_cnt = thisSystem.CheckNO_STORE(e.NewValues["NO_STORE"].ToString());
                if (store_cnt > 0)
                {
                    // The message embeds the typed number; the same text is appended to ErrInfo so
                    // it also appears in the row error.
                    AddError(e.Errors, gridView.Columns["NO_STORE"], string.Format("店號{0}已存在", e.NewValues["NO_STORE"].ToString()));
                    isError = true;
                    ErrInfo += string.Format(" 店號{0}已存在",e.NewValues["NO_STORE"].ToString());
                }
            }
            catch (Exception)
            {
                // Shown on the NO_STORE editor unless an earlier message for that column is
                // already in the dictionary.
                AddError(e.Errors, gridView.Columns["NO_STORE"], "店號必須為數字");
                isError = true;
                ErrInfo += " 店號必須為數字";
            }
        }

        // The remaining required fields each use the same pattern: an empty processed value adds a
        // column error and appends the field's caption to ErrInfo.
        if (thisSystem.ISDBNULLT(e.NewValues["NM_STORE"]).Length == 0)
        {
            AddError(e.Errors, gridView.Columns["NM_STORE"], "請輸入 店名");
            isError = true;
            ErrInfo += " 店名";
        }

        if (thisSystem.ISDBNULLT(e.NewValues["AD_STORE"]).Length == 0)
        {
            AddError(e.Errors, gridView.Columns["AD_STORE"], "請輸入 店址");
            isError = true;
            ErrInfo += " 店址";
        }

        if (thisSystem.ISDBNULLT(e.NewValues["NO_RECEIPT"]).Length == 0)
        {
            AddError(e.Errors, gridView.Columns["NO_RECEIPT"], "請輸入 統一編號");
            isError = true;
            ErrInfo += " 統一編號";
        }

        if (thisSystem.ISDBNULLT(e.NewValues["NO_TELAREA"]).Length == 0)
        {
            AddError(e.Errors, gridView.Columns["NO_TELAREA"], "請輸入 電話區域碼");
            isError = true;
            ErrInfo += " 電話區域碼";
        }

        if (thisSystem.ISDBNULLT(e.NewValues["NO_TEL"]).Length == 0)
        {
            AddError(e.Errors, gridView.Columns["NO_TEL"], "請輸入 電話號碼");
            isError = true;
            ErrInfo += " 電話號碼";
        }

        if (thisSystem.ISDBNULLT(e.NewValues["DT_OPEN"]).Length == 0)
        {
            AddError(e.Errors, gridView.Columns["DT_OPEN"], "請輸入 開店日期");
            isError = true;
            ErrInfo += " 開店日期";
        }

        // Only the first of the three VAN numbers is required; this matches the red captions set
        // on the edit form.
        if (thisSystem.ISDBNULLT(e.NewValues["NO_VANONL1"]).Length == 0)
        {
            AddError(e.Errors, gridView.Columns["NO_VANONL1"], "請輸入 VAN電話號碼一");
            isError = true;
            ErrInfo += " VAN電話號碼一";
        }

        // QT_CONTM is required as text only; its content is not checked for being a number.
        if (thisSystem.ISDBNULLT(e.NewValues["QT_CONTM"]).Length == 0)
        {
            AddError(e.Errors, gridView.Columns["QT_CONTM"], "請輸入 收銀機台數");
            isError = true;
            ErrInfo += " 收銀機台數";
        }

        // The row error is built only when some check failed; otherwise e.Errors is empty and the
        // grid goes on to RowInserting or RowUpdating.
        if (isError)
        {
            // Always true when isError is set, since every failing check appends text; e.g.
            // missing store name and address give ErrInfo " 店名 店址", wrapped as "(請輸入 店名 店址 )".
            if (ErrInfo.Length > 0)
                ErrInfo = string.Format("(請輸入{0} )", ErrInfo);

            // The prefix tells insert from edit; the visibility and caption settings after it are
            // reapplied because the edit form is drawn again with the errors shown.
            if (gridView.IsNewRowEditing)
                e.RowError = string.Format("新增錯誤{0}", ErrInfo);
            else
                e.RowError = string.Format ("修改錯誤{0}",ErrInfo);

            // 設定欄位於編輯表單中顯示
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_BUSINESS"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_TAX"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_TAXNUM"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_AREABASE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["ID_DEP"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_ORD"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_TAXSTORE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_VANONL1"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_VANONL2"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_VANONL3"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["RA_TAX"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP1"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP2"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP3"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP4"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP5"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_RCPTOP6"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_RCPTAXNUM"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_OLDSTORE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["RA_STOREDIS"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_DISTYPE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["CS_CHECK"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FU_SPACE"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["LF"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["CREATE_ID"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["CREATE_DT"]).EditFormSettings.Visible = DevExpress.Utils.DefaultBoolean.True;

            // 必填欄位
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["TYPE_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NM_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["AD_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_RECEIPT"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_TELAREA"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_TEL"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["DT_OPEN"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_STORE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["NO_VANONL1"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["FG_TFMINV"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["QT_CONTM"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
            ((GridViewDataColumn)ASPxGridViewSTORE.Columns["ID_OFFICE"]).EditFormCaptionStyle.ForeColor = System.Drawing.Color.Red;
        }
    }

    /// <summary>
    /// 新增錯誤訊息
    /// </summary>
    /// <param name="errors">包含的字典</param>
    /// <param name="column">欄標題對象</param>
    /// <param name="errorText">錯誤訊息</param>
    void AddError(Dictionary<GridViewColumn, string> errors, GridViewColumn column, string errorText)
    {
        // Keeps the first message for a column: a later error on the same column is ignored rather
        // than replacing it or throwing on a duplicate key.
        if (errors.ContainsKey(column))
            return;
        // Indexer assignment adds the entry; DevExpress shows it beside that column's editor.
        errors[column] = errorText;
    }

    /// <summary>
    /// Detail檢視
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxGridViewSTORE_DetailRowExpandedChanged(object sender, ASPxGridViewDetailRowEventArgs e)
    {
        // Only the expand case does work; collapsing a detail row changes nothing here.
        mainlib.mainfunc thisSystem = new mainlib.mainfunc();
        if (e.Expanded)
        {
            // The as cast lets a non-grid sender pass silently because of the null check that
            // follows.
            ASPxGridView grid = sender as ASPxGridView;
            if (grid != null)
            {
                // The expanded row is made the focused row, and every read below uses
                // FocusedRowIndex, so all labels show that one row.
                grid.FocusedRowIndex = e.VisibleIndex;
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel2") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NO_STORE" }).ToString();

                // Coded fields follow the lookup pattern used in HtmlDataCellPrepared: fill
                // KEY_ID, clear KEY_TEXT, call the Get method, show KEY_TEXT.
                dblib.cSYS_STORETYPE item1 = new dblib.cSYS_STORETYPE();
                // With a single field name GetRowValues yields that field's value, which is turned
                // into text as the lookup key.
                item1.KEY_ID = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "TYPE_STORE" }).ToString();
                item1.KEY_TEXT = "";
                item1 = thisSystem.GetTYPE_STORE(item1);
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel4") as ASPxLabel).Text = item1.KEY_TEXT;

                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel6") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NM_STORE" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel8") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "AD_STORE" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel10") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NO_BUSINESS" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel12") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NO_RECEIPT" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel14") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NM_TAX" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel16") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NO_TAXNUM" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel18") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NO_TELAREA" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel20") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NO_TEL" }).ToString();
                // FG_AREABASE has no cell display in the grid, so its text is resolved only here
                // in the detail view.
                dblib.cSYS_STOREFG_AREABASE item2 = new dblib.cSYS_STOREFG_AREABASE();
                item2.KEY_ID = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "FG_AREABASE" }).ToString();
                item2.KEY_TEXT = "";
                item2 = thisSystem.GetSTOREFG_AREABASE(item2);
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel22") as ASPxLabel).Text = item2.KEY_TEXT;
                // ID_DEP is likewise resolved only in the detail view.
                dblib.cSYS_STOREID_DEP item3 = new dblib.cSYS_STOREID_DEP();
                item3.KEY_ID = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "ID_DEP" }).ToString();
                item3.KEY_TEXT = "";
                item3 = thisSystem.GetSTOREID_DEP(item3);
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel24") as ASPxLabel).Text = item3.KEY_TEXT;

                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel26") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "ID_OFFICE" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel28") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "DT_OPEN" }).ToString();
                // FG_STORE uses the same lookup as its grid cell, so both places show the same
                // text.
                dblib.cSYS_STOREFG_STORE item4 = new dblib.cSYS_STOREFG_STORE();
                item4.KEY_ID = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "FG_STORE" }).ToString();
                item4.KEY_TEXT = "";
                item4 = thisSystem.GetSTOREFG_STORE(item4);
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel30") as ASPxLabel).Text = item4.KEY_TEXT;
                
                // FG_ORD is resolved only here.
                dblib.cSYS_STOREFG_ORD item5 = new dblib.cSYS_STOREFG_ORD();
                item5.KEY_ID = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "FG_ORD" }).ToString();
                item5.KEY_TEXT = "";
                item5 = thisSystem.GetSTOREFG_ORD(item5);
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel32") as ASPxLabel).Text = item5.KEY_TEXT;

                // FG_TAXSTORE is resolved only here; the fields after it are shown as stored.
                dblib.cSYS_STOREFG_TAXSTORE item6 = new dblib.cSYS_STOREFG_TAXSTORE();
                item6.KEY_ID = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "FG_TAXSTORE" }).ToString();
                item6.KEY_TEXT = "";
                item6 = thisSystem.GetSTOREFG_TAXSTORE(item6);
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel34") as ASPxLabel).Text = item6.KEY_TEXT;
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel36") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NO_VANONL1" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel38") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NO_VANONL2" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel40") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NO_VANONL3" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel42") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "RA_TAX" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel44") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NM_RCPTOP1" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel46") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NM_RCPTOP2" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel48") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NM_RCPTOP3" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel50") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NM_RCPTOP4" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel52") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NM_RCPTOP5" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel54") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NM_RCPTOP6" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel56") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NO_RCPTAXNUM" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel58") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "NO_OLDSTORE" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel60") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "RA_STOREDIS" }).ToString();
                
                // FG_DISTYPE is resolved only here.
                dblib.cSYS_STOREFG_DISTYPE item7 = new dblib.cSYS_STOREFG_DISTYPE();
                item7.KEY_ID = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "FG_DISTYPE" }).ToString();
                item7.KEY_TEXT = "";
                item7 = thisSystem.GetSTOREFG_DISTYPE(item7);
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel62") as ASPxLabel).Text = item7.KEY_TEXT;

                // FG_TFMINV uses the same lookup as its grid cell; the last four labels show raw
                // stored values.
                dblib.cSYS_STOREFG_TFMINV item8 = new dblib.cSYS_STOREFG_TFMINV();
                item8.KEY_ID = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "FG_TFMINV" }).ToString();
                item8.KEY_TEXT = "";
                item8 = thisSystem.GetSTOREFG_TFMINV(item8);
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel64") as ASPxLabel).Text = item8.KEY_TEXT;
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel66") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "QT_CONTM" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel68") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "CS_CHECK" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel70") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "FU_SPACE" }).ToString();
                (grid.FindDetailRowTemplateControl(grid.FocusedRowIndex, "ASPxLabel72") as ASPxLabel).Text = grid.GetRowValues(grid.FocusedRowIndex, new string[] { "LF" }).ToString();
            }
        }
    }

    #endregion

    #region EVENT
    /// <summary>
    /// Excel匯出
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnEXPORT_Click(object sender, EventArgs e)
    {
        // Exports the grid through ASPxGridViewExporter1, naming the file after the procedure text
        // of the menu entry in the Sel query value.
        mainlib.mainfunc thisSystem = new mainlib.mainfunc();
        // Stays empty when no procedure text is found, and the empty name is then passed to the
        // exporter.
        string FILE_NAME = string.Empty;

        // 報表名稱
        dblib.cSYS_PROCDAT item = new dblib.cSYS_PROCDAT();
        // The Sel query value is passed through ISDBNULLT before the lookup; Page_Load redirects
        // with that same parameter name.
        item = thisSystem.GetProcText(thisSystem.ISDBNULLT(Request.QueryString["Sel"]));
        // Requires GetProcText to return an item whose PROC_TEXT is not null, since its Length is
        // read directly.
        if (item.PROC_TEXT.Length > 0)
            FILE_NAME = string.Format("{0}", item.PROC_TEXT);

        // Writes the XLS into the current response; false asks for the file to be opened inline
        // rather than sent as a download attachment.
        ASPxGridViewExporter1.WriteXlsToResponse(FILE_NAME, false);
    }
    #endregion
}
