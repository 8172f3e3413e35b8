/*
 * Runs FileUtils.Copy on fresh temporary folders and RegistryUtils.ReadKey against a key it makes
 * in the LocalMachine hive.
 */
using System;
using System.IO;
using Jalberia.Hippocrates.LiveUpdate;
using Microsoft.Win32;
using Xunit;

namespace LiveUpdate.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void CopyReplacesReadOnlyTargetsAndCopiesSubfolders()
        {
            // A new GUID in the name keeps each run's folders apart.
            string source = Path.Combine(Path.GetTempPath(), "copy-" + Guid.NewGuid().ToString("N"));
            string target = source + "-target";
            Directory.CreateDirectory(Path.Combine(source, "bin"));
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(source, "app.config"), "new");
            File.WriteAllText(Path.Combine(source, "bin", "lib.dll"), "lib");
            File.WriteAllText(Path.Combine(target, "app.config"), "old");
            // A read-only target checks that Copy still replaces it.
            File.SetAttributes(Path.Combine(target, "app.config"), FileAttributes.ReadOnly);

            // Copies source into target, including the bin subfolder, which does not yet exist
            // there.
            FileUtils.Copy(source, target);

            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "app.config")));
            Assert.Equal("lib", File.ReadAllText(Path.Combine(target, "bin", "lib.dll")));
        }

        [Fact]
        public void ReadKeyReturnsTheValueOrNullForMissingKeyOrValue()
        {
            const string path = @"SOFTWARE\LiveUpdateTests";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
                key.SetValue("InstDir", "/opt/app");
            try
            {
                Assert.Equal("/opt/app", RegistryUtils.ReadKey(path, "InstDir"));
                Assert.Null(RegistryUtils.ReadKey(path, "Missing"));
                // A missing key gives null just as a missing value does.
                Assert.Null(RegistryUtils.ReadKey(path + @"\Missing", "InstDir"));
            }
            finally
            {
                // Removes the test key even when an assert fails.
                Registry.LocalMachine.DeleteSubKeyTree(path);
            }
        }
    }
}
