/*
 * Shows a start dialog that works on a WelComeCenterSettings object and changes its two settable
 * values in place: the check box writes ShowWelcomeCenterOnStartUp, and the folder dialog writes
 * WelcomeCenterProjectHome. The list shows the files in that folder that have the configured
 * extension. Each choice goes through Choose, which sets LoadFile and File2Open and closes the
 * dialog with OK. Close gives Cancel and leaves both properties at their defaults. The caller
 * reads the properties, and the changed settings object, after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ManagementLayerNS.UserInterface.HelpMenu
{
    /// <summary>
    /// What the welcome center shows and the two choices it hands back: whether it opens at
    /// start-up and the project folder whose documents it lists.
    /// </summary>
    public class WelComeCenterSettings
    {
        public WelComeCenterSettings(Icon appIcon, Icon documentIcon, string extension, bool showWelcomeCenterOnStartUp, string welcomeCenterProjectHome)
        {
            AppIcon = appIcon;
            DocumentIcon = documentIcon;
            Extension = extension;
            ShowWelcomeCenterOnStartUp = showWelcomeCenterOnStartUp;
            WelcomeCenterProjectHome = welcomeCenterProjectHome;
        }

        public Icon AppIcon { get; }
        public Icon DocumentIcon { get; }
        public string Extension { get; }
        /// <summary>
        /// Settable because the welcome center writes the user's choice back into this object,
        /// where the caller can read it after the dialog closes.
        /// </summary>
        public bool ShowWelcomeCenterOnStartUp { get; set; }
        public string WelcomeCenterProjectHome { get; set; }
    }

    /// <summary>
    /// Start page: a blank file, the open-file dialog, or one of the documents in the project
    /// folder. Picking a document leaves LoadFile at BlankFile with File2Open naming it.
    /// </summary>
    public class WelcomeCenter : Form
    {
        /// <summary>
        /// OpenFile comes only from the Open button, and File2Open is always empty with it.
        /// </summary>
        public enum ActionE { BlankFile, OpenFile }

        private readonly WelComeCenterSettings mSettings;
        /// <summary>
        /// Every item uses image index 0, which exists only when a DocumentIcon was given and the
        /// constructor added it.
        /// </summary>
        private readonly ListView mFilesListView = new ListView { Location = new Point(12, 64), Size = new Size(360, 180), View = View.List, SmallImageList = new ImageList() };
        private readonly Label mHomeLabel = new Label { Location = new Point(12, 42), Size = new Size(280, 16), AutoEllipsis = true };

        /// <summary>
        /// BlankFile is both the default and the value set when a listed document is picked, so an
        /// empty File2Open is what marks a new blank file.
        /// </summary>
        public ActionE LoadFile { get; private set; } = ActionE.BlankFile;
        public string File2Open { get; private set; } = string.Empty;

        public WelcomeCenter(WelComeCenterSettings settings)
        {
            mSettings = settings;
            Icon = settings.AppIcon;
            Text = "Welcome";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(384, 290);

            var blankButton = new Button { Text = "New file", Location = new Point(12, 10), Size = new Size(90, 23) };
            blankButton.Click += (s, e) => Choose(ActionE.BlankFile, string.Empty);
            var openButton = new Button { Text = "Open...", Location = new Point(108, 10), Size = new Size(90, 23) };
            openButton.Click += (s, e) => Choose(ActionE.OpenFile, string.Empty);
            var homeButton = new Button { Text = "Folder...", Location = new Point(297, 38), Size = new Size(75, 23) };
            homeButton.Click += homeButton_Click;
            var startUpCheckBox = new CheckBox { Text = "Show at start-up", Location = new Point(12, 256), AutoSize = true, Checked = settings.ShowWelcomeCenterOnStartUp };
            // Writes straight into the shared settings object, so the change holds even when the
            // dialog is left with Close.
            startUpCheckBox.CheckedChanged += (s, e) => mSettings.ShowWelcomeCenterOnStartUp = startUpCheckBox.Checked;
            var closeButton = new Button { Text = "Close", Location = new Point(297, 252), DialogResult = DialogResult.Cancel };
            // ItemActivate acts on the selected item, so SelectedItems[0] is the activated file,
            // and its Tag holds the full path stored by ListFiles.
            mFilesListView.ItemActivate += (s, e) => Choose(ActionE.BlankFile, (string)mFilesListView.SelectedItems[0].Tag);
            if (settings.DocumentIcon != null)
                mFilesListView.SmallImageList.Images.Add(settings.DocumentIcon);
            Controls.AddRange(new Control[] { blankButton, openButton, mHomeLabel, homeButton, mFilesListView, startUpCheckBox, closeButton });
            CancelButton = closeButton;
            // The list is filled here once, and again only after a new folder is picked.
            ListFiles();
        }

        private void Choose(ActionE action, string file)
        {
            LoadFile = action;
            File2Open = file;
            // Setting DialogResult on a modal form closes it, so every choice ends ShowDialog.
            DialogResult = DialogResult.OK;
        }

        private void ListFiles()
        {
            mFilesListView.Items.Clear();
            string home = mSettings.WelcomeCenterProjectHome;
            mHomeLabel.Text = home;
            // A null, empty or missing folder leaves the list empty, while the label still shows
            // the stored text.
            if (string.IsNullOrEmpty(home) || !Directory.Exists(home))
                return;
            // With Extension "dat" the pattern is "*.dat". GetFiles searches only the folder
            // itself, not its subfolders, and the full path goes into Tag.
            foreach (string file in Directory.GetFiles(home, "*." + mSettings.Extension))
                mFilesListView.Items.Add(new ListViewItem(Path.GetFileName(file), 0) { Tag = file });
        }

        private void homeButton_Click(object sender, EventArgs e)
        {
            // A null folder becomes an empty SelectedPath, so the dialog opens at its own default
            // location.
            using (var dlg = new FolderBrowserDialog { SelectedPath = mSettings.WelcomeCenterProjectHome ?? string.Empty })
            {
                // On Cancel, the stored folder and the listed files stay as they were.
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                mSettings.WelcomeCenterProjectHome = dlg.SelectedPath;
                ListFiles();
            }
        }
    }
}
