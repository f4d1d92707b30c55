/*
 * Runs the whole program through its entry point with scripted input lines, then checks both the
 * window printed to standard output and the files left on disk. A test lays out library folders
 * under a fresh home and runs one or more sessions. It then reads the last printed line of a
 * control and the sorted names in a library folder. Files persist across the sessions of one test,
 * while the window starts anew in each session.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace MenedżerDokumentów.Tests {
    // Each test runs the program as a user does, with HOME at a new empty folder.
    public class MainPageTests {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own empty folder from
        /// this initializer.
        /// </summary>
        private readonly string home = Directory.CreateTempSubdirectory().FullName;

        public MainPageTests() {
            // The variable is set for the whole process before the test body runs, and the next
            // test's constructor overwrites it.
            Environment.SetEnvironmentVariable("HOME", home);
        }

        // Files, and folders where the path ends with "/".
        private void Make(params string[] paths) {
            foreach (string path in paths) {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(home, path)));
                if (!path.EndsWith("/")) {
                    File.WriteAllText(Path.Combine(home, path), path);
                }
            }
        }

        private string Entries(string library) {
            // Names are in ordinal order and joined by spaces, so an empty library gives "" and
            // "Wakacje a.jpg" puts the capital letter first.
            return string.Join(" ", Directory.GetFileSystemEntries(Path.Combine(home, library)).Select(Path.GetFileName).Order(StringComparer.Ordinal));
        }

        /// <summary>
        /// Each call starts a new app through Main with the lines as standard input. The last line
        /// needs no newline, and the end of input stops the host's loop. The output holds every
        /// print of the window, not just the last.
        /// </summary>
        private static string Run(params string[] lines) {
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(string.Join("\n", lines)));
            Console.SetOut(output);
            typeof(MainPage).Assembly.EntryPoint.Invoke(null, null);
            return output.ToString();
        }

        // The control's line in the last print of the window.
        private static string Last(string output, string name) {
            // Splitting on space and colon takes the control name from both "LewyPanel [-1]:
            // a.jpg" and "LewyNazwa: raport.txt". Last throws if no line has that name.
            return output.Split('\n').Last(line => line.Split(' ', ':')[0] == name);
        }

        [Fact]
        public void StartListsTheLibrariesAndTheirItems() {
            Make("Pictures/Wakacje/", "Pictures/a.jpg", "Music/b.mp3");
            string output = Run();
            Assert.Equal("LewyComboBox [0]: Pictures | Music | Videos", Last(output, "LewyComboBox"));
            Assert.Equal("PrawyComboBox [1]: Pictures | Music | Videos", Last(output, "PrawyComboBox"));
            Assert.Equal("LewyPanel [-1]: [ Wakacje ] | a.jpg", Last(output, "LewyPanel"));
            Assert.Equal("PrawyPanel [-1]: b.mp3", Last(output, "PrawyPanel"));
        }

        [Fact]
        public void ChoosingALibraryListsItInItsPanel() {
            Make("Pictures/a.jpg", "Videos/film.mp4");
            string output = Run("LewyComboBox 2", "PrawyComboBox 0");
            Assert.Equal("LewyPanel [-1]: film.mp4", Last(output, "LewyPanel"));
            Assert.Equal("PrawyPanel [-1]: a.jpg", Last(output, "PrawyPanel"));
        }

        [Fact]
        public void F4CreatesFilesFromTheNameBoxes() {
            // The last F4 meets an existing raport.txt, so Pictures keeps one entry and the left
            // box keeps its text. The right box, last used for lista.txt, stays empty.
            string output = Run("LewyNazwa raport.txt", "PrawyNazwa notatka.txt", "F4", "PrawyNazwa lista.txt", "F4", "LewyNazwa raport.txt", "F4");
            Assert.Equal("raport.txt", Entries("Pictures"));
            Assert.Equal("lista.txt notatka.txt", Entries("Music"));
            Assert.Equal("PrawyPanel [-1]: lista.txt | notatka.txt", Last(output, "PrawyPanel"));
            Assert.Equal("LewyNazwa: raport.txt", Last(output, "LewyNazwa"));
            Assert.Equal("PrawyNazwa: ", Last(output, "PrawyNazwa"));
        }

        [Fact]
        public void F7CreatesFoldersFromTheNameBoxes() {
            string output = Run("LewyNazwa Wakacje", "PrawyNazwa Koncerty", "F7");
            Assert.Equal("Wakacje", Entries("Pictures"));
            Assert.Equal("Koncerty", Entries("Music"));
            Assert.Equal("LewyPanel [-1]: [ Wakacje ]", Last(output, "LewyPanel"));
        }

        [Fact]
        public void F5CopiesOnlyTheSelectedFileBetweenDifferentLibraries() {
            Make("Pictures/Wakacje/", "Pictures/a.jpg");
            // Neither F5 with nothing selected nor F5 on the folder at index 0 copies anything
            // into Music.
            Run("F5", "LewyPanel 0", "F5");
            Assert.Equal("", Entries("Music"));

            string output = Run("LewyPanel 1", "F5", "F5");
            Assert.Equal("a.jpg", Entries("Music"));
            Assert.Equal("Wakacje a.jpg", Entries("Pictures"));
            Assert.Equal("PrawyPanel [-1]: a.jpg", Last(output, "PrawyPanel"));

            // With both panels on Pictures, the copy is refused with a printed message and
            // Pictures does not change.
            output = Run("PrawyComboBox 0", "LewyPanel 1", "F5");
            Assert.Contains("Foldery w obu panelach muszą się różnić\n", output);
            Assert.Equal("Wakacje a.jpg", Entries("Pictures"));
        }

        [Fact]
        public void F6MovesTheSelectedFile() {
            Make("Pictures/Wakacje/", "Pictures/a.jpg");
            string output = Run("LewyPanel 1", "F6");
            Assert.Equal("Wakacje", Entries("Pictures"));
            Assert.Equal("a.jpg", Entries("Music"));
            Assert.Equal("LewyPanel [-1]: [ Wakacje ]", Last(output, "LewyPanel"));
            Assert.Equal("PrawyPanel [-1]: a.jpg", Last(output, "PrawyPanel"));
        }

        [Fact]
        public void F8DeletesTheSelectedFileButNoFolder() {
            Make("Pictures/Wakacje/", "Pictures/a.jpg", "Pictures/b.jpg");
            // Index 0 is the folder Wakacje, so the first F8 deletes nothing; index 2 is b.jpg.
            string output = Run("LewyPanel 0", "F8", "LewyPanel 2", "F8");
            Assert.Equal("Wakacje a.jpg", Entries("Pictures"));
            Assert.Equal("LewyPanel [-1]: [ Wakacje ] | a.jpg", Last(output, "LewyPanel"));
        }

        [Fact]
        public void ButtonsDoWhatTheirKeysDo() {
            // Trace: after a, b, c and Wakacje, the panel is Wakacje, a, b, c. Kopiuj copies a.txt
            // to Music and Przenieś moves b.txt there, leaving Wakacje, a, c, so index 2 for Usuń
            // is c.txt.
            string output = Run("LewyNazwa a.txt", "Utwórz", "LewyNazwa b.txt", "Utwórz", "LewyNazwa c.txt", "Utwórz",
                "LewyNazwa Wakacje", "NowyFolder", "LewyPanel 1", "Kopiuj", "LewyPanel 2", "Przenieś", "LewyPanel 2", "Usuń");
            Assert.Equal("Wakacje a.txt", Entries("Pictures"));
            Assert.Equal("a.txt b.txt", Entries("Music"));
            Assert.Equal("LewyPanel [-1]: [ Wakacje ] | a.txt", Last(output, "LewyPanel"));
        }
    }
}
