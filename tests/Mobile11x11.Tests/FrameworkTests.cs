using System.Collections.Generic;
using Selravex.Yaml;
using Xunit;

public class FrameworkTests
{
    [Fact]
    public void YamlParameterFileIsNavigatedByKeyAndByPosition()
    {
        // The shape Parameters.InitGeneralParamsFromText reads: blocks taken by position, keys kept.
        const string text =
            "SFSBalancers:\n" +
            "  Android:\n" +
            "    Main:\n" +
            "      Balancers:\n" +
            "        - ID: 1\n" +
            "          Url: http://127.0.0.1/a\n" +
            "        - ID: 2\n" +
            "          Url: http://127.0.0.1/b\n" +
            "    169:\n" +
            "      Balancers: []\n" +
            "    SFSDefault:\n" +
            "      ServerPort: 9933\n" +
            "PointsRewardFunction:\n" +
            "  - [100, 5]\n";
        Mapping root = YamlDocumentSelravex.FromYamlContent(text).GetRoot(0);
        Mapping platform = root.GetMapping("SFSBalancers").GetMapping("Android");

        Assert.Equal("Main", platform.GetNodesByIndex(0).key);
        Assert.Equal("169", platform.GetMapping(platform.GetNodesByIndex(1).key).key);
        var urls = new List<string>();
        foreach (Mapping balancer in platform.GetMapping("Main").GetSequence("Balancers"))
        {
            urls.Add(balancer.GetText("ID").text + " " + balancer.GetText("Url").text);
        }
        Assert.Equal(new[] { "1 http://127.0.0.1/a", "2 http://127.0.0.1/b" }, urls);
        Assert.Equal("9933", platform.GetMapping("SFSDefault").GetNode("ServerPort").value.ToString());
        Assert.Null(platform.GetMapping("SFSDefault").GetText("ServerIP"));
        foreach (Sequence pair in root.GetSequence("PointsRewardFunction"))
        {
            Assert.Equal(5, int.Parse(pair.GetNodesByIndex(1).ToString()));
        }
    }
}
