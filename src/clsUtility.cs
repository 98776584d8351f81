namespace vMailMBOXEmailExtractor
{
    /// <summary>
    /// Shared helpers of the extractor; the files import it statically for its nested types.
    /// </summary>
    public class clsUtility
    {
        /// <summary>
        /// Header of one message, listed per folder in clsFolderList.MessageHeaderList.
        /// </summary>
        public class clsMessageHeader
        {
        }
    }
}
