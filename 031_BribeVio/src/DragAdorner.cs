using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BribeVio
{
    /// <summary>
    /// Draws a see-through copy of the dragged column under the mouse while it is dragged over the
    /// window. The windows move it by setting LeftOffset and TopOffset to the mouse position in the
    /// drag scope; the point where the column was grabbed stays under the mouse.
    /// </summary>
    public class DragAdorner : Adorner
    {
        private readonly UIElement m_child;
        private readonly Point m_grabPoint;
        private double m_leftOffset;
        private double m_topOffset;

        public DragAdorner(UIElement owner, UIElement adornElement, bool useVisualBrush, double opacity, Point grabPoint)
            : base(owner)
        {
            m_grabPoint = grabPoint;
            IsHitTestVisible = false;

            if (useVisualBrush)
            {
                var brush = new VisualBrush(adornElement) { Opacity = opacity };
                m_child = new Rectangle
                {
                    Width = adornElement.RenderSize.Width,
                    Height = adornElement.RenderSize.Height,
                    Fill = brush
                };
            }
            else
            {
                m_child = adornElement;
            }
            AddVisualChild(m_child);
        }

        public double LeftOffset
        {
            get { return m_leftOffset; }
            set { m_leftOffset = value - m_grabPoint.X; _update(); }
        }

        public double TopOffset
        {
            get { return m_topOffset; }
            set { m_topOffset = value - m_grabPoint.Y; _update(); }
        }

        private void _update()
        {
            var layer = Parent as AdornerLayer;
            if (layer != null)
                layer.Update(AdornedElement);
        }

        protected override int VisualChildrenCount { get { return 1; } }

        protected override Visual GetVisualChild(int index) { return m_child; }

        protected override Size MeasureOverride(Size constraint)
        {
            m_child.Measure(constraint);
            return m_child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            m_child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(m_leftOffset, m_topOffset));
            return result;
        }
    }
}
