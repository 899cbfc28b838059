/*
 * Drives the Statistics window end to end. Each test builds a fresh MainForm and writes CSV files
 * with unique names. It loads them through the form's private _loadCsv, then reads the private
 * controls of the StatisticSetContainer and its StatisticSetView list to check texts, graphs,
 * pages and the recent files menu. Key shortcuts enter through ProcessCmdKey with a built message
 * rather than a real key press. Tests that inspect graph images first wait until every view holds
 * one.
 */
using System.Globalization;
using Calbezo.Apps.Tools.Statistics.GUI;
using Calbezo.Apps.Tools.Statistics.src.GUI;
using Xunit;

namespace Calbezo.Tests.Statistics;

/// <summary>
/// The Statistics jobs, through MainForm as Program starts it.
/// </summary>
[UI.NoUnexpectedDialog]
public class MainFormTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance of the class per test, so each test gets its own form, and
    /// Dispose disposes it afterwards.
    /// </summary>
    private readonly MainForm _form = new();

    public MainFormTests()
    {
        _form.WindowState = FormWindowState.Normal;
        // Showing the form creates its handle, which _press passes in every message it builds.
        _form.Show();
    }

    public void Dispose() => _form.Dispose();

    private static string _csv(params string[] lines)
    {
        // A GUID in the N format keeps every path distinct, which the recent files test needs for
        // its ten separately listed files.
        var file = Path.Combine(UI.Home, Guid.NewGuid().ToString("N") + ".csv");
        File.WriteAllLines(file, lines);
        return file;
    }

    /// <summary>
    /// Apples holds 2, 4, 4, 4, 5, 7, 9 and Pears 10 to 70 in steps of 10, over the seven days d1
    /// to d7.
    /// </summary>
    private static string _sample() =>
        _csv("Day,Apples,Pears", "d1,2,10", "d2,4,20", "d3,4,30", "d4,4,40", "d5,5,50", "d6,7,60", "d7,9,70");

    private void _open(string file) => UI.Call(_form, "_loadCsv", file);

    private StatisticSetContainer _container => UI.Field<StatisticSetContainer>(_form, "statisticSetContainer_SSC");

    private List<StatisticSetView> _views => UI.Field<List<StatisticSetView>>(_container, "_statisticSetViews");

    /// <summary>
    /// Returns the Text of a named control, which serves for labels and text boxes alike.
    /// </summary>
    private static string _box(StatisticSetView view, string name) => UI.Field<Control>(view, name).Text;

    private ToolStripMenuItem _recentMenu => UI.Field<ToolStripMenuItem>(_form, "recentFilesToolStripMenuItem");

    /// <summary>
    /// The condition holds only once the graph_PB picture box of every view has an image.
    /// </summary>
    private void _waitForGraphs() =>
        UI.Pump(() => _views.All(x => UI.Field<PictureBox>(x, "graph_PB").Image != null));

    /// <summary>
    /// Hands a shortcut to the window as Mono's message loop does with a key press.
    /// </summary>
    private void _press(Keys keys) =>
        UI.Call(_form, "ProcessCmdKey", Message.Create(_form.Handle, 0x100, (IntPtr)(int)(keys & Keys.KeyCode), IntPtr.Zero), keys);

    [Fact]
    public void OpenShowsOneViewPerCategoryWithItsStatistics()
    {
        // With nothing loaded, Ctrl+O asks for a file exactly once with this prompt, and the test
        // answers Cancel.
        Assert.Equal(["Open Comma separated CSV file: "], UI.Answer(() => _press(Keys.Control | Keys.O), "Cancel"));
        var file = _sample();
        _open(file);
        _waitForGraphs();

        Assert.EndsWith(" - " + Path.GetFileName(file), _form.Text);
        Assert.Equal(["Apples", "Pears"], _views.Select(x => _box(x, "value_L")));
        var apples = _views[0];
        // The test expects a graph maximum of 10 above the largest Apples value 9, and 80 above
        // the largest Pears value 70; the mean is 35 / 7 = 5.
        Assert.Equal("10", _box(apples, "graphMax_TB"));
        Assert.Equal("2", _box(apples, "minimum_TB"));
        Assert.Equal("9", _box(apples, "maximum_TB"));
        Assert.Equal(5.0, double.Parse(_box(apples, "average_TB")), 9);
        // Deviations -3 -1 -1 -1 0 2 4: squares sum to 32, over 7 values.
        Assert.Equal(Math.Sqrt(32.0 / 7), double.Parse(_box(apples, "sigma_TB")), 9);
        Assert.Equal("80", _box(_views[1], "graphMax_TB"));
        // The graph has one pixel column per row, so seven rows give a width of 7.
        Assert.Equal(7, UI.Field<PictureBox>(apples, "graph_PB").Image.Width);
    }

    [Fact]
    public void RowsWhoseCellCountDiffersFromTheHeaderAreSkippedAndNumbersTakeADecimalPoint()
    {
        // d2 has two cells and d3 has four, against three in the header. d4 has an empty cell and
        // is missing from the expected keys too. The spaces after the header's commas do not reach
        // the value names.
        var file = _csv("Day, A, B", "d1,1,2", "d2,3", "d3,5,6,7", "d4,,8", "d5,9.5,10");
        // A decimal point whatever the culture: a comma would split the cell.
        var culture = CultureInfo.CurrentCulture;
        // German culture reads a comma as the decimal separator, so 9.5 comes out right only if
        // parsing does not follow the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { _open(file); }
        finally { CultureInfo.CurrentCulture = culture; }
        var sets = _views.Select(x => x.StatisticSet).ToArray();
        Assert.Equal(["A", "B"], sets.Select(x => x.ValueName));
        // Kept rows come out bottom to top, so d5 precedes d1.
        Assert.Equal(["d5", "d1"], sets[0].Keys);
        Assert.Equal([9.5, 1.0], sets[0].Values);
        Assert.Equal([10.0, 2.0], sets[1].Values);
    }

    [Fact]
    public void HoverShowsTheRowInEveryViewAndLeavingShowsTheSummary()
    {
        _open(_sample());
        _waitForGraphs();
        var graph = UI.Field<PictureBox>(_views[1], "graph_PB");

        // Rows are read bottom to top, so column 0 is the last row.
        UI.Raise(graph, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 0, 50, 0));
        // X 0 and Y 50 point at column 0, and both views show that row, not only the hovered one.
        Assert.Equal("Day : d7 - Apples : 9", _box(_views[0], "value_L"));
        Assert.Equal("Day : d7 - Pears : 70", _box(_views[1], "value_L"));

        UI.Raise(graph, "OnMouseLeave", EventArgs.Empty);
        Assert.Equal(["Apples", "Pears"], _views.Select(x => _box(x, "value_L")));
    }

    [Fact]
    public void EntriesPerPageSplitsTheGraphIntoPagesAndViewsScrollTogether()
    {
        // A cycles through 0 to 96 and B through 0 to 12; the default split leaves a single page.
        var lines = new[] { "N,A,B" }.Concat(Enumerable.Range(1, 2500).Select(i => $"r{i},{i % 97},{i % 13}")).ToArray();
        _open(_csv(lines));
        _waitForGraphs();
        var pageBox = UI.Field<NumericUpDown>(_container, "page_NUD");
        var pageLabel = UI.Field<Label>(_container, "page_L");
        Assert.Equal(1, pageBox.Maximum);

        var entriesBox = UI.Field<NumericUpDown>(_container, "entriesPerPage_NUD");
        var graph = UI.Field<PictureBox>(_views[0], "graph_PB");
        entriesBox.Value = 1000;
        // 1000 entries per page split 2500 rows into 1000, 1000 and 500, so page 3 is 500 pixels
        // wide.
        UI.Pump(() => _views.All(x => x.StatisticSet.Graphs.Count == 3));
        pageBox.Value = 3;
        Assert.Equal(3, pageBox.Maximum);
        Assert.EndsWith("of 3", pageLabel.Text);
        Assert.All(_views, x => Assert.Equal(500, UI.Field<PictureBox>(x, "graph_PB").Image.Width));

        // A new split shows its first page and draws while it is computed; 2500 rows at 500 make 5 pages.
        var earlier = _views[0].StatisticSet.Graphs.ToArray();
        entriesBox.Value = 500;
        var deadline = DateTime.Now.AddSeconds(10);
        // Waits up to ten seconds for the first graph of the new split. It then draws the picture
        // box while the remaining pages may still be computing.
        while (_views[0].StatisticSet.Graphs.FirstOrDefault() is not { } computed || earlier.Contains(computed))
        {
            Assert.True(DateTime.Now < deadline);
            Thread.Sleep(1);
        }
        using (var canvas = new Bitmap(graph.Width, graph.Height))
            graph.DrawToBitmap(canvas, new Rectangle(Point.Empty, canvas.Size));
        UI.Pump(() => _views.All(x => x.StatisticSet.Graphs.Count == 5));
        Assert.Equal(1, pageBox.Value);
        Assert.EndsWith("of 5", pageLabel.Text);
        Assert.Same(_views[0].StatisticSet.Graphs[0], graph.Image);

        pageBox.Value = 2;
        UI.Raise(graph, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 10, 50, 0));
        // Page 2 covers columns 500 to 999, counted from the last row. Column 10 there is 510 rows
        // from the end, which is row 2500 - 510 = 1990, and 1990 % 13 = 1.
        Assert.Equal("N : r1990 - B : 1", _box(_views[1], "value_L"));

        var first = UI.Field<Panel>(_views[0], "graphContainer_P");
        var second = UI.Field<Panel>(_views[1], "graphContainer_P");
        first.HorizontalScroll.Value = 120;
        UI.Raise(first, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, 0, 120, ScrollOrientation.HorizontalScroll));
        // Scrolling one view's graph panel moves the other view's panel to the same offset.
        Assert.Equal(120, second.HorizontalScroll.Value);

        // A page too wide for the graphics library to draw is reported.
        _open(_csv(new[] { "N,A" }.Concat(Enumerable.Range(1, 40000).Select(i => $"r{i},{i % 97}")).ToArray()));
        var asked = false;
        using var look = new System.Windows.Forms.Timer { Interval = 10, Enabled = true };
        // The flag turns true once any open form is modal, which ends the wait inside the answered
        // call.
        look.Tick += (s, e) => asked |= Application.OpenForms.Cast<Form>().Any(x => x.Modal);
        var alerts = UI.Answer(() => { entriesBox.Value = 40000; UI.Pump(() => asked); }, "OK");
        Assert.StartsWith("Error: ", alerts.Single());
    }

    [Fact]
    public void RecentFilesAreKeptAcrossRestartsWithDigitShortcutsAndReopen()
    {
        var files = Enumerable.Range(0, 10).Select(_ => _sample()).ToArray();
        foreach (var file in files)
            _open(file);

        using var restarted = new MainForm();
        var items = UI.Field<ToolStripMenuItem>(restarted, "recentFilesToolStripMenuItem").DropDownItems.Cast<ToolStripMenuItem>().ToArray();
        // Newest first: the file opened last is at the top.
        Assert.Equal(files.Reverse().Take(10), items.Take(10).Select(x => x.Text));
        Assert.Equal(Keys.Control | Keys.D1, items[0].ShortcutKeys);
        Assert.Equal(Keys.Control | Keys.D9, items[8].ShortcutKeys);
        // Only the first nine entries get shortcuts, Ctrl+1 to Ctrl+9.
        Assert.Equal(Keys.None, items[9].ShortcutKeys);

        restarted.Show();
        items[9].PerformClick();
        // The tenth entry is the oldest file, and opening it moves it to the top of the list.
        Assert.EndsWith(Path.GetFileName(files[0]), restarted.Text);
        Assert.Equal(files[0], UI.Field<ToolStripMenuItem>(restarted, "recentFilesToolStripMenuItem").DropDownItems[0].Text);

        // The menu was rebuilt at each open: Ctrl+2 opens the second file of the last list.
        _press(Keys.Control | Keys.D2);
        // The menu of _form still holds files[9] then files[8], as built when files[9] was opened,
        // so Ctrl+2 opens files[8].
        UI.Pump(() => _form.Text.EndsWith(Path.GetFileName(files[8])));
    }

    [Fact]
    public void AnEmptyFileOrANonNumericCellShowsAnErrorAndChangesNothing()
    {
        var good = _sample();
        _open(good);
        var title = _form.Text;
        var views = _views.ToArray();

        // A file of only blank or space-filled lines counts as empty.
        var alerts = UI.Answer(() => _open(_csv("", "   ")), "OK");
        alerts.AddRange(UI.Answer(() => _open(_csv("Day,Apples,Pears", "d1,2,10", "d2,seven,20")), "OK"));

        Assert.Equal(["Error: File is empty.", "Error: 'seven' is not a number."], alerts);
        Assert.Equal(title, _form.Text);
        // After both failed loads, the title, the views and the top recent entry are still those
        // of the good file.
        Assert.Equal(views, _views);
        Assert.Equal(good, _recentMenu.DropDownItems[0].Text);
    }
}
