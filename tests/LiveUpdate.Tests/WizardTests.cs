/*
 * Checks the wizard's first step against a port nothing listens on, so the database is always
 * unreachable. The tests cover what the form shows on opening and its refusal to leave step one
 * without a package, answering the boxes it raises through Wizard.Answering.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Jalberia.Hippocrates.LiveUpdate;
using Xunit;

namespace LiveUpdate.Tests
{
    public class WizardTests
    {
        [Fact]
        public void OpensAtStepOneWithFolderPackageAndNoAccessText()
        {
            Wizard.Prepare(Wizard.UnusedPort());
            // Set before the form is built, so its label shows this path.
            Program.ZIP_File = "/tmp/update.zip";
            using (LiveUpdateForm form = new LiveUpdateForm())
            {
                // Showing asks about the missing database; the texts of the boxes answered No are
                // collected for the check below.
                string asked = Wizard.Answering(DialogResult.No, form.Show);

                Assert.Contains("База данни не съществува", asked);
                UltraTabControl tabs = Wizard.Get<UltraTabControl>(form, "tcControls");
                Assert.Same(Wizard.Get<UltraTabPageControl>(form, "tabIntroduction").Tab, tabs.SelectedTab);
                Assert.Equal(Color.White, Wizard.Get<UltraLabel>(form, "lblIntroduction").Appearance.BackColor);
                Assert.Equal(Wizard.ApplicationPath, Wizard.Get<UltraLabel>(form, "lblFolderLocation").Text);
                Assert.Equal("/tmp/update.zip", Wizard.Get<UltraLabel>(form, "lblUpdateZIP").Text);
                UltraLabel date = Wizard.Get<UltraLabel>(form, "lblDBVersion");
                // An unreachable database shows a fixed text in red in place of the date.
                Assert.Equal("Няма достъп до такава база!", date.Text);
                Assert.Equal(Color.Red, date.Appearance.ForeColor);
            }
        }

        [Fact]
        public void NextWithoutPackageRefusesAndStaysOnStepOne()
        {
            // Prepare clears Program.ZIP_File, so no package is chosen.
            Wizard.Prepare(Wizard.UnusedPort());
            using (LiveUpdateForm form = new LiveUpdateForm())
            {
                Wizard.Answering(DialogResult.No, form.Show);

                string shown = Wizard.Answering(DialogResult.OK, Wizard.Get<Button>(form, "btnNext").PerformClick);

                // Exactly one box is expected; Answering ends each text with a line break.
                Assert.Equal("Грешка: Изберете пакет за обновяване\n", shown);
                Assert.Equal(1, Wizard.Get<int>(form, "mCurrentStep"));
            }
        }
    }
}
