// Stand-in for NGUI's INGUIFont: a bitmap font a label can use.
public interface INGUIFont
{
}
