/*
 * Holds per-folder state for an Aspose PST store: the folder, its tree node and paths, the
 * messages and headers gathered from it, counts and status as strings, and folder-and-message
 * pairs kept in DuplicateItems.
 */
using Aspose.Email.Storage.Pst;
using System.Collections.Generic;
using static vMailMBOXEmailExtractor.clsUtility;

namespace vMailMBOXEmailExtractor
{
    public class clsFolderList
    {
        /// <summary>
        /// This is a public field rather than a property, so code that binds to or reflects over
        /// properties alone will not see it.
        /// </summary>
        public string currentFilePath;
        public FolderInfo folderInfo { get; set; }
        public System.Windows.Forms.TreeNode TreeNode { get; set; }
        public string FullPath { get; set; }
        public string RootPath { get; set; }
        /// <summary>
        /// The list properties start as null, so a caller must assign them before adding to them.
        /// </summary>
        public List<DuplicateMessageInfo> MessageinfoList { get; set; }
        public List<clsMessageHeader> MessageHeaderList { get; set; }
        public string messageCount { get; set; }
        public string messageduplicateCount { get; set; }
        public string status { get; set; }
        public List<DuplicateItems> duplicateItems { get; set; }
    }
    public class DuplicateItems
    {
        public FolderInfo folderInfo { get; set; }
        public MessageInfo messageInfo { get; set; }
    }
}
