/*
 * Shows a timed message box with text, an icon and, in one variant, a coloured progress bar that
 * fills over the given duration. Each Show overload sets the label position, bar visibility and
 * bar colour, then calls Set, which renders the icon, restarts the timer and opens the box. Update
 * advances the timer only while flag is set and calls Close a short delay after the duration ends.
 * Close clears flag and reverses the fade tween, and isOpened keeps either fade direction from
 * replaying.
 */
using System;
using BlackSurvival.Model;
using UnityEngine;

public enum MessageBoxBarColor
{
    NONE,
    ORANGE,
    GREEN,
    BLUE,
}

public static class MessageBoxBarColorExtension
{
    private const string HEX_ORANGE = "#D45300";
    private const string HEX_GREEN = "#668730";
    private const string HEX_BLUE = "#176a50";

    /// <summary>
    /// NONE and any value without a case fall back to white.
    /// </summary>
    public static Color color(this MessageBoxBarColor messageBoxBarColor) => messageBoxBarColor switch
    {
        MessageBoxBarColor.ORANGE => ColorHandler.HexadecimalToColor(HEX_ORANGE),
        MessageBoxBarColor.GREEN => ColorHandler.HexadecimalToColor(HEX_GREEN),
        MessageBoxBarColor.BLUE => ColorHandler.HexadecimalToColor(HEX_BLUE),
        _ => Color.white
    };
}

public class PlayerMessageBox : MonoBehaviour 
{
	private const float PROGRESS_LABEL_POSITION_Y = 6f;
	private const int DEPTH = 200;
	private const int ITEM_ICON_WIDTH = 256;
	private const int ITEM_ICON_HEIGHT = 142;
	private const int ICON_RATIO_SIZE = 40;
	private const float DEFAULT_DURATION = 1.45f;

    [SerializeField]
    private MessageBoxBarColor currentColor;

    public ArchImageRenderer iconRenderer;
    public UIProgressBar bar;
    public UILabel label;
    public TweenAlpha fade;

    private bool isOpened;
	private float tick;
    [SerializeField]
	private float duration;
    private float delay = 0.15f;
    private bool flag;

    public void Show(string text, UnityEngine.Object image)
    {
    	// Without a bar the label sits at the centre and the box always uses DEFAULT_DURATION.
    	label.transform.localPosition = Vector3.zero;
    	if(bar.gameObject.activeSelf) bar.gameObject.SetActive(false);
        currentColor = MessageBoxBarColor.NONE;
    	Set(text, image, DEFAULT_DURATION);
    }

    public void Show(string text, UnityEngine.Object image, MessageBoxBarColor barColor, float duration)
    {
    	// The label is raised 6 units to make room for the visible bar.
    	label.transform.localPosition = Vector3.up * PROGRESS_LABEL_POSITION_Y;
    	if(!bar.gameObject.activeSelf) bar.gameObject.SetActive(true);
        currentColor = barColor;
    	bar.foregroundWidget.color = barColor.color();
    	Set(text, image, duration);
    }

    public void Close()
    {
    	flag = false;
    	Closed();
    }

	private void Update()
	{
		if(flag){
            tick += Time.deltaTime;
            if(bar.gameObject.activeSelf){
	            // The fill is tick/duration, capped at 1: with duration 2 and tick 0.5 the bar is
	            // at 0.25.
	            bar.value = tick > duration ? 1f : Mathf.Lerp(0f, 1f, tick/duration);
            }
            // The box closes delay seconds after the bar fills. With the default 1.45 it closes
            // once tick passes 1.6.
            if(tick > duration + delay){
                Close();
            }
		}
	}

	private void Set(string text, UnityEngine.Object image, float duration)
	{
		RenderImage(image);
		label.text = text;
		// Resetting tick restarts the timer for a box that is already showing. Open then returns
		// early, so the text changes without a new fade.
		tick = 0f;
        this.duration = duration;
		flag = true;
    	Open();
	}

	private void RenderImage(UnityEngine.Object image)
	{
		iconRenderer.resource = image;
		var widget = iconRenderer.widget;
        // When the renderer has no widget, the resource is still set but no sizing is done.
        if(widget == null) return;
		widget.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		widget.depth = DEPTH;
		// A texture is first sized 256x142. Its height is then set to 40 with the ratio kept from
		// the height, which gives a width of about 72. Any other widget becomes a 40x40 square.
		if(widget is UITexture){
			widget.SetDimensions(ITEM_ICON_WIDTH, ITEM_ICON_HEIGHT);
			widget.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			widget.height = ICON_RATIO_SIZE;
		}else{
			widget.SetDimensions(ICON_RATIO_SIZE, ICON_RATIO_SIZE);
		}
	}

    private void Open()
    {
    	// isOpened keeps repeated Show calls from replaying the forward fade.
    	if(isOpened) return;
        isOpened = true;
        fade.PlayForward();
    }

    private void Closed()
    {
    	if(isOpened){
    	    isOpened = false;
            fade.PlayReverse();
    	}
    }
    
}
