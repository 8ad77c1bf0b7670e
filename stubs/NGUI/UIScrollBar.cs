// Stand-in for NGUI's UIScrollBar: a slider showing a scroll view's position.
public class UIScrollBar : UISlider
{
}
