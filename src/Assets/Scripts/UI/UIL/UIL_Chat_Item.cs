/*
 * One row of the chat scroll list: _Init finds its label and SetData writes the given string into
 * it, ignoring null or non-string data.
 */
using UnityEngine;

public class AcUIL_Chat_Item : AcUIScrollViewItem {
    #region Local Variables

    private UILabel _chatLabel;

    #endregion // Local Variables

    #region AcUIScrollViewItem

    protected override void _Init() {
        AcGameObject.FindComponent(gameObject, "Label", ref _chatLabel);
    }

    public override void SetData(object data) {
        if (data == null) return;

        if (data is string) {
            _chatLabel.text = data as string;
        }
    }

    #endregion // AcUIScrollViewItem
}
