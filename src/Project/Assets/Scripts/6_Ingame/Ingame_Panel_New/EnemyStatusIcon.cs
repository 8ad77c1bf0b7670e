/*
 * Holds one UISprite, whose sprite name SetImage replaces.
 */
using UnityEngine;

public class EnemyStatusIcon : MonoBehaviour
{
  public UISprite sprite;

  private void Awake()
  {
  }

  public void SetImage(string spriteName) => this.sprite.spriteName = spriteName;
}
