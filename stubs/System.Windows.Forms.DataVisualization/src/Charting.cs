// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono's assembly is an empty shell whose
// collections throw NotImplementedException): a Control that keeps its chart areas, series with their
// points, legends and titles and the properties the designers set, and draws nothing.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, FastPoint, Bubble, Line, Spline, StepLine, FastLine, Bar, StackedBar, StackedBar100, Column, StackedColumn, StackedColumn100, Area, SplineArea, StackedArea, StackedArea100, Pie, Doughnut, Stock, Candlestick, Range, SplineRange, RangeBar, RangeColumn, Radar, Polar, ErrorBar, BoxPlot, Renko, ThreeLineBreak, Kagi, PointAndFigure, Funnel, Pyramid }
    public enum ChartValueType { Auto, Double, Single, Int32, Int64, UInt32, UInt64, String, DateTime, Date, Time, DateTimeOffset }
    public enum ChartImageAlignmentStyle { TopLeft, Top, TopRight, Right, BottomRight, Bottom, BottomLeft, Left, Center }
    [Flags]
    public enum AreaAlignmentOrientations { None = 0, Vertical = 1, Horizontal = 2, All = 3 }

    /// <summary>A collection of named chart elements; the indexer takes a position or a name, an unnamed element gets the first free name of its type and a repeated name throws, as the real chart does.</summary>
    public class NamedCollection<T> : Collection<T> where T : NamedElement
    {
        public T this[string name] { get { foreach (T item in this) if (item.Name == name) return item; throw new ArgumentException("No element named " + name); } }
        protected override void InsertItem(int index, T item)
        {
            for (int n = 1; string.IsNullOrEmpty(item.Name); n++)
                if (!this.Any(other => other.Name == typeof(T).Name + n)) item.Name = typeof(T).Name + n;
            foreach (T other in this) if (other.Name == item.Name) throw new ArgumentException("An element named " + item.Name + " already exists.");
            base.InsertItem(index, item);
        }
    }

    public class NamedElement
    {
        public string Name { get; set; }
    }

    public class Chart : Control, ISupportInitialize
    {
        public NamedCollection<ChartArea> ChartAreas { get; } = new NamedCollection<ChartArea>();
        public NamedCollection<Series> Series { get; } = new NamedCollection<Series>();
        public NamedCollection<Legend> Legends { get; } = new NamedCollection<Legend>();
        public TitleCollection Titles { get; } = new TitleCollection();
        public ChartImageAlignmentStyle BackImageAlignment { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ChartArea : NamedElement
    {
        public ChartArea() { }
        public ChartArea(string name) { Name = name; }
        public AreaAlignmentOrientations AlignmentOrientation { get; set; }
        public Axis AxisX { get; } = new Axis();
        /// <summary>
        /// In this stub the call does nothing, unlike the real chart area, where it recomputes the
        /// axis scales from the current series data.
        /// </summary>
        public void RecalculateAxesScale() { }
    }

    public class Axis
    {
        public CustomLabelsCollection CustomLabels { get; } = new CustomLabelsCollection();
    }

    public class CustomLabel
    {
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
        public string Text { get; set; }
    }

    public class CustomLabelsCollection : Collection<CustomLabel>
    {
        public CustomLabel Add(double fromPosition, double toPosition, string text)
        {
            CustomLabel label = new CustomLabel { FromPosition = fromPosition, ToPosition = toPosition, Text = text };
            Add(label);
            return label;
        }
    }

    public class Legend : NamedElement
    {
    }

    public class Title
    {
        public string Text { get; set; }
    }

    public class TitleCollection : Collection<Title>
    {
        public Title Add(string text)
        {
            Title title = new Title { Text = text };
            Add(title);
            return title;
        }
    }

    public class Series : NamedElement
    {
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public ChartValueType XValueType { get; set; }
        public bool IsXValueIndexed { get; set; }
        public bool IsValueShownAsLabel { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public string AxisLabel { get; set; }
    }

    /// <summary>The points of a series; a text X value becomes the point's axis label with X 0, as the real chart does.</summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        public int AddY(params object[] yValue) { return AddXY(0.0, yValue); }
        public int AddXY(object xValue, params object[] yValue)
        {
            DataPoint point = new DataPoint { YValues = Array.ConvertAll(yValue, y => y == null || y is DBNull ? 0 : Convert.ToDouble(y)) };
            if (xValue is string) point.AxisLabel = (string)xValue; else point.XValue = Convert.ToDouble(xValue);
            Add(point);
            return Count - 1;
        }
    }
}

namespace System.Windows.Forms.DataVisualization.Charting.Utilities
{
    /// <summary>The namespace a part imports; nothing of it is called.</summary>
    public static class CustomPropertyName { }
}
