/*
 * Checks the string, file-name and file-moving helpers of one CompactLibrary, plus the licence
 * check, by calling them directly and comparing their results. The path helpers are given
 * backslash paths. The delete helper works on a real temporary folder, and any message box it
 * raises is answered OK so that it can be counted.
 */
using System.IO;
using System.Windows.Forms;
using Licensing;
using NUnit.Framework;

namespace Compact.Tests
{
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class LibraryTests
    {
        /// <summary>
        /// One instance serves every test here, and no test reads state back from it between calls.
        /// </summary>
        private readonly CompactLibrary lib = new CompactLibrary();

        [Test]
        public void PathHelpersSplitBackslashPaths()
        {
            // The directory keeps its trailing backslash, and a bare name with no backslash gives
            // "". The extension is taken after the last dot, so "a.b.txt" gives "txt".
            // fncRemoveExt keeps that dot, giving "C:\data\a.b.", and a name with no dot gives "".
            Assert.AreEqual("C:\\data\\", lib.fncGetDirectory("C:\\data\\a.b.txt"));
            Assert.AreEqual("", lib.fncGetDirectory("a.txt"));
            Assert.AreEqual("txt", lib.fncGetExtension("C:\\data\\a.b.txt"));
            Assert.AreEqual("C:\\data\\a.b.", lib.fncRemoveExt("C:\\data\\a.b.txt"));
            Assert.AreEqual("", lib.fncRemoveExt("noext"));
            // "Documents" is cut to its first six letters plus "~1", while "abc" is short enough
            // to stay as it is. The extension is kept when there is one.
            Assert.AreEqual("C:\\Docume~1\\abc.txt", lib.fncMakeDosCompatible("C:\\Documents\\abc.txt"));
            Assert.AreEqual("C:\\Docume~1\\abc", lib.fncMakeDosCompatible("C:\\Documents\\abc"));
        }

        [Test]
        public void ValidateFileNameRefusesForbiddenCharacters()
        {
            Assert.IsTrue(lib.fncValidateFileName("holiday 01"));
            // Each of the nine characters is tried in the middle of a name, and that character is
            // passed as the failure message so a failing case names it.
            foreach (char c in ":\\/*?<>|\"")
                Assert.IsFalse(lib.fncValidateFileName("a" + c + "b"), c.ToString());
        }

        [Test]
        public void FitStringAndDespace()
        {
            // The 23-character path does not fit in 12, so it becomes ".." plus the last backslash
            // and file name, "..\q1.txt", 9 characters. The 8-character "C:\a.txt" fits and comes
            // back unchanged.
            Assert.AreEqual("..\\q1.txt", lib.fncFitString("C:\\data\\reports\\q1.txt", 12));
            Assert.AreEqual("C:\\a.txt", lib.fncFitString("C:\\a.txt", 12));
            Assert.AreEqual("my_holiday_pic", lib.fncDespace("my holiday pic"));
        }

        [Test]
        public void ContainsBothOverloads()
        {
            Assert.IsTrue(lib.fncContains("holiday", "day"));
            Assert.IsTrue(lib.fncContains("holiday", "h"));
            Assert.IsFalse(lib.fncContains("holiday", "dayx"));
            // An empty needle counts as not contained, and an empty haystack contains nothing; the
            // char overload behaves the same way below.
            Assert.IsFalse(lib.fncContains("holiday", ""));
            Assert.IsFalse(lib.fncContains("", "a"));
            Assert.IsTrue(lib.fncContains("holiday", 'y'));
            Assert.IsFalse(lib.fncContains("holiday", 'z'));
            Assert.IsFalse(lib.fncContains("", 'a'));
        }

        [Test]
        public void DeleteMovesTheFileAndRefusesAClash()
        {
            string dir = App.NewFolder();
            // The separator is appended because the moved file is later found at bin + "a.jpg",
            // plain concatenation.
            string bin = Path.Combine(dir, "bin") + "/";
            Directory.CreateDirectory(bin);
            string file = Path.Combine(dir, "a.jpg");
            File.WriteAllText(file, "x");
            Assert.IsTrue(lib.fncDelete(file, bin));
            Assert.IsFalse(File.Exists(file));
            Assert.IsTrue(File.Exists(bin + "a.jpg"));

            // A second a.jpg now clashes with the copy already in bin. fncDelete must return
            // false, raise exactly one message box and leave the source file in place.
            File.WriteAllText(file, "y");
            using (Dialogs d = Dialogs.MessageBoxes(DialogResult.OK))
            {
                Assert.IsFalse(lib.fncDelete(file, bin));
                Assert.AreEqual(1, d.Seen.Count);
            }
            Assert.IsTrue(File.Exists(file));
            Directory.Delete(dir, true);
        }

        [Test]
        public void CompareVersionGivesUnlicensedForAnInvalidKey()
        {
            LicenseHandler lic = new LicenseHandler();
            // Both a malformed key and entirely empty details must give version.Unlicensed rather
            // than throw.
            Assert.AreEqual(version.Unlicensed, lic.CompareVersion("bob", "bob@mail.example", "not-a-key"));
            Assert.AreEqual(version.Unlicensed, lic.CompareVersion("", "", ""));
        }
    }
}
