/*
 * Checks that User32.ActivateExistingProcess finds a running window by its exact title, activates
 * it and sends SB_RESTORE_APP to that window only. The forms run on their own STA thread with a
 * message loop, and RestoreCountingForm counts each restore message its WndProc receives, so the
 * test thread can read the counts.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Velbeza.Shared.Native;
using Xunit;

/// <summary>
/// A form that counts the SB_RESTORE_APP messages its WndProc receives.
/// </summary>
class RestoreCountingForm : Form
{
    public int Restores;

    protected override void WndProc(ref Message m)
    {
        if (m.Msg == User32.SB_RESTORE_APP)
        {
            Interlocked.Increment(ref Restores);
        }
        base.WndProc(ref m);
    }
}

public class WindowTests
{
    [Fact]
    public void RunningCopysWindowIsFoundByTitleActivatedAndToldToRestore()
    {
        RestoreCountingForm target = null, other = null;
        int activated = 0;
        ManualResetEvent shown = new ManualResetEvent(false);
        // Forms need a thread with a message loop, so both run on a separate STA thread that the
        // test ends at the end.
        Thread ui = new Thread(delegate()
        {
            target = new RestoreCountingForm();
            target.Text = "Velbeza Running Copy";
            target.Activated += delegate { Interlocked.Increment(ref activated); };
            // Another window comes up after it, as the newer copy's would.
            target.Shown += delegate
            {
                other = new RestoreCountingForm();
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
            // The pauses give the message loop time to handle activation before the counts are
            // read.
            Thread.Sleep(500);
            int before = activated;

            User32.ActivateExistingProcess("No Window Has This Title");
            Thread.Sleep(500);
            Assert.Equal(before, activated);
            // A title that matches no window activates nothing and sends no restore message.
            Assert.Equal(0, target.Restores + other.Restores);

            User32.ActivateExistingProcess("Velbeza Running Copy");
            TestSetup.WaitUntil(() => activated > before && target.Restores > 0);
            Assert.Equal(1, target.Restores);
            Assert.Equal(0, other.Restores);
            // Where the tests run no system tray window is found, so the handle is zero.
            Assert.Equal(IntPtr.Zero, User32.GetSystemTrayHandle());
        }
        finally
        {
            // Exit is called on the UI thread through Invoke, and Join waits for the loop to end.
            target.Invoke(new MethodInvoker(Application.Exit));
            ui.Join();
        }
    }
}
