using UnityEngine;
using Xunit;

[Collection("Engine")]
public class DebugTests
{
    [Fact]
    public void ParserTestScreenWorksOutTheExpressionAndTheCallbackExpression()
    {
        Host.Reset();
        GameObject go = new GameObject("ParserTest");
        ParserTestScript screen = go.AddComponent<ParserTestScript>();
        screen._expInp = go.AddComponent<UIInput>();
        screen._rpnLbl = new GameObject("Rpn").AddComponent<UILabel>();
        screen._resultLbl = new GameObject("Result").AddComponent<UILabel>();
        screen._expInp.value = "2+3*4";

        screen.OnParseClick();

        Assert.Equal("RPNCalc: 14", screen._rpnLbl.text);
        // The root operator takes the value's root of the given degree.
        screen._expInp.value = "16|4";
        screen.OnParseClick();
        Assert.Equal("RPNCalc: 2", screen._rpnLbl.text);
        // (10 / ?GetValue[?GetValue[(2+3), 3], 5]) * _$Value: the inner call gives 8, the outer 13,
        // the variable 2.
        Assert.Equal(10.0 / 13 * 2, double.Parse(screen._resultLbl.text), 10);
    }
}
