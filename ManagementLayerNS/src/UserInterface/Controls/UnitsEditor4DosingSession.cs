/*
 * Dialog for editing a list of unit names and picking one. After every add or remove,
 * RegenerateData rebuilds the grid by binding a one-column table built in list order, so a grid
 * row index matches the list index. OK stores the current cell's text in SelectedUnits and closes
 * with OK, or with Cancel when no cell is current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;


namespace ManagementLayerNS.UserInterface.Controls
{
    public partial class UnitsEditor : Form
    {
        /// <summary>
        /// Holds the list passed to the constructor, not a copy, so adds and removes here change
        /// the caller's list even when the dialog is cancelled.
        /// </summary>
        public List<string> UnitsList { get; set; }
        public string SelectedUnits { get; private set; }


        public UnitsEditor(List<string> unitsList)
        {
            // Cancel is the default result, so closing the window any way other than OK reports
            // Cancel.
            DialogResult = DialogResult.Cancel;
            InitializeComponent();
            Icon = Properties.Resources.CloverIcon;

            UnitsList = unitsList;

            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridView1.MultiSelect = false;
            dataGridView1.ReadOnly = true;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

            RegenerateData();
        }

        public DataTable GetResultsTable()
        {
            DataTable dataTable = new DataTable();

            dataTable.Columns.Add("Units");

            foreach (string units in UnitsList)
            {
                dataTable.Rows.Add(units);
            }

            return dataTable;
        }

        private void RegenerateData()
        {
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridView1.MultiSelect = false;
            dataGridView1.ReadOnly = true;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                column.FillWeight = 100.0f;
            }
            dataGridView1.DataSource = GetResultsTable();

            dataGridView1.Refresh();

            // Called directly so the minus button's enabled state matches the freshly bound rows.
            dataGridView1_SelectionChanged(this, null);
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }

        private void MinButton_Click(object sender, EventArgs e)
        {
            int selectedIndex = dataGridView1.CurrentCell.RowIndex;

            if (dataGridView1.CurrentCell.RowIndex >= 0)
            {
                // The current row index is also the index in UnitsList, because the table is built
                // in list order.
                UnitsList.RemoveAt(dataGridView1.CurrentCell.RowIndex);
            }
            RegenerateData();
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridView1.CurrentCell != null && dataGridView1.CurrentCell.RowIndex >= 0)
            {
                MinButton.Enabled = true;
            }
            else
            {
                MinButton.Enabled = false;
            }
        }

        private void PlusButton_Click(object sender, EventArgs e)
        {
            // Empty text is ignored. Duplicates are allowed, and the text box is not cleared, so a
            // second click adds the same text again.
            if (textBox1.Text.Any())
            {
                string newUnit = textBox1.Text;
                UnitsList.Add(newUnit);
            }
            RegenerateData();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (dataGridView1.CurrentCell == null)
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                DialogResult = DialogResult.OK;
                // The grid has a single string column, so the current cell holds the unit name.
                SelectedUnits = dataGridView1.CurrentCell.Value as string;
            }
            Close();
        }

        private void Cancel2Button_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
