// Stand-in for the runtime's context and settings (namespaces GeneXus.Application and
// GeneXus.Configuration), which no registry serves: only what the procedures in src/ call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GeneXus.Data;

namespace GeneXus.Configuration
{
   public static class Config
   {
      /// <summary>
      /// The data stores' file: datastores.config beside the program unless Main's \config:
      /// argument names another.
      /// </summary>
      public static string ConfigFileName = Path.Combine(AppContext.BaseDirectory, "datastores.config");
   }
}

namespace GeneXus.Application
{
   public interface IGxContext
   {
      IGxDataStore GetDataStore( string name );
      void SetDefaultTheme( string theme );
      void SetSubmitInitialConfig( IGxContext context );
      void CloseConnections( );
      short Gx_err { get; set; }
      LocalUtil localUtil { get; }
      FileIO FileIOInstance { get; }
   }

   public class GxContext : IGxContext
   {
      /// <summary>
      /// Data stores by name, matched without regard to case; DataStoreUtil.LoadDataStores fills them.
      /// </summary>
      public Dictionary<string, IGxDataStore> DataStores { get; } = new Dictionary<string, IGxDataStore>(StringComparer.OrdinalIgnoreCase);

      public IGxDataStore GetDataStore( string name )
      {
         return DataStores.TryGetValue(name, out IGxDataStore ds) ? ds : null;
      }

      /// <summary>
      /// No user interface runs here, so a theme changes nothing.
      /// </summary>
      public void SetDefaultTheme( string theme )
      {
      }

      /// <summary>
      /// A submitted procedure runs on another thread: it takes the caller's data stores, each on
      /// a connection of its own.
      /// </summary>
      public void SetSubmitInitialConfig( IGxContext context )
      {
         foreach ( KeyValuePair<string, IGxDataStore> ds in ((GxContext)context).DataStores )
            DataStores[ds.Key] = new GxDataStore(ds.Value.ConnectionString);
      }

      public void CloseConnections( )
      {
         foreach ( IGxDataStore ds in DataStores.Values )
            ds.Close();
      }

      public short Gx_err { get; set; }
      public LocalUtil localUtil { get; } = new LocalUtil();
      public FileIO FileIOInstance { get; } = new FileIO();
   }

   public class LocalUtil
   {
      /// <summary>
      /// A date and time as text. The callers ask for day/month/year (dateFmt 3) on a 24-hour
      /// clock (ampmFmt 0): lenDate 8 gives a 2-digit year and 10 a 4-digit one, lenTime 5 gives
      /// hh:mm and 8 hh:mm:ss.
      /// </summary>
      public string TToC( DateTime t, int lenDate, int lenTime, int ampmFmt, int dateFmt, string dateSep, string timeSep, string dateTimeSep )
      {
         string year = lenDate == 8 ? (t.Year % 100).ToString("00") : t.Year.ToString("0000");
         string seconds = lenTime == 8 ? timeSep + t.Second.ToString("00") : "";
         return t.Day.ToString("00") + dateSep + t.Month.ToString("00") + dateSep + year + dateTimeSep + t.Hour.ToString("00") + timeSep + t.Minute.ToString("00") + seconds;
      }
   }

   /// <summary>
   /// Writes a delimited text file: each dfwptxt a field, each dfwnext the end of a line.
   /// </summary>
   public class FileIO
   {
      private StreamWriter writer;
      private string fieldDelim;
      private string stringDelim;
      private bool lineStarted;

      /// <summary>
      /// "ANSI" writes one byte a character.
      /// </summary>
      public short dfwopen( string file, string fieldDelim, string stringDelim, int append, string encoding )
      {
         writer = new StreamWriter(file, append == 1, encoding == "ANSI" ? Encoding.Latin1 : new UTF8Encoding(false));
         this.fieldDelim = fieldDelim;
         this.stringDelim = stringDelim;
         lineStarted = false;
         return 0;
      }

      /// <summary>
      /// The callers pass length 0: the whole text.
      /// </summary>
      public short dfwptxt( string text, int length )
      {
         writer.Write((lineStarted ? fieldDelim : "") + stringDelim + text + stringDelim);
         lineStarted = true;
         return 0;
      }

      public short dfwnext( )
      {
         writer.WriteLine();
         lineStarted = false;
         return 0;
      }

      public short dfwclose( )
      {
         writer.Dispose();
         writer = null;
         return 0;
      }
   }
}
