/*
 * Calls the account and activation web services against WsvcStubServer, which the class fixture
 * starts once and keeps running for every test here. The constructor gives each test a fresh
 * engine, and SignIn stores the account id and username in the engine's settings, where the calls
 * read them. The stub keeps state between calls, such as a changed password, and a test that stops
 * or restarts it starts it again with the usual data file in a finally block.
 */
using System;
using System.IO;
using System.Net;
using Velbeza.Shared;
using Xunit;

public class WebServiceTests : IClassFixture<WsvcStubServer>
{
    WsvcStubServer server;

    public WebServiceTests(WsvcStubServer server)
    {
        this.server = server;
        TestSetup.FreshEngine();
    }

    static void SignIn(string accountId, string username)
    {
        // Both values go in the Account section of the engine's settings, which the service calls
        // read.
        OlbEngine.SetKeyValue("Account", "AccountId", accountId);
        OlbEngine.SetKeyValue("Account", "Username", username);
    }

    [Fact]
    public void ChangedPasswordIsTheOneThatWorksNext()
    {
        SignIn("1001", "alice");
        // Changing the password makes the old one fail; the second client then changes it back,
        // leaving alice with her first password for later tests.
        Assert.Equal(0, AccountWsvcs.ChangePassword("alice-password", "first"));
        Assert.Equal((int)ActivationWsvcs.ErrorCode.AUTH_FAILED, AccountWsvcs.ChangePassword("alice-password", "second"));
        Assert.Equal(0, AccountWsvcsSolvimex.ChangePassword("first", "alice-password"));
        Assert.Equal((int)ActivationWsvcs.ErrorCode.AUTH_FAILED, AccountWsvcsSolvimex.ChangePassword("first", "second"));

        SignIn("1001", "carol");
        // Account 1001 with the username carol is refused as an unknown reference id.
        Assert.Equal((int)ActivationWsvcs.ErrorCode.REFERENCEID_DOES_NOT_EXIST_CODE, AccountWsvcs.ChangePassword("alice-password", "x"));
    }

    [Fact]
    public void WrongServiceCredentialsAreRefused()
    {
        string otherData = TestSetup.Root + "other-data.xml";
        // A copy of the data file with "secret" replaced makes the stub expect different service
        // credentials, so the client's own are refused.
        File.WriteAllText(otherData, File.ReadAllText(WsvcStubServer.DataFile).Replace("secret", "changed"));
        server.Stop();
        server.Start(otherData);
        try
        {
            SignIn("1001", "alice");
            Assert.Equal((int)ActivationWsvcs.ErrorCode.WS_AUTH_FAILED, AccountWsvcs.ChangePassword("alice-password", "x"));
            Assert.Equal((int)ActivationWsvcs.ErrorCode.WS_AUTH_FAILED, AccountWsvcsSolvimex.ChangePassword("alice-password", "x"));
            Assert.Equal(ActivationWsvcs.ErrorCode.WS_AUTH_FAILED, new ActivationWsvcs().GetInfo());
        }
        finally
        {
            server.Stop();
            server.Start(WsvcStubServer.DataFile);
        }
    }

    [Fact]
    public void WithTheServiceDownCallsFailAsTheirCodeSays()
    {
        server.Stop();
        try
        {
            SignIn("1001", "alice");
            // With nothing listening, the first client returns 1 while the second lets the
            // WebException through.
            Assert.Equal(1, AccountWsvcs.ChangePassword("alice-password", "x"));
            Assert.ThrowsAny<WebException>(() => AccountWsvcsSolvimex.ChangePassword("alice-password", "x"));
            Assert.Equal(1, new AccountWsvcs().GetLinks());

            ActivationWsvcs activation = new ActivationWsvcs();
            string terms;
            Assert.Equal(ActivationWsvcs.ErrorCode.UNEXPECTED_ERROR_OCCURRED, activation.GetTandCs(out terms));
            Assert.Equal("", terms);
            // With the service down, the EULA and terms URLs fall back to a fixed default.
            Assert.Equal("http://localhost/datasafe", activation.EulaUrl);
            Assert.Equal("http://localhost/datasafe", activation.TermsUrl);
        }
        finally
        {
            server.Start(WsvcStubServer.DataFile);
        }
    }

    [Fact]
    public void LinksAreThoseOfTheRegion()
    {
        AccountWsvcs account = new AccountWsvcs();
        Assert.Equal(0, account.GetLinks());
        // The expected links depend on the machine's region, so the prefix is chosen the same way.
        string prefix = SysUtils.CurrentRegionInfo() == "US" ? "http://127.0.0.1/us/" : "http://127.0.0.1/";
        Assert.Equal(prefix + "forgot", account.ForgotPasswordLink);
        Assert.Equal(prefix + "learn", account.LearnLink);
        Assert.Equal(prefix + "privacy", account.PrivacyLink);
        Assert.Equal(prefix + "activate", account.ActivationLink);
    }

    [Fact]
    public void ActivationOffersWhatTheServiceKnowsOfTheAccount()
    {
        ActivationWsvcs activation = new ActivationWsvcs();
        // A fresh engine has no signed-in account, so the service offers a POS registration with
        // no service id.
        Assert.Equal(ActivationWsvcs.ErrorCode.DB_RETURN_SUCCESS, activation.GetInfo());
        Assert.Equal("POS-Registration", activation.TransactionType);
        Assert.Equal(2, activation.Packages.Length);
        Assert.Equal(3, activation.Contries.Length);
        Assert.Equal("GB", activation.Contries[1].CountryCode);
        Assert.Equal(0, activation.UserInformation.ServiceID);
        Assert.Equal(ActivationWsvcs.ErrorCode.DB_RETURN_SUCCESS, activation.GetCountryList());
        Assert.Equal(3, activation.Contries.Length);

        string terms;
        Assert.Equal(ActivationWsvcs.ErrorCode.DB_RETURN_SUCCESS, activation.GetTandCs(out terms));
        Assert.Equal("These are the terms and conditions of the backup service.", terms);
        Assert.Equal("http://127.0.0.1/eula", activation.EulaUrl);
        Assert.Equal("http://127.0.0.1/privacy", activation.PrivacyUrl);
        Assert.Equal("http://127.0.0.1/terms", activation.TermsUrl);

        string[] suggestions;
        // A taken reference id returns suggested alternatives, and each check also sets the
        // current user type.
        Assert.Equal(ActivationWsvcs.ErrorCode.REFERENCEID_EXISTS_CODE, activation.ValidateRefrenceId("bob", out suggestions));
        Assert.Equal(new string[] { "bob1", "bob2" }, suggestions);
        Assert.Equal(ActivationWsvcs.UserType.Vostro, activation.CurrUserType);
        Assert.Equal(ActivationWsvcs.ErrorCode.DB_RETURN_SUCCESS, activation.ValidateRefrenceId("carol", out suggestions));
        Assert.Equal(ActivationWsvcs.UserType.Consumer, activation.CurrUserType);

        // Signed in as bob, the same calls report a renewal with a current package.
        SignIn("1002", "bob");
        activation = new ActivationWsvcs();
        Assert.Equal(ActivationWsvcs.ErrorCode.DB_RETURN_SUCCESS, activation.GetInfo());
        Assert.Equal("Renewal", activation.TransactionType);
        Assert.True(activation.IsUpgradeOrRenewal());
        Assert.NotNull(activation.CurrentPackage);
    }

    [Fact]
    public void BillingAnswersUnpaidForEveryTransaction()
    {
        ActivationWsvcs activation = new ActivationWsvcs();
        Assert.Equal(ActivationWsvcs.ErrorCode.DB_RETURN_SUCCESS, activation.GetInfo());
        string returnString, targetScreen;
        // The stub refuses payment for every known transaction type, always with the same message,
        // screen and failing field.
        foreach (string type in new string[] { "POS-Registration", "APOS-Registration", "Upgrade", "Renewal", "POS-Upsell" })
        {
            activation.TransactionType = type;
            Assert.Equal(ActivationWsvcs.ErrorCode.ECOMM_TRANS_FAILED, activation.CreateOrUpgradeAccount(out returnString, out targetScreen));
            Assert.Equal("The payment was not accepted.", returnString);
            Assert.Equal("Billing", targetScreen);
            Assert.Equal(new string[] { "CardNumber" }, activation.ErrorFields);
        }
        // An unknown transaction type is refused before any service call, with the generic error
        // string.
        activation.TransactionType = "Gift";
        Assert.Equal(ActivationWsvcs.ErrorCode.UNEXPECTED_ERROR_OCCURRED, activation.CreateOrUpgradeAccount(out returnString, out targetScreen));
        Assert.Equal(WsvcStrings.UNEXPECTED_ERROR_OCCURRED, activation.ErrorString);
    }

    [Fact]
    public void EachRunSendsItsStats()
    {
        // The stats file is deleted first, so the single line read below comes from this run
        // alone.
        File.Delete(server.StatsFile);
        SignIn("1001", "alice");
        string source = TestSetup.NewFolder("source");
        TestSetup.MakeFiles(source, "a.txt", "a");
        // One included folder with one file gives the recorder something to back up.
        OlbEngine.RuleAdd(0, source);
        using (Recorder recorder = new Recorder())
        {
            recorder.Run(BackupType.Scheduled);
        }
        string[] calls = File.ReadAllLines(server.StatsFile);
        Assert.Single(calls);
        Assert.StartsWith("accountid=1001&os=", calls[0]);
        // A scheduled run sends one stats call carrying the account id, program and engine names
        // and versions, the return code and the backup type.
        Assert.EndsWith("&program=Velbeza%20Backup&version=1.0.0&engine=1.0.0&rc=0&type=a-backup", calls[0]);
    }
}
