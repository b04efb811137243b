using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.pages.home.gaming
{
    /// <summary>
    /// Home page of the gaming style, whose link panel shows the categories as image buttons: the
    /// default home page's summary and links, light on dark.
    /// </summary>
    public class GamingHomePage : HomePage
    {
        public GamingHomePage()
        {
            Name = "GamingHomePage";
            BackColor = Color.Black;
            ForeColor = Color.White;
            foreach (Control control in contentPanel.Controls)
            {
                if (control is LinkLabel)
                {
                    ((LinkLabel)control).LinkColor = Color.White;
                }
            }
        }
    }
}
