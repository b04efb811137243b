using System.Windows.Forms;
using PelviMex;
namespace meldanix.interfaces
{
   public interface IActionFactory
   {
      /// <summary>
      /// Builds the action that shows the home page.
      /// </summary>
      IAction ShowHomePage();
   }
}
