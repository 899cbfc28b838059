/*
 * Holds a named series of key/value pairs and derives statistics and paged bar-graph bitmaps from
 * it. The constructor fills the dictionary from two parallel sequences. Minimum, Maximum and
 * GraphMax are recomputed on each read, while Average and Sigma are computed together and kept in
 * fields. GraphMax sets the vertical scale for every band, bar and reference line in _getGraph.
 * Pages are built by ComputeFirstGraph and then ComputeOtherGraphs with the same page size.
 */
using System.Runtime.Versioning;

namespace Calbezo.Apps.Tools.Statistics.Model
{
    public class StatisticSet
        : Dictionary<string, double>
    {
        public StatisticSet(string keyName, string valueName, IEnumerable<string> keys, IEnumerable<double> values)
        {
            KeyName = keyName;
            ValueName = valueName;
            Graphs = new();

            if (keys == null) throw new ArgumentNullException(nameof(keys));
            if (values == null) throw new ArgumentNullException(nameof(values));
            // Keys and values are paired by position, so both sequences must have the same length;
            // the message reports the key count.
            if (keys.Count() != values.Count()) throw new ArgumentException($"{keys.Count()} values expected", nameof(values));

            for (int i = 0; i < keys.Count(); i++)
            {
                // Indexer assignment means a repeated key keeps its last value, leaving fewer
                // entries than keys.
                this[keys.ElementAt(i)] = values.ElementAt(i);
            }
        }

        public string KeyName { get; private set; }

        public string ValueName { get; private set; }

        public double Minimum
        {
            get => Values.Min();
        }

        public double Maximum
        {
            get => Values.Max();
        }

        public int GraphMax
        {
            // Truncates the maximum, drops it to a multiple of ten and adds ten: 37.5 gives
            // (37/10+1)*10 = 40, and 40 gives 50.
            get => (((int)Maximum) / 10 + 1) * 10;
        }

        public double Average
        {
            get
            {
                // Zero doubles as the not-yet-computed marker, so a true result of zero is
                // recomputed on every read.
                if (_average == 0)
                {
                    _computeStats();
                }
                return _average;
            }
        }
        double _average = 0;

        public double Sigma
        {
            get
            {
                if (_sigma == 0)
                {
                    _computeStats();
                }
                return _sigma;
            }
        }
        private double _sigma = 0;

        public List<Bitmap> Graphs { get; private set; }

        /// <summary>
        /// Starts a new list of pages with the first, so it must run before ComputeOtherGraphs; the
        /// earlier list stays whole for whoever still shows one of its pages.
        /// </summary>
        public void ComputeFirstGraph(int entriesPerPage)
        {
            Graphs = [_getGraph(Values.Take(entriesPerPage).ToArray())];
        }

        public void ComputeOtherGraphs(int entriesPerPage)
        {
            // Skips the page already drawn and appends one bitmap per remaining chunk; the last
            // chunk may be shorter, giving a narrower bitmap.
            foreach (var chunk in Values.Skip(entriesPerPage).Chunk(entriesPerPage))
            {
                Graphs.Add(_getGraph(chunk));
            }
        }

        private Bitmap _getGraph(double[] values)
        {
            var bmp = new Bitmap(values.Length, 100);
            using (var gfx = Graphics.FromImage(bmp))
            {
                byte redHeight = (byte)(bmp.Height * Maximum / GraphMax);
                byte greenHeight = (byte)(bmp.Height * Average / GraphMax);
                byte blueHeight = (byte)(bmp.Height * Minimum / GraphMax);
                // Bands are filled tallest first (maximum, average, minimum), so each smaller band
                // paints over the bottom of the previous one.
                using (var brush = new SolidBrush(Color.LightYellow)) gfx.FillRectangle(brush, 0, bmp.Height - redHeight, values.Length, redHeight);
                using (var brush = new SolidBrush(Color.LightGreen)) gfx.FillRectangle(brush, 0, bmp.Height - greenHeight, values.Length, greenHeight);
                using (var brush = new SolidBrush(Color.LightBlue)) gfx.FillRectangle(brush, 0, bmp.Height - blueHeight, values.Length, blueHeight);

                for (int i = 0; i < values.Length; i++)
                {
                    double percent = values[i] / GraphMax;
                    // The bar color moves from blue toward red as the value nears GraphMax,
                    // because the value held in green goes into the blue channel: for 20 against
                    // 40, red is 127, blue is 128 and the bar is 50 pixels tall.
                    byte red = (byte)(255 * percent);
                    byte green = (byte)(255 * percent);
                    green = (byte)(255 - green);
                    byte height = (byte)(bmp.Height * percent);
                    var color = Color.FromArgb(255, red, 0, green);
                    using var pen = new Pen(color, 1);
                    Point p1 = new Point(i, bmp.Height - height);
                    Point p2 = new Point(i, bmp.Height);
                    gfx.DrawLine(pen, p1, p2);
                }
                gfx.DrawLine(Pens.Red, new Point(0, bmp.Height - redHeight), new Point(values.Length, bmp.Height - redHeight));
                gfx.DrawLine(Pens.Green, new Point(0, bmp.Height - greenHeight), new Point(values.Length, bmp.Height - greenHeight));
                gfx.DrawLine(Pens.DarkBlue, new Point(0, bmp.Height - blueHeight), new Point(values.Length, bmp.Height - blueHeight));
            }
            return bmp;
        }

        private void _computeStats()
        {
            if (Values.Any())
            {
                double avg = Values.Average();
                double squaredDeviations = Values.Sum(d => Math.Pow(d - avg, 2));
                _average = avg;
                // Dividing by the entry count gives the population deviation: for 2 and 4 the mean
                // is 3 and sigma is sqrt(2/2) = 1.
                _sigma = Math.Sqrt(squaredDeviations / Values.Count);
            }
            else
            {
                _average = 0;
                _sigma = 0;
            }

        }

        public string GetStringAt(int index)
        {
            // Out-of-range indices return an empty string instead of throwing, and ElementAt pairs
            // Keys and Values by their shared order.
            if (index < 0 || index >= Values.Count)
            {
                return string.Empty;
            }
            return $"{KeyName} : {Keys.ElementAt(index)} - {ValueName} : {Values.ElementAt(index)}";
        }
    }
}
