/*
 * Cell template for a DevExpress grid that shows a column's value as plain text in a single-line
 * div, clipped with an ellipsis. SetStyle applies the same three styles to an ordinary table cell.
 * PatchUserTableColumns renames or hides columns whose field name ends in "User" plus one
 * character, using the global user table info list.
 */
namespace PrireZa.Web.Base.UI.Templates
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using DevExpress.Web.ASPxGridView;
    using ValviVik.PrireZa.Data.Util;

    public class GridViewTemplate : ITemplate
    {
        /// <summary>
        /// Write-only; it must be set before the grid instantiates the template, or the row value
        /// lookup uses a null field name.
        /// </summary>
        string _columnFieldName;
    
        public string ColumnFieldName
        {
            set { _columnFieldName = value; }
        }

        void ITemplate.InstantiateIn(Control container)
        {
            // The cast throws InvalidCastException if the template is used anywhere other than a
            // grid data item.
            GridViewDataItemTemplateContainer gridContainer = (GridViewDataItemTemplateContainer)container;
            HtmlGenericControl content = new HtmlGenericControl();

            content.TagName = "div";
            content.Style["text-overflow"] = "ellipsis";
            content.Style["overflow"] = "hidden";
            content.Style["white-space"] = "nowrap";

            // The value is looked up by row index and field name; a null value leaves the div
            // empty.
            object cellValue = gridContainer.Grid.GetRowValues(gridContainer.ItemIndex, _columnFieldName);
            if (cellValue != null)
                content.InnerText = (cellValue.ToString());

            container.Controls.Add(content);
        }

        public static void SetStyle(System.Web.UI.WebControls.TableCell cell)
        {
            cell.Style[HtmlTextWriterStyle.TextOverflow] = "ellipsis";
            cell.Style[HtmlTextWriterStyle.Overflow] = "hidden";
            cell.Style[HtmlTextWriterStyle.WhiteSpace] = "nowrap";
        }

        public static void PatchUserTableColumns(DevExpress.Web.ASPxGridView.GridViewDataColumn gridViewDataColumn)
        {
            // check for suffix: "UserN"
            // extract number: N
            // correct for array: N-1 
            // modify column caption

            int index = gridViewDataColumn.FieldName.Length - ("User".Length + 1);
            // Example: "CostUser3" has length 9, so index is 9 − 5 = 4, which is where "User" must
            // begin for exactly one character to follow it.
            if (index >= 0)
            {
                // IndexOf returns the first "User" at or after index; requiring it to sit exactly
                // at index confirms the suffix.
                int userIndex = gridViewDataColumn.FieldName.IndexOf("User", index);
                if (userIndex == index)
                {
                    // Only the last character is parsed, so the user table number is a single
                    // digit.
                    int userTableIndex = Convert.ToInt32(gridViewDataColumn.FieldName.Substring(gridViewDataColumn.FieldName.Length - 1));
                    // User numbers start at 1 and the list starts at 0, so "User3" reads entry 2.
                    UserTableInfo info = UserTableInfoList.GlobalList[userTableIndex - 1];

                    if (info.IsUsed())
                    {
                        gridViewDataColumn.Caption = info.Name;
                    }
                    else
                    {
                        // Columns for unused user tables keep a generic caption and are hidden.
                        gridViewDataColumn.Caption = "User" + userTableIndex.ToString();
                        gridViewDataColumn.Visible = false;
                    }
                }
            }
        }
    }
}
