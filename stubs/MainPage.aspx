<%@ Page Language="C#" %>
<%-- Stand-in for the main program's sign-in and menu page, which this project does not hold: it keeps the
     user id and name in the session and opens 店號設定. It grants nothing: the page checks the right itself. --%>
<script runat="server">
    protected void btnLOGIN_Click(object sender, EventArgs e)
    {
        Session["LoginUserId"] = txtUSER_ID.Text;
        Session["LoginUserName"] = txtUSER_NAME.Text;
        Response.Redirect("ECR_StoreNoSetup.aspx?Sel=ECR_StoreNoSetup");
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>登入</title></head>
<body>
    <form id="form1" runat="server">
        使用者代號 <asp:TextBox ID="txtUSER_ID" runat="server" />
        使用者名稱 <asp:TextBox ID="txtUSER_NAME" runat="server" />
        <asp:Button ID="btnLOGIN" runat="server" Text="登入" OnClick="btnLOGIN_Click" />
    </form>
</body>
</html>
