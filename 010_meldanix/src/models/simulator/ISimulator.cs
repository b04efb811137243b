/*
 * A window that shows hover information at a point and main information, both given by key.
 */
using System.Drawing;

namespace meldanix.models.simulator
{
   public interface ISimulator
   {
      void setHoverInfo(string informationKey,Point location);

      void clearHoverInfo();

      void setMainInfo(string informationKey);   
   }
}
