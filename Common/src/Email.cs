using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Common
{
    /// <summary>
    /// Hands a message to the user's mail program: SendMailPopup writes an unsent draft (.eml,
    /// MIME with the attachments) to the temp folder and opens it, so the user adds the
    /// recipient and sends it. No mail server is involved.
    /// </summary>
    public class Email
    {
        private readonly List<string> attachments = new List<string>();

        /// <summary>Adds a file to send; missing files are skipped.</summary>
        public void AddAttachment(string path)
        {
            if (valid.file(path)) attachments.Add(Path.GetFullPath(path));
        }

        /// <summary>Writes the draft with this subject and body and opens it in the mail program.</summary>
        public void SendMailPopup(string subject, string body)
        {
            string boundary = "----=_Part_" + Guid.NewGuid().ToString("N");
            var sb = new StringBuilder();
            sb.Append("X-Unsent: 1\r\nTo: \r\n");
            sb.Append("Subject: ").Append(encodeHeader(subject ?? "")).Append("\r\n");
            sb.Append("Date: ").Append(DateTime.Now.ToString("ddd, dd MMM yyyy HH:mm:ss ", System.Globalization.CultureInfo.InvariantCulture))
              .Append(DateTime.Now.ToString("zzz").Replace(":", "")).Append("\r\n");
            sb.Append("MIME-Version: 1.0\r\n");
            sb.Append("Content-Type: multipart/mixed; boundary=\"").Append(boundary).Append("\"\r\n\r\n");

            sb.Append("--").Append(boundary).Append("\r\n");
            sb.Append("Content-Type: text/plain; charset=utf-8\r\nContent-Transfer-Encoding: 8bit\r\n\r\n");
            sb.Append((body ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n")).Append("\r\n");

            foreach (string file in attachments)
            {
                string name = encodeHeader(Path.GetFileName(file));
                sb.Append("--").Append(boundary).Append("\r\n");
                sb.Append("Content-Type: application/octet-stream; name=\"").Append(name).Append("\"\r\n");
                sb.Append("Content-Transfer-Encoding: base64\r\n");
                sb.Append("Content-Disposition: attachment; filename=\"").Append(name).Append("\"\r\n\r\n");
                sb.Append(Convert.ToBase64String(File.ReadAllBytes(file), Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
            }
            sb.Append("--").Append(boundary).Append("--\r\n");

            string draft = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eml");
            File.WriteAllText(draft, sb.ToString(), new UTF8Encoding(false));
            Windows.ShellOpen(draft);
        }

        // Plain ASCII stays as is; anything else becomes an RFC 2047 encoded word.
        private static string encodeHeader(string s)
        {
            foreach (char c in s)
                if (c < 32 || c > 126 || c == '"')
                    return "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(s)) + "?=";
            return s;
        }
    }
}
