using System;
using vMailMBOXEmailExtractor;
using vsoftware_comman_api;

namespace Example
{
    /// <summary>
    /// Writes each progress text to the console.
    /// </summary>
    class ConsoleProgress : IProgressCallback
    {
        public void SetText(string text)
        {
            Console.WriteLine(text);
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
            // No licence exists in this project, so the reader runs as Demo (100 messages at most).
            var reader = new MBOXFileReader { SoftwareAs = "Demo" };
            Console.WriteLine(args[0] + (reader.checkMbox(args[0]) ? " is an MBOX file" : " is not an MBOX file"));
            foreach (string path in reader.MboxReader(args[0], false, new ConsoleProgress()))
            {
                Console.WriteLine(path);
            }
        }
    }
}
