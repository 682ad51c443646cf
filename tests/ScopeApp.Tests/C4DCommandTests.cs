/*
 * Checks that an Excite command reads 50 from a full reply line and gives C4DTools.InValid for a
 * reply without the channel part.
 */
using System.Collections.Generic;
using C4DSerialLib;
using Xunit;

public class C4DCommandTests
{
    [Fact]
    public void ReplyLineIsParsedToItsValueAndAShortReplyIsRefused()
    {
        var excite = new Excite(1, true);
        excite.SetResult(new List<string> { "get channel 1 excite 50" });
        Assert.Equal(50, excite.ProcessReplyInt());

        excite.SetResult(new List<string> { "get excite 50" });
        Assert.Equal(C4DTools.InValid, excite.ProcessReplyInt());
    }
}
