// Stand-in for the PST types of the Aspose.Email library, which needs a paid licence key and is
// not used here. Only the two types that the record classes name are here, empty, since no member
// of them is called.
namespace Aspose.Email.Storage.Pst
{
    public class FolderInfo
    {
    }

    public class MessageInfo
    {
    }
}
