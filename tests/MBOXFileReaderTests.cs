/*
 * Exercises MBOXFileReader through xUnit facts that write small mbox files into a per-instance
 * temporary folder, then check the returned paths, the written .eml files and the progress texts.
 * Message builds one mbox entry per index and WriteMbox joins them into one file, which each fact
 * passes to checkMbox, MboxReader or EraseDirectory. The constructor creates the temporary folder
 * and Dispose deletes it. The shared output folder is never deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using vsoftware_comman_api;
using Xunit;

namespace vMailMBOXEmailExtractor.Tests
{
    /// <summary>
    /// MboxReader always writes to the same folder, so all its tests stay in this one class and
    /// never run at the same time.
    /// </summary>
    public class MBOXFileReaderTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so the Guid gives each fact its own input
        /// folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mbox-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This is the fixed path that the facts compare MboxReader's results against; Dispose does
        /// not delete it.
        /// </summary>
        private readonly string outputDir = Path.Combine(Path.GetTempPath(), "mbox-output");

        public MBOXFileReaderTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private class RecordingCallback : IProgressCallback
        {
            public List<string> Texts = new List<string>();
            public void SetText(string text) { Texts.Add(text); }
        }

        // The last message ends with its body line, not a blank line.
        private static string Message(int i)
        {
            // Lines end in "\n"; for i = 2 this yields a From line, "Subject: 2", a blank line and
            // "body 2".
            return $"From s{i}@example.org Mon Jan  1 10:00:00 2024\nSubject: {i}\n\nbody {i}\n";
        }

        private string WriteFile(string name, string content)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, content);
            return path;
        }

        private string WriteMbox(int count)
        {
            return WriteFile("test.mbox", string.Concat(Enumerable.Range(0, count).Select(Message)));
        }

        [Fact]
        public void CheckMboxNeedsFromOnTheFirstLine()
        {
            var reader = new MBOXFileReader();
            Assert.True(reader.checkMbox(WriteMbox(1)));
            // A From that appears only on the second line must be rejected, as must an empty file
            // and a path that does not exist.
            Assert.False(reader.checkMbox(WriteFile("note.txt", "Subject: x\nFrom a\n")));
            Assert.False(reader.checkMbox(WriteFile("empty.mbox", "")));
            Assert.False(reader.checkMbox(Path.Combine(dir, "missing.mbox")));
        }

        [Fact]
        public void SplitsEachMessageIntoItsOwnFileInOrder()
        {
            var callback = new RecordingCallback();
            List<string> paths = new MBOXFileReader().MboxReader(WriteMbox(3), false, callback);

            // Names are expected to be eight-digit, zero-padded indexes starting at 00000000, so
            // three messages give 00000000 to 00000002.
            Assert.Equal(new[] { "00000000.eml", "00000001.eml", "00000002.eml" }.Select(n => Path.Combine(outputDir, n)), paths);
            for (int i = 0; i < 3; i++)
            {
                // Each written file is expected to hold exactly its message, with every "\n"
                // turned into Environment.NewLine.
                Assert.Equal(Message(i).Replace("\n", Environment.NewLine), File.ReadAllText(paths[i]));
            }
            // The callback is expected to get one progress text per message, carrying the running
            // count 1, 2, 3.
            Assert.Equal(new[] { 1, 2, 3 }.Select(n => "Please wait - reading MBOX Messages : " + n), callback.Texts);
        }

        [Fact]
        public void StatusLabelIsSetThroughInvokeFromAWorkerThread()
        {
            using (var form = new Form())
            {
                var label = new Label();
                form.Controls.Add(label);
                form.Show();
                string mbox = WriteMbox(3);
                var worker = new Thread(() => new MBOXFileReader().MboxReader(mbox, false, null, label));
                worker.Start();
                // Control.Invoke makes the worker wait until the UI thread handles each label
                // update. Pumping messages here lets those calls finish, where a plain Join would
                // deadlock.
                while (worker.IsAlive)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.Equal("Please wait - reading MBOX Messages : 3", label.Text);
            }
        }

        [Fact]
        public void QuickProbeStopsAfterFourMessages()
        {
            // With the flag set to true, six messages yield only four paths.
            Assert.Equal(4, new MBOXFileReader().MboxReader(WriteMbox(6), true).Count);
        }

        [Fact]
        public void DemoStopsAtOneHundredMessages()
        {
            var reader = new MBOXFileReader { SoftwareAs = "Demo" };
            // Under Demo, a file of 101 messages yields 100 paths.
            Assert.Equal(100, reader.MboxReader(WriteMbox(101)).Count);
        }

        [Fact]
        public void NonMboxFileComesBackOnlyForEmlExtensions()
        {
            var reader = new MBOXFileReader();
            foreach (string name in new[] { "a.eml", "b.EML", "c.emlx" })
            {
                string path = WriteFile(name, "Subject: x\n");
                // Files ending in .eml in any letter case, or in .emlx, come back as the single
                // input path; the .txt file below gives an empty list.
                Assert.Equal(new[] { path }, reader.MboxReader(path));
            }
            Assert.Empty(reader.MboxReader(WriteFile("d.txt", "Subject: x\n")));
        }

        [Fact]
        public void SecondCallRemovesTheFilesOfTheFirst()
        {
            var reader = new MBOXFileReader();
            List<string> first = reader.MboxReader(WriteMbox(3));
            reader.MboxReader(WriteMbox(1));
            // The second call writes 00000000.eml again, so only that name still exists; the other
            // two are expected to be gone.
            Assert.True(File.Exists(first[0]));
            Assert.False(File.Exists(first[1]));
            Assert.False(File.Exists(first[2]));
        }

        [Fact]
        public void EraseDirectoryRemovesTreesAndReportsMissingFolders()
        {
            string tree = Path.Combine(dir, "tree");
            Directory.CreateDirectory(Path.Combine(tree, "sub", "deeper"));
            File.WriteAllText(Path.Combine(tree, "sub", "deeper", "f.txt"), "x");
            Assert.True(MBOXFileReader.EraseDirectory(tree, true));
            Assert.False(Directory.Exists(tree));

            // A folder that does not exist is expected to give false rather than throw.
            Assert.False(MBOXFileReader.EraseDirectory(Path.Combine(dir, "missing"), true));

            Directory.CreateDirectory(Path.Combine(tree, "sub"));
            MBOXFileReader.EraseDirectory(tree, false);
            // With false, the test only requires that the subfolder still exists.
            Assert.True(Directory.Exists(Path.Combine(tree, "sub")));
        }
    }
}
