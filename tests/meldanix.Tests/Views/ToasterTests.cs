using System;
using System.IO;
using System.Linq;
using System.Reflection;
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

        [Fact]
        public void ClickStartsTheCommandWithItsArgument()
        {
            string started = Path.Combine(Path.GetTempPath(), "toaster-click-started");
            File.Delete(started);
            Thread thread;
            Toaster.Form1 toaster = StartToaster(out thread, "-t", "Alert", "-m", "Click me", "-s", "0",
                "-c", "/bin/sh", "-a", "-c 'echo \"$0 $1\" > " + started + "'");

            toaster.Invoke(new Action(() => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(toaster, new object[] { EventArgs.Empty })));
            for (int i = 0; i < 50 && !File.Exists(started); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal("-lloc toaster", File.ReadAllText(started).Trim());
            Assert.True(thread.Join(10000));
        }
    }
}
