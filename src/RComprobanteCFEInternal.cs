/*
 * Fetches one FEFactura row by company, creation date and header id through cursor P00DA2, lays
 * out five lines of Helvetica text on one A4 page with PdfPig's PdfDocumentBuilder, and writes the
 * bytes to NombrePdf. The hash line comes from the caller's FEHash argument, not from the
 * database. When no row matches, nothing is written and any file already at that path is left
 * alone. All five parameters are ref, but execute never assigns them back, so callers see their
 * values unchanged.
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
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
namespace GeneXus.Programs {
   /// <summary>
   /// Writes one invoice as a one-page PDF at NombrePdf: issuer, series and number, issue date,
   /// receiver's document and hash.
   /// </summary>
   public class rcomprobantecfeinternal : GXProcedure
   {
      public rcomprobantecfeinternal( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( ref long aP0_EmpresaId ,
                           ref DateTime aP1_FEFechaAlta ,
                           ref long aP2_FECabId ,
                           ref string aP3_NombrePdf ,
                           ref string aP4_FEHash )
      {
         this.AV8EmpresaId = aP0_EmpresaId;
         this.AV9FEFechaAlta = aP1_FEFechaAlta;
         this.AV10FECabId = aP2_FECabId;
         this.AV11NombrePdf = aP3_NombrePdf;
         this.AV12FEHash = aP4_FEHash;
         initialize();
         executePrivate();
      }

      void executePrivate( )
      {
         /* Using cursor P00DA2 */
         pr_default.execute(0, new Object[] {AV8EmpresaId, AV9FEFechaAlta, AV10FECabId});
         // Status 101 means no invoice matched; the PDF is built only when a row was read.
         if ( (pr_default.getStatus(0) != 101) )
         {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            // PDF coordinates start at the bottom-left corner and A4 is about 842 points tall, so
            // the y values below place text near the top.
            PdfPageBuilder page = builder.AddPage(PageSize.A4);
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            // Only the company name is trimmed; the number goes through Str with width 10 and
            // Trim, so 1234 prints as "1234".
            string[] lineas = new string[] {
               StringUtil.Trim( P00DA2_A15FEEMIRznSoc[0]),
               "e-Factura Serie " + P00DA2_A5FEIDDocSerie[0] + " Nro " + StringUtil.Trim( StringUtil.Str( (decimal)(P00DA2_A6FEIDDocNro[0]), 10, 0)),
               "Fecha: " + context.localUtil.DToC( P00DA2_A7FEIDDocFchEmis[0], 2, "/"),
               "Receptor: " + P00DA2_A27FERECDocRecep[0],
               "Hash: " + AV12FEHash
            };
            for ( int i = 0 ; i < lineas.Length ; i++ )
            {
               // Each line sits 20 points below the last at x 50 in 12-point type: i from 0 to 4
               // gives y 780, 760, 740, 720 and 700.
               page.AddText(lineas[i], 12, new PdfPoint(50, 780 - 20 * i), font);
            }
            // Build returns the whole file; WriteAllBytes replaces any existing file at that path.
            File.WriteAllBytes(AV11NombrePdf, builder.Build());
         }
         // Closed whether or not a row was found.
         pr_default.close(0);
         cleanup();
      }

      public void cleanup( )
      {
         exitApplication();
      }

      public override void initialize( )
      {
         // One-slot arrays filled in place by getResults; they keep these defaults, "" and
         // DateTime.MinValue, until a row is read.
         P00DA2_A15FEEMIRznSoc = new string[] {""} ;
         P00DA2_A5FEIDDocSerie = new string[] {""} ;
         P00DA2_A6FEIDDocNro = new int[1] ;
         P00DA2_A7FEIDDocFchEmis = new DateTime[] {DateTime.MinValue} ;
         P00DA2_A27FERECDocRecep = new string[] {""} ;
         // Their order here must match the buf indexes in getResults: name, series, number, issue
         // date, receiver.
         pr_default = new DataStoreProvider(context, new rcomprobantecfeinternal__default(),
            new Object[][] {
                new Object[] {
               P00DA2_A15FEEMIRznSoc, P00DA2_A5FEIDDocSerie, P00DA2_A6FEIDDocNro, P00DA2_A7FEIDDocFchEmis, P00DA2_A27FERECDocRecep
               }
            }
         );
         context.Gx_err = 0;
      }

      private long AV8EmpresaId ;
      private DateTime AV9FEFechaAlta ;
      private long AV10FECabId ;
      private string AV11NombrePdf ;
      private string AV12FEHash ;
      private IDataStoreProvider pr_default ;
      private string[] P00DA2_A15FEEMIRznSoc ;
      private string[] P00DA2_A5FEIDDocSerie ;
      private int[] P00DA2_A6FEIDDocNro ;
      private DateTime[] P00DA2_A7FEIDDocFchEmis ;
      private string[] P00DA2_A27FERECDocRecep ;
   }

   public class rcomprobantecfeinternal__default : DataStoreHelperBase, IDataStoreHelper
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
       // Static, so the definition is built once and shared by every instance.
       if ( def == null )
       {
          Object[] prmP00DA2;
          prmP00DA2 = new Object[] {
          new Object[] {"@AV8EmpresaId",SqlDbType.Decimal,18,0} ,
          new Object[] {"@AV9FEFechaAlta",SqlDbType.DateTime,8,0} ,
          new Object[] {"@AV10FECabId",SqlDbType.Decimal,18,0}
          };
          def= new CursorDef[] {
              new CursorDef("P00DA2", "SELECT [FEEMIRznSoc], [FEIDDocSerie], [FEIDDocNro], [FEIDDocFchEmis], [FERECDocRecep] FROM [FEFactura] WHERE [EmpresaId] = @AV8EmpresaId and [FEFechaAlta] = @AV9FEFechaAlta and [FECabId] = @AV10FECabId ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00DA2,1, GxCacheFrequency.OFF ,true,true )
          };
       }
    }

    public void getResults( int cursor ,
                            IFieldGetter rslt ,
                            Object[] buf )
    {
       switch ( cursor )
       {
             // Columns 1 to 5 of the SELECT go to buffers 0 to 4 in the same order; the number is
             // read with getInt, matching the int buffer.
             case 0 :
                ((string[]) buf[0])[0] = rslt.getVarchar(1);
                ((string[]) buf[1])[0] = rslt.getVarchar(2);
                ((int[]) buf[2])[0] = rslt.getInt(3);
                ((DateTime[]) buf[3])[0] = rslt.getGXDate(4);
                ((string[]) buf[4])[0] = rslt.getVarchar(5);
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
                // Bound by position in the order the procedure passes them: company, creation
                // date, header id.
                stmt.SetParameter(1, (long)parms[0]);
                stmt.SetParameter(2, (DateTime)parms[1]);
                stmt.SetParameter(3, (long)parms[2]);
                return;
       }
    }

 }

}
