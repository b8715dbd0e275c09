using System.Windows.Forms.DataVisualization.Charting;

namespace Sage.Zenvato.UI.Controls.Metro
{
    partial class MetroChart
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Chart m_chart;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            Series series1 = new Series();
            this.m_chart = new Chart();
            ((System.ComponentModel.ISupportInitialize)(this.m_chart)).BeginInit();
            this.SuspendLayout();
            // 
            // m_chart
            // 
            chartArea1.Name = "ChartArea1";
            this.m_chart.ChartAreas.Add(chartArea1);
            this.m_chart.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_chart.Location = new System.Drawing.Point(0, 0);
            this.m_chart.Name = "m_chart";
            this.m_chart.Palette = ChartColorPalette.Grayscale;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.Doughnut;
            series1.EmptyPointStyle.Color = System.Drawing.Color.LightGray;
            series1.EmptyPointStyle.MarkerBorderColor = System.Drawing.Color.LightGray;
            series1.Name = "Series1";
            this.m_chart.Series.Add(series1);
            this.m_chart.Size = new System.Drawing.Size(144, 121);
            this.m_chart.TabIndex = 0;
            this.m_chart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_chart_MouseDown);
            // 
            // MetroChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_chart);
            this.Name = "MetroChart";
            this.Size = new System.Drawing.Size(144, 121);
            ((System.ComponentModel.ISupportInitialize)(this.m_chart)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
