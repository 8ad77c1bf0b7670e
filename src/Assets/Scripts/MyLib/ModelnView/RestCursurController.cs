/*
 * Defines no nodes, so only the default node on the Ingame_Rest panel root exists, and its
 * invisibleCursor stays unset.
 */
using UnityEngine;

public class RestCursurController : BaseCursorController {

    private CursorNode defaultNode = new CursorNode(Ingame_Panel<Ingame_Rest>.inst.transform);

    protected override void InitNodes()
    {
    }

    protected override CursorNode GetDefaultNode()
    {
        return defaultNode;
    }
}
