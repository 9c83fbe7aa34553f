/*
 * Looks up one named setting through Config.GetValueOf and returns it as a string; every server,
 * port, sender and folder setting in these procedures is read here.
 */
using System;
using GeneXus.Utils;
using GeneXus.Application;
using GeneXus.Configuration;
using GeneXus.Procedure;
namespace GeneXus.Programs {
   /// <summary>
   /// Gives the setting of that name from the settings file, or "" where there is none.
   /// </summary>
   public class prcgetparm : GXProcedure
   {
      public prcgetparm( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( string aP0_ParmNombre ,
                           out string aP1_ParmValor )
      {
         this.AV8ParmNombre = aP0_ParmNombre;
         this.AV9ParmValor = "" ;
         initialize();
         executePrivate();
         aP1_ParmValor=this.AV9ParmValor;
      }

      void executePrivate( )
      {
         // The null-coalescing turns a setting that is absent into "", so callers get an empty
         // string, never null.
         AV9ParmValor = Config.GetValueOf( AV8ParmNombre) ?? "";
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

      private string AV8ParmNombre ;
      private string AV9ParmValor ;
   }

}
