/*
 * Displays one roulette reward. Awake caches the sprite and child label, and Init sets the sprite,
 * resizes it and writes the title, so Init must follow Awake.
 */
using UnityEngine;

public class RouletteRewardItem : MonoBehaviour
{
    UISprite sprite;
    UILabel label;

    void Awake()
    {
        sprite = GetComponent<UISprite>();
        label = AcGameObject.FindComponent<UILabel>(transform, "Label_Ani_Roulette_BearPoint_Reward");
    }

    public void Init( RouletteRewardData.Entry entry )
    {
        sprite.spriteName = entry.spriteName;
        // Rewards use different sprites, so the widget is resized to each sprite's native size.
        sprite.MakePixelPerfect();

        label.text = entry.title;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
