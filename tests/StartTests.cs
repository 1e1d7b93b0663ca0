/*
 * Checks the cover-to-help round trip through show output split on == headers, where piece 0 is
 * the text before the first header.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void HelpOpensFromCoverAndGoesBack()
    {
        Load("Cover");
        var screens = Run("show", "Cover.OnHelp", "wait 1", "show", "HelpCtrl.OnBack", "wait 1", "show").Split("== ");
        Assert.StartsWith("Cover\n", screens[1]);
        Assert.Contains("sound [x]", screens[1]);
        Assert.StartsWith("Help\n", screens[2]);
        Assert.StartsWith("Cover\n", screens[3]);
    }
}
