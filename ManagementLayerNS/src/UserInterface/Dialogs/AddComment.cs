/*
 * A modal dialog that collects comment text for a selection and saves it to the master data
 * store's comment list. The constructor builds the controls, creates a CommentsSettings from the
 * selection and shows its comment text. Add optionally moves the comment to the end, stores it and
 * returns OK.
 */
using DataStore;
using InterfaceFactoryNS.CommonTypes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ManagementLayerNS.UserInterface.Dialogs
{
  public class AddComment : DialogBaseClass
  {
    readonly CommentsSettings newComments;
    readonly IManagementObjectCollection _mManagementObjectCollection;

    private IContainer components;
    private TextBox InputTextBox;
    private RadioButton pointSelectionButton;
    private Button MyAddButton;
    private Button MyCancelButton;
    private RadioButton endOfBlockButton;

    public AddComment()
    {
    }

    public AddComment(IManagementObjectCollection managementObjectCollection, SelectionV2C selection)
    {
      SetupUI(DialogStyeE.FixedSingleE);
      InitializeComponent();
      newComments = new CommentsSettings(selection);
      _mManagementObjectCollection = managementObjectCollection;
      // Runs last because it needs both the controls and newComments to exist.
      UpdateDialog();
    }

    private void UpdateDialog()
    {
      InputTextBox.Text = newComments.Comment;
      // Selecting the prefilled text lets the user's typing replace it.
      InputTextBox.SelectAll();
      pointSelectionButton.Checked = true;
    }

    private void MyAddButton_Click(object sender, EventArgs e)
    {
      if (endOfBlockButton.Checked)
      {
        newComments.AtEnd();
      }
      newComments.Comment = InputTextBox.Text;
      // With a null collection nothing is stored, but the dialog still returns OK.
      _mManagementObjectCollection?.StoragetLayer.GetMasterDataStore().CommentsSettingsList.AddComment(newComments);
      // Setting DialogResult on a modal form closes it.
      DialogResult = DialogResult.OK;
    }

    private void MyCancelButton_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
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
      InputTextBox = new TextBox();
      pointSelectionButton = new RadioButton();
      MyAddButton = new Button();
      MyCancelButton = new Button();
      endOfBlockButton = new RadioButton();
      SuspendLayout();
      // InputTextBox
      InputTextBox.Location = new Point(13, 13);
      InputTextBox.Name = "InputTextBox";
      InputTextBox.Size = new Size(360, 20);
      InputTextBox.TabIndex = 1;
      InputTextBox.Text = "New Comment";
      // pointSelectionButton
      pointSelectionButton.AutoSize = true;
      pointSelectionButton.Checked = true;
      pointSelectionButton.Location = new Point(12, 39);
      pointSelectionButton.Name = "pointSelectionButton";
      pointSelectionButton.Size = new Size(108, 17);
      pointSelectionButton.TabIndex = 2;
      pointSelectionButton.TabStop = true;
      pointSelectionButton.Text = "Insert at &selection";
      pointSelectionButton.UseVisualStyleBackColor = true;
      pointSelectionButton.Visible = false;
      // MyAddButton
      MyAddButton.Location = new Point(216, 62);
      MyAddButton.Name = "MyAddButton";
      MyAddButton.Size = new Size(75, 23);
      MyAddButton.TabIndex = 3;
      MyAddButton.Text = "&Add";
      MyAddButton.UseVisualStyleBackColor = true;
      MyAddButton.Click += MyAddButton_Click;
      // MyCancelButton
      MyCancelButton.DialogResult = DialogResult.Cancel;
      MyCancelButton.Location = new Point(298, 62);
      MyCancelButton.Name = "MyCancelButton";
      MyCancelButton.Size = new Size(75, 23);
      MyCancelButton.TabIndex = 4;
      MyCancelButton.Text = "Cancel";
      MyCancelButton.UseVisualStyleBackColor = true;
      MyCancelButton.Click += MyCancelButton_Click;
      // endOfBlockButton
      endOfBlockButton.AutoSize = true;
      endOfBlockButton.Location = new Point(12, 62);
      endOfBlockButton.Name = "endOfBlockButton";
      endOfBlockButton.Size = new Size(120, 17);
      endOfBlockButton.TabIndex = 5;
      endOfBlockButton.Text = "Insert at end of &data";
      endOfBlockButton.UseVisualStyleBackColor = true;
      endOfBlockButton.Visible = false;
      // AddComment
      AcceptButton = MyAddButton;
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = MyCancelButton;
      ClientSize = new Size(384, 92);
      Controls.Add(endOfBlockButton);
      Controls.Add(MyCancelButton);
      Controls.Add(MyAddButton);
      Controls.Add(pointSelectionButton);
      Controls.Add(InputTextBox);
      Name = "AddComment";
      Text = "Add Comment";
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
