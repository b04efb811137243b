using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace meldanix.Tests.Views
{
    public class ToasterTests
    {
        /// <summary>
        /// Runs Toaster's start on its own UI thread, as Toaster.exe would, and returns its balloon.
        /// </summary>
        internal static Toaster.Form1 StartToaster(out Thread thread, params string[] args)
        {
            thread = new Thread(() => Toaster.Program.Main(args));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            for (int i = 0; i < 100; i++)
            {
                Toaster.Form1 form = Application.OpenForms.OfType<Toaster.Form1>().FirstOrDefault();
                if (form != null && form.IsHandleCreated)
                {
                    return form;
                }
                Thread.Sleep(100);
            }
            return null;
        }

        [Fact]
        public void ToasterShowsItsCommandLineAndQuitEndsIt()
        {
            Thread thread;
            Toaster.Form1 toaster = StartToaster(out thread, "-t", "Scan finished", "-m", "2 issues found", "-s", "0");

            Assert.NotNull(toaster);
            Assert.Equal("Scan finished", (string)toaster.Invoke(new Func<string>(() => toaster.TitleText)));
            Assert.Equal("2 issues found", (string)toaster.Invoke(new Func<string>(() => toaster.Text)));
            Assert.True((bool)toaster.Invoke(new Func<bool>(() => toaster.Visible)));

            Toaster.Program.Main(new[] { "-c", "Quit" });
            Assert.True(thread.Join(10000));
        }
    }
}
