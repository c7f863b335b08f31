/*
 * Tests the client helpers: both cipher pairs, mail sending and the global error dialog. Mail goes
 * to a local netDumbster SMTP server started on the port from the test configuration. The dialog
 * test drives a modal form from an Application.Idle handler.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using Client.Common;
using netDumbster.smtp;
using Xunit;

// Windows Forms and the database tests must not run in parallel with one another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ClientCommonTests
    {
        [Fact]
        public void DesRoundTripsAndRejectsShortKeysAndBadInput()
        {
            string cipher = CryptClass.EncryptDES("教室 room 101", "key12345");
            Assert.NotEqual("教室 room 101", cipher);
            Assert.Equal("教室 room 101", CryptClass.DecryptDES(cipher, "key12345"));
            // A five-character key makes EncryptDES throw ArgumentOutOfRangeException, while
            // DecryptDES answers text that is not Base64 with an empty string instead of throwing.
            Assert.Throws<ArgumentOutOfRangeException>(() => CryptClass.EncryptDES("plain", "short"));
            Assert.Equal("", CryptClass.DecryptDES("not base64!", "key12345"));
        }

        [Fact]
        public void EncodeDecodeRoundTripsEveryLength()
        {
            // The texts run from empty through one to three characters, plus longer and multibyte
            // text, and each must decode back unchanged.
            foreach (string text in new[] { "", "a", "ab", "abc", "hello world", "中文", "中文测试" })
            {
                Assert.Equal(text, CryptClass.Decode(CryptClass.Encode(text, "secret"), "secret"));
            }
            // Encoding the same text twice gives different outputs, yet Decode needs only the key
            // to undo either.
            Assert.NotEqual(CryptClass.Encode("same text", "secret"), CryptClass.Encode("same text", "secret"));
            // Encoding with an empty key and decoding with null still round-trips, so the two
            // select the same key.
            Assert.Equal("默认", CryptClass.Decode(CryptClass.Encode("默认", ""), null));
        }

        [Fact]
        public void MailSendDeliversThroughConfiguredServerOrReturnsTheError()
        {
            var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            // MailSend is given no host or port and takes them from this configuration, so the
            // server must listen there.
            var server = SimpleSmtpServer.Start(smtp.Network.Port);
            string result;
            try
            {
                var attachment = new Attachment(new MemoryStream(Encoding.UTF8.GetBytes("timetable")), "plan.txt");
                attachment.ContentId = "plan"; // netDumbster reads it, and Mono leaves it empty
                // Success is reported as the text Succeed, and the priority word low arrives as a
                // header starting with non-urgent.
                result = EmailManager.MailSend("from@example.com", "to@example.com", "cc@example.com", "Booking", "Room 101 is booked", attachment, "low");
                Assert.Equal("Succeed", result);
                SmtpMessage mail = server.ReceivedEmail.Single();
                Assert.Equal("from@example.com", mail.FromAddress.Address);
                Assert.Equal("to@example.com", mail.ToAddresses.Single().Address);
                Assert.Equal("cc@example.com", mail.CcAddresses.Single().Address);
                Assert.Equal("Booking", mail.Subject);
                Assert.StartsWith("non-urgent", mail.Priority);
                Assert.Contains(mail.MessageParts, p => p.HeaderData.Contains("plan.txt"));
            }
            finally
            {
                // Stopping the server in finally frees the port even when an assertion fails.
                server.Stop();
            }
            // With the server gone, the call must return a non-empty error text other than Succeed
            // instead of throwing.
            result = EmailManager.MailSend("from@example.com", "to@example.com", null, "Booking", "body", null, "HIGH");
            Assert.NotEqual("Succeed", result);
            Assert.False(string.IsNullOrEmpty(result));
        }

        [Fact]
        public void ErrorDialogShowsTheFailureAndItsButtonClosesIt()
        {
            Exception failure;
            // Throwing and catching gives the exception a real stack trace for the dialog to show.
            try { throw new InvalidOperationException("disk is full"); }
            catch (Exception ex) { failure = ex; }
            string shown = null;
            EventHandler idle = null;
            // The asserts below run only after ShowGlobalExceptionInfo returns, so this Idle
            // handler works while the dialog is open: it waits until the dialog is visible and
            // unhooks itself so it runs once. It then records the caption and every control's
            // text, and clicks the single button, which closes the dialog.
            idle = (s, e) =>
            {
                Form dialog = Application.OpenForms.OfType<frmGlobalException>().FirstOrDefault();
                if (dialog == null || !dialog.Visible) return;
                Application.Idle -= idle;
                shown = dialog.Text + "|" + string.Join("|", dialog.Controls.Cast<Control>().Select(c => c.Text));
                dialog.Controls.OfType<Button>().Single().PerformClick();
            };
            Application.Idle += idle;
            GlobalExceptionManager.ShowGlobalExceptionInfo(failure, "Booking", "Zhang San");
            Assert.Contains("Booking", shown);
            Assert.Contains("disk is full", shown);
            Assert.Contains("InvalidOperationException", shown);
            Assert.Contains("Zhang San", shown);
        }
    }
}
