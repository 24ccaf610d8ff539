<%@ Page Language="C#" AutoEventWireup="true" Inherits="ECR_StoreNoSetup" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxTabControl" TagPrefix="dxtc" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxGridView" TagPrefix="dxwgv" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxGridView.Export" TagPrefix="dxwgv" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxEditors" TagPrefix="dxe" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>店號設定</title>
</head>
<body>
<form id="form1" runat="server">
<dxtc:ASPxPageControl ID="ASPxPageControl1" runat="server">
    <h3>店號設定</h3>
    <asp:Button ID="btnEXPORT" runat="server" Text="匯出Excel" OnClick="btnEXPORT_Click" />
    <dxwgv:ASPxGridViewExporter ID="ASPxGridViewExporter1" runat="server" GridViewID="ASPxGridViewSTORE" />
    <dxwgv:ASPxGridView ID="ASPxGridViewSTORE" runat="server" DataSourceID="SqlDataSourceSTORE" KeyFieldName="NO_STORE"
        OnHtmlRowCreated="ASPxGridViewSTORE_HtmlRowCreated" OnHtmlDataCellPrepared="ASPxGridViewSTORE_HtmlDataCellPrepared"
        OnInitNewRow="ASPxGridViewSTORE_InitNewRow" OnStartRowEditing="ASPxGridViewSTORE_StartRowEditing"
        OnCellEditorInitialize="ASPxGridViewSTORE_CellEditorInitialize" OnRowValidating="ASPxGridViewSTORE_RowValidating"
        OnRowInserting="ASPxGridViewSTORE_RowInserting" OnRowUpdating="ASPxGridViewSTORE_RowUpdating"
        OnDetailRowExpandedChanged="ASPxGridViewSTORE_DetailRowExpandedChanged">
        <Columns>
            <dxwgv:GridViewDataTextColumn FieldName="NO_STORE" Caption="店號" />
            <dxwgv:GridViewDataTextColumn FieldName="TYPE_STORE" Caption="店舖類型">
                <DataItemTemplate><dxe:ASPxLabel ID="labTYPE_STORE" runat="server" /></DataItemTemplate>
                <EditItemTemplate><dxe:ASPxComboBox ID="cbTYPE_STORE" runat="server" DataSourceID="SqlDataSourceTYPE_STORE" TextField="KEY_TEXT" ValueField="KEY_ID" Value='<%# Bind("TYPE_STORE") %>' /></EditItemTemplate>
            </dxwgv:GridViewDataTextColumn>
            <dxwgv:GridViewDataTextColumn FieldName="NM_STORE" Caption="店名" />
            <dxwgv:GridViewDataTextColumn FieldName="AD_STORE" Caption="店址" />
            <dxwgv:GridViewDataTextColumn FieldName="NO_BUSINESS" Caption="營業人代號" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="NO_RECEIPT" Caption="統一編號" />
            <dxwgv:GridViewDataTextColumn FieldName="NM_TAX" Caption="稅籍名稱" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="NO_TAXNUM" Caption="稅籍編號" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="NO_TELAREA" Caption="電話區域碼" />
            <dxwgv:GridViewDataTextColumn FieldName="NO_TEL" Caption="電話號碼" />
            <dxwgv:GridViewDataTextColumn FieldName="FG_AREABASE" Caption="區域別" Visible="False">
                <EditItemTemplate><dxe:ASPxComboBox ID="cbFG_AREABASE" runat="server" DataSourceID="SqlDataSourceFG_AREABASE" TextField="KEY_TEXT" ValueField="KEY_ID" Value='<%# Bind("FG_AREABASE") %>' /></EditItemTemplate>
            </dxwgv:GridViewDataTextColumn>
            <dxwgv:GridViewDataTextColumn FieldName="ID_DEP" Caption="部門別" Visible="False">
                <EditItemTemplate><dxe:ASPxComboBox ID="cbID_DEP" runat="server" DataSourceID="SqlDataSourceID_DEP" TextField="KEY_TEXT" ValueField="KEY_ID" Value='<%# Bind("ID_DEP") %>' /></EditItemTemplate>
            </dxwgv:GridViewDataTextColumn>
            <dxwgv:GridViewDataTextColumn FieldName="ID_OFFICE" Caption="營業所">
                <DataItemTemplate><dxe:ASPxLabel ID="labID_OFFICE" runat="server" /></DataItemTemplate>
                <EditItemTemplate><dxe:ASPxComboBox ID="cbID_OFFICE" runat="server" DataSourceID="SqlDataSourceID_OFFICE" TextField="KEY_TEXT" ValueField="KEY_TEXT" Value='<%# Bind("ID_OFFICE") %>' /></EditItemTemplate>
            </dxwgv:GridViewDataTextColumn>
            <dxwgv:GridViewDataTextColumn FieldName="DT_OPEN" Caption="開店日期" />
            <dxwgv:GridViewDataTextColumn FieldName="FG_STORE" Caption="店舖狀態">
                <DataItemTemplate><dxe:ASPxLabel ID="labFG_STORE" runat="server" /></DataItemTemplate>
                <EditItemTemplate><dxe:ASPxComboBox ID="cbFG_STORE" runat="server" DataSourceID="SqlDataSourceFG_STORE" TextField="KEY_TEXT" ValueField="KEY_ID" Value='<%# Bind("FG_STORE") %>' /></EditItemTemplate>
            </dxwgv:GridViewDataTextColumn>
            <dxwgv:GridViewDataTextColumn FieldName="FG_ORD" Caption="訂貨" Visible="False">
                <EditItemTemplate><dxe:ASPxComboBox ID="cbFG_ORD" runat="server" DataSourceID="SqlDataSourceFG_ORD" TextField="KEY_TEXT" ValueField="KEY_ID" Value='<%# Bind("FG_ORD") %>' /></EditItemTemplate>
            </dxwgv:GridViewDataTextColumn>
            <dxwgv:GridViewDataTextColumn FieldName="FG_TAXSTORE" Caption="課稅別" Visible="False">
                <EditItemTemplate><dxe:ASPxComboBox ID="cbFG_TAXSTORE" runat="server" DataSourceID="SqlDataSourceFG_TAXSTORE" TextField="KEY_TEXT" ValueField="KEY_ID" Value='<%# Bind("FG_TAXSTORE") %>' /></EditItemTemplate>
            </dxwgv:GridViewDataTextColumn>
            <dxwgv:GridViewDataTextColumn FieldName="NO_VANONL1" Caption="VAN電話號碼一" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="NO_VANONL2" Caption="VAN電話號碼二" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="NO_VANONL3" Caption="VAN電話號碼三" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="RA_TAX" Caption="稅率" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="NM_RCPTOP1" Caption="收據抬頭一" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="NM_RCPTOP2" Caption="收據抬頭二" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="NM_RCPTOP3" Caption="收據抬頭三" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="NM_RCPTOP4" Caption="收據抬頭四" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="NM_RCPTOP5" Caption="收據抬頭五" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="NM_RCPTOP6" Caption="收據抬頭六" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="NO_RCPTAXNUM" Caption="收據統一編號" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="NO_OLDSTORE" Caption="舊店號" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="RA_STOREDIS" Caption="店舖折扣率" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="FG_DISTYPE" Caption="折扣方式" Visible="False">
                <EditItemTemplate><dxe:ASPxComboBox ID="cbFG_DISTYPE" runat="server" DataSourceID="SqlDataSourceFG_DISTYPE" TextField="KEY_TEXT" ValueField="KEY_ID" Value='<%# Bind("FG_DISTYPE") %>' /></EditItemTemplate>
            </dxwgv:GridViewDataTextColumn>
            <dxwgv:GridViewDataTextColumn FieldName="FG_TFMINV" Caption="發票轉檔">
                <DataItemTemplate><dxe:ASPxLabel ID="labFG_TFMINV" runat="server" /></DataItemTemplate>
                <EditItemTemplate><dxe:ASPxComboBox ID="cbFG_TFMINV" runat="server" DataSourceID="SqlDataSourceFG_TFMINV" TextField="KEY_TEXT" ValueField="KEY_ID" Value='<%# Bind("FG_TFMINV") %>' /></EditItemTemplate>
            </dxwgv:GridViewDataTextColumn>
            <dxwgv:GridViewDataTextColumn FieldName="QT_CONTM" Caption="收銀機台數" />
            <dxwgv:GridViewDataTextColumn FieldName="CS_CHECK" Caption="檢查碼" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="FU_SPACE" Caption="保留欄位" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="LF" Caption="LF" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="CREATE_ID" Caption="建檔人員" Visible="False" />
            <dxwgv:GridViewDataTextColumn FieldName="CREATE_DT" Caption="建檔日期" Visible="False" />
        </Columns>
        <Templates>
            <DetailRow>
                <table>
                    <tr><td>店號</td><td><dxe:ASPxLabel ID="ASPxLabel2" runat="server" /></td></tr>
                    <tr><td>店舖類型</td><td><dxe:ASPxLabel ID="ASPxLabel4" runat="server" /></td></tr>
                    <tr><td>店名</td><td><dxe:ASPxLabel ID="ASPxLabel6" runat="server" /></td></tr>
                    <tr><td>店址</td><td><dxe:ASPxLabel ID="ASPxLabel8" runat="server" /></td></tr>
                    <tr><td>營業人代號</td><td><dxe:ASPxLabel ID="ASPxLabel10" runat="server" /></td></tr>
                    <tr><td>統一編號</td><td><dxe:ASPxLabel ID="ASPxLabel12" runat="server" /></td></tr>
                    <tr><td>稅籍名稱</td><td><dxe:ASPxLabel ID="ASPxLabel14" runat="server" /></td></tr>
                    <tr><td>稅籍編號</td><td><dxe:ASPxLabel ID="ASPxLabel16" runat="server" /></td></tr>
                    <tr><td>電話區域碼</td><td><dxe:ASPxLabel ID="ASPxLabel18" runat="server" /></td></tr>
                    <tr><td>電話號碼</td><td><dxe:ASPxLabel ID="ASPxLabel20" runat="server" /></td></tr>
                    <tr><td>區域別</td><td><dxe:ASPxLabel ID="ASPxLabel22" runat="server" /></td></tr>
                    <tr><td>部門別</td><td><dxe:ASPxLabel ID="ASPxLabel24" runat="server" /></td></tr>
                    <tr><td>營業所</td><td><dxe:ASPxLabel ID="ASPxLabel26" runat="server" /></td></tr>
                    <tr><td>開店日期</td><td><dxe:ASPxLabel ID="ASPxLabel28" runat="server" /></td></tr>
                    <tr><td>店舖狀態</td><td><dxe:ASPxLabel ID="ASPxLabel30" runat="server" /></td></tr>
                    <tr><td>訂貨</td><td><dxe:ASPxLabel ID="ASPxLabel32" runat="server" /></td></tr>
                    <tr><td>課稅別</td><td><dxe:ASPxLabel ID="ASPxLabel34" runat="server" /></td></tr>
                    <tr><td>VAN電話號碼一</td><td><dxe:ASPxLabel ID="ASPxLabel36" runat="server" /></td></tr>
                    <tr><td>VAN電話號碼二</td><td><dxe:ASPxLabel ID="ASPxLabel38" runat="server" /></td></tr>
                    <tr><td>VAN電話號碼三</td><td><dxe:ASPxLabel ID="ASPxLabel40" runat="server" /></td></tr>
                    <tr><td>稅率</td><td><dxe:ASPxLabel ID="ASPxLabel42" runat="server" /></td></tr>
                    <tr><td>收據抬頭一</td><td><dxe:ASPxLabel ID="ASPxLabel44" runat="server" /></td></tr>
                    <tr><td>收據抬頭二</td><td><dxe:ASPxLabel ID="ASPxLabel46" runat="server" /></td></tr>
                    <tr><td>收據抬頭三</td><td><dxe:ASPxLabel ID="ASPxLabel48" runat="server" /></td></tr>
                    <tr><td>收據抬頭四</td><td><dxe:ASPxLabel ID="ASPxLabel50" runat="server" /></td></tr>
                    <tr><td>收據抬頭五</td><td><dxe:ASPxLabel ID="ASPxLabel52" runat="server" /></td></tr>
                    <tr><td>收據抬頭六</td><td><dxe:ASPxLabel ID="ASPxLabel54" runat="server" /></td></tr>
                    <tr><td>收據統一編號</td><td><dxe:ASPxLabel ID="ASPxLabel56" runat="server" /></td></tr>
                    <tr><td>舊店號</td><td><dxe:ASPxLabel ID="ASPxLabel58" runat="server" /></td></tr>
                    <tr><td>店舖折扣率</td><td><dxe:ASPxLabel ID="ASPxLabel60" runat="server" /></td></tr>
                    <tr><td>折扣方式</td><td><dxe:ASPxLabel ID="ASPxLabel62" runat="server" /></td></tr>
                    <tr><td>發票轉檔</td><td><dxe:ASPxLabel ID="ASPxLabel64" runat="server" /></td></tr>
                    <tr><td>收銀機台數</td><td><dxe:ASPxLabel ID="ASPxLabel66" runat="server" /></td></tr>
                    <tr><td>檢查碼</td><td><dxe:ASPxLabel ID="ASPxLabel68" runat="server" /></td></tr>
                    <tr><td>保留欄位</td><td><dxe:ASPxLabel ID="ASPxLabel70" runat="server" /></td></tr>
                    <tr><td>LF</td><td><dxe:ASPxLabel ID="ASPxLabel72" runat="server" /></td></tr>
                </table>
            </DetailRow>
        </Templates>
    </dxwgv:ASPxGridView>
</dxtc:ASPxPageControl>
<asp:SqlDataSource ID="SqlDataSourceSTORE" runat="server" ConnectionString="<%$ ConnectionStrings:ECR %>" ProviderName="MySqlConnector"
    SelectCommand="SELECT * FROM POS_STORE ORDER BY IDX"
    InsertCommand="INSERT INTO POS_STORE (MsgId, IDX, NO_STORE, TYPE_STORE, NM_STORE, AD_STORE, NO_BUSINESS, NO_RECEIPT, NM_TAX, NO_TAXNUM, NO_TELAREA, NO_TEL, FG_AREABASE, ID_DEP, ID_OFFICE, DT_OPEN, FG_STORE, FG_ORD, FG_TAXSTORE, NO_VANONL1, NO_VANONL2, NO_VANONL3, RA_TAX, NM_RCPTOP1, NM_RCPTOP2, NM_RCPTOP3, NM_RCPTOP4, NM_RCPTOP5, NM_RCPTOP6, NO_RCPTAXNUM, NO_OLDSTORE, RA_STOREDIS, FG_DISTYPE, FG_TFMINV, QT_CONTM, CS_CHECK, FU_SPACE, LF, CREATE_ID, CREATE_DT) VALUES (@MsgId, @IDX, @NO_STORE, @TYPE_STORE, @NM_STORE, @AD_STORE, @NO_BUSINESS, @NO_RECEIPT, @NM_TAX, @NO_TAXNUM, @NO_TELAREA, @NO_TEL, @FG_AREABASE, @ID_DEP, @ID_OFFICE, @DT_OPEN, @FG_STORE, @FG_ORD, @FG_TAXSTORE, @NO_VANONL1, @NO_VANONL2, @NO_VANONL3, @RA_TAX, @NM_RCPTOP1, @NM_RCPTOP2, @NM_RCPTOP3, @NM_RCPTOP4, @NM_RCPTOP5, @NM_RCPTOP6, @NO_RCPTAXNUM, @NO_OLDSTORE, @RA_STOREDIS, @FG_DISTYPE, @FG_TFMINV, @QT_CONTM, @CS_CHECK, @FU_SPACE, @LF, @CREATE_ID, @CREATE_DT)"
    UpdateCommand="UPDATE POS_STORE SET TYPE_STORE = @TYPE_STORE, NM_STORE = @NM_STORE, AD_STORE = @AD_STORE, NO_BUSINESS = @NO_BUSINESS, NO_RECEIPT = @NO_RECEIPT, NM_TAX = @NM_TAX, NO_TAXNUM = @NO_TAXNUM, NO_TELAREA = @NO_TELAREA, NO_TEL = @NO_TEL, FG_AREABASE = @FG_AREABASE, ID_DEP = @ID_DEP, ID_OFFICE = @ID_OFFICE, DT_OPEN = @DT_OPEN, FG_STORE = @FG_STORE, FG_ORD = @FG_ORD, FG_TAXSTORE = @FG_TAXSTORE, NO_VANONL1 = @NO_VANONL1, NO_VANONL2 = @NO_VANONL2, NO_VANONL3 = @NO_VANONL3, RA_TAX = @RA_TAX, NM_RCPTOP1 = @NM_RCPTOP1, NM_RCPTOP2 = @NM_RCPTOP2, NM_RCPTOP3 = @NM_RCPTOP3, NM_RCPTOP4 = @NM_RCPTOP4, NM_RCPTOP5 = @NM_RCPTOP5, NM_RCPTOP6 = @NM_RCPTOP6, NO_RCPTAXNUM = @NO_RCPTAXNUM, NO_OLDSTORE = @NO_OLDSTORE, RA_STOREDIS = @RA_STOREDIS, FG_DISTYPE = @FG_DISTYPE, FG_TFMINV = @FG_TFMINV, QT_CONTM = @QT_CONTM, CS_CHECK = @CS_CHECK, FU_SPACE = @FU_SPACE, LF = @LF WHERE NO_STORE = @NO_STORE">
    <InsertParameters><asp:Parameter Name="CREATE_DT" Type="DateTime" /></InsertParameters>
</asp:SqlDataSource>
<asp:SqlDataSource ID="SqlDataSourceTYPE_STORE" runat="server" ConnectionString="<%$ ConnectionStrings:ECR %>" ProviderName="MySqlConnector" SelectCommand="SELECT KEY_ID, KEY_TEXT FROM SYS_STORETYPE ORDER BY KEY_ID" />
<asp:SqlDataSource ID="SqlDataSourceFG_AREABASE" runat="server" ConnectionString="<%$ ConnectionStrings:ECR %>" ProviderName="MySqlConnector" SelectCommand="SELECT KEY_ID, KEY_TEXT FROM SYS_STOREFG_AREABASE ORDER BY KEY_ID" />
<asp:SqlDataSource ID="SqlDataSourceID_DEP" runat="server" ConnectionString="<%$ ConnectionStrings:ECR %>" ProviderName="MySqlConnector" SelectCommand="SELECT KEY_ID, KEY_TEXT FROM SYS_STOREID_DEP ORDER BY KEY_ID" />
<asp:SqlDataSource ID="SqlDataSourceFG_STORE" runat="server" ConnectionString="<%$ ConnectionStrings:ECR %>" ProviderName="MySqlConnector" SelectCommand="SELECT KEY_ID, KEY_TEXT FROM SYS_STOREFG_STORE ORDER BY KEY_ID" />
<asp:SqlDataSource ID="SqlDataSourceFG_ORD" runat="server" ConnectionString="<%$ ConnectionStrings:ECR %>" ProviderName="MySqlConnector" SelectCommand="SELECT KEY_ID, KEY_TEXT FROM SYS_STOREFG_ORD ORDER BY KEY_ID" />
<asp:SqlDataSource ID="SqlDataSourceFG_TAXSTORE" runat="server" ConnectionString="<%$ ConnectionStrings:ECR %>" ProviderName="MySqlConnector" SelectCommand="SELECT KEY_ID, KEY_TEXT FROM SYS_STOREFG_TAXSTORE ORDER BY KEY_ID" />
<asp:SqlDataSource ID="SqlDataSourceFG_DISTYPE" runat="server" ConnectionString="<%$ ConnectionStrings:ECR %>" ProviderName="MySqlConnector" SelectCommand="SELECT KEY_ID, KEY_TEXT FROM SYS_STOREFG_DISTYPE ORDER BY KEY_ID" />
<asp:SqlDataSource ID="SqlDataSourceFG_TFMINV" runat="server" ConnectionString="<%$ ConnectionStrings:ECR %>" ProviderName="MySqlConnector" SelectCommand="SELECT KEY_ID, KEY_TEXT FROM SYS_STOREFG_TFMINV ORDER BY KEY_ID" />
<asp:SqlDataSource ID="SqlDataSourceID_OFFICE" runat="server" ConnectionString="<%$ ConnectionStrings:ECR %>" ProviderName="MySqlConnector" SelectCommand="SELECT KEY_TEXT FROM SYS_OFFICE ORDER BY KEY_ID" />
</form>
</body>
</html>
