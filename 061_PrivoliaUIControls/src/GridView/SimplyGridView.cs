/*
 * Extends the standard grid with totals boxes under columns, an add button over the first boolean
 * column, custom header and empty-row painting, tab navigation that skips read-only cells, row and
 * cell validation hooks, moving bound items between grids, and printing. The field m_startPoint is
 * the x offset of the first column. It changes with horizontal scrolling and column resizing, and
 * it drives totals layout, add-button placement, separator painting and mouse hit geometry.
 * PaintBackground records the grid width on its first call, and ColumnWidthChanged depends on that
 * width when it keeps the last column flush with the right edge. Every event handler is wired in
 * the constructor, and most data operations assume DataSource is an IList.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Privolia.UI.Controls.GridView
{
  public class SimplyGridView : DataGridView, IStatusString, ICutCopyPasteControl
  {
    #region [---Startpoints---]

    /// <summary>
    /// X position of the first column's left edge, in grid coordinates: 1 when unscrolled, 1 minus
    /// the scroll value after a horizontal scroll. LastColumnRightBorderPos, ReCalculateTotalField,
    /// PaintColumnSeparators and GetColumnStartX all start their sums here.
    /// </summary>
    private int m_startPoint = 1;
    /// <summary>
    /// Grid width captured by PaintBackground; -1 means no background has been painted yet, which
    /// is when the first SetRightOnEdge call is made.
    /// </summary>
    private int m_gridRightEdge = -1;
    /// <summary>
    /// Last column's right border as of the most recent SetRightOnEdge; ColumnWidthChanged compares
    /// it with the grid edge to tell whether the columns were flush with the right edge before the
    /// resize.
    /// </summary>
    private int m_previousRightEdge = 0;
    /// <summary>
    /// Label placed under the first visible column that has no totals box; ReCalculateTotalField
    /// hides it when that column is narrower than the label.
    /// </summary>
    private Control m_totalLable;
    private Control m_addBtn = null;
    /// <summary>
    /// Column and row indices from the last left-button press; -1 when the press was outside cells,
    /// such as on a header.
    /// </summary>
    private int m_xCoord;
    private int m_yCoord;
    private bool m_totalLableAlignLeft = true;
    private bool m_paintEmptyRows = false;


    public int XCoord {
        get { return m_xCoord; }
        set { m_xCoord = value; } }
    public int YCoord {
        get { return m_yCoord; }
        set { m_yCoord = value; } }

    public Control TotalLable {
        get { return m_totalLable; }
        set { m_totalLable = value; } }

    public Control AddBtn {
        get { return m_addBtn; }
        // Detaching before attaching means assigning the same control twice leaves exactly one
        // Click subscription, so one click toggles the boolean header once.
        set {
            m_addBtn = value;
            if (m_addBtn != null) {
                m_addBtn.Click -= AddBtn_Click;
                m_addBtn.Click += AddBtn_Click; } } }

    public bool TotalLableAlignLeft {
        get { return m_totalLableAlignLeft; }
        set { m_totalLableAlignLeft = value; } }

    public bool PaintEmptyRows {
        get { return m_paintEmptyRows; }
        set { m_paintEmptyRows = value; } }

    /// <summary>
    /// Setting the offset also refreshes the recorded right edge, so later width-change checks
    /// compare against the new position.
    /// </summary>
    protected int StartPoint {
        get { return m_startPoint; }
        set {
            m_startPoint = value;
            SetRightOnEdge(); } }

    protected bool MouseDownInCell {
        get { return m_mouseDownInCell; } }

    /// <summary>
    /// Raised at the end of every ReCalculateTotalField, after all boxes and the label have been
    /// moved.
    /// </summary>
    public event SimplyEventHandler TotalLabelRecalculated = null;

    #endregion

    #region [---Totals and painting---]

    /// <summary>
    /// Ignores the suggested input style: every header cell gets only right and bottom single
    /// borders, so neighbouring headers share one divider and no double line appears at left or
    /// top.
    /// </summary>
    public override DataGridViewAdvancedBorderStyle AdjustColumnHeaderBorderStyle(
      DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStyleInput,
      DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStylePlaceholder,
      bool isFirstDisplayedColumn, bool isLastVisibleColumn) {
      dataGridViewAdvancedBorderStylePlaceholder.Left   = DataGridViewAdvancedCellBorderStyle.None;
      dataGridViewAdvancedBorderStylePlaceholder.Bottom = DataGridViewAdvancedCellBorderStyle.Single;
      dataGridViewAdvancedBorderStylePlaceholder.Right  = DataGridViewAdvancedCellBorderStyle.Single;
      dataGridViewAdvancedBorderStylePlaceholder.Top    = DataGridViewAdvancedCellBorderStyle.None;
      return dataGridViewAdvancedBorderStylePlaceholder;
    }

    /// <summary>
    /// Sum of visible column widths; 0 when there are no columns or all are hidden.
    /// </summary>
    public int TotalColumnWidth() {
      int width = 0;
      foreach (DataGridViewColumn col in Columns) {
        if (col.Visible)
          width += col.Width;
      }
      return width;
    }

    /// <summary>
    /// Subtracts the horizontal scroll bar only while it is visible, because
    /// HorizontalScrollBarHeight returns 0 otherwise.
    /// </summary>
    public int GetGridBottom() {
      int bottom = this.Bottom;
      bottom -= HorizontalScrollBarHeight;
      return bottom;
    }

    public int GetGridRight() {
      int right = this.Right;
      right -= VerticalScrollBarWidth;
      return right;
    }

    /// <summary>
    /// Walks columns in display order, accumulating startX/endX from m_startPoint, so the scroll
    /// offset moves every box. Boxes sit 8 pixels below the grid, in the parent's coordinates.
    /// Example: m_startPoint 1 and visible widths 100 and 80 give spans 1–101 and 101–181.
    /// </summary>
    public void ReCalculateTotalField() {
      bool firstColumnWithoutTotal = true;
      int startX = m_startPoint;
      int endX = m_startPoint;
      int totalY = this.Location.Y + this.Height + 8;

      for (int i = 0; i < Columns.Count; i++) {
        DataGridViewColumn col = GetColumnByDisplayIndex(i);
        // startX is taken before the visibility check, so a hidden column contributes no width and
        // the next visible column starts where the previous one ended.
        startX = endX;
        if (!col.Visible) continue;

        endX += col.Width;
        TextColumn textCol = col as TextColumn;
        ImageLinkColumn imageLinkCol = col as ImageLinkColumn;
        // A DecimalColumn always counts as having a total; text and image-link columns count only
        // when they carry a TotalBox.
        bool hasNoTotal = !(col is DecimalColumn)
          && (textCol == null || textCol.TotalBox == null)
          && (imageLinkCol == null || imageLinkCol.TotalBox == null);

        if (hasNoTotal) {
          // Only the first column without a total hosts the label; later ones are passed over.
          if (firstColumnWithoutTotal) {
            firstColumnWithoutTotal = false;
            if (TotalLable != null) {
              // Example: a 60-pixel column and an 80-pixel label hide the label rather than let it
              // spill into the next column.
              if (col.Width < TotalLable.Width)
                TotalLable.Visible = false;
              else {
                TotalLable.Visible = true;
                // Right alignment places the label's right edge on the column's right edge: startX
                // + width - label width.
                if (TotalLableAlignLeft)
                  TotalLable.Location = new Point(this.Location.X + startX, totalY);
                else
                  TotalLable.Location = new Point(this.Location.X + startX + col.Width - TotalLable.Width, totalY);
              }
            }
          }
        }
        else if ((textCol != null && textCol.TotalBox == null) || (imageLinkCol != null && imageLinkCol.TotalBox == null)) {
          continue;
        }
        else if (textCol != null) {
          // Outside this span test the box of a non-frozen column is hidden, while a frozen
          // column's box keeps its current visibility.
          if (startX <= this.Location.X + this.Width && endX >= this.Location.X) {
            textCol.TotalBox.Visible = true;
            LocateColumnTotalBox(textCol, textCol.TotalBox, startX, endX, totalY);
            // The backup box is kept hidden but moved to the same place, so
            // SetTotalFieldVisibilityOnVerticalResize can swap it in without relayout.
            if (textCol.TotalBoxBackUp != null) {
              textCol.TotalBoxBackUp.Visible = false;
              LocateColumnTotalBox(textCol, textCol.TotalBoxBackUp, startX, endX, totalY);
            }
          }
          else if (!textCol.Frozen)
            textCol.TotalBox.Visible = false;
        }
        else if (imageLinkCol != null) {
          if (startX <= this.Location.X + this.Width && endX >= this.Location.X) {
            imageLinkCol.TotalBox.Visible = true;
            LocateColumnTotalBox(imageLinkCol, imageLinkCol.TotalBox, startX, endX, totalY);
            if (imageLinkCol.TotalBoxBackUp != null) {
              imageLinkCol.TotalBoxBackUp.Visible = false;
              LocateColumnTotalBox(imageLinkCol, imageLinkCol.TotalBoxBackUp, startX, endX, totalY);
            }
          }
          else if (!imageLinkCol.Frozen)
            imageLinkCol.TotalBox.Visible = false;
        }
      }

      if (TotalLabelRecalculated != null)
        TotalLabelRecalculated();
    }

    /// <summary>
    /// Resets every DecimalColumn that has a totals box except columnToSkip; passing null resets
    /// them all.
    /// </summary>
    public void ResetDecimalColumnTotals(DataGridViewColumn columnToSkip) {
      foreach (DataGridViewColumn col in Columns) {
        if (col == columnToSkip) continue;
        DecimalColumn decimalCol = col as DecimalColumn;
        if (decimalCol == null || decimalCol.TotalBox == null) continue;
        decimalCol.ResetTotal();
      }
    }

    /// <summary>
    /// Moves the add button over the header of the first BooleanColumn in display order, inset one
    /// pixel. The widths of the columns before it are summed from Location.X and then shifted by
    /// StartPoint. With no BooleanColumn the button stays where it is.
    /// </summary>
    public void RepositionAddBtn() {
      int x = this.Location.X;
      if (AddBtn == null) return;

      for (int i = 0; i < Columns.Count; i++) {
        DataGridViewColumn col = GetColumnByDisplayIndex(i);
        if (!(col is BooleanColumn))
          x += col.Width;
        else {
          AddBtn.Location = new Point(x + StartPoint + 1, this.Location.Y + 1);
          AddBtn.Size = new Size(col.Width - 1, AddBtn.Height);
          AddBtn.Invalidate();
          break;
        }
      }
    }

    /// <summary>
    /// Base painting runs first, and each overlay is drawn on top of it: the filler rows, then
    /// separators and the header underline when cell borders are off, then the outer lines
    /// repainted in the background colour.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);
      if (PaintEmptyRows)
        PaintEmptyRowArea(e);
      if (!ShowCellBorders) {
        // PaintColumnSeparators returns the right edge of the last visible column, so the header
        // underline stops where the columns end.
        int right = PaintColumnSeparators(e.Graphics, 0, this.Height);
        e.Graphics.DrawLine(Pens.Black, 0, ColumnHeadersHeight, right, ColumnHeadersHeight);
      }
      if (ShowInnerVerticalGridLines)
        RemoveOuterVerticalLines(e.Graphics);
    }

    /// <summary>
    /// When the columns end before the grid edge, the leftover strip is filled with the control
    /// colour and gridBounds/clipBounds are narrowed, so base painting covers only the columns.
    /// Example: width 500, last edge 321, fill 179 pixels from x=321.
    /// </summary>
    protected override void PaintBackground(Graphics graphics, Rectangle clipBounds, Rectangle gridBounds) {
      if (m_gridRightEdge == -1) {
        m_gridRightEdge = gridBounds.Width;
        SetRightOnEdge();
      }
      else if (m_gridRightEdge != gridBounds.Width)
        m_gridRightEdge = gridBounds.Width;

      int lastRight = LastColumnRightBorderPos();
      if (lastRight <= GridRightEdge()) {
        graphics.FillRectangle(SystemBrushes.Control, lastRight, gridBounds.Y, this.Size.Width - lastRight, gridBounds.Height);
        gridBounds.Width = lastRight;
        // Trims the clip so it does not reach past the narrowed grid width handed to the base
        // call.
        if (clipBounds.X + clipBounds.Width > gridBounds.Width)
          clipBounds.Width = gridBounds.Width - clipBounds.X;
      }
      base.PaintBackground(graphics, clipBounds, gridBounds);
    }

    /// <summary>
    /// Builds one even and one odd template row as bitmaps, then tiles them from just below the
    /// last real row down to the control's bottom, so the grid looks filled with empty rows that
    /// keep the column colours and borders.
    /// </summary>
    private void PaintEmptyRowArea(PaintEventArgs e) {
      // Two pixels are allowed for any non-None border style.
      int border = BorderStyle == System.Windows.Forms.BorderStyle.None ? 0 : 2;
      // Row headers add their width minus one; the horizontal scroll offset shifts the whole
      // template left with the real columns.
      int rowStartX = (RowHeadersVisible ? RowHeadersWidth - 1 : 0) - HorizontalScrollingOffset;
      int rowHeight = RowTemplate.Height;
      int headerHeight = ColumnHeadersVisible ? ColumnHeadersHeight : 0;
      // Assumes every row has the template height; wrapped columns replace this with the measured
      // heights below.
      int emptyTop = headerHeight + border + 1 + rowHeight * RowCount;
      bool hasWrappedColumns = false;
      int rowWidth = rowStartX + 1;

      foreach (DataGridViewColumn col in Columns) {
        if (col.Visible) {
          rowWidth += col.Width;
          if (col.CellTemplate.Style.WrapMode == DataGridViewTriState.True)
            hasWrappedColumns = true;
        }
      }

      // wrapped rows may be taller than the template, so measure the displayed rows
      if (hasWrappedColumns) {
        int rowsHeight = 0;
        for (int row = Rows.GetFirstRow(DataGridViewElementStates.Displayed);
             row != -1 && Rows[row] != null;
             row = Rows.GetNextRow(row, DataGridViewElementStates.Displayed))
          rowsHeight += Rows[row].Height;
        emptyTop = headerHeight + border + 1 + rowsHeight;
      }

      // The row outline is drawn only for border styles that include horizontal lines.
      Pen gridPen = new Pen(GridColor, 1f);
      Bitmap evenRow = new Bitmap(rowWidth, rowHeight);
      Graphics evenGraphics = Graphics.FromImage(evenRow);
      if (CellBorderStyle != DataGridViewCellBorderStyle.None
        && CellBorderStyle != DataGridViewCellBorderStyle.RaisedVertical
        && CellBorderStyle != DataGridViewCellBorderStyle.SingleVertical
        && CellBorderStyle != DataGridViewCellBorderStyle.SunkenVertical) {
        Rectangle rowRect = new Rectangle(border, border, rowWidth - border, rowHeight);
        evenGraphics.DrawRectangle(gridPen, rowRect);
      }

      // Cloned after the outline is drawn, so both parities carry the same border.
      Bitmap oddRow = (Bitmap)evenRow.Clone();
      Graphics oddGraphics = Graphics.FromImage(oddRow);
      int x = rowStartX;
      Brush evenBrush = new SolidBrush(DefaultCellStyle.BackColor);
      // Without an alternating colour the odd rows use the normal back colour, so all filler rows
      // look alike.
      Brush oddBrush = new SolidBrush(AlternatingRowsDefaultCellStyle.BackColor == Color.Empty
        ? DefaultCellStyle.BackColor : AlternatingRowsDefaultCellStyle.BackColor);

      for (DataGridViewColumn col = Columns.GetFirstColumn(DataGridViewElementStates.Visible);
           col != null;
           col = Columns.GetNextColumn(col, DataGridViewElementStates.Visible, DataGridViewElementStates.None)) {
        int width = col.Width;
        // A column with its own back colour paints both parities in that colour; other columns
        // alternate.
        if (col.DefaultCellStyle.BackColor == Color.Empty || col.DefaultCellStyle.BackColor == DefaultCellStyle.BackColor) {
          evenGraphics.FillRectangle(evenBrush, x, 0, width, rowHeight);
          oddGraphics.FillRectangle(oddBrush, x, 0, width, rowHeight);
        }
        else {
          Brush colBrush = new SolidBrush(col.DefaultCellStyle.BackColor);
          evenGraphics.FillRectangle(colBrush, x, 0, width, rowHeight);
          oddGraphics.FillRectangle(colBrush, x, 0, width, rowHeight);
          colBrush.Dispose();
        }
        // Vertical separators only for border styles that include vertical lines.
        if (CellBorderStyle != DataGridViewCellBorderStyle.None
          && CellBorderStyle != DataGridViewCellBorderStyle.RaisedHorizontal
          && CellBorderStyle != DataGridViewCellBorderStyle.SingleHorizontal
          && CellBorderStyle != DataGridViewCellBorderStyle.SunkenHorizontal) {
          evenGraphics.DrawLine(gridPen, x, 0, x, rowHeight);
          oddGraphics.DrawLine(gridPen, x, 0, x, rowHeight);
        }
        x += width;
      }
      // Closing line on the right edge of the last visible column.
      evenGraphics.DrawLine(gridPen, x, 0, x, rowHeight);
      oddGraphics.DrawLine(gridPen, x, 0, x, rowHeight);

      x = border;
      // Example: Height 300, emptyTop 121, row 18 gives 9 full rows. The loop draws indices 0–9,
      // and the last one is clipped to 179 % 18 - 1 = 16 pixels.
      int emptyRows = (this.Height - emptyTop) / rowHeight;
      for (int i = 0; i <= emptyRows; i++) {
        int rowNumber = RowCount + i;
        // Parity continues from the real rows (RowCount + i), so the filler keeps the same
        // alternation as the data above it.
        bool isEven = rowNumber % 2 == 0;
        // Shifted up one pixel so each tile overlaps the line above it.
        int y = emptyTop + i * rowHeight - 1;
        int height = isEven ? evenRow.Height : oddRow.Height;
        if (i == emptyRows)
          height = (this.Height - emptyTop) % rowHeight - 1;
        if (isEven)
          e.Graphics.DrawImage(evenRow, x, y, evenRow.Width, height);
        else
          e.Graphics.DrawImage(oddRow, x, y, oddRow.Width, height);
      }

      // Every GDI object created here is owned by this method and released before it returns.
      oddBrush.Dispose();
      evenBrush.Dispose();
      gridPen.Dispose();
      evenGraphics.Dispose();
      oddGraphics.Dispose();
      evenRow.Dispose();
      oddRow.Dispose();
    }

    /// <summary>
    /// Records the current last-column edge as the baseline for the next width-change comparison.
    /// </summary>
    private void SetRightOnEdge() {
      m_previousRightEdge = LastColumnRightBorderPos();
    }

    private int GridRightEdge() {
      return m_gridRightEdge;
    }

    /// <summary>
    /// True when the last column's right border sits exactly on the width recorded by
    /// PaintBackground.
    /// </summary>
    private bool IsRightOnEdge() {
      return LastColumnRightBorderPos() == GridRightEdge();
    }

    /// <summary>
    /// Example: m_startPoint 1, visible widths 100 and 80, no row headers gives 181; with a scroll
    /// offset of 40 (m_startPoint -39) it gives 141.
    /// </summary>
    private int LastColumnRightBorderPos() {
      int pos = m_startPoint + TotalColumnWidth();
      if (RowHeadersVisible)
        pos += RowHeadersWidth;
      return pos;
    }

    /// <summary>
    /// Passes the click to the header of the first BooleanColumn in collection order, with a null
    /// argument, as if its header had been clicked.
    /// </summary>
    private void AddBtn_Click(object sender, EventArgs e) {
      for (int i = 0; i < Columns.Count; i++) {
        BooleanColumn boolCol = Columns[i] as BooleanColumn;
        if (boolCol != null) {
          boolCol.BooleanColumnHeaderInfo.ClickColumnHeader(null);
          return;
        }
      }
    }

    /// <summary>
    /// Linear scan. Callers loop 0..Count-1 and rely on display indices being contiguous; an index
    /// with no column throws IndexOutOfRangeException.
    /// </summary>
    protected DataGridViewColumn GetColumnByDisplayIndex(int index) {
      foreach (DataGridViewColumn col in Columns) {
        if (col.DisplayIndex == index)
          return col;
      }
      throw new IndexOutOfRangeException("Index of the column required is out of range.");
    }

    protected DataGridViewColumn GetColumnByIndex(int index) {
      foreach (DataGridViewColumn col in Columns) {
        if (col.Index == index)
          return col;
      }
      throw new IndexOutOfRangeException("Index of the column required is out of range.");
    }

    /// <summary>
    /// Only TextColumns are searched, so a non-text column with a matching default index still
    /// throws.
    /// </summary>
    protected DataGridViewColumn GetColumnByDefaultDisplayIndex(int index) {
      foreach (DataGridViewColumn col in Columns) {
        TextColumn textCol = col as TextColumn;
        if (textCol != null && textCol.DefaultDisplayIndex == index)
          return textCol;
      }
      throw new IndexOutOfRangeException("Index of the column required is out of range.");
    }

    /// <summary>
    /// Left button only. Sets m_mouseDown, which MouseMove reads to suppress header hover effects
    /// during a drag or resize, and passes the press to the column's drill info when the press
    /// lands on a data cell.
    /// </summary>
    protected virtual void SimplyGridView_MouseDown(object sender, MouseEventArgs e) {
      if (e.Button != MouseButtons.Left) return;
      m_mouseDown = true;
      HitTestInfo info = HitTest(e.X, e.Y);
      XCoord = info.ColumnIndex;
      YCoord = info.RowIndex;
      if (info.ColumnIndex == -1 || info.RowIndex == -1) {
        m_mouseDownInCell = false;
      }
      else {
        m_mouseDownInCell = true;
        ISimplyGridColumn column = Columns[info.ColumnIndex] as ISimplyGridColumn;
        if (column != null && column.ColumnDrillInfo != null)
          column.ColumnDrillInfo.MouseDown();
      }
    }

    /// <summary>
    /// Redraws the row being left so row-dependent painting, such as current-row colouring, is
    /// refreshed.
    /// </summary>
    protected virtual void SimplyGridView_RowLeave(object sender, DataGridViewCellEventArgs e) {
      InvalidateRow(e.RowIndex);
    }

    protected virtual void SimplyGridView_RowEnter(object sender, DataGridViewCellEventArgs e) {
      InvalidateRow(e.RowIndex);
    }

    /// <summary>
    /// Empty overridable hooks, subscribed in the constructor, for subclasses that paint per row.
    /// </summary>
    protected virtual void SimplyGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e) {
    }

    protected virtual void SimplyGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e) {
    }

    /// <summary>
    /// Draws a black line at the right edge of each visible column in display order. A column whose
    /// edge lands two pixels inside the control width is skipped, leaving the border there. Returns
    /// the x after the last visible column.
    /// </summary>
    private int PaintColumnSeparators(Graphics g, int startY, int endY) {
      int x = m_startPoint;
      for (int i = 0; i < Columns.Count; i++) {
        DataGridViewColumn col = GetColumnByDisplayIndex(i);
        if (!col.Visible) continue;
        x += col.Width;
        if (x == this.Size.Width - 2) continue;
        g.DrawLine(Pens.Black, x, startY, x, endY);
      }
      return x;
    }

    /// <summary>
    /// Paints over the leftmost line and the line one pixel left of the last column's edge in the
    /// background colour. Example: header 20, rows 18, 5 displayed gives a bottom of 20 + 90 - 1 =
    /// 109, unless filler rows run to the full height.
    /// </summary>
    private void RemoveOuterVerticalLines(Graphics g) {
      int x = m_startPoint;
      for (int i = 0; i < Columns.Count; i++) {
        DataGridViewColumn col = GetColumnByDisplayIndex(i);
        if (col.Visible)
          x += col.Width;
      }
      using (Pen pen = new Pen(BackgroundColor)) {
        int bottom = PaintEmptyRows
          ? this.Height
          : Math.Min(ColumnHeadersHeight + RowTemplate.Height * DisplayedRowCount(true) - 1, this.Height);
        g.DrawLine(pen, 0, 0, 0, bottom);
        g.DrawLine(pen, x - 1, 0, x - 1, bottom);
      }
    }

    /// <summary>
    /// Vertical scrolling does not move columns, so only horizontal scrolls update the offset.
    /// Example: scroll value 40 sets m_startPoint to -39, then the edge baseline, totals and add
    /// button follow.
    /// </summary>
    private void SimplyGridView_Scroll(object sender, ScrollEventArgs e) {
      if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll) {
        m_startPoint = 1 - e.NewValue;
        SetRightOnEdge();
        ReCalculateTotalField();
        RepositionAddBtn();
      }
    }

    private void SimplyGridView_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e) {
      ReCalculateTotalField();
      RepositionAddBtn();
    }

    /// <summary>
    /// Keeps the column block aligned after a width change. The order of the three checks matters:
    /// reset when nothing overflows, hold flush right if it was flush, clamp to the edge if the
    /// grid shrank. Example: edge 500, start -39, total shrinks to 480: StartPoint += 500 + 39 -
    /// 480 = 59, giving 20 and a right edge of 500.
    /// </summary>
    protected virtual void SimplyGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e) {
      if (TotalColumnWidth() < GridRightEdge())
        StartPoint = 1;
      if (m_previousRightEdge == GridRightEdge()) {
        if (LastColumnRightBorderPos() < m_previousRightEdge)
          StartPoint += m_previousRightEdge - m_startPoint - TotalColumnWidth();
      }
      if (m_previousRightEdge > GridRightEdge()) {
        if (LastColumnRightBorderPos() < GridRightEdge())
          StartPoint = GridRightEdge() - TotalColumnWidth();
      }
      SetRightOnEdge();
      ReCalculateTotalField();
      RepositionAddBtn();
    }

    /// <summary>
    /// A release over the header row invalidates the whole grid so sort and hover images repaint.
    /// m_mouseDown is cleared before the early return, so hover effects resume even when the
    /// release lands outside cells.
    /// </summary>
    private void SimplyGridView_MouseUp(object sender, MouseEventArgs e) {
      if (e.Button != MouseButtons.Left) return;
      HitTestInfo info = HitTest(e.X, e.Y);
      if (info.RowIndex == -1)
        this.Invalidate();
      m_mouseDown = false;
      if (info.ColumnIndex == -1 || info.RowIndex == -1) return;
      ISimplyGridColumn column = Columns[info.ColumnIndex] as ISimplyGridColumn;
      if (column != null && column.ColumnDrillInfo != null)
        column.ColumnDrillInfo.MouseUp();
    }

    /// <summary>
    /// frozenRight sums the widths of visible frozen columns met in collection order before the
    /// column's own display index, starting at Location.X. A frozen column's box cannot start left
    /// of that point, and every box starts at or after the grid's left edge.
    /// </summary>
    private void LocateColumnTotalBox(DataGridViewColumn totalColumn, Control totalBox, int startX, int endX, int y) {
      if (totalBox == null) return;

      int frozenRight = this.Location.X;
      foreach (DataGridViewColumn col in Columns) {
        if (!col.Visible || !col.Frozen) continue;
        if (col.DisplayIndex == totalColumn.DisplayIndex) break;
        frozenRight += col.Width;
      }

      Point location = new Point(Math.Max(this.Location.X, this.Location.X + startX), y);
      if (totalColumn.Frozen && location.X < frozenRight)
        totalBox.Location = new Point(frozenRight, y);
      else
        totalBox.Location = location;

      // Width rules in order: frozen columns keep full width; a column scrolled off the left keeps
      // its visible remainder (width 100, startX -30 gives 70) unless frozen columns cover it; a
      // column past the right edge is cut at the grid width; a column partly under frozen columns
      // starts at frozenRight.
      if (totalColumn.Frozen)
        totalBox.Width = totalColumn.Width;
      else if (startX < 0)
        totalBox.Width = frozenRight == this.Location.X ? totalColumn.Width + startX : 0;
      else if (endX > this.Width)
        totalBox.Width = this.Width - startX;
      else if (startX + totalColumn.Width < frozenRight)
        totalBox.Width = endX - frozenRight;
      else
        totalBox.Width = totalColumn.Width;
    }

    /// <summary>
    /// Called when a resize leaves the width unchanged: every text column with a backup box shows
    /// the backup and hides the main box, both already placed by ReCalculateTotalField.
    /// </summary>
    private void SetTotalFieldVisibilityOnVerticalResize() {
      for (int i = 0; i < Columns.Count; i++) {
        TextColumn textCol = GetColumnByDisplayIndex(i) as TextColumn;
        if (textCol == null || textCol.TotalBox == null) continue;
        if (textCol.TotalBoxBackUp != null) {
          textCol.TotalBox.Visible = false;
          textCol.TotalBoxBackUp.Visible = true;
        }
      }
    }

    #endregion

    public SimplyGridView(): base() {
      DoubleBuffered = true;
      this.EnableHeadersVisualStyles   = false;
      this.AllowUserToOrderColumns     = true;
      this.BorderStyle                 = System.Windows.Forms.BorderStyle.FixedSingle;
      this.GridColor                   = System.Drawing.SystemColors.Window;
      this.AutoGenerateColumns         = false;
      this.RowHeadersVisible           = false;
      this.RowTemplate.Height          = 18;
      this.AllowUserToResizeRows       = false;
      this.EditMode                    = DataGridViewEditMode.EditOnEnter;
      // Selection colours equal the normal colours, so selected cells look unselected until
      // SetSelectionMode or a format method changes them.
      this.DefaultCellStyle.SelectionBackColor 
                                       = this.DefaultCellStyle.BackColor;
      this.DefaultCellStyle.SelectionForeColor
                                       = this.DefaultCellStyle.ForeColor;
      this.BackgroundColor             = System.Drawing.SystemColors.Window;
      this.CellBorderStyle             = DataGridViewCellBorderStyle.SingleVertical;
      this.ColumnHeadersBorderStyle    = DataGridViewHeaderBorderStyle.Single;
      this.ColumnHeadersDefaultCellStyle.BackColor
                                       = System.Drawing.Color.FromArgb(250, 245, 229);
      // Header_Height is 20 pixels; NumberHeaderLines returns to this value for one line.
      this.ColumnHeadersHeight         = Header_Height;
      this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this.RowsDefaultCellStyle.Alignment  = DataGridViewContentAlignment.MiddleLeft;
      this.Scroll += SimplyGridView_Scroll;
      this.MouseClick += SimplyGridView_MouseClick;
      this.MouseMove += SimplyGridView_MouseMove;
      this.MouseDoubleClick += SimplyGridView_MouseDoubleClick;
      this.MouseDown += SimplyGridView_MouseDown;
      this.MouseUp += SimplyGridView_MouseUp;
      this.MouseLeave += SimplyGridView_MouseLeave;

      this.ColumnWidthChanged  += SimplyGridView_ColumnWidthChanged;
      this.ColumnDisplayIndexChanged += SimplyGridView_ColumnDisplayIndexChanged;
      this.RowPrePaint         += SimplyGridView_RowPrePaint;
      this.RowPostPaint        += SimplyGridView_RowPostPaint;
      this.CellPainting        += SimplyGridView_CellPainting;

      this.Resize  += SimplyGridView_Resize;
      this.CellFormatting 
                               += SimplyGridView_CellFormatting;

      this.CellValidated       += SimplyGridView_CellValidated;
      this.CellValidating      += SimplyGridView_CellValidating;
      this.CellBeginEdit       += SimplyGridView_CellBeginEdit;
      this.EditingControlShowing
                               += SimplyGridView_EditingControlShowing;
      this.RowLeave            += SimplyGridView_RowLeave;
      this.RowEnter            += SimplyGridView_RowEnter;
      this.RowValidating       += SimplyGridView_RowValidating;
      this.VerticalScrollBar.VisibleChanged 
                               += VerticalScrollBar_VisibleChanged;
      this.GotFocus            += SimplyGridView_GotFocus;
      this.CellContentClick    += SimplyGridView_CellContentClick;

      if (!DesignMode) {
        // The hover bitmaps start as the same files as the normal arrows; UseSolidSortImages loads
        // distinct hover variants.
        m_asc = Sage50UIControlSupport.GetBitmapByFileName("HWSortup.bmp");
        m_asc.MakeTransparent(Color.Magenta);

        m_dsc = Sage50UIControlSupport.GetBitmapByFileName("HWSortdown.bmp");
        m_dsc.MakeTransparent(Color.Magenta);

        m_ascHover = Sage50UIControlSupport.GetBitmapByFileName("HWSortup.bmp");
        m_ascHover.MakeTransparent(Color.Magenta);

        m_dscHover = Sage50UIControlSupport.GetBitmapByFileName("HWSortdown.bmp");
        m_dscHover.MakeTransparent(Color.Magenta);
      }
    }

    /// <summary>
    /// Raises the owning SimplyLinkColumn's CellClicked with the row's bound item and the cell
    /// value, only for link cells in bound rows with a subscriber. Any exception from the handler
    /// is swallowed.
    /// </summary>
    private void SimplyGridView_CellContentClick(object sender, DataGridViewCellEventArgs e) {
      try {
        // Handle link cell clicks
        if (e.ColumnIndex < 0 || e.RowIndex < 0) return;

        System.Windows.Forms.DataGridViewCell cell = this[e.ColumnIndex, e.RowIndex];

        System.Windows.Forms.DataGridViewLinkCell linkCell = cell as System.Windows.Forms.DataGridViewLinkCell;
        if (linkCell == null) return;

        System.Windows.Forms.DataGridViewRow row = Rows[e.RowIndex];
        if (row == null) return;

        // Get the associated data object
        object JBItem = row.DataBoundItem;
        if (JBItem == null) return;

        // Only SimplyLinkColumn exposes CellClicked, so other link columns fall back to default
        // link behaviour.
        if (!(cell.OwningColumn is SimplyLinkColumn)) return;
        SimplyLinkColumn linkcol = cell.OwningColumn as SimplyLinkColumn;
        if (linkcol.CellClicked == null) return;
        linkcol.CellClicked.Invoke(this, new GridEventArgs(JBItem, cell.Value));
      }
      catch (Exception) { }
    }

    #region [---Declarations---]

    private GridColorSchema m_colorSchema   = null;
    /// <summary>
    /// Width seen at the last auto-scale pass; 0 means none has been recorded and the next resize
    /// only records it.
    /// </summary>
    private int m_prevWidth                 = 0;

    private bool m_allowCopyPaste           = false;
    private bool m_singleCellPaste          = false;
    private bool m_showInnerVerticalGridLines
                                            = false;
    private bool m_showCellBorders          = false;
    private Color m_cellBorderColor         = System.Drawing.Color.Black;
    private bool m_autoScaleColumns         = true;
    /// <summary>
    /// Tracked by OnKeyDown/OnKeyUp; in full-row mode SetCurrentCellAddressCore keeps the previous
    /// row selected while Shift is held in a multi-select grid.
    /// </summary>
    private bool m_shiftModifierKeyPressed  = false;

    private bool m_validateRowOnImageClick  = true;
    private bool m_allowNegative            = true;
    private bool m_centerImage              = false;

    private DataGridViewSelectionMode m_origSelectionMode
                                            = DataGridViewSelectionMode.CellSelect;

    /// <summary>
    /// Optional callback that supplies status text for a column and row id.
    /// </summary>
    private GetCellStatusString m_cellStatusString = null;
    public delegate string GetCellStatusString(int colId, int rowId);

    /// <summary>
    /// ValidRow raises LineValidating with the row's item; ShowBlanks raises ShowNoneBlankesLine,
    /// and Valid false there means the line is shown blank.
    /// </summary>
    public GridValidEventHandler LineValidating;
    public GridValidEventHandler ShowNoneBlankesLine;

    #endregion

    #region [---Properties---]
    public GetCellStatusString CellStatusString
    {
      get { return m_cellStatusString; }
      set { m_cellStatusString = value; }
    }

    public bool AutoScaleColumns {
      get { return m_autoScaleColumns; }

      // Turning scaling on snapshots the width, so the next resize scales by the difference from
      // now rather than from an older width.
      set { m_autoScaleColumns = value;
            if (value)
              m_prevWidth = this.Width;
      }
    }

    public bool ShiftModifierKeyPressed
    {
      get { return m_shiftModifierKeyPressed; }
      set { m_shiftModifierKeyPressed = value; }
    }

    /// <summary>
    /// Reports 0 while the bar is hidden, so layout subtractions are exact in both states.
    /// </summary>
    public int VerticalScrollBarWidth {
      get { if (VerticalScrollBar.Visible)
              return VerticalScrollBar.Width;
            return 0;} }

    public int HorizontalScrollBarHeight {
      get {
        if (HorizontalScrollBar.Visible) 
          return HorizontalScrollBar.Height; return 0; } }
    
    public Color CellBorderColor {
      get { return m_cellBorderColor; }
      set { m_cellBorderColor = value; } }

    public bool ShowCellBorders {
      get { return m_showCellBorders; }
      set { m_showCellBorders = value; } }

    public bool ShowInnerVerticalGridLines {
      get { return m_showInnerVerticalGridLines; }
      // Turning this on forces single vertical cell borders and single header borders; turning it
      // off changes neither setting back.
      set { m_showInnerVerticalGridLines = value;
        if (m_showInnerVerticalGridLines) {
          CellBorderStyle          = DataGridViewCellBorderStyle.SingleVertical;
          ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        }
      }
    }

    public bool AllowCopyPaste {
      get { return m_allowCopyPaste; }
      set { m_allowCopyPaste = value; } }

    public bool ValidateRowOnImageClick
    {
      get { return m_validateRowOnImageClick; }
      set { m_validateRowOnImageClick = value; }
    }

    public bool AllowNegative {
      get { return m_allowNegative; }
      set { m_allowNegative = value; } }

    public bool SingleCellPaste {
      get { return m_singleCellPaste; }
      set { m_singleCellPaste = value; } }

    public GridColorSchema ColorSchema {
      get { return m_colorSchema; }
      set { m_colorSchema = value; } }


    /// <summary>
    /// Write-only. One line or fewer uses the 20-pixel default; otherwise 12 pixels per line plus
    /// 5, so 3 lines give 41.
    /// </summary>
    public int NumberHeaderLines {
      set {
        if (value <= 1)
          ColumnHeadersHeight = Header_Height;
        else 
          ColumnHeadersHeight = value * 12 + 5; } }


    public DataGridViewSelectionMode OrigSelectionMode {
      get { return m_origSelectionMode; }
      set { m_origSelectionMode = value; }}


    private bool m_greyOutWhenReadOnly = false;
    public bool GreyOutWhenReadOnly
    {
      get { return m_greyOutWhenReadOnly; }
      set { m_greyOutWhenReadOnly = value; }
    }

    private bool m_customAlternatingRows = false;
    public bool CustomAlternatingRows {
      get { return m_customAlternatingRows;  }
      // When on, the alternating row style uses the regular colour, and
      // SimplyGridView_CellPainting chooses each row's colour from IsCustomAlternate.
      set { m_customAlternatingRows = value;
        if (m_customAlternatingRows)
          AlternatingRowsDefaultCellStyle.BackColor = UIConst.DataGridView_RegularLineBackColor;
        else
          AlternatingRowsDefaultCellStyle.BackColor = UIConst.DataGridView_AlternateLineBackColor;
      }

    }


    /// <summary>
    /// Focus cues are always drawn, whatever the input method used.
    /// </summary>
    protected override bool ShowFocusCues {
      get { return true; }}

    protected bool UseSolidSortImages {
      get { return m_useSolidSortImages; }
      // Reloads all four arrow bitmaps, because the solid set has separate hover images while the
      // plain set reuses the normal ones for hover.
      set {
        m_useSolidSortImages = value;
        if (!DesignMode) {
          m_asc = Sage50UIControlSupport.GetBitmapByFileName(m_useSolidSortImages ? "HWSortup2.bmp" : "HWSortup.bmp");
          m_asc.MakeTransparent(Color.Magenta);

          m_dsc = Sage50UIControlSupport.GetBitmapByFileName(m_useSolidSortImages ? "HWSortdown2.bmp" : "HWSortdown.bmp");
          m_dsc.MakeTransparent(Color.Magenta);

          m_ascHover = Sage50UIControlSupport.GetBitmapByFileName(m_useSolidSortImages ? "HWSortup2Ov.bmp" : "HWSortup.bmp");
          m_ascHover.MakeTransparent(Color.Magenta);

          m_dscHover = Sage50UIControlSupport.GetBitmapByFileName(m_useSolidSortImages ? "HWSortdown2Ov.bmp" : "HWSortdown.bmp");
          m_dscHover.MakeTransparent(Color.Magenta);
        }
      }
    }

    /// <summary>
    /// Reset by GetHeaderImage on every header paint, so centring applies only to the image column
    /// being painted.
    /// </summary>
    private bool CenterImage {
      get { return m_centerImage; }
      set { m_centerImage = value; } }
    #endregion

    #region [---Helper Methods---]

    /// <summary>
    /// Approximates a cell's position in the parent's coordinates. X sums the widths of columns
    /// with lower collection index, which is not display order. Y uses the average row height: 10
    /// rows totalling 200 pixels give 20, so row 3 sits 60 pixels below the header. Scroll offsets
    /// are then removed.
    /// </summary>
    public Point GetCellLocation(DataGridViewCell dataGridViewCell) {
      int xCoord = Location.X;
      int lastRow = 0;

      if (RowHeadersVisible)
        xCoord += RowHeadersWidth;
      if (Rows.Count > 0)
        lastRow = Rows.GetRowsHeight(DataGridViewElementStates.None) / Rows.Count;

      int yCoord = ((dataGridViewCell.RowIndex) * lastRow)
                      + ColumnHeadersHeight + this.Location.Y;

      for (int i = 0; i < dataGridViewCell.ColumnIndex; i++)
        xCoord += this.Columns[i].Width;

      xCoord -= this.HorizontalScrollingOffset;
      yCoord -= this.VerticalScrollingOffset;

      return new Point(xCoord, yCoord);
    }

    /// <summary>
    /// In full-row mode the selection colours follow the colour scheme: the standard alternating
    /// colour gets the scheme's selected colours, anything else the system highlight colours. Other
    /// modes keep the current colours.
    /// </summary>
    public void SetSelectionMode(DataGridViewSelectionMode value) {
      SelectionMode = value;

      // in FullRowSelect mode the selection colors follow the grid's
      // alternating row color scheme

      if (value == DataGridViewSelectionMode.FullRowSelect) {
        if (AlternatingRowsDefaultCellStyle.BackColor == UIConst.DataGridView_AlternateLineBackColor) {
          DefaultCellStyle.SelectionBackColor = UIConst.DataGridView_SelectedLineBackColor;
          DefaultCellStyle.SelectionForeColor = UIConst.DataGridView_SelectedLineForeColor;
        } else {
          DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
          DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
        }
      }
    }
   
    /// <summary>
    /// Any failure, such as an out-of-range index, yields null instead of an exception.
    /// </summary>
    public object GetLineByIndex(int rowIndex) {
      try {
        return Rows[rowIndex].DataBoundItem;
      }
      catch {
        return null;
      }
    }

    /// <summary>
    /// Only when the current row is the last one and is bound to a DataGridLine does that line add
    /// a new line at Rows.Count. Called from the editing control's key and text hooks, so typing on
    /// the last row grows the list.
    /// </summary>
    public virtual DataGridLine AddNewLine() {
      if (IsLastRow(CurrentRow.Index) && CurrentRow.DataBoundItem is DataGridLine)
        return (CurrentRow.DataBoundItem as DataGridLine).AddDataGridLineAtPosition(Rows.Count);
      else 
        return null;
    }

    public int GetCurrentRowIndex() {
      try {
        if (CurrentRow != null)
          return CurrentRow.Index;
        return -1;
      } catch { return -1;}
    }

    /// <summary>
    /// Returns 0 without a source; a source that is not an IList is not handled here.
    /// </summary>
    public int GetSourceCount() {
      if (DataSource == null)
        return 0;
      return (DataSource as IList).Count;
    }

    public void MoveCurrentRowUp() { MoveCurrentRow(-1); }
    public void MoveCurrentRowDown() { MoveCurrentRow(1); }

    public void AcceptAll(SimplyGridView source) {
      // Order matters: the source's items are detached before being added here, so one item is
      // never bound to both lists at once.
      this.AddSelection(source.RemoveAll());
      source.ClearSelection();
    }

    public void AcceptSelectedItems(SimplyGridView source) {
      this.AddSelection(source.RemoveSelected());
      source.ClearSelection();
    }

    /// <summary>
    /// Empties the bound list and returns a separate list holding its former items. Clearing
    /// happens while unbound, so the grid never holds a row for a removed item, and rebinding shows
    /// the now-empty list. An empty source returns at once without rebinding.
    /// </summary>
    public IList RemoveAll() {
      IList srclst = DataSource as IList;
      //needed because cannot get to values in list after it's cleared
      //and can't copy list (because the items would point to the items in the orriginal list)
      //so copy them all into a new list
      IList returnList = ListUtil.CreateAnotherGenericListAndAddRange(srclst);
      if ((DataSource as IList).Count == 0) return returnList;
      CurrentCell = this[0, 0]; // fix for problem with not clearing binding

      //get grid to unbind the pair of it and the list it's currently linked to
      DataSource = null;
      //then clear the list
      srclst.Clear();

      //and rebind it
      DataSource = srclst;

      return returnList;

    }

    /// <summary>
    /// Walks rows from bottom to top and inserts each selected item at position 0, so the result
    /// keeps grid order: with rows 1 and 3 selected, row 3 goes in first, then row 1 ahead of it.
    /// </summary>
    public IList RemoveSelected()
    {
      IList returnList = ListUtil.CreateAnotherGenericList(DataSource as IList);
      for (int i = Rows.Count - 1; i >= 0; i--) {
        if (Rows[i].Selected)
          returnList.Insert(0, Rows[i].DataBoundItem);
      }
      if (returnList.Count == 0) return returnList; //abort since not needed
      IList srclst = DataSource as IList;
      // Moving the current cell to the first cell before unbinding is needed for the binding to
      // clear properly.
      CurrentCell = this[0, 0]; // fix for problem with not clearing binding


      //unbind the source list
      DataSource = null; //removes reference to srclst
      //clear items off the source list
      foreach (object o in returnList) {
        srclst.Remove(o); 
      }

      //and rebind it
      DataSource = srclst;
      // The first cell is selected again only when rows remain, since indexing an empty grid would
      // throw.
      if (srclst.Count > 0)
        CurrentCell = this[0, 0];
      return returnList;
    }


    public DataGridViewColumn GetCurrentColumn()
    {
      try {
        return Columns[CurrentCell.ColumnIndex];
      } catch { return null; }
    }

    /// <summary>
    /// Only TextColumns are searched; returns null when no text column has the id.
    /// </summary>
    public TextColumn GetGridColumnByID(int columnID) {
      foreach (DataGridViewColumn gridCol in Columns) {
        TextColumn col = gridCol as TextColumn;
        if (col != null && col.ColumnID == columnID)
          return col;
      }
      return null;
    }

    /// <summary>
    /// For each column entry, binds the matching text column's Visible, ReadOnly and
    /// GreyoutReadOnly to the named properties of the binding instance, skipping any name that is
    /// blank. Without an agent nothing is bound.
    /// </summary>
    public void SetupGridColumnBindings(
        Sage.DALRONO.RALNONO.Framework.UI.Binding.BindingAgent agent, GridViewInfo info) {

      if (agent == null) return;

      foreach (GridColumnInfo col in info.ColumnList) {
        DataGridViewColumn dgCol = GetGridColumnByID(col.ColumnID);

        if (!Sage50UIControlSupport.IsStringAllBlanks(col.VisiblePropertyName))
          agent.AddControlMapping(dgCol, "Visible",
            info.DataBindingInstance, col.VisiblePropertyName, Sage.DALRONO.RALNONO.Framework.UI.Binding.ValidateAndPushEvent.None);

        if (!Sage50UIControlSupport.IsStringAllBlanks(col.ReadOnlyPropertyName))
          agent.AddControlMapping(dgCol, "ReadOnly",
            info.DataBindingInstance, col.ReadOnlyPropertyName, Sage.DALRONO.RALNONO.Framework.UI.Binding.ValidateAndPushEvent.None);

        if (!Sage50UIControlSupport.IsStringAllBlanks(col.GreyoutReadOnlyPropertyName))
          agent.AddControlMapping(dgCol, "GreyoutReadOnly",
            info.DataBindingInstance, col.GreyoutReadOnlyPropertyName, Sage.DALRONO.RALNONO.Framework.UI.Binding.ValidateAndPushEvent.None);
      }
    }

    /// <summary>
    /// Copies only the first selected cell. A combo column copies its display text through
    /// ConvertCopyString, and only when the value is an Int32; otherwise nothing is copied. Any
    /// other column copies its value's text, or nothing for null.
    /// </summary>
    public virtual void HandleGridCopy()
    {
      String copyString = "";
      String stringForClipboard = "";

      // at this point only handle 1 column
      object value = SelectedCells[0].Value;
      ComboBoxColumn cbc = Columns[SelectedCells[0].ColumnIndex] as ComboBoxColumn;
      if (cbc != null) {
        value = SelectedCells[0].Value;
        if (value is Int32)
        {
          if (cbc.ConvertCopyString((Int32)value, SelectedCells[0], out stringForClipboard))
            copyString = stringForClipboard;
        }
      }
      else
        copyString = SelectedCells[0].Value == null ? "" : SelectedCells[0].Value.ToString();

      // GridViews with RowHeadersVisible copy the row headers into the 
      // first column, so remove that column and skip empty lines

      string returnStr = "";
      // Example: with row headers shown and rows selected, "1\tx\ty" becomes "\tx\ty"; a line left
      // with only tabs is dropped, and each kept line ends with a newline.
      string[] tabRows = copyString.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);
      foreach (string oneRow in tabRows) {
        string oneRowToUse = oneRow;
        if (RowHeadersVisible && SelectedRows.Count > 0 && oneRow.Length > 0)   // leave 1st column if and only if not selecting by column thru header
          oneRowToUse = oneRow.Remove(0, 1);
        if (!ContainsOnlyTabsAndNewLines(oneRowToUse))
          returnStr += oneRowToUse + System.Environment.NewLine;
      }

      System.Windows.Forms.Clipboard.SetDataObject(returnStr);
    }


    /// <summary>
    /// Empty by default; subclasses supply paste behaviour.
    /// </summary>
    public virtual void HandleGridPaste() { }

    /// <summary>
    /// Unlike GetGridColumnByID this matches any ISimplyGridColumn, not only text columns.
    /// </summary>
    public ISimplyGridColumn GetColumnByID(int columnID) {
      foreach (DataGridViewColumn col in Columns) {
        ISimplyGridColumn simplyGridCol = col as ISimplyGridColumn;
        if (simplyGridCol != null && simplyGridCol.ColumnID == columnID)
          return simplyGridCol;
      }
      return null;
    }


    /// <summary>
    /// Applies the basic grid color scheme.
    /// </summary>
    public virtual void ApplyNewGridFormatsAndColors() {
      // Replaces the header, row and default cell styles with new objects, so earlier edits to
      // those styles are discarded. Header height switches to autosize, so wrapped header text
      // sets the height.
      this.ShowCellBorders    = true;
      this.CellBorderColor    = System.Drawing.Color.FromArgb(137, 173, 202);
      DataGridViewCellStyle hdr  = new DataGridViewCellStyle();
      DataGridViewCellStyle line = new DataGridViewCellStyle();
      DataGridViewCellStyle cell = new DataGridViewCellStyle();


      // for the grid itself:
      this.BackgroundColor = UIConst.DataGridView_RegularLineBackColor;
      this.AlternatingRowsDefaultCellStyle.BackColor = UIConst.DataGridView_AlternateLineBackColor;


      this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.GridColor = Color.Silver;


      // apply these to the header Cell Style
      hdr.BackColor = System.Drawing.Color.FromArgb(176, 196, 222);
      hdr.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
      hdr.SelectionBackColor = SystemColors.Highlight;
      hdr.SelectionForeColor = SystemColors.HighlightText;
      hdr.WrapMode = DataGridViewTriState.True;
      this.ColumnHeadersDefaultCellStyle = hdr;
      this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

      // apply to all rows Cell style
      line.BackColor = UIConst.DataGridView_RegularLineBackColor;
      line.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
      line.Alignment = DataGridViewContentAlignment.MiddleLeft;
      this.RowsDefaultCellStyle = line;

      cell.Alignment = DataGridViewContentAlignment.MiddleLeft;
      cell.BackColor = UIConst.DataGridView_RegularLineBackColor;
      cell.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
      cell.ForeColor = SystemColors.ControlText;
      cell.SelectionBackColor = UIConst.DataGridView_SelectedLineBackColor;
      cell.SelectionForeColor = UIConst.DataGridView_RegularLineForeColor;
      cell.WrapMode = DataGridViewTriState.False;
      this.DefaultCellStyle = cell;

      this.CellBorderStyle = DataGridViewCellBorderStyle.Single;

      this.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
    }

    /// <summary>
    /// Applies the newer scheme: solid sort arrows, 22-pixel rows, a fixed 35-pixel header and no
    /// outer border. Fill autosizing also means AutoScaleColumnWidth returns early, so resizing
    /// leaves widths to the base control.
    /// </summary>
    public virtual void ApplyHWGridFormatsAndColors() {
      DataGridViewCellStyle hdr = new DataGridViewCellStyle();
      DataGridViewCellStyle line = new DataGridViewCellStyle();
      DataGridViewCellStyle cell = new DataGridViewCellStyle();

      this.UseSolidSortImages = true;

      this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

      // row height
      this.RowTemplate.Height = 22;


      this.ShowCellBorders = true;
      this.CellBorderColor = UIConst.New_DataGridView_GridColor;


      // for the grid itself:
      this.BackgroundColor = UIConst.New_DataGridView_BackColor;
      this.AlternatingRowsDefaultCellStyle.BackColor = UIConst.New_DataGridView_AlternateLineBackColor;

       this.BorderStyle = System.Windows.Forms.BorderStyle.None;
       this.GridColor = UIConst.New_DataGridView_GridColor;

      // apply these to the header Cell Style
      hdr.BackColor = UIConst.New_DataGridView_HeaderColor;
      hdr.Font = UIConst.NewDefaultFont;
      hdr.SelectionBackColor = SystemColors.Highlight;
      hdr.SelectionForeColor = SystemColors.HighlightText;
      hdr.WrapMode = DataGridViewTriState.True;
      this.ColumnHeadersDefaultCellStyle = hdr;
      this.ColumnHeadersHeight = 35;
      this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;


      // apply to all rows Cell style
      line.BackColor = UIConst.New_DataGridView_RegularLineBackColor;
      line.Font = UIConst.NewDefaultFont;
      line.Alignment = DataGridViewContentAlignment.MiddleLeft;
      this.RowsDefaultCellStyle = line;

      cell.Alignment = DataGridViewContentAlignment.MiddleLeft;
      cell.BackColor = UIConst.New_DataGridView_RegularLineBackColor;
      cell.Font = UIConst.NewDefaultFont;
      cell.ForeColor = UIConst.New_DataGridView_ForeColor;
      cell.SelectionBackColor = UIConst.New_DataGridView_SelectedLineBackColor;
      cell.SelectionForeColor = UIConst.New_DataGridView_RegularLineForeColor;
      cell.WrapMode = DataGridViewTriState.False;
      this.DefaultCellStyle = cell;

      // Set last, so its forced single vertical border style is the one that sticks.
      this.ShowInnerVerticalGridLines = true;
    }

    public void ApplyPriteBexSyncFormatsAndColors() {
      // Starts from the newer scheme, then changes header colours, turns fill autosizing off so
      // manual scaling applies again, and blocks adding and deleting rows.
      ApplyHWGridFormatsAndColors();
      this.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(51, 92, 109);
      this.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
      this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
      this.AllowUserToAddRows = false;
      PaintEmptyRows = false;
      ShowInnerVerticalGridLines = true;
      AllowUserToDeleteRows = false;
    }


    /// <summary>
    /// used by maintenance windows to reset grid column order and sizes based
    /// on what had previously been saved by the user
    /// </summary>
    /// <param name="info"></param>
    public void ReorderGridColumns(GridViewInfo info)
    {
      // Every column is cast to ISimplyGridColumn and its id used directly, so all columns must
      // implement it; entries not found in the saved info keep their current layout.
      foreach (DataGridViewColumn col in Columns)
      {
        ISimplyGridColumn sgcol = col as ISimplyGridColumn;
        GridColumnInfo cinfo = info.GetColumnByColumnID(sgcol.ColumnID);
        if (cinfo != null)
        {
					try {
						// A refused visibility change is ignored so display index and width are
						// still restored.
						col.Visible = !cinfo.Hidden;
					}
					catch (System.InvalidOperationException) {
					}

          // Have exeptions thrown from here propagated out
          col.DisplayIndex = cinfo.DisplayIndex;
          col.Width = cinfo.Width;
        }
      }
    }

    public virtual void OnGridRestoreWindows() { }


    /// <summary>
    /// Every saved entry is first marked hidden, so entries with no matching column stay hidden;
    /// then each matching column writes its current display index, width and visibility.
    /// </summary>
    public void SaveGridColumnsInfo(GridViewInfo info) {
      foreach (GridColumnInfo inf in info.ColumnList) {
        inf.Hidden = true;
      }

      foreach (DataGridViewColumn col in Columns)
      {
        ISimplyGridColumn sgcol = col as ISimplyGridColumn;
        GridColumnInfo cinfo = info.GetColumnByColumnID(sgcol.ColumnID);
        if (cinfo != null)
        {
          cinfo.DisplayIndex = col.DisplayIndex;
          cinfo.Width = col.Width;
          cinfo.Hidden = !col.Visible;
        }
      }
    }

protected override void OnMouseUp(MouseEventArgs e)
{
  // HandlePopup is false only while the base processing runs, so popup logic reached from inside
  // it does not open a popup; it is true again before returning.
  HandlePopup = false;
  base.OnMouseUp(e);
  HandlePopup = true;
  // Restores double buffering that OnMouseDown turned off for a header press.
  if (!DoubleBuffered) DoubleBuffered = true;
}

protected override void OnMouseDown(MouseEventArgs e)
{
  DataGridViewCell cell;
  DataGridView.HitTestInfo info = HitTest(e.X, e.Y);
  // Double buffering stays off from a header press until the next mouse up.
  if (info.Type == DataGridViewHitTestType.ColumnHeader) DoubleBuffered = false;
  // For a read-only cell in an ISimplyGridColumn, the cell's flag is refreshed from the column
  // before the base sees the click, so a cell that became editable can take the click; a failing
  // lookup leaves it read-only.
  if (info.ColumnIndex >= 0 && info.RowIndex >= 0 && Columns[info.ColumnIndex] is ISimplyGridColumn
    && (cell = this[info.ColumnIndex, info.RowIndex]).ReadOnly)
    try { cell.ReadOnly = ((ISimplyGridColumn)Columns[info.ColumnIndex]).IsReadOnly(info.RowIndex); }
    catch { }
  base.OnMouseDown(e);
}

    protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
    {
      // Header cells are painted here and marked handled; data cells go straight to base handling.
      if (e.RowIndex == -1)   // column headers
      {
        // The hovered header is highlighted: white text gets a dark background, any other text
        // colour a white one.
        if (m_hoverColumnIdx == e.ColumnIndex) // highlight the column we are over
        {
          if (e.CellStyle.ForeColor == System.Drawing.Color.White)
            e.CellStyle.BackColor = System.Drawing.Color.FromArgb(25, 71, 94);
          else
            e.CellStyle.BackColor = System.Drawing.Color.White;
        }

// paint all these parts, but exclude the bottom line because we draw custom ones:
        e.Paint(e.ClipBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border 
          | DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ErrorIcon
          | DataGridViewPaintParts.Focus | DataGridViewPaintParts.SelectionBackground);

        // Sort arrow and required-field asterisk are painted after the base parts, so they sit on
        // top of the header text.
        this.PaintSortRequiredIcon(e);

        using (Pen masterPen = new Pen(CellBorderColor))
        {
          // Both coordinates are taken relative to the clip bounds before drawing the bottom and
          // right lines in CellBorderColor.
          int rightEdge = e.CellBounds.Right - e.ClipBounds.X;
          int bottomEdge = e.ClipBounds.Bottom - e.ClipBounds.Y;
          e.Graphics.DrawLine(masterPen, new Point(e.CellBounds.X, bottomEdge),
            new Point(rightEdge, bottomEdge));

          // draw the right side of the header cell as well so that the
          // header lines up with the column borders
          e.Graphics.DrawLine(masterPen, new Point(rightEdge, e.ClipBounds.Y),
            new Point(rightEdge, bottomEdge));
        }
        e.Handled = true;
      }

      // Base still runs after a handled header, so CellPainting subscribers are still raised.
      base.OnCellPainting(e);
    }
  
    /// <summary>
    /// Disables Grid error dialog message
    /// </summary>
    /// <param name="displayErrorDialogIfNoHandler"></param>
    /// <param name="e"></param>
    protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
    {
      // Passing false keeps the error dialog from appearing, while DataError subscribers are still
      // raised.
      base.OnDataError(false, e);


    }

    /// <summary>
    /// Key order: Shift+Space is turned into a plain space typed into the cell; Home/End move the
    /// caret inside a text editor; Return, Delete and Space go to column handlers first; Escape is
    /// swallowed; anything the handlers leave unhandled goes to the base.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
      bool ret = false;
      // The low 16 bits of WParam hold the virtual-key code of the message.
      Keys key = (Keys)((int)msg.WParam & 0xFFFF);

      if (msg.Msg == WM_KEYDOWN && key == Keys.Space) {
        // With shift held down, send a plain space to the editing control
        // instead of letting the grid handle Shift+Space.
        if (ModifierKeys == Keys.Shift) {
          // Must store the current keyboardstate before mangling it.
          byte[] storeKBoardState = new byte[256];
          // The 256-byte array is the Windows key-state table; passing the first element by
          // reference hands the whole array to the native call.
          GetKeyboardState(ref storeKBoardState[0]);
          // The untouched copy is what gets restored, so Shift is still seen as held after the
          // synthetic space is sent.
          byte[] mystore = (byte[])storeKBoardState.Clone();
          // Set the shift flag to 0
          storeKBoardState[16] = 0;
          // Set the system keyboard state to the mangled state
          SetKeyboardState(ref storeKBoardState[0]);
          // Send a space, which edits the current cell
          SendKeys.SendWait(" ");
          // Restore to system keyboard state
          SetKeyboardState(ref mystore[0]);
          return true;
        }
      }


      // Recorded for SetCurrentCellAddressCore, which leaves arrow-key moves to the base instead
      // of skipping read-only cells.
      ArrowKeyPressed = IsArrowKey(keyData);
      if (keyData == Keys.Home) {
        TextBox textBox = GetTextBoxEditingControl();
        if (textBox != null) {
          // Moves the caret to the start of the text and consumes the key, so the grid does not
          // jump to the first cell while editing.
          textBox.Select(0, 0);
          return true;
        }
      }
      else if (keyData == Keys.End) {
        TextBox textBox = GetTextBoxEditingControl();
        if (textBox != null) {
          int length = textBox.Text.Length;
          textBox.Select(length, 0);
                        return true;
        }
      }

      if (keyData == Keys.Return) { // 13 
        if (CurrentCell != null && Columns[CurrentCell.ColumnIndex] is IGridEnterKeyEventHandler) {
          // A column's true return ends key processing; false lets the base handle Return as
          // usual.
          ret = (Columns[CurrentCell.ColumnIndex] as IGridEnterKeyEventHandler).EnterKeyPressed(CurrentCell.RowIndex);
        }
      }
      else if (keyData == Keys.Delete) {
        if (CurrentCell != null && Columns[CurrentCell.ColumnIndex] is IGridDeleteKeyEventHandler) {
          // The delete handler receives the bound item of the current row, or null when it cannot
          // be found.
          ret = (Columns[CurrentCell.ColumnIndex] as IGridDeleteKeyEventHandler).DeleteKeyPressed(GetLineByIndex(CurrentCell.RowIndex));
        }
      }
      else if (keyData == Keys.Space) {
        if (CurrentCell != null) {
          if (Columns[CurrentCell.ColumnIndex] is IGridSpaceKeyEventHandler)
          {
            ret = (Columns[CurrentCell.ColumnIndex] as IGridSpaceKeyEventHandler).SpaceKeyPressed(CurrentCell.RowIndex);
          }
          else if (Columns[CurrentCell.ColumnIndex] is BooleanColumn)
          {
            BooleanColumn bc = Columns[CurrentCell.ColumnIndex] as BooleanColumn;
            // Toggling a boolean leaves ret false, so the base also processes the space.
            bc.SwitchValue(CurrentCell.RowIndex);
            this.Invalidate();
          }
        }
      }
      else if (keyData == Keys.Escape) {
        return true; // cancels default behaviors
      }
      if (!ret)
        ret = base.ProcessCmdKey(ref msg, keyData);
      return ret;
    }

    protected override void OnKeyDown(KeyEventArgs e) {

      // Ctrl+C is taken over only when copy/paste is allowed; otherwise the base copy behaviour
      // applies.
      if (AllowCopyPaste) {
        if (e.Control && e.KeyCode == Keys.C) {
          HandleGridCopy();
          e.Handled = true;
        }
      }

      // Either Shift held with another key or the Shift key itself sets the flag.
      if ((e.Modifiers & Keys.Shift) == Keys.Shift || e.KeyCode == Keys.ShiftKey) {
        ShiftModifierKeyPressed = true;
      }

      PageHomeEndKeyPressed = IsPageHomeEndKey(e.KeyCode);

      base.OnKeyDown(e);
    }

    /// <summary>
    /// Any key released while Shift is held clears the flag, as does releasing Shift; arrow and
    /// paging flags are cleared on every key up.
    /// </summary>
    protected override void OnKeyUp(KeyEventArgs e) {
      if ((e.Modifiers & Keys.Shift) == Keys.Shift || e.KeyCode == Keys.ShiftKey) {
        ShiftModifierKeyPressed = false;
      }

      ArrowKeyPressed = false;
      PageHomeEndKeyPressed = false;
      base.OnKeyUp(e);
    }

    #endregion

    #region [---Protected Methods---]

    /// <summary>
    /// Returns the header image rectangle in cell coordinates. Example: cell X 100, width 80,
    /// height 20, image 9x5: the solid set gives x 170, y 7, size 9x5; the plain set gives x 165
    /// and size 11x6; centred gives x 135.
    /// </summary>
    protected virtual System.Drawing.Rectangle CalculateImageClipRectangle(
      System.Drawing.Rectangle cellBounds, System.Drawing.Image image, int colIdx)
    {
      if (!CenterImage)
      {
        if (UseSolidSortImages)
          return new System.Drawing.Rectangle(cellBounds.X + cellBounds.Width - image.Width - 1,
                (cellBounds.Height - image.Height) / 2,
      image.Width, image.Height);
        else
          return new System.Drawing.Rectangle(cellBounds.X + cellBounds.Width - image.Width - 6,
                (cellBounds.Height - image.Height) / 2,
      image.Width + 2, image.Height + 1);
      }
      else
        return new System.Drawing.Rectangle(cellBounds.X + (cellBounds.Width - image.Width) / 2 ,
                (cellBounds.Height - image.Height) / 2,
      image.Width + 2, image.Height + 1);

    }

        /// <summary>
        /// Keeps columns filling the grid as its width changes. The first call only records the
        /// width. A height-only change swaps in the backup totals boxes. Example: width grows from
        /// 550 to 600 with columns totalling 497 (+3 = 500): diff becomes 100, spread over the
        /// visible columns.
        /// </summary>
        protected virtual void SimplyGridView_Resize(object sender, EventArgs e)
        {
            if (AutoScaleColumns)
            {
                if (Width == 0) return;
                if (m_prevWidth == 0)
                    m_prevWidth = Width;
                else
                {
                    int diff = Width - m_prevWidth;
                    m_prevWidth = Width;
                    if (diff == 0)
                    {
                        SetTotalFieldVisibilityOnVerticalResize();
                        return;
                    }
                    // determine how many columns are we going to stretch or compress
                    // columns with AutoSizeMode set to none are supposed to remain static
                    int totalWidth = 0;
                    int cols = 0;
                    foreach (DataGridViewColumn col in Columns)
                    {
                        if (col.Visible)
                        {
                            cols++;
                            totalWidth += col.Width;
                        }
                    }

                    // No visible columns means there is nothing to scale.
                    if (cols == 0) return; // all columns are hidden, nothing to do here.

                    totalWidth += 3; // if column separators were removed, there will be 1px left before last column.

                    // Growing while the columns still overflow, or shrinking while they still fit,
                    // leaves the widths alone and only moves the totals.
                    if (diff > 0 && totalWidth > Width - VerticalScrollBarWidth)
                    {
                        ReCalculateTotalField();
                        return;
                    }

                    if (diff < 0 && totalWidth < Width - VerticalScrollBarWidth)
                    {
                        ReCalculateTotalField();
                        return;
                    }

                    diff = Width - totalWidth - VerticalScrollBarWidth;
                    AutoScaleColumnWidth(diff, cols);
                }
            }
            else
                ReCalculateTotalField();
        }

    #endregion

    #region [--Private Methods---]

    /// <summary>
    /// Null when not editing or when the editor is not a TextBox, such as for combo cells.
    /// </summary>
    private TextBox GetTextBoxEditingControl()
    {
      if (EditingControl != null)
      {
        return EditingControl as TextBox;
      }

      return null;
    }

    private bool IsArrowKey(Keys keyCode)
    {
      return keyCode == Keys.Up
          || keyCode == Keys.Down
          || keyCode == Keys.Left
          || keyCode == Keys.Right;
    }
    private bool IsPageHomeEndKey(Keys keyCode)
    {
      return keyCode == Keys.PageDown
          || keyCode == Keys.PageUp
          || keyCode == Keys.Home
          || keyCode == Keys.End;
    }

    /// <summary>
    /// Draws the header image inside a graphics container, so the clip set here is undone
    /// afterwards. It records the arrow's rectangle for hover detection only for solid sort arrows.
    /// Required columns then get a red asterisk placed by text alignment. Example: left-aligned
    /// text 40 pixels wide in a cell at X 200 puts the asterisk at 240.
    /// </summary>
    private void PaintSortRequiredIcon(DataGridViewCellPaintingEventArgs e) {
      if (e.ColumnIndex == -1)
        return;

      int columnRightEdge = e.CellBounds.X + e.CellBounds.Width;
      int imageWidth = 0;
      bool isSortImage = false;
      Image img = GetHeaderImage(Columns[e.ColumnIndex], ref isSortImage);

      if (img != null) {
        GraphicsContainer state = e.Graphics.BeginContainer();
        
        Rectangle imgRect = CalculateImageClipRectangle(e.CellBounds, img, e.ColumnIndex);

        // With an image, the asterisk's right limit moves to the image's left edge, and the image
        // width is reserved from the space for text.
        columnRightEdge = imgRect.X; 
        imageWidth = imgRect.Width + 1;
        e.Graphics.SetClip(imgRect);
        e.Graphics.DrawImageUnscaled(img, imgRect.Location);

        e.Graphics.EndContainer(state);

        if (isSortImage && UseSolidSortImages)
          m_sortImageRect = imgRect;
        else
          m_sortImageRect = Rectangle.Empty;
      }

      ISimplyGridColumn col = Columns[e.ColumnIndex] as ISimplyGridColumn;
      if (col != null && col.Required) {
        Font cellFnt = ColumnHeadersDefaultCellStyle.Font;
        using (Brush brush = new SolidBrush(Color.Red))
        {
          // The asterisk uses a font one point larger than the header font.
          using (Font boldFnt = new Font(cellFnt.FontFamily, cellFnt.Size + 1, cellFnt.Style))
          {
            SizeF sz = e.Graphics.MeasureString(e.FormattedValue.ToString(), cellFnt);
            SizeF asteriskSize = e.Graphics.MeasureString("*", boldFnt);
            float asteriskStart = e.CellBounds.X;
            int desiredWidth = e.CellBounds.Width - 10 - imageWidth;
            // Text that will not fit, or right-aligned text, puts the asterisk just left of the
            // image or right edge.
            if (sz.Width > desiredWidth || e.CellStyle.Alignment == DataGridViewContentAlignment.MiddleRight)
              asteriskStart = columnRightEdge - asteriskSize.Width - 2;
            else if (e.CellStyle.Alignment == DataGridViewContentAlignment.MiddleLeft)
              asteriskStart += sz.Width;
            else if (e.CellStyle.Alignment == DataGridViewContentAlignment.MiddleCenter || e.CellStyle.Alignment == DataGridViewContentAlignment.BottomCenter)
              asteriskStart = asteriskStart + sz.Width + (e.CellBounds.Width - sz.Width) / 2 - 10 - 4;

            float asteriskY = 0;
            if (this is SimplyAdvancedGridView)
              asteriskY = e.CellBounds.Y + (e.CellBounds.Height - sz.Height - 4);
            else
              asteriskY = e.CellBounds.Y + (e.CellBounds.Height - sz.Height) / 2;
            // The asterisk is drawn only when its position lies right of the cell's left edge, so
            // it never spills into the previous header.
            if (asteriskStart > e.CellBounds.X)
              e.Graphics.DrawString("*", boldFnt, brush, new PointF(asteriskStart, asteriskY));
          }
        }
      }
    }


    /// <summary>
    /// Priority: the sorted column shows its direction arrow, with the hover variant while the
    /// pointer is over it; a hovered automatic-sort column shows the ascending arrow as a hint; an
    /// image-header column shows its own image, centred for ImageColumn. isSortImage becomes true
    /// only for the sorted column, so callers pass false.
    /// </summary>
    private Image GetHeaderImage(DataGridViewColumn column, ref bool isSortImage) {
      if (column.Index == 2)
        CenterImage = false;
      CenterImage = false;

      if (column == SortedColumn) {
        isSortImage = true;
        if (!m_useSortHoverImage)
          return (SortOrder == SortOrder.Ascending) ? m_asc : m_dsc;
        return (SortOrder == SortOrder.Ascending) ? m_ascHover : m_dscHover;
      } else if (column.Index == m_hoverColumnIdx 
             && Columns[column.Index].SortMode == DataGridViewColumnSortMode.Automatic) {
        return m_asc;
      }
      else if (column is IImageHeaderColumn) {
        if (column is ImageColumn)
          CenterImage = true;
        return ((IImageHeaderColumn)column).ColumnHeaderImageInfo.HeaderImageValue;
      }
      return null;
    }

    /// <summary>
    /// True for an empty string as well, so HandleGridCopy drops empty lines.
    /// </summary>
    private bool ContainsOnlyTabsAndNewLines(string newLine) {
      string testLine = newLine.Replace(System.Environment.NewLine, "");
      testLine = testLine.Replace("\t", "");
      return (testLine == "");
    }

    /// <summary>
    /// Moves the current item one position in the bound list. Example: moving row 2 up removes the
    /// item at its list index and inserts it at 1, then rebinds. The list is changed while unbound
    /// so the grid does not react mid-change. Out-of-range targets and a missing current cell do
    /// nothing.
    /// </summary>
    private void MoveCurrentRow(int moveFactor) {
      if (CurrentCell == null)
        return;
      int columnIndex = CurrentCell.ColumnIndex;
      int rowIndex = CurrentCell.RowIndex;
      int toIndex = rowIndex + moveFactor;
      if (toIndex < 0 || toIndex >= Rows.Count) return;

      IList source = DataSource as IList;
      object current = CurrentRow.DataBoundItem;
      DataSource = null;
      int srcindex = source.IndexOf(current);
      source.RemoveAt(srcindex);
      source.Insert(toIndex, current);
      DataSource = source;
      //get the grid to goto the new order on the first click (otherwise it goes to the place it was)
      CurrentCell = null;
      CurrentCell = this[columnIndex, toIndex];
    }

    /// <summary>
    /// Appends the items to this grid's list, rebinds so the rows appear, then selects the last row
    /// and makes its first cell current. An empty list changes nothing.
    /// </summary>
    private void AddSelection(IList add) {

      if (add.Count == 0) return;
      IList dest = DataSource as IList;

      foreach (object obj in add) {
        dest.Add(obj);
      }

      DataSource = null;
      DataSource = dest;

      //select/highlight the last row
      Rows[Rows.Count - 1].Selected = true;
      CurrentCell = SelectedRows[0].Cells[0];
    }

    /// <summary>
    /// Runs only when the vertical bar appears. If the columns already overflow, or still fit
    /// beside the bar, nothing changes; otherwise they shrink by the overlap. Example: width 600,
    /// bar 17, columns 587 (+3 = 590) gives 607 &gt; 600, so diff -7.
    /// </summary>
    private void VerticalScrollBar_VisibleChanged(object sender, EventArgs e) {
      if (!VerticalScrollBar.Visible) return;
      if (AutoScaleColumns) {
        if (Width == 0) return;
        if (m_prevWidth == 0)
          m_prevWidth = Width;
        else {
          int cols = 0;
          int totalWidth = 0;
          foreach (DataGridViewColumn col in Columns)
            if (col.Visible) {
              cols++;
              totalWidth += col.Width;
            }

          if (cols == 0)
            return;

          totalWidth += 3;
          if (totalWidth > this.Width) return;

          if (totalWidth + VerticalScrollBarWidth <= this.Width) return;

          AutoScaleColumnWidth(Width - totalWidth - VerticalScrollBarWidth, cols);
        }
      }
      else
        ReCalculateTotalField();
    }

    /// <summary>
    /// Does nothing unless column autosizing is None. Shrinking pins columns that would reach their
    /// minimum at it and shares the rest among the remaining columns; growing shares among columns
    /// whose AutoSizeMode is not None. The width-change handler is detached meanwhile so it does
    /// not run once per column.
    /// </summary>
    private void AutoScaleColumnWidth(int diff, int columns) {
      if (AutoSizeColumnsMode != DataGridViewAutoSizeColumnsMode.None) return;

      ColumnWidthChanged -= SimplyGridView_ColumnWidthChanged;

      int val = diff / columns;
      List<DataGridViewColumn> pinnedColumns = new List<DataGridViewColumn>();

      if (val < 0) {
        foreach (DataGridViewColumn col in Columns) {
          if (col.Visible) {
            // A pinned column absorbs only what it can lose above its minimum; that amount is
            // added back into diff before the rest is shared.
            if (col.MinimumWidth >= (col.Width + val) && col.AutoSizeMode != DataGridViewAutoSizeColumnMode.None) {
              diff += col.Width - col.MinimumWidth;
              columns--;
              col.Width = col.MinimumWidth;
              pinnedColumns.Add(col);
            }
          }
          if (col.Visible && col.AutoSizeMode == DataGridViewAutoSizeColumnMode.None)
            columns--;
        }
        if (columns != 0) val = diff / columns;
        else
          val = 0;
      } else {
        int autosizemodes = 0;
        foreach (DataGridViewColumn col in Columns) {
          if (col.Visible && col.AutoSizeMode != DataGridViewAutoSizeColumnMode.None)
            autosizemodes++;
        }
        if (autosizemodes != 0) val = diff / autosizemodes;
        else
          val = 0;
      }

      // One pixel is kept for the separator between the last column and the edge. Example with
      // every visible column eligible: diff 11 over 3 columns gives 3 each, remainder 11 - 9 - 1 =
      // 1, so the first eligible column gets 4.
      int reminder = diff - (val * columns) - 1; // -1px for right edge (cell separator between last and right edge
      int signnum = reminder > 0 ? 1 : -1;

      foreach (DataGridViewColumn col in Columns) {
        if (!col.Visible) continue;

        if (col.AutoSizeMode == DataGridViewAutoSizeColumnMode.None) continue;
        if (pinnedColumns.Contains(col)) continue;


        int setval = val;

        if (reminder != 0) {
          setval += signnum;
          reminder -= signnum;
        }

        col.Width += setval;
      }
      // The offset returns to the scroll bar's position, because the widths no longer match the
      // previous offset.
      StartPoint = 1;
      if (HorizontalScrollBar != null)
        StartPoint = 1 - HorizontalScrollBar.Value;

      ReCalculateTotalField();
      RepositionAddBtn();

      // Reattached only after totals and the add button are repositioned.
      ColumnWidthChanged += SimplyGridView_ColumnWidthChanged;
      Invalidate();
    }

    /// <summary>
    /// Adjusts only the style of data cells and lets default painting proceed. Rows whose bound
    /// IDataGridRow is read-only get dim grey text when greying is on; with custom alternation each
    /// row's back colour follows IsCustomAlternate.
    /// </summary>
    private void SimplyGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
      if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && e.ColumnIndex < Columns.Count && e.RowIndex < Rows.Count) {
        if (GreyOutWhenReadOnly && (Rows[e.RowIndex].DataBoundItem as IDataGridRow)?.ReadOnly == true)
        {
          if (e.Value != null)
          {
            e.CellStyle.ForeColor = System.Drawing.Color.DimGray;
            e.CellStyle.SelectionForeColor = System.Drawing.Color.DimGray;
          }
        }
        if (CustomAlternatingRows && e.Value != null) {
          if ((Rows[e.RowIndex].DataBoundItem as IDataGridRow).IsCustomAlternate)
            e.CellStyle.BackColor = UIConst.DataGridView_AlternateLineBackColor;
          else
            e.CellStyle.BackColor = UIConst.DataGridView_RegularLineBackColor;
        }
        e.Handled = false;
      }
    }



    /// <summary>
    /// Next row to print; it carries over between pages and is reset before printing starts and
    /// after the last page.
    /// </summary>
    protected int CurrentPrintRow {
      get { return m_currentPrintRow; }
      set { m_currentPrintRow = value; } }

        public void PrintButton_Click(Rectangle bounds, string subheading, string documentName)
        {
            // Bounds and subheading are stored for OnPrint and Print, which read them for each
            // page.
            m_printBounds = bounds;
            m_subHeading = subheading;
      PrintDialog printDialog1 = new PrintDialog();

      printDialog1.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.AllPages;
      printDialog1.PrinterSettings.FromPage = 1;
      printDialog1.PrinterSettings.ToPage = 1;
      try {
        if (DialogResult.OK == printDialog1.ShowDialog())
        {
          CreatePrintDocument(printDialog1.PrinterSettings, documentName);
        }
      } finally {
        // The dialog is released whether or not printing succeeds.
        printDialog1.Dispose();
      }
    }

    /// <summary>
    /// Assumes the formatted value is a string; subclasses can override to supply other print text.
    /// </summary>
    protected virtual string GetFormattedPrintValue(int columnIndex, int rowIndex) {
      return (string)this[columnIndex, rowIndex].FormattedValue; }


    /// <summary>
    /// Maps a display position to a collection index; when no column has that display index the
    /// position itself is returned.
    /// </summary>
    private int GetColumnIndex(int displayIndex) {
      for (int i = 0; i < Columns.Count; i++)
        if (Columns[i].DisplayIndex == displayIndex) return i;
      return displayIndex;
    }

    /// <summary>
    /// Scales all columns so the header row fits the page: page 850, bounds X 50 and header widths
    /// totalling 1000 give (850 - 100) / 1000 = 0.75, while narrower grids keep a factor of 1.
    /// Headers print in display order 12 pixels below the subheading area. Rows follow until one
    /// reaches near the bottom margin.
    /// </summary>
    private bool Print(System.Drawing.Printing.PrintPageEventArgs args) {
      int index;
      bool needMorePages = false;
      System.Drawing.Graphics g = args.Graphics;
      System.Drawing.Rectangle[] columnRects = new System.Drawing.Rectangle[Columns.Count];
      System.Drawing.Rectangle columnRect = default(Rectangle);

      double factor = 1.0;
      double totalWidth = 0.0;

      // First figure out how wide our columns are.
      for (int count = 0; count < Columns.Count; count++)
      {
        index = GetColumnIndex(count);
        totalWidth += System.Convert.ToDouble(Columns[index].HeaderCell.Size.Width);
      }

      factor = Math.Min(factor, System.Convert.ToDouble(args.PageBounds.Width - (m_printBounds.X + 50)) / totalWidth);


      // Set up some colors and string drawing areas
      StringFormat strFmt = new StringFormat();
      strFmt.Alignment = StringAlignment.Near;
      SolidBrush solidBrush = new SolidBrush(this.ColumnHeadersDefaultCellStyle.BackColor);
      SolidBrush brush = new SolidBrush(this.ColumnHeadersDefaultCellStyle.ForeColor);
      string str = string.Empty;

      // Fill our columnRects with sizes & draw the headers.
      for (int count = 0; count < Columns.Count; count++)
      {
        index = GetColumnIndex(count);
        System.Drawing.Size colSize = Columns[index].HeaderCell.Size;
        colSize.Width = System.Convert.ToInt32(System.Convert.ToDouble(colSize.Width) * factor);
        if (count == 0)
          columnRect = new System.Drawing.Rectangle(
            new System.Drawing.Point(m_printBounds.X, m_printBounds.Y + m_printBounds.Height + 12), colSize);
        else
          columnRect = new System.Drawing.Rectangle(
            new System.Drawing.Point(columnRects[count - 1].Right, m_printBounds.Y + m_printBounds.Height + 12), colSize);
        columnRects[count] = columnRect;
        g.FillRectangle(solidBrush, columnRect);
        str = Columns[index].HeaderText;
        g.DrawString(str, this.Font, brush, columnRect, strFmt);
        g.DrawRectangle(Pens.Black, columnRect);
      }
      solidBrush.Dispose();
      brush.Dispose();

      // Set up colors
      solidBrush = new SolidBrush(this.DefaultCellStyle.BackColor);
      brush = new SolidBrush(this.DefaultCellStyle.ForeColor);

      // Draw each cell of the grid.
      int x = ((this.Columns.Count > 0) ? columnRects[0].X : 0);
      int y = ((this.Rows.Count > 0) ? columnRects[0].Bottom : 0);
        System.Tuple<Rectangle, string>[] actualRects = new Tuple<Rectangle, string>[Columns.Count];
        for (; !needMorePages && CurrentPrintRow < Rows.Count; CurrentPrintRow++)   // rows
        {
            int maxHeight = 0;
            for (int count = 0; count < Columns.Count; count++)  // columns
            {
                index = GetColumnIndex(count);
                str = GetFormattedPrintValue(index, CurrentPrintRow);

                int charsFit, linesFilled;
                int columnWidth = System.Convert.ToInt32( System.Convert.ToDouble(this[index, CurrentPrintRow].OwningColumn.Width) * factor);
                // Each cell may wrap to at most eight row heights when measured.
                SizeF printSize = new SizeF(columnWidth, this[index, CurrentPrintRow].OwningRow.Height * 8);
                g.MeasureString(str, Font, printSize, strFmt, out charsFit, out linesFilled);
                // Row height is the template height times the wrapped line count, and the tallest
                // cell sets the row height.
                Size actualSize = new Size( columnWidth, RowTemplate.Height * linesFilled);
                actualRects[index] = new Tuple<Rectangle, string>(new Rectangle(new Point(x, y), actualSize), str);
                x += actualRects[index].Item1.Width;
                maxHeight = Math.Max(maxHeight, actualSize.Height);
                // The row that crosses the limit (three header heights above the bottom margin) is
                // still printed; the loop then stops, and the counter's increment makes the next
                // page resume at the following row.
                if (actualRects[index].Item1.Bottom + columnRects[count].Height * 3 > args.MarginBounds.Bottom)
                    needMorePages = true;
            }
            for (int count = 0; count < Columns.Count; count++)  // columns
            {
                index = GetColumnIndex(count);
                columnRect = new System.Drawing.Rectangle(actualRects[index].Item1.X, actualRects[index].Item1.Y, actualRects[index].Item1.Width, maxHeight);
                g.FillRectangle(solidBrush, columnRect);
                g.DrawString(actualRects[index].Item2, this.Font, brush, columnRect, strFmt);
                g.DrawRectangle(Pens.Black, columnRect);
            }
            x = columnRects[0].X;
            y += maxHeight;
        }   //rows
        solidBrush.Dispose();
      brush.Dispose();
      strFmt.Dispose();
      return needMorePages;
    }

    /// <summary>
    /// PrintPage fires once per page through OnPrint until HasMorePages is false; any failure while
    /// printing shows a message about memory or printer setup instead of throwing.
    /// </summary>
    private void CreatePrintDocument(PrinterSettings printSettings, string documentName) {
      PrintDocument pd = new PrintDocument();
      pd.DocumentName = documentName;
      pd.PrintPage += new PrintPageEventHandler(OnPrint);
      pd.PrinterSettings = printSettings;
      ResetCurrentPrintRow();

      // this will trigger the relevant onpage event handler
      try {
        pd.Print();
      } catch (System.Exception) {
        MessageBox.Show("Not enough memory for printing, or invalid printer set up.\n\n" +
                        "Be sure you have installed the correct printer driver and assigned the correct port. " +
                        "See the Windows manual for installation of printer drivers.");
      }
    }

    /// <summary>
    /// Every page repeats the company name and the subheading. The subheading area grows to fit
    /// wrapped text, and that taller m_printBounds persists, pushing the grid header down on all
    /// later pages.
    /// </summary>
    private void OnPrint(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
      using (SolidBrush brush = new SolidBrush(Color.Black))
      {
        using (StringFormat format = new StringFormat())
        {

          // print grid title
          e.Graphics.DrawString(Sage50UIControlSupport.Instance.GetCompanyName(), this.Font, brush, m_printBounds.X, m_printBounds.Y-5, format);

          // grow the subheading text region as necessary to accomodate for a multilined string
          int width = e.PageBounds.Width - (m_printBounds.X + 10 + 10);
          m_printBounds.Height = Math.Max(m_printBounds.Height, Convert.ToInt32(e.Graphics.MeasureString(m_subHeading, this.Font, width, format).Height));
          e.Graphics.DrawString(m_subHeading, this.Font, brush, new RectangleF(m_printBounds.X + 10, m_printBounds.Y + 12,
            width, m_printBounds.Height), format);
        }
      }
      // More pages are requested while rows remain; after the last page the counter returns to 0
      // for the next print.
      if (this.Print(e) == true) {
        e.HasMorePages = true;
      } else {
        e.HasMorePages = false;
        ResetCurrentPrintRow();
      }
    }

    private void ResetCurrentPrintRow() {
      this.CurrentPrintRow = 0;
    }

    #endregion

    /// <summary>
    /// Combined with the grid's ReadOnly flag: when both are set, SetCurrentCellAddressCore does no
    /// read-only skipping.
    /// </summary>
    public bool CanTabOnReadOnly
    {
      get { return m_canTabOnReadOnly; }
      set { m_canTabOnReadOnly = value; }
    }

    public bool UseActiveHeader {
        get { return m_useActiveHeader; }
        set { m_useActiveHeader = value; }
    }

    public bool SkipReadOnly
    {
      get { return m_skipReadOnly; }
      set { m_skipReadOnly = value; }
    }

    public bool DoNotValidate
    {
      get { return m_donotValidate; }
      set { m_donotValidate = value; }
    }

    /// <summary>
    /// Setting one of these two flags to true clears the other; setting either to false leaves the
    /// other unchanged.
    /// </summary>
    public bool ZeroShowAsBlank
    {
      get { return m_isZeroBlank; }
      set {
        m_isZeroBlank = value;
        if (value) m_isZeroDecimalDash = false; // only one can be 'true'
      }
    }

    public bool IsZeroDecimalDash {
      get { return m_isZeroDecimalDash; }
      set { m_isZeroDecimalDash = value;
        if (value) m_isZeroBlank = false;
      }
    }

    public bool EmptyLineShowBlanks
    {
      get { return m_emptyLineShowBlanks; }
      set { m_emptyLineShowBlanks = value; }
    }

    /// <summary>
    /// Set per command key in ProcessCmdKey and cleared on key up; arrow moves bypass read-only
    /// skipping.
    /// </summary>
    private bool ArrowKeyPressed
    {
      get { return m_arrowKeyPressed; }
      set { m_arrowKeyPressed = value; }
    }

    private bool PageHomeEndKeyPressed
    {
      get { return m_pageHomeEndKeyPressed; }
      set { m_pageHomeEndKeyPressed = value; }
    }

    /// <summary>
    /// False only while base mouse-up processing runs; SimplyGridView_MouseClick opens popups only
    /// while it is true.
    /// </summary>
    private bool HandlePopup
    {
      get { return m_handlePopup; }
      set { m_handlePopup = value; }
    }

    /// <summary>
    /// Row of the last click handled by SimplyGridView_MouseClick; an image click opens the popup
    /// only when it matches the current row, so the first click selects the row and a second one
    /// opens it, unless the column always pops up.
    /// </summary>
    private int PrevRow
    {
      get { return m_prevRow; }
      set { m_prevRow = value; }
    }

    /// <summary>
    /// Reads the text from the column under the mouse pointer when that column supplies one, else
    /// an empty string; assignments are ignored.
    /// </summary>
    public string StatusString
    {
      get { Point pt = PointToClient(Cursor.Position);
            HitTestInfo info = this.HitTest(pt.X, pt.Y);
            if (info.ColumnIndex >= 0 && info.ColumnIndex < Columns.Count
              && Columns[info.ColumnIndex] is IStatusString)
            {
              return ((IStatusString)Columns[info.ColumnIndex]).StatusString;
            }
            return "";
      }
      
      set { }
    }


    public bool CanCut
    {
      // Cutting is allowed exactly when pasting is: an editor is open and the current cell is not
      // read-only.
      get { return CanPaste; }
    }

    public bool CanCopy
    {
      get { return CurrentCell != null; }
    }

    public bool CanPaste
    {
      get { return (EditingControl != null) && !this.CurrentCell.ReadOnly; }
    }

    /// <summary>
    /// Returns the edited text of the current cell and then clears its value; returns an empty
    /// string when cutting is not allowed.
    /// </summary>
    public string DoCut()
    {
      string value = string.Empty;
      if (CanCut)
      {
        value = CurrentCell.EditedFormattedValue.ToString();
        CurrentCell.Value = string.Empty;
      }
      return value;
    }

    public string DoCopy()
    {
      string value = string.Empty;
      if (CanCopy)
      {
        value = CurrentCell.EditedFormattedValue.ToString();
      }
      return value;
    }

    public void DoPaste(string value)
    {
      if (CanPaste)
      {
        CurrentCell.Value = value;
      }
    }
    #region [--------------------Class Declarations]

    private bool m_useSortHoverImage = false;

    private bool m_arrowKeyPressed          = false;
    private bool m_pageHomeEndKeyPressed    = false;
    private bool m_canTabOnReadOnly         = false;

    private bool m_handlePopup              = true;
    private int m_prevRow                   = 0;
    private bool m_mouseDown                = false;
    private bool m_mouseDownInCell          = false;
    private bool m_useSolidSortImages       = false;
    private Bitmap m_asc                    = null;
    private Bitmap m_ascHover               = null;
    private Bitmap m_dsc                    = null;
    private Bitmap m_dscHover               = null;
    private Rectangle m_sortImageRect       = Rectangle.Empty;
    private Rectangle m_printBounds;
    private string m_subHeading;
    private int m_currentPrintRow           = 0;
    private bool m_isZeroBlank              = false;
    private bool m_isZeroDecimalDash        = false;
    private bool m_emptyLineShowBlanks      = true;
    private bool m_skipReadOnly             = true;
    private int m_hoverColumnIdx            = -1;
    private bool m_useActiveHeader          = false;
    private bool m_donotValidate            = false;
    /// <summary>
    /// While true, SetCurrentCellAddressCore reports success without moving the current cell.
    /// </summary>
    public bool m_rentrant                  = false;

    private const int Header_Height     = 20;
    private const int VerticalScrollBarGapWidth = 3;
    /// <summary>
    /// The Windows key-down message id, compared in ProcessCmdKey.
    /// </summary>
    private const int WM_KEYDOWN        = 0x0100;

    #endregion
    #region [----------------------Helper Methods]

    public void UnregisterGotFocus()
    {
      this.GotFocus -= SimplyGridView_GotFocus;
    }

    /// <summary>
    /// When the grid gains focus on the first row's first column and that column is a text column
    /// that is skipped on focus or read-only, the current cell moves forward to the next tabbable
    /// cell.
    /// </summary>
    public void SimplyGridView_GotFocus(object sender, EventArgs e)
    {
      TextColumn srcColumn = null;

      if (CurrentCell == null)
        return;

      if (CurrentCell.ColumnIndex != -1)
        srcColumn = Columns[CurrentCell.ColumnIndex] as TextColumn;

      // only when the current cell is the first row, first column and the column is a text column
      if (CurrentCell.RowIndex != 0 || CurrentCell.ColumnIndex != 0 || srcColumn == null)
        return;

      if (srcColumn.SkipOnFocus || CurrentCell.ReadOnly)
      {
        SetToNextCell(true);
      }
    }


    /// <summary>
    /// Returns the tallest height needed by the wrapping cells in the row, never less than
    /// rowHeight. Example: font height 13, row height 18, 3 wrapped lines give 39 + 5 = 44. The
    /// cell in the skipped column and non-wrapping cells are ignored.
    /// </summary>
    public static int GetMaxCellHeight(int skipcolidx, DataGridViewRow row, Font defaultFont, int rowHeight)
    {
      int max = rowHeight;
      foreach (DataGridViewCell cell in row.Cells)
      {
        if (cell.ColumnIndex == skipcolidx) continue;
        if (cell.Style.WrapMode != DataGridViewTriState.True) continue;

        Font cellFont = cell.Style.Font;
        if (cellFont == null)
          cellFont = defaultFont;

        int w = cell.Size.Width - cell.Style.Padding.Right - cell.Style.Padding.Left;
        string val = cell is TextCell ? ((TextCell)cell).GetFormattedValue().ToString() : cell.FormattedValue.ToString();
        int rows = Sage50UIControlSupport.GetStringRows(val, w, cellFont).Count;
        int height = rows * cellFont.Height;
        if (cellFont.Height < rowHeight)
          height += rowHeight - cellFont.Height;
        if (height > max)
          max = height;
      }
      return max;
    }

        #endregion

        #region [----------------------Header Dropdown popup stuff]
    public void SetFocus(int columnIndex, int rowIndex)
    {
      // Goes through the override as a mouse move, which bypasses read-only skipping and row
      // validation.
      if (rowIndex < Rows.Count && columnIndex < Columns.Count)
        SetCurrentCellAddressCore(columnIndex, rowIndex, true, false, true);
    }

    public void SetFocusByInvoke(int columnIndex, int rowIndex) {
      // Posted to the message loop, so the move and the start of editing happen after the current
      // event finishes.
      this.BeginInvoke(new ChangeCellFocus(this.SetCurrentCell), new object[] { columnIndex, rowIndex });
    }

    /// <summary>
    /// Raises cell validation for the current cell, then finds the next (or previous) tabbable cell
    /// from the current column's display index and moves there when it is inside the grid; running
    /// off the grid leaves the cell where it is.
    /// </summary>
    public void SetToNextCell(bool moveNext) {
      int nextcolidx = this.Columns[CurrentCell.ColumnIndex].DisplayIndex;
      int nextrowidx = CurrentCell.RowIndex;
      OnCellValidated(new DataGridViewCellEventArgs(nextcolidx, nextrowidx));
      CalculateNextCell(ref nextcolidx, ref nextrowidx, moveNext);

      if (nextrowidx < Rows.Count &&
          nextcolidx < Columns.Count)
        SetCurrentCellAddressCore(nextcolidx, nextrowidx, true, false, true);
    }

    /// <summary>
    /// Gets the first displayed item of the supplied row
    /// </summary>
    /// <param name="row"></param>
    /// <returns></returns>
    public DataGridViewCell GetFirstDisplayCell(int row)
    {
      // CalculateNextCell begins at display index 0, and the result counts only when it stays on
      // the same row; otherwise the row has no tabbable cell and null is returned.
      int columnIndex = 0;
      int rowIndex = row;
      // The search starts after display index 0, so that column is tested as a stop here.
      ISimplyGridColumn first = GetColumnByDisplayIndex(0) as ISimplyGridColumn;
      if (first != null && (!first.IsReadOnly(row) || !SkipReadOnly || first.CanTabWhenReadOnly(row)) && first.DataGridViewColumn.Visible)
        return this[first.DataGridViewColumn.Index, row];
      CalculateNextCell(ref columnIndex, ref rowIndex, true);

      if (rowIndex == row)
        return this[columnIndex, rowIndex];
      return null;

    }

    public bool IsOnLastTabbableColumn()
    {

			// True when the next tabbable cell is on another row or off the grid, which means the
			// current cell is the row's last tabbable one.
			int nextcolidx = this.Columns[CurrentCell.ColumnIndex].DisplayIndex;
			int nextrowidx = CurrentCell.RowIndex;
			CalculateNextCell(ref nextcolidx, ref nextrowidx, true);

			if (nextrowidx != CurrentCell.RowIndex) 
				return true; // at this point, on the last tabbable cell

			return false;
    }

		public bool ValidateCurrentRow()
		{
			if (CurrentRow == null)
				return true; 
			// With no current row there is nothing to reject, so it counts as valid.
			return ValidRow(CurrentRow.Index);
		}

		/// <summary>
		/// Finish current cell editing
		/// </summary>
		/// <param name="cancelBeginEdit">True: Prevents this event attempting to start edit on the new cell, valid if cell is not in edit mode</param>
		/// <returns></returns>
		public Boolean FinishCurrentCellEditing(Boolean cancelBeginEdit)
		{
      // Clearing CurrentCell forces the edit to commit. If the cell stays current, validation
      // refused and false is returned. Restoring the cell would start editing again under
      // EditOnEnter, so with cancelBeginEdit a canceller is attached just for that assignment. Not
      // editing returns true at once.
      DataGridViewCell origCell = CurrentCell; // so we can find the row, to Invalidate it
			if (IsCurrentCellInEditMode)
			{
				try
				{
					// Attempt to end edit on new row (triggered by this CurrentCell assignment) fails iff not IsCurrentCellInEditMode
					CurrentCell = null;
					if (CurrentCell != null)
					{
						// Still in edit mode, we failed
            return false; 
					}

					if (cancelBeginEdit)
						CellBeginEdit += GridViewControl_CancelCellBeginEdit;

					CurrentCell = origCell;

					if (cancelBeginEdit)
					  CellBeginEdit -= GridViewControl_CancelCellBeginEdit;

					EndEdit();
          InvalidateRow(origCell.RowIndex);
				}
				catch (InvalidOperationException)
				{
					// The temporary canceller is detached on failure as well, so later edits are
					// not blocked.
					if (cancelBeginEdit)
						CellBeginEdit -= GridViewControl_CancelCellBeginEdit;
					BeginEdit(true);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Public access to the protected row-enter routine.
		/// </summary>
		public void DoOnRowEnter(DataGridViewCellEventArgs e)
		{
			OnRowEnter(e);
		}

		/// <summary>
		/// Keyboard moves that are not arrow or paging keys skip read-only cells whose column
		/// refuses tab stops. A TextColumn's CellSkip handler can force a skip by returning Valid
		/// false. Example: tabbing from display column 2 into read-only column 3 on the same row
		/// searches forward for the next editable cell. Moves past the grid's ends hand focus to
		/// neighbouring controls.
		/// </summary>
		protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
		{
      if (m_rentrant) return true;
      ISimplyGridColumn col = null;
      if (columnIndex != -1)
        col = Columns[columnIndex] as ISimplyGridColumn;
      GridValidEventHandler ev = null;
      if (col is TextColumn)
        ev = (col as TextColumn).CellEditable;
      else if (col is CheckBoxColumn)
        ev = (col as CheckBoxColumn).CellEditable;
      else if (col is ComboBoxColumn)
        ev = (col as ComboBoxColumn).CellEditable;
      // A mouse selection is forced only when the target column has no CellEditable handler.
      bool forceMouseSelection = throughMouseClick && col != null && ev == null;
      if (!ArrowKeyPressed && !PageHomeEndKeyPressed && SkipReadOnly && !(ReadOnly && CanTabOnReadOnly)
				&& !throughMouseClick && (columnIndex != -1 || rowIndex != -1)) {
        int nextcol = columnIndex;
        int nextrow = rowIndex;
        int currentRow = rowIndex;
        HandlePopup = true;
        PrevRow = rowIndex;
        if (CurrentCell != null && Columns[columnIndex] is ISimplyGridColumn) {
          object gridLine = Rows[rowIndex].DataBoundItem;
          bool isReadOnly = col.IsReadOnly(gridLine);
          bool moveOver = isReadOnly && !forceMouseSelection && !col.CanTabWhenReadOnly(gridLine);
          currentRow = CurrentCell.RowIndex;
          bool goesSomeplace = !isReadOnly && !throughMouseClick;
          ISimplyGridColumn curCol = Columns[CurrentCell.ColumnIndex] as ISimplyGridColumn;
          TextColumn tc = col as TextColumn;
          if (curCol != null && goesSomeplace && tc != null && tc.CellSkip != null) {
            GridValidEventArgs gvv = CreateGridValidEventArgs(columnIndex, rowIndex);
            gvv.CurrentItem = curCol.ColumnID;
            tc.CellSkip(this, gvv);
            moveOver = !gvv.Valid;
          }
          if (moveOver) {
            nextcol = col.DataGridViewColumn.DisplayIndex;
            bool forward;
            // Direction: forward when moving down, backward when moving up; on the same row it
            // depends on whether the target lies right of the current column.
            if (rowIndex > CurrentCell.RowIndex) forward = true;
            else if (rowIndex < CurrentCell.RowIndex) forward = false;
            else forward = Columns[CurrentCell.ColumnIndex].DisplayIndex < col.DataGridViewColumn.DisplayIndex;
            CalculateNextCell(ref nextcol, ref nextrow, forward);
          }
        }

        // if we just changed rows, validate the row we are leaving
        if (nextrow != rowIndex && rowIndex == CurrentCell.RowIndex) {
          if (!ValidRow(rowIndex)) {
            BeginEdit(true);
            return false;
          }
        }

        if (nextrow >= 0 && nextrow < Rows.Count) {
          bool result = base.SetCurrentCellAddressCore(nextcol, nextrow, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
          if (CurrentCell != null && SelectionMode == DataGridViewSelectionMode.FullRowSelect && CurrentCell.RowIndex != currentRow) {
            // In full-row mode the previous row is deselected unless multi-select is on and Shift
            // is held, or nothing was selected; the new row is then selected.
            if (!MultiSelect || (!ShiftModifierKeyPressed && SelectedRows.Count > 0))
              Rows[currentRow].Selected = false;
            Rows[CurrentCell.RowIndex].Selected = true;
          }
          return result;
        }
        else {

					// Past the last row, focus moves forward out of the grid; before the first row
					// it moves backward.
					var doAddNewLine = (nextrow >= Rows.Count);
					FocusNextTabbableControl(this, doAddNewLine);
          return true;
        }
      }

      return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
		}

        /// <summary>
        /// Left double clicks on data cells go to the column when it implements the click
        /// interface.
        /// </summary>
        protected virtual void SimplyGridView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            HitTestInfo info = HitTest(e.X, e.Y);
            if (info.ColumnIndex == -1 || info.RowIndex == -1)
                return;
            if (Columns[info.ColumnIndex] is IGridClickEventsHandler)
            {
                ((IGridClickEventsHandler)Columns[info.ColumnIndex]).DoubleClickEventHandler(info.RowIndex);
            }
        }

        /// <summary>
        /// Leaving the grid clears the header highlight and repaints the header it was on.
        /// </summary>
        protected virtual void SimplyGridView_MouseLeave(object sender, EventArgs e) {
          if (m_hoverColumnIdx != -1)
            this.InvalidateCell(m_hoverColumnIdx, -1);
          m_hoverColumnIdx = -1;

      }

        /// <summary>
        /// Header hover first switches the solid arrow's hover image and repaints that header.
        /// Active-header tracking then highlights the hovered header, repainting the old and new
        /// ones, and returns before drill handling. Data-cell moves update the column's drill state
        /// and repaint the cells whose drill state changed.
        /// </summary>
        protected virtual void SimplyGridView_MouseMove(object sender, MouseEventArgs e)
        {
          HitTestInfo info = HitTest(e.X, e.Y);
          if (info.ColumnIndex == -1) return; // none of this applies between columns

          if (UseSolidSortImages)
          {
            if (info.RowIndex == -1 && !m_mouseDown) // just a col header
              // always invalidate, there is cell bkg before the sorting
              // arrow, and I don't know how to invalidate just the picture
            {
              if (!m_sortImageRect.IsEmpty && m_sortImageRect.Contains(e.Location))
                m_useSortHoverImage = true;
              else
                m_useSortHoverImage = false;
              InvalidateCell(info.ColumnIndex, info.RowIndex);
            }
          }
          if (UseActiveHeader)
          {
            if (info.RowIndex == -1 && !m_mouseDown)
            {
              int oldidx = m_hoverColumnIdx;
              m_hoverColumnIdx = info.ColumnIndex;
              if (oldidx != m_hoverColumnIdx)
              {
                InvalidateCell(m_hoverColumnIdx, info.RowIndex);
                if (oldidx != -1)
                  InvalidateCell(oldidx, info.RowIndex); //old one erased
              }
              return;
            }
            else
            {
              if (m_hoverColumnIdx != -1)
                InvalidateCell(m_hoverColumnIdx, -1);
              m_hoverColumnIdx = -1;
            }
          }


          ISimplyGridColumn column = Columns[info.ColumnIndex] as ISimplyGridColumn;

          if (column != null && column.ColumnDrillInfo != null)
          {
              // The drilled row is compared before and after, so only the cell losing and the cell
              // gaining the drill state are repainted.
              int beforeOver = column.ColumnDrillInfo.InDrillForRow;
              column.ColumnDrillInfo.MouseMove(Columns[info.ColumnIndex], GetMouseCellBounds(info),
                  new Point(e.X, e.Y), info.RowIndex);
              if (beforeOver != column.ColumnDrillInfo.InDrillForRow)
              {
                  if (beforeOver != -1) InvalidateCell(this[info.ColumnIndex, beforeOver]);
                  if (column.ColumnDrillInfo.InDrillForRow != -1)
                      InvalidateCell(this[info.ColumnIndex, column.ColumnDrillInfo.InDrillForRow]);
              }
          }
        }

        /// <summary>
        /// Header clicks run the column's header-image handler if it has one, or toggle a boolean
        /// header that is not checkbox-style. Data clicks act only on the current row: they toggle
        /// a boolean cell or the boolean column linked to a text column, or, for popup cells, open
        /// the popup when the click lands on the image. Exceptions are swallowed.
        /// </summary>
        protected virtual void SimplyGridView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            try
            {
                HitTestInfo hitTestInfo = this.HitTest(e.X, e.Y);
                if (hitTestInfo.ColumnIndex == -1)
                    return;

                // Mouse is over header column
                if (hitTestInfo.RowIndex == -1)
                {
                    IImageHeaderColumn headerColumn = Columns[hitTestInfo.ColumnIndex] as IImageHeaderColumn;
                    if (headerColumn == null)
                        return;
                    if (headerColumn.ColumnHeaderImageInfo.ColumnHeaderClicked != null)
                    {
                        headerColumn.ColumnHeaderImageInfo.ColumnHeaderClicked(this, new GridEventArgs());
                        return;
                    }
                    IBooleanHeaderColumn boolHeaderColumn = Columns[hitTestInfo.ColumnIndex] as IBooleanHeaderColumn;
                    if (boolHeaderColumn == null)
                        return;
                    CheckBoxColumn cbColumn = Columns[hitTestInfo.ColumnIndex] as CheckBoxColumn;
                    if (cbColumn != null && cbColumn.HeaderType == CheckBoxColumnInfo.CBHeaderType.CheckBox)
                        return;
                    boolHeaderColumn.BooleanColumnHeaderInfo.ClickColumnHeader(null);
                    return;
                }

                if (CurrentCell == null)
                    return;

                // mouse is over data rows
                if (hitTestInfo.RowIndex != CurrentCell.RowIndex)
                    return;

                // a click on a boolean cell, or on a text cell linked to a boolean column, toggles the value
                int boolColIdx1 = -1;
                if (base[hitTestInfo.ColumnIndex, hitTestInfo.RowIndex] is BooleanCell)
                    boolColIdx1 = hitTestInfo.ColumnIndex;
                else if (base[hitTestInfo.ColumnIndex, hitTestInfo.RowIndex] is TextCell) {
                    TextColumn srcColumn = Columns[hitTestInfo.ColumnIndex] as TextColumn;
                    // BoolColumnIdCellClick holds the id of a boolean column; a negative value
                    // means the text cell is not linked.
                    if (srcColumn.BoolColumnIdCellClick >= 0) {
                        for (int colIdx = 0; colIdx < Columns.Count; colIdx++)
                            if (Columns[colIdx] is BooleanColumn && (Columns[colIdx] as BooleanColumn).ColumnID == srcColumn.BoolColumnIdCellClick)
                            {
                                boolColIdx1 = colIdx;
                                break;
                            }
                    }
                }

                if (boolColIdx1 >= 0) {

                  BooleanColumn bCol = Columns[boolColIdx1] as BooleanColumn;
                  bCol.SwitchValue(this[boolColIdx1, hitTestInfo.RowIndex].RowIndex);
                  this.Invalidate();
                  return;
                }

                // PrevRow is updated on every non-popup or missed click, so the next image click
                // in this row counts as a second click.
                IPopupCell popUpCell = CurrentCell as IPopupCell;

                if (popUpCell == null)
                {
                    PrevRow = CurrentRow.Index;
                    return;
                }

                // If image was not shown bail
                if (!popUpCell.ShowImage(hitTestInfo.RowIndex))
                {
                    PrevRow = CurrentRow.Index;
                    return;
                }

                IPopupColumn col = Columns[hitTestInfo.ColumnIndex] as IPopupColumn;

                int colLeftX = GetColumnStartX(Columns[hitTestInfo.ColumnIndex]);
                int imgWidth = (CurrentCell as IPopupCell).GetImageWidth();

                // Clicked on image?
                if (!col.ShowImageLeft)
                {
                    // With the image on the right, its left edge is the column's start plus its
                    // width minus the image width, and any click beyond it counts as an image
                    // click.
                    colLeftX += col.GetWidth() - (CurrentCell as IPopupCell).GetImageWidth();
                    if (e.X > colLeftX)
                    {
                        
                        // Reassigning the same current cell forces a commit and validation before
                        // the popup opens.
                        if (ValidateRowOnImageClick && CurrentCell == this[hitTestInfo.ColumnIndex, hitTestInfo.RowIndex] 
                          && Columns[hitTestInfo.ColumnIndex] is TextColumn) {
                              CurrentCell = null;
                              CurrentCell = this[hitTestInfo.ColumnIndex, hitTestInfo.RowIndex];
                        }
                        if (HandlePopup) {
                            if (PrevRow == CurrentRow.Index || col.AlwaysPopup)
                                col.Popup();

                            PrevRow = CurrentRow.Index;
                        }
                        return;
                    }
                    PrevRow = CurrentRow.Index;
                }
                else
                {
                    // With the image on the left, the click must fall between the column start and
                    // the image's right edge.
                    if (e.X > colLeftX && e.X < colLeftX + imgWidth)
                    {
                      if (ValidateRowOnImageClick && CurrentCell == this[hitTestInfo.ColumnIndex, hitTestInfo.RowIndex] 
                        && Columns[hitTestInfo.ColumnIndex] is TextColumn) {
                          CurrentCell = null;
                          CurrentCell = this[hitTestInfo.ColumnIndex, hitTestInfo.RowIndex];
                      }
                      if (HandlePopup) {
                        if (PrevRow == CurrentRow.Index || col.AlwaysPopup)
                          col.Popup();

                        PrevRow = CurrentRow.Index;
                      }
                      return;
                    }
                    else
                    {
                      PrevRow = CurrentRow.Index;
                    }
                }
            }
            catch
            { }
        }

        #endregion

  #region [----------------------C++ --]

  /// <summary>
  /// Native keyboard-state calls used by ProcessCmdKey to clear Shift temporarily.
  /// </summary>
  [DllImport("user32.dll")]
  public static extern int GetKeyboardState(ref byte pbKeyState);

  [DllImport("user32.dll")]
  public static extern int SetKeyboardState(ref byte pbKeyState);

  /// <summary>
  /// True means the key would make the text invalid, so callers use the result as KeyPress's
  /// Handled to reject it; the selection start and length let the validator judge text that the key
  /// would replace.
  /// </summary>
  protected virtual bool ValidateDecimalInput(KeyPressEventArgs  e, TextBox textBox, IDecimalColumn column)
        {
          if (column.AllowNegative)
            return Validator.IsInvalidDecimalInput(e.KeyChar, textBox.Text, column.Decimals, textBox.SelectionStart, textBox.SelectionLength);
          else
            return Validator.IsInvalidPositiveDecimalInput(e.KeyChar, textBox.Text, column.Decimals, textBox.SelectionStart, textBox.SelectionLength);
        }

        #endregion 

        #region [--------------Event handlers]

        /// <summary>
        /// Attached only for the duration of one CurrentCell assignment in
        /// FinishCurrentCellEditing.
        /// </summary>
        void GridViewControl_CancelCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Rectangle for the column under the pointer, with top 0 and template height; it is the
        /// same for every row and is given to the drill logic.
        /// </summary>
        private Rectangle GetMouseCellBounds(HitTestInfo info) {
          return new Rectangle(GetColumnStartX(Columns[info.ColumnIndex])
            , 0
            , Columns[info.ColumnIndex].Width, RowTemplate.Height);
        }

        /// <summary>
        /// Example: m_startPoint 1 with visible widths 100 and 80 before the column gives 0 + 180 =
        /// 180; hidden columns add nothing.
        /// </summary>
        private int GetColumnStartX(DataGridViewColumn column) {
          int xvalue = m_startPoint - 1;
          for (int i = column.DisplayIndex - 1; i >= 0; i--) {
            DataGridViewColumn col = GetColumnByDisplayIndex(i);
            xvalue += col.Visible ? col.Width : 0;
          }
          return xvalue;
        }
        #endregion

        #region [--------------------Private Methods:]

      /// <summary>
      /// Focuses the first enabled sibling whose tab index matches, then reports whether the grid
      /// lost focus; a disabled match stops nothing, and the search continues.
      /// </summary>
      private bool FocusByTabIndex(int tab)
      {
        foreach (Control ctrl in Parent.Controls)
        {
          if (ctrl.TabIndex == tab)
          {
            if (ctrl.Enabled)
            {
              ctrl.Focus();
              break;
            }
          }
        }

        return !Focused;
      }

 

        #region [----------------------Validating event handlers ---]
        /// <summary>
        /// Raises the text column's CellValidated event and the combo column's validated callback;
        /// exceptions from either are ignored.
        /// </summary>
        private void SimplyGridView_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
          try {
            TextColumn srcCol = Columns[e.ColumnIndex] as TextColumn;
            if (srcCol != null) {
              if (srcCol.CellValidated != null)
                srcCol.CellValidated(this, CreateGridEventArgs(e.ColumnIndex, e.RowIndex));
            }
            ComboBoxColumn cboCol = Columns[e.ColumnIndex] as ComboBoxColumn;
            if (cboCol != null)
              cboCol.OnCellValidated(CreateGridEventArgs(e.ColumnIndex, e.RowIndex));
          } catch { }
        }

        private void SimplyGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
          // Validation runs only when enabled and when neither the column nor the cell is
          // read-only; the column may cancel through the event arguments.
          if (this.DoValidating() && !Columns[e.ColumnIndex].ReadOnly && !base[e.ColumnIndex, e.RowIndex].ReadOnly) {
            if (Columns[e.ColumnIndex] is TextColumn) {
              TextColumn col = Columns[e.ColumnIndex] as TextColumn;
              col.OnCellValidating(e);
            }
            if (Columns[e.ColumnIndex] is ComboBoxColumn) {
              ComboBoxColumn cboCol = Columns[e.ColumnIndex] as ComboBoxColumn;
              cboCol.OnCellValidating(e);
            }
          }
        }

        private void SimplyGridView_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
					// A rejected row cancels the leave, keeping the user on it.
					if (!ValidRow(e.RowIndex))
						e.Cancel = true;
				}

				/// <summary>
				/// True when validation is off or nobody handles LineValidating. On an invalid
				/// result whose CurrentItem is a column id, the current cell moves to that column
				/// in the current row. Any exception, such as a non-IList source, counts as
				/// invalid.
				/// </summary>
				private Boolean ValidRow(int rowIndex)
				{
          if (!DoValidating()) return true;
            try {
              if (this.LineValidating != null) {
                GridValidEventArgs gridArgs = new GridValidEventArgs((DataSource as IList)[rowIndex]);
                LineValidating(this, gridArgs);
                if (!gridArgs.Valid && gridArgs.CurrentItem != null) {
                  int id = (int)gridArgs.CurrentItem;
                  foreach (DataGridViewColumn c in Columns) {
                    if (c is ISimplyGridColumn && (c as ISimplyGridColumn).ColumnID == id) {
                      this.CurrentCell = this[c.Index, this.CurrentCell.RowIndex];
                    }
                  }
                }
                return gridArgs.Valid;
              }
            }
	          catch {
	            return false;
	          }
            return true;
				}
        #endregion

        #region [--------------------Event Handlers - validate Key-board input ---]

        /// <summary>
        /// Runs each time an editor is shown. Rows past the bound item count, such as the new-row
        /// placeholder, are left alone. Handlers are removed before being added because the same
        /// editor is reused across cells, and duplicates would fire twice.
        /// </summary>
        private void SimplyGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
          if (CurrentCell.RowIndex >= GetSourceCount())
            return;

          if (e.Control is TextBox) {
            TextBox tb = e.Control as TextBox;
            TextColumn col = Columns[CurrentCell.ColumnIndex] as TextColumn;
            if (col != null)
              tb.MaxLength = (int)col.MaxLength;
            tb.KeyPress -= EditingControl_KeyPress;
            tb.KeyPress += EditingControl_KeyPress;
            if (col != null && col.ColumnDrillInfo != null)
            {
                tb.TextChanged -= EditingControl_TextEdited;
                tb.TextChanged += EditingControl_TextEdited;
            }
            // Combo columns that edit through a text box are made read-only for typing.
            if (col == null && Columns[CurrentCell.ColumnIndex] is ComboBoxColumn)
              CurrentCell.ReadOnly = true;
          }
          if (CurrentCell is BooleanCell)
            CurrentCell.ReadOnly = true;
          else if (Columns[CurrentCell.ColumnIndex] is ISimplyGridColumn) {
            try {
              // Read-only state is refreshed from the column per row; a failed lookup keeps the
              // current state.
              CurrentCell.ReadOnly = (Columns[CurrentCell.ColumnIndex] as ISimplyGridColumn).IsReadOnly(CurrentCell.RowIndex);
            } catch { }
          }
          if (!CurrentCell.ReadOnly && e.Control is TextBox) {
            TextBox tb = e.Control as TextBox;
            tb.KeyPress -= SimplyDecimal_KeyPress;
            tb.KeyPress -= SimplyTextColumn_KeyPress;
            // Decimal columns get the numeric filter; all other editable text cells get the length
            // and character filter.
            if (Columns[CurrentCell.ColumnIndex] is IDecimalColumn)
              tb.KeyPress += SimplyDecimal_KeyPress;
            else
              tb.KeyPress += SimplyTextColumn_KeyPress;
          }
        }

        /// <summary>
        /// Control characters pass through. A printable key is rejected with a beep when the text
        /// is already at maximum length with nothing selected to replace, or when the column
        /// disallows the character.
        /// </summary>
        void SimplyTextColumn_KeyPress(object sender, KeyPressEventArgs e)
        {
          if (Char.IsControl(e.KeyChar))
            return;

          TextBox tbox = sender as TextBox;
          TextColumn textCol = Columns[CurrentCell.ColumnIndex] as TextColumn;
          if (tbox.Text.Length >= textCol.MaxLength && tbox.SelectionLength == 0) {
            Win32Invoke.MessageBeep(1u);
            e.Handled = true;
          }
          else if (!textCol.CharAllowed(e.KeyChar)) {
            Win32Invoke.MessageBeep(1u);
            e.Handled = true;
          }
        }

        /// <summary>
        /// Width in pixels of the string in 8-point Tahoma, measured with the GDI text renderer.
        /// </summary>
        private int MeasureStringLength(Graphics dc, string str)
        {
          int length = 0;
          using (Font f = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, System.Convert.ToByte(0)))
          {
            length = TextRenderer.MeasureText(dc, str, f).Width;
          }

          return length;
        }

        /// <summary>
        /// Any printable key while editing the last row triggers AddNewLine, so a new line exists
        /// before the text is committed.
        /// </summary>
        void EditingControl_KeyPress(object sender, KeyPressEventArgs e)
        {
          if (!Char.IsControl(e.KeyChar))
            AddNewLine();
        }

        /// <summary>
        /// Used only for drill columns; any non-empty text triggers AddNewLine.
        /// </summary>
        void EditingControl_TextEdited(object sender, System.EventArgs args) 
        {
            if (sender is TextBox && (sender as TextBox).Text != string.Empty)
                    AddNewLine();
        }

        void SimplyDecimal_KeyPress(object sender, KeyPressEventArgs e)
        {
          // The grid-wide negative rule is checked before the column's own decimal rule.
          if (e.KeyChar == '-' && !AllowNegative)
          {
            e.Handled = true;
            return;
          }

          TextBox tbox = sender as TextBox;
          IDecimalColumn col = Columns[CurrentCell.ColumnIndex] as IDecimalColumn;
          e.Handled = ValidateDecimalInput(e, tbox, col);
        }

        /// <summary>
        /// Link cells of exactly LinkColumn type swap to selection link colours on the current
        /// cell, or on the whole current row in full-row mode. Text columns then run the
        /// CellBeforeEdit hook while editing, or else the CellFormatting hook, before type-specific
        /// formatting. New rows show blank.
        /// </summary>
        protected virtual void SimplyGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
                return;

            #region
	          if (Columns[e.ColumnIndex].GetType() == typeof(LinkColumn)) {
	            LinkColumn dbc = (LinkColumn)Columns[e.ColumnIndex];
	            if ((CurrentCell.ColumnIndex == e.ColumnIndex && CurrentCell.RowIndex == e.RowIndex)
	              || (SelectionMode == DataGridViewSelectionMode.FullRowSelect && CurrentCell.RowIndex == e.RowIndex)) {
						  ((DataGridViewLinkCell)Rows[e.RowIndex].Cells[e.ColumnIndex]).LinkColor = dbc.SelectionLinkColor;
						  ((DataGridViewLinkCell)Rows[e.RowIndex].Cells[e.ColumnIndex]).ActiveLinkColor = dbc.SelectionActiveLinkColor;
	            }
	            else {
							  ((DataGridViewLinkCell)Rows[e.RowIndex].Cells[e.ColumnIndex]).LinkColor = ((DataGridViewLinkColumn)Columns[e.ColumnIndex]).LinkColor;
						  ((DataGridViewLinkCell)Rows[e.RowIndex].Cells[e.ColumnIndex]).ActiveLinkColor = ((DataGridViewLinkColumn)Columns[e.ColumnIndex]).ActiveLinkColor;
	            }
	          }
            #endregion


        if (!(Columns[e.ColumnIndex] is TextColumn))
                return;
            if (Rows[e.RowIndex].IsNewRow)
            {
                e.Value = "";
                return;
            }
            bool valueChanged = false;
            TextColumn txtCol = Columns[e.ColumnIndex] as TextColumn;
            if (IsCurrentCell(e.ColumnIndex, e.RowIndex) && CurrentCell.IsInEditMode
                && txtCol.CellBeforeEdit != null) {
                GridEventArgsWithColumnID args = new GridEventArgsWithColumnID();
                args.SelectedLine = GetLineByIndex(e.RowIndex);
                args.CurrentItem = this[e.ColumnIndex, e.RowIndex].Value;
                args.ColumnID = txtCol.ColumnID;
                // The editing hook runs only for a bound line and receives the formatted value
                // rather than the raw cell value; valueChanged ensures type formatting still runs
                // afterwards.
                if (args.SelectedLine != null) {
                    args.CurrentItem = e.Value;
                    txtCol.CellBeforeEdit(Columns, args);
                    e.Value = args.CurrentItem;
                    valueChanged = true;
                }
            }
            else if (txtCol.CellFormatting != null)
            {
              GridEventArgsWithColumnID args = new GridEventArgsWithColumnID();
              args.SelectedLine = GetLineByIndex(e.RowIndex);
              args.CurrentItem = this[e.ColumnIndex, e.RowIndex].Value;
              args.ColumnID = txtCol.ColumnID;
              txtCol.CellFormatting(Columns, args);
              e.Value = args.CurrentItem;
            }

            // Type formatting runs after an editing hook, or when the column has no formatting
            // hook of its own, so a hook's output is not reformatted.
            if ((Columns[e.ColumnIndex] is IntegerColumn) &&
                  (valueChanged || (Columns[e.ColumnIndex] as IntegerColumn).CellFormatting == null))
                FormatIntegerCell(e);
            else if ((Columns[e.ColumnIndex] is BooleanColumn) &&
               (valueChanged || (Columns[e.ColumnIndex] as BooleanColumn).CellFormatting == null))
                FormatBooleanCell(e);
            else if ((Columns[e.ColumnIndex] is IDecimalColumn) &&
                (valueChanged || (Columns[e.ColumnIndex] as TextColumn).CellFormatting == null))
                FormatDecimalCell(e);
            else if ((Columns[e.ColumnIndex] is ImageColumn) &&
                        (valueChanged || (Columns[e.ColumnIndex] as ImageColumn).CellFormatting == null))
            {
              e.Value = "";
            }
        }

      /// <summary>
      /// A ShowNoneBlankesLine subscriber takes priority, with Valid false meaning blank; otherwise
      /// an IEmptyCheck item decides when EmptyLineShowBlanks is on; otherwise the line is not
      /// blank.
      /// </summary>
      private bool ShowBlanks(int rowIndex)
      {
        if (RowIndexOutOfRange(rowIndex))
          return false;
        if (ShowNoneBlankesLine != null) {
          GridValidEventArgs gridargs = new GridValidEventArgs(Rows[rowIndex].DataBoundItem);
          ShowNoneBlankesLine(this, gridargs);
          return !gridargs.Valid;
        }
        else if (EmptyLineShowBlanks && Rows[rowIndex].DataBoundItem is IEmptyCheck) {
          return (Rows[rowIndex].DataBoundItem as IEmptyCheck).IsEmpty();
        }
        return false;
      }

      private void FormatIntegerCell(DataGridViewCellFormattingEventArgs e)
        {
          IntegerColumn col = Columns[e.ColumnIndex] as IntegerColumn;
          // Zero shows blank only under the grid's ZeroShowAsBlank; the value is assumed to be an
          // int.
          if (ZeroShowAsBlank && ((int)e.Value == 0)) {
               e.Value = "";
          }
        }

        private void FormatBooleanCell(DataGridViewCellFormattingEventArgs e)
        {
            BooleanColumn col = Columns[e.ColumnIndex] as BooleanColumn;
            // Checked in order: a column that draws a mark shows no text, a blank line shows
            // nothing, then the column's true or false string.
            if (col.DrawMark)
                e.Value = "";
            else if (ShowBlanks(e.RowIndex))
                e.Value = "";
            else if ((bool)e.Value)
                e.Value = col.TrueString;
            else
                e.Value = col.FalseString;
        }

        private void FormatDecimalCell(DataGridViewCellFormattingEventArgs e)
        {
          IDecimalColumn col = Columns[e.ColumnIndex] as IDecimalColumn;
          // Zero handling: columns using the grid's format follow ZeroShowAsBlank, then blank
          // lines, then the dash option; other columns follow their own ZeroAsBlank. Example: zero
          // under IsZeroDecimalDash on a non-empty line shows "--  ". Anything left goes through
          // the column's conversion.
          if (col.ConvertToDouble(e.Value) == 0) {
            bool usegridvalue = col.UseGridViewFormat;
            bool zeroasblank = col.ZeroAsBlank;
            if (usegridvalue) {
              if (ZeroShowAsBlank) {
                e.Value = "";
                return;
              }
              else if (!ZeroShowAsBlank && (ShowNoneBlankesLine != null || EmptyLineShowBlanks)) {
                if (ShowBlanks(e.RowIndex)) {
                  e.Value = "";
                  return;
                }
                if (IsZeroDecimalDash) {
                  e.Value = "--  ";
                  return;
                }
              }
            }
            else {
              if (zeroasblank) {
                e.Value = "";
                return;
              }
            }
          }
          e.Value = col.ConvertValue(e.Value);
        }

        private bool IsLastRow(int rowIndex)
        {
            return rowIndex == Rows.Count - 1;
        }
        private bool CanHaveNewRow()
        {
            // Requires the source to be an IBindingList that allows new items.
            return AllowUserToAddRows && (DataSource as IBindingList).AllowNew;
        }
        private GridEventArgs CreateGridEventArgs(int column, int row)
        {
            try
            {
                // Any failure returns empty arguments, so handlers still run.
                return new GridEventArgs(GetLineByIndex(row), this[column, row].Value);
            }
            catch
            {
                return new GridEventArgs();
            }
        }
        private GridValidEventArgs CreateGridValidEventArgs(int column, int row)
        {
            return new GridValidEventArgs(Rows[row].DataBoundItem, this[column, row].Value);
        }

        private void SimplyGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            ISimplyGridColumn column = Columns[CurrentCell.ColumnIndex] as ISimplyGridColumn;
            // Editing is cancelled for cells the column reports read-only in the current row.
            if (column != null && column.IsReadOnly(CurrentCell.RowIndex))
                e.Cancel = true;
        }

        /// <summary>
        /// Takes a display index and returns a collection index when a cell is found. It steps
        /// through display positions, wrapping rows: 4 columns, display 3 on row 0 forward goes to
        /// display 0 on row 1. Leaving the grid returns row -1 or Rows.Count with a display index.
        /// Columns that are not ISimplyGridColumn are passed over.
        /// </summary>
        private void CalculateNextCell(ref int columnIndex, ref int rowIndex, bool forward)
        {
          if (rowIndex < 0 || rowIndex >= Rows.Count) return; // i.e. shift-tab off the beginning of the grid...
                ISimplyGridColumn column = GetColumnByDisplayIndex(columnIndex) as ISimplyGridColumn;
                if (column == null) return;
                // Clears the selection flag on the starting cell so it does not stay highlighted
                // after the move.
                SetSelectedCellCore(column.DataGridViewColumn.Index, rowIndex, false);
                int columnmod = columnIndex;
                int rowmod = rowIndex;
                while (rowmod >= 0 && rowmod < Rows.Count) {
                    if (forward)
                        columnmod++;
                    else
                        columnmod--;

                    if (columnmod < 0) {
                        columnmod = Columns.Count - 1;
                        rowmod--;
                    }
                    else if (columnmod >= Columns.Count) {
                        columnmod = 0;
                        rowmod++;
                    }
                    if (rowmod < 0 || rowmod >= Rows.Count) {
                        rowIndex = rowmod;
                        columnIndex = columnmod;
                        return;
                    }
                    column = GetColumnByDisplayIndex(columnmod) as ISimplyGridColumn;
                    if (column == null) continue;
                    // A cell is tabbable when visible and either editable, skipping is off, or the
                    // column allows tabbing onto read-only cells.
                    if ((!column.IsReadOnly(rowmod) || !SkipReadOnly || column.CanTabWhenReadOnly(rowmod)) && column.DataGridViewColumn.Visible) {
                        column = GetColumnByDisplayIndex(columnmod) as ISimplyGridColumn;
                        if (column != null) {
                            columnIndex = Columns.IndexOf(column.DataGridViewColumn);
                            rowIndex = rowmod;
                            SetSelectedCellCore(columnIndex, rowIndex, false);
                            return;
                        }
                    }
                }
        }

        private bool IsCurrentCell(int columnIndex, int rowIndex)
        {
            return CurrentCell != null
                && columnIndex == CurrentCell.ColumnIndex
                && rowIndex == CurrentCell.RowIndex;
        }


        internal bool DoValidating() {
            return !DoNotValidate;
        }

        private bool RowIndexOutOfRange(int index)
        {
            return index < 0 && index >= (DataSource as IList).Count;
        }


        /// <summary>
        /// Moves focus to the next (or previous) tabbable control after ctrl. When ctrl has no
        /// tabbable sibling, sibling containers are searched up to a TabPage, then the parent
        /// chain, and finally the order wraps to the parent's first or last tabbable child. True
        /// only when some control was focused.
        /// </summary>
        private bool FocusNextTabbableControl(Control ctrl, bool forward)
        {
            Control nextCtrl = FindNextSibling(ctrl, forward, true); // look for a sibling (say, another text box)
            if ((nextCtrl == ctrl || nextCtrl == null) // we are in the last ctrl of its panel
                && ctrl.Parent != null) // no siblings or end of the line at the top level
            {
                for (Control parentSibling = FindNextSibling(ctrl, forward, false);
                    parentSibling != null && !(parentSibling is TabPage);
                    parentSibling = FindNextSibling(parentSibling, forward, false)) // go thru each sibling trying to find a tabbable child
                {
                    if (forward)
                        nextCtrl = FindFirstTabbableChildControl(parentSibling);
                    else
                        nextCtrl = FindLastTabbableChildControl(parentSibling);

                    if (nextCtrl != null) // found a sibling with a tabbable child up or down the line, so go to it and quit 
                        // (either this child is tabbable, or there is a tabbable child in it)
                    {
                        Control activeCtrl = FindActualFocusableControl(nextCtrl, forward);

                        if (activeCtrl != null)
                        {
                            activeCtrl.Focus();
                            return true;
                        }
                    }
                } // end search of enclosing tab controls
                if (ctrl.Parent == null)
                    return false;
                if (FocusNextTabbableControl(ctrl.Parent, forward)) // finally there is no sibling, so try searching parents... 
                    return true;
                // here we are done, no tabbable controls, test if we are tabbing off us!
                if (forward)
                    nextCtrl = FindFirstTabbableChildControl(ctrl.Parent);
                else
                    nextCtrl = FindLastTabbableChildControl(ctrl.Parent);
                if (nextCtrl == null)
                    return false;
            }
            if (nextCtrl != null) // we are into the panel or the cur ctrl has a sibling
            {
                Control activeCtrl = FindActualFocusableControl(nextCtrl, forward);
                if (activeCtrl != null)
                {
                    activeCtrl.Focus();
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Among visible siblings, picks the nearest tab index strictly after (or before) ctrl's
        /// own. Example: indexes 1, 3, 5 from 3 forward give 5. Siblings with the same index are
        /// never chosen; with tabbable set, a sibling must contain a focusable control.
        /// </summary>
        private Control FindNextSibling(Control ctrl, bool forward, bool tabbable) {
            if (ctrl?.Parent == null)
                return null;

            int tabIndex = ctrl.TabIndex;
            Control foundCtrl = null;
            int bestTabIndex = forward ? int.MaxValue : int.MinValue;
            foreach (Control sibling in ctrl.Parent.Controls) {
                if (!sibling.Visible) continue;
                bool isCandidate = forward
                    ? sibling.TabIndex > tabIndex && sibling.TabIndex < bestTabIndex
                    : sibling.TabIndex < tabIndex && sibling.TabIndex > bestTabIndex;
                if (isCandidate && (!tabbable || FindActualFocusableControl(sibling, forward) != null)) {
                    bestTabIndex = sibling.TabIndex;
                    foundCtrl = sibling;
                }
            }
            return foundCtrl;
        }

        /// <summary>
        /// Depth-first: a focusable leaf returns itself; a container returns the result from its
        /// visible child with the lowest tab index that yields one, or itself if nothing inside is
        /// focusable but it is. Ties keep the child met first.
        /// </summary>
        private Control FindFirstTabbableChildControl(Control ctrl) {
            Control foundCtrl = null;
            if (ctrl == null) {
                foundCtrl = null;
            }
            // test this ctrl first
            else if (ctrl.Controls.Count == 0 && IsDirectlyFocusable(ctrl)) {
                foundCtrl = ctrl;
            }
            else if (ctrl.Controls.Count > 0) // test the child controls
            {
                int minTabIndex = int.MaxValue;
                foreach (Control child in ctrl.Controls) {
                    if (!child.Visible) continue;
                    if (child.TabIndex < minTabIndex) {
                        Control thisFoundCtrl = FindFirstTabbableChildControl(child);
                        if (thisFoundCtrl != null) {
                            minTabIndex = child.TabIndex;
                            foundCtrl = thisFoundCtrl;
                        }
                    }
                }
                if (foundCtrl == null && IsDirectlyFocusable(ctrl)) // no child found, but we are tabbable!

                {
                    foundCtrl = ctrl;
						}
					}
					return foundCtrl;
				}

				/// <summary>
				/// Mirror of the first-child search, preferring the highest tab index.
				/// </summary>
				private Control FindLastTabbableChildControl(Control ctrl) {
					Control foundCtrl = null;
					if (ctrl == null) {
						foundCtrl = null;
					}
					// test this ctrl first
					else if (ctrl.Controls.Count == 0 && IsDirectlyFocusable(ctrl)) {
						foundCtrl = ctrl;
					}
					else if (ctrl.Controls.Count > 0) // test the child controls
					{
						int maxTabIndex = int.MinValue;
						foreach (Control child in ctrl.Controls) {
							if (!child.Visible) continue;
							if (child.TabIndex > maxTabIndex) {
								Control thisFoundCtrl = FindLastTabbableChildControl(child);
								if (thisFoundCtrl != null) {
									maxTabIndex = child.TabIndex;
									foundCtrl = thisFoundCtrl;
								}
							}
						}
						if (foundCtrl == null && IsDirectlyFocusable(ctrl)) // no child found, but we are tabbable!
						{
							foundCtrl = ctrl;
						}
					}
					return foundCtrl;
				}

        /// <summary>
        /// The control itself when it can take focus directly; otherwise the first or last
        /// focusable descendant by tab order, depending on direction.
        /// </summary>
        private Control FindActualFocusableControl(Control ctrl, bool forward = true) {
            if (ctrl == null || !ctrl.Visible)
                return null;
            else if (IsDirectlyFocusable(ctrl))
                return ctrl;
            else
                return forward ? FindFirstTabbableChildControl(ctrl) : FindLastTabbableChildControl(ctrl);
		}

		/// <summary>
		/// A control counts when it is a tab stop, enabled and visible; null is never focusable.
		/// </summary>
		private static bool IsDirectlyFocusable(Control ctrl) => ctrl?.TabStop == true && ctrl.Enabled && ctrl.Visible;

		/// <summary>
		/// Target of SetFocusByInvoke: negative or out-of-range addresses are ignored; otherwise
		/// the cell becomes current and editing starts with its text selected.
		/// </summary>
		private void SetCurrentCell(int columnIndex, int rowIndex)
        {
          if (columnIndex < 0 || rowIndex < 0) return;

          // this safety check prevents Access Violations
          if (rowIndex < Rows.Count && columnIndex < Columns.Count)
          {
            CurrentCell = Rows[rowIndex].Cells[columnIndex];
            BeginEdit(true);
          }
        }

        /// <summary>
        /// Signature used when marshalling SetCurrentCell through BeginInvoke.
        /// </summary>
        public delegate void ChangeCellFocus(int colId, int rowId);
        #endregion

    #endregion 

  }
}
