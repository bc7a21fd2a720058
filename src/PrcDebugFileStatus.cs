/*
 * Adds one timestamped line to the status log. executePrivate builds the line as "time- program:
 * TAB text", gets the LOGS folder through prcgetparm, and writes the line to EstadoDelSistema.txt,
 * opening and closing the file on every call.
 */
using GeneXus.Procedure;
using GeneXus.Utils;
using GeneXus.Reorg;
using GeneXus.Application;
using GeneXus.Data.NTier;
using System;
namespace GeneXus.Programs {
   public class prcdebugfilestatus : GXProcedure
   {
      public prcdebugfilestatus( )
      {
         context = new GxContext( ) ;
         DataStoreUtil.LoadDataStores(context);
         IsMain = true;
         context.SetDefaultTheme("Classic");
      }

      public prcdebugfilestatus( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void release( )
      {
      }

      public void execute( string aP0_progName ,
                           string aP1_Text )
      {
         this.AV9progName = aP0_progName;
         this.AV10Text = aP1_Text;
         initialize();
         executePrivate();
      }

      /// <summary>
      /// Background variant on a fresh instance; exceptions are logged and then rethrown on the
      /// thread-pool thread.
      /// </summary>
      public void executeSubmit( string aP0_progName ,
                                 string aP1_Text )
      {
         prcdebugfilestatus objprcdebugfilestatus;
         objprcdebugfilestatus = new prcdebugfilestatus();
         objprcdebugfilestatus.AV9progName = aP0_progName;
         objprcdebugfilestatus.AV10Text = aP1_Text;
         objprcdebugfilestatus.context.SetSubmitInitialConfig(context);
         objprcdebugfilestatus.initialize();
         System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(executePrivateCatch),objprcdebugfilestatus);
      }

      private void executePrivateCatch( Object stateInfo )
      {
         try
         {
            ((prcdebugfilestatus)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog( "Design", e);
            throw e;
         }
      }

      void executePrivate( )
      {
         // Both the program name and the text are trimmed, with a tab between them, giving for
         // example "<time>- AProcesoEstadoDelSistema: <TAB>EMPRESA RUC:".
         AV12TextAux = context.localUtil.TToC( DateTimeUtil.Now( context), 10, 8, 0, 3, "/", ":", " ") + "- " + StringUtil.Trim( AV9progName) + ": " + StringUtil.Chr( 9) + StringUtil.Trim( AV10Text);
         new prcgetparm(context ).execute(  "LOGS", out  GXt_ParametroValor) ;
         // No path separator is inserted, so the LOGS value must end with one; an empty value
         // leaves just EstadoDelSistema.txt as a relative file name.
         AV13archivo = StringUtil.Trim( GXt_ParametroValor) + "EstadoDelSistema.txt";
         context.FileIOInstance.dfwopen(AV13archivo, "", "", 1, "ANSI");
         context.FileIOInstance.dfwptxt(AV12TextAux, 0);
         context.FileIOInstance.dfwnext();
         context.FileIOInstance.dfwclose();
         cleanup();
      }

      /// <summary>
      /// Closes connections only when this procedure created its own context.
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
         AV12TextAux = "";
         AV13archivo = "";
         GXt_ParametroValor = "";
         context.Gx_err = 0;
      }

      private string GXt_ParametroValor ;
      private string AV10Text ;
      private string AV12TextAux ;
      private string AV9progName ;
      private string AV13archivo ;
   }

}
