/*
 * Finds the invoices of one company whose FEFechaAlta falls in a date range and mails each one
 * whose FERECDocRecep equals a requested number. Main and executeCmdLine parse up to eight
 * positional arguments and call execute, which copies them into AV fields, calls initialize to
 * allocate row buffers and pr_default, and then runs executePrivate. executePrivate walks cursor 0
 * and, for every matching row, calls S1135, which runs cursor 1 to fill AV8to with a mail address.
 * Then it builds a PDF path, an optional attachment and a subject, and sends the mail.
 * aenviocorreos_x_rut__default holds both SQL statements, binds their parameters and copies each
 * fetched row into the P00CY2 and P00CY3 buffers that executePrivate reads.
 */
using System;
using System.Collections;
using System.Data;
using GeneXus.Utils;
using GeneXus.Resources;
using GeneXus.Application;
using GeneXus.Cache;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Procedure;
using System.Threading;
using System.Data.SqlTypes;
using GeneXus.Programs;
namespace GeneXus.Programs {
   /// <summary>
   /// AV fields hold inputs and working values, A fields hold the current row's columns, and n
   /// fields record whether the matching column was SQL NULL.
   /// </summary>
   public class aenviocorreos_x_rut : GXProcedure
   {
      /// <summary>
      /// Command-line entry point: returns 0 after a normal run and 1 after logging and printing
      /// any exception.
      /// </summary>
      public static int Main( string[] args )
      {
         try
         {
            ArrayList newArgs = new ArrayList();
            foreach(string arg in args)
            {
               // An argument with the 8-character prefix \config: names the configuration file and
               // is dropped from the positional list, so {"\config:x", "5"} still yields EmpresaId
               // 5.
               if (arg.StartsWith("\\config:"))
               {
                  GeneXus.Configuration.Config.ConfigFileName = arg.Substring(8);
               }
               else
               {
                  newArgs.Add(arg);
               }
            }
            // The remaining arguments are positional, and any missing trailing one defaults to 0.
            args = (string[])newArgs.ToArray(typeof(string));
            // NumberUtil.Val parses with '.' as the decimal separator, and the result is cast to
            // the parameter's type.
            long aP0_EmpresaId = args.Length<=0 ? (long)0 : (long)(NumberUtil.Val( args[0], "."));
            long aP1_eFacRUTEmisorDocNroNum = args.Length<=1 ? (long)0 : (long)(NumberUtil.Val( args[1], "."));
            short aP2_diaI = args.Length<=2 ? (short)0 : (short)(NumberUtil.Val( args[2], "."));
            short aP3_mesI = args.Length<=3 ? (short)0 : (short)(NumberUtil.Val( args[3], "."));
            short aP4_anioI = args.Length<=4 ? (short)0 : (short)(NumberUtil.Val( args[4], "."));
            short aP5_DiaF = args.Length<=5 ? (short)0 : (short)(NumberUtil.Val( args[5], "."));
            short aP6_mesF = args.Length<=6 ? (short)0 : (short)(NumberUtil.Val( args[6], "."));
            short aP7_anioF = args.Length<=7 ? (short)0 : (short)(NumberUtil.Val( args[7], "."));
            // The parameterless constructor gives the new instance its own context and sets
            // IsMain, so cleanup closes its connections.
            new aenviocorreos_x_rut().execute(ref  aP0_EmpresaId, ref  aP1_eFacRUTEmisorDocNroNum, ref  aP2_diaI, ref  aP3_mesI, ref  aP4_anioI, ref  aP5_DiaF, ref  aP6_mesF, ref  aP7_anioF);
            return 0;
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            Console.WriteLine(e.ToString());
            return 1;
         }
      }

      /// <summary>
      /// Parses arguments the same way as Main, but keeps any \config: argument as a positional
      /// value and runs on this instance.
      /// </summary>
      public void executeCmdLine( string[] args)
      {
         long aP0_EmpresaId = args.Length<=0 ? (long)0 : (long)(NumberUtil.Val( args[0], "."));
         long aP1_eFacRUTEmisorDocNroNum = args.Length<=1 ? (long)0 : (long)(NumberUtil.Val( args[1], "."));
         short aP2_diaI = args.Length<=2 ? (short)0 : (short)(NumberUtil.Val( args[2], "."));
         short aP3_mesI = args.Length<=3 ? (short)0 : (short)(NumberUtil.Val( args[3], "."));
         short aP4_anioI = args.Length<=4 ? (short)0 : (short)(NumberUtil.Val( args[4], "."));
         short aP5_DiaF = args.Length<=5 ? (short)0 : (short)(NumberUtil.Val( args[5], "."));
         short aP6_mesF = args.Length<=6 ? (short)0 : (short)(NumberUtil.Val( args[6], "."));
         short aP7_anioF = args.Length<=7 ? (short)0 : (short)(NumberUtil.Val( args[7], "."));
         execute(ref  aP0_EmpresaId, ref  aP1_eFacRUTEmisorDocNroNum, ref  aP2_diaI, ref  aP3_mesI, ref  aP4_anioI, ref  aP5_DiaF, ref  aP6_mesF, ref  aP7_anioF);
      }

      /// <summary>
      /// Standalone constructor: it creates and owns a fresh GxContext, and IsMain true makes
      /// cleanup close that context's connections.
      /// </summary>
      public aenviocorreos_x_rut( )
      {
         context = new GxContext( );
         DataStoreUtil.LoadDataStores( context);
         dsCouldAPP = context.GetDataStore("CouldAPP");
         dsDefault = context.GetDataStore("Default");
         IsMain = true;
         context.SetDefaultTheme("Classic");
      }

      /// <summary>
      /// Constructor for calls from another program: it shares the caller's context, and IsMain
      /// false keeps cleanup from closing that context's connections.
      /// </summary>
      public aenviocorreos_x_rut( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsCouldAPP = context.GetDataStore("CouldAPP");
         dsDefault = context.GetDataStore("Default");
      }

      public void release( )
      {
      }

      /// <summary>
      /// Synchronous entry: the ref parameters go into fields before the run and are copied back
      /// afterwards, so callers see the field values as they stand at the end.
      /// </summary>
      public void execute( ref long aP0_EmpresaId ,
                           ref long aP1_eFacRUTEmisorDocNroNum ,
                           ref short aP2_diaI ,
                           ref short aP3_mesI ,
                           ref short aP4_anioI ,
                           ref short aP5_DiaF ,
                           ref short aP6_mesF ,
                           ref short aP7_anioF )
      {
         this.AV13EmpresaId = aP0_EmpresaId;
         this.AV17eFacRUTEmisorDocNroNum = aP1_eFacRUTEmisorDocNroNum;
         this.AV29diaI = aP2_diaI;
         this.AV28mesI = aP3_mesI;
         this.AV27anioI = aP4_anioI;
         this.AV26DiaF = aP5_DiaF;
         this.AV25mesF = aP6_mesF;
         this.AV24anioF = aP7_anioF;
         // initialize must come first, because it allocates the row buffers and creates
         // pr_default, which executePrivate reads from.
         initialize();
         executePrivate();
         aP0_EmpresaId=this.AV13EmpresaId;
         aP1_eFacRUTEmisorDocNroNum=this.AV17eFacRUTEmisorDocNroNum;
         aP2_diaI=this.AV29diaI;
         aP3_mesI=this.AV28mesI;
         aP4_anioI=this.AV27anioI;
         aP5_DiaF=this.AV26DiaF;
         aP6_mesF=this.AV25mesF;
         aP7_anioF=this.AV24anioF;
      }

      /// <summary>
      /// Runs exactly like execute and also returns the value of AV24anioF after the run.
      /// </summary>
      public short executeUdp( ref long aP0_EmpresaId ,
                               ref long aP1_eFacRUTEmisorDocNroNum ,
                               ref short aP2_diaI ,
                               ref short aP3_mesI ,
                               ref short aP4_anioI ,
                               ref short aP5_DiaF ,
                               ref short aP6_mesF ,
                               ref short aP7_anioF )
      {
         this.AV13EmpresaId = aP0_EmpresaId;
         this.AV17eFacRUTEmisorDocNroNum = aP1_eFacRUTEmisorDocNroNum;
         this.AV29diaI = aP2_diaI;
         this.AV28mesI = aP3_mesI;
         this.AV27anioI = aP4_anioI;
         this.AV26DiaF = aP5_DiaF;
         this.AV25mesF = aP6_mesF;
         this.AV24anioF = aP7_anioF;
         initialize();
         executePrivate();
         aP0_EmpresaId=this.AV13EmpresaId;
         aP1_eFacRUTEmisorDocNroNum=this.AV17eFacRUTEmisorDocNroNum;
         aP2_diaI=this.AV29diaI;
         aP3_mesI=this.AV28mesI;
         aP4_anioI=this.AV27anioI;
         aP5_DiaF=this.AV26DiaF;
         aP6_mesF=this.AV25mesF;
         aP7_anioF=this.AV24anioF;
         return AV24anioF ;
      }

      /// <summary>
      /// Asynchronous entry: a new instance receives the arguments and this context's submit
      /// configuration, and its executePrivate runs on a thread-pool thread, so this method returns
      /// before any mail is sent.
      /// </summary>
      public void executeSubmit( ref long aP0_EmpresaId ,
                                 ref long aP1_eFacRUTEmisorDocNroNum ,
                                 ref short aP2_diaI ,
                                 ref short aP3_mesI ,
                                 ref short aP4_anioI ,
                                 ref short aP5_DiaF ,
                                 ref short aP6_mesF ,
                                 ref short aP7_anioF )
      {
         aenviocorreos_x_rut objaenviocorreos_x_rut;
         objaenviocorreos_x_rut = new aenviocorreos_x_rut();
         objaenviocorreos_x_rut.AV13EmpresaId = aP0_EmpresaId;
         objaenviocorreos_x_rut.AV17eFacRUTEmisorDocNroNum = aP1_eFacRUTEmisorDocNroNum;
         objaenviocorreos_x_rut.AV29diaI = aP2_diaI;
         objaenviocorreos_x_rut.AV28mesI = aP3_mesI;
         objaenviocorreos_x_rut.AV27anioI = aP4_anioI;
         objaenviocorreos_x_rut.AV26DiaF = aP5_DiaF;
         objaenviocorreos_x_rut.AV25mesF = aP6_mesF;
         objaenviocorreos_x_rut.AV24anioF = aP7_anioF;
         objaenviocorreos_x_rut.context.SetSubmitInitialConfig(context);
         objaenviocorreos_x_rut.initialize();
         // initialize has already run on the calling thread, so the worker only executes
         // executePrivate.
         ThreadPool.QueueUserWorkItem(executePrivateCatch, objaenviocorreos_x_rut);
         aP0_EmpresaId=this.AV13EmpresaId;
         aP1_eFacRUTEmisorDocNroNum=this.AV17eFacRUTEmisorDocNroNum;
         aP2_diaI=this.AV29diaI;
         aP3_mesI=this.AV28mesI;
         aP4_anioI=this.AV27anioI;
         aP5_DiaF=this.AV26DiaF;
         aP6_mesF=this.AV25mesF;
         aP7_anioF=this.AV24anioF;
      }

      /// <summary>
      /// Thread-pool callback: exceptions are logged and printed here instead of being rethrown.
      /// </summary>
      private void executePrivateCatch( Object stateInfo )
      {
         try
         {
            ((aenviocorreos_x_rut)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            Console.WriteLine(e.ToString());
         }
      }

      void executePrivate( )
      {
         AV18desdefecha = DateTimeUtil.DAdd( DateTimeUtil.ServerDate( context, "DEFAULT"), (-(AV16diasatras)));
         // Builds the inclusive range for cursor 0 from day, month and year arguments: for
         // example, diaI 1, mesI 3 and DiaF 31, mesF 3 of the same year select every FEFechaAlta
         // in that March.
         AV12FEFechaAlta = context.localUtil.YMDToD( (int)(AV27anioI), (int)(AV28mesI), (int)(AV29diaI));
         AV30FEFechaAltaF = context.localUtil.YMDToD( (int)(AV24anioF), (int)(AV25mesF), (int)(AV26DiaF));
         /* Using cursor P00CY2 */
         pr_default.execute(0, new Object[] {AV13EmpresaId, AV12FEFechaAlta, AV30FEFechaAltaF});
         // Status 101 marks the end of the result set. Each pass handles the row currently in the
         // P00CY2 buffers and then advances with readNext.
         while ( (pr_default.getStatus(0) != 101) )
         {
            // Copies the columns out of the one-element buffers, because the next fetch overwrites
            // them.
            A2FEFechaAlta = P00CY2_A2FEFechaAlta[0];
            A1EmpresaId = P00CY2_A1EmpresaId[0];
            A27FERECDocRecep = P00CY2_A27FERECDocRecep[0];
            n27FERECDocRecep = P00CY2_n27FERECDocRecep[0];
            A231FEHash = P00CY2_A231FEHash[0];
            n231FEHash = P00CY2_n231FEHash[0];
            A236SobreEEId = P00CY2_A236SobreEEId[0];
            n236SobreEEId = P00CY2_n236SobreEEId[0];
            A7FEIDDocFchEmis = P00CY2_A7FEIDDocFchEmis[0];
            n7FEIDDocFchEmis = P00CY2_n7FEIDDocFchEmis[0];
            A6FEIDDocNro = P00CY2_A6FEIDDocNro[0];
            n6FEIDDocNro = P00CY2_n6FEIDDocNro[0];
            A5FEIDDocSerie = P00CY2_A5FEIDDocSerie[0];
            n5FEIDDocSerie = P00CY2_n5FEIDDocSerie[0];
            A15FEEMIRznSoc = P00CY2_A15FEEMIRznSoc[0];
            n15FEEMIRznSoc = P00CY2_n15FEEMIRznSoc[0];
            A3FECabId = P00CY2_A3FECabId[0];
            // Only rows whose FERECDocRecep, parsed as a number, equals AV17eFacRUTEmisorDocNroNum
            // are mailed: "123" matches argument 123. Other rows are skipped but still read.
            if ( NumberUtil.Val( A27FERECDocRecep, ".") == Convert.ToDecimal( AV17eFacRUTEmisorDocNroNum) )
            {
               AV19FERECDocRecep = A27FERECDocRecep;
               // AV8to is cleared before S1135, so a receiver with no mail-list row gets an empty
               // address instead of the previous row's address.
               AV8to = "";
               S1135 ();
               // If S1135 sets returnInSub, cursor 0 is closed and the procedure ends without
               // reading further rows.
               if (returnInSub)
               {
                  pr_default.close(0);
                  cleanup();
                  return;
               }
               // AV9tomodif carries the address into the mail call below.
               AV9tomodif = AV8to;
               // Debug trace, tagged with the program name held in AV34Pgmname.
               new prcdebugfile(context ).execute(  AV34Pgmname,  "rut: "+AV10eFacRUTEmisorDocNro) ;
               GXt_char1 = AV14NombrePdf;
               // The attachment folder comes from the parameter MAILCARPETAENVIOADJUNTOS, returned
               // through GXt_char1.
               new prcgetparm(context ).execute(  "MAILCARPETAENVIOADJUNTOS", out  GXt_char1) ;
               // The file name is the trimmed folder, then fact-, then FECabId trimmed of the
               // padding from Str, then .pdf: folder X and FECabId 57 give Xfact-57.pdf.
               AV14NombrePdf = StringUtil.Trim( GXt_char1)+"fact-"+StringUtil.Trim( StringUtil.Str( (decimal)(A3FECabId), 15, 0))+".pdf";
               new prcdebugfile(context ).execute(  AV34Pgmname,  "Nombre PDF: "+AV14NombrePdf) ;
               // Receives the row's keys, the PDF path and A231FEHash. All are passed by ref, so
               // the called procedure can change A1EmpresaId, A3FECabId or AV14NombrePdf before
               // they are used below.
               new rcomprobantecfeinternal(context ).execute(  ref A1EmpresaId,  ref A2FEFechaAlta,  ref A3FECabId,  ref AV14NombrePdf,  ref A231FEHash) ;
               // A nonzero SobreEEId makes generosobreee_paraadjuntar supply a second attachment
               // path. Zero leaves the attachment empty.
               if ( A236SobreEEId != 0 )
               {
                  new generosobreee_paraadjuntar(context ).execute(  A1EmpresaId,  A236SobreEEId, out  AV15archivoadjunto) ;
               }
               else
               {
                  AV15archivoadjunto = "";
               }
               // The subject joins the trimmed FEEMIRznSoc, the series, the number right-aligned
               // in 7 characters and the emission date. Series A with number 42 appears as "A
               // 42".
               AV20asunto = "Envio de Factura electronica de la empresa :" + StringUtil.Trim( A15FEEMIRznSoc) + ".    " + A5FEIDDocSerie + " " + StringUtil.Str( (decimal)(A6FEIDDocNro), 7, 0) + " de fecha: " + context.localUtil.DToC( A7FEIDDocFchEmis, 2, "/");
               AV21body = "";
               GXt_int2 = 0;
               // Sends to the address found by S1135 with the PDF and the optional attachment.
               // Subject, body and GXt_int2 are passed by ref, and a failure comes back through
               // AV22Error1 and AV23errorMsg.
               new enviarcorreodatosenparam(context ).execute(  A1EmpresaId,  AV9tomodif,  AV14NombrePdf,  AV15archivoadjunto,  "",  "",  "",  ref  AV20asunto,  ref  AV21body,  ref  GXt_int2, out  AV22Error1, out  AV23errorMsg) ;
               if ( AV22Error1 )
               {
                  // A send failure is only added to the message list, and the loop goes on to the
                  // next invoice.
                  GX_msglist.addItem(AV23errorMsg);
               }
            }
            pr_default.readNext(0);
         }
         // Reached after the last row: cursor 0 is closed before cleanup releases the context.
         pr_default.close(0);
         cleanup();
      }

      /// <summary>
      /// Copies the eFacRUTEmisorMail of the first eFacRUTEmisorMailList row matching
      /// AV19FERECDocRecep into AV8to. With several rows, only the first in cursor order is used;
      /// with none, AV8to keeps its current value.
      /// </summary>
      protected void S1135( )
      {
         /* Using cursor P00CY3 */
         pr_default.execute(1, new Object[] {AV19FERECDocRecep});
         while ( (pr_default.getStatus(1) != 101) )
         {
            A264eFacRUTEmisorDocNro = P00CY3_A264eFacRUTEmisorDocNro[0];
            A267eFacRUTEmisorMail = P00CY3_A267eFacRUTEmisorMail[0];
            AV8to = A267eFacRUTEmisorMail;
            new prcdebugfile(context ).execute(  AV34Pgmname,  "to: "+AV8to) ;
            /* Exiting from a For First loop. */
            if (true) break;
         }
         // Cursor 1 is closed on each call so it can be opened again for the next invoice.
         pr_default.close(1);
      }

      /// <summary>
      /// Connections are closed only when this instance owns its context (IsMain); exitApplication
      /// runs in either case.
      /// </summary>
      public void cleanup( )
      {
         CloseOpenCursors();
         if ( IsMain )
         {
            context.CloseConnections();
         }
         exitApplication();
      }

      protected void CloseOpenCursors( )
      {
      }

      /// <summary>
      /// Resets fields and allocates the one-element buffers that pr_default fills on each fetch.
      /// The order of the buffers in the arrays passed to DataStoreProvider must match the buf
      /// indexes used in getResults.
      /// </summary>
      public override void initialize( )
      {
         AV18desdefecha = (DateTime)(DateTime.MinValue);
         AV12FEFechaAlta = DateTime.MinValue;
         AV30FEFechaAltaF = DateTime.MinValue;
         scmdbuf = "";
         P00CY2_A2FEFechaAlta = new DateTime[] {DateTime.MinValue} ;
         P00CY2_A1EmpresaId = new long[1] ;
         P00CY2_A27FERECDocRecep = new string[] {""} ;
         P00CY2_n27FERECDocRecep = new bool[] {false} ;
         P00CY2_A231FEHash = new string[] {""} ;
         P00CY2_n231FEHash = new bool[] {false} ;
         P00CY2_A236SobreEEId = new long[1] ;
         P00CY2_n236SobreEEId = new bool[] {false} ;
         P00CY2_A7FEIDDocFchEmis = new DateTime[] {DateTime.MinValue} ;
         P00CY2_n7FEIDDocFchEmis = new bool[] {false} ;
         P00CY2_A6FEIDDocNro = new int[1] ;
         P00CY2_n6FEIDDocNro = new bool[] {false} ;
         P00CY2_A5FEIDDocSerie = new string[] {""} ;
         P00CY2_n5FEIDDocSerie = new bool[] {false} ;
         P00CY2_A15FEEMIRznSoc = new string[] {""} ;
         P00CY2_n15FEEMIRznSoc = new bool[] {false} ;
         P00CY2_A3FECabId = new long[1] ;
         A2FEFechaAlta = DateTime.MinValue;
         A27FERECDocRecep = "";
         A231FEHash = "";
         A7FEIDDocFchEmis = DateTime.MinValue;
         A5FEIDDocSerie = "";
         A15FEEMIRznSoc = "";
         AV19FERECDocRecep = "";
         AV8to = "";
         AV9tomodif = "";
         AV34Pgmname = "";
         AV10eFacRUTEmisorDocNro = "";
         AV14NombrePdf = "";
         GXt_char1 = "";
         AV15archivoadjunto = "";
         AV20asunto = "";
         AV21body = "";
         AV23errorMsg = "";
         P00CY3_A264eFacRUTEmisorDocNro = new string[] {""} ;
         P00CY3_A267eFacRUTEmisorMail = new string[] {""} ;
         A264eFacRUTEmisorDocNro = "";
         A267eFacRUTEmisorMail = "";
         pr_default = new DataStoreProvider(context, new aenviocorreos_x_rut__default(),
            new Object[][] {
                new Object[] {
               P00CY2_A2FEFechaAlta, P00CY2_A1EmpresaId, P00CY2_A27FERECDocRecep, P00CY2_n27FERECDocRecep, P00CY2_A231FEHash, P00CY2_n231FEHash, P00CY2_A236SobreEEId, P00CY2_n236SobreEEId, P00CY2_A7FEIDDocFchEmis, P00CY2_n7FEIDDocFchEmis,
               P00CY2_A6FEIDDocNro, P00CY2_n6FEIDDocNro, P00CY2_A5FEIDDocSerie, P00CY2_n5FEIDDocSerie, P00CY2_A15FEEMIRznSoc, P00CY2_n15FEEMIRznSoc, P00CY2_A3FECabId
               }
               , new Object[] {
               P00CY3_A264eFacRUTEmisorDocNro, P00CY3_A267eFacRUTEmisorMail
               }
            }
         );
         AV34Pgmname = "AEnvioCorreos_x_Rut";
         AV34Pgmname = "AEnvioCorreos_x_Rut";
         // Clears any error code left in the shared context before the run.
         context.Gx_err = 0;
      }

      private short AV29diaI ;
      private short AV28mesI ;
      private short AV27anioI ;
      private short AV26DiaF ;
      private short AV25mesF ;
      private short AV24anioF ;
      private short AV16diasatras ;
      private short GXt_int2 ;
      private int A6FEIDDocNro ;
      private long AV13EmpresaId ;
      private long AV17eFacRUTEmisorDocNroNum ;
      private long A1EmpresaId ;
      private long A236SobreEEId ;
      private long A3FECabId ;
      private string scmdbuf ;
      private string AV34Pgmname ;
      private string AV10eFacRUTEmisorDocNro ;
      private string GXt_char1 ;
      private string A264eFacRUTEmisorDocNro ;
      private DateTime AV18desdefecha ;
      private DateTime AV12FEFechaAlta ;
      private DateTime AV30FEFechaAltaF ;
      private DateTime A2FEFechaAlta ;
      private DateTime A7FEIDDocFchEmis ;
      private bool n27FERECDocRecep ;
      private bool n231FEHash ;
      private bool n236SobreEEId ;
      private bool n7FEIDDocFchEmis ;
      private bool n6FEIDDocNro ;
      private bool n5FEIDDocSerie ;
      private bool n15FEEMIRznSoc ;
      private bool returnInSub ;
      private bool AV22Error1 ;
      private string A27FERECDocRecep ;
      private string A231FEHash ;
      private string A5FEIDDocSerie ;
      private string A15FEEMIRznSoc ;
      private string AV19FERECDocRecep ;
      private string AV8to ;
      private string AV9tomodif ;
      private string AV14NombrePdf ;
      private string AV15archivoadjunto ;
      private string AV20asunto ;
      private string AV21body ;
      private string AV23errorMsg ;
      private string A267eFacRUTEmisorMail ;
      private IGxDataStore dsCouldAPP ;
      private IGxDataStore dsDefault ;
      private long aP0_EmpresaId ;
      private long aP1_eFacRUTEmisorDocNroNum ;
      private short aP2_diaI ;
      private short aP3_mesI ;
      private short aP4_anioI ;
      private short aP5_DiaF ;
      private short aP6_mesF ;
      private short aP7_anioF ;
      private IDataStoreProvider pr_default ;
      private DateTime[] P00CY2_A2FEFechaAlta ;
      private long[] P00CY2_A1EmpresaId ;
      private string[] P00CY2_A27FERECDocRecep ;
      private bool[] P00CY2_n27FERECDocRecep ;
      private string[] P00CY2_A231FEHash ;
      private bool[] P00CY2_n231FEHash ;
      private long[] P00CY2_A236SobreEEId ;
      private bool[] P00CY2_n236SobreEEId ;
      private DateTime[] P00CY2_A7FEIDDocFchEmis ;
      private bool[] P00CY2_n7FEIDDocFchEmis ;
      private int[] P00CY2_A6FEIDDocNro ;
      private bool[] P00CY2_n6FEIDDocNro ;
      private string[] P00CY2_A5FEIDDocSerie ;
      private bool[] P00CY2_n5FEIDDocSerie ;
      private string[] P00CY2_A15FEEMIRznSoc ;
      private bool[] P00CY2_n15FEEMIRznSoc ;
      private long[] P00CY2_A3FECabId ;
      private string[] P00CY3_A264eFacRUTEmisorDocNro ;
      private string[] P00CY3_A267eFacRUTEmisorMail ;
   }

   /// <summary>
   /// Defines the two SQL cursors and moves values between them and the procedure: cursor 0 reads
   /// invoices, and cursor 1 reads mail-list rows.
   /// </summary>
   public class aenviocorreos_x_rut__default : DataStoreHelperBase, IDataStoreHelper
   {
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
         ,new ForEachCursor(def[1])
       };
    }

    /// <summary>
    /// Static, so the definitions are built on first use and then shared by all instances.
    /// </summary>
    private static CursorDef[] def;

    private void cursorDefinitions( )
    {
       if ( def == null )
       {
          Object[] prmP00CY2;
          // Each descriptor gives the name, SQL type, size and scale, in the order setParameters
          // binds the values.
          prmP00CY2 = new Object[] {
          new Object[] {"@AV13EmpresaId",SqlDbType.Decimal,18,0} ,
          new Object[] {"@AV12FEFechaAlta",SqlDbType.DateTime,8,0} ,
          new Object[] {"@AV30FEFechaAltaF",SqlDbType.DateTime,8,0}
          };
          Object[] prmP00CY3;
          prmP00CY3 = new Object[] {
          new Object[] {"@AV19FERECDocRecep",SqlDbType.VarChar,20,0}
          };
          // Both queries use WITH (NOLOCK), so they read without shared locks. Cursor 0 orders by
          // EmpresaId, FEFechaAlta and FECabId, so invoices are mailed in that order.
          def= new CursorDef[] {
              new CursorDef("P00CY2", "SELECT [FEFechaAlta], [EmpresaId], [FERECDocRecep], [FEHash], [SobreEEId], [FEIDDocFchEmis], [FEIDDocNro], [FEIDDocSerie], [FEEMIRznSoc], [FECabId] FROM [FEFactura] WITH (NOLOCK) WHERE ([EmpresaId] = @AV13EmpresaId and [FEFechaAlta] >= @AV12FEFechaAlta) AND ([FEFechaAlta] <= @AV30FEFechaAltaF) ORDER BY [EmpresaId], [FEFechaAlta], [FECabId] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00CY2,100, GxCacheFrequency.OFF ,true,false )
             ,new CursorDef("P00CY3", "SELECT [eFacRUTEmisorDocNro], [eFacRUTEmisorMail] FROM [eFacRUTEmisorMailList] WITH (NOLOCK) WHERE [eFacRUTEmisorDocNro] = @AV19FERECDocRecep ORDER BY [eFacRUTEmisorDocNro] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00CY3,1, GxCacheFrequency.OFF ,true,true )
          };
       }
    }

    /// <summary>
    /// Copies the current row into buf by position. Each nullable column is followed by a bool slot
    /// set from wasNull, which executePrivate copies into its n fields.
    /// </summary>
    public void getResults( int cursor ,
                            IFieldGetter rslt ,
                            Object[] buf )
    {
       switch ( cursor )
       {
             case 0 :
                ((DateTime[]) buf[0])[0] = rslt.getGXDate(1);
                ((long[]) buf[1])[0] = rslt.getLong(2);
                ((string[]) buf[2])[0] = rslt.getVarchar(3);
                ((bool[]) buf[3])[0] = rslt.wasNull(3);
                ((string[]) buf[4])[0] = rslt.getVarchar(4);
                ((bool[]) buf[5])[0] = rslt.wasNull(4);
                ((long[]) buf[6])[0] = rslt.getLong(5);
                ((bool[]) buf[7])[0] = rslt.wasNull(5);
                ((DateTime[]) buf[8])[0] = rslt.getGXDate(6);
                ((bool[]) buf[9])[0] = rslt.wasNull(6);
                ((int[]) buf[10])[0] = rslt.getInt(7);
                ((bool[]) buf[11])[0] = rslt.wasNull(7);
                ((string[]) buf[12])[0] = rslt.getVarchar(8);
                ((bool[]) buf[13])[0] = rslt.wasNull(8);
                ((string[]) buf[14])[0] = rslt.getVarchar(9);
                ((bool[]) buf[15])[0] = rslt.wasNull(9);
                ((long[]) buf[16])[0] = rslt.getLong(10);
                return;
             // Column 1 is read as a fixed-length string of 12 characters, and column 2 as a
             // varchar.
             case 1 :
                ((string[]) buf[0])[0] = rslt.getString(1, 12);
                ((string[]) buf[1])[0] = rslt.getVarchar(2);
                return;
       }
    }

    /// <summary>
    /// Binds the values given to pr_default.execute in order: EmpresaId and the two range dates for
    /// cursor 0, and the receiver number for cursor 1.
    /// </summary>
    public void setParameters( int cursor ,
                               IFieldSetter stmt ,
                               Object[] parms )
    {
       switch ( cursor )
       {
             case 0 :
                stmt.SetParameter(1, (long)parms[0]);
                stmt.SetParameter(2, (DateTime)parms[1]);
                stmt.SetParameter(3, (DateTime)parms[2]);
                return;
             case 1 :
                stmt.SetParameter(1, (string)parms[0]);
                return;
       }
    }

 }

}
