// Stand-in for the GeneXus .NET runtime: the context that a procedure runs in.
using System.Collections.Generic;
using GeneXus.Data;
using GeneXus.Resources;
using GeneXus.Utils;

namespace GeneXus.Application
{
   public interface IGxContext
   {
      LocalUtil localUtil { get; }
      short Gx_err { get; set; }
      msglist GX_msglist { get; }
      IGxDataStore GetDataStore( string name );
      void CloseConnections( );
      void SetDefaultTheme( string theme );
      void SetSubmitInitialConfig( IGxContext context );
   }

   public class GxContext : IGxContext
   {
      internal readonly Dictionary<string, GxDataStore> dataStores = new Dictionary<string, GxDataStore>();

      public LocalUtil localUtil { get; } = new LocalUtil();
      public short Gx_err { get; set; }
      public msglist GX_msglist { get; } = new msglist();

      public IGxDataStore GetDataStore( string name )
      {
         if ( ! dataStores.TryGetValue( name, out GxDataStore ds) )
         {
            dataStores[name] = ds = new GxDataStore( name, null);
         }
         return ds;
      }

      public void CloseConnections( )
      {
         foreach ( GxDataStore ds in dataStores.Values )
         {
            ds.Close( );
         }
      }

      // A console program has no theme and no web request whose settings a submitted copy takes.
      public void SetDefaultTheme( string theme )
      {
      }

      public void SetSubmitInitialConfig( IGxContext context )
      {
      }
   }
}
