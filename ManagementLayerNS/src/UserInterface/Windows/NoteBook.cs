/*
 * Fills a resizable four-column list with every comment the data store holds, in the order
 * GetAllComments returns them. The list is filled once, when the window is built, so comments
 * changed later appear only in a new window.
 */
using System.Globalization;
using System.Windows.Forms;
using DataStore;

namespace ManagementLayerNS.UserInterface.Windows
{
    /// <summary>
    /// Lists the comments of a data store: the scan, the start and end of the commented
    /// selection in seconds, and the text.
    /// </summary>
    public class NoteBook : DialogBaseClass
    {
        private readonly ListView CommentsListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public NoteBook(EntryDataStoreI dataStore)
        {
            SetupUI(DialogStyeE.SizableE);
            Text = "Notebook";
            ClientSize = new System.Drawing.Size(480, 300);
            CommentsListView.Columns.Add("Scan", 50);
            CommentsListView.Columns.Add("Start (s)", 80);
            CommentsListView.Columns.Add("End (s)", 80);
            CommentsListView.Columns.Add("Comment", 250);
            Controls.Add(CommentsListView);

            foreach (var comment in dataStore.CommentsSettingsList.GetAllComments())
            {
                // RecordIndex is zero-based and is shown plus one, so index 0 appears as scan 1.
                // Times keep at most four decimals: 1.23456 s shows as 1.2346, and 2 s as 2.
                CommentsListView.Items.Add(new ListViewItem(new[]
                {
                    (comment.RecordIndex.Value + 1).ToString(CultureInfo.CurrentCulture),
                    comment.StartPoint.Seconds.ToString("0.####", CultureInfo.CurrentCulture),
                    comment.EndPoint.Seconds.ToString("0.####", CultureInfo.CurrentCulture),
                    comment.Comment
                }));
            }
        }
    }
}
