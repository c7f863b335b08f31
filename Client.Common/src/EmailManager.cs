/*
 * Builds a plain-text UTF-8 mail with an optional CC and attachment, turns a priority word into
 * MailPriority, and sends it through an SmtpClient built with its parameterless constructor. The
 * outcome comes back as a string rather than an exception.
 */
using System;
using System.Net.Mail;

namespace Client.Common
{
    internal static class EmailManager
    {

        public static string MailSend(string from, string to, string cc, string subject, string body, Attachment attch, string priority)
        {
            //创建邮件对象，可指定发件人、收件人
            MailMessage m = new MailMessage(from, to);

            //抄送
            if (!string.IsNullOrEmpty(cc))
                m.CC.Add(cc);

            //邮件主题
            m.Subject = subject;

            //邮件内容
            m.Body = body;

            if (attch != null)
            {
                //附件
                m.Attachments.Add(attch);
            }

            //邮件内容编码设置
            m.BodyEncoding = System.Text.Encoding.UTF8;

            // The match ignores case, and unknown words fall back to Normal; a null priority
            // throws here, before the try, so that exception reaches the caller.
            switch (priority.ToUpper())
            {
                case "HIGH":
                    m.Priority = MailPriority.High;
                    break;
                case "NORMAL":
                    m.Priority = MailPriority.Normal;
                    break;
                case "LOW":
                    m.Priority = MailPriority.Low;
                    break;
                default:
                    m.Priority = MailPriority.Normal;
                    break;
            }

            //邮件内容是否是Html格式
            m.IsBodyHtml = false;

            SmtpClient client = new SmtpClient();
            try
            {
                //发送 
                client.Send(m);

                // Callers compare the result against this exact text; on failure they get the
                // exception message instead.
                return "Succeed";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            finally
            {
                // Disposing the message also disposes the attachment passed in, so the caller
                // cannot reuse it.
                m.Dispose();
                client.Dispose();
            }
        }
    }
}
