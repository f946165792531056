// Jobs 1 to 10 and 45: the logo, the title and its menus, the loaders, the managers, the credits.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void LogoOpensTheTitleAfterNineSecondsOrAtOnceOnEscape()
    {
        Assert.DoesNotContain("[scene] title", Do("wait 8.5"));
        Assert.Contains("[scene] title", Do("wait 0.6"));
        Host.Start();
        Assert.Contains("[scene] title", Do("wait 1", "press Escape"));
    }
}
