/// <summary>
/// Combo box contract: add items with a click callback and optional alignment (left by default),
/// then select one by name or by index.
/// </summary>
public interface ComboBoxInterface
{
    void AddItem(string name, System.Action callback, NGUIText.Alignment alignment = NGUIText.Alignment.Left);
    void SelectItem(string name);
    void SelectItem(int index);
}
