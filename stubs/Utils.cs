// Stand-in for the runtime's utilities (namespace GeneXus.Utils), which no registry serves: only
// what the procedures in src/ call.
using System;
using System.Globalization;
using GeneXus.Application;
using Microsoft.Data.Sqlite;

namespace GeneXus.Utils
{
   public static class NumberUtil
   {
      /// <summary>
      /// The number in the text, read with the given decimal separator; text that is no number
      /// gives 0.
      /// </summary>
      public static decimal Val( string text, string decimalSeparator )
      {
         return decimal.TryParse(text.Trim().Replace(decimalSeparator, "."), NumberStyles.Float, CultureInfo.InvariantCulture, out decimal value) ? value : 0;
      }
   }

   public static class StringUtil
   {
      /// <summary>
      /// The number rounded to the given decimals, right-aligned in length characters.
      /// </summary>
      public static string Str( decimal value, int length, int decimals )
      {
         return Math.Round(value, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals, CultureInfo.InvariantCulture).PadLeft(length);
      }

      public static string Trim( string text )
      {
         return text.Trim();
      }

      public static string Chr( int code )
      {
         return ((char)code).ToString();
      }
   }

   public static class DateTimeUtil
   {
      /// <summary>
      /// The named data store's own clock, in local time.
      /// </summary>
      public static DateTime ServerNow( IGxContext context, string dataStore )
      {
         using SqliteCommand command = context.GetDataStore(dataStore).Connection.CreateCommand();
         command.CommandText = "SELECT datetime('now', 'localtime')";
         return DateTime.Parse((string)command.ExecuteScalar(), CultureInfo.InvariantCulture);
      }

      public static DateTime Now( IGxContext context )
      {
         return DateTime.Now;
      }

      public static DateTime Today( IGxContext context )
      {
         return DateTime.Today;
      }
   }

   public static class GXUtil
   {
      /// <summary>
      /// No event log here: the entry goes to standard error.
      /// </summary>
      public static void SaveToEventLog( string source, Exception e )
      {
         Console.Error.WriteLine(source + ": " + e);
      }
   }
}
