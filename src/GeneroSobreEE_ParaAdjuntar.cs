/*
 * Reads the XML of one envelope by company and envelope id through cursor P00DB2 and, where a row
 * exists, writes it to a file in the folder named by setting MAILCARPETAENVIOADJUNTOS, returning
 * that path so it can be attached to a mail. The procedure runs the cursor through pr_default;
 * generosobreee_paraadjuntar__default supplies the SQL, binds the two ids and copies the column
 * into P00DB2_A238SobreEEXml, the one-slot array both sides share. Any earlier file of the same
 * name is overwritten.
 */
using System;
using System.IO;
using System.Data;
using GeneXus.Utils;
using GeneXus.Application;
using GeneXus.Cache;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
namespace GeneXus.Programs {
   /// <summary>
   /// Writes the stored XML of an envelope to the attachment folder as sobreEE-SobreEEId.xml and
   /// gives that path, or "" where the envelope is not stored.
   /// </summary>
   public class generosobreee_paraadjuntar : GXProcedure
   {
      public generosobreee_paraadjuntar( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( long aP0_EmpresaId ,
                           long aP1_SobreEEId ,
                           out string aP2_archivo )
      {
         this.AV8EmpresaId = aP0_EmpresaId;
         this.AV9SobreEEId = aP1_SobreEEId;
         // Starts empty so a missing envelope returns "" and no file is written.
         this.AV10archivo = "" ;
         initialize();
         executePrivate();
         aP2_archivo=this.AV10archivo;
      }

      void executePrivate( )
      {
         /* Using cursor P00DB2 */
         pr_default.execute(0, new Object[] {AV8EmpresaId, AV9SobreEEId});
         // Status 101 means the cursor found no row; any other status means the buffer holds the
         // XML.
         if ( (pr_default.getStatus(0) != 101) )
         {
            new prcgetparm(context ).execute(  "MAILCARPETAENVIOADJUNTOS", out  GXt_char1) ;
            // Folder and name are joined with no separator, so the setting must end in a slash.
            // Str pads the id to 15 characters and Trim removes the padding: folder "/tmp/out/"
            // and id 7 give "/tmp/out/sobreEE-7.xml".
            AV10archivo = StringUtil.Trim( GXt_char1)+"sobreEE-"+StringUtil.Trim( StringUtil.Str( (decimal)(AV9SobreEEId), 15, 0))+".xml";
            // File.WriteAllText writes UTF-8 without a byte-order mark and replaces any existing
            // file.
            File.WriteAllText(AV10archivo, P00DB2_A238SobreEEXml[0]);
         }
         // Closed on both paths, whether or not a row came back.
         pr_default.close(0);
         cleanup();
      }

      public void cleanup( )
      {
         exitApplication();
      }

      public override void initialize( )
      {
         GXt_char1 = "";
         // The same array object is handed to DataStoreProvider below; getResults writes slot 0 in
         // place, so this field sees the fetched value.
         P00DB2_A238SobreEEXml = new string[] {""} ;
         pr_default = new DataStoreProvider(context, new generosobreee_paraadjuntar__default(),
            new Object[][] {
                new Object[] {
               P00DB2_A238SobreEEXml
               }
            }
         );
         context.Gx_err = 0;
      }

      private long AV8EmpresaId ;
      private long AV9SobreEEId ;
      private string AV10archivo ;
      private string GXt_char1 ;
      private IDataStoreProvider pr_default ;
      private string[] P00DB2_A238SobreEEXml ;
   }

   /// <summary>
   /// Describes the cursor for the procedure above; index 0 in each method is the cursor run with
   /// pr_default.execute(0, ...).
   /// </summary>
   public class generosobreee_paraadjuntar__default : DataStoreHelperBase, IDataStoreHelper
   {
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
       };
    }

    private static CursorDef[] def;

    private void cursorDefinitions( )
    {
       // def is static, so it is built once and shared by every instance of this helper.
       if ( def == null )
       {
          Object[] prmP00DB2;
          prmP00DB2 = new Object[] {
          new Object[] {"@AV8EmpresaId",SqlDbType.Decimal,18,0} ,
          new Object[] {"@AV9SobreEEId",SqlDbType.Decimal,18,0}
          };
          def= new CursorDef[] {
              new CursorDef("P00DB2", "SELECT [SobreEEXml] FROM [SobreEE] WHERE [EmpresaId] = @AV8EmpresaId and [SobreEEId] = @AV9SobreEEId ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00DB2,1, GxCacheFrequency.OFF ,true,true )
          };
       }
    }

    public void getResults( int cursor ,
                            IFieldGetter rslt ,
                            Object[] buf )
    {
       switch ( cursor )
       {
             // Column 1 of the SELECT, SobreEEXml, goes into slot 0 of the first buffer.
             case 0 :
                ((string[]) buf[0])[0] = rslt.getVarchar(1);
                return;
       }
    }

    public void setParameters( int cursor ,
                               IFieldSetter stmt ,
                               Object[] parms )
    {
       switch ( cursor )
       {
             case 0 :
                // Values are bound in the order the procedure passes them, EmpresaId then
                // SobreEEId, matching @AV8EmpresaId and @AV9SobreEEId.
                stmt.SetParameter(1, (long)parms[0]);
                stmt.SetParameter(2, (long)parms[1]);
                return;
       }
    }

 }

}
