using System;
using System.Threading;
using System.Windows.Forms;
using Velbeza.Shared.Native;
using Xunit;

public class WindowTests
{
    [Fact]
    public void RunningCopysWindowIsFoundByTitleAndActivated()
    {
        Form target = null;
        int activated = 0;
        ManualResetEvent shown = new ManualResetEvent(false);
        Thread ui = new Thread(delegate()
        {
            target = new Form();
            target.Text = "Velbeza Running Copy";
            target.Activated += delegate { Interlocked.Increment(ref activated); };
            // Another window comes up after it, as the newer copy's would.
            target.Shown += delegate
            {
                Form other = new Form();
                other.Text = "Other";
                other.Show();
                shown.Set();
            };
            Application.Run(target);
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        try
        {
            Assert.True(shown.WaitOne(30000));
            Thread.Sleep(500);
            int before = activated;

            User32.ActivateExistingProcess("No Window Has This Title");
            Thread.Sleep(500);
            Assert.Equal(before, activated);

            User32.ActivateExistingProcess("Velbeza Running Copy");
            TestSetup.WaitUntil(() => activated > before);
            Assert.Equal(IntPtr.Zero, User32.GetSystemTrayHandle());
        }
        finally
        {
            target.Invoke(new MethodInvoker(Application.Exit));
            ui.Join();
        }
    }
}
