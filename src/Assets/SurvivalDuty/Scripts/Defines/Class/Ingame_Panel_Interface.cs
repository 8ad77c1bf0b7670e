/// <summary>
/// The calls an in-game panel exposes for opening, closing, fading and the back key.
/// </summary>
public interface Ingame_Panel_Interface
{
    bool IsBlockBackEvent();
    bool IsClosable();
    bool IsStaticPanel();
    bool IsOpened();
    void close();
    void openPopup();
    void open();
    float getAlpha();
    void onfinishedFadeOut();
}
