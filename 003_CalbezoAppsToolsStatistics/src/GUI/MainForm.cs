using System.Globalization;
using Calbezo.Apps.Tools.Statistics.Model;
using Calbezo.Common.Forms;
using Calbezo.Common.Library;

namespace Calbezo.Apps.Tools.Statistics.GUI;

/// <summary>
/// Represents the main form of the Calbezo statistics application.
/// </summary>
public partial class MainForm : Form
{
    private readonly YConfigurationProvider<Config> _configurationProvider;
    private readonly List<string> _recentFiles;

    /// <summary>
    /// Initializes a new instance of the <see cref="MainForm"/> class.
    /// </summary>
    public MainForm()
    {
        InitializeComponent();
        Text = YAssemblyInformations.GetAppTitle(YVersionFormat.Release);
        // Mono takes a menu item's shortcut only when the item is added with it, and the designer
        // sets Ctrl+O after adding Open: adding it again lets Ctrl+O answer.
        menuStrip1.Items.Remove(openToolStripMenuItem);
        menuStrip1.Items.Insert(0, openToolStripMenuItem);

        _configurationProvider = new("", "");
        // A missing or null stored list falls back to an empty one.
        _recentFiles = _configurationProvider.HasConfiguration(Config.RecentFiles)
            ? _configurationProvider.GetConfiguration<List<string>>(Config.RecentFiles) ?? new()
            : new();
        _syncRecentFiles();
    }

    /// <summary>
    /// Synchronizes the recent files and populates the "Recent Files" menu items.
    /// </summary>
    private void _syncRecentFiles()
    {
        // Each sync stores the list before rebuilding the menu.
        _configurationProvider.SetConfiguration(Config.RecentFiles, _recentFiles);
        // Mono still answers the shortcut of an item taken out of the menu, so the old items give
        // theirs up first.
        foreach (ToolStripMenuItem item in recentFilesToolStripMenuItem.DropDownItems)
            item.ShortcutKeys = Keys.None;
        recentFilesToolStripMenuItem.DropDownItems.Clear();
        for (var i = 0; i < _recentFiles.Count; i++)
        {
            var text = _recentFiles[i];
            var menuItem = new ToolStripMenuItem
            {
                AutoSize = true,
                Text = text,
                ToolTipText = text,
                ShowShortcutKeys = true,
            };
            // i = 0 gives Ctrl+1 and i = 8 gives Ctrl+9.
            if (i < 9)
                menuItem.ShortcutKeys = (Keys.Control | (Keys.D0 + i + 1));
            menuItem.Click += _recentFileToolStripMenuItem_Click;
            recentFilesToolStripMenuItem.DropDownItems.Add(menuItem);
        }
        recentFilesToolStripMenuItem.Enabled = recentFilesToolStripMenuItem.DropDownItems.Count != 0;
    }

    /// <summary>
    /// Event handler for ToolStripMenuItem Click event.
    /// </summary>
    private void _recentFileToolStripMenuItem_Click(object? sender, EventArgs e)
    {
        // The menu Text is used as the path, so it must stay the full file path.
        _loadCsv((sender as ToolStripMenuItem)?.Text ?? string.Empty);
    }

    /// <summary>
    /// Event handler for Open ToolStripMenuItem Click event.
    /// </summary>
    private void _openToolStripMenuItem_Click(object? sender, EventArgs e)
    {
        OpenFileDialog dialog = new()
        {
            Title = "Open Comma separated CSV file",
            Filter = "Comma separated CSV file (*.csv)|*.csv|All files (*)|*",
        };
        if (dialog.ShowDialog() != DialogResult.OK)
            return;

        _loadCsv(dialog.FileName);
    }

    /// <summary>
    /// Loads a CSV file and populates the statistics.
    /// </summary>
    private void _loadCsv(string csvFile)
    {
        List<string> rowLabels = new();
        string[] lines;
        try
        {
            // Lines are trimmed and blank ones dropped. Read errors and an empty file share one
            // alert and return before any state changes.
            lines = File
                .ReadAllLines(csvFile)
                .Select(x => x.Trim())
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .ToArray();
            if (!lines.Any())
                throw new Exception("File is empty.");
        }
        catch (Exception err)
        {
            YUserInteract.Alert(err.Message, "Error", MessageBoxButtons.OK);
            return;
        }

        // In the header, the first cell names the label column and the rest name the categories.
        var categories = lines[0].SplitNotNull(',');
        // The header ends up last after Reverse and is dropped by SkipLast, so rows are processed
        // bottom to top. For example, header, r1, r2, r3 becomes r3, r2, r1.
        lines = lines.Reverse().SkipLast(1).ToArray();

        var graphTitle = categories[0];
        categories = categories[1..];

        // Holds every parsed value, one list per category column, in row order.
        List<List<double>> valuesByCategory = new();

        foreach (var line in lines)
        {
            var cells = line.SplitNotNull(',');
            // Rows whose field count differs from the header are skipped.
            if (cells.Length != categories.Length + 1)
                continue;

            rowLabels.Add(cells[0]);
            cells = cells[1..];
            for (var i = 0; i < cells.Length; i++)
            {
                if (i >= valuesByCategory.Count)
                    valuesByCategory.Add(new());
                // A comma-separated file can only hold a decimal point, whatever the culture. A
                // non-numeric cell ends like an unreadable file, before any state changes.
                if (!double.TryParse(cells[i], NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                {
                    YUserInteract.Alert($"'{cells[i]}' is not a number.", "Error", MessageBoxButtons.OK);
                    return;
                }
                valuesByCategory[i].Add(value);
            }
        }

        Text = YAssemblyInformations.GetAppTitle(YVersionFormat.Release) + " - " + Path.GetFileName(csvFile);

        // Moves the path to the front of the list.
        _recentFiles.Remove(csvFile);
        _recentFiles.Insert(0, csvFile);
        _syncRecentFiles();

        // Cleared first, because Add rejects sets whose count differs from existing views.
        statisticSetContainer_SSC.Clear();

        for (var i = 0; i < valuesByCategory.Count; i++)
        {
            // Every set receives the same list of row labels.
            statisticSetContainer_SSC.Add(new StatisticSet(graphTitle, categories[i], rowLabels, valuesByCategory[i]));
        }
    }

    private enum Config
    {
        RecentFiles,
    }
}
