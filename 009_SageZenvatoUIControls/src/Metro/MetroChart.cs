using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data;
using System.Drawing;

namespace Sage.Zenvato.UI.Controls.Metro
{
    /// <summary>
    /// Represents a pie chart used in various places (Dashboard, CNHomePage
    /// </summary>
    public partial class MetroChart : UserControl
    {
        /// <summary>
        /// Initializes a new instance of MetroChart
        /// </summary>
        public MetroChart()
        {
            InitializeComponent();

            // Set various colors and such
            m_chart.BorderlineColor = MetroResources.GRAPH_BORDER_COLOR;
            m_chart.Cursor = Cursors.Hand;

            return;
        }

        /// <summary>
        /// Gets or sets the data source for this pie chart
        /// </summary>
        public DataTable DataSource
		{
			get
			{
                return (DataTable)m_chart.DataSource;
			}
			set
			{
                m_chart.DataSource = value;
                OnDataSourceChanged();
			}
		}

        /// <summary>
        /// Gets or sets whether this pie chart should respond to clicks
        /// </summary>
        public bool CanDrillDown
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the colors to use for the chart
        /// </summary>
        public Color[] ChartColors
        {
            get;
            set;
        }
        
        /// <summary>
        /// Used to respond to data source changes
        /// </summary>
        private void OnDataSourceChanged()
        {
            // Set the radius and necessary
            m_chart.Series[0]["DoughnutRadius"] = "37";
            // Binding reads the "Amount" column of each row as a slice value, so the table must
            // have a column with that name or DataBind fails.
            m_chart.Series["Series1"].YValueMembers = "Amount";

            // Then bind the chart with settings
            m_chart.DataBind();

            // Check whether we have any data (positive)
            if (DataSource == null || 
                m_chart.Series[0].Points == null || 
                m_chart.Series[0].Points.Count == 0 ||
                Convert.ToDecimal(m_chart.Series[0].Points.FindMaxByValue().YValues.GetValue(0)) == 0)
            {
                // If it wasn't found, just clear the stack and add a grey fake data point
                m_chart.Series[0].Points.Clear();
                // A single slice of 1 fills the whole ring, so an empty or all-zero table still
                // draws a full grey doughnut instead of a blank area.
                m_chart.Series[0].Points.Add(1);
                m_chart.Series[0].Points[0].Color = MetroResources.GREY_BACK_COLOR;
            }
            else
            {
                // Change the color if they passed us in a color list
                if (ChartColors != null)
                {
                    // Colours are applied by row order; extra colours are ignored, and slices
                    // beyond the list keep the grayscale palette colour.
                    for (int i = 0; i < m_chart.Series[0].Points.Count && i < ChartColors.Length; i++)
                    {
                        m_chart.Series[0].Points[i].Color = ChartColors[i];
                    }
                }
            }
        }
		
        /// <summary>
        /// Invoked once the internal chart is clicked
        /// </summary>
        /// <param name="agingCategory">The clicked aging category (0 - current, 1 - 30 days, etc)</param>
        protected virtual void OnChartClick(int agingCategory)
        {
            // Invoke the chart click event.
            EventHandler<int> handler = ChartClick;
            if (handler != null)
            {
                // The handler is copied first so an unsubscribe on another thread cannot null it
                // between the check and the call.
                handler(this, agingCategory);
            }
            return;
        }

        /// <summary>
        /// Prints the chart's current state to a graphics device
        /// </summary>
        /// <param name="g">The graphics context to which to print</param>
        /// <param name="position">The position in which to print to the context</param>
        public void Print(Graphics g, Rectangle position)
        {
            // Draws the chart at its current state into the given rectangle, so it can be sent to
            // a print page or any other Graphics.
            m_chart.Printing.PrintPaint(g, position);
            return;
        }

        /// <summary>
        /// The event raised when the chart is clicked
        /// </summary>
        public event EventHandler<int> ChartClick;

        private void m_chart_MouseDown(object sender, MouseEventArgs e)
        {
            // Don't continue without a valid index
            int index = m_chart.HitTest(e.X, e.Y).PointIndex;
            // HitTest returns a negative index when the click misses every slice, such as the hole
            // or the background.
            if (index < 0 || !CanDrillDown)
            {
                return;
            }
            // The index is the row position in the bound table; the placeholder slice also reports
            // 0.
            OnChartClick(index);            
            return;
        }

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
