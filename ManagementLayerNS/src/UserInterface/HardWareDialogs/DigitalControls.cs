/*
 * Shows the device's digital outputs as an editable check-box grid and its digital inputs as a
 * read-only grid. The constructor reads the current output and input bit states from the digital
 * interface, then builds both grids from them. Ticking an output box updates the shared
 * mCurrentOutPutState, sends the whole state to the hardware and repaints the output grid. The
 * UpdatingGrideOutPut flag keeps those repaints from being treated as user edits. The input grid
 * is refreshed from fresh hardware reads by the Read button or by a toggled timer, and the timer
 * is stopped when the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;

namespace ManagementLayerNS.UserInterface.HardWareDialogs
{
    public class DigitalControls : Form
    {
        #region Constructor

        public DigitalControls(IECorder ieCorder)
        {
            // each interface has all it's required dependencies injected via it's constructor
            _mIeCorder = ieCorder;
            mDigitalInterfaceI = _mIeCorder.HardWareSelector.GetDeviceInterface().DigitalInterface;
            // The state objects are read before InitializeComponent runs, but the grids are filled
            // only after it, because the grid controls do not exist until then.
            if (_mIeCorder != null && _mIeCorder.HardWareSelector != null)
            {
                // get the feedback from the hardware on the states of the 
                // output and input settings..the arrays are if the GUI goes out of sychn with 
                // what the were last sent
                mCurrentOutPutState = mDigitalInterfaceI.DigitalOutPut_CurrentState();
                mCurrentinPutState = mDigitalInterfaceI.DigitalInPut_GetCurrentValue();
            }
            InitializeComponent();
            // Passing true builds the rows. Later calls pass false and only recolour and re-tick
            // the rows that already exist.
            SetUpGrideOutPut(mCurrentOutPutState, true);
            SetUpGrideIntPut(mCurrentinPutState, true);
        }

        readonly Color OnColor=Color.LightGreen;
        readonly Color OffColor=Color.LightPink;

        /// <summary>
        /// In setup mode the row count is data.ActiveBits, so 8 active bits give 8 rows numbered
        /// "1" to "8". In update mode the existing RowCount is reused and no rows are added.
        /// </summary>
        void SetUpGrideOutPut(BitsClass data, bool setup)
        {
            // Setting boolcell.Value below raises CellValueChanged. While this flag is true, that
            // handler ignores the change instead of writing it back to the hardware.
            UpdatingGrideOutPut = true;
            int count = 0;
            if (setup)
            {
                dataGridViewOutPut.Rows.Clear();
                count = data.ActiveBits;
            }
            else
            {
                count = dataGridViewOutPut.RowCount;
            }


            for (int x = 0; x < count; x++)
            {
                // set up the rows if we are forced to...otherwise just update the states
                if (setup) dataGridViewOutPut.Rows.Add();
                DataGridViewRow row = dataGridViewOutPut.Rows[x];
                // The cell positions follow the column order set in InitializeComponent: Index is
                // column 0 and the OutPut check box is column 1.
                DataGridViewCheckBoxCell boolcell = row.Cells[1] as DataGridViewCheckBoxCell;
                DataGridViewTextBoxCell indexcell = row.Cells[0] as DataGridViewTextBoxCell;

                indexcell.Value = (x + 1).ToString();  // just do the index to ensure write sequence
                // Row x shows bit FlipIndex(x), not bit x. The change handler uses the same
                // mapping when it writes a row back, so a row reads and sets the same bit.
                var OnOff = data.GetBit(data.FlipIndex(x));
                if (OnOff)
                {
                    // on
                    indexcell.Style.BackColor = OnColor;
                    boolcell.Style.BackColor = OnColor;
                }
                else
                {
                    indexcell.Style.BackColor = OffColor;
                    boolcell.Style.BackColor = OffColor;
                }
                boolcell.Value = OnOff;

            }

            UpdatingGrideOutPut = false;
        }

        private readonly IECorder _mIeCorder;
        private readonly BitsClass mCurrentOutPutState;
        private BitsClass mCurrentinPutState;
        private readonly DigitalInterfaceI mDigitalInterfaceI;
        bool UpdatingGrideOutPut;
        private IContainer components;
        private DataGridView dataGridViewOutPut;
        private DataGridViewTextBoxColumn Index;
        private DataGridViewCheckBoxColumn OutPut;
        private DataGridView dataGridViewInput;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn PinType;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private Button ReadButton;
        private Timer timer1;
        private Button TimerStart;
        #endregion


        private void dataGridViewOutPut_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // commit the movement from mouse down so grid rows colour the same
            if (dataGridViewOutPut.IsCurrentCellDirty) dataGridViewOutPut.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Acts only on user edits to the state column. It turns the new tick into one bit of
        /// mCurrentOutPutState, sends the complete state object to the hardware, then repaints the
        /// grid so the row colours match.
        /// </summary>
        private void dataGridViewOutPut_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // try the on off column on changing row...this will happen when you select the check box
            // as well as  selecting the by clicking elsewhere and create a unclicked state
            if (e.ColumnIndex == 1 && e.RowIndex >= 0)
            {
                // Skips changes made by SetUpGrideOutPut itself. Without this check, every repaint
                // would trigger another hardware write.
                if (!UpdatingGrideOutPut)
                {
                    DataGridViewCheckBoxCell checkcell = 
                        dataGridViewOutPut[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
                    if (checkcell != null)
                    {
                        if (checkcell.Value != null)
                        {
                            bool onoff = (bool)checkcell.Value;
                            mCurrentOutPutState.SetBit(mCurrentOutPutState.FlipIndex(e.RowIndex), onoff);
                            this.mDigitalInterfaceI.DigitalOutPut_SetBitState(this.mCurrentOutPutState);
                            // Setup is false here, so the existing rows are only recoloured and
                            // the grid keeps its row count.
                            SetUpGrideOutPut(mCurrentOutPutState, false);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// A check-box edit only counts as a value change once it is committed. Ending the edit on
        /// mouse-up makes CellValueChanged fire straight away, rather than when the cell loses
        /// focus.
        /// </summary>
        private void dataGridViewOutPut_MouseUp(object sender, MouseEventArgs e)
        {
            // in process of editing
            dataGridViewOutPut.EndEdit();
        }

        /// <summary>
        /// Columns are index 0, pin type 1 and state 2. Input row x maps straight to bit x, with no
        /// index flip.
        /// </summary>
        void SetUpGrideIntPut(BitsClass data, bool setup)
        {
            DigitalInputStatus statusdata = null;
            int count = 0;
            // In setup mode the pin configuration is also read once. When HardWareSelector is
            // null, the update branch runs instead and uses the current RowCount, which is zero on
            // a fresh grid, so no rows are shown.
            if (setup && _mIeCorder.HardWareSelector!=null)
            {
                dataGridViewInput.Rows.Clear();
                count = data.ActiveBits;
                statusdata = this.mDigitalInterfaceI.DigitalInPut_GetCurrentConfiguration();
            }
            else
            {
                count = dataGridViewInput.RowCount;
            }


            for (int x = 0; x < count; x++)
            {
                // set up the rows if we are forced to...otherwise just update the states
                if (setup) dataGridViewInput.Rows.Add();
                DataGridViewRow row = dataGridViewInput.Rows[x];
                DataGridViewCheckBoxCell OnStatecell = row.Cells[2] as DataGridViewCheckBoxCell;
                DataGridViewTextBoxCell indexcell = row.Cells[0] as DataGridViewTextBoxCell;
                DataGridViewTextBoxCell pincell = row.Cells[1] as DataGridViewTextBoxCell;

                indexcell.Value = (x + 1).ToString();  // just do the index to ensure write sequence
                var OnOff = data.GetBit(x);
                if (OnOff)
                {
                    // on
                    indexcell.Style.BackColor = OnColor;
                    OnStatecell.Style.BackColor = OnColor;
                }
                else
                {
                    indexcell.Style.BackColor = OffColor;
                    OnStatecell.Style.BackColor = OffColor;
                }
                OnStatecell.Value = OnOff;

                // The pin type column is filled only during setup. Later refreshes leave the text
                // that is already there.
                if (setup && statusdata != null)
                {
                    // PinType is indexed by the same x as the bit, one entry per row.
                    pincell.Value = statusdata.PinType[x].ToString();
                }

            }
        }

        private void ReadButton_Click(object sender, EventArgs e)
        {
            // Every press re-reads the hardware and replaces the stored input state before
            // repainting.
            this.mCurrentinPutState = this.mDigitalInterfaceI.DigitalInPut_GetCurrentValue();
            SetUpGrideIntPut(mCurrentinPutState, false);
        }

        private void TimerStart_Click(object sender, EventArgs e)
        {
            // Each click toggles polling on or off and sets the button caption to the action the
            // next click will take.
            timer1.Enabled = !timer1.Enabled;
            TimerStart.Text = (timer1.Enabled) ? "Stop" : "Start"; 
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Each tick re-reads the inputs from the hardware, as the Read button does. The
            // timer's Interval is never set, so the WinForms default applies.
            this.mCurrentinPutState = this.mDigitalInterfaceI.DigitalInPut_GetCurrentValue();
            SetUpGrideIntPut(mCurrentinPutState, false);

        }

        private void DigitalControls_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stopping the timer here means no tick can reach the hardware or the grid once the
            // form is closing.
            timer1.Enabled = false;
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.dataGridViewOutPut = new DataGridView();
            this.Index = new DataGridViewTextBoxColumn();
            this.OutPut = new DataGridViewCheckBoxColumn();
            this.dataGridViewInput = new DataGridView();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.PinType = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            this.ReadButton = new Button();
            this.timer1 = new Timer(this.components);
            this.TimerStart = new Button();
            ((ISupportInitialize)(this.dataGridViewOutPut)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewInput)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewOutPut
            // 
            this.dataGridViewOutPut.AllowUserToAddRows = false;
            this.dataGridViewOutPut.AllowUserToDeleteRows = false;
            this.dataGridViewOutPut.AllowUserToResizeColumns = false;
            this.dataGridViewOutPut.AllowUserToResizeRows = false;
            this.dataGridViewOutPut.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewOutPut.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewOutPut.Columns.AddRange(new DataGridViewColumn[] {
            this.Index,
            this.OutPut});
            this.dataGridViewOutPut.Location = new Point(12, 12);
            this.dataGridViewOutPut.MultiSelect = false;
            this.dataGridViewOutPut.Name = "dataGridViewOutPut";
            this.dataGridViewOutPut.RowHeadersVisible = false;
            this.dataGridViewOutPut.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dataGridViewOutPut.Size = new Size(116, 390);
            this.dataGridViewOutPut.TabIndex = 4;
            this.dataGridViewOutPut.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewOutPut_CellValueChanged);
            this.dataGridViewOutPut.MouseUp += new MouseEventHandler(this.dataGridViewOutPut_MouseUp);
            // 
            // Index
            // 
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = Color.Transparent;
            dataGridViewCellStyle1.SelectionForeColor = Color.Black;
            this.Index.DefaultCellStyle = dataGridViewCellStyle1;
            this.Index.HeaderText = "Index";
            this.Index.Name = "Index";
            // 
            // OutPut
            // 
            this.OutPut.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.ForeColor = Color.Black;
            dataGridViewCellStyle2.NullValue = false;
            dataGridViewCellStyle2.SelectionBackColor = Color.Transparent;
            dataGridViewCellStyle2.SelectionForeColor = Color.Black;
            this.OutPut.DefaultCellStyle = dataGridViewCellStyle2;
            this.OutPut.HeaderText = "State";
            this.OutPut.Name = "OutPut";
            this.OutPut.Resizable = DataGridViewTriState.True;
            this.OutPut.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewInput
            // 
            this.dataGridViewInput.AllowUserToAddRows = false;
            this.dataGridViewInput.AllowUserToDeleteRows = false;
            this.dataGridViewInput.AllowUserToResizeColumns = false;
            this.dataGridViewInput.AllowUserToResizeRows = false;
            this.dataGridViewInput.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewInput.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewInput.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.PinType,
            this.dataGridViewCheckBoxColumn1});
            this.dataGridViewInput.Location = new Point(228, 12);
            this.dataGridViewInput.MultiSelect = false;
            this.dataGridViewInput.Name = "dataGridViewInput";
            this.dataGridViewInput.RowHeadersVisible = false;
            this.dataGridViewInput.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dataGridViewInput.Size = new Size(194, 390);
            this.dataGridViewInput.TabIndex = 5;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle3.ForeColor = Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = Color.Transparent;
            dataGridViewCellStyle3.SelectionForeColor = Color.Black;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTextBoxColumn1.HeaderText = "Index";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // PinType
            // 
            this.PinType.HeaderText = "PinType";
            this.PinType.Name = "PinType";
            this.PinType.ReadOnly = true;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.ForeColor = Color.Black;
            dataGridViewCellStyle4.NullValue = false;
            dataGridViewCellStyle4.SelectionBackColor = Color.Transparent;
            dataGridViewCellStyle4.SelectionForeColor = Color.Black;
            this.dataGridViewCheckBoxColumn1.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewCheckBoxColumn1.HeaderText = "State";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn1.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // ReadButton
            // 
            this.ReadButton.Location = new Point(428, 12);
            this.ReadButton.Name = "ReadButton";
            this.ReadButton.Size = new Size(75, 23);
            this.ReadButton.TabIndex = 6;
            this.ReadButton.Text = "Read";
            this.ReadButton.UseVisualStyleBackColor = true;
            this.ReadButton.Click += new EventHandler(this.ReadButton_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // TimerStart
            // 
            this.TimerStart.Location = new Point(428, 67);
            this.TimerStart.Name = "TimerStart";
            this.TimerStart.Size = new Size(75, 23);
            this.TimerStart.TabIndex = 7;
            this.TimerStart.Text = "Start";
            this.TimerStart.UseVisualStyleBackColor = true;
            this.TimerStart.Click += new EventHandler(this.TimerStart_Click);
            // 
            // DigitalControls
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(614, 414);
            this.Controls.Add(this.TimerStart);
            this.Controls.Add(this.ReadButton);
            this.Controls.Add(this.dataGridViewInput);
            this.Controls.Add(this.dataGridViewOutPut);
            this.Name = "DigitalControls";
            this.Text = "DigitalControls";
            this.FormClosing += new FormClosingEventHandler(this.DigitalControls_FormClosing);
            ((ISupportInitialize)(this.dataGridViewOutPut)).EndInit();
            ((ISupportInitialize)(this.dataGridViewInput)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
