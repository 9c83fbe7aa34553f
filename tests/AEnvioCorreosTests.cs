/*
 * Runs the mailing end to end against a fresh SQLite database, a real SMTP server that stores into
 * a Maildir, and a config file that points the procedures at both. The constructor seeds six
 * invoices, of which only two fall in the first test's range for receiver 211234560019 and company
 * 1, then starts aiosmtpd on a free port and waits until it accepts connections; Dispose stops it
 * and removes the folder. Mails reads back what the server stored, and Attachment pulls one base64
 * part out of a message so the XML and PDFs can be checked.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using GeneXus.Programs;
using Microsoft.Data.Sqlite;
using UglyToad.PdfPig;
using Xunit;

// Each test gets its own database, attachment folder and SMTP server (Debian's aiosmtpd).
public class AEnvioCorreosTests : IDisposable
{
   private readonly string dir = Directory.CreateTempSubdirectory("envio").FullName;
   private readonly string config;
   private readonly Process server;

   public AEnvioCorreosTests()
   {
      using (SqliteConnection db = new SqliteConnection("Data Source=" + dir + "/app.db"))
      {
         db.Open();
         SqliteCommand cmd = db.CreateCommand();
         // Only invoices 100 and 101 should be mailed in the first test: 100's receiver has a
         // leading zero yet is expected to match, 102 has another receiver, 103 and 105 fall
         // outside January, and 104 belongs to company 2. Row 100's 7 pairs with the SobreEE row,
         // which is why only its mail carries sobreEE-7.xml.
         cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")) + @"
            INSERT INTO FEFactura VALUES (1, '2026-01-10 00:00:00', 100, '0211234560019', 'HASH100', 7, '2026-01-09 00:00:00', 1234, 'A', 'Empresa Demo SA');
            INSERT INTO FEFactura VALUES (1, '2026-01-31 00:00:00', 101, '211234560019', 'HASH101', NULL, '2026-01-30 00:00:00', 1235, 'A', 'Empresa Demo SA');
            INSERT INTO FEFactura VALUES (1, '2026-01-15 00:00:00', 102, '219999990011', 'HASH102', NULL, '2026-01-15 00:00:00', 1236, 'A', 'Empresa Demo SA');
            INSERT INTO FEFactura VALUES (1, '2026-02-01 00:00:00', 103, '211234560019', 'HASH103', NULL, '2026-02-01 00:00:00', 1237, 'A', 'Empresa Demo SA');
            INSERT INTO FEFactura VALUES (2, '2026-01-15 00:00:00', 104, '211234560019', 'HASH104', NULL, '2026-01-15 00:00:00', 1, 'B', 'Otra Empresa SA');
            INSERT INTO FEFactura VALUES (1, '2026-03-05 00:00:00', 105, '215555550017', 'HASH105', NULL, '2026-03-05 00:00:00', 1238, 'A', 'Empresa Demo SA');
            INSERT INTO eFacRUTEmisorMailList VALUES ('0211234560019', 'cliente@example.com');
            INSERT INTO eFacRUTEmisorMailList VALUES ('211234560019', 'cliente@example.com');
            INSERT INTO eFacRUTEmisorMailList VALUES ('219999990011', 'otro@example.com');
            INSERT INTO SobreEE VALUES (1, 7, '<EnvioCFE>sobre 7</EnvioCFE>');";
         cmd.ExecuteNonQuery();
      }
      // The Maildir handler needs tmp, new and cur; out is the attachment folder named in the
      // config below.
      foreach (string sub in new[] { "out", "mail/tmp", "mail/new", "mail/cur" })
      {
         Directory.CreateDirectory(Path.Combine(dir, sub));
      }
      // Port 0 lets the OS pick a free port; the listener is stopped so aiosmtpd can bind that
      // port.
      TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      int port = ((IPEndPoint)listener.LocalEndpoint).Port;
      listener.Stop();
      server = Process.Start("aiosmtpd", $"-n -l 127.0.0.1:{port} -c aiosmtpd.handlers.Mailbox {dir}/mail");
      // Up to 100 tries 100 ms apart; after that the when filter is false and the SocketException
      // fails the test.
      for (int i = 0; ; i++)
      {
         try { new TcpClient("127.0.0.1", port).Dispose(); break; }
         catch (SocketException) when (i < 100) { System.Threading.Thread.Sleep(100); }
      }
      config = Path.Combine(dir, "test.config");
      // The folder ends in a slash because the envelope file name is appended to it with no
      // separator.
      File.WriteAllText(config, $@"<configuration><appSettings>
         <add key=""Connection-Default"" value=""Data Source={dir}/app.db"" />
         <add key=""MAILCARPETAENVIOADJUNTOS"" value=""{dir}/out/"" />
         <add key=""MAILSERVIDOR"" value=""127.0.0.1"" />
         <add key=""MAILPUERTO"" value=""{port}"" />
         <add key=""MAILREMITENTE"" value=""facturacion@example.com"" />
         </appSettings></configuration>");
   }

   public void Dispose()
   {
      // WaitForExit makes sure the server no longer holds files in dir before it is deleted.
      server.Kill();
      server.WaitForExit();
      // Pooled SQLite connections keep app.db open; clearing the pools lets Directory.Delete
      // remove it.
      SqliteConnection.ClearAllPools();
      Directory.Delete(dir, true);
   }

   private int Main(string rut, string from, string to)
   {
      // Arguments are the config path, company "1", the receiver, then each date split into day,
      // month and year: "1/1/2026" becomes "1", "1", "2026".
      return aenviocorreos_x_rut.Main(new[] { "\\config:" + config, "1", rut }.Concat(from.Split('/')).Concat(to.Split('/')).ToArray());
   }

   // The messages as stored, headers unfolded.
   private string[] Mails()
   {
      // A header continues on lines that start with a space or tab; removing those line breaks
      // lets the tests match a whole header on one line. Sorting by text keeps the message order
      // the same on every run.
      return Directory.GetFiles(Path.Combine(dir, "mail/new")).Select(f => Regex.Replace(File.ReadAllText(f), "\r?\n(?=[ \t])", "")).OrderBy(m => m).ToArray();
   }

   private static byte[] Attachment(string mail, string name)
   {
      // Finds the part whose header names the file, skips to the blank line that ends its headers,
      // and takes the body up to the next boundary line; Convert.FromBase64String ignores the line
      // breaks inside it.
      int start = mail.IndexOf("\n\n", mail.IndexOf("name=" + name)) + 2;
      return Convert.FromBase64String(mail.Substring(start, mail.IndexOf("\n--", start) - start));
   }

   [Fact]
   public void MailsEachInvoiceOfTheReceiverInTheRange()
   {
      Assert.Equal(0, Main("211234560019", "1/1/2026", "31/1/2026"));

      string[] mails = Mails();
      Assert.Equal(2, mails.Length);
      foreach (string mail in mails)
      {
         Assert.Contains("\nTo: cliente@example.com\n", mail);
      }
      // The date in the subject is the invoice's issue date as dd/mm/yy; the test relies on the
      // sort putting the 1234 mail first.
      Assert.Contains("\nSubject: Envio de Factura electronica de la empresa :Empresa Demo SA.    A    1234 de fecha: 09/01/26\n", mails[0]);
      Assert.Equal("<EnvioCFE>sobre 7</EnvioCFE>", System.Text.Encoding.UTF8.GetString(Attachment(mails[0], "sobreEE-7.xml")));
      Assert.Contains("\nSubject: Envio de Factura electronica de la empresa :Empresa Demo SA.    A    1235 de fecha: 30/01/26\n", mails[1]);
      // Invoice 101 has no envelope, so its mail carries no XML part.
      Assert.DoesNotContain("sobreEE", mails[1]);
      string[] pdfs = { "fact-100.pdf", "fact-101.pdf" };
      string[] texts = { "1234|HASH100", "1235|HASH101" };
      for (int i = 0; i < 2; i++)
      {
         using (PdfDocument pdf = PdfDocument.Open(Attachment(mails[i], pdfs[i])))
         {
            // The page's words are joined with spaces so the number and the hash can be found as
            // substrings.
            string text = string.Join(" ", pdf.GetPage(1).GetWords().Select(w => w.Text));
            Assert.All(texts[i].Split('|'), expected => Assert.Contains(expected, text));
         }
      }
   }

   [Fact]
   public void ExecuteUdpMailsTheRangeItIsGiven()
   {
      // Without a \config: argument, the config file has to be set directly.
      GeneXus.Configuration.Config.ConfigFileName = config;
      long empresa = 1, rut = 211234560019;
      short diaI = 1, mesI = 1, anioI = 2026, diaF = 31, mesF = 1, anioF = 2026;
      Assert.Equal(2026, new aenviocorreos_x_rut().executeUdp(ref empresa, ref rut, ref diaI, ref mesI, ref anioI, ref diaF, ref mesF, ref anioF));
      Assert.Equal(2, Mails().Length);
   }

   [Fact]
   public void ReceiverWithoutMailGetsNoneAndTheSendErrorIsShown()
   {
      StringWriter output = new StringWriter();
      TextWriter console = Console.Out;
      Console.SetOut(output);
      try
      {
         // Receiver 215555550017 has invoice 105 in March but no address in eFacRUTEmisorMailList;
         // Main is still expected to return 0.
         Assert.Equal(0, Main("215555550017", "1/3/2026", "31/3/2026"));
      }
      finally
      {
         Console.SetOut(console);
      }
      Assert.Empty(Mails());
      // An empty or null To makes the MailMessage constructor throw an exception whose message
      // names the parameter 'to'; the test expects that text printed to the console.
      Assert.Contains("'to'", output.ToString());
   }
}
