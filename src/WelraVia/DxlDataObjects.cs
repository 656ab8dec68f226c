/*
 * Plain data holders for a parsed document. A file object carries its name, type, node list,
 * attachment lists and body parts. Separate classes hold appointment times and addresses, body
 * text with its type and encoding, attachment bytes, and single key/value nodes. Every property is
 * a get/set pair over a private field with no checks, so values are stored as given, and
 * reference-typed properties, the lists included, read as null until assigned.
 */
namespace WelraVia
{
    /// <summary>
    /// None of the four list properties is created here. A caller must assign a list before adding
    /// to it, or Add throws NullReferenceException.
    /// </summary>
    public class dxlfiledataobject
    {
        string _filename;
        public string filename
        {
            get
            {
                return this._filename;
            }
            set
            {
                this._filename = value;
            }
        }
        string _doctype;
        public string doctype
        {
            get
            {
                return this._doctype;
            }
            set
            {
                this._doctype = value;
            }
        }
        /// <summary>
        /// The parsed nodes, in document order. GetFieldValue relies on this order, because the first
        /// match or the last match wins depending on the branch taken.
        /// </summary>
        System.Collections.Generic.List<NodeDataValue> _dxldata;
        public System.Collections.Generic.List<NodeDataValue> dxldata
        {
            get
            {
                return this._dxldata;
            }
            set
            {
                this._dxldata = value;
            }
        }
        System.Collections.Generic.List<AttachmentRef> _attachmentref;
        public System.Collections.Generic.List<AttachmentRef> attachmentref
        {
            get
            {
                return this._attachmentref;
            }
            set
            {
                this._attachmentref = value;
            }
        }
        System.Collections.Generic.List<AttachmentFal> _attachments;
        public System.Collections.Generic.List<AttachmentFal> Attachments
        {
            get
            {
                return this._attachments;
            }
            set
            {
                this._attachments = value;
            }
        }
        System.Collections.Generic.List<messageBody> _body;
        public System.Collections.Generic.List<messageBody> Body
        {
            get
            {
                return this._body;
            }
            set
            {
                this._body = value;
            }
        }
    }
    /// <summary>
    /// All date and time parts are kept as strings, so no format is parsed or checked. An end
    /// before its start, or an empty value, is stored without complaint.
    /// </summary>
    public class AppointmentDT
    {
        string _startDateTime;
        public string StartDateTime
        {
            get
            {
                return this._startDateTime;
            }
            set
            {
                this._startDateTime = value;
            }
        }
        string _endDateTime;
        public string EndDateTime
        {
            get
            {
                return this._endDateTime;
            }
            set
            {
                this._endDateTime = value;
            }
        }
        /// <summary>
        /// StartDate holds the start date, separate from StartDateTime and StartTime. Nothing here
        /// keeps these three values consistent with one another.
        /// </summary>
        string _startDate;
        public string StartDate
        {
            get
            {
                return this._startDate;
            }
            set
            {
                this._startDate = value;
            }
        }
        string _endDate;
        public string EndDate
        {
            get
            {
                return this._endDate;
            }
            set
            {
                this._endDate = value;
            }
        }
        string _startTime;
        public string StartTime
        {
            get
            {
                return this._startTime;
            }
            set
            {
                this._startTime = value;
            }
        }
        string _endTime;
        public string EndTime
        {
            get
            {
                return this._endTime;
            }
            set
            {
                this._endTime = value;
            }
        }
        string _location;
        public string Location
        {
            get
            {
                return this._location;
            }
            set
            {
                this._location = value;
            }
        }
        /// <summary>
        /// The send, copy and blind-copy properties each hold one string. Nothing here splits or
        /// validates several recipients.
        /// </summary>
        string _enterSendTo;
        public string EnterSendTo
        {
            get
            {
                return this._enterSendTo;
            }
            set
            {
                this._enterSendTo = value;
            }
        }
        string _enterCopyTo;
        public string EnterCopyTo
        {
            get
            {
                return this._enterCopyTo;
            }
            set
            {
                this._enterCopyTo = value;
            }
        }
        string _enterBlindCopyTo;
        public string EnterBlindCopyTo
        {
            get
            {
                return this._enterBlindCopyTo;
            }
            set
            {
                this._enterBlindCopyTo = value;
            }
        }
    }
    /// <summary>
    /// messagetype and encoding are free strings, with no fixed set of values enforced here.
    /// </summary>
    public class messageBody
    {
        string _messagetype;
        public string messagetype
        {
            get
            {
                return this._messagetype;
            }
            set
            {
                this._messagetype = value;
            }
        }
        string _messageBody;
        public string MessageBody
        {
            get
            {
                return this._messageBody;
            }
            set
            {
                this._messageBody = value;
            }
        }
        string _encoding;
        public string encoding
        {
            get
            {
                return this._encoding;
            }
            set
            {
                this._encoding = value;
            }
        }
    }
    /// <summary>
    /// Has no members, so a list of these records nothing beyond the count and order of its
    /// entries.
    /// </summary>
    public class AttachmentRef
    {
    }
    /// <summary>
    /// filedata holds the bytes directly while filepath and filename are separate strings, and
    /// nothing keeps the three in step.
    /// </summary>
    public class AttachmentFal
    {
        string _filename;
        public string filename
        {
            get
            {
                return this._filename;
            }
            set
            {
                this._filename = value;
            }
        }
        /// <summary>
        /// The setter stores the array reference itself, so later changes the caller makes to that
        /// array show through this property.
        /// </summary>
        byte[] _filedata;
        public byte[] filedata
        {
            get
            {
                return this._filedata;
            }
            set
            {
                this._filedata = value;
            }
        }
        string _filepath;
        public string filepath
        {
            get
            {
                return this._filepath;
            }
            set
            {
                this._filepath = value;
            }
        }
    }
    /// <summary>
    /// Unlike the other classes, these are public fields rather than properties. GetFieldValue
    /// lower-cases Key, so a null Key throws there. It converts Value from HTML before any test,
    /// and compares type with the exact string "0421" to choose TakeFirstSegment in its catch-all
    /// branch.
    /// </summary>
    public class NodeDataValue
    {
        public string Key;
        public string Value;
        public string type;
    }
}
