// Stand-in for the GeneXus .NET runtime: data stores, each an SQLite connection in place of SQL Server.
using System;
using System.Collections.Generic;
using GeneXus.Application;
using GeneXus.Configuration;
using Microsoft.Data.Sqlite;

namespace GeneXus.Data
{
   public interface IGxDataStore
   {
      SqliteConnection Connection { get; }
   }

   public class GxDataStore : IGxDataStore
   {
      private readonly string name;
      private readonly string connectionString;
      private SqliteConnection connection;

      public GxDataStore( string name, string connectionString )
      {
         this.name = name;
         this.connectionString = connectionString;
      }

      public SqliteConnection Connection
      {
         get
         {
            if ( connectionString == null )
            {
               throw new InvalidOperationException( "No Connection-" + name + " setting for data store " + name);
            }
            if ( connection == null )
            {
               connection = new SqliteConnection( connectionString);
               connection.Open( );
            }
            return connection;
         }
      }

      public void Close( )
      {
         connection?.Dispose( );
         connection = null;
      }
   }

   public static class DataStoreUtil
   {
      public static void LoadDataStores( IGxContext context )
      {
         foreach ( KeyValuePair<string, string> setting in Config.Settings( ) )
         {
            if ( setting.Key.StartsWith( "Connection-") )
            {
               string name = setting.Key.Substring( "Connection-".Length);
               ((GxContext)context).dataStores[name] = new GxDataStore( name, setting.Value);
            }
         }
      }
   }
}
