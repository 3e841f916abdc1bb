/*
 * Checks BupDateTime's display text built from backup folder names, and BupSubject's titles read
 * from the original .sdf file together with its orphaned flag; each test uses fresh random temp
 * directories from newDir.
 */
using System.IO;
using Ralroro.ManageAutoBackups;
using Xunit;

namespace ScientificComputing.Tests
{
    public class ListBackupsTests
    {
        private static string newDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void BupDateTime_TurnsTheFolderNameIntoItsDateText()
        {
            Assert.Equal("31st January 2020 12:30:45", new BupDateTime("2020_01_31_12_30_45", "f").DispValue);
            // Dashes, a space and dots parse as well as underscores; day 2 is padded with a space
            // and gets its ordinal, 2nd.
            Assert.Equal(" 2nd March 2021 09:05:07", new BupDateTime("2021-03-02 09.05.07", "f").DispValue);
        }

        [Fact]
        public void BupSubject_ReadsTitlesFromTheSdf_AndIsOrphanedWhenTheOriginalIsGone()
        {
            var orgDir = newDir();
            var container = newDir();
            File.WriteAllText(Path.Combine(orgDir, "pump.sdf"), "<Model><Titles><Title>Main line</Title><Title>Case 2</Title></Titles></Model>");

            var subject = new BupSubject(container, "pump", orgDir);
            Assert.False(subject.IsOrphanedBackup);
            Assert.Equal("Titles:-\nMain line\nCase 2\n", subject.Titles);

            File.Delete(Path.Combine(orgDir, "pump.sdf"));
            // Built again after the .sdf is deleted, which makes the backup orphaned and its
            // titles unavailable.
            subject = new BupSubject(container, "pump", orgDir);
            Assert.True(subject.IsOrphanedBackup);
            Assert.Equal("Titles: (Not available)", subject.Titles);
        }
    }
}
