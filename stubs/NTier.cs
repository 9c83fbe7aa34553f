// Stand-in for the GeneXus .NET runtime: the cursors of a procedure, run on the Default data store.
using System;
using GeneXus.Application;
using GeneXus.Cache;
using GeneXus.Data.NTier.ADO;

namespace GeneXus.Data.NTier
{
   [Flags]
   public enum GxErrorMask
   {
      GX_NOMASK = 0,
      GX_MASKLOOPLOCK = 1
   }

   public interface IFieldGetter
   {
      DateTime getGXDate( int i );
      long getLong( int i );
      int getInt( int i );
      string getVarchar( int i );
      string getString( int i, int length );
      bool wasNull( int i );
   }

   public interface IFieldSetter
   {
      void SetParameter( int i, Object value );
   }

   public interface IDataStoreHelper
   {
      ICursor[] getCursors( );
      void getResults( int cursor, IFieldGetter rslt, Object[] buf );
      void setParameters( int cursor, IFieldSetter stmt, Object[] parms );
   }

   // The helpers in src/ hold all their own members.
   public class DataStoreHelperBase
   {
   }

   // The flags, the fetch size and the cache frequency tune SQL Server; SQLite needs none of them.
   public class CursorDef
   {
      internal readonly string Stmt;
      internal readonly Object[] Parms;

      public CursorDef( string name, string stmt, bool nested, GxErrorMask errorMask, bool hold, IDataStoreHelper helper, Object[] parms, int fetchSize, GxCacheFrequency cache, bool cached, bool forFirst )
      {
         Stmt = stmt;
         Parms = parms;
      }
   }

   public interface ICursor
   {
      CursorDef Def { get; }
   }

   public class Cursor : ICursor
   {
      public CursorDef Def { get; }

      public Cursor( CursorDef def )
      {
         Def = def;
      }
   }

   public class ForEachCursor : Cursor
   {
      public ForEachCursor( CursorDef def ) : base( def)
      {
      }
   }

   public interface IDataStoreProvider
   {
      void execute( int cursor, Object[] parms );
      void readNext( int cursor );
      short getStatus( int cursor );
      void close( int cursor );
   }

   public class DataStoreProvider : IDataStoreProvider
   {
      private readonly IGxContext context;
      private readonly IDataStoreHelper helper;
      private readonly Object[][] buffers;
      private readonly ICursor[] cursors;
      private readonly GxCommand[] commands;
      private readonly short[] status;

      public DataStoreProvider( IGxContext context, IDataStoreHelper helper, Object[][] buffers )
      {
         this.context = context;
         this.helper = helper;
         this.buffers = buffers;
         cursors = helper.getCursors( );
         commands = new GxCommand[cursors.Length];
         status = new short[cursors.Length];
      }

      public void execute( int cursor, Object[] parms )
      {
         close( cursor);
         commands[cursor] = new GxCommand( context.GetDataStore( "Default").Connection, cursors[cursor].Def);
         helper.setParameters( cursor, commands[cursor], parms);
         commands[cursor].Execute( );
         readNext( cursor);
      }

      // Status 0: the buffers hold a row; 101: the cursor is at its end.
      public void readNext( int cursor )
      {
         if ( commands[cursor].Read( ) )
         {
            helper.getResults( cursor, commands[cursor], buffers[cursor]);
            status[cursor] = 0;
         }
         else
         {
            status[cursor] = 101;
         }
      }

      public short getStatus( int cursor )
      {
         return status[cursor];
      }

      public void close( int cursor )
      {
         commands[cursor]?.Dispose( );
         commands[cursor] = null;
      }
   }
}

namespace GeneXus.Data.NTier.ADO
{
   // One cursor's SQLite command and reader: binds its parameters by name, reads its columns from 1.
   public class GxCommand : IFieldSetter, IFieldGetter, IDisposable
   {
      private readonly Microsoft.Data.Sqlite.SqliteCommand command;
      private Microsoft.Data.Sqlite.SqliteDataReader reader;

      public GxCommand( Microsoft.Data.Sqlite.SqliteConnection connection, CursorDef def )
      {
         command = connection.CreateCommand( );
         command.CommandText = def.Stmt.Replace( " WITH (NOLOCK)", "");
         foreach ( Object[] parm in def.Parms )
         {
            command.Parameters.AddWithValue( (string)parm[0], DBNull.Value);
         }
      }

      public void SetParameter( int i, Object value )
      {
         command.Parameters[i-1].Value = value;
      }

      public void Execute( )
      {
         reader = command.ExecuteReader( );
      }

      public bool Read( )
      {
         return reader.Read( );
      }

      public bool wasNull( int i )
      {
         return reader.IsDBNull( i-1);
      }

      public DateTime getGXDate( int i )
      {
         return wasNull( i) ? DateTime.MinValue : reader.GetDateTime( i-1);
      }

      public long getLong( int i )
      {
         return wasNull( i) ? 0 : reader.GetInt64( i-1);
      }

      public int getInt( int i )
      {
         return wasNull( i) ? 0 : reader.GetInt32( i-1);
      }

      public string getVarchar( int i )
      {
         return wasNull( i) ? "" : reader.GetString( i-1);
      }

      public string getString( int i, int length )
      {
         return getVarchar( i).PadRight( length);
      }

      public void Dispose( )
      {
         reader?.Dispose( );
         command.Dispose( );
      }
   }
}
