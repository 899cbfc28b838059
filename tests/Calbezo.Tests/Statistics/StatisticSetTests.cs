using System.Globalization;
using Calbezo.Apps.Tools.Statistics.GUI;
using Calbezo.Apps.Tools.Statistics.Model;
using Xunit;

namespace Calbezo.Tests.Statistics;

/// <summary>
/// The rules the Statistics views rest on.
/// </summary>
[UI.NoUnexpectedDialog]
public class StatisticSetTests
{
    private static StatisticSet _set(params double[] values) =>
        new("Key", "Value", values.Select((_, i) => $"k{i}"), values);

    [Fact]
    public void StatisticsAreThePopulationOnesAndGraphMaxIsTheNextTen()
    {
        var set = _set(2, 4);
        Assert.Equal(2, set.Minimum);
        Assert.Equal(4, set.Maximum);
        Assert.Equal(3, set.Average);
        Assert.Equal(1, set.Sigma);
        Assert.Equal(10, set.GraphMax);
        Assert.Equal(60, _set(50).GraphMax);
        Assert.Equal(50, _set(47.3).GraphMax);
        Assert.Equal("Key : k1 - Value : 4", set.GetStringAt(1));
        Assert.Equal("", set.GetStringAt(2));
        Assert.Throws<ArgumentException>(() => new StatisticSet("K", "V", ["a", "b"], [1.0]));
    }

    [Fact]
    public void GraphsArePagesOfOneColumnPerValue()
    {
        var set = _set(Enumerable.Range(0, 250).Select(x => (double)x).ToArray());
        set.ComputeFirstGraph(100);
        set.ComputeOtherGraphs(100);
        Assert.Equal([100, 100, 50], set.Graphs.Select(x => x.Width));
        Assert.All(set.Graphs, x => Assert.Equal(100, x.Height));

        set.ComputeFirstGraph(300);
        Assert.Equal([250], set.Graphs.Select(x => x.Width));
    }

    [Fact]
    public void RowsWhoseCellCountDiffersFromTheHeaderAreSkipped()
    {
        var file = Path.Combine(UI.Home, "skip.csv");
        File.WriteAllLines(file, ["Day, A, B", "d1,1,2", "d2,3", "d3,5,6,7", "d4,,8", "d5,9.5,10"]);
        using var form = new MainForm();
        // A decimal point whatever the culture: a comma would split the cell.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { UI.Call(form, "_loadCsv", file); }
        finally { CultureInfo.CurrentCulture = culture; }
        var container = UI.Field<Calbezo.Apps.Tools.Statistics.src.GUI.StatisticSetContainer>(form, "statisticSetContainer_SSC");
        var sets = UI.Field<List<StatisticSetView>>(container, "_staticticSetViews").Select(x => x.StatisticSet).ToArray();
        Assert.Equal(["A", "B"], sets.Select(x => x.ValueName));
        Assert.Equal(["d5", "d1"], sets[0].Keys);
        Assert.Equal([9.5, 1.0], sets[0].Values);
        Assert.Equal([10.0, 2.0], sets[1].Values);
    }
}
