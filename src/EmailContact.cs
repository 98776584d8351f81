/*
 * Pairs a contact's display name with an email address, both as plain strings.
 */
using vsoftware_comman_api;
using System.Security;
using System.Windows.Forms;

namespace vMailMBOXEmailExtractor
{
    public class EmailContact
    {
        public string Name { get; set; }
        public string Email { get; set; }
    }
}
