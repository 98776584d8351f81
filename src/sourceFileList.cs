/*
 * Describes one source file by path, name and temp path, with its message count, duplicate count
 * and status all held as strings.
 */
using System.Windows.Forms;

namespace vMailMBOXEmailExtractor
{
    public class sourceFileList
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string tempPath { get; set; }
        public string messageCount { get; set; }
        public string messageduplicateCount { get; set; }
        public string status { get; set; }
    }
}
