namespace SharedLogicUtils.Config.Models
{
    /// <summary>
    /// Upload payload holding one value per key.
    /// </summary>
    public struct UploadValueDocument
    {
        public string id;
        public string type; //can be 'data' or 'binary'
        public UploadValueDocumentEntry[] values;
    }

    /// <summary>
    /// Content is a plain string or base64 text, described by the MIME content type.
    /// </summary>
    public struct UploadValueDocumentEntry
    {
        public DateEntry dates;
        public string keyName;
        public string content; // could be both string or string-base64 encoded file content
        public string contentType; // text/plane or other. Based off MIME Type
    }
}
