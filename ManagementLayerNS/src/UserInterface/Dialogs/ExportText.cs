/*
 * Lets the user choose which records and channels to export as text, which columns to include, a
 * reduction value and a delimiter, and edits the settings object passed in. The constructor fills
 * the record list with one "Scan n" entry per record and selects the saved delimiter. The Shown
 * handler then loads the stored flags and builds the channel list from the records. Switching
 * between selected and all records, or picking another scan, rebuilds that list from the data
 * source. Save copies every control back, turns the ticked entries into a nine-element channel
 * flag array, and also stores the delimiter in the QuickSet settings.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DataStore;
using RalvivoCommon;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.QuickSetSettings;
using ManagementLayerNS.UserInterface;

namespace ManagementLayerNS.UserInterface.Dialogs
{
  /// <summary>
  /// Edits the export settings held by mDataSource. They are loaded in the Shown handler and
  /// written back only by Save; Cancel leaves them untouched.
  /// </summary>
  public class ExportText : DialogBaseClass
  {
    /// <summary>
    /// Read for record and channel counts while building lists, and written to by Save.
    /// </summary>
    readonly RecordSLayoutI mDataSource;
    /// <summary>
    /// Preselected in the record combo, and saved by Save as the fallback when no scan is selected.
    /// </summary>
    readonly RecordIndex mCurrentRecord;

    private IContainer components;
    private CheckedListBox checkedListBox1;
    private Button allButton;
    private Button noneButton;
    private CheckBox commentsCheckBox;
    private RadioButton currentRadioButton;
    private RadioButton allRadioButton;
    private CheckBox timeCheckBox;
    private Button okButton;
    private Button cancelButton;
    private GroupBox groupBox1;
    private GroupBox groupBox2;
    private ComboBox RecordComboBox;
    private GroupBox Channels;
    private CheckBox headerCheckBox;
    private NumericUpDown ReductionUpDown1;
    private Label label1;
    private GroupBox groupBox3;
    private GroupBox groupBox4;
    private ComboBox delimitersComboBox;
    private Label Delimiters;

    public ExportText(RecordSLayoutI dataSource, RecordIndex currentRecord, System.Drawing.Icon myIcon)
    {
      // Must run first, since every later step touches controls it creates.
      InitializeComponent();
      SetupUI(DialogStyeE.FixedSingleE);
      Icon = myIcon;
      DialogResult = DialogResult.Cancel;
      mDataSource = dataSource;
      mCurrentRecord = currentRecord;
      int size = mDataSource.GetRecordCount;
      RecordComboBox.Items.Clear();
      // Stays -1 if currentRecord is outside 0..count-1. The combo is then left unselected, and
      // "Selected" mode shows no channels.
      int index = -1;
      for (int i = 0; i < size; i++)
      {
        // Combo index i stands for record i but is shown one-based, so index 0 reads "Scan 1".
        RecordComboBox.Items.Add("Scan " + (i + 1));
        if (currentRecord.Value == i)
        {
          index = i;
        }
      }
      if (index >= 0)
      {
        // This fires SelectedIndexChanged, which rebuilds the channel list already here.
        // allRadioButton is still checked from the designer at this point, so the list is the
        // all-records union.
        RecordComboBox.SelectedIndex = index;
      }
      UpdateDelimiters();
    }

    /// <summary>
    /// Returns 9 flags indexed by channel number, all false. Channel 0 is listed as "Channel: 1".
    /// </summary>
    private bool[] creatChannelList()
    {
      // Must match recordMax in UpdateChannelOptions, because Save indexes this array with list
      // values 1..9.
      short recordMax = 9;
      bool[] channelList = new bool[recordMax];
      for (int j = 0; j < recordMax; j++)
      {
        channelList[j] = false;
      }
      return channelList;
    }

    private void UpdateDelimiters()
    {
      delimitersComboBox.Items.Clear();
      delimitersComboBox.Items.Add("Tab");
      delimitersComboBox.Items.Add("Comma");
      delimitersComboBox.Items.Add("Point");
      // The items must stay in the DelimitersOption order (tab, comma, point), because the saved
      // mode is cast straight to an index.
      delimitersComboBox.SelectedIndex = 0;
      DelimitersOption mode = QuickSet_MenuSettings.Helper_DelimitersOption;
      // A stored mode outside 0..2 makes this assignment throw ArgumentOutOfRangeException.
      delimitersComboBox.SelectedIndex = (int)mode;
    }

    /// <summary>
    /// Any index other than 0 or 1, including -1 for no selection, yields ".".
    /// </summary>
    private string GetSelectedDelimiters()
    {
      if (delimitersComboBox.SelectedIndex == 0)
      {
        return "\t";
      }
      else if (delimitersComboBox.SelectedIndex == 1)
      {
        return ",";
      }
      else
      {
        return ".";
      }
    }

    /// <summary>
    /// Same index mapping as the parameterless overload, but also returns the option that Save
    /// writes to the QuickSet settings.
    /// </summary>
    private DelimitersOption GetSelectedDelimiters(out string delimit)
    {
      if (delimitersComboBox.SelectedIndex == 0)
      {
        delimit = "\t";
        return DelimitersOption.TabE;
      }
      else if (delimitersComboBox.SelectedIndex == 1)
      {
        delimit = ",";
        return DelimitersOption.CommaE;
      }
      else
      {
        delimit = ".";
        return DelimitersOption.PointE;
      }
    }

    /// <summary>
    /// Rebuilds the list as the union of channels used by the chosen record or by all records, with
    /// every entry checked. Earlier unticks are lost. For example, records using channels {0,2} and
    /// {2,5} list Channel 1, 3 and 6.
    /// </summary>
    private void UpdateChannelOptions()
    {
      short recordMax = 9;
      checkedListBox1.Items.Clear();
      bool[] channelList = creatChannelList();
      int indexBegin, indexEnd;
      if (currentRadioButton.Checked)
      {
        // The list was already cleared above, so this case leaves it empty after the assert.
        if (RecordComboBox.SelectedIndex < 0)
        {
          DebugAssertError.Assert0();
          return;
        }
        indexBegin = indexEnd = RecordComboBox.SelectedIndex;
      }
      else
      {
        indexBegin = 0;
        // With no records, indexEnd is -1 and the list stays empty.
        indexEnd = mDataSource.GetRecordCount - 1;
      }
      for (int j = indexBegin; j <= indexEnd; j++)
      {
        // Each record lists its own channel slots, and slot i is mapped to a channel number on the
        // next lookup.
        int size = mDataSource.GetChanneCountForRecord((RecordIndex)j);
        for (int i = 0; i < size; i++)
        {
          int channelI = mDataSource.GetRecordChannelIndexFor(new RecordIndex(j), i).Channel.Value;
          // Only channel numbers 0..8 fit the flag array.
          if ((channelI >= 0) && (channelI < recordMax))
          {
            channelList[channelI] = true;
          }
          else
          {
            // Returns before anything is added, so one bad channel leaves the list empty.
            DebugAssertError.Assert0();
            return;
          }
        }
      }
      // Entries come out in ascending channel order, whatever order the records list them in.
      for (int j = 0; j < recordMax; j++)
      {
        if (channelList[j])
        {
          // Stored one-based; okButton_Click subtracts 1 to get the channel index back.
          EDBoxItem comboBoxItem = new EDBoxItem("Channel", j + 1);
          checkedListBox1.Items.Add(comboBoxItem, true);
        }
      }
    }

    private void noneButton_Click(object sender, EventArgs e)
    {
      // Changes only the check marks, never which channels are listed.
      for (int i = 0; i < checkedListBox1.Items.Count; i++)
      {
        checkedListBox1.SetItemChecked(i, false);
      }
    }

    private void allButton_Click(object sender, EventArgs e)
    {
      for (int i = 0; i < checkedListBox1.Items.Count; i++)
      {
        checkedListBox1.SetItemChecked(i, true);
      }
    }

    /// <summary>
    /// Both radio buttons use this handler, so one switch rebuilds the list twice. A scan picked in
    /// the record list rebuilds it too.
    /// </summary>
    private void currentRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      // The scan combo is usable only in Selected mode, so All mode ignores its selection for the
      // list.
      RecordComboBox.Enabled = currentRadioButton.Checked;
      UpdateChannelOptions();
    }


    /// <summary>
    /// Setting currentRadioButton already rebuilds the list through CheckedChanged. The explicit
    /// call covers the case where the checked state does not change.
    /// </summary>
    private void ExportText_Shown(object sender, EventArgs e)
    {
      commentsCheckBox.Checked = mDataSource.CommentsChecked;
      timeCheckBox.Checked = mDataSource.TimeColumn;
      // Checking currentRadioButton unchecks allRadioButton, because both sit in groupBox1.
      // Setting it false relies on allRadioButton already being checked from the designer.
      currentRadioButton.Checked = !mDataSource.AllRecords;
      headerCheckBox.Checked = mDataSource.HeaderColumn;
      // The stored Reduction must lie within 1..1000, or NumericUpDown throws.
      ReductionUpDown1.Value = mDataSource.Reduction;
      UpdateChannelOptions();
    }

    private void okButton_Click(object sender, EventArgs e)
    {
      // okButton has no DialogResult of its own. When the form is shown with ShowDialog, setting
      // the form's DialogResult is what closes it.
      DialogResult = DialogResult.OK;
      mDataSource.CommentsChecked = commentsCheckBox.Checked;
      mDataSource.TimeColumn = timeCheckBox.Checked;
      mDataSource.AllRecords = !currentRadioButton.Checked;
      mDataSource.HeaderColumn = headerCheckBox.Checked;
      // Combo index 2 saves record 2. With no selection, the record the dialog was opened with is
      // kept.
      mDataSource.RecordIndexSelected = RecordComboBox.SelectedIndex >= 0 ? new RecordIndex(RecordComboBox.SelectedIndex) : mCurrentRecord;
      // Fits in short because the control's maximum is 1000.
      mDataSource.Reduction = Decimal.ToInt16(ReductionUpDown1.Value);
      // Starts all false, so channels not listed, or listed but unticked, are saved as false.
      bool[] channelLIst = creatChannelList();
      for (int i = 0; i < checkedListBox1.Items.Count; i++)
      {
        if (checkedListBox1.GetItemCheckState(i) == CheckState.Checked)
        {
          var item = (EDBoxItem)checkedListBox1.Items[i];
          // Turns the one-based list value back into an index. For example, "Channel: 3" sets
          // element 2.
          channelLIst[item.Value - 1] = true;
        }
      }
      mDataSource.ChannelArrary = channelLIst;
      DelimitersOption mode = GetSelectedDelimiters(out string delimit);
      // Also saved to the QuickSet settings, so the next dialog opens with this delimiter.
      QuickSet_MenuSettings.Helper_DelimitersOption = mode;
      mDataSource.Delimiters = delimit;
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
      // cancelButton is also the form's CancelButton and carries DialogResult.Cancel in the
      // designer, so Esc ends the same way.
      DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// InitializeComponent never assigns components, so it stays null and only the base disposal
    /// runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Wires both radio buttons and the scan combo to the same rebuild handler, and limits
    /// ReductionUpDown1 to 1..1000. The five items added to checkedListBox1 here are cleared by the
    /// first UpdateChannelOptions call.
    /// </summary>
    private void InitializeComponent()
    {
      checkedListBox1 = new CheckedListBox();
      allButton = new Button();
      noneButton = new Button();
      commentsCheckBox = new CheckBox();
      currentRadioButton = new RadioButton();
      allRadioButton = new RadioButton();
      timeCheckBox = new CheckBox();
      okButton = new Button();
      cancelButton = new Button();
      groupBox1 = new GroupBox();
      RecordComboBox = new ComboBox();
      groupBox2 = new GroupBox();
      headerCheckBox = new CheckBox();
      Channels = new GroupBox();
      ReductionUpDown1 = new NumericUpDown();
      label1 = new Label();
      groupBox3 = new GroupBox();
      groupBox4 = new GroupBox();
      delimitersComboBox = new ComboBox();
      Delimiters = new Label();
      groupBox1.SuspendLayout();
      groupBox2.SuspendLayout();
      Channels.SuspendLayout();
      ((ISupportInitialize)ReductionUpDown1).BeginInit();
      groupBox3.SuspendLayout();
      groupBox4.SuspendLayout();
      SuspendLayout();
      // checkedListBox1
      checkedListBox1.CheckOnClick = true;
      checkedListBox1.FormattingEnabled = true;
      checkedListBox1.Items.AddRange(new object[] { "y6", "y7", "y8", "y9", "y0" });
      checkedListBox1.Location = new Point(11, 19);
      checkedListBox1.Name = "checkedListBox1";
      checkedListBox1.Size = new Size(156, 124);
      checkedListBox1.TabIndex = 0;
      // allButton
      allButton.Location = new Point(11, 153);
      allButton.Name = "allButton";
      allButton.Size = new Size(75, 23);
      allButton.TabIndex = 3;
      allButton.Text = "All";
      allButton.UseVisualStyleBackColor = true;
      allButton.Click += allButton_Click;
      // noneButton
      noneButton.Location = new Point(92, 153);
      noneButton.Name = "noneButton";
      noneButton.Size = new Size(75, 23);
      noneButton.TabIndex = 4;
      noneButton.Text = "None";
      noneButton.UseVisualStyleBackColor = true;
      noneButton.Click += noneButton_Click;
      // commentsCheckBox
      commentsCheckBox.AutoSize = true;
      commentsCheckBox.Location = new Point(6, 19);
      commentsCheckBox.Name = "commentsCheckBox";
      commentsCheckBox.Size = new Size(75, 17);
      commentsCheckBox.TabIndex = 6;
      commentsCheckBox.Text = "Comments";
      commentsCheckBox.UseVisualStyleBackColor = true;
      // currentRadioButton
      currentRadioButton.AutoSize = true;
      currentRadioButton.Location = new Point(6, 19);
      currentRadioButton.Name = "currentRadioButton";
      currentRadioButton.Size = new Size(67, 17);
      currentRadioButton.TabIndex = 7;
      currentRadioButton.Text = "Selected";
      currentRadioButton.UseVisualStyleBackColor = true;
      currentRadioButton.CheckedChanged += currentRadioButton_CheckedChanged;
      // allRadioButton
      allRadioButton.AutoSize = true;
      allRadioButton.Checked = true;
      allRadioButton.Location = new Point(6, 42);
      allRadioButton.Name = "allRadioButton";
      allRadioButton.Size = new Size(36, 17);
      allRadioButton.TabIndex = 8;
      allRadioButton.TabStop = true;
      allRadioButton.Text = "All";
      allRadioButton.UseVisualStyleBackColor = true;
      allRadioButton.CheckedChanged += currentRadioButton_CheckedChanged;
      // timeCheckBox
      timeCheckBox.AutoSize = true;
      timeCheckBox.Location = new Point(6, 42);
      timeCheckBox.Name = "timeCheckBox";
      timeCheckBox.Size = new Size(49, 17);
      timeCheckBox.TabIndex = 9;
      timeCheckBox.Text = "Time";
      timeCheckBox.UseVisualStyleBackColor = true;
      // okButton
      okButton.Location = new Point(170, 326);
      okButton.Name = "okButton";
      okButton.Size = new Size(75, 23);
      okButton.TabIndex = 10;
      okButton.Text = "Save";
      okButton.UseVisualStyleBackColor = true;
      okButton.Click += okButton_Click;
      // cancelButton
      cancelButton.DialogResult = DialogResult.Cancel;
      cancelButton.Location = new Point(255, 326);
      cancelButton.Name = "cancelButton";
      cancelButton.Size = new Size(75, 23);
      cancelButton.TabIndex = 11;
      cancelButton.Text = "Cancel";
      cancelButton.UseVisualStyleBackColor = true;
      cancelButton.Click += cancelButton_Click;
      // groupBox1
      groupBox1.Controls.Add(RecordComboBox);
      groupBox1.Controls.Add(currentRadioButton);
      groupBox1.Controls.Add(allRadioButton);
      groupBox1.Location = new Point(10, 10);
      groupBox1.Name = "groupBox1";
      groupBox1.Size = new Size(320, 80);
      groupBox1.TabIndex = 12;
      groupBox1.TabStop = false;
      groupBox1.Text = "Records";
      // RecordComboBox
      RecordComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      RecordComboBox.FormattingEnabled = true;
      RecordComboBox.Location = new Point(79, 18);
      RecordComboBox.Name = "RecordComboBox";
      RecordComboBox.Size = new Size(121, 21);
      RecordComboBox.TabIndex = 14;
      RecordComboBox.SelectedIndexChanged += currentRadioButton_CheckedChanged;
      // groupBox2
      groupBox2.Controls.Add(headerCheckBox);
      groupBox2.Controls.Add(timeCheckBox);
      groupBox2.Controls.Add(commentsCheckBox);
      groupBox2.Location = new Point(210, 98);
      groupBox2.Name = "groupBox2";
      groupBox2.Size = new Size(120, 143);
      groupBox2.TabIndex = 13;
      groupBox2.TabStop = false;
      groupBox2.Text = "Columns";
      // headerCheckBox
      headerCheckBox.AutoSize = true;
      headerCheckBox.Location = new Point(6, 65);
      headerCheckBox.Name = "headerCheckBox";
      headerCheckBox.Size = new Size(61, 17);
      headerCheckBox.TabIndex = 10;
      headerCheckBox.Text = "Header";
      headerCheckBox.UseVisualStyleBackColor = true;
      // Channels
      Channels.Controls.Add(checkedListBox1);
      Channels.Controls.Add(allButton);
      Channels.Controls.Add(noneButton);
      Channels.Location = new Point(10, 98);
      Channels.Name = "Channels";
      Channels.Size = new Size(190, 197);
      Channels.TabIndex = 14;
      Channels.TabStop = false;
      Channels.Text = "Channels";
      // ReductionUpDown1
      ReductionUpDown1.Location = new Point(65, 17);
      ReductionUpDown1.Maximum = 1000M;
      ReductionUpDown1.Minimum = 1M;
      ReductionUpDown1.Name = "ReductionUpDown1";
      ReductionUpDown1.Size = new Size(47, 20);
      ReductionUpDown1.TabIndex = 15;
      ReductionUpDown1.TextAlign = HorizontalAlignment.Right;
      ReductionUpDown1.Value = 1M;
      // label1
      label1.AutoSize = true;
      label1.Location = new Point(6, 19);
      label1.Name = "label1";
      label1.Size = new Size(59, 13);
      label1.TabIndex = 16;
      label1.Text = "Reduction:";
      // groupBox3
      groupBox3.Controls.Add(label1);
      groupBox3.Controls.Add(ReductionUpDown1);
      groupBox3.Location = new Point(212, 246);
      groupBox3.Name = "groupBox3";
      groupBox3.Size = new Size(118, 49);
      groupBox3.TabIndex = 17;
      groupBox3.TabStop = false;
      // groupBox4
      groupBox4.Controls.Add(delimitersComboBox);
      groupBox4.Controls.Add(Delimiters);
      groupBox4.Location = new Point(10, 301);
      groupBox4.Name = "groupBox4";
      groupBox4.Size = new Size(154, 49);
      groupBox4.TabIndex = 18;
      groupBox4.TabStop = false;
      // delimitersComboBox
      delimitersComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      delimitersComboBox.FormattingEnabled = true;
      delimitersComboBox.Location = new Point(61, 16);
      delimitersComboBox.Name = "delimitersComboBox";
      delimitersComboBox.Size = new Size(87, 21);
      delimitersComboBox.TabIndex = 17;
      // Delimiters
      Delimiters.AutoSize = true;
      Delimiters.Location = new Point(6, 19);
      Delimiters.Name = "Delimiters";
      Delimiters.Size = new Size(55, 13);
      Delimiters.TabIndex = 16;
      Delimiters.Text = "Delimiters:";
      // ExportText
      AcceptButton = okButton;
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = cancelButton;
      ClientSize = new Size(344, 361);
      Controls.Add(groupBox4);
      Controls.Add(groupBox3);
      Controls.Add(Channels);
      Controls.Add(groupBox2);
      Controls.Add(groupBox1);
      Controls.Add(cancelButton);
      Controls.Add(okButton);
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "ExportText";
      Text = "Export text";
      Shown += ExportText_Shown;
      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      groupBox2.ResumeLayout(false);
      groupBox2.PerformLayout();
      Channels.ResumeLayout(false);
      ((ISupportInitialize)ReductionUpDown1).EndInit();
      groupBox3.ResumeLayout(false);
      groupBox3.PerformLayout();
      groupBox4.ResumeLayout(false);
      groupBox4.PerformLayout();
      ResumeLayout(false);
    }
  }

  /// <summary>
  /// CheckedListBox entry pairing a label with a number. The list shows ToString().
  /// </summary>
  public class EDBoxItem
  {
    /// <summary>
    /// The number shown after the name. The dialog stores one-based channel numbers here.
    /// </summary>
    private int val;

    private string name;

    public int Value
    {
      get
      {
        return val;
      }
      set
      {
        val = value;
      }
    }

    /// <summary>
    /// Always true, and it has no setter, even though Value and Name can both be set.
    /// </summary>
    public bool IsReadOnly
    {
      get
      {
        return true;
      }
    }

    public string Name
    {
      get
      {
        return name;
      }
      set
      {
        name = value;
      }
    }

    /// <summary>
    /// Leaves name null and val 0, so ToString shows no number.
    /// </summary>
    public EDBoxItem() { }

    /// <summary>
    /// The export dialog passes "Channel" and a value from 1 to 9.
    /// </summary>
    public EDBoxItem(string name, int val)
    {
      this.name = name;
      this.val = val;
    }

    /// <summary>
    /// Name "Channel" with 3 gives "Channel: 3". A value of 0 or less shows the name alone.
    /// </summary>
    public override string ToString()
    {
      if (val > 0)
      {
        return string.Format("{0}: {1}", name, val);
      }
      else
      {
        return string.Format("{0}", name);
      }
    }
  }
}
