// Stand-in for the maker's own common library, which can't be had: only the types that the
// project's files name, with the one member that MBOXFileReader calls.
namespace vsoftware_comman_api
{
    public static class WindowsAPIs
    {
    }

    /// <summary>
    /// Receives the progress texts of a long-running job.
    /// </summary>
    public interface IProgressCallback
    {
        void SetText(string text);
    }
}
