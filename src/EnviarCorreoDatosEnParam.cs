/*
 * Reads the SMTP server, port and sender through prcgetparm, builds one MailMessage from the
 * caller's To, subject and body, and adds the given attachments, CC and BCC before sending. Any
 * exception, from building the message, opening an attachment or sending, is caught in
 * executePrivate and returned through ErrCode, Error and ErrorMsg, so callers check Error instead
 * of catching. Subject and body come back through their ref parameters unchanged.
 */
using System;
using System.Net.Mail;
using GeneXus.Utils;
using GeneXus.Application;
using GeneXus.Procedure;
namespace GeneXus.Programs {
   /// <summary>
   /// Sends one mail through MAILSERVIDOR:MAILPUERTO from MAILREMITENTE, with each non-empty
   /// attachment, CC and BCC. A failure throws nothing: Error is true, ErrorMsg tells why and
   /// ErrCode is 1.
   /// </summary>
   public class enviarcorreodatosenparam : GXProcedure
   {
      public enviarcorreodatosenparam( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( long aP0_EmpresaId ,
                           string aP1_To ,
                           string aP2_Adjunto1 ,
                           string aP3_Adjunto2 ,
                           string aP4_Adjunto3 ,
                           string aP5_CC ,
                           string aP6_BCC ,
                           ref string aP7_Asunto ,
                           ref string aP8_Cuerpo ,
                           ref short aP9_ErrCode ,
                           out bool aP10_Error ,
                           out string aP11_ErrorMsg )
      {
         this.AV8EmpresaId = aP0_EmpresaId;
         this.AV9To = aP1_To;
         // Three fixed slots; an empty or null path is skipped when attachments are added, so
         // callers pass "" for unused ones.
         this.AV10Adjuntos = new string[] {aP2_Adjunto1, aP3_Adjunto2, aP4_Adjunto3};
         this.AV11CC = aP5_CC;
         this.AV12BCC = aP6_BCC;
         this.AV13Asunto = aP7_Asunto;
         this.AV14Cuerpo = aP8_Cuerpo;
         initialize();
         executePrivate();
         aP7_Asunto=this.AV13Asunto;
         aP8_Cuerpo=this.AV14Cuerpo;
         // The incoming ErrCode is never read: initialize resets it to 0, so callers get 0 on
         // success and 1 after any exception.
         aP9_ErrCode=this.AV15ErrCode;
         aP10_Error=this.AV16Error;
         aP11_ErrorMsg=this.AV17ErrorMsg;
      }

      void executePrivate( )
      {
         new prcgetparm(context ).execute(  "MAILSERVIDOR", out  AV18Servidor) ;
         // The port arrives as text and is turned into a number only where the SmtpClient is
         // built.
         new prcgetparm(context ).execute(  "MAILPUERTO", out  GXt_char1) ;
         new prcgetparm(context ).execute(  "MAILREMITENTE", out  AV19Remitente) ;
         try
         {
            // The MailMessage constructor throws on an empty, null or malformed sender or To, and
            // the catch below turns that into ErrorMsg; nothing is sent then.
            using ( MailMessage mensaje = new MailMessage(AV19Remitente, AV9To, AV13Asunto, AV14Cuerpo) )
            using ( SmtpClient cliente = new SmtpClient(AV18Servidor, (int)(NumberUtil.Val( GXt_char1, "."))) )
            {
               foreach ( string adjunto in AV10Adjuntos )
               {
                  if ( ! String.IsNullOrEmpty( adjunto) )
                  {
                     // Attachment opens the file now, so a missing path throws here and the whole
                     // mail is dropped, not sent without that file.
                     mensaje.Attachments.Add(new Attachment(adjunto));
                  }
               }
               if ( ! String.IsNullOrEmpty( AV11CC) )
               {
                  // MailAddressCollection.Add also accepts several addresses separated by commas.
                  mensaje.CC.Add(AV11CC);
               }
               if ( ! String.IsNullOrEmpty( AV12BCC) )
               {
                  mensaje.Bcc.Add(AV12BCC);
               }
               // Leaving the using blocks disposes the message, which disposes its attachments and
               // releases their files.
               cliente.Send(mensaje);
            }
         }
         catch ( Exception e )
         {
            AV15ErrCode = 1;
            AV16Error = true;
            AV17ErrorMsg = e.Message;
         }
         // Runs after the catch as well, so cleanup happens whether or not the send failed.
         cleanup();
      }

      public void cleanup( )
      {
         exitApplication();
      }

      public override void initialize( )
      {
         AV15ErrCode = 0;
         AV16Error = false;
         AV17ErrorMsg = "";
         context.Gx_err = 0;
      }

      private short AV15ErrCode ;
      private long AV8EmpresaId ;
      private bool AV16Error ;
      private string AV9To ;
      private string[] AV10Adjuntos ;
      private string AV11CC ;
      private string AV12BCC ;
      private string AV13Asunto ;
      private string AV14Cuerpo ;
      private string AV17ErrorMsg ;
      private string AV18Servidor ;
      private string AV19Remitente ;
      private string GXt_char1 ;
   }

}
