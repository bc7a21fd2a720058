/*
 * Writes a diagnostic trace of one company's system state, found by its RUC number, and then asks
 * the web server to run its own checks. executePrivate turns the RUC into a company id and logs
 * it. It logs the HTTP base URL and host read from parameters, then walks the company's current
 * CAE ranges and, nested inside each one, its per-installation assignments. Last, it sends a GET
 * to MainEstadoDelSistema.aspx with the company id as the query string. Every log line goes
 * through prcdebugfilestatus and every setting comes from prcgetparm, both sharing this
 * procedure's context; initialize must run first because it builds the buffers, the cursors and
 * today's date.
 */
using GeneXus.Procedure;
using GeneXus.Utils;
using GeneXus.Reorg;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Http.Client;
using System;
using System.Data;
namespace GeneXus.Programs {
   public class aprocesoestadodelsistema : GXProcedure
   {
      /// <summary>
      /// Command-line entry point: it strips any \config: argument, reads the RUC from the first
      /// remaining argument, and returns 0 on success or 1 after writing the exception to the event
      /// log and the console.
      /// </summary>
      public static int Main( string [] args )
      {
         try
         {
            System.Collections.ArrayList margs = new System.Collections.ArrayList();
            foreach (string arg in args)
            {
               // An argument such as \config:app.config sets the configuration file name to
               // app.config, because the prefix is eight characters long. The argument is dropped
               // from the list, so it is never taken as the RUC.
               if (arg.StartsWith("\\config:"))
                  Configuration.Config.ConfigFileName = arg.Substring(8);
               else
                  margs.Add(arg);
            }
            args = (string[])margs.ToArray(typeof(string));
            // With no remaining arguments the RUC is 0; otherwise the first argument is parsed
            // with '.' as the decimal separator and cast to long.
            long aP0_EmpresaRUC = (long)(((args.Length == 0 ) ? 0 : NumberUtil.Val( args[0], ".")));
            new aprocesoestadodelsistema().execute(aP0_EmpresaRUC);
            return 0;
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog( "Design", e);
            System.Console.WriteLine(e.ToString());
            return 1;
         }
      }

      /// <summary>
      /// Parses the RUC the same way as Main but does not handle \config:, and it runs on this
      /// instance's existing context.
      /// </summary>
      public void executeCmdLine( string[] args )
      {
         long aP0_EmpresaRUC = (long)((0 == args.Length) ? 0 : NumberUtil.Val( args[0], "."));
         execute(aP0_EmpresaRUC);
      }

      /// <summary>
      /// Standalone constructor: it creates its own context and loads the data stores, and setting
      /// IsMain makes cleanup close the connections at the end.
      /// </summary>
      public aprocesoestadodelsistema( )
      {
         context = new GxContext( ) ;
         DataStoreUtil.LoadDataStores(context);
         dsDefault = context.GetDataStore("Default");
         IsMain = true;
         context.SetDefaultTheme("Classic");
      }

      /// <summary>
      /// Nested constructor: it shares the caller's context, and because IsMain is false, cleanup
      /// leaves the caller's connections open.
      /// </summary>
      public aprocesoestadodelsistema( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsDefault = context.GetDataStore("Default");
      }

      public void release( )
      {
      }

      /// <summary>
      /// Synchronous run; initialize must come before executePrivate because it builds the cursors
      /// and sets the date used by the CAE query.
      /// </summary>
      public void execute( long aP0_EmpresaRUC )
      {
         this.AV22EmpresaRUC = aP0_EmpresaRUC;
         initialize();
         executePrivate();
      }

      /// <summary>
      /// Runs the work on a thread-pool thread using a fresh instance whose context is seeded from
      /// this one through SetSubmitInitialConfig; the call returns as soon as the work is queued.
      /// </summary>
      public void executeSubmit( long aP0_EmpresaRUC )
      {
         aprocesoestadodelsistema objaprocesoestadodelsistema;
         objaprocesoestadodelsistema = new aprocesoestadodelsistema();
         objaprocesoestadodelsistema.AV22EmpresaRUC = aP0_EmpresaRUC;
         objaprocesoestadodelsistema.context.SetSubmitInitialConfig(context);
         objaprocesoestadodelsistema.initialize();
         System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(executePrivateCatch),objaprocesoestadodelsistema);
      }

      /// <summary>
      /// Thread-pool callback: exceptions are written to the event log and the console and not
      /// rethrown, so the submitting caller never sees a failure.
      /// </summary>
      private void executePrivateCatch( object stateInfo )
      {
         try
         {
            ((aprocesoestadodelsistema)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog( "Design", e);
            System.Console.WriteLine(e.ToString());
         }
      }

      void executePrivate( )
      {
         // Turns the RUC into a company id: each matching row overwrites AV12EmpresaId, so if the
         // RUC is duplicated the last row read wins, and with no match the id ends up as 0. The
         // loop, like every cursor loop here, runs until the cursor status reads 101.
         AV27EmpresaFound = 0;
         /* Using cursor P00552 */
         pr_default.execute(0, new Object[] {AV22EmpresaRUC});
         while ( (pr_default.getStatus(0) != 101) )
         {
            A169EmpresaRUC = P00552_A169EmpresaRUC[0];
            A1EmpresaId = P00552_A1EmpresaId[0];
            AV27EmpresaFound = 1;
            AV12EmpresaId = A1EmpresaId;
            pr_default.readNext(0);
         }
         pr_default.close(0);
         if ( AV27EmpresaFound == 0 )
         {
            AV12EmpresaId = 0;
         }
         // Each log call opens, writes and closes the log file on its own and also reads the LOGS
         // parameter, so every logged line costs one query.
         new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "FECHA DE INICIO DE ESTADO DEL SISTEMA : ") ;
         AV23now = DateTimeUtil.ServerNow( context, "DEFAULT");
         new prcdebugfilestatus(context ).execute(  AV28Pgmname,  context.localUtil.TToC( AV23now, 8, 5, 0, 3, "/", ":", " ")) ;
         new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "EMPRESA RUC:") ;
         new prcdebugfilestatus(context ).execute(  AV28Pgmname,  StringUtil.Str( AV22EmpresaRUC, 12, 0)) ;
         new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "EMPRESA ID:") ;
         new prcdebugfilestatus(context ).execute(  AV28Pgmname,  StringUtil.Str( AV12EmpresaId, 18, 0)) ;
         // BASEURL and HOST come from the Parametros table; a missing code yields an empty string,
         // which is assigned to the client unchanged.
         new prcgetparm(context ).execute(  "BASEURL", out  GXt_ParametroValor) ;
         AV19HTTPClient.BaseURL = GXt_ParametroValor;
         new prcgetparm(context ).execute(  "HOST", out  GXt_ParametroValor) ;
         AV19HTTPClient.Host = GXt_ParametroValor;
         new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "HOST:") ;
         new prcdebugfilestatus(context ).execute(  AV28Pgmname,  AV19HTTPClient.Host) ;
         new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "BASE URL:") ;
         new prcdebugfilestatus(context ).execute(  AV28Pgmname,  AV19HTTPClient.BaseURL) ;
         // Builds the query string from the trimmed id: for id 42, Str pads it to 18 characters,
         // Trim turns that into "42", and the result is "?42". A company that was not found gives
         // "?0".
         AV20Parameters = "?" + StringUtil.Trim( StringUtil.Str( AV12EmpresaId, 18, 0));
         new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "CAES : ") ;
         new prcgetparm(context ).execute(  "CAESXINSTALACION", out  GXt_ParametroValor) ;
         // Only a parsed value of exactly 1 logs the per-installation message, and any other value
         // logs the global one. The flag changes only that message: the CAE and assignment queries
         // below run the same way in both cases.
         AV24CAESXINSTALACION = (short)(NumberUtil.Val( GXt_ParametroValor, "."));
         if ( AV24CAESXINSTALACION == 1 )
         {
            new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "CAES CONFIGURADOS X INSTALACIÓN") ;
         }
         else
         {
            new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "CAES CONFIGURADOS EN FORMA GLOBAL") ;
         }
         // Lists the company's current CAE ranges in order of type, RUC, series and start number,
         // logging for each one the type, CAEUAS as "DESDE" and the end number as "HASTA".
         AV29CAEFound = 0;
         /* Using cursor P00553 */
         pr_default.execute(1, new Object[] {AV12EmpresaId, Gx_date});
         while ( (pr_default.getStatus(1) != 101) )
         {
            A144CAEDNro = P00553_A144CAEDNro[0];
            A143CAESerie = P00553_A143CAESerie[0];
            A141CAERucE = P00553_A141CAERucE[0];
            A148CAEFVD = P00553_A148CAEFVD[0];
            A142CAETCFE = P00553_A142CAETCFE[0];
            A1EmpresaId = P00553_A1EmpresaId[0];
            A145CAEHNro = P00553_A145CAEHNro[0];
            A149CAEUAS = P00553_A149CAEUAS[0];
            A147CAEFA = P00553_A147CAEFA[0];
            AV29CAEFound = 1;
            new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "CAES DISPONIBLE TIPO CFE :") ;
            new prcdebugfilestatus(context ).execute(  AV28Pgmname,  StringUtil.Str( A142CAETCFE, 3, 0)) ;
            new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "DESDE : ") ;
            new prcdebugfilestatus(context ).execute(  AV28Pgmname,  StringUtil.Str( A149CAEUAS, 7, 0)) ;
            new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "HASTA : ") ;
            new prcdebugfilestatus(context ).execute(  AV28Pgmname,  StringUtil.Str( A145CAEHNro, 7, 0)) ;
            new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "ASIGNADOS POR INSTALACIÓN : ") ;
            // For each range, opens the assignment cursor keyed on that range's five key columns,
            // so it runs again for every CAE row and must be closed before the outer cursor moves
            // on.
            AV31CAEAsignFound = 0;
            /* Using cursor P00554 */
            pr_default.execute(2, new Object[] {A1EmpresaId, A142CAETCFE, A141CAERucE, A143CAESerie, A144CAEDNro});
            while ( (pr_default.getStatus(2) != 101) )
            {
               A388CAEEmpresaInstalacionId = P00554_A388CAEEmpresaInstalacionId[0];
               A389CAEInstalacionDNumero = P00554_A389CAEInstalacionDNumero[0];
               A390CAEInstalacionHNumero = P00554_A390CAEInstalacionHNumero[0];
               A387CAEAsignID = P00554_A387CAEAsignID[0];
               AV31CAEAsignFound = 1;
               new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "Instalación : ") ;
               new prcdebugfilestatus(context ).execute(  AV28Pgmname,  A388CAEEmpresaInstalacionId) ;
               new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "Desde : ") ;
               new prcdebugfilestatus(context ).execute(  AV28Pgmname,  StringUtil.Str( A389CAEInstalacionDNumero, 7, 0)) ;
               new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "Hasta : ") ;
               new prcdebugfilestatus(context ).execute(  AV28Pgmname,  StringUtil.Str( A390CAEInstalacionHNumero, 7, 0)) ;
               pr_default.readNext(2);
            }
            pr_default.close(2);
            // Logged for each range that has no assignment rows, and checked before readNext(1)
            // overwrites the range fields.
            if ( AV31CAEAsignFound == 0 )
            {
               new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "NO HAY ASIGNACIONES POR INSTALACIÓN ") ;
            }
            pr_default.readNext(1);
         }
         pr_default.close(1);
         // Logged once, only when the outer loop read no range at all.
         if ( AV29CAEFound == 0 )
         {
            new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "NO EXISTEN CAES DISPONIBLES. ") ;
         }
         new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "INVOCANDO PRUEBAS EN SERVIDOR:") ;
         // The GET uses the BaseURL and Host set above; its response is not read here, and only
         // the two log lines around it record that it ran.
         AV19HTTPClient.Execute("GET", "MainEstadoDelSistema.aspx"+AV20Parameters);
         new prcdebugfilestatus(context ).execute(  AV28Pgmname,  "FIN DE PRUEBAS EN SERVIDOR:") ;
         cleanup();
      }

      /// <summary>
      /// Closes connections only for a standalone run (IsMain) and then calls exitApplication;
      /// executePrivate calls this itself as its last step.
      /// </summary>
      public void cleanup( )
      {
         CloseOpenCursors();
         if ( IsMain )
         {
            context.CloseConnections();
         }
         exitApplication();
      }

      protected void CloseOpenCursors( )
      {
      }

      /// <summary>
      /// Creates the one-element buffers that the cursors fill row by row and hands them to the
      /// provider. Within each group the buffer order must match the order in which getResults
      /// writes the columns, or values land in the wrong fields.
      /// </summary>
      public override void initialize( )
      {
         P00552_A169EmpresaRUC = new long[1] ;
         P00552_A1EmpresaId = new long[1] ;
         AV28Pgmname = "";
         AV23now = DateTime.MinValue;
         AV19HTTPClient = new GxHttpClient( context);
         AV20Parameters = "";
         GXt_ParametroValor = "";
         Gx_date = DateTime.MinValue;
         P00553_A144CAEDNro = new int[1] ;
         P00553_A143CAESerie = new string[] {""} ;
         P00553_A141CAERucE = new long[1] ;
         P00553_A148CAEFVD = new DateTime[] {DateTime.MinValue} ;
         P00553_A142CAETCFE = new short[1] ;
         P00553_A1EmpresaId = new long[1] ;
         P00553_A145CAEHNro = new int[1] ;
         P00553_A149CAEUAS = new int[1] ;
         P00553_A147CAEFA = new DateTime[] {DateTime.MinValue} ;
         A143CAESerie = "";
         A148CAEFVD = DateTime.MinValue;
         A147CAEFA = DateTime.MinValue;
         P00554_A1EmpresaId = new long[1] ;
         P00554_A141CAERucE = new long[1] ;
         P00554_A142CAETCFE = new short[1] ;
         P00554_A143CAESerie = new string[] {""} ;
         P00554_A144CAEDNro = new int[1] ;
         P00554_A388CAEEmpresaInstalacionId = new string[] {""} ;
         P00554_A389CAEInstalacionDNumero = new int[1] ;
         P00554_A390CAEInstalacionHNumero = new int[1] ;
         P00554_A387CAEAsignID = new short[1] ;
         A388CAEEmpresaInstalacionId = "";
         pr_default = new DataStoreProvider(context, new aprocesoestadodelsistema__default(),
            new Object[][] {
                new Object[] {
               P00552_A169EmpresaRUC, P00552_A1EmpresaId
               }
               , new Object[] {
               P00553_A144CAEDNro, P00553_A143CAESerie, P00553_A141CAERucE, P00553_A148CAEFVD, P00553_A142CAETCFE, P00553_A1EmpresaId, P00553_A145CAEHNro, P00553_A149CAEUAS, P00553_A147CAEFA
               }
               , new Object[] {
               P00554_A1EmpresaId, P00554_A141CAERucE, P00554_A142CAETCFE, P00554_A143CAESerie, P00554_A144CAEDNro, P00554_A388CAEEmpresaInstalacionId, P00554_A389CAEInstalacionDNumero, P00554_A390CAEInstalacionHNumero, P00554_A387CAEAsignID
               }
            }
         );
         /* GeneXus formulas. */
         Gx_date = DateTimeUtil.Today( context);
         // This program name starts every log line written through prcdebugfilestatus.
         AV28Pgmname = "AProcesoEstadoDelSistema";
         context.Gx_err = 0;
      }

      private short AV27EmpresaFound ;
      private short AV24CAESXINSTALACION ;
      private short AV29CAEFound ;
      private short A142CAETCFE ;
      private short AV31CAEAsignFound ;
      private short A387CAEAsignID ;
      private int A144CAEDNro ;
      private int A145CAEHNro ;
      private int A149CAEUAS ;
      private int A389CAEInstalacionDNumero ;
      private int A390CAEInstalacionHNumero ;
      private long AV22EmpresaRUC ;
      private long A169EmpresaRUC ;
      private long A1EmpresaId ;
      private long AV12EmpresaId ;
      private long A141CAERucE ;
      private string AV28Pgmname ;
      private string GXt_ParametroValor ;
      private DateTime AV23now ;
      private DateTime Gx_date ;
      private DateTime A148CAEFVD ;
      private DateTime A147CAEFA ;
      private string AV20Parameters ;
      private string A143CAESerie ;
      private string A388CAEEmpresaInstalacionId ;
      private IGxDataStore dsDefault ;
      private IDataStoreProvider pr_default ;
      private long[] P00552_A169EmpresaRUC ;
      private long[] P00552_A1EmpresaId ;
      private int[] P00553_A144CAEDNro ;
      private string[] P00553_A143CAESerie ;
      private long[] P00553_A141CAERucE ;
      private DateTime[] P00553_A148CAEFVD ;
      private short[] P00553_A142CAETCFE ;
      private long[] P00553_A1EmpresaId ;
      private int[] P00553_A145CAEHNro ;
      private int[] P00553_A149CAEUAS ;
      private DateTime[] P00553_A147CAEFA ;
      private long[] P00554_A1EmpresaId ;
      private long[] P00554_A141CAERucE ;
      private short[] P00554_A142CAETCFE ;
      private string[] P00554_A143CAESerie ;
      private int[] P00554_A144CAEDNro ;
      private string[] P00554_A388CAEEmpresaInstalacionId ;
      private int[] P00554_A389CAEInstalacionDNumero ;
      private int[] P00554_A390CAEInstalacionHNumero ;
      private short[] P00554_A387CAEAsignID ;
      private GxHttpClient AV19HTTPClient ;
   }

   /// <summary>
   /// Defines the three SQL cursors and maps their parameters and columns by position; cursor
   /// indexes 0, 1 and 2 are the numbers executePrivate passes to pr_default.
   /// </summary>
   public class aprocesoestadodelsistema__default : DataStoreHelperBase, IDataStoreHelper
   {
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
         ,new ForEachCursor(def[1])
         ,new ForEachCursor(def[2])
         };
      }

      /// <summary>
      /// Built once in a static field shared by all instances; the null check makes later calls
      /// reuse the same definitions.
      /// </summary>
      private static CursorDef[] def;
      private void cursorDefinitions( )
      {
         if ( def == null )
         {
          Object[] prmP00552;
          prmP00552 = new Object[] {
          new Object[] {"@AV22EmpresaRUC",SqlDbType.Decimal,12,0}
          };
          Object[] prmP00553;
          prmP00553 = new Object[] {
          new Object[] {"@AV12EmpresaId",SqlDbType.Decimal,18,0} ,
          new Object[] {"@Gx_date",SqlDbType.Date,8,0}
          };
          Object[] prmP00554;
          prmP00554 = new Object[] {
          new Object[] {"@A1EmpresaId",SqlDbType.Decimal,18,0} ,
          new Object[] {"@A142CAETCFE",SqlDbType.SmallInt,3,0} ,
          new Object[] {"@A141CAERucE",SqlDbType.Decimal,12,0} ,
          new Object[] {"@A143CAESerie",SqlDbType.VarChar,2,0} ,
          new Object[] {"@A144CAEDNro",SqlDbType.Int,7,0}
          };
          // P00553 lists the ranges still in force: those that end today or later.
          def= new CursorDef[] {
              new CursorDef("P00552", "SELECT [EmpresaRUC], [EmpresaId] FROM [Empresa] WITH (NOLOCK) WHERE [EmpresaRUC] = @AV22EmpresaRUC ORDER BY [EmpresaRUC] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00552,100, 0,false,true )
             ,new CursorDef("P00553", "SELECT [CAEDNro], [CAESerie], [CAERucE], [CAEFVD], [CAETCFE], [EmpresaId], [CAEHNro], [CAEUAS], [CAEFA] FROM [CAE] WITH (NOLOCK) WHERE ([EmpresaId] = @AV12EmpresaId) AND ([CAEFVD] >= @Gx_date) ORDER BY [EmpresaId], [CAETCFE], [CAERucE], [CAESerie], [CAEDNro] ",true, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00553,100, 0,false,true )
             ,new CursorDef("P00554", "SELECT [EmpresaId], [CAERucE], [CAETCFE], [CAESerie], [CAEDNro], [CAEEmpresaInstalacionId], [CAEInstalacionDNumero], [CAEInstalacionHNumero], [CAEAsignID] FROM [CAEAsign] WITH (NOLOCK) WHERE [EmpresaId] = @A1EmpresaId and [CAETCFE] = @A142CAETCFE and [CAERucE] = @A141CAERucE and [CAESerie] = @A143CAESerie and [CAEDNro] = @A144CAEDNro ORDER BY [EmpresaId], [CAETCFE], [CAERucE], [CAESerie], [CAEDNro], [CAEAsignID] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00554,100, 0,false,true )
             };
         }
      }

      /// <summary>
      /// Copies the current row into element 0 of each buffer; column numbers start at 1 and follow
      /// the order of the SELECT list.
      /// </summary>
      public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
      {
         switch ( cursor )
         {
               case 0 :
                  ((long[]) buf[0])[0] = rslt.getLong(1);
                  ((long[]) buf[1])[0] = rslt.getLong(2);
                  return;
               case 1 :
                  ((int[]) buf[0])[0] = rslt.getInt(1);
                  ((string[]) buf[1])[0] = rslt.getVarchar(2);
                  ((long[]) buf[2])[0] = rslt.getLong(3);
                  ((DateTime[]) buf[3])[0] = rslt.getGXDate(4);
                  ((short[]) buf[4])[0] = rslt.getShort(5);
                  ((long[]) buf[5])[0] = rslt.getLong(6);
                  ((int[]) buf[6])[0] = rslt.getInt(7);
                  ((int[]) buf[7])[0] = rslt.getInt(8);
                  ((DateTime[]) buf[8])[0] = rslt.getGXDate(9);
                  return;
               case 2 :
                  ((long[]) buf[0])[0] = rslt.getLong(1);
                  ((long[]) buf[1])[0] = rslt.getLong(2);
                  ((short[]) buf[2])[0] = rslt.getShort(3);
                  ((string[]) buf[3])[0] = rslt.getVarchar(4);
                  ((int[]) buf[4])[0] = rslt.getInt(5);
                  ((string[]) buf[5])[0] = rslt.getVarchar(6);
                  ((int[]) buf[6])[0] = rslt.getInt(7);
                  ((int[]) buf[7])[0] = rslt.getInt(8);
                  ((short[]) buf[8])[0] = rslt.getShort(9);
                  return;
         }
      }

      /// <summary>
      /// Binds parameters by position in the order of the matching prm array: for cursor 2 that is
      /// company id, type, RUC, series and start number.
      /// </summary>
      public void setParameters( int cursor ,
                                 IFieldSetter stmt ,
                                 Object[] parms )
      {
         switch ( cursor )
         {
               case 0 :
                  stmt.SetParameter(1, (long)parms[0]);
                  return;
               case 1 :
                  stmt.SetParameter(1, (long)parms[0]);
                  stmt.SetParameter(2, (DateTime)parms[1]);
                  return;
               case 2 :
                  stmt.SetParameter(1, (long)parms[0]);
                  stmt.SetParameter(2, (short)parms[1]);
                  stmt.SetParameter(3, (long)parms[2]);
                  stmt.SetParameter(4, (string)parms[3]);
                  stmt.SetParameter(5, (int)parms[4]);
                  return;
         }
      }

   }

}
