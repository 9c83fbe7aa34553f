/*
 * Removes line-feed and carriage-return characters from a string and keeps everything else in
 * order, so "ab\r\ncd" becomes "abcd". execute copies the input into AV9varchar100, initialize
 * clears the context error, and executePrivate builds AV8varchar one character at a time, which is
 * returned through the out parameter.
 */
using System;
using GeneXus.Utils;
using GeneXus.Resources;
using GeneXus.Application;
using GeneXus.Cache;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using System.Threading;
using System.Data.SqlTypes;
using GeneXus.Programs;
namespace GeneXus.Programs {
   public class sacocaracteresnovisibles : GXProcedure
   {
      public sacocaracteresnovisibles( )
      {
         context = new GxContext( );
         DataStoreUtil.LoadDataStores( context);
         IsMain = true;
         context.SetDefaultTheme("Classic");
      }

      public sacocaracteresnovisibles( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void release( )
      {
      }

      /// <summary>
      /// The ref input comes back unchanged; the filtered text comes back in aP1_varchar.
      /// </summary>
      public void execute( ref string aP0_varchar100 ,
                           out string aP1_varchar )
      {
         this.AV9varchar100 = aP0_varchar100;
         this.AV8varchar = "" ;
         initialize();
         executePrivate();
         aP0_varchar100=this.AV9varchar100;
         aP1_varchar=this.AV8varchar;
      }

      /// <summary>
      /// Same as execute, but returns the filtered text directly.
      /// </summary>
      public string executeUdp( ref string aP0_varchar100 )
      {
         this.AV9varchar100 = aP0_varchar100;
         this.AV8varchar = "" ;
         initialize();
         executePrivate();
         aP0_varchar100=this.AV9varchar100;
         aP1_varchar=this.AV8varchar;
         return AV8varchar ;
      }

      /// <summary>
      /// Queues executePrivate of a new, already initialized instance on the thread pool and
      /// returns at once.
      /// </summary>
      public void executeSubmit( ref string aP0_varchar100 ,
                                 out string aP1_varchar )
      {
         sacocaracteresnovisibles objsacocaracteresnovisibles;
         objsacocaracteresnovisibles = new sacocaracteresnovisibles();
         objsacocaracteresnovisibles.AV9varchar100 = aP0_varchar100;
         objsacocaracteresnovisibles.AV8varchar = "" ;
         objsacocaracteresnovisibles.context.SetSubmitInitialConfig(context);
         objsacocaracteresnovisibles.initialize();
         ThreadPool.QueueUserWorkItem(executePrivateCatch,objsacocaracteresnovisibles);
         aP0_varchar100=this.AV9varchar100;
         aP1_varchar=this.AV8varchar;
      }

      /// <summary>
      /// Exceptions on the worker thread are logged to the event log and then rethrown.
      /// </summary>
      private void executePrivateCatch( Object stateInfo )
      {
         try
         {
            ((sacocaracteresnovisibles)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            throw e;
         }
      }

      void executePrivate( )
      {
         // Positions run from 1 to the length inclusive. Each character is compared with Chr(10)
         // and Chr(13), and only characters matching neither are appended.
         AV8varchar = "";
         AV10i = 1;
         while ( ( AV10i <= StringUtil.Len( AV9varchar100) ) )
         {
            if ( ( StringUtil.StrCmp(StringUtil.Substring( AV9varchar100, AV10i, 1), StringUtil.Chr( 10)) != 0 ) && ( StringUtil.StrCmp(StringUtil.Substring( AV9varchar100, AV10i, 1), StringUtil.Chr( 13)) != 0 ) )
            {
               AV8varchar += StringUtil.Substring( AV9varchar100, AV10i, 1);
            }
            AV10i = (short)(AV10i+1);
         }
         cleanup();
      }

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
      /// Only clears the context error code, since this procedure opens no cursors.
      /// </summary>
      public override void initialize( )
      {
         context.Gx_err = 0;
      }

      private short AV10i ;
      private string AV9varchar100 ;
      private string AV8varchar ;
      private string aP0_varchar100 ;
      private string aP1_varchar ;
   }

}
