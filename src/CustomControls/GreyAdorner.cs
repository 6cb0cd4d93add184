/*
 * Paints a half-transparent black rectangle over the element it adorns, so that element looks
 * dimmed while this adorner sits in its adorner layer.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace FA.UIFrameShared.CustomControls
{
    /// <summary>
    /// グレー取得用Adorner
    /// </summary>
    public class GreyAdorner : Adorner
    {
        public GreyAdorner(UIElement adornedElement) :
            base(adornedElement)
        {
        }

    #region  Adornerのオーバーライド
        protected override void OnRender(DrawingContext drawingContext)
        {
            // グレーの設定
            SolidColorBrush brush = new SolidColorBrush();
            brush.Color = Colors.Black;
            // Black at opacity 0.5 lets the element underneath show through at half strength; the
            // rectangle starts at the adorner's origin and takes its DesiredSize.
            brush.Opacity = 0.5;
            // グレー取得
            drawingContext.DrawRectangle(brush, null, new Rect(new Point(0, 0), this.DesiredSize));
            base.OnRender(drawingContext);
        }
        #endregion
    }
}
