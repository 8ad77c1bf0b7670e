/*
 * A UILabel variant that reimplements OnEnable, the font accessor and the text setter. OnEnable
 * resets the printed size and the anchors, and reruns OnInit once the label has started. It
 * registers the shared font-rebuild handler only once for all instances, using a static flag.
 */
using UnityEngine;

public class DamageUILabel : UILabel
{
  private static bool mTexRebuildAdded = false;

  protected override void OnEnable()
  {
    this.mPrintedSize = -1;
    if (this.updateAnchors == UILabel.AnchorUpdate.OnEnable)
    {
      this.mAnchorsCached = false;
      this.mUpdateAnchors = true;
    }
    if (this.mStarted)
      this.OnInit();
    this.mPrintedSize = -1;
    if (DamageUILabel.mTexRebuildAdded)
      return;
    DamageUILabel.mTexRebuildAdded = true;
    Font.textureRebuilt += new System.Action<Font>(UILabel.OnFontChanged);
  }

  public override Object ambigiousFont
  {
    // Prefers the bitmap font when one is set, otherwise the TrueType font.
    get => this.mFont != (Object) null ? (Object) this.mFont : (Object) this.mTrueTypeFont;
    set
    {
      if (value is INGUIFont inguiFont)
        this.bitmapFont = inguiFont;
      else
        this.trueTypeFont = value as Font;
    }
  }

  public override string text
  {
    get => this.mText;
    set
    {
      if (this.mText == value)
        return;
      // Null and empty both count as empty. Setting either on a label that is already empty
      // returns early, so null never replaces "" or triggers a rebuild.
      if (string.IsNullOrEmpty(value))
      {
        if (string.IsNullOrEmpty(this.mText))
          return;
        this.mText = "";
        this.MarkAsChanged();
        this.ProcessAndRequest();
      }
      else if (this.mText != value)
      {
        this.mText = value;
        this.MarkAsChanged();
        this.ProcessAndRequest();
      }
      if (!this.autoResizeBoxCollider)
        return;
      this.ResizeCollider();
    }
  }
}
