/*
 * Builds the mini-map cursor graph: 23 nodes on 22 children of the Ingame_MiniMap panel's Map
 * object, joined by neighbour links and registered under grid-style tags A1 to F8 plus S1. The
 * default node sits on the panel root with an invisible cursor and gets no links here. Links are
 * added one direction per LinkNode call. Among nodes 1 to 22, each link is matched by one pointing
 * back, so that part of the graph is symmetric. How links and tags drive movement is left to
 * BaseCursorController.
 */
using UnityEngine;

public class MiniMapCursorController : BaseCursorController {

    /// <summary>
    /// The field initializer reads Ingame_Panel&lt;Ingame_MiniMap&gt;.inst, so that panel instance
    /// must exist before this controller is constructed, not just before InitNodes runs.
    /// </summary>
    private CursorNode defaultNode = new CursorNode(Ingame_Panel<Ingame_MiniMap>.inst.transform);

    protected override void InitNodes()
    {
        defaultNode.invisibleCursor = true;

        // Each node wraps the child found by its path, Map/1 to Map/22 in order, so nodeN matches
        // child N; renaming a child in the scene means changing its path here.
        CursorNode node1 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/1"));
        CursorNode node2 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/2"));
        CursorNode node3 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/3"));
        CursorNode node4 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/4"));
        CursorNode node5 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/5"));
        CursorNode node6 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/6"));
        CursorNode node7 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/7"));
        CursorNode node8 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/8"));
        CursorNode node9 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/9"));
        CursorNode node10 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/10"));
        CursorNode node11 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/11"));
        CursorNode node12 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/12"));
        CursorNode node13 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/13"));
        CursorNode node14 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/14"));
        CursorNode node15 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/15"));
        CursorNode node16 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/16"));
        CursorNode node17 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/17"));
        CursorNode node18 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/18"));
        CursorNode node19 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/19"));
        CursorNode node20 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/20"));
        CursorNode node21 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/21"));
        CursorNode node22 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/22"));
        // node23 is built on the Map/11 child, the same transform as node11, giving a second node
        // at that spot with its own tag.
        CursorNode node23 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map/11"));

        // Each LinkNode call adds one direction only; the reverse link has to be added on the
        // other node, as node2 does with its first link.
        node1.LinkNode(node2);
        node1.LinkNode(node4);
        node1.LinkNode(node9);
        // The tag is set after a node's links; every node except the default one receives a tag.
        SetTag("A1", node1);

        node2.LinkNode(node1);
        node2.LinkNode(node4);
        node2.LinkNode(node5);
        node2.LinkNode(node3);
        // Tags do not follow node numbers: node2 is A3 and node3 is A4 while their transforms are
        // Map/2 and Map/3, so find a node by its path, not its tag.
        SetTag("A3", node2);

        node3.LinkNode(node2);
        node3.LinkNode(node5);
        node3.LinkNode(node8);
        node3.LinkNode(node6);
        SetTag("A4", node3);

        node4.LinkNode(node1);
        node4.LinkNode(node2);
        node4.LinkNode(node5);
        node4.LinkNode(node10);
        node4.LinkNode(node9);
        SetTag("B2", node4);

        // node5, node10 and node12 have the most neighbours, seven each.
        node5.LinkNode(node4);
        node5.LinkNode(node2);
        node5.LinkNode(node3);
        node5.LinkNode(node6);
        node5.LinkNode(node11);
        node5.LinkNode(node15);
        node5.LinkNode(node10);
        SetTag("B3", node5);

        node6.LinkNode(node3);
        node6.LinkNode(node5);
        node6.LinkNode(node11);
        node6.LinkNode(node12);
        node6.LinkNode(node8);
        SetTag("B5", node6);

        // node7 has only two links, to node8 and node13, and both of them link back.
        node7.LinkNode(node8);
        node7.LinkNode(node13);
        SetTag("B6", node7);

        node8.LinkNode(node3);
        node8.LinkNode(node6);
        node8.LinkNode(node12);
        node8.LinkNode(node13);
        node8.LinkNode(node7);
        SetTag("B8", node8);

        node9.LinkNode(node1);
        node9.LinkNode(node4);
        node9.LinkNode(node10);
        node9.LinkNode(node14);
        SetTag("C1", node9);

        node10.LinkNode(node4);
        node10.LinkNode(node5);
        node10.LinkNode(node9);
        node10.LinkNode(node14);
        node10.LinkNode(node17);
        node10.LinkNode(node18);
        node10.LinkNode(node15);
        SetTag("C2", node10);

        node11.LinkNode(node5);
        node11.LinkNode(node6);
        node11.LinkNode(node16);
        node11.LinkNode(node12);
        node11.LinkNode(node15);
        SetTag("C4", node11);

        node12.LinkNode(node6);
        node12.LinkNode(node8);
        node12.LinkNode(node11);
        node12.LinkNode(node13);
        node12.LinkNode(node16);
        node12.LinkNode(node19);
        node12.LinkNode(node20);
        SetTag("C6", node12);

        node13.LinkNode(node8);
        node13.LinkNode(node7);
        node13.LinkNode(node12);
        node13.LinkNode(node20);
        node13.LinkNode(node22);
        SetTag("C7", node13);

        node14.LinkNode(node9);
        node14.LinkNode(node10);
        node14.LinkNode(node17);
        SetTag("D1", node14);

        node15.LinkNode(node5);
        node15.LinkNode(node10);
        node15.LinkNode(node11);
        node15.LinkNode(node18);
        node15.LinkNode(node16);
        node15.LinkNode(node21);
        SetTag("D3", node15);

        node16.LinkNode(node11);
        node16.LinkNode(node12);
        node16.LinkNode(node15);
        node16.LinkNode(node19);
        node16.LinkNode(node21);
        SetTag("D5", node16);

        node17.LinkNode(node14);
        node17.LinkNode(node10);
        node17.LinkNode(node18);
        SetTag("E2", node17);

        node18.LinkNode(node10);
        node18.LinkNode(node15);
        node18.LinkNode(node17);
        node18.LinkNode(node21);
        SetTag("E3", node18);

        node19.LinkNode(node12);
        node19.LinkNode(node16);
        node19.LinkNode(node20);
        node19.LinkNode(node21);
        SetTag("E5", node19);

        node20.LinkNode(node12);
        node20.LinkNode(node13);
        node20.LinkNode(node19);
        node20.LinkNode(node22);
        SetTag("E7", node20);

        // node21 (F4) and node22 (F8) finish the bottom of the tag grid; each of their links is
        // returned by the node it points to.
        node21.LinkNode(node18);
        node21.LinkNode(node15);
        node21.LinkNode(node16);
        node21.LinkNode(node19);
        SetTag("F4", node21);

        node22.LinkNode(node13);
        node22.LinkNode(node20);
        SetTag("F8", node22);

        // node23 gets the same five links as node11, but no other node links to node23.
        node23.LinkNode(node5);
        node23.LinkNode(node6);
        node23.LinkNode(node16);
        node23.LinkNode(node12);
        node23.LinkNode(node15);
        SetTag("S1", node23);
    }

    /// <summary>
    /// Returns the panel-root node with the invisible cursor, which has no outgoing links in this
    /// class.
    /// </summary>
    protected override CursorNode GetDefaultNode()
    {
        return defaultNode;
    }
}
