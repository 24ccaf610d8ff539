// Stand-in for DevExpress's ASPxGridView and its exporter (v13 API), which no registry serves: a small
// working replacement written from what ECR_StoreNoSetup's code-behind and markup use. It lists the rows of
// its SqlDataSource, edits or adds one row in an edit form, shows detail rows, and raises the events in
// DevExpress's order; its state (editing row, new row, expanded detail rows, focused row) is in ViewState.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Utils;
using DevExpress.Web.ASPxEditors;
using DevExpress.Web.ASPxGridView;
using DevExpress.Web.Data;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace DevExpress.Web.ASPxGridView
{
    public enum GridViewRowType { Data }

    public class GridViewColumn
    {
        public GridViewColumn()
        {
            Visible = true;
        }

        public string Caption { get; set; }
        public bool Visible { get; set; }
    }

    public class GridViewEditFormSettings
    {
        public DefaultBoolean Visible { get; set; }
    }

    public class GridViewDataColumn : GridViewColumn
    {
        public GridViewDataColumn()
        {
            EditFormSettings = new GridViewEditFormSettings();
            EditFormCaptionStyle = new Style();
        }

        public string FieldName { get; set; }
        public GridViewEditFormSettings EditFormSettings { get; private set; }
        public Style EditFormCaptionStyle { get; private set; }

        [TemplateContainer(typeof(GridViewTemplateContainer))]
        public ITemplate DataItemTemplate { get; set; }

        [TemplateContainer(typeof(GridViewTemplateContainer), BindingDirection.TwoWay)]
        public ITemplate EditItemTemplate { get; set; }

        internal bool InEditForm
        {
            get { return EditFormSettings.Visible == DefaultBoolean.True || Visible && EditFormSettings.Visible != DefaultBoolean.False; }
        }
    }

    public class GridViewDataTextColumn : GridViewDataColumn
    {
    }

    public class GridViewColumnCollection : List<GridViewColumn>
    {
        public GridViewColumn this[string fieldName]
        {
            get { return Find(column => column is GridViewDataColumn && ((GridViewDataColumn)column).FieldName == fieldName); }
        }
    }

    public class GridViewTemplates
    {
        [TemplateContainer(typeof(GridViewTemplateContainer))]
        public ITemplate DetailRow { get; set; }
    }

    public class GridViewTemplateContainer : Control, INamingContainer, IDataItemContainer
    {
        public object DataItem { get; set; }
        public int DataItemIndex { get; set; }

        public int DisplayIndex
        {
            get { return DataItemIndex; }
        }
    }

    public class ASPxGridViewDetailRows
    {
        readonly ASPxGridView grid;

        internal ASPxGridViewDetailRows(ASPxGridView grid)
        {
            this.grid = grid;
        }

        public void CollapseAllRows()
        {
            foreach (int visibleIndex in grid.ExpandedRows)
                grid.Controls.Remove(grid.FindControl("D" + visibleIndex));
            grid.ExpandedRows = new ArrayList();
        }
    }

    public class ASPxGridViewTableRowEventArgs : EventArgs
    {
        internal ASPxGridViewTableRowEventArgs(TableRow row)
        {
            Row = row;
        }

        /// <summary>
        /// RowType is always Data here, since this stub raises HtmlRowCreated only for data rows;
        /// DevExpress also raises it for header, detail and edit form rows, each with its own row
        /// type.
        /// </summary>
        public GridViewRowType RowType
        {
            get { return GridViewRowType.Data; }
        }

        public TableRow Row { get; private set; }
    }

    public class ASPxGridViewTableDataCellEventArgs : EventArgs
    {
        internal ASPxGridViewTableDataCellEventArgs(GridViewDataColumn column, int visibleIndex, object cellValue)
        {
            DataColumn = column;
            VisibleIndex = visibleIndex;
            CellValue = cellValue;
        }

        public GridViewDataColumn DataColumn { get; private set; }
        public int VisibleIndex { get; private set; }
        public object CellValue { get; private set; }
    }

    /// <summary>
    /// This stub gives handlers no EditingKeyValue and no Cancel, unlike DevExpress's
    /// ASPxStartRowEditingEventArgs, so the edit form always opens.
    /// </summary>
    public class ASPxStartRowEditingEventArgs : EventArgs
    {
    }

    public class ASPxGridViewEditorEventArgs : EventArgs
    {
        internal ASPxGridViewEditorEventArgs(GridViewDataColumn column, ASPxEditBase editor)
        {
            Column = column;
            Editor = editor;
        }

        public GridViewDataColumn Column { get; private set; }
        public ASPxEditBase Editor { get; private set; }
    }

    public class ASPxGridViewDetailRowEventArgs : EventArgs
    {
        internal ASPxGridViewDetailRowEventArgs(int visibleIndex, bool expanded)
        {
            VisibleIndex = visibleIndex;
            Expanded = expanded;
        }

        public int VisibleIndex { get; private set; }
        public bool Expanded { get; private set; }
    }

    [ParseChildren(true)]
    public class ASPxGridView : Control, INamingContainer, IPostBackEventHandler
    {
        readonly List<TableRow> dataRows = new List<TableRow>();
        Control editForm;
        Dictionary<GridViewColumn, string> errors = new Dictionary<GridViewColumn, string>();
        string rowError;
        IDictionary editValues;
        List<object> rows;

        public ASPxGridView()
        {
            Columns = new GridViewColumnCollection();
            Templates = new GridViewTemplates();
            DetailRows = new ASPxGridViewDetailRows(this);
        }

        public string DataSourceID { get; set; }
        public string KeyFieldName { get; set; }
        // Read-only, so that the page parser fills these from the markup instead of assigning new ones.
        public GridViewColumnCollection Columns { get; }
        public GridViewTemplates Templates { get; }
        public ASPxGridViewDetailRows DetailRows { get; }

        public event EventHandler<ASPxGridViewTableRowEventArgs> HtmlRowCreated;
        public event EventHandler<ASPxGridViewTableDataCellEventArgs> HtmlDataCellPrepared;
        public event EventHandler<ASPxDataInitNewRowEventArgs> InitNewRow;
        public event EventHandler<ASPxStartRowEditingEventArgs> StartRowEditing;
        public event EventHandler<ASPxGridViewEditorEventArgs> CellEditorInitialize;
        public event EventHandler<ASPxDataValidationEventArgs> RowValidating;
        public event EventHandler<ASPxDataInsertingEventArgs> RowInserting;
        public event EventHandler<ASPxDataUpdatingEventArgs> RowUpdating;
        public event EventHandler<ASPxGridViewDetailRowEventArgs> DetailRowExpandedChanged;

        public int FocusedRowIndex
        {
            get { return (int?)ViewState["Focused"] ?? -1; }
            set { ViewState["Focused"] = value; }
        }

        public bool IsNewRowEditing
        {
            get { return (bool?)ViewState["New"] ?? false; }
            private set { ViewState["New"] = value; }
        }

        int EditingRowIndex
        {
            get { return (int?)ViewState["Edit"] ?? -1; }
            set { ViewState["Edit"] = value; }
        }

        internal ArrayList ExpandedRows
        {
            get { return (ArrayList)ViewState["Detail"] ?? new ArrayList(); }
            set { ViewState["Detail"] = value; }
        }

        internal List<object> Rows
        {
            get { return rows ?? (rows = DataSources.Select(this, DataSourceID).Cast<object>().ToList()); }
        }

        internal IEnumerable<GridViewDataColumn> DataColumns
        {
            get { return Columns.OfType<GridViewDataColumn>(); }
        }

        public Control FindEditRowCellTemplateControl(GridViewDataColumn column, string id)
        {
            return FindTemplateControl("E_" + column.FieldName, id);
        }

        public Control FindRowCellTemplateControl(int visibleIndex, GridViewDataColumn column, string id)
        {
            return FindTemplateControl("R" + visibleIndex + "_" + column.FieldName, id);
        }

        public Control FindDetailRowTemplateControl(int visibleIndex, string id)
        {
            return FindTemplateControl("D" + visibleIndex, id);
        }

        Control FindTemplateControl(string containerID, string id)
        {
            Control container = FindControl(containerID);
            return container == null ? null : container.FindControl(id);
        }

        /// <summary>One field name: that field's value; several: their values in an array.</summary>
        public object GetRowValues(int visibleIndex, params string[] fieldNames)
        {
            object[] values = fieldNames.Select(name => DataBinder.GetPropertyValue(Rows[visibleIndex], name)).ToArray();
            return values.Length == 1 ? values[0] : values;
        }

        OrderedDictionary RowValues(int visibleIndex)
        {
            OrderedDictionary values = new OrderedDictionary();
            foreach (GridViewDataColumn column in DataColumns)
                values[column.FieldName] = GetRowValues(visibleIndex, column.FieldName);
            return values;
        }

        /// <summary>The edit form and the expanded detail rows, made before post data is loaded so that what was
        /// typed arrives, in the order in which the events add them, so that their ViewState is restored.</summary>
        protected override void CreateChildControls()
        {
            if (IsNewRowEditing || EditingRowIndex >= 0)
                CreateEditForm();
            foreach (int visibleIndex in ExpandedRows)
                AddTemplate(this, "D" + visibleIndex, Templates.DetailRow, visibleIndex);
        }

        /// <summary>Every data column's edit template, or else an ASPxTextBox, first among the grid's controls.</summary>
        void CreateEditForm()
        {
            editForm = new Control();
            Controls.AddAt(0, editForm);
            foreach (GridViewDataColumn column in DataColumns)
            {
                if (column.EditItemTemplate != null)
                {
                    AddTemplate(editForm, "E_" + column.FieldName, column.EditItemTemplate, EditingRowIndex);
                    continue;
                }
                ASPxTextBox editor = new ASPxTextBox { ID = "E_" + column.FieldName };
                editForm.Controls.Add(editor);
                if (CellEditorInitialize != null)
                    CellEditorInitialize(this, new ASPxGridViewEditorEventArgs(column, editor));
            }
        }

        void CloseEditForm()
        {
            Controls.Remove(editForm);
            editForm = null;
            IsNewRowEditing = false;
            EditingRowIndex = -1;
        }

        GridViewTemplateContainer AddTemplate(Control parent, string id, ITemplate template, int visibleIndex)
        {
            GridViewTemplateContainer container = new GridViewTemplateContainer { ID = id, DataItemIndex = visibleIndex };
            template.InstantiateIn(container);
            parent.Controls.Add(container);
            return container;
        }

        protected override void OnLoad(EventArgs e)
        {
            EnsureChildControls();
            base.OnLoad(e);
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            string[] command = eventArgument.Split('|');
            int visibleIndex = command.Length > 1 ? int.Parse(command[1]) : -1;
            switch (command[0])
            {
                case "New":
                    CloseEditForm();
                    IsNewRowEditing = true;
                    CreateEditForm();
                    ASPxDataInitNewRowEventArgs init = new ASPxDataInitNewRowEventArgs();
                    if (InitNewRow != null)
                        InitNewRow(this, init);
                    editValues = init.NewValues;
                    break;
                case "Edit":
                    CloseEditForm();
                    EditingRowIndex = visibleIndex;
                    if (StartRowEditing != null)
                        StartRowEditing(this, new ASPxStartRowEditingEventArgs());
                    CreateEditForm();
                    editValues = RowValues(visibleIndex);
                    break;
                case "Update":
                    Update();
                    break;
                case "Cancel":
                    CloseEditForm();
                    break;
                case "Detail":
                    ArrayList expanded = ExpandedRows;
                    bool expand = !expanded.Contains(visibleIndex);
                    if (expand)
                    {
                        expanded.Add(visibleIndex);
                        AddTemplate(this, "D" + visibleIndex, Templates.DetailRow, visibleIndex);
                    }
                    else
                    {
                        expanded.Remove(visibleIndex);
                        Controls.Remove(FindControl("D" + visibleIndex));
                    }
                    ExpandedRows = expanded;
                    if (DetailRowExpandedChanged != null)
                        DetailRowExpandedChanged(this, new ASPxGridViewDetailRowEventArgs(visibleIndex, expand));
                    break;
            }
        }

        /// <summary>NewValues from the editors and the edit templates' two-way bindings; RowValidating; then
        /// RowInserting or RowUpdating and the data source's Insert or Update, or the form stays with its errors.</summary>
        void Update()
        {
            OrderedDictionary values = new OrderedDictionary();
            foreach (GridViewDataColumn column in DataColumns)
            {
                Control editor = FindControl("E_" + column.FieldName);
                if (column.EditItemTemplate == null)
                    values[column.FieldName] = ((ASPxTextBox)editor).Text;
                else
                    foreach (DictionaryEntry value in ((IBindableTemplate)column.EditItemTemplate).ExtractValues(editor))
                        values[value.Key] = value.Value;
            }

            ASPxDataValidationEventArgs validation = new ASPxDataValidationEventArgs(values);
            if (RowValidating != null)
                RowValidating(this, validation);
            if (validation.Errors.Count > 0 || !string.IsNullOrEmpty(validation.RowError))
            {
                errors = validation.Errors;
                rowError = validation.RowError;
                editValues = values;
                return;
            }

            DataSourceView view = DataSources.View(this, DataSourceID);
            if (IsNewRowEditing)
            {
                ASPxDataInsertingEventArgs insert = new ASPxDataInsertingEventArgs(values);
                if (RowInserting != null)
                    RowInserting(this, insert);
                // The data source's Insert runs whatever the handler does, as these event
                // arguments have no Cancel; in DevExpress, setting e.Cancel skips it. The same
                // holds for Update below.
                view.Insert(insert.NewValues, Done);
            }
            else
            {
                OrderedDictionary keys = new OrderedDictionary();
                keys[KeyFieldName] = GetRowValues(EditingRowIndex, KeyFieldName);
                ASPxDataUpdatingEventArgs update = new ASPxDataUpdatingEventArgs(keys, RowValues(EditingRowIndex), values);
                if (RowUpdating != null)
                    RowUpdating(this, update);
                view.Update(update.Keys, update.NewValues, update.OldValues, Done);
            }
            rows = null;
            CloseEditForm();
        }

        static bool Done(int affectedRecords, Exception exception)
        {
            return false;
        }

        /// <summary>The data rows with their templates; then the edit form's templates and editors are bound to
        /// its values, after HtmlDataCellPrepared, so that each starts from the row's own value.</summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Every row goes on one page here; DevExpress pages the grid, ten rows per page by
            // default.
            for (int visibleIndex = 0; visibleIndex < Rows.Count; visibleIndex++)
            {
                TableRow row = new TableRow { EnableViewState = false };
                row.Cells.Add(new TableCell { Text = Link("Edit", "Edit|" + visibleIndex) + " " + Link(ExpandedRows.Contains(visibleIndex) ? "-" : "+", "Detail|" + visibleIndex) });
                Controls.Add(row);
                dataRows.Add(row);
                if (HtmlRowCreated != null)
                    HtmlRowCreated(this, new ASPxGridViewTableRowEventArgs(row));
                foreach (GridViewDataColumn column in DataColumns.Where(column => column.Visible))
                {
                    TableCell cell = new TableCell();
                    row.Cells.Add(cell);
                    object value = GetRowValues(visibleIndex, column.FieldName);
                    if (column.DataItemTemplate != null)
                    {
                        GridViewTemplateContainer container = AddTemplate(cell, "R" + visibleIndex + "_" + column.FieldName, column.DataItemTemplate, visibleIndex);
                        container.DataItem = Rows[visibleIndex];
                        container.DataBind();
                    }
                    else
                        cell.Text = HttpUtility.HtmlEncode(Convert.ToString(value));
                    if (HtmlDataCellPrepared != null)
                        HtmlDataCellPrepared(this, new ASPxGridViewTableDataCellEventArgs(column, visibleIndex, value));
                }
            }

            if (editValues != null)
            {
                object item = DataItem(editValues);
                foreach (GridViewDataColumn column in DataColumns)
                {
                    Control editor = FindControl("E_" + column.FieldName);
                    if (editor is GridViewTemplateContainer)
                    {
                        ((GridViewTemplateContainer)editor).DataItem = item;
                        editor.DataBind();
                    }
                    else
                        ((ASPxTextBox)editor).Text = Convert.ToString(editValues[column.FieldName]);
                }
            }
        }

        /// <summary>A data item that Eval and Bind read the values from.</summary>
        static object DataItem(IDictionary values)
        {
            DataTable table = new DataTable();
            foreach (string key in values.Keys)
                table.Columns.Add(key, typeof(object));
            table.Rows.Add(new ArrayList(values.Values).ToArray());
            return table.DefaultView[0];
        }

        string Link(string text, string argument)
        {
            return string.Format("<a href=\"{0}\">{1}</a>", Page.ClientScript.GetPostBackClientHyperlink(this, argument), text);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            List<GridViewDataColumn> visible = DataColumns.Where(column => column.Visible).ToList();
            writer.Write("<table id=\"{0}\" border=\"1\"><tr><th>{1}</th>", ClientID, Link("New", "New"));
            foreach (GridViewDataColumn column in visible)
                writer.Write("<th>{0}</th>", HttpUtility.HtmlEncode(column.Caption));
            writer.Write("</tr>");
            if (IsNewRowEditing)
                RenderEditForm(writer, visible.Count + 1);
            for (int visibleIndex = 0; visibleIndex < dataRows.Count; visibleIndex++)
            {
                if (visibleIndex == EditingRowIndex)
                    RenderEditForm(writer, visible.Count + 1);
                else
                    dataRows[visibleIndex].RenderControl(writer);
                Control detail = FindControl("D" + visibleIndex);
                if (detail != null)
                {
                    writer.Write("<tr><td colspan=\"{0}\">", visible.Count + 1);
                    detail.RenderControl(writer);
                    writer.Write("</td></tr>");
                }
            }
            writer.Write("</table>");
        }

        /// <summary>Each column shown in the edit form: its caption in EditFormCaptionStyle, its editor and its
        /// error; then the row error, Update and Cancel.</summary>
        void RenderEditForm(HtmlTextWriter writer, int columnSpan)
        {
            writer.Write("<tr><td colspan=\"{0}\"><table>", columnSpan);
            foreach (GridViewDataColumn column in DataColumns.Where(column => column.InEditForm))
            {
                writer.Write("<tr>");
                column.EditFormCaptionStyle.AddAttributesToRender(writer);
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.WriteEncodedText(column.Caption);
                writer.RenderEndTag();
                writer.Write("<td>");
                FindControl("E_" + column.FieldName).RenderControl(writer);
                string error;
                errors.TryGetValue(column, out error);
                writer.Write("</td><td>{0}</td></tr>", HttpUtility.HtmlEncode(error));
            }
            writer.Write("</table><div>{0}</div>{1} {2}</td></tr>", HttpUtility.HtmlEncode(rowError), Link("Update", "Update"), Link("Cancel", "Cancel"));
        }
    }
}

namespace DevExpress.Web.Data
{
    public class ASPxDataInitNewRowEventArgs : EventArgs
    {
        public ASPxDataInitNewRowEventArgs()
        {
            NewValues = new OrderedDictionary();
        }

        public OrderedDictionary NewValues { get; private set; }
    }

    public class ASPxDataInsertingEventArgs : EventArgs
    {
        public ASPxDataInsertingEventArgs(OrderedDictionary newValues)
        {
            NewValues = newValues;
        }

        public OrderedDictionary NewValues { get; private set; }
    }

    public class ASPxDataUpdatingEventArgs : EventArgs
    {
        public ASPxDataUpdatingEventArgs(OrderedDictionary keys, OrderedDictionary oldValues, OrderedDictionary newValues)
        {
            Keys = keys;
            OldValues = oldValues;
            NewValues = newValues;
        }

        public OrderedDictionary Keys { get; private set; }
        public OrderedDictionary OldValues { get; private set; }
        public OrderedDictionary NewValues { get; private set; }
    }

    public class ASPxDataValidationEventArgs : EventArgs
    {
        public ASPxDataValidationEventArgs(OrderedDictionary newValues)
        {
            NewValues = newValues;
            Errors = new Dictionary<GridViewColumn, string>();
        }

        public OrderedDictionary NewValues { get; private set; }
        public Dictionary<GridViewColumn, string> Errors { get; private set; }
        public string RowError { get; set; }
    }
}

namespace DevExpress.Web.ASPxGridView.Export
{
    /// <summary>Writes its grid's rows (the captions and values of the visible data columns) as an .xls file.</summary>
    public class ASPxGridViewExporter : Control
    {
        public string GridViewID { get; set; }

        public void WriteXlsToResponse(string fileName, bool saveAsFile)
        {
            ASPxGridView grid = (ASPxGridView)NamingContainer.FindControl(GridViewID);
            List<GridViewDataColumn> columns = grid.DataColumns.Where(column => column.Visible).ToList();
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet();
            IRow captions = sheet.CreateRow(0);
            for (int i = 0; i < columns.Count; i++)
                captions.CreateCell(i).SetCellValue(columns[i].Caption);
            for (int visibleIndex = 0; visibleIndex < grid.Rows.Count; visibleIndex++)
            {
                IRow row = sheet.CreateRow(visibleIndex + 1);
                for (int i = 0; i < columns.Count; i++)
                    row.CreateCell(i).SetCellValue(Convert.ToString(grid.GetRowValues(visibleIndex, columns[i].FieldName)));
            }
            MemoryStream stream = new MemoryStream();
            workbook.Write(stream);

            HttpResponse response = Page.Response;
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            response.AddHeader("Content-Disposition", string.Format("{0}; filename={1}", saveAsFile ? "attachment" : "inline", HttpUtility.UrlEncode(fileName + ".xls")));
            response.BinaryWrite(stream.ToArray());
            response.End();
        }
    }
}
