using System;
using System.Windows.Forms;
using System.Drawing;
using ManagementLayerNS.UserInterface.Controls;
using ManagementLayerNS.Channel_Management;
using ManagementLayerNS.UserInterface.ChannelPannel;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using RalvivoCommon;
using ralviVoUsbEngine.Device;





namespace ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier
{
  public partial class Potentiostat_InputAmplifier : InputAmplifierBase
  {
    private System.ComponentModel.IContainer components = null;
    private ManagementLayerNS.UserInterface.ChannelPannel.SimpleChannelPannel simpleChannelPannel1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label ScaleLabel;
    private System.Windows.Forms.Button CompressionRateDownButton;
    private System.Windows.Forms.Button CompressionRateUpButton;
    private System.Windows.Forms.Button StartStopButton;
    private System.Windows.Forms.Label InputName;
    private System.Windows.Forms.Button OKButton;
    private System.Windows.Forms.Button MyCancelButton;
    private System.Windows.Forms.CheckBox MainsFilterCheckBox;
    private System.Windows.Forms.CheckBox InvertCheckBox;
    private System.Windows.Forms.Button GoLeftButton;
    private System.Windows.Forms.Button GoRightButton;
    private System.Windows.Forms.ComboBox RangeComboBox;
    private System.Windows.Forms.ComboBox LowPassComboBox;
    private System.Windows.Forms.Label RangeLabel;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Panel FrontEndPanel;
    private System.Windows.Forms.CheckBox AntiAliasCheckBox;
    private System.Windows.Forms.GroupBox CellGroupBox;
    private System.Windows.Forms.RadioButton realRadioButton;
    private System.Windows.Forms.RadioButton dummyRadioButton;
    private System.Windows.Forms.RadioButton standRadioButton;
    private System.Windows.Forms.GroupBox ModeGroupBox;
    private System.Windows.Forms.RadioButton HighZRadioButton;
    private System.Windows.Forms.RadioButton ZRA_RadioButton;
    private System.Windows.Forms.RadioButton galvanostatRadioButton;
    private System.Windows.Forms.RadioButton potentiostatRadioButton;
    private System.Windows.Forms.GroupBox AppliedPotentialGroupBox;
    private System.Windows.Forms.GroupBox iRgroupBox;
    private System.Windows.Forms.Button CalibrateButton;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox appliedPotCbox;
    private System.Windows.Forms.CheckBox BaseLine_Set_CheckBox;
    private ManagementLayerNS.UserInterface.Controls.Custom_SliderAndTextField appliedPot_SliderAndTextField;
    private System.Windows.Forms.CheckBox TestCheckBox;
    private System.Windows.Forms.CheckBox iRCompensation;
    private ManagementLayerNS.UserInterface.Controls.Custom_SliderAndTextField iR_SliderAndTextField2;
    private System.Windows.Forms.ComboBox comboBox1;
    private ManagementLayerNS.UserInterface.Controls.Custom_SliderAndTextField custom_SliderAndTextField1;
    private System.Windows.Forms.CheckBox highStabCheckBox;
    private System.Windows.Forms.CheckBox extInputCheckBox;
    private System.Windows.Forms.Label currentValueLabel;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.CheckBox checkBoxFourElectrode;

    #region Dispose

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion Dispose 

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Potentiostat_InputAmplifier));
      this.panel1 = new System.Windows.Forms.Panel();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.StartStopButton = new System.Windows.Forms.Button();
      this.CompressionRateDownButton = new System.Windows.Forms.Button();
      this.ScaleLabel = new System.Windows.Forms.Label();
      this.CompressionRateUpButton = new System.Windows.Forms.Button();
      this.simpleChannelPannel1 = new ManagementLayerNS.UserInterface.ChannelPannel.SimpleChannelPannel();
      this.InputName = new System.Windows.Forms.Label();
      this.OKButton = new System.Windows.Forms.Button();
      this.MyCancelButton = new System.Windows.Forms.Button();
      this.MainsFilterCheckBox = new System.Windows.Forms.CheckBox();
      this.InvertCheckBox = new System.Windows.Forms.CheckBox();
      this.GoLeftButton = new System.Windows.Forms.Button();
      this.GoRightButton = new System.Windows.Forms.Button();
      this.RangeComboBox = new System.Windows.Forms.ComboBox();
      this.LowPassComboBox = new System.Windows.Forms.ComboBox();
      this.RangeLabel = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.FrontEndPanel = new System.Windows.Forms.Panel();
      this.CalibrateButton = new System.Windows.Forms.Button();
      this.AntiAliasCheckBox = new System.Windows.Forms.CheckBox();
      this.CellGroupBox = new System.Windows.Forms.GroupBox();
      this.realRadioButton = new System.Windows.Forms.RadioButton();
      this.dummyRadioButton = new System.Windows.Forms.RadioButton();
      this.standRadioButton = new System.Windows.Forms.RadioButton();
      this.ModeGroupBox = new System.Windows.Forms.GroupBox();
      this.HighZRadioButton = new System.Windows.Forms.RadioButton();
      this.ZRA_RadioButton = new System.Windows.Forms.RadioButton();
      this.galvanostatRadioButton = new System.Windows.Forms.RadioButton();
      this.potentiostatRadioButton = new System.Windows.Forms.RadioButton();
      this.AppliedPotentialGroupBox = new System.Windows.Forms.GroupBox();
      this.label1 = new System.Windows.Forms.Label();
      this.appliedPotCbox = new System.Windows.Forms.ComboBox();
      this.BaseLine_Set_CheckBox = new System.Windows.Forms.CheckBox();
      this.appliedPot_SliderAndTextField = new ManagementLayerNS.UserInterface.Controls.Custom_SliderAndTextField();
      this.iRgroupBox = new System.Windows.Forms.GroupBox();
      this.TestCheckBox = new System.Windows.Forms.CheckBox();
      this.iRCompensation = new System.Windows.Forms.CheckBox();
      this.iR_SliderAndTextField2 = new ManagementLayerNS.UserInterface.Controls.Custom_SliderAndTextField();
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.custom_SliderAndTextField1 = new ManagementLayerNS.UserInterface.Controls.Custom_SliderAndTextField();
      this.highStabCheckBox = new System.Windows.Forms.CheckBox();
      this.extInputCheckBox = new System.Windows.Forms.CheckBox();
      this.currentValueLabel = new System.Windows.Forms.Label();
      this.checkBoxFourElectrode = new System.Windows.Forms.CheckBox();
      this.panel1.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.FrontEndPanel.SuspendLayout();
      this.CellGroupBox.SuspendLayout();
      this.ModeGroupBox.SuspendLayout();
      this.AppliedPotentialGroupBox.SuspendLayout();
      this.iRgroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.tableLayoutPanel1);
      this.panel1.Location = new System.Drawing.Point(10, 32);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(412, 235);
      this.panel1.TabIndex = 1;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.simpleChannelPannel1, 0, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(410, 233);
      this.tableLayoutPanel1.TabIndex = 11;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.StartStopButton);
      this.panel2.Controls.Add(this.CompressionRateDownButton);
      this.panel2.Controls.Add(this.ScaleLabel);
      this.panel2.Controls.Add(this.CompressionRateUpButton);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel2.Location = new System.Drawing.Point(0, 201);
      this.panel2.Margin = new System.Windows.Forms.Padding(0);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(410, 32);
      this.panel2.TabIndex = 0;
      // 
      // StartStopButton
      // 
      this.StartStopButton.Image = global::ManagementLayerNS.Properties.Resources.PauseRecording;
      this.StartStopButton.Location = new System.Drawing.Point(5, 6);
      this.StartStopButton.Name = "StartStopButton";
      this.StartStopButton.Size = new System.Drawing.Size(26, 23);
      this.StartStopButton.TabIndex = 8;
      this.StartStopButton.UseVisualStyleBackColor = true;
      this.StartStopButton.Click += new System.EventHandler(this.StartStopButton_Click);
      // 
      // CompressionRateDownButton
      // 
      this.CompressionRateDownButton.Image = ((System.Drawing.Image)(resources.GetObject("CompressionRateDownButton.Image")));
      this.CompressionRateDownButton.Location = new System.Drawing.Point(380, 6);
      this.CompressionRateDownButton.Name = "CompressionRateDownButton";
      this.CompressionRateDownButton.Size = new System.Drawing.Size(26, 23);
      this.CompressionRateDownButton.TabIndex = 10;
      this.CompressionRateDownButton.UseVisualStyleBackColor = true;
      this.CompressionRateDownButton.Click += new System.EventHandler(this.CompressionRateDownButton_Click);
      // 
      // ScaleLabel
      // 
      this.ScaleLabel.AutoSize = true;
      this.ScaleLabel.Location = new System.Drawing.Point(340, 13);
      this.ScaleLabel.Name = "ScaleLabel";
      this.ScaleLabel.Size = new System.Drawing.Size(34, 13);
      this.ScaleLabel.TabIndex = 8;
      this.ScaleLabel.Text = "1:100";
      // 
      // CompressionRateUpButton
      // 
      this.CompressionRateUpButton.Image = ((System.Drawing.Image)(resources.GetObject("CompressionRateUpButton.Image")));
      this.CompressionRateUpButton.Location = new System.Drawing.Point(308, 6);
      this.CompressionRateUpButton.Name = "CompressionRateUpButton";
      this.CompressionRateUpButton.Size = new System.Drawing.Size(26, 23);
      this.CompressionRateUpButton.TabIndex = 9;
      this.CompressionRateUpButton.UseVisualStyleBackColor = true;
      this.CompressionRateUpButton.Click += new System.EventHandler(this.CompressionRateUpButton_Click);
      // 
      // simpleChannelPannel1
      // 
      this.simpleChannelPannel1.AutoSize = true;
      this.simpleChannelPannel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.simpleChannelPannel1.BackColor = System.Drawing.SystemColors.Window;
      this.simpleChannelPannel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.simpleChannelPannel1.ChannelScale = null;
      this.simpleChannelPannel1.ChannelUnits = null;
      this.simpleChannelPannel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.simpleChannelPannel1.Location = new System.Drawing.Point(4, 4);
      this.simpleChannelPannel1.Margin = new System.Windows.Forms.Padding(4);
      this.simpleChannelPannel1.MinimumSize = new System.Drawing.Size(320, 140);
      this.simpleChannelPannel1.Name = "simpleChannelPannel1";
      this.simpleChannelPannel1.Size = new System.Drawing.Size(402, 193);
      this.simpleChannelPannel1.TabIndex = 0;
      // 
      // InputName
      // 
      this.InputName.AutoSize = true;
      this.InputName.Location = new System.Drawing.Point(84, 9);
      this.InputName.Name = "InputName";
      this.InputName.Size = new System.Drawing.Size(40, 13);
      this.InputName.TabIndex = 2;
      this.InputName.Text = "Input 1";
      // 
      // OKButton
      // 
      this.OKButton.Location = new System.Drawing.Point(526, 397);
      this.OKButton.Name = "OKButton";
      this.OKButton.Size = new System.Drawing.Size(75, 23);
      this.OKButton.TabIndex = 6;
      this.OKButton.Text = "OK";
      this.OKButton.UseVisualStyleBackColor = true;
      this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
      // 
      // MyCancelButton
      // 
      this.MyCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.MyCancelButton.Location = new System.Drawing.Point(607, 397);
      this.MyCancelButton.Name = "MyCancelButton";
      this.MyCancelButton.Size = new System.Drawing.Size(75, 23);
      this.MyCancelButton.TabIndex = 7;
      this.MyCancelButton.Text = "Cancel";
      this.MyCancelButton.UseVisualStyleBackColor = true;
      this.MyCancelButton.Click += new System.EventHandler(this.MyCancelButton_Click);
      // 
      // MainsFilterCheckBox
      // 
      this.MainsFilterCheckBox.AutoSize = true;
      this.MainsFilterCheckBox.Location = new System.Drawing.Point(17, 52);
      this.MainsFilterCheckBox.Name = "MainsFilterCheckBox";
      this.MainsFilterCheckBox.Size = new System.Drawing.Size(79, 17);
      this.MainsFilterCheckBox.TabIndex = 9;
      this.MainsFilterCheckBox.Text = "Mains Filter";
      this.MainsFilterCheckBox.UseVisualStyleBackColor = true;
      // 
      // InvertCheckBox
      // 
      this.InvertCheckBox.AutoSize = true;
      this.InvertCheckBox.Location = new System.Drawing.Point(143, 52);
      this.InvertCheckBox.Name = "InvertCheckBox";
      this.InvertCheckBox.Size = new System.Drawing.Size(53, 17);
      this.InvertCheckBox.TabIndex = 10;
      this.InvertCheckBox.Text = "Invert";
      this.InvertCheckBox.UseVisualStyleBackColor = true;
      // 
      // GoLeftButton
      // 
      this.GoLeftButton.Image = global::ManagementLayerNS.Properties.Resources.GoToPrevious;
      this.GoLeftButton.Location = new System.Drawing.Point(12, 3);
      this.GoLeftButton.Name = "GoLeftButton";
      this.GoLeftButton.Size = new System.Drawing.Size(30, 23);
      this.GoLeftButton.TabIndex = 14;
      this.GoLeftButton.UseVisualStyleBackColor = true;
      this.GoLeftButton.Click += new System.EventHandler(this.GoLeftButton_Click);
      // 
      // GoRightButton
      // 
      this.GoRightButton.Image = global::ManagementLayerNS.Properties.Resources.GoToNextHS;
      this.GoRightButton.Location = new System.Drawing.Point(48, 3);
      this.GoRightButton.Name = "GoRightButton";
      this.GoRightButton.Size = new System.Drawing.Size(30, 23);
      this.GoRightButton.TabIndex = 13;
      this.GoRightButton.UseVisualStyleBackColor = true;
      this.GoRightButton.Click += new System.EventHandler(this.GoRightButton_Click);
      // 
      // RangeComboBox
      // 
      this.RangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.RangeComboBox.FormattingEnabled = true;
      this.RangeComboBox.Location = new System.Drawing.Point(17, 25);
      this.RangeComboBox.Name = "RangeComboBox";
      this.RangeComboBox.Size = new System.Drawing.Size(94, 21);
      this.RangeComboBox.TabIndex = 15;
      // 
      // LowPassComboBox
      // 
      this.LowPassComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.LowPassComboBox.FormattingEnabled = true;
      this.LowPassComboBox.Location = new System.Drawing.Point(143, 25);
      this.LowPassComboBox.Name = "LowPassComboBox";
      this.LowPassComboBox.Size = new System.Drawing.Size(94, 21);
      this.LowPassComboBox.TabIndex = 16;
      // 
      // RangeLabel
      // 
      this.RangeLabel.AutoSize = true;
      this.RangeLabel.Location = new System.Drawing.Point(14, 9);
      this.RangeLabel.Name = "RangeLabel";
      this.RangeLabel.Size = new System.Drawing.Size(42, 13);
      this.RangeLabel.TabIndex = 11;
      this.RangeLabel.Text = "Range:";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(140, 9);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(56, 13);
      this.label4.TabIndex = 17;
      this.label4.Text = "Low Pass:";
      // 
      // FrontEndPanel
      // 
      this.FrontEndPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.FrontEndPanel.Controls.Add(this.MainsFilterCheckBox);
      this.FrontEndPanel.Controls.Add(this.InvertCheckBox);
      this.FrontEndPanel.Controls.Add(this.label4);
      this.FrontEndPanel.Controls.Add(this.RangeLabel);
      this.FrontEndPanel.Controls.Add(this.LowPassComboBox);
      this.FrontEndPanel.Controls.Add(this.RangeComboBox);
      this.FrontEndPanel.Location = new System.Drawing.Point(428, 32);
      this.FrontEndPanel.Name = "FrontEndPanel";
      this.FrontEndPanel.Size = new System.Drawing.Size(254, 80);
      this.FrontEndPanel.TabIndex = 21;
      // 
      // CalibrateButton
      // 
      this.CalibrateButton.Location = new System.Drawing.Point(446, 217);
      this.CalibrateButton.Name = "CalibrateButton";
      this.CalibrateButton.Size = new System.Drawing.Size(105, 23);
      this.CalibrateButton.TabIndex = 25;
      this.CalibrateButton.Text = "Calibrate";
      this.CalibrateButton.UseVisualStyleBackColor = true;
      this.CalibrateButton.Click += new System.EventHandler(this.CalibrateButton_Click);
      // 
      // AntiAliasCheckBox
      // 
      this.AntiAliasCheckBox.AutoSize = true;
      this.AntiAliasCheckBox.Location = new System.Drawing.Point(134, 52);
      this.AntiAliasCheckBox.Name = "AntiAliasCheckBox";
      this.AntiAliasCheckBox.Size = new System.Drawing.Size(87, 17);
      this.AntiAliasCheckBox.TabIndex = 11;
      this.AntiAliasCheckBox.Text = "High Stability";
      this.AntiAliasCheckBox.UseVisualStyleBackColor = true;
      // 
      // CellGroupBox
      // 
      this.CellGroupBox.Controls.Add(this.realRadioButton);
      this.CellGroupBox.Controls.Add(this.dummyRadioButton);
      this.CellGroupBox.Controls.Add(this.standRadioButton);
      this.CellGroupBox.Location = new System.Drawing.Point(428, 118);
      this.CellGroupBox.Name = "CellGroupBox";
      this.CellGroupBox.Size = new System.Drawing.Size(129, 93);
      this.CellGroupBox.TabIndex = 22;
      this.CellGroupBox.TabStop = false;
      this.CellGroupBox.Text = "Cell";
      // 
      // realRadioButton
      // 
      this.realRadioButton.AutoSize = true;
      this.realRadioButton.Location = new System.Drawing.Point(18, 65);
      this.realRadioButton.Name = "realRadioButton";
      this.realRadioButton.Size = new System.Drawing.Size(47, 17);
      this.realRadioButton.TabIndex = 2;
      this.realRadioButton.TabStop = true;
      this.realRadioButton.Text = "Real";
      this.realRadioButton.UseVisualStyleBackColor = true;
      this.realRadioButton.CheckedChanged += new System.EventHandler(this.cellChanged_CheckedChanged);
      // 
      // dummyRadioButton
      // 
      this.dummyRadioButton.AutoSize = true;
      this.dummyRadioButton.Location = new System.Drawing.Point(18, 42);
      this.dummyRadioButton.Name = "dummyRadioButton";
      this.dummyRadioButton.Size = new System.Drawing.Size(60, 17);
      this.dummyRadioButton.TabIndex = 1;
      this.dummyRadioButton.TabStop = true;
      this.dummyRadioButton.Text = "Dummy";
      this.dummyRadioButton.UseVisualStyleBackColor = true;
      this.dummyRadioButton.CheckedChanged += new System.EventHandler(this.cellChanged_CheckedChanged);
      // 
      // standRadioButton
      // 
      this.standRadioButton.AutoSize = true;
      this.standRadioButton.Location = new System.Drawing.Point(18, 19);
      this.standRadioButton.Name = "standRadioButton";
      this.standRadioButton.Size = new System.Drawing.Size(64, 17);
      this.standRadioButton.TabIndex = 0;
      this.standRadioButton.TabStop = true;
      this.standRadioButton.Text = "Standby";
      this.standRadioButton.UseVisualStyleBackColor = true;
      this.standRadioButton.CheckedChanged += new System.EventHandler(this.cellChanged_CheckedChanged);
      // 
      // ModeGroupBox
      // 
      this.ModeGroupBox.Controls.Add(this.HighZRadioButton);
      this.ModeGroupBox.Controls.Add(this.ZRA_RadioButton);
      this.ModeGroupBox.Controls.Add(this.galvanostatRadioButton);
      this.ModeGroupBox.Controls.Add(this.potentiostatRadioButton);
      this.ModeGroupBox.Location = new System.Drawing.Point(563, 118);
      this.ModeGroupBox.Name = "ModeGroupBox";
      this.ModeGroupBox.Size = new System.Drawing.Size(119, 116);
      this.ModeGroupBox.TabIndex = 23;
      this.ModeGroupBox.TabStop = false;
      this.ModeGroupBox.Text = "Mode";
      // 
      // HighZRadioButton
      // 
      this.HighZRadioButton.AutoSize = true;
      this.HighZRadioButton.Location = new System.Drawing.Point(9, 89);
      this.HighZRadioButton.Name = "HighZRadioButton";
      this.HighZRadioButton.Size = new System.Drawing.Size(57, 17);
      this.HighZRadioButton.TabIndex = 4;
      this.HighZRadioButton.TabStop = true;
      this.HighZRadioButton.Text = "High Z";
      this.HighZRadioButton.UseVisualStyleBackColor = true;
      this.HighZRadioButton.CheckedChanged += new System.EventHandler(this.modeChanged_CheckedChanged);
      // 
      // ZRA_RadioButton
      // 
      this.ZRA_RadioButton.AutoSize = true;
      this.ZRA_RadioButton.Location = new System.Drawing.Point(9, 65);
      this.ZRA_RadioButton.Name = "ZRA_RadioButton";
      this.ZRA_RadioButton.Size = new System.Drawing.Size(47, 17);
      this.ZRA_RadioButton.TabIndex = 3;
      this.ZRA_RadioButton.TabStop = true;
      this.ZRA_RadioButton.Text = "ZRA";
      this.ZRA_RadioButton.UseVisualStyleBackColor = true;
      this.ZRA_RadioButton.CheckedChanged += new System.EventHandler(this.modeChanged_CheckedChanged);
      // 
      // galvanostatRadioButton
      // 
      this.galvanostatRadioButton.AutoSize = true;
      this.galvanostatRadioButton.Location = new System.Drawing.Point(9, 42);
      this.galvanostatRadioButton.Name = "galvanostatRadioButton";
      this.galvanostatRadioButton.Size = new System.Drawing.Size(82, 17);
      this.galvanostatRadioButton.TabIndex = 2;
      this.galvanostatRadioButton.TabStop = true;
      this.galvanostatRadioButton.Text = "Galvanostat";
      this.galvanostatRadioButton.UseVisualStyleBackColor = true;
      this.galvanostatRadioButton.CheckedChanged += new System.EventHandler(this.modeChanged_CheckedChanged);
      // 
      // potentiostatRadioButton
      // 
      this.potentiostatRadioButton.AutoSize = true;
      this.potentiostatRadioButton.Location = new System.Drawing.Point(9, 19);
      this.potentiostatRadioButton.Name = "potentiostatRadioButton";
      this.potentiostatRadioButton.Size = new System.Drawing.Size(81, 17);
      this.potentiostatRadioButton.TabIndex = 1;
      this.potentiostatRadioButton.TabStop = true;
      this.potentiostatRadioButton.Text = "Potentiostat";
      this.potentiostatRadioButton.UseVisualStyleBackColor = true;
      this.potentiostatRadioButton.CheckedChanged += new System.EventHandler(this.modeChanged_CheckedChanged);
      // 
      // AppliedPotentialGroupBox
      // 
      this.AppliedPotentialGroupBox.Controls.Add(this.label1);
      this.AppliedPotentialGroupBox.Controls.Add(this.appliedPotCbox);
      this.AppliedPotentialGroupBox.Controls.Add(this.BaseLine_Set_CheckBox);
      this.AppliedPotentialGroupBox.Controls.Add(this.appliedPot_SliderAndTextField);
      this.AppliedPotentialGroupBox.Location = new System.Drawing.Point(10, 273);
      this.AppliedPotentialGroupBox.Name = "AppliedPotentialGroupBox";
      this.AppliedPotentialGroupBox.Size = new System.Drawing.Size(345, 147);
      this.AppliedPotentialGroupBox.TabIndex = 24;
      this.AppliedPotentialGroupBox.TabStop = false;
      this.AppliedPotentialGroupBox.Text = "Applied potential";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 25);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(42, 13);
      this.label1.TabIndex = 20;
      this.label1.Text = "Range:";
      // 
      // appliedPotCbox
      // 
      this.appliedPotCbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.appliedPotCbox.FormattingEnabled = true;
      this.appliedPotCbox.Location = new System.Drawing.Point(60, 22);
      this.appliedPotCbox.Name = "appliedPotCbox";
      this.appliedPotCbox.Size = new System.Drawing.Size(94, 21);
      this.appliedPotCbox.TabIndex = 19;
      this.appliedPotCbox.SelectedIndexChanged += new System.EventHandler(this.appliedPotCbox_SelectedIndexChanged);
      // 
      // BaseLine_Set_CheckBox
      // 
      this.BaseLine_Set_CheckBox.AutoSize = true;
      this.BaseLine_Set_CheckBox.Location = new System.Drawing.Point(22, 119);
      this.BaseLine_Set_CheckBox.Name = "BaseLine_Set_CheckBox";
      this.BaseLine_Set_CheckBox.Size = new System.Drawing.Size(171, 17);
      this.BaseLine_Set_CheckBox.TabIndex = 18;
      this.BaseLine_Set_CheckBox.Text = "Set applied current as baseline";
      this.BaseLine_Set_CheckBox.UseVisualStyleBackColor = true;
      this.BaseLine_Set_CheckBox.CheckedChanged += new System.EventHandler(this.BaseLine_Set_CheckBox_CheckedChanged);
      // 
      // appliedPot_SliderAndTextField
      // 
      this.appliedPot_SliderAndTextField.LabelName = null;
      this.appliedPot_SliderAndTextField.Location = new System.Drawing.Point(15, 52);
      this.appliedPot_SliderAndTextField.Margin = new System.Windows.Forms.Padding(4);
      this.appliedPot_SliderAndTextField.Name = "appliedPot_SliderAndTextField";
      this.appliedPot_SliderAndTextField.Size = new System.Drawing.Size(317, 60);
      this.appliedPot_SliderAndTextField.TabIndex = 0;
      // 
      // iRgroupBox
      // 
      this.iRgroupBox.Controls.Add(this.TestCheckBox);
      this.iRgroupBox.Controls.Add(this.iRCompensation);
      this.iRgroupBox.Controls.Add(this.iR_SliderAndTextField2);
      this.iRgroupBox.Location = new System.Drawing.Point(361, 277);
      this.iRgroupBox.Name = "iRgroupBox";
      this.iRgroupBox.Size = new System.Drawing.Size(321, 114);
      this.iRgroupBox.TabIndex = 23;
      this.iRgroupBox.TabStop = false;
      this.iRgroupBox.Text = "iR Compensation";
      // 
      // TestCheckBox
      // 
      this.TestCheckBox.AutoSize = true;
      this.TestCheckBox.Location = new System.Drawing.Point(193, 22);
      this.TestCheckBox.Name = "TestCheckBox";
      this.TestCheckBox.Size = new System.Drawing.Size(47, 17);
      this.TestCheckBox.TabIndex = 20;
      this.TestCheckBox.Text = "Test";
      this.TestCheckBox.UseVisualStyleBackColor = true;
      this.TestCheckBox.CheckedChanged += new System.EventHandler(this.TestCheckBox_CheckedChanged);
      // 
      // iRCompensation
      // 
      this.iRCompensation.AutoSize = true;
      this.iRCompensation.Location = new System.Drawing.Point(18, 25);
      this.iRCompensation.Name = "iRCompensation";
      this.iRCompensation.Size = new System.Drawing.Size(106, 17);
      this.iRCompensation.TabIndex = 19;
      this.iRCompensation.Text = "iR Compensation";
      this.iRCompensation.UseVisualStyleBackColor = true;
      this.iRCompensation.CheckedChanged += new System.EventHandler(this.iRCompensation_CheckedChanged);
      // 
      // iR_SliderAndTextField2
      // 
      this.iR_SliderAndTextField2.LabelName = null;
      this.iR_SliderAndTextField2.Location = new System.Drawing.Point(9, 48);
      this.iR_SliderAndTextField2.Margin = new System.Windows.Forms.Padding(4);
      this.iR_SliderAndTextField2.Name = "iR_SliderAndTextField2";
      this.iR_SliderAndTextField2.Size = new System.Drawing.Size(296, 60);
      this.iR_SliderAndTextField2.TabIndex = 1;
      // 
      // comboBox1
      // 
      this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox1.FormattingEnabled = true;
      this.comboBox1.Location = new System.Drawing.Point(60, 17);
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.Size = new System.Drawing.Size(94, 21);
      this.comboBox1.TabIndex = 19;
      // 
      // custom_SliderAndTextField1
      // 
      this.custom_SliderAndTextField1.LabelName = null;
      this.custom_SliderAndTextField1.Location = new System.Drawing.Point(15, 52);
      this.custom_SliderAndTextField1.Margin = new System.Windows.Forms.Padding(4);
      this.custom_SliderAndTextField1.Name = "custom_SliderAndTextField1";
      this.custom_SliderAndTextField1.Size = new System.Drawing.Size(240, 60);
      this.custom_SliderAndTextField1.TabIndex = 0;
      // 
      // highStabCheckBox
      // 
      this.highStabCheckBox.AutoSize = true;
      this.highStabCheckBox.Location = new System.Drawing.Point(572, 240);
      this.highStabCheckBox.Name = "highStabCheckBox";
      this.highStabCheckBox.Size = new System.Drawing.Size(87, 17);
      this.highStabCheckBox.TabIndex = 26;
      this.highStabCheckBox.Text = "High Stability";
      this.highStabCheckBox.UseVisualStyleBackColor = true;
      this.highStabCheckBox.CheckedChanged += new System.EventHandler(this.HighStabCheckBox_CheckedChanged);
      // 
      // extInputCheckBox
      // 
      this.extInputCheckBox.AutoSize = true;
      this.extInputCheckBox.Location = new System.Drawing.Point(572, 263);
      this.extInputCheckBox.Name = "extInputCheckBox";
      this.extInputCheckBox.Size = new System.Drawing.Size(68, 17);
      this.extInputCheckBox.TabIndex = 27;
      this.extInputCheckBox.Text = "Ext Input";
      this.extInputCheckBox.UseVisualStyleBackColor = true;
      this.extInputCheckBox.CheckedChanged += new System.EventHandler(this.extInputCheckBox_CheckedChanged);
      // 
      // currentValueLabel
      // 
      this.currentValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.currentValueLabel.Location = new System.Drawing.Point(299, 8);
      this.currentValueLabel.Name = "currentValueLabel";
      // 17 rather than 13: Mono draws a label's text only in whole lines, and its 8.25 pt line is taller than 13 px, so
      // the reading was left blank (this dialog scales by Dpi, not by Font like InputAmplifier, whose label grows to 14).
      this.currentValueLabel.Size = new System.Drawing.Size(123, 17);
      this.currentValueLabel.TabIndex = 28;
      this.currentValueLabel.Text = "0";
      this.currentValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // checkBoxFourElectrode
      // 
      this.checkBoxFourElectrode.AutoSize = true;
      this.checkBoxFourElectrode.Location = new System.Drawing.Point(471, 263);
      this.checkBoxFourElectrode.Name = "checkBoxFourElectrode";
      this.checkBoxFourElectrode.Size = new System.Drawing.Size(95, 17);
      this.checkBoxFourElectrode.TabIndex = 29;
      this.checkBoxFourElectrode.Text = "Four Electrode";
      this.checkBoxFourElectrode.UseVisualStyleBackColor = true;
      this.checkBoxFourElectrode.Click += new System.EventHandler(this.checkBoxFourElectrode_Click);
      // 
      // Potentiostat_InputAmplifier
      // 
      this.AcceptButton = this.OKButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this.MyCancelButton;
      this.ClientSize = new System.Drawing.Size(694, 431);
      this.Controls.Add(this.checkBoxFourElectrode);
      this.Controls.Add(this.currentValueLabel);
      this.Controls.Add(this.extInputCheckBox);
      this.Controls.Add(this.highStabCheckBox);
      this.Controls.Add(this.CalibrateButton);
      this.Controls.Add(this.iRgroupBox);
      this.Controls.Add(this.AppliedPotentialGroupBox);
      this.Controls.Add(this.ModeGroupBox);
      this.Controls.Add(this.CellGroupBox);
      this.Controls.Add(this.FrontEndPanel);
      this.Controls.Add(this.GoLeftButton);
      this.Controls.Add(this.GoRightButton);
      this.Controls.Add(this.MyCancelButton);
      this.Controls.Add(this.OKButton);
      this.Controls.Add(this.InputName);
      this.Controls.Add(this.panel1);
      this.MaximumSize = new System.Drawing.Size(700, 460);
      this.MinimumSize = new System.Drawing.Size(700, 460);
      this.Name = "Potentiostat_InputAmplifier";
      this.Text = "Potentiostat InputAmplifier";
      this.panel1.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.FrontEndPanel.ResumeLayout(false);
      this.FrontEndPanel.PerformLayout();
      this.CellGroupBox.ResumeLayout(false);
      this.CellGroupBox.PerformLayout();
      this.ModeGroupBox.ResumeLayout(false);
      this.ModeGroupBox.PerformLayout();
      this.AppliedPotentialGroupBox.ResumeLayout(false);
      this.AppliedPotentialGroupBox.PerformLayout();
      this.iRgroupBox.ResumeLayout(false);
      this.iRgroupBox.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
