/*
 * Builds a four-box cursor chain over the Ingame_RememberBox grid. An invisible default node on
 * the panel root sends any first UP, DOWN, LEFT or RIGHT to box1. The boxes link LEFT and RIGHT to
 * their neighbours, stopping at box1 and box4 without wrapping.
 */
using UnityEngine;

public class RememberCursorController : BaseCursorController {

    /// <summary>
    /// This field is public, unlike the other controllers' default nodes; like them, it reads the
    /// panel instance when the controller is constructed.
    /// </summary>
    public CursorNode defaultNode = new CursorNode(Ingame_Panel<Ingame_RememberBox>.inst.transform);

    protected override void InitNodes()
    {
        defaultNode.invisibleCursor = true;

        CursorNode box1 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_RememberBox>.inst.transform, "Remember_Box_Grid/Box_01/BG"));
        CursorNode box2 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_RememberBox>.inst.transform, "Remember_Box_Grid/Box_02/BG"));
        CursorNode box3 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_RememberBox>.inst.transform, "Remember_Box_Grid/Box_03/BG"));
        CursorNode box4 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_RememberBox>.inst.transform, "Remember_Box_Grid/Box_04/BG"));

        defaultNode.LinkNode(CursorMover.UP, box1);
        defaultNode.LinkNode(CursorMover.DOWN, box1);
        defaultNode.LinkNode(CursorMover.RIGHT, box1);
        defaultNode.LinkNode(CursorMover.LEFT, box1);

        box1.LinkNode(CursorMover.RIGHT, box2);

        box2.LinkNode(CursorMover.LEFT, box1);
        box2.LinkNode(CursorMover.RIGHT, box3);

        box3.LinkNode(CursorMover.LEFT, box2);
        box3.LinkNode(CursorMover.RIGHT, box4);

        box4.LinkNode(CursorMover.LEFT, box3);

        // Only box1 is tagged.
        SetTag("box1", box1);
    }

    protected override CursorNode GetDefaultNode()
    {
        return defaultNode;
    }


}
