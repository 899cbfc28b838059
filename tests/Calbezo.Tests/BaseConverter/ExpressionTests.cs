using Calbezo.Apps.Tools.BaseConverter;
using Calbezo.Common.Library;
using Xunit;

namespace Calbezo.Tests.BaseConverter;

public class ExpressionTests
{
    private static string _eval(string expression) => Expression.Evalutate(expression).ToString();

    [Fact]
    public void EvaluatesAnExpressionOverBigIntegers() =>
        Assert.Equal("0d" + 31 * System.Numerics.BigInteger.Pow(2, 92), _eval("(0x10 + 0b1111 | 0o1) << 0d96 >> 4"));

    [Theory]
    [InlineData("255", "0d255")]
    [InlineData("0d255", "0d255")]
    [InlineData("0xfF", "0d255")]
    [InlineData("0o377", "0d255")]
    [InlineData("0b1111 1111", "0d255")]
    [InlineData("1_000", "0d1000")]
    [InlineData("-0x10", "0d-16")]
    public void ReadsEveryNumberForm(string text, string expected) =>
        Assert.Equal(expected, new YBigInteger(text).ToString());

    [Theory]
    [InlineData("0x")]
    [InlineData("0b102")]
    [InlineData("12a")]
    [InlineData("5 - 3")]
    public void RejectsWhatIsNotANumber(string text) =>
        Assert.Throws<FormatException>(() => _eval(text));

    [Theory]
    [InlineData("12 & 10", "0d8")]
    [InlineData("12 | 10", "0d14")]
    [InlineData("12 ^ 10", "0d6")]
    [InlineData("~0", "0d-1")]
    [InlineData("12 + 10", "0d22")]
    [InlineData("12 * 10", "0d120")]
    [InlineData("3 << 2", "0d12")]
    [InlineData("13 >> 2", "0d3")]
    [InlineData("0xFFFFFFFFFFFFFFFFFFFF >> 72", "0d255")]
    public void AppliesEachOperator(string expression, string expected) =>
        Assert.Equal(expected, _eval(expression));

    [Fact]
    public void OperatorsApplyLeftToRightUnlessParenthesesGroupThem()
    {
        Assert.Equal("0d9", _eval("1 + 2 * 3"));
        Assert.Equal("0d7", _eval("1 + (2 * 3)"));
        Assert.Equal("0d7", _eval("(0b101 | 0b010) & ~0"));
    }

    [Fact]
    public void MalformedExpressionsFailInsteadOfGivingAResult()
    {
        Assert.Throws<InvalidOperationException>(() => _eval(""));
        Assert.Throws<InvalidOperationException>(() => _eval(")"));
        Assert.Throws<InvalidOperationException>(() => _eval("1 +"));
        Assert.Equal("'(' operator not supported", Assert.Throws<YException>(() => _eval("1 + (2")).Message);
    }
}
