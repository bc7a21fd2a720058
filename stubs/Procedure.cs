// Stand-in for the runtime's procedure base (namespaces GeneXus.Procedure and GeneXus.Reorg),
// which no registry serves: only what the procedures in src/ call.
using GeneXus.Application;

namespace GeneXus.Procedure
{
   public abstract class GXProcedure
   {
      public IGxContext context;
      protected bool IsMain;

      public virtual void initialize( )
      {
      }

      /// <summary>
      /// The procedure's cleanup has closed what its own context held and nothing else is kept, so
      /// the process goes on and Main returns the exit code.
      /// </summary>
      protected void exitApplication( )
      {
      }
   }
}

// Imported by the procedures; nothing in it is called.
namespace GeneXus.Reorg
{
}
