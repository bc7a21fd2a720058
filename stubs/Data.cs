// Stand-in for the runtime's data layer (namespaces GeneXus.Data, GeneXus.Data.NTier and
// GeneXus.Data.NTier.ADO), which no registry serves: only what the procedures in src/ call. SQLite,
// through Microsoft.Data.Sqlite, stands in for SQL Server and runs the cursors' SQL as written.
using System;
using System.Data;
using System.IO;
using GeneXus.Application;
using GeneXus.Data;
using Microsoft.Data.Sqlite;

namespace GeneXus.Data
{
   public interface IGxDataStore
   {
      string ConnectionString { get; }
      SqliteConnection Connection { get; }
      void Close( );
   }

   /// <summary>
   /// One SQLite database, opened on first use.
   /// </summary>
   public class GxDataStore : IGxDataStore
   {
      private SqliteConnection connection;

      public GxDataStore( string connectionString )
      {
         ConnectionString = connectionString;
      }

      public string ConnectionString { get; }

      public SqliteConnection Connection
      {
         get
         {
            if ( connection == null )
            {
               connection = new SqliteConnection(ConnectionString);
               connection.Open();
            }
            return connection;
         }
      }

      public void Close( )
      {
         connection?.Dispose();
         connection = null;
      }
   }
}

namespace GeneXus.Data.NTier
{
   public static class DataStoreUtil
   {
      /// <summary>
      /// Gives the context the data stores of the config file: one a line,
      /// "name=SQLite connection string".
      /// </summary>
      public static void LoadDataStores( IGxContext context )
      {
         foreach ( string line in File.ReadAllLines(Configuration.Config.ConfigFileName) )
         {
            int eq = line.IndexOf('=');
            if ( eq > 0 )
               ((GxContext)context).DataStores[line.Substring(0, eq).Trim()] = new GxDataStore(line.Substring(eq + 1).Trim());
         }
      }
   }

   public static class GxErrorMask
   {
      public const int GX_NOMASK = 0;
      public const int GX_MASKLOOPLOCK = 1;
   }

   public interface IFieldGetter
   {
      string getVarchar( int i );
      short getShort( int i );
      int getInt( int i );
      long getLong( int i );
      DateTime getGXDate( int i );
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

   public abstract class DataStoreHelperBase
   {
   }

   public interface IDataStoreProvider
   {
      void execute( int cursor, Object[] parms );
      int getStatus( int cursor );
      void readNext( int cursor );
      void close( int cursor );
   }

   /// <summary>
   /// Runs a helper's cursors on the context's Default data store; each row read fills that
   /// cursor's buffers.
   /// </summary>
   public class DataStoreProvider : IDataStoreProvider
   {
      private readonly IGxContext context;
      private readonly IDataStoreHelper helper;
      private readonly Object[][] buffers;
      private readonly ICursor[] cursors;

      public DataStoreProvider( IGxContext context, IDataStoreHelper helper, Object[][] buffers )
      {
         this.context = context;
         this.helper = helper;
         this.buffers = buffers;
         cursors = helper.getCursors();
      }

      public void execute( int cursor, Object[] parms )
      {
         cursors[cursor].execute(context.GetDataStore("Default"), helper, cursor, parms, buffers[cursor]);
      }

      /// <summary>
      /// 101 once the cursor has no more rows.
      /// </summary>
      public int getStatus( int cursor )
      {
         return cursors[cursor].status;
      }

      public void readNext( int cursor )
      {
         cursors[cursor].readNext();
      }

      public void close( int cursor )
      {
         cursors[cursor].close();
      }
   }

   /// <summary>
   /// A statement and the definitions of its parameters, each {name, SqlDbType, length, decimals}.
   /// Of the other arguments nothing is used here.
   /// </summary>
   public class CursorDef
   {
      public CursorDef( string name, string stmt, bool nested, int errMask, bool forUpdate, IDataStoreHelper parent, Object[] parmDefs, int fetchSize, int cacheMode, bool cached, bool readOnly )
      {
         Stmt = stmt;
         ParmDefs = parmDefs;
      }

      public string Stmt { get; }
      public Object[] ParmDefs { get; }
   }

   public interface ICursor
   {
      void execute( IGxDataStore ds, IDataStoreHelper helper, int cursor, Object[] parms, Object[] buf );
      int status { get; }
      void readNext( );
      void close( );
   }

   /// <summary>
   /// An open statement whose reader's current row the helper's getResults reads. Cursors on one
   /// data store may be open at once.
   /// </summary>
   public class Cursor : ICursor, IFieldGetter, IFieldSetter
   {
      private readonly CursorDef def;
      private SqliteCommand command;
      private SqliteDataReader reader;
      private IDataStoreHelper helper;
      private int cursor;
      private Object[] buf;

      public Cursor( CursorDef def )
      {
         this.def = def;
      }

      public int status { get; private set; }

      public void execute( IGxDataStore ds, IDataStoreHelper helper, int cursor, Object[] parms, Object[] buf )
      {
         close();
         this.helper = helper;
         this.cursor = cursor;
         this.buf = buf;
         command = ds.Connection.CreateCommand();
         // SQLite has no table hints; the rest of the statement runs as written.
         command.CommandText = def.Stmt.Replace(" WITH (NOLOCK)", "");
         foreach ( Object[] parm in def.ParmDefs )
            command.Parameters.Add(new SqliteParameter((string)parm[0], DBNull.Value));
         helper.setParameters(cursor, this, parms);
         reader = command.ExecuteReader();
         readNext();
      }

      public void readNext( )
      {
         status = reader.Read() ? 0 : 101;
         if ( status == 0 )
            helper.getResults(cursor, this, buf);
      }

      public void close( )
      {
         reader?.Dispose();
         command?.Dispose();
         reader = null;
         command = null;
      }

      /// <summary>
      /// A Date parameter goes in as "yyyy-MM-dd", the text SQLite keeps dates in.
      /// </summary>
      public void SetParameter( int i, Object value )
      {
         bool date = (SqlDbType)((Object[])def.ParmDefs[i - 1])[1] == SqlDbType.Date;
         command.Parameters[i - 1].Value = date ? ((DateTime)value).ToString("yyyy-MM-dd") : value;
      }

      public string getVarchar( int i )
      {
         return reader.GetString(i - 1);
      }

      public short getShort( int i )
      {
         return reader.GetInt16(i - 1);
      }

      public int getInt( int i )
      {
         return reader.GetInt32(i - 1);
      }

      public long getLong( int i )
      {
         return reader.GetInt64(i - 1);
      }

      public DateTime getGXDate( int i )
      {
         return reader.GetDateTime(i - 1);
      }
   }

   public class ForEachCursor : Cursor
   {
      public ForEachCursor( CursorDef def ) : base(def)
      {
      }
   }
}

// Imported by PrcGetParm.cs; nothing in it is called.
namespace GeneXus.Data.NTier.ADO
{
}
