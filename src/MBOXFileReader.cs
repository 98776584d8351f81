/*
 * Splits an mbox mailbox into one .eml file per message in a temp folder and returns the paths of
 * those files. MboxReader first wipes and recreates the mbox-output folder under the system temp
 * path through EraseDirectory. It then confirms the format with checkMbox and streams the file
 * line by line, cutting at each line that begins "From ". A file that is not mbox but has an .eml
 * or .emlx extension is passed back unchanged. SoftwareAs and the mboxCheck flag can cap how many
 * messages are written.
 */
using CsvHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows.Forms;
using vsoftware_comman_api;
using static vMailMBOXEmailExtractor.clsUtility;
using static vsoftware_comman_api.WindowsAPIs;

namespace vMailMBOXEmailExtractor
{
    public class MBOXFileReader
    {
        /// <summary>
        /// Only the exact value "Demo" changes behaviour, stopping MboxReader after 100 messages;
        /// null or any other value sets no cap.
        /// </summary>
        public string SoftwareAs { get; set; }

        /// <summary>
        /// Treats a file as mbox only when its first line starts with "From ", space included. An
        /// empty file, a missing or locked file, or any read error all give false, because every
        /// exception is swallowed.
        /// </summary>
        public bool checkMbox(string mboxPath)
        {
            bool mboxCheck = false;
            try
            {
                using (var fileStream = File.OpenRead(mboxPath))
                {
                    // Decodes with Encoding.Default unless the file opens with a byte order mark,
                    // which the true argument lets the reader detect and use instead.
                    using (var streamReader = new StreamReader(fileStream, Encoding.Default, true, 1024))
                    {

                        string line = streamReader.ReadLine();

                        if (!string.IsNullOrEmpty(line))
                        {
                            if (line.StartsWith("From "))
                            {
                                mboxCheck = true;
                            }
                        }
                    }
                }
            }
            catch { }
            return mboxCheck;
        }

        /// <summary>
        /// Appends a backslash-separated relative path one segment at a time and drops empty
        /// segments, so leading, trailing or doubled backslashes do no harm. Example: (@"C:\Temp",
        /// @"\a\\b\") gives C:\Temp\a\b. A null or empty append returns sourcePath as it is.
        /// </summary>
        private string PathCombine(string sourcePath, string append)
        {
            if (!string.IsNullOrEmpty(append))
            {
                foreach (string slashdata in append.Split('\\'))
                {
                    if (!string.IsNullOrEmpty(slashdata))
                    {
                        sourcePath = Path.Combine(sourcePath, slashdata);
                    }
                }
            }
            return sourcePath;
        }
        /// <summary>
        /// Deletes the folder's files, then its subfolders when recursive is set, then the folder
        /// itself. Each failure is swallowed on its own, so one locked file does not stop the rest.
        /// Returns false when the folder does not exist, and otherwise true, even if some deletions
        /// failed.
        /// </summary>
        public static bool EraseDirectory(string folderPath, bool recursive)
        {
            try
            {
                if (!Directory.Exists(folderPath))
                {
                    return false; // Folder does not exist
                }

                // Delete all files in the folder
                try
                {
                    foreach (string file in Directory.GetFiles(folderPath))
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch { }
                    }
                }
                catch { }

                // Delete all subdirectories if recursive is true
                if (recursive)
                {
                    try
                    {
                        foreach (string subDir in Directory.GetDirectories(folderPath))
                        {
                            try
                            {
                                EraseDirectory(subDir, recursive); // Recursively delete subfolder
                            }
                            catch { }
                        }
                    }
                    catch { }
                }

                // Delete the main folder itself
                try
                {
                    // Directory.Delete without the recursive flag throws if anything is left, such
                    // as an undeletable file, or subfolders when recursive is false. That error is
                    // swallowed and the folder stays.
                    Directory.Delete(folderPath);
                }
                catch { }
            }
            catch
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns the paths of the .eml files written, one per message, or the input path itself
        /// for a plain .eml or .emlx file. Failures outside the per-line loop are swallowed, so an
        /// error and an empty mailbox both come back as an empty or partial list.
        /// </summary>
        public List<string> MboxReader(string mboxPath, bool mboxCheck = false, IProgressCallback _callback = null, Label pr_status = null)
        {

            int idx;
            List<string> temp_filelist = new List<string>();
            try
            {
                string tempMboxPath = "";
                try
                {
                    if (string.IsNullOrEmpty(tempMboxPath))
                    {
                        // The folder is fixed and shared by every call, so each call deletes the
                        // .eml files that a previous call returned before it writes its own.
                        tempMboxPath = PathCombine(Path.GetTempPath(), "mbox-output");

                        if (Directory.Exists(tempMboxPath))
                        {
                            EraseDirectory(tempMboxPath, true);
                            // The folder is recreated because EraseDirectory removes the folder
                            // itself. If the wipe only partly succeeds, CreateDirectory on the
                            // surviving folder does nothing.
                            Directory.CreateDirectory(tempMboxPath);
                        }
                        else
                            Directory.CreateDirectory(tempMboxPath);
                    }
                }
                catch { }

                // The lowercased extension is used only by the non-mbox fallback below.
                string extension = Path.GetExtension(mboxPath);
                if (!string.IsNullOrEmpty(extension))
                {
                    extension = extension.ToLower();
                }

                // Detection reads the first line whatever mboxCheck says; that argument only
                // limits how many messages are written.
                if (checkMbox(mboxPath))
                {
                    using (var fileStream = File.OpenRead(mboxPath))
                    {
                        using (var streamReader = new StreamReader(fileStream, Encoding.Default, true, 1024))
                        {

                            StringBuilder emailLines = new StringBuilder();
                            string line;
                            idx = 0;
                            // The first "From " line finds the builder empty, so it writes nothing
                            // and just starts the first message. Each later "From " line flushes
                            // the message collected so far. A file holding a single "From " line
                            // writes nothing.
                            while ((line = streamReader.ReadLine()) != null)
                            {
                                // Preview mode: idx counts the messages written, so after the
                                // fourth write the next line read stops the loop, giving at most
                                // four files.
                                if (mboxCheck && idx > 3)
                                {
                                    break;
                                }
                                try
                                {
                                    // Check for the start of a new email in the mbox file
                                    if (line.StartsWith("From ") || streamReader.EndOfStream)
                                    {
                                        // The file's last line belongs to the message being
                                        // written unless it starts a new one.
                                        if (!line.StartsWith("From "))
                                        {
                                            emailLines.AppendLine(line);
                                        }
                                        // If there are email lines accumulated, write them to an .eml file
                                        if (emailLines.Length > 0)
                                        {
                                            // The check runs before the write, so files 0 to 99
                                            // are written and the 101st message stops the run,
                                            // leaving at most 100 files.
                                            if (SoftwareAs == "Demo" && idx > 99)
                                            {
                                                break;
                                            }

                                            // Each message's text begins with its own "From "
                                            // separator line. AppendLine has rejoined its lines
                                            // with Environment.NewLine, whatever line endings the
                                            // source used.
                                            string emailContent = emailLines.ToString();

                                            // Unique filename for each email
                                            string emailFileName = idx.ToString("D8");
                                            // D8 pads to eight digits, so idx 42 gives
                                            // 00000042.eml and the names sort in file order up to
                                            // 99,999,999 messages.
                                            string emailFilePath = PathCombine(tempMboxPath, $"{emailFileName}.eml");
                                            // WriteAllText writes in its default UTF-8, not the
                                            // encoding the mbox was read with, and overwrites any
                                            // file of the same name.
                                            File.WriteAllText(emailFilePath, emailContent);
                                            temp_filelist.Add(emailFilePath);
                                            // idx is raised after the write, so the progress text
                                            // shows the number of messages written so far,
                                            // starting at 1.
                                            idx++;
                                            if (_callback != null)
                                            {
                                                _callback.SetText("Please wait - reading MBOX Messages : " + idx.ToString());
                                            }

                                            if (pr_status != null)
                                            {
                                                // WinForms controls must be changed on the thread
                                                // that created them. Invoke runs the update there
                                                // and blocks this reader until it finishes. If
                                                // Invoke itself throws, the per-line catch ends the
                                                // run.
                                                if (pr_status.InvokeRequired)
                                                {
                                                    pr_status.Invoke(new MethodInvoker(delegate () {
                                                        try
                                                        {
                                                            pr_status.Text = "Please wait - reading MBOX Messages : " + idx.ToString();
                                                        }
                                                        catch { }
                                                    }));
                                                }

                                                else
                                                {
                                                    try
                                                    {
                                                        pr_status.Text = "Please wait - reading MBOX Messages : " + idx.ToString();
                                                    }
                                                    catch { }

                                                }
                                            }
                                        }
                                        // A "From " line at end of stream starts no message. A
                                        // "From " line inside a body also starts a new message,
                                        // because the line is not unescaped.
                                        if (!streamReader.EndOfStream)
                                        {
                                            // Start collecting lines for the next email if not EOF
                                            emailLines = new StringBuilder();
                                            // The builder is replaced rather than cleared, and the
                                            // separator line becomes the new message's first line.
                                            emailLines.AppendLine(line); // Start collecting lines for the next email
                                        }
                                    }
                                    else
                                    {
                                        // Accumulate email lines until a new email starts
                                        emailLines.AppendLine(line);
                                    }
                                }
                                catch
                                {
                                    // A failed write ends the run, so the next message is not
                                    // merged into the one that failed.
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A non-mbox .eml or .emlx file is returned as it is, not copied into the temp
                    // folder. Any other file gives an empty list.
                    if (extension == ".eml" || extension == ".emlx")
                    {
                        temp_filelist.Add(mboxPath);
                    }
                }
            }
            catch { }

            return temp_filelist;
        }
    }
}
