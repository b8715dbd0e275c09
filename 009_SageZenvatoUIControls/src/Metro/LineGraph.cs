using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Controls.Metro
{
    /// <summary>
    /// This control is used to chart data over a long time period.
    /// </summary>
    public class LineGraph : Chart
    {
        /// <summary>  
        /// These are the names of the columns of data used for this chart.
        /// </summary>
        public const string DATE_COLUMN = "Date";
        /// <summary>
        /// These are the data table's column names. The series use the localized strings below
        /// instead, so lookups must not mix the two sets of names.
        /// </summary>
        public const string TOTAL_REVENUE_COLUMN = "TotalRevenue";
        public const string COST_OF_SALES_COLUMN = "CostOfSales";
        public const string GROSS_PROFIT_COLUMN = "GrossProfit";
        public const string EXPENSES_COLUMN = "Expenses";
        public const string NET_INCOME_COLUMN = "NetIncome";
        /// <summary>  
        /// This is the series string for revenue series data set.
        /// </summary>
        public static readonly string REVENUE_STRING = ResourceManager.Instance.GetString("Dashboard.CostSalesTrend.Revenue");
        /// <summary>  
        /// This is the series string for total series data set.
        /// </summary>
        public static readonly string TOTAL_REVENUE_STRING = ResourceManager.Instance.GetString("Dashboard.RevenueYTD.TotalRevenue");
        /// <summary>  
        /// This is the series string for cost of sales series data set.
        /// </summary>
        public static readonly string COST_OF_SALES_STRING = ResourceManager.Instance.GetString("Dashboard.CostSalesTrend.CostOfSales");
        /// <summary>  
        /// This is the series string for gross profit series data set.
        /// </summary>
        public static readonly string GROSS_PROFIT_STRING = ResourceManager.Instance.GetString("Dashboard.CostSalesTrend.GrossProfit");
        /// <summary>  
        /// This is the series string for expenses series data set.
        /// </summary>
        public static readonly string EXPENSES_STRING = ResourceManager.Instance.GetString("Dashboard.RevenueYTD.Expenses");
        /// <summary>  
        /// This is the series string for net income series data set.
        /// </summary>
        public static readonly string NET_INCOME_STRING = ResourceManager.Instance.GetString("Dashboard.RevenueYTD.NetIncome");

        /// <summary>  
        /// This is the name of the chart area used for this line graph.
        /// </summary>
        public const string CHART_AREA = "ChartArea1";

        /// <summary>
        /// This is what the x axis labels should be turned to.
        /// </summary>
        public const int LABEL_ANGLE = -45;

        /// <summary>
        /// Initializes a new instance of the <see cref="LineGraph"/> class which creates the visual representation.
        /// </summary>
        /// <param name="isCostTrendModule">if set to <c>true</c> [is cost trend module].</param>
        public LineGraph(bool isCostTrendModule)
        {
            // The area must exist before the ChartAreas[CHART_AREA] lookups below.
            this.ChartAreas.Add(CHART_AREA);
            if (isCostTrendModule)
            {
                // Series are keyed by their localized display text, and the two modes use
                // different keys for the first line. If two resource strings resolved to the same
                // text, the second Add would fail on a duplicate name.
                this.Series.Add(REVENUE_STRING);
                this.Series[REVENUE_STRING].ChartType = SeriesChartType.Line;
            }
            else
            {
                this.Series.Add(TOTAL_REVENUE_STRING);
                this.Series[TOTAL_REVENUE_STRING].ChartType = SeriesChartType.Line;
            }
            // The Add order sets the series order: revenue, cost of sales and gross profit, then
            // expenses and net income.
            this.Series.Add(COST_OF_SALES_STRING);
            this.Series[COST_OF_SALES_STRING].ChartType = SeriesChartType.Line;
            this.Series.Add(GROSS_PROFIT_STRING);
            this.Series[GROSS_PROFIT_STRING].ChartType = SeriesChartType.Line;
            // This condition must match the one on the styling block below. A series that was not
            // added here makes the Series[name] lookup there throw.
            if (!isCostTrendModule)
            {
                this.Series.Add(EXPENSES_STRING);
                this.Series[EXPENSES_STRING].ChartType = SeriesChartType.Line;
                this.Series.Add(NET_INCOME_STRING);
                this.Series[NET_INCOME_STRING].ChartType = SeriesChartType.Line;
            }

            if (isCostTrendModule)
            {
                this.Series[REVENUE_STRING].MarkerStyle = MarkerStyle.Diamond;
                this.Series[REVENUE_STRING].MarkerColor = MetroResources.REVENUE_COLOR;
                this.Series[REVENUE_STRING].Color = MetroResources.REVENUE_COLOR;
            }
            else
            {
                this.Series[TOTAL_REVENUE_STRING].MarkerStyle = MarkerStyle.Diamond;
                this.Series[TOTAL_REVENUE_STRING].MarkerColor = MetroResources.REVENUE_COLOR;
                this.Series[TOTAL_REVENUE_STRING].Color = MetroResources.REVENUE_COLOR;
            }
            this.Series[COST_OF_SALES_STRING].MarkerStyle = MarkerStyle.Square;
            this.Series[COST_OF_SALES_STRING].MarkerColor = MetroResources.COST_OF_SALES_COLOR;
            this.Series[COST_OF_SALES_STRING].Color = MetroResources.COST_OF_SALES_COLOR;
            this.Series[GROSS_PROFIT_STRING].MarkerStyle = MarkerStyle.Circle;
            this.Series[GROSS_PROFIT_STRING].MarkerColor = MetroResources.GROSS_PROFIT_COLOR;
            this.Series[GROSS_PROFIT_STRING].Color = MetroResources.GROSS_PROFIT_COLOR;

            if (!isCostTrendModule)
            {
                // Expenses shares the diamond marker with revenue, and net income shares the
                // circle with gross profit; only the colors tell them apart.
                this.Series[EXPENSES_STRING].MarkerStyle = MarkerStyle.Diamond;
                this.Series[EXPENSES_STRING].MarkerColor = MetroResources.EXPENSES_COLOR;
                this.Series[EXPENSES_STRING].Color = MetroResources.EXPENSES_COLOR;
                this.Series[NET_INCOME_STRING].MarkerStyle = MarkerStyle.Circle;
                this.Series[NET_INCOME_STRING].MarkerColor = MetroResources.NET_INCOME_COLOR;
                this.Series[NET_INCOME_STRING].Color = MetroResources.NET_INCOME_COLOR;
            }
            this.ChartAreas[CHART_AREA].AxisX.MajorTickMark.Enabled = false;
            this.ChartAreas[CHART_AREA].AxisX.MajorGrid.LineDashStyle = ChartDashStyle.DashDot;
            this.ChartAreas[CHART_AREA].AxisX.MajorGrid.LineColor = MetroResources.GREY_BACK_COLOR;
            this.ChartAreas[CHART_AREA].AxisY.MajorGrid.LineDashStyle = ChartDashStyle.DashDot;
            this.ChartAreas[CHART_AREA].AxisY.MajorGrid.LineColor = MetroResources.GREY_BACK_COLOR;
            // A width of 0 hides the Y axis line and leaves only the dashed grid.
            this.ChartAreas[CHART_AREA].AxisY.LineWidth = 0;
            this.ChartAreas[CHART_AREA].AxisY.MajorTickMark.Enabled = false;
            // A literal dollar sign precedes a whole-number pattern, so 1234.56 shows as "$1235"
            // and -50.4 as "-$50"; cents are never shown.
            this.ChartAreas[CHART_AREA].AxisY.LabelStyle.Format = "$0";
            this.ChartAreas[CHART_AREA].AxisY.LabelStyle.Font = MetroResources.MEDIUM_FONT;
            this.ChartAreas[CHART_AREA].AxisX.LabelStyle.Font = MetroResources.MEDIUM_FONT;
            // The labels on both axes reuse the revenue color.
            this.ChartAreas[CHART_AREA].AxisX.LabelStyle.ForeColor = MetroResources.REVENUE_COLOR;
            this.ChartAreas[CHART_AREA].AxisY.LabelStyle.ForeColor = MetroResources.REVENUE_COLOR;

            this.Refresh();
        }

        /// <summary>
        /// Creates an empty data table with the appropraite columns for the line graph.
        /// </summary>
        public static System.Data.DataTable CreateDataTable(bool isCostSalesTrendModule)
        {
            // Columns.Add with only a name creates string columns, so values are stored as text.
            // The revenue column is TOTAL_REVENUE_COLUMN in both modes, even though the chart
            // names that line differently per mode. The cost-of-sales trend table gets 4 columns
            // and the other gets 6.
            System.Data.DataTable dt = null;
            dt = new System.Data.DataTable("LineGraph");
            dt.Columns.Add(LineGraph.DATE_COLUMN);
            dt.Columns.Add(LineGraph.TOTAL_REVENUE_COLUMN);
            dt.Columns.Add(LineGraph.COST_OF_SALES_COLUMN);
            dt.Columns.Add(LineGraph.GROSS_PROFIT_COLUMN);
            if (!isCostSalesTrendModule)
            {
                dt.Columns.Add(LineGraph.EXPENSES_COLUMN);
                dt.Columns.Add(LineGraph.NET_INCOME_COLUMN);
            }

            return dt;
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // LineGraph
            // 
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
