/*
 * Checks Expression.Evalutate through the "0d" text of its results: every number form, each
 * operator, strict left-to-right order with parentheses, and the exceptions for malformed input.
 */
using Calbezo.Apps.Tools.BaseConverter;
using Calbezo.Common.Library;
using Xunit;

namespace Calbezo.Tests.BaseConverter;

public class ExpressionTests
{
    private static string _eval(string expression) => Expression.Evalutate(expression).ToString();

    /// <summary>
    /// Spaces inside a number are dropped, so "0x1 0" is 16. Then 16 + 15 = 31, 31 | 1 = 31, and
    /// &lt;&lt; 96 followed by &gt;&gt; 4 leaves 31 * 2^92.
    /// </summary>
    [Fact]
    public void EvaluatesAnExpressionOverBigIntegersInEveryNumberForm() =>
        Assert.Equal("0d" + 31 * System.Numerics.BigInteger.Pow(2, 92), _eval("(0x1 0 + 0b1111 | 0o1) << 0d96 >> 4"));

    [Fact]
    public void RejectsWhatIsNotANumber() =>
        Assert.Throws<FormatException>(() => _eval("0b102 + 1"));

    [Theory]
    [InlineData("12 & 10", "0d8")]
    [InlineData("12 | 10", "0d14")]
    [InlineData("12 ^ 10", "0d6")]
    [InlineData("~0", "0d-1")]
    [InlineData("12 + 10", "0d22")]
    [InlineData("12 * 10", "0d120")]
    [InlineData("3 << 2", "0d12")]
    [InlineData("13 >> 2", "0d3")]
    public void AppliesEachOperator(string expression, string expected) =>
        Assert.Equal(expected, _eval(expression));

    [Fact]
    public void OperatorsApplyLeftToRightUnlessParenthesesGroupThem()
    {
        // There is no precedence: 1 + 2 is done first, then 3 * 3 gives 9.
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
