// Stand-in for the outside software-update library, for running here: reads the update feed, compares
// the newest version in it with the running one, says what it found and keeps the update options.
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SoftwareUpdateLibrary
{
    public class CheckForUpDatesParameters
    {
        public bool CheckForUpdates { get; set; }
        public DateTime LastCheckedDate { get; set; }
        /// <summary>Days between automatic checks.</summary>
        public int Frequency2Check { get; set; }

        public CheckForUpDatesParameters(bool checkForUpdates, DateTime lastCheckedDate, int frequency2Check)
        {
            CheckForUpdates = checkForUpdates;
            LastCheckedDate = lastCheckedDate;
            Frequency2Check = frequency2Check;
        }
    }

    public interface SoftwareUpdateI
    {
        CheckForUpDatesParameters UpdateParameterI();
        void ShowPreferenceWindow(Form owner);
        void CheckForUpdate(Form owner, bool userAsked);
        bool TimeToCheckForUpdates(Form owner);
    }

    public class SoftwareUpdate : SoftwareUpdateI
    {
        private readonly string mVersion, mFeedUrl;
        private readonly CheckForUpDatesParameters mParameters;
        private readonly Icon mIcon;

        public SoftwareUpdate(string guid, string version, string feedUrl, CheckForUpDatesParameters parameters, Icon icon, string language)
        {
            mVersion = version;
            mFeedUrl = feedUrl;
            mParameters = parameters;
            mIcon = icon;
        }

        public CheckForUpDatesParameters UpdateParameterI()
        {
            return mParameters;
        }

        public bool TimeToCheckForUpdates(Form owner)
        {
            return mParameters.CheckForUpdates && DateTime.Now >= mParameters.LastCheckedDate.AddDays(mParameters.Frequency2Check);
        }

        /// <summary>
        /// userAsked: report every outcome; otherwise (the start-up check) only a newer version is shown.
        /// </summary>
        public void CheckForUpdate(Form owner, bool userAsked)
        {
            Version newest = null;
            try
            {
                var request = WebRequest.Create(mFeedUrl);
                request.Timeout = 5000;
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                    newest = NewestVersion(reader.ReadToEnd());
            }
            catch (Exception)
            {
            }
            mParameters.LastCheckedDate = DateTime.Now;

            var current = new Version(mVersion);
            string text;
            if (newest != null && newest > current)
                text = "Version " + newest + " is available. You have version " + current + ".";
            else if (!userAsked)
                return;
            else if (newest != null)
                text = "You have the newest version (" + current + ").";
            else
                text = "The update feed " + mFeedUrl + " can't be reached or read.";
            MessageBox.Show(owner, text, "Check for Updates", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The highest version named in a plist or appcast feed ("version" keys, elements or attributes).
        /// Plain version="…" attributes (XML declaration, plist and rss elements) give the format's version and are skipped.
        /// </summary>
        private static Version NewestVersion(string feed)
        {
            feed = Regex.Replace(feed, @"\sversion\s*=\s*[""'][^""']*[""']", "");
            Version newest = null;
            foreach (Match m in Regex.Matches(feed, @"version[^\d<]*(?:</key>\s*<string>)?\s*(\d+(?:\.\d+){1,3})", RegexOptions.IgnoreCase))
            {
                var v = new Version(m.Groups[1].Value);
                if (newest == null || v > newest)
                    newest = v;
            }
            return newest;
        }

        public void ShowPreferenceWindow(Form owner)
        {
            var check = new CheckBox { Text = "Check for updates automatically", Checked = mParameters.CheckForUpdates, AutoSize = true, Location = new Point(12, 12) };
            var label = new Label { Text = "Days between checks:", AutoSize = true, Location = new Point(12, 46) };
            var days = new NumericUpDown { Minimum = 1, Maximum = 365, Value = Math.Max(1, Math.Min(365, mParameters.Frequency2Check)), Location = new Point(160, 44), Width = 60 };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(64, 80) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(148, 80) };
            using (var form = new Form { Text = "Update Options", Icon = mIcon, ClientSize = new Size(240, 115), FormBorderStyle = FormBorderStyle.FixedDialog,
                                         MaximizeBox = false, MinimizeBox = false, StartPosition = FormStartPosition.CenterParent, AcceptButton = ok, CancelButton = cancel })
            {
                form.Controls.AddRange(new Control[] { check, label, days, ok, cancel });
                if (form.ShowDialog(owner) != DialogResult.OK)
                    return;
                mParameters.CheckForUpdates = check.Checked;
                mParameters.Frequency2Check = (int)days.Value;
            }
        }
    }
}
