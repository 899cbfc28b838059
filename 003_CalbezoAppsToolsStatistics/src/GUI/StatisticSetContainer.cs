using System.ComponentModel;
using Calbezo.Apps.Tools.Statistics.GUI;
using Calbezo.Apps.Tools.Statistics.Model;

namespace Calbezo.Apps.Tools.Statistics.src.GUI;

/// <summary>
/// Represents a container control for displaying and manipulating statistics charts.
/// </summary>
public partial class StatisticSetContainer : UserControl
{
    private readonly List<StatisticSetView> _statisticSetViews = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="StatisticSetContainer"/> class.
    /// </summary>
    public StatisticSetContainer()
    {
        InitializeComponent();
        // Subscribed before EntriesPerPage is set, so the setter below raises this handler while
        // the view list is still empty and nothing reloads.
        entriesPerPage_NUD.ValueChanged += _entriesPerPage_NUD_ValueChanged;
        EntriesPerPage = 4000;
        page_NUD.ValueChanged += _page_NUD_ValueChanged;
    }

    /// <summary>
    /// Event handler for the ValueChanged event of the EntriesPerPage NumericUpDown control.
    /// </summary>
    private void _entriesPerPage_NUD_ValueChanged(object? sender = null, EventArgs? e = null)
    {
        // The views show the first page of the new split, so the page number goes back to 1.
        page_NUD.Value = 1;
        foreach (var item in _statisticSetViews)
            item.LoadGraphs();
        _updatePages();
    }

    /// <summary>
    /// Event handler for the ValueChanged event of the Page NumericUpDown control.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The event arguments.</param>
    private void _page_NUD_ValueChanged(object? sender, EventArgs e)
    {
        // Returns at the first view with fewer graphs than the page number; later views keep their
        // old page and the page count is not refreshed.
        foreach (var item in _statisticSetViews)
            if (item.StatisticSet.Graphs.Count >= page_NUD.Value)
                item.SetGraph((int)page_NUD.Value - 1);
            else
                return;
        _updatePages();
    }

    /// <summary>
    /// Gets or sets the number of entries per page.
    /// </summary>
    [Category("StatisticSetContainer"), Description("The number of entries per page.")]
    public int EntriesPerPage
    {
        get => (int)entriesPerPage_NUD.Value;
        // Values below 1 become 1. A NumericUpDown throws when a value exceeds Maximum
        // (999999999).
        set => entriesPerPage_NUD.Value = value < 1 ? 1 : value;
    }

    /// <summary>
    /// Gets the current page number.
    /// </summary>
    public int PageNumber => (int)page_NUD.Value;

    /// <summary>
    /// Clears all controls and resets the page number.
    /// </summary>
    public void Clear()
    {
        container_P.Controls.Clear();
        _statisticSetViews.ForEach(x => x.Dispose());
        _statisticSetViews.Clear();
        // If the value changes, the handler finds no views and resets Maximum to 1.
        page_NUD.Value = 1;
    }

    /// <summary>
    /// Adds a new StatisticSetView with the specified statistic set to the container.
    /// </summary>
    /// <param name="set">The statistic set to be added.</param>
    /// <exception cref="InvalidOperationException">Thrown when all StatisticSet should have the same count.</exception>
    public void Add(StatisticSet set)
    {
        // The page count is taken from the first set only, so every set must share its Count. The
        // check runs before any view is created, so a rejected set leaves the container unchanged.
        if (_statisticSetViews.Any(x => x.StatisticSet.Count != set.Count))
            throw new InvalidOperationException(
                "All StatisticSet should be the same count."
            );

        var view = new StatisticSetView(set, this);

        _statisticSetViews.Add(view);

        // Layout is suspended so docking and z-order are applied in one pass.
        container_P.SuspendLayout();
        container_P.Controls.Add(view);
        view.Dock = DockStyle.Top;
        // With Dock Top, the front-most control docks last, so each new view stacks below the
        // earlier ones.
        view.BringToFront();

        view.Scrolled += _view_Scrolled;
        view.GraphMouseMove += _view_GraphMouseMove;
        view.GraphMouseLeave += _view_GraphMouseLeave;
        container_P.ResumeLayout(performLayout: true);

        _updatePages();
    }

    /// <summary>
    /// Updates the pages based on the StatisticSetViews.
    /// </summary>
    private void _updatePages()
    {
        // Division rounded up. For example, 10000 entries at 4000 per page gives 3 pages, and 12
        // entries at 4 per page gives 3.
        page_NUD.Maximum = _statisticSetViews.Any()
            ? (_statisticSetViews.First().StatisticSet.Count + EntriesPerPage - 1) / EntriesPerPage
            : 1;
        // The blank run leaves room for page_NUD, which sits over the label.
        page_L.Text = $"Page                       of {page_NUD.Maximum}";
    }

    /// <summary>
    /// Event handler for the GraphMouseLeave event of the StatisticSetView.
    /// </summary>
    private void _view_GraphMouseLeave(object? sender, EventArgs e)
    {
        foreach (var w in _statisticSetViews)
            w.PointTo(-1);
    }

    /// <summary>
    /// Event handler for the GraphMouseMove event of the StatisticSetView.
    /// </summary>
    private void _view_GraphMouseMove(object? sender, MouseEventArgs e)
    {
        foreach (var w in _statisticSetViews)
            w.PointTo(e.X);
    }

    /// <summary>
    /// Event handler for the Scrolled event of the StatisticSetView.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The scroll event arguments.</param>
    private void _view_Scrolled(object? sender, ScrollEventArgs e)
    {
        // The sender already has this position, so only the other views are moved.
        foreach (var w in _statisticSetViews)
            if (w != sender)
                w.ScrollTo(e.NewValue);
    }
}
