// Stand-in for the Windows-only OWC11 charting: draws the chart as plain bars, not in OWC's look.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace Microsoft.Office.Interop.Owc11
{
    public enum ChartChartTypeEnum
    {
        chChartTypeColumnClustered, chChartTypeColumn3D, chChartTypeBarClustered, chChartTypeBar3D, chChartTypeArea,
        chChartTypeArea3D, chChartTypeDoughnut, chChartTypeLineStacked, chChartTypeLine3D, chChartTypeLineMarkers,
        chChartTypePie, chChartTypePie3D, chChartTypeRadarSmoothLine, chChartTypeSmoothLine
    }

    public enum ChartDimensionsEnum
    {
        chDimSeriesNames, chDimCategories, chDimValues
    }

    public interface ChartSpace
    {
        ChCollection<ChChart> Charts { get; }
        void ExportPicture(string FileName, string FilterName, int Width, int Height);
    }

    public class ChartSpaceClass : ChartSpace
    {
        public ChCollection<ChChart> Charts { get; } = new ChCollection<ChChart>();

        /// <summary>
        /// Draws only Charts[0], always as grouped vertical bars whatever its Type, and always
        /// writes a GIF whatever FilterName says; each series supplies categories in Data[1] and
        /// values in Data[2].
        /// </summary>
        public void ExportPicture(string FileName, string FilterName, int Width, int Height)
        {
            ChChart ch = Charts[0];
            List<ChSeries> series = ch.SeriesCollection;
            // One maximum across all series gives every bar the same scale; there must be at least
            // one value, since Max throws on an empty sequence.
            double max = series.SelectMany(s => (object[])s.Data[2]).Max(v => Convert.ToDouble(v));
            // The top margin leaves room for the title at y 10 and the type name at y 40, and the
            // 200-pixel width cut leaves room for the legend at Width - 140; a 500-wide image gets
            // a 300-wide plot.
            int left = 40, top = 80, plotW = Width - 200, plotH = Height - 140;
            using (Bitmap bmp = new Bitmap(Width, Height))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font("Droid Sans Fallback", 9))
            {
                g.Clear(Color.White);
                if (ch.HasTitle)
                {
                    g.DrawString(ch.Title.Caption, new Font(font, FontStyle.Bold), Brushes.Black, 10, 10);
                }
                g.DrawString(ch.Type.ToString(), font, Brushes.Gray, 10, 40);
                for (int i = 0; i < series.Count; i++)
                {
                    object[] categories = (object[])series[i].Data[1], values = (object[])series[i].Data[2];
                    // Only the red channel varies by series: series 0 gets 0, series 1 gets 70,
                    // and series 4 wraps to 280 % 256 = 24.
                    Brush brush = new SolidBrush(Color.FromArgb(70 * i % 256, 130, 180));
                    // Each value gets an equal slot, and 80% of that slot is shared among the
                    // series; with plotW 300, 5 values and 2 series, slot is 60 and bar is 24.
                    float slot = (float)plotW / values.Length, bar = slot * 0.8f / series.Count;
                    for (int j = 0; j < values.Length; j++)
                    {
                        // With max 50 and plotH 260, a value of 25 gives a 130-pixel bar rising
                        // from the baseline at top + plotH.
                        float h = (float)(Convert.ToDouble(values[j]) / max * plotH);
                        g.FillRectangle(brush, left + j * slot + i * bar, top + plotH - h, bar, h);
                        // The label wraps inside a box one slot wide and 50 high below the
                        // baseline.
                        g.DrawString(categories[j].ToString(), font, Brushes.Black, new RectangleF(left + j * slot, top + plotH + 4, slot, 50));
                    }
                    if (ch.HasLegend)
                    {
                        // Legend entries stack 20 pixels apart, one 12-pixel swatch per series.
                        g.FillRectangle(brush, Width - 140, top + i * 20, 12, 12);
                        g.DrawString(series[i].Caption, font, Brushes.Black, Width - 120, top + i * 20);
                    }
                }
                bmp.Save(FileName, ImageFormat.Gif);
            }
        }
    }

    public class ChCollection<T> : List<T> where T : new()
    {
        /// <summary>
        /// Inserts a new default item at Index, shifting later items up, so Index must lie between
        /// 0 and Count.
        /// </summary>
        public T Add(int Index)
        {
            Insert(Index, new T());
            return this[Index];
        }
    }

    public class ChChart
    {
        public bool HasLegend;
        public bool HasTitle;
        public ChTitle Title = new ChTitle();
        public ChartChartTypeEnum Type;
        public ChCollection<ChSeries> SeriesCollection = new ChCollection<ChSeries>();
    }

    public class ChTitle
    {
        public string Caption;
    }

    public class ChSeries
    {
        public string Caption;
        public ChDataLabelsCollection DataLabelsCollection = new ChDataLabelsCollection();
        /// <summary>
        /// Indexed by ChartDimensionsEnum: 0 series name, 1 categories, 2 values.
        /// </summary>
        internal object[] Data = new object[3];

        public void SetData(ChartDimensionsEnum Dimension, int DataSourceIndex, object DataReference)
        {
            Data[(int)Dimension] = DataReference;
            if (Dimension == ChartDimensionsEnum.chDimSeriesNames)
            {
                // This caption becomes the legend text, and the cast throws if the reference is
                // not a string.
                Caption = (string)DataReference;
            }
        }
    }

    public class ChDataLabelsCollection
    {
        public void Add()
        {
        }
    }
}
