// Stand-in for Microsoft.Exchange.Data.Mime (Exchange's own MIME classes), built on MimeKit.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.Data.Mime
{
    public enum ContentTransferEncoding { SevenBit, QuotedPrintable, Base64 }

    public enum CachingMode { Copy, SourceTakeOwnership }

    public class Header
    {
        public Header(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class TextHeader : Header
    {
        public TextHeader(string name, string value) : base(name, value) { }
    }

    /// <summary>
    /// The top-level headers of a message.
    /// </summary>
    public class HeaderList : IEnumerable<Header>
    {
        private readonly MimeKit.HeaderList headers;

        internal HeaderList(MimeKit.HeaderList headers)
        {
            this.headers = headers;
        }

        /// <summary>
        /// Every header of that name, ignoring case, in message order.
        /// </summary>
        public Header[] FindAll(string name)
        {
            return this.Where(h => string.Equals(h.Name, name, System.StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        /// <summary>
        /// Only the name and value are copied into the message here, unlike Exchange, where the
        /// Header object itself becomes a child of the list.
        /// </summary>
        public void AppendChild(Header header)
        {
            headers.Add(header.Name, header.Value);
        }

        public IEnumerator<Header> GetEnumerator()
        {
            return headers.Select(h => new Header(h.Field, h.Value)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class MimePart
    {
        private readonly MimeKit.MimeMessage message;

        internal MimePart(MimeKit.MimeMessage message)
        {
            this.message = message;
        }

        public HeaderList Headers
        {
            get { return new HeaderList(message.Headers); }
        }

        public string ContentType
        {
            get { return message.Body == null ? "text/plain" : message.Body.ContentType.MimeType; }
        }

        /// <summary>
        /// Replaces the body's content with the stream's bytes, keeping its content type.
        /// </summary>
        public void SetContentStream(ContentTransferEncoding encoding, Stream stream, CachingMode mode)
        {
            // The caching mode is ignored here, unlike Exchange, where Copy copies the data and
            // SourceTakeOwnership makes the part own the stream.
            var part = (MimeKit.MimePart)message.Body;
            part.Content = new MimeKit.MimeContent(stream);
            part.ContentTransferEncoding = encoding == ContentTransferEncoding.QuotedPrintable ? MimeKit.ContentEncoding.QuotedPrintable
                : encoding == ContentTransferEncoding.Base64 ? MimeKit.ContentEncoding.Base64 : MimeKit.ContentEncoding.SevenBit;
        }
    }

    public class MimeDocument
    {
        internal MimeDocument(MimeKit.MimeMessage message)
        {
            RootPart = new MimePart(message);
        }

        public MimePart RootPart { get; private set; }
    }
}
