/*
 * Debug viewer of the settings objects in ObjectFactoryBank: the list on the left is filled once,
 * when the form is built, and picking an entry fills the table with that object's setting names
 * and values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace InterfaceFactoryNS.QuickSetSettings.Forms
{
    /// <summary>
    /// Settings viewer: lists the settings objects held by ObjectFactoryBank and shows the
    /// key/value list of the one picked.
    /// </summary>
    public class QuickSetBrowserForm : Form
    {
        private readonly ListBox mObjectsListBox = new ListBox { Dock = DockStyle.Left, Width = 220 };
        private readonly ListView mSettingsListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public QuickSetBrowserForm()
        {
            Text = "Settings Viewer";
            ClientSize = new System.Drawing.Size(640, 400);
            mSettingsListView.Columns.Add("Setting", 220);
            mSettingsListView.Columns.Add("Value", 180);
            Controls.Add(mSettingsListView);
            Controls.Add(mObjectsListBox);
            // Items are key/value pairs, and showing their Key gives the type name plus id built
            // below.
            mObjectsListBox.DisplayMember = "Key";
            mObjectsListBox.SelectedIndexChanged += ObjectsListBox_SelectedIndexChanged;
            // Objects added to the bank after this point are not listed.
            foreach (var entry in ObjectFactoryBank.Instance.GetDictionary.ToList())
            {
                // The id is decoded from the bank key, and the GUID part is discarded.
                ObjectFactoryBank.GetOrigianlGuidAndId(entry.Key, out _, out int id);
                mObjectsListBox.Items.Add(new KeyValuePair<string, IQuickSetBaseInterface>(entry.Value.GetType().Name + " " + id, entry.Value));
            }
        }

        private void ObjectsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            mSettingsListView.Items.Clear();
            // With nothing selected, the table is left empty.
            if (!(mObjectsListBox.SelectedItem is KeyValuePair<string, IQuickSetBaseInterface> entry))
                return;
            foreach (var setting in entry.Value.GetAllSettingsForDebugging())
                mSettingsListView.Items.Add(new ListViewItem(new[] { setting.Key, setting.Value }));
        }
    }
}
