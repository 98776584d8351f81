/*
 * Holds one export choice: its option text, a description and a checked flag.
 */
namespace vMailMBOXEmailExtractor
{
    public class ExportDataOption
    {
        public string ExportOption { get; set; }
        public string ExportDesc { get; set; }
        public bool exportcheck { get; set; }
    }
}
