/*
 * Appends one timestamped line to debug.log, a path relative to the process's current directory;
 * File.AppendAllText creates the file on first use and opens and closes it on every call.
 */
using System;
using System.IO;
using GeneXus.Utils;
using GeneXus.Application;
using GeneXus.Procedure;
namespace GeneXus.Programs {
   /// <summary>
   /// Appends one line, "yyyy-MM-dd HH:mm:ss pgmname: text", to debug.log in the working directory.
   /// </summary>
   public class prcdebugfile : GXProcedure
   {
      public prcdebugfile( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( string aP0_Pgmname ,
                           string aP1_texto )
      {
         this.AV8Pgmname = aP0_Pgmname;
         this.AV9texto = aP1_texto;
         initialize();
         executePrivate();
      }

      void executePrivate( )
      {
         // DateTime.Now is local time and HH is the 24-hour clock; nothing is caught, so an I/O
         // failure reaches the caller.
         File.AppendAllText("debug.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + AV8Pgmname + ": " + AV9texto + Environment.NewLine);
         cleanup();
      }

      public void cleanup( )
      {
         exitApplication();
      }

      public override void initialize( )
      {
         context.Gx_err = 0;
      }

      private string AV8Pgmname ;
      private string AV9texto ;
   }

}
