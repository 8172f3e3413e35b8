/*
 * Checks how the form reads the database date in step one and runs dbupdate.sql in step two, plus
 * SQLScript's splitting on its own. PrepareWithDatabase points web.config at the in-process server
 * and loads example-db.sql into the database file. The results are then read straight from that
 * file with Wizard.Query rather than through the form.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Jalberia.Hippocrates.LiveUpdate;
using Xunit;

namespace LiveUpdate.Tests
{
    /// <summary>
    /// Steps 1 and 2 against the SQL Server stand-in, started in this process.
    /// </summary>
    public class UpdateTests
    {
        /// <summary>
        /// The 2023-12-01 section comes before the database's own date marker and must be skipped,
        /// while both later batches run; the Cyrillic name, packed in Windows-1251, checks the text
        /// arrives intact.
        /// </summary>
        private const string Script =
            "/* DB Changes After Program Version 2023-12-01 */\r\n" +
            "INSERT INTO INI VALUES ('OLD', 'Skipped', 'x');\r\n" +
            "GO\r\n" +
            "/* DB Changes After Program Version 2024-01-15 */\r\n" +
            "CREATE TABLE PATIENT (NAME TEXT);\r\n" +
            "GO\r\n" +
            "INSERT INTO PATIENT VALUES ('Иван Петров');\r\n" +
            "GO\r\n";

        [Fact]
        public void StepOneShowsTheDatabaseDate()
        {
            Wizard.PrepareWithDatabase();
            using (LiveUpdateForm form = new LiveUpdateForm())
            {
                UltraLabel date = Wizard.Get<UltraLabel>(form, "lblDBVersion");
                Assert.Equal("2024-01-15", date.Text);
                // Red is the colour used when the database cannot be reached, as WizardTests
                // shows.
                Assert.NotEqual(Color.Red, date.Appearance.ForeColor);
            }
        }

        [Fact]
        public void StepTwoRunsOnlyTheBatchesAfterTheDatesMarker()
        {
            Wizard.PrepareWithDatabase();
            Program.ZIP_File = Wizard.Package(Script);
            using (LiveUpdateForm form = new LiveUpdateForm())
            {
                form.Show();
                // An empty result means step two opened no message box at all.
                string shown = Wizard.Answering(DialogResult.OK, Wizard.Get<Button>(form, "btnNext").PerformClick);

                Assert.Equal("", shown);
                Assert.Equal("Обновяването на базата завърши успешно", Wizard.Get<Label>(form, "lblUpdateDB").Text);
                // ExecuteScalar returns SQLite counts as long, hence 0L.
                Assert.Equal(0L, Wizard.Query("SELECT count(*) FROM INI WHERE INI_SECTION = 'OLD'"));
                Assert.Equal("Иван Петров", Wizard.Query("SELECT NAME FROM PATIENT"));
            }
        }

        [Fact]
        public void ScriptWithoutTheDatesMarkerIsRefusedAndEndsTheWizard()
        {
            Wizard.PrepareWithDatabase();
            // The only marker is for 2023-12-01, not the database's 2024-01-15, so SQLScript
            // yields its wrong_version result instead of batches.
            Program.ZIP_File = Wizard.Package("/* DB Changes After Program Version 2023-12-01 */\r\nCREATE TABLE NEVER (ID INTEGER);\r\nGO\r\n");
            using (LiveUpdateForm form = new LiveUpdateForm())
            {
                form.Show();
                string shown = Wizard.Answering(DialogResult.OK, Wizard.Get<Button>(form, "btnNext").PerformClick);

                Assert.Contains("Грешка при генериране на SQL командите", shown);
                Assert.Contains("Обновяването на базата е неуспешно!", shown);
                // Refusing the script jumps the wizard to step four rather than leaving it on step
                // two.
                Assert.Equal(4, Wizard.Get<int>(form, "mCurrentStep"));
                Assert.Equal(0L, Wizard.Query("SELECT count(*) FROM sqlite_master WHERE name = 'NEVER'"));
            }
        }

        [Fact]
        public void FailingBatchRestoresTheDatabaseFromTheBackup()
        {
            Wizard.PrepareWithDatabase();
            // The first batch succeeds and changes the stored date; the second fails on a missing
            // table.
            Program.ZIP_File = Wizard.Package("/* DB Changes After Program Version 2024-01-15 */\r\n" +
                "CREATE TABLE PATIENT (NAME TEXT);\r\nUPDATE INI SET INI_VALUE = '2024-06-01';\r\nGO\r\n" +
                "INSERT INTO MISSING VALUES (1);\r\nGO\r\n");
            using (LiveUpdateForm form = new LiveUpdateForm())
            {
                form.Show();
                string shown = Wizard.Answering(DialogResult.OK, Wizard.Get<Button>(form, "btnNext").PerformClick);

                Assert.Contains("no such table: MISSING", shown);
                Assert.Contains("Ще възстановя базата данни.", shown);
                // The old date and the absent PATIENT table show the first batch was undone by the
                // restore, not merely that later batches stopped.
                Assert.Equal("2024-01-15", Wizard.Query("SELECT INI_VALUE FROM INI"));
                Assert.Equal(0L, Wizard.Query("SELECT count(*) FROM sqlite_master WHERE name = 'PATIENT'"));
                Assert.Equal(4, Wizard.Get<int>(form, "mCurrentStep"));
            }
        }

        [Fact]
        public void FailedBackupRunsNoBatch()
        {
            Wizard.PrepareWithDatabase();
            // A folder where the backup file should go makes the backup fail.
            System.IO.Directory.CreateDirectory(System.IO.Path.ChangeExtension(Wizard.DatabaseFile, ".bak"));
            Program.ZIP_File = Wizard.Package(Script);
            using (LiveUpdateForm form = new LiveUpdateForm())
            {
                form.Show();
                string shown = Wizard.Answering(DialogResult.OK, Wizard.Get<Button>(form, "btnNext").PerformClick);

                // No restore message is expected because no backup exists to restore from; the
                // missing PATIENT table shows no batch ran.
                Assert.Contains("BACKUP database", shown);
                Assert.DoesNotContain("Ще възстановя", shown);
                Assert.Equal(0L, Wizard.Query("SELECT count(*) FROM sqlite_master WHERE name = 'PATIENT'"));
                Assert.Equal("Обновяването на базата е неуспешно", Wizard.Get<Label>(form, "lblUpdateDB").Text);
            }
        }

        [Fact]
        public void ScriptSplitsOnGoLinesFromTheMarkerOrWhole()
        {
            // Holds text before the marker, a lower-case go line, GO inside a line and a word
            // starting with GO, to show only a GO alone on its line splits, in any case.
            string script = "A\r\n/* DB Changes After Program Version 1 */\r\nB\r\ngo\r\nC GO D\r\nGOODS E\r\nGO\r\n";

            // From the marker: the go line leaves the line breaks on each side in the neighbouring
            // pieces, and the final GO leaves a last piece of just a line break, three pieces in
            // all.
            string[] fromMarker = new SQLScript(script, "1").GetSQLScript();
            // A null version splits the whole script, so the first piece also holds the A line
            // before the marker.
            string[] whole = new SQLScript(script, null).GetSQLScript();
            // A version with no matching marker gives the single item wrong_version.
            string[] missing = new SQLScript(script, "2").GetSQLScript();

            Assert.Equal(new[] { "/* DB Changes After Program Version 1 */\r\nB\r\n", "\r\nC GO D\r\nGOODS E\r\n", "\r\n" }, fromMarker);
            Assert.Equal("A\r\n" + fromMarker[0], whole[0]);
            Assert.Equal(3, whole.Length);
            Assert.Equal(new[] { "wrong_version" }, missing);
        }
    }
}
