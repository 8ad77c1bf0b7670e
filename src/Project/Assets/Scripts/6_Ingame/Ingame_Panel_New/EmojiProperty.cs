/*
 * Sets the sprite to type_emojiName, so type "chat" with "smile" selects "chat_smile".
 */
using UnityEngine;

public class EmojiProperty : MonoBehaviour
{
  public string type;
  public UISprite sprite;

  public void Init(string emojiName) => this.sprite.spriteName = string.Format("{0}_{1}", (object) this.type, (object) emojiName);
}
