/*
 * Drives LiveUpdateForm through choosing a package, extracting it in step three and finishing in
 * step four, reading the form's private controls through Wizard.Get. Each test first resets the
 * shared static state (web.config, App_Data, the working folder and Program.ZIP_File) with
 * Wizard.Prepare or PrepareWithDatabase. Message boxes raised during a click are answered by
 * Wizard.Answering on a watcher thread, so the modal calls return and the test can go on.
 */
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Jalberia.Hippocrates.LiveUpdate;
using Xunit;

namespace LiveUpdate.Tests
{
    /// <summary>
    /// Choosing the package, step 3 and step 4.
    /// </summary>
    public class StepsTests
    {
        /// <summary>
        /// One batch under the marker for 2024-01-15, the date the example database holds, so step
        /// two accepts it and runs it before extraction.
        /// </summary>
        private const string Script = "/* DB Changes After Program Version 2024-01-15 */\r\nCREATE TABLE DOCTOR (NAME TEXT);\r\nGO\r\n";

        [Fact]
        public void ChosenPackageShowsInTheLabel()
        {
            // A port nothing listens on leaves the database unreachable, so this test needs no
            // server.
            Wizard.Prepare(Wizard.UnusedPort());
            using (LiveUpdateForm form = new LiveUpdateForm())
            {
                // With no reachable database the form asks a question while showing; answering No
                // lets Show return.
                Wizard.Answering(DialogResult.No, form.Show);
                FileDialog dialog = Wizard.Get<OpenFileDialog>(form, "dlgOpenArchive");
                // These are private fields of the runtime's FileDialog; if a field is absent,
                // GetField returns null and the test fails with an exception here.
                ComboBox name = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                Button open = (Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                string package = Path.Combine(Path.GetTempPath(), "chosen.zip");
                // The file must exist so the dialog accepts it when Open is pressed.
                File.WriteAllText(package, "");
                // Types the name into the dialog and presses Open, as a user would.
                Thread user = new Thread(() =>
                {
                    // Polls up to 200 times 50 ms, about 10 seconds, because ShowDialog blocks the
                    // test thread until this thread closes the dialog.
                    for (int i = 0; i < 200 && !(name.IsHandleCreated && name.FindForm().Visible); i++)
                        Thread.Sleep(50);
                    // If the dialog never opened, nothing is clicked and the asserts below fail;
                    // Invoke runs the typing on the thread that owns the dialog.
                    if (name.IsHandleCreated)
                        name.Invoke(new MethodInvoker(() => { name.Text = package; open.PerformClick(); }));
                });
                user.Start();

                // Opens the dialog modally on this thread; it returns once the worker thread has
                // pressed Open.
                Wizard.Get<UltraButton>(form, "btnChooseArchive").PerformClick();

                user.Join();
                Assert.Equal(package, Wizard.Get<UltraLabel>(form, "lblUpdateZIP").Text);
                // The chosen path is also kept in the static Program.ZIP_File, which the later
                // steps read.
                Assert.Equal(package, Program.ZIP_File);
            }
        }

        [Fact]
        public void StepThreeExtractsThePackageAndSkipsEscapingEntries()
        {
            Wizard.PrepareWithDatabase();
            // The escaping entry would land here, beside the install folder, if its path were
            // followed.
            string escaped = Path.Combine(Directory.GetParent(Wizard.ApplicationPath).FullName, "escaped.txt");
            string existing = Path.Combine(Wizard.DataFolder, "notes.txt");
            // Removes any leftover from an earlier run so the final check is meaningful.
            File.Delete(escaped);
            File.WriteAllText(existing, "old");
            // Entry names are relative to the install folder, so Server/App_Data/notes.txt must
            // overwrite the existing file.
            Program.ZIP_File = Wizard.Package(Script, "docs/manual.txt", "manual", "Server/App_Data/notes.txt", "new", "../escaped.txt", "out");
            using (LiveUpdateForm form = new LiveUpdateForm())
            {
                form.Show();
                Button next = Wizard.Get<Button>(form, "btnNext");
                // The first click runs step two, the database update, with its boxes answered; the
                // second runs the extraction.
                Wizard.Answering(DialogResult.OK, next.PerformClick);
                next.PerformClick();

                Assert.Equal("manual", File.ReadAllText(Path.Combine(Wizard.ApplicationPath, "docs", "manual.txt")));
                Assert.Equal("new", File.ReadAllText(existing));
                Assert.False(File.Exists(escaped));
                Assert.Equal("Разархивирането приключи!", Wizard.Get<UltraLabel>(form, "lblExtractFiles2").Text);
            }
        }

        [Fact]
        public void StepFourFinishesAndNextClosesTheWizard()
        {
            Wizard.PrepareWithDatabase();
            Program.ZIP_File = Wizard.Package(Script);
            using (LiveUpdateForm form = new LiveUpdateForm())
            {
                form.Show();
                Button next = Wizard.Get<Button>(form, "btnNext");
                // Three clicks, for steps two, three and four, bring the wizard from step one to
                // the finish tab.
                Wizard.Answering(DialogResult.OK, () => { for (int step = 2; step <= 4; step++) next.PerformClick(); });

                Assert.Same(Wizard.Get<UltraTabPageControl>(form, "tabFinish").Tab, Wizard.Get<UltraTabControl>(form, "tcControls").SelectedTab);
                Assert.False(Wizard.Get<Button>(form, "btnPrev").Enabled);
                Assert.Equal("Изход", next.Text);
                // On the last step the relabelled button closes the form, which disposes it.
                next.PerformClick();
                Assert.True(form.IsDisposed);
            }
        }
    }
}
