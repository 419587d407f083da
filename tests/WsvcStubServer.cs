/*
 * Runs WsvcStub.exe under mono with the tests' port, a data file and the stats file. Start and
 * Stop each wait until a TCP connection to that port succeeds or fails, so callers only go on once
 * the stub is really up or down.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;

/// <summary>
/// Starts the web-service stand-in (stubs/wsvc, copied beside the tests) on the tests' port of
/// 127.0.0.1, and stops it after.
/// </summary>
public class WsvcStubServer : IDisposable
{
    public static readonly string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml");
    public readonly string StatsFile = TestSetup.Root + "stats.txt";
    Process process;

    public WsvcStubServer()
    {
        Start(DataFile);
    }

    public void Start(string dataFile)
    {
        ProcessStartInfo start = new ProcessStartInfo("mono",
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WsvcStub.exe") + " " + TestSetup.Port + " " + dataFile + " " + StatsFile);
        start.UseShellExecute = false;
        process = Process.Start(start);
        // The stub is only usable once it accepts connections, so Start blocks until it does.
        TestSetup.WaitUntil(Listening);
    }

    public void Stop()
    {
        process.Kill();
        process.WaitForExit();
        // Only after the port stops accepting can a new stub bind it again.
        TestSetup.WaitUntil(() => !Listening());
    }

    static bool Listening()
    {
        try
        {
            // A connection that opens means something is listening; a refused one throws
            // SocketException and reads as not listening.
            new TcpClient("127.0.0.1", TestSetup.Port).Close();
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    public void Dispose()
    {
        Stop();
    }
}
