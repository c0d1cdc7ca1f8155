// Stand-in for the NuGet packages Microsoft.AppCenter, Microsoft.AppCenter.Analytics and Microsoft.AppCenter.Crashes:
// there is no App Center service to report to, so starting it and its services sends nothing.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public delegate IEnumerable<ErrorAttachmentLog> GetErrorAttachmentsCallback(ErrorReport report);

    public class Crashes
    {
        /// <summary>Asked for the attachments of each crash report as it is built.</summary>
        public static GetErrorAttachmentsCallback GetErrorAttachments { get; set; }
    }

    public class ErrorReport
    {
    }

    public class ErrorAttachmentLog
    {
        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName) => new ErrorAttachmentLog();
    }
}
