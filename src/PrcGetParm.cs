/*
 * Reads one configuration value from the Parametros table by its code. execute runs a one-row
 * query, copies the first matching ParametroValor into the out argument, and returns an empty
 * string when no row matches. executeUdp wraps execute so the value comes back as a return value.
 * Callers pass their shared context, so this procedure leaves their connections open.
 */
using GeneXus.Procedure;
using GeneXus.Utils;
using GeneXus.Reorg;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using System;
using System.Data;
using System.Threading;
namespace GeneXus.Programs {
   public class prcgetparm : GXProcedure
   {
      public prcgetparm( )
      {
         context = new GxContext( ) ;
         DataStoreUtil.LoadDataStores(context);
         dsDefault = context.GetDataStore("Default");
         IsMain = true;
         context.SetDefaultTheme("Classic");
      }

      public prcgetparm( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsDefault = context.GetDataStore("Default");
      }

      public void release( )
      {
      }

      /// <summary>
      /// The out value is reset to an empty string before the query, so an unmatched code never
      /// returns a value left over from an earlier call.
      /// </summary>
      public void execute( string aP0_parametroCode ,
                           out string aP1_ParametroValor )
      {
         this.AV8parametroCode = aP0_parametroCode;
         this.AV9ParametroValor = "" ;
         initialize();
         executePrivate();
         aP1_ParametroValor=this.AV9ParametroValor;
      }

      /// <summary>
      /// Function-style call that returns the same value execute puts in its out argument.
      /// </summary>
      public string executeUdp( string aP0_parametroCode )
      {
         execute(aP0_parametroCode, out aP1_ParametroValor);
         return AV9ParametroValor ;
      }

      /// <summary>
      /// Queues the lookup on a thread-pool thread using a fresh instance with its own context.
      /// </summary>
      public void executeSubmit( string aP0_parametroCode ,
                                 out string aP1_ParametroValor )
      {
         prcgetparm objprcgetparm;
         objprcgetparm = new prcgetparm();
         objprcgetparm.AV8parametroCode = aP0_parametroCode;
         objprcgetparm.AV9ParametroValor = "" ;
         objprcgetparm.context.SetSubmitInitialConfig(context);
         objprcgetparm.initialize();
         ThreadPool.QueueUserWorkItem(new WaitCallback(executePrivateCatch),objprcgetparm);
         aP1_ParametroValor=this.AV9ParametroValor;
      }

      private void executePrivateCatch( object stateInfo )
      {
         try
         {
            ((prcgetparm)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog( "Design", e);
            throw e;
         }
      }

      void executePrivate( )
      {
         // Takes only the first row and breaks out of the loop, so any duplicate codes after it
         // are ignored; the cursor's fetch size of 1 fits this.
         AV12ParametroFound = 0;
         /* Using cursor P000G2 */
         pr_default.execute(0, new Object[] {AV8parametroCode});
         while ( (pr_default.getStatus(0) != 101) )
         {
            A162ParametroCode = P000G2_A162ParametroCode[0];
            A163ParametroValor = P000G2_A163ParametroValor[0];
            AV12ParametroFound = 1;
            AV9ParametroValor = A163ParametroValor;
            break;
         }
         pr_default.close(0);
         // When no row matched, the value stays an empty string.
         if ( AV12ParametroFound == 0 )
         {
            AV9ParametroValor = "";
         }
         cleanup();
      }

      /// <summary>
      /// Closes connections only for a standalone run, so a nested call leaves the caller's context
      /// open.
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

      public override void initialize( )
      {
         P000G2_A162ParametroCode = new string[] {""} ;
         P000G2_A163ParametroValor = new string[] {""} ;
         A162ParametroCode = "";
         A163ParametroValor = "";
         pr_default = new DataStoreProvider(context, new prcgetparm__default(),
            new Object[][] {
                new Object[] {
               P000G2_A162ParametroCode, P000G2_A163ParametroValor
               }
            }
         );
         context.Gx_err = 0;
      }

      private short AV12ParametroFound ;
      private string AV8parametroCode ;
      private string AV9ParametroValor ;
      private string A162ParametroCode ;
      private string A163ParametroValor ;
      private IGxDataStore dsDefault ;
      private IDataStoreProvider pr_default ;

      private string[] P000G2_A162ParametroCode ;
      private string[] P000G2_A163ParametroValor ;
      private string aP1_ParametroValor ;
   }

   public class prcgetparm__default : DataStoreHelperBase, IDataStoreHelper
   {
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
         };
      }

      private static CursorDef[] def;
      /// <summary>
      /// Built once in a static field; the code parameter is a varchar of up to 40 characters.
      /// </summary>
      private void cursorDefinitions( )
      {
         if ( def == null )
         {
          Object[] prmP000G2;
          prmP000G2 = new Object[] {
          new Object[] {"@AV8parametroCode",SqlDbType.VarChar,40,0}
          };
          def= new CursorDef[] {
              new CursorDef("P000G2", "SELECT [ParametroCode], [ParametroValor] FROM [Parametros] WITH (NOLOCK) WHERE [ParametroCode] = @AV8parametroCode ORDER BY [ParametroCode] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP000G2,1, 0,false,true )
             };
         }
      }

      /// <summary>
      /// Columns 1 and 2 of the SELECT go into the code buffer and the value buffer, in that order.
      /// </summary>
      public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
      {
         switch ( cursor )
         {
               case 0 :
                  ((string[]) buf[0])[0] = rslt.getVarchar(1);
                  ((string[]) buf[1])[0] = rslt.getVarchar(2);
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
                  stmt.SetParameter(1, (string)parms[0]);
                  return;
         }
      }

   }

}
