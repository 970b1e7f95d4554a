using System;

namespace SharedLogicUtils.Config.Models
{
    /// <summary>
    /// Upload payload holding an array of values per key.
    /// </summary>
    [Serializable]
    public struct UploadArrayDocument
    {
        public string id;
        public string type; //can be 'data' or 'binary'
        public UploadArrayDocumentEntry[] values;
    }

    /// <summary>
    /// Content may be given inline, as a file, or as binary bytes with a MIME content type.
    /// </summary>
    public struct UploadArrayDocumentEntry
    {
        public DateEntry dates;
        public string keyName;
        public object[] content;
        public string file;
        public byte[] contentBinary;
        public string contentType; // ie. application/json or other. Based off MIME Type
    }
}
