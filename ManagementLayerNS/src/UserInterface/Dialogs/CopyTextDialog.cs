/*
 * Each setting is read by key from a menu settings object created through ObjectFactoryBank and is
 * copied into a check box or radio button. The delimiter is the exception and goes through a
 * static helper property on QuickSet_MenuSettings. After loading, the two CheckedChanged handlers
 * keep the time format buttons and the UTC box enabled only where they apply. Copy writes every
 * choice back and closes with OK, while Cancel and Escape close with Cancel.
 */
using InterfaceFactoryNS;
using InterfaceFactoryNS.QuickSetSettings;
using QuickSetSettings = InterfaceFactoryNS.QuickSetSettings;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ManagementLayerNS.UserInterface.Dialogs
{
	/// <summary>
	/// Loads the copy text choices from the menu settings when built and writes them back only when
	/// Copy is pressed. Cancel leaves the stored settings untouched.
	/// </summary>
	public class CopyTextDialog : DialogBaseClass
	{
		/// <summary>
		/// A Dialog that allows the copy text parameters to be set and stores them in the menu settings.
		/// </summary>

		//Form Designer variables.
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox CopyTimeCheckBox;
		private System.Windows.Forms.CheckBox CopyPagenumbersCheckBox;
		private System.Windows.Forms.Button CopyButton;
		private System.Windows.Forms.Button MyCancelButton;
		private System.Windows.Forms.CheckBox headerCheckBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton shortRadioButton;
		private System.Windows.Forms.RadioButton longRadioButton;
		private System.Windows.Forms.CheckBox utcCheckBox;
		private System.Windows.Forms.RadioButton secondsRadioButton;
		private System.Windows.Forms.ComboBox delimitersComboBox;
		private System.Windows.Forms.Label Delimiters;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;//End of Form Designer variables.

		public CopyTextDialog()
		{
			InitializeComponent();

			SetupUI(DialogStyeE.FixedSingleE);

			// Runs after InitializeComponent because it writes into the controls that the designer
			// code creates.
			SetUpDialogOptions();
		}

		private void SetUpDialogOptions()
		{
			// A new lookup is made here and again in CopyButton_Click, and the dialog keeps no
			// reference between the two. The as cast yields null if the created object is not an
			// IMenuSettings.
			IMenuSettings MenuSettingsInterface = (ObjectFactoryBank.CreateInstance(GUID_ID.Guid_MenuSettings, -99) as IMenuSettings);

			// Each value comes back as a QuickSetCode<QuickSetMenuSettingsKey> and is turned into
			// a bool through that type's conversion.
			CopyTimeCheckBox.Checked = (bool)(QuickSetCode<QuickSetMenuSettingsKey>)MenuSettingsInterface.GetParameters(QuickSetSettings.QuickSetMenuSettingsKey.Copy_CopyTimes);
			CopyPagenumbersCheckBox.Checked = (bool)(QuickSetCode<QuickSetMenuSettingsKey>)MenuSettingsInterface.GetParameters(QuickSetSettings.QuickSetMenuSettingsKey.Copy_CopyPages);
			headerCheckBox.Checked = (bool)(QuickSetCode<QuickSetMenuSettingsKey>)MenuSettingsInterface.GetParameters(QuickSetSettings.QuickSetMenuSettingsKey.Copy_Header);
			utcCheckBox.Checked = (bool)(QuickSetCode<QuickSetMenuSettingsKey>)MenuSettingsInterface.GetParameters(QuickSetSettings.QuickSetMenuSettingsKey.Copy_UTC_Time);
			// The time format is stored as an enum and comes out through GetENUM, so its cast
			// relies on TimeTextOption matching the stored values.
			TimeTextOption tt = (TimeTextOption)((QuickSetCode<QuickSetMenuSettingsKey>)MenuSettingsInterface.GetParameters(QuickSetSettings.QuickSetMenuSettingsKey.Copy_CopyTimesOption)).GetENUM();

			// Must come after CopyTimeCheckBox is loaded, because the UTC enable rule called from
			// here reads that box.
			SetTimeOptions(tt);
			UpdateDelimiters();
		}

		private void UpdateDelimiters()
		{
			// Cleared first so a repeated call does not add the three entries again.
			delimitersComboBox.Items.Clear();
			// The order of these three items is the index mapping that GetSelectedDelimiters reads
			// back: 0 is Tab, 1 is Comma and 2 is Point.
			delimitersComboBox.Items.Add("Tab");
			delimitersComboBox.Items.Add("Comma");
			delimitersComboBox.Items.Add("Point");

			// The delimiter is read from the static helper property rather than by key, so it is
			// shared by every instance of this dialog.
			DelimitersOption dT = QuickSetSettings.QuickSet_MenuSettings.Helper_DelimitersOption;

			// The enum value is used directly as the list index, so DelimitersOption must keep the
			// order Tab, Comma, Point. A value outside 0 to 2 makes the setter throw.
			delimitersComboBox.SelectedIndex = (int)dT;
		}

		private DelimitersOption GetSelectedDelimiters()
		{
			// Any other index, including -1 for no selection, is saved as points.
			if (delimitersComboBox.SelectedIndex == 0)
				return DelimitersOption.TabE;
			else if (delimitersComboBox.SelectedIndex == 1)
				return DelimitersOption.CommaE;
			else
				return DelimitersOption.PointE;

		}

		private void SetTimeOptions(TimeTextOption timeE)
		{
			// An unmatched value checks no button, and GetTimeOption then reports seconds.
			if (timeE == TimeTextOption.hourTimeE)
				shortRadioButton.Checked = true;
			else if (timeE == TimeTextOption.LongTimeE)
				longRadioButton.Checked = true;
			else if (timeE == TimeTextOption.SecondsTimeE)
				secondsRadioButton.Checked = true;

			// Called directly because the handler only runs when the long button changes. Without
			// this call, a loaded option that leaves it unchanged would leave the UTC box in its
			// designer state.
			longRadioButton_CheckedChanged(this, null);

		}

		private TimeTextOption GetTimeOption()
		{

			// The short button is checked first, so the first checked button in the order short,
			// long decides the result.
			if (shortRadioButton.Checked)
				return TimeTextOption.hourTimeE;
			else if (longRadioButton.Checked)
				return TimeTextOption.LongTimeE;
			else
				return TimeTextOption.SecondsTimeE;
		}


		private void CopyButton_Click(object sender, System.EventArgs e)
		{
			// Written straight to the static helper property, apart from the keyed calls below. It
			// is never stored through SetParameters.
			QuickSetSettings.QuickSet_MenuSettings.Helper_DelimitersOption = GetSelectedDelimiters();

			IMenuSettings MenuSettingsInterface = (ObjectFactoryBank.CreateInstance(GUID_ID.Guid_MenuSettings, -99) as IMenuSettings);

			// Each check box is saved under the same key it was loaded from in SetUpDialogOptions,
			// which keeps the load and the save symmetric.
			MenuSettingsInterface.SetParameters(QuickSetMenuSettingsKey.Copy_CopyTimes, CopyTimeCheckBox.Checked, QuickFlags.kQuickNotSetOptionFlag);
			MenuSettingsInterface.SetParameters(QuickSetMenuSettingsKey.Copy_CopyPages, CopyPagenumbersCheckBox.Checked, QuickFlags.kQuickNotSetOptionFlag);
			MenuSettingsInterface.SetParameters(QuickSetMenuSettingsKey.Copy_Header, headerCheckBox.Checked, QuickFlags.kQuickNotSetOptionFlag);
			MenuSettingsInterface.SetParameters(QuickSetMenuSettingsKey.Copy_UTC_Time, utcCheckBox.Checked, QuickFlags.kQuickNotSetOptionFlag);
			// The time format and UTC choice are saved even while their controls are disabled, so
			// they come back unchanged when times are switched on again.
			MenuSettingsInterface.SetParameters(QuickSetMenuSettingsKey.Copy_CopyTimesOption, GetTimeOption(), QuickFlags.kQuickNotSetOptionFlag);

			// OK lets the caller of ShowDialog tell a confirmed copy apart from Cancel.
			DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.CopyButton = new System.Windows.Forms.Button();
			this.MyCancelButton = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.Delimiters = new System.Windows.Forms.Label();
			this.headerCheckBox = new System.Windows.Forms.CheckBox();
			this.delimitersComboBox = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.secondsRadioButton = new System.Windows.Forms.RadioButton();
			this.utcCheckBox = new System.Windows.Forms.CheckBox();
			this.longRadioButton = new System.Windows.Forms.RadioButton();
			this.shortRadioButton = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.CopyPagenumbersCheckBox = new System.Windows.Forms.CheckBox();
			this.CopyTimeCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// CopyButton
			// 
			this.CopyButton.Location = new System.Drawing.Point(116, 227);
			this.CopyButton.Name = "CopyButton";
			this.CopyButton.Size = new System.Drawing.Size(75, 23);
			this.CopyButton.TabIndex = 3;
			this.CopyButton.Text = "Copy";
			this.CopyButton.UseVisualStyleBackColor = true;
			this.CopyButton.Click += new System.EventHandler(this.CopyButton_Click);
			// 
			// MyCancelButton
			// 
			this.MyCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.MyCancelButton.Location = new System.Drawing.Point(197, 227);
			this.MyCancelButton.Name = "MyCancelButton";
			this.MyCancelButton.Size = new System.Drawing.Size(75, 23);
			this.MyCancelButton.TabIndex = 4;
			this.MyCancelButton.Text = "Cancel";
			this.MyCancelButton.UseVisualStyleBackColor = true;
			this.MyCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.Delimiters);
			this.groupBox2.Controls.Add(this.headerCheckBox);
			this.groupBox2.Controls.Add(this.delimitersComboBox);
			this.groupBox2.Location = new System.Drawing.Point(10, 6);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(260, 63);
			this.groupBox2.TabIndex = 23;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Copy text options:";
			// 
			// Delimiters
			// 
			this.Delimiters.AutoSize = true;
			this.Delimiters.Location = new System.Drawing.Point(108, 32);
			this.Delimiters.Name = "Delimiters";
			this.Delimiters.Size = new System.Drawing.Size(55, 13);
			this.Delimiters.TabIndex = 20;
			this.Delimiters.Text = "Delimiters:";
			// 
			// headerCheckBox
			// 
			this.headerCheckBox.AutoSize = true;
			this.headerCheckBox.Location = new System.Drawing.Point(12, 32);
			this.headerCheckBox.Name = "headerCheckBox";
			this.headerCheckBox.Size = new System.Drawing.Size(89, 17);
			this.headerCheckBox.TabIndex = 5;
			this.headerCheckBox.Text = "Header Titles";
			this.headerCheckBox.UseVisualStyleBackColor = true;
			// 
			// delimitersComboBox
			// 
			this.delimitersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.delimitersComboBox.FormattingEnabled = true;
			this.delimitersComboBox.Location = new System.Drawing.Point(169, 28);
			this.delimitersComboBox.Name = "delimitersComboBox";
			this.delimitersComboBox.Size = new System.Drawing.Size(87, 21);
			this.delimitersComboBox.TabIndex = 21;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.secondsRadioButton);
			this.groupBox1.Controls.Add(this.utcCheckBox);
			this.groupBox1.Controls.Add(this.longRadioButton);
			this.groupBox1.Controls.Add(this.shortRadioButton);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.CopyPagenumbersCheckBox);
			this.groupBox1.Controls.Add(this.CopyTimeCheckBox);
			this.groupBox1.Location = new System.Drawing.Point(12, 72);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(260, 149);
			this.groupBox1.TabIndex = 22;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Row options:";
			// 
			// secondsRadioButton
			// 
			this.secondsRadioButton.AutoSize = true;
			this.secondsRadioButton.Location = new System.Drawing.Point(54, 98);
			this.secondsRadioButton.Name = "secondsRadioButton";
			this.secondsRadioButton.Size = new System.Drawing.Size(67, 17);
			this.secondsRadioButton.TabIndex = 10;
			this.secondsRadioButton.TabStop = true;
			this.secondsRadioButton.Text = "Seconds";
			this.secondsRadioButton.UseVisualStyleBackColor = true;
			// 
			// utcCheckBox
			// 
			this.utcCheckBox.AutoSize = true;
			this.utcCheckBox.Location = new System.Drawing.Point(133, 74);
			this.utcCheckBox.Name = "utcCheckBox";
			this.utcCheckBox.Size = new System.Drawing.Size(69, 17);
			this.utcCheckBox.TabIndex = 9;
			this.utcCheckBox.Text = "Utc Time";
			this.utcCheckBox.UseVisualStyleBackColor = true;
			// 
			// longRadioButton
			// 
			this.longRadioButton.AutoSize = true;
			this.longRadioButton.Location = new System.Drawing.Point(54, 73);
			this.longRadioButton.Name = "longRadioButton";
			this.longRadioButton.Size = new System.Drawing.Size(73, 17);
			this.longRadioButton.TabIndex = 8;
			this.longRadioButton.TabStop = true;
			this.longRadioButton.Text = "Long date";
			this.longRadioButton.UseVisualStyleBackColor = true;
			this.longRadioButton.CheckedChanged += new System.EventHandler(this.longRadioButton_CheckedChanged);
			// 
			// shortRadioButton
			// 
			this.shortRadioButton.AutoSize = true;
			this.shortRadioButton.Location = new System.Drawing.Point(54, 50);
			this.shortRadioButton.Name = "shortRadioButton";
			this.shortRadioButton.Size = new System.Drawing.Size(48, 17);
			this.shortRadioButton.TabIndex = 7;
			this.shortRadioButton.TabStop = true;
			this.shortRadioButton.Text = "Time";
			this.shortRadioButton.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(0, 13);
			this.label2.TabIndex = 6;
			// 
			// CopyPagenumbersCheckBox
			// 
			this.CopyPagenumbersCheckBox.AutoSize = true;
			this.CopyPagenumbersCheckBox.Location = new System.Drawing.Point(25, 121);
			this.CopyPagenumbersCheckBox.Name = "CopyPagenumbersCheckBox";
			this.CopyPagenumbersCheckBox.Size = new System.Drawing.Size(114, 17);
			this.CopyPagenumbersCheckBox.TabIndex = 1;
			this.CopyPagenumbersCheckBox.Text = "Add scan numbers";
			this.CopyPagenumbersCheckBox.UseVisualStyleBackColor = true;
			// 
			// CopyTimeCheckBox
			// 
			this.CopyTimeCheckBox.AutoSize = true;
			this.CopyTimeCheckBox.Location = new System.Drawing.Point(25, 27);
			this.CopyTimeCheckBox.Name = "CopyTimeCheckBox";
			this.CopyTimeCheckBox.Size = new System.Drawing.Size(76, 17);
			this.CopyTimeCheckBox.TabIndex = 0;
			this.CopyTimeCheckBox.Text = "Add Times";
			this.CopyTimeCheckBox.UseVisualStyleBackColor = true;
			this.CopyTimeCheckBox.CheckedChanged += new System.EventHandler(this.CopyTimeCheckBox_CheckedChanged);
			// 
			// CopyTextDialog
			// 
			this.AcceptButton = this.CopyButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.MyCancelButton;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.MyCancelButton);
			this.Controls.Add(this.CopyButton);
			this.Name = "CopyTextDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Copy Text to Clipboard";
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void CancelButton_Click(object sender, EventArgs e)
		{
			// Escape also reaches this handler, because MyCancelButton is the form's CancelButton,
			// so both routes end with the Cancel result.
			DialogResult = DialogResult.Cancel;
			this.Close();

		}

		/// <summary>
		/// Disabling keeps each button's checked state, so the chosen format survives unticking Add
		/// Times.
		/// </summary>
		private void CopyTimeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// All three buttons follow the Add Times box together, so their enabled states always
			// match one another.
			shortRadioButton.Enabled = CopyTimeCheckBox.Checked;
			longRadioButton.Enabled = CopyTimeCheckBox.Checked;
			secondsRadioButton.Enabled = CopyTimeCheckBox.Checked;
		}

		/// <summary>
		/// UTC applies only to the long date format, and only while times are included.
		/// </summary>
		private void longRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			// The sender and event arguments are not read, which is why SetTimeOptions can call
			// this handler with null.
			utcCheckBox.Enabled = (CopyTimeCheckBox.Checked && longRadioButton.Checked);
		}
	}
}
