/*
 * Shows an alert listing backup items that will be left out, with localized text for each. The
 * constructor stores the flags and OsVer, then Initialize builds the strings into public
 * properties. AlertContent is always filled. The Samsung Notes and health title and content are
 * filled only when their flag is set and stay null otherwise.
 */
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Helpers;

namespace SmartSwitchApp.Views.Backup.Dialogs
{
    public sealed partial class BackupAlertExcludedContents : Page
    {

        // Entry

        public BackupAlertExcludedContents(
            bool samsungNote, bool shealth, bool securefolder, int osVer)
        {

            this.InitializeComponent();

            SamsungNote = samsungNote;
            Shealth = shealth;
            Securefolder = securefolder;

            OsVer = osVer;

            // Initialize reads the flags and OsVer assigned above, so it must stay after these
            // assignments.
            Initialize();

        }

        // UI Actions

        private void Initialize()
        {

            // The general message and its instruction are joined by a newline, so they show as two
            // lines.
            AlertContent = "MSG_BackupExcludedContent".GetLocalized() + "\n" +
                "MSG_BackupExcludedContentInstruction".GetLocalized();

            if (SamsungNote)
            {

                // OsVer 34 or above picks the MNU_AppName_NOTES key, and 33 or below picks
                // MNU_NewSamsungNotes.
                SamsungNoteTitle =
                    (OsVer >= 34 ?
                    "MNU_AppName_NOTES" :
                    "MNU_NewSamsungNotes").GetLocalized();

                // The chosen title fills the localized unlock template, so the instruction names
                // the same app as the title.
                string SamsungNoteUnlockInstruction =
                    string.Format(
                        "MSG_UnlockBnRItems2Backup".GetLocalized(),
                        SamsungNoteTitle);

                SamsungNoteContent =
                    ("MSG_SamsungNotesBackUpExcludeLocked".GetLocalized() +
                    " " + SamsungNoteUnlockInstruction);

            }

            if (Shealth)
            {

                // This uses the same OsVer 34 threshold as the notes title.
                ShealthTitle = (OsVer >= 34 ?
                    "MNU_AppName_HEALTH" :
                    "MNU_SamsungHealth").GetLocalized();

                ShealthContent =
                    "MSG_PasswordLockEnable".GetLocalized() +
                    " " + "MSG_PasswordRelease".GetLocalized();

            }

        }

        // Bindings

        public string AlertContent { get; set; }

        public bool Securefolder { get; set; }
        public bool Shealth { get; set; }
        public string ShealthTitle { get; set; }
        public string ShealthContent { get; set; }
        public bool SamsungNote { get; set; }
        public string SamsungNoteTitle { get; set; }
        public string SamsungNoteContent { get; set; }
        private int OsVer { get; set; }
    }
}
