/*
 * Checks how BuEngError turns codes into names and text, and how ActivationWsvcs words its error
 * codes.
 */
using Velbeza.Shared;
using Xunit;

public class ErrorTextTests
{
    public ErrorTextTests()
    {
        TestSetup.FreshEngine();
    }

    [Fact]
    public void GetStringReadsTheProductTableAndTheSystemText()
    {
        Assert.Equal("Comm_Timeout", BuEngError.GetString((uint)BuEngError.Comm_Timeout));
        Assert.Equal("NoError", BuEngError.GetString(0));
        // Codes above NonMicrosoftBit read from the product table; 8989 is expected to give
        // "BuEng_8989".
        Assert.Equal("BuEng_8989", BuEngError.GetString(BuEngError.NonMicrosoftBit + 8989u));
        // A product code with no table entry gives null.
        Assert.Null(BuEngError.GetString(BuEngError.NonMicrosoftBit + 3u + 1000u));
        // Small codes such as 5 and 2 read the system text, which is non-empty and differs between
        // codes.
        Assert.False(string.IsNullOrEmpty(BuEngError.GetString(5)));
        Assert.NotEqual(BuEngError.GetString(5), BuEngError.GetString(2));
    }

    [Fact]
    public void GetFormattedCodeNamesTheTableKeyOrTheSystemCode()
    {
        // Comm_Timeout formats as its table key "BuEng_1002", not as its name.
        Assert.Equal("BuEng_1002", BuEngError.GetFormattedCode((uint)BuEngError.Comm_Timeout));
        Assert.Equal("BuEng_0", BuEngError.GetFormattedCode(0));
        // A system code is written in decimal: 0x1f gives MS_31.
        Assert.Equal("MS_31", BuEngError.GetFormattedCode(0x1f));
    }

    [Fact]
    public void ActivationErrorStringsComeFromTheirOwnEntries()
    {
        ActivationWsvcs wsvcs = new ActivationWsvcs();
        Assert.Equal("Customer doesn't exist.", wsvcs.GetErrorString(ActivationWsvcs.ErrorCode.REFERENCEID_DOES_NOT_EXIST_CODE));
        Assert.Equal("Reference ID already exists.", wsvcs.GetErrorString(ActivationWsvcs.ErrorCode.REFERENCEID_EXISTS_CODE));
        // ECOMM_TRANS_FAILED has no entry of its own and gets the unknown-code text with empty
        // brackets.
        Assert.Equal("Unknown RC error code.  []", wsvcs.GetErrorString(ActivationWsvcs.ErrorCode.ECOMM_TRANS_FAILED));
    }
}
