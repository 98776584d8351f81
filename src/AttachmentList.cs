/*
 * Pairs a file name with a file path, both as plain strings.
 */
using System.Windows.Forms;

namespace vMailMBOXEmailExtractor
{
    public class AttachmentList
    {
        public string fileName { get; set; }
        public string filepath { get; set; }
    }
}
