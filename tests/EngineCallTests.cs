/*
 * Calls the engine functions of OlbEngine and the static helpers of BackupManager directly on a
 * fresh engine. It covers login against the stored account keys, rule enumeration with a buffer
 * that grows, one profile per backup set name, the throttle default, long key values and error
 * text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velbeza.Shared;
using Xunit;

public class EngineCallTests
{
    public EngineCallTests()
    {
        TestSetup.FreshEngine();
    }

    [Fact]
    public void AccountLoginChecksTheKeptAccount()
    {
        // No account is stored yet, so login with any name fails with a non-zero code.
        Assert.NotEqual(0u, OlbEngine.AcctLogin("alice", "secret"));
        OlbEngine.SetKeyValue("Account", "Username", "alice");
        OlbEngine.SetKeyValue("Account", "Password", "secret");
        Assert.Equal(0u, OlbEngine.AcctLogin("alice", "secret"));
        // A wrong password against the stored account gives Archive_Login.
        Assert.Equal((uint)BuEngError.Archive_Login, OlbEngine.AcctLogin("alice", "wrong"));
    }

    [Fact]
    public void RulesAreEnumeratedInTheOrderAdded()
    {
        OlbEngine.RuleAdd(0, "/data/photos\\*.jpg");
        OlbEngine.RuleAdd(0, "/data/letters/");
        OlbEngine.RuleResetEnumeration();
        List<string> rules = new List<string>();
        int type = 0;
        // Eight characters is shorter than both rule paths, so each rule's first call fails and
        // reports the size it needs.
        int size = 8;
        StringBuilder path = new StringBuilder(size);
        uint rc;
        // Any result other than 0 or VDRest_NoMoreData is treated as a short buffer, and the same
        // call is repeated with the larger capacity.
        while ((rc = OlbEngine.RuleGetNext(ref type, path, ref size)) != (uint)BuEngError.VDRest_NoMoreData)
        {
            if (rc == 0)
            {
                rules.Add(type + " " + path);
            }
            else
            {
                // The buffer was too small; size now holds what is needed.
                path.Capacity = size;
            }
        }
        // The forward slashes come back as backslashes, and the trailing separator of the second
        // rule is dropped.
        Assert.Equal(new string[] { "0 \\data\\photos\\*.jpg", "0 \\data\\letters" }, rules);
        // After the last rule the engine sets type to -1.
        Assert.Equal(-1, type);
    }

    [Fact]
    public void EachBackupSetIsAProfile()
    {
        string source = TestSetup.NewFolder("source");
        TestSetup.MakeFiles(source, "a.txt", "a");
        OlbEngine.RuleAdd(0, source);
        using (Recorder recorder = new Recorder())
        {
            foreach (string name in new string[] { "Work", "Home" })
            {
                OlbEngine.SetKeyValue("User-Settings", "BackupSetName", name);
                Assert.Equal(name, BackupManager.GetBackupSetName());
                recorder.Run(BackupType.Manual);
            }
        }
        uint count = 0;
        Assert.Equal(0u, OlbEngine.GetBackupProfileCount(ref count));
        // Two runs under two set names leave two profiles.
        Assert.Equal(2u, count);
        string profile = null;
        Assert.Equal(0u, OlbEngine.GetBackupProfile(1, ref profile));
        Assert.Equal("Work", profile);
        // With a count of 2, index 2 is out of range and gives a non-zero code, while index 1
        // names "Work".
        Assert.NotEqual(0u, OlbEngine.GetBackupProfile(2, ref profile));
    }

    [Fact]
    public void ThrottleDefaultsToAHundredPercent()
    {
        Assert.Equal(100u, BackupManager.GetBandwidthThrottle());
        BackupManager.SetBandwidthThrottle(40);
        Assert.Equal(40u, BackupManager.GetBandwidthThrottle());
    }

    [Fact]
    public void LongTextsAreReadWithALargerBuffer()
    {
        // 700 characters must come back whole from GetKeyValue.
        string longValue = new string('x', 700);
        OlbEngine.SetKeyValue("User-Settings", "Long", longValue);
        Assert.Equal(longValue, OlbEngine.GetKeyValue("User-Settings", "Long"));
        // A key that was never set reads as an empty string, not null.
        Assert.Equal("", OlbEngine.GetKeyValue("User-Settings", "Missing"));
        Assert.Equal("The operation was cancelled.", OlbEngine.GetErrStr((uint)BuEngError.ENG_EngineCancelled));
    }
}
