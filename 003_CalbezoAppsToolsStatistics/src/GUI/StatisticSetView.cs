/*
 * Shows one statistic set as a scrollable graph page beside its summary values and a caption line.
 * The constructor fills the summary, then starts loading the graph pages on a worker task; the
 * first page is shown through the container's Invoke, and the others are computed afterwards.
 * Graph hover, leave and horizontal scroll are re-raised as the view's own events, with the view
 * as sender. The container supplies the page size and current page number, which PointTo and graph
 * loading read.
 */
using Calbezo.Apps.Tools.Statistics.Model;
using Calbezo.Apps.Tools.Statistics.src.GUI;
using Calbezo.Common.Forms;

namespace Calbezo.Apps.Tools.Statistics.GUI
{
    public partial class StatisticSetView : UserControl
    {
        private readonly StatisticSetContainer _statisticSetContainer;

        public StatisticSet StatisticSet { get; set; }

        public event EventHandler<ScrollEventArgs>? Scrolled;
        public event EventHandler<MouseEventArgs>? GraphMouseMove;
        public event EventHandler<EventArgs>? GraphMouseLeave;

        public StatisticSetView(StatisticSet statisticSet, StatisticSetContainer statisticSetContainer)
        {
            this.InitializeComponent();
            this.StatisticSet = statisticSet;
            this._statisticSetContainer = statisticSetContainer;
            this.Name = StatisticSet.ValueName;
            this.PointTo(-1);
            this.LoadGraphs();
            this.graph_PB.Size = new Size(1, 100);
            this.graph_PB.MouseMove += _graph_PB_MouseMove;
            this.graph_PB.MouseLeave += _graph_PB_MouseLeave;
            this.graphContainer_P.Scroll += _graphContainer_P_Scroll;
            this.graphContainer_P.MouseWheel += _graphContainer_P_MouseWheel;
        }

        /// <summary>
        /// Reports a wheel movement as a horizontal ThumbPosition scroll, with the current position
        /// as both old and new value, so Scrolled listeners see it too.
        /// </summary>
        private void _graphContainer_P_MouseWheel(object? sender, MouseEventArgs e)
        {
            this._graphContainer_P_Scroll(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, this.graphContainer_P.HorizontalScroll.Value, this.graphContainer_P.HorizontalScroll.Value, ScrollOrientation.HorizontalScroll));
        }

        /// <summary>
        /// Resizes the picture box to the page image so the panel can scroll across it, then
        /// returns to the start. If Graphs has no entry at index, the exception is swallowed and
        /// the previous image stays.
        /// </summary>
        public void SetGraph(int index = 0)
        {
            try
            {
                this.graph_PB.Image = StatisticSet.Graphs[index];
                this.graph_PB.Size = this.graph_PB.Image.Size;
                this.ScrollTo(0);
            }
            catch
            {

            }
        }

        public void LoadGraphs()
        {
            // A page that cannot be drawn, such as one wider than the graphics library allows, is
            // reported instead of leaving the previous graph in place without a word.
            Task.Run(() =>
            {
                this._loadGraphs();
            }).ContinueWith(x => this._statisticSetContainer.Invoke(() => YUserInteract.Alert(x.Exception!.GetBaseException().Message, "Error", MessageBoxButtons.OK)),
                TaskContinuationOptions.OnlyOnFaulted);
        }

        private void _loadGraphs()
        {
            // Copied before recomputing so the old pages can still be disposed after the set's
            // list changes.
            var earlierGraphs = StatisticSet.Graphs.ToArray();
            StatisticSet.ComputeFirstGraph(this._statisticSetContainer.EntriesPerPage);
            // The view may not have its window yet when this runs, so the call goes through the
            // container, which is already shown. The earlier pages are disposed there, once the
            // picture box no longer shows one of them.
            this._statisticSetContainer.Invoke(() => { this.SetGraph(); Array.ForEach(earlierGraphs, x => x.Dispose()); });
            // Runs on the worker thread after the first page is already shown.
            StatisticSet.ComputeOtherGraphs(this._statisticSetContainer.EntriesPerPage);
        }

        /// <summary>
        /// Clamps only the upper end: with Maximum 400, a value of 500 becomes 400.
        /// </summary>
        public void ScrollTo(int value)
        {
            if (value > this.graphContainer_P.HorizontalScroll.Maximum)
            {
                value = this.graphContainer_P.HorizontalScroll.Maximum;
            }

            this.graphContainer_P.HorizontalScroll.Value = value;
        }

        /// <summary>
        /// An index of -1 restores the set's name and summary values; any other index is a position
        /// within the current page.
        /// </summary>
        public void PointTo(int index)
        {
            if (index == -1)
            {
                this.value_L.Text = this.StatisticSet.ValueName;
                this.graphMax_TB.Text = this.StatisticSet.GraphMax.ToString();
                this.minimum_TB.Text = this.StatisticSet.Minimum.ToString();
                this.maximum_TB.Text = this.StatisticSet.Maximum.ToString();
                this.average_TB.Text = this.StatisticSet.Average.ToString();
                this.sigma_TB.Text = this.StatisticSet.Sigma.ToString();
            }
            else
            {
                // Page numbers start at 1: on page 3 with 100 entries per page, index 7 reads
                // entry 207.
                this.value_L.Text = this.StatisticSet.GetStringAt((this._statisticSetContainer.PageNumber - 1) * this._statisticSetContainer.EntriesPerPage + index);
            }
        }

        private void _graphContainer_P_Scroll(object? sender, ScrollEventArgs e)
        {
            // Only horizontal movement is forwarded.
            if (e.ScrollOrientation is ScrollOrientation.VerticalScroll)
                return;

            this.Scrolled?.Invoke(this, e);
        }

        private void _graph_PB_MouseLeave(object? sender, EventArgs e)
        {
            this.GraphMouseLeave?.Invoke(this, e);
        }

        private void _graph_PB_MouseMove(object? sender, MouseEventArgs e)
        {
            this.GraphMouseMove?.Invoke(this, e);
        }
    }
}
