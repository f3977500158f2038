/*
 * Holds one post's title, table name, column, row inDate and text content.
 */
using UnityEngine;

public class PostItem
{
    public string Title { get; set; }
    public string TableName { get; set; }
    public string Column { get; set; }
    public string RowInDate { get; set; }
    public string Content = string.Empty;
}
