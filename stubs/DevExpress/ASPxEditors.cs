// Stand-in for DevExpress's ASP.NET editors and page control (v13 API), which no registry serves:
// a small working replacement written from what ECR_StoreNoSetup's code-behind and markup use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
}

namespace DevExpress.Web
{
    static class DataSources
    {
        /// <summary>The view of the data source control with that ID, looked up through the naming containers.</summary>
        internal static DataSourceView View(Control from, string id)
        {
            for (Control container = from.NamingContainer; ; container = container.NamingContainer)
            {
                IDataSource source = container.FindControl(id) as IDataSource;
                if (source != null)
                    return source.GetView("");
            }
        }

        internal static IEnumerable Select(Control from, string id)
        {
            IEnumerable rows = null;
            View(from, id).Select(DataSourceSelectArguments.Empty, data => rows = data);
            return rows;
        }
    }
}

namespace DevExpress.Web.ASPxTabControl
{
    /// <summary>Holds the page's content as its child controls.</summary>
    public class ASPxPageControl : Control
    {
        public int ActiveTabIndex { get; set; }
    }
}

namespace DevExpress.Web.ASPxEditors
{
    public class ASPxEditBase : WebControl
    {
        public bool ReadOnly { get; set; }
    }

    public class ASPxLabel : ASPxEditBase
    {
        public string Text
        {
            get { return (string)ViewState["Text"] ?? ""; }
            set { ViewState["Text"] = value; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.WriteEncodedText(Text);
        }
    }

    /// <summary>A text input that posts its text back.</summary>
    public class ASPxTextBox : ASPxEditBase, IPostBackDataHandler
    {
        public string Text { get; set; }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Input; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            if (ReadOnly)
                writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            Text = postCollection[postDataKey];
            // Returning false means no change event follows, unlike DevExpress's ASPxTextBox,
            // which raises TextChanged when the posted text differs.
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }

    public class ListEditItem
    {
        public ListEditItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; private set; }
        public object Value { get; private set; }
    }

    /// <summary>A select whose items come from its DataSourceID; it posts the chosen item's value back.</summary>
    public class ASPxComboBox : ASPxEditBase, IPostBackDataHandler
    {
        List<ListEditItem> items;

        public string DataSourceID { get; set; }
        public string TextField { get; set; }
        public string ValueField { get; set; }
        public object Value { get; set; }

        public List<ListEditItem> Items
        {
            get
            {
                if (items == null)
                {
                    items = new List<ListEditItem>();
                    foreach (object row in DataSources.Select(this, DataSourceID))
                        items.Add(new ListEditItem(Convert.ToString(DataBinder.GetPropertyValue(row, TextField)), DataBinder.GetPropertyValue(row, ValueField)));
                }
                return items;
            }
        }

        public int SelectedIndex
        {
            get { return Items.FindIndex(item => Convert.ToString(item.Value) == Convert.ToString(Value)); }
            set { Value = value < 0 ? null : Items[value].Value; }
        }

        public ListEditItem SelectedItem
        {
            get { return SelectedIndex < 0 ? null : Items[SelectedIndex]; }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Select; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            // ReadOnly is not rendered on the select, so the choice can still be changed, while
            // DevExpress's ASPxComboBox honours ReadOnly.
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, Convert.ToString(Items[i].Value));
                if (i == SelectedIndex)
                    writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(Items[i].Text);
                writer.RenderEndTag();
            }
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            // The posted value is kept as a string, while DevExpress converts it to the combo
            // box's ValueType. No SelectedIndexChanged or ValueChanged follows, unlike DevExpress.
            Value = postCollection[postDataKey];
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }
}
