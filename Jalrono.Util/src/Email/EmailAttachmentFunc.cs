/*
 * Pairs a lazily invoked string-producing delegate with an attachment type and required flag.
 */
using System;

namespace Jalrono.Util.Email
{
    public class EmailAttachmentFunc
    {
        public Boolean IsRequired { get; set; }

        public String AttachmentType { get; set; }

        public Func<String> AttachmentFunction { get; set; }
    }
}
