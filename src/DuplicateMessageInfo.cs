/*
 * Carries one message from an Aspose PST store, as its FolderInfo and MessageInfo, together with
 * string copies of its date, sender, contact, calendar, task and note fields. Each of the thirteen
 * flags in searchsetting lines up by name with one of the thirteen msg_ string fields.
 */
using Aspose.Email.Storage.Pst;
using static vMailMBOXEmailExtractor.clsUtility;

namespace vMailMBOXEmailExtractor
{
    public class DuplicateMessageInfo
    {
        public FolderInfo folderInfo {  get; set; }
        public MessageInfo message { get; set; }
        /// <summary>
        /// Dates are held as strings, so any comparison of them is textual unless a caller parses
        /// them first.
        /// </summary>
        public string msg_create_date { get; set; }
        public string msg_modify_date { get; set; }
        public string msg_subject { get; set; }
        public string msg_from_sender { get; set; }
        public string msg_from_email { get; set; }
        public string msg_contact_full_name { get; set; }
        public string msg_contact_email { get; set; }
        public string msg_contact_company { get; set; }
        public string msg_calender_start_date { get; set; }
        public string msg_calender_end_date { get; set; }
        public string msg_task_start_date { get; set; }
        public string msg_task_due_date { get; set; }
        public string msg_note_body { get; set; }
    }

    /// <summary>
    /// Every flag starts as false, as with any new bool property, until a caller sets it.
    /// </summary>
    public class searchsetting
    {
        public bool created_date { get; set; }
        public bool last_modify_date { get; set; }
        public bool subject { get; set; }
        public bool sender_name { get; set; }
        public bool sender_email { get; set; }
        public bool contact_full_name { get; set; }
        public bool contact_email { get; set; }
        public bool contact_company { get; set; }
        public bool calender_start_date { get; set; }
        public bool calender_end_date { get; set; }
        public bool task_start_date { get; set; }
        public bool task_due_date { get; set; }
        public bool note_body { get; set; }
    }
}
