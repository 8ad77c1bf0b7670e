/*
 * Gamepad cursor navigation over UI elements, built as a graph of CursorNode objects. Each node
 * holds one optional neighbor per CursorMover direction, plus a set of all its neighbors for
 * free-angle stick moves. BaseCursorController keeps the current node and asks it where a move,
 * stick vector or click leads. It then switches to that answer and redraws the on-screen cursor at
 * the current node. Subclasses build their graph in InitNodes, name some nodes with tags so
 * callers can jump to them via SetNode, and supply a default node that Cancel returns to. Special
 * nodes keep an inner position: CategoryCursorNode for a category row and its sub-items,
 * HighRankCursorNode for a scrolling strip of items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface ICursorController
{
    void Move(CursorMover mover);
    void Move(Vector2 vector);
    void Select();
    void Cancel();
    void SetNode(string tag);
    bool CheckNode(string tag);
    string GetCurrentNodeTag();
}

// 내비게이션(길찾기)를 수행하는 조이스틱 컨트롤러 구현하는 클래스
public abstract class BaseCursorController : ICursorController
{
    /// <summary>
    /// The node the cursor is on; it starts as the default node and changes only through ChangeNode
    /// and SetNode.
    /// </summary>
    private CursorNode currentNode;

    /// <summary>
    /// Tag to node map filled by SetTag; a node may carry several tags, and untagged nodes are
    /// still reachable by moving.
    /// </summary>
    private Dictionary<string, CursorNode> taggedCursor;

    protected abstract void InitNodes();
    protected abstract CursorNode GetDefaultNode();

    /// <summary>
    /// InitNodes and GetDefaultNode run here, before the subclass constructor body; subclass field
    /// initializers have already run, so fields like defaultNode are set when InitNodes uses them.
    /// </summary>
    public BaseCursorController()
    {
        taggedCursor = new Dictionary<string, CursorNode>();
        InitNodes();
        currentNode = GetDefaultNode();
    }

    protected void SetTag(string tag, CursorNode node)
    {
        // Re-tagging replaces the node stored under an existing tag instead of throwing.
        if (taggedCursor.ContainsKey(tag))
        {
            taggedCursor[tag] = node;
        }
        else
        {
            taggedCursor.Add(tag, node);
        }
    }

    /// <summary>
    /// A null result means stay: the node may have changed its inner position, so the cursor is
    /// redrawn either way. A non-null node first receives MoveFrom with the node being left, then
    /// becomes current.
    /// </summary>
    private void ChangeNode(CursorNode node)
    {
        if (node != null)
        {
            node.MoveFrom(this.currentNode);
            this.currentNode = node;
        }
        this.currentNode.ResetCursor();
    }

    public void SetNode(string tag)
    {
        if (taggedCursor.ContainsKey(tag))
        {
            CursorNode targetNode = taggedCursor[tag];
            if (targetNode != null & targetNode != this.currentNode)
            {
                // Passing null tells the node it was entered by a jump rather than a move, and
                // CategoryCursorNode uses this to reset its indices. Unknown tags and the current
                // node are ignored, and in those cases the cursor is not redrawn.
                targetNode.MoveFrom(null);
                this.currentNode = targetNode;
                this.currentNode.ResetCursor();
            }
        }
    }

    public bool CheckNode(string tag)
    {
        if (taggedCursor.ContainsKey(tag))
        {
            return taggedCursor[tag] == this.currentNode;
        }
        return false;
    }

    public CursorNode GetCursorNode(string tag)
    {
        // Throws KeyNotFoundException for an unknown tag, unlike SetNode and CheckNode.
        return taggedCursor[tag];
    }

    public string GetCurrentNodeTag()
    {
        // Linear search over the tags; returns null when the current node has no tag, as with an
        // untagged default node.
        foreach(KeyValuePair<string, CursorNode> pair in taggedCursor)
        {
            if (pair.Value == this.currentNode)
            {
                return pair.Key;
            }
        }
        return null;
    }

    public void Move(CursorMover mover)
    {
        // A node answers with a new node, itself, or null for stay, and ChangeNode handles all
        // three.
        if(currentNode != null)
            ChangeNode(this.currentNode.MoveNode(mover));
    }

    public void Move(Vector2 vector)
    {
        if (currentNode != null)
            ChangeNode(this.currentNode.MoveNode(vector));
    }

    public void Select()
    {
        // Base clicks return null and keep the node, while HighRankCursorNode may return a node to
        // move to.
        if (currentNode != null)
            ChangeNode(this.currentNode.Click());
    }

    public void Cancel()
    {
        // ResetCursor moves the cursor to the default node, and the cursor is then hidden whatever
        // that node's invisibleCursor says.
        ChangeNode(GetDefaultNode());
        MonoBehaviourInstance<Ingame_Cursor>.inst.Hide();
    }
}
public class BattleCursorContorller : BaseCursorController
{
    /// <summary>
    /// The graph has this one invisible node and no links, so every move stays on it.
    /// </summary>
    private CursorNode defaultNode = new CursorNode(Ingame_Panel<Ingame_Basic>.inst.transform);

    protected override void InitNodes()
    {
        defaultNode.invisibleCursor = true;
    }

    protected override CursorNode GetDefaultNode()
    {
        return defaultNode;
    }
}
public class CharacterCursorController : BaseCursorController
{
    private CursorNode defaultNode = new CursorNode(Ingame_Panel<Ingame_CharInfo>.inst.transform);

    protected override void InitNodes()
    {
        defaultNode.invisibleCursor = true;

        // The equipment slots form two columns of three: weapon, arm and trinket on the left, and
        // head, chest and leg on the right. Directions with no link keep the cursor in place, e.g.
        // UP on weapon.
        Transform infoParent = AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_CharInfo>.inst.transform, "Info");

        CursorNode weaponNode = new CursorNode(AcGameObject.FindComponent<Transform>(infoParent, "Equip_1"));
        CursorNode armNode = new CursorNode(AcGameObject.FindComponent<Transform>(infoParent, "Equip_2"));
        CursorNode trinketNode = new CursorNode(AcGameObject.FindComponent<Transform>(infoParent, "Equip_3"));
        CursorNode headNode = new CursorNode(AcGameObject.FindComponent<Transform>(infoParent, "Equip_4"));
        CursorNode chestNode = new CursorNode(AcGameObject.FindComponent<Transform>(infoParent, "Equip_5"));
        CursorNode legNode = new CursorNode(AcGameObject.FindComponent<Transform>(infoParent, "Equip_6"));

        // From the invisible default node, UP, DOWN or RIGHT lands on the weapon slot, while LEFT
        // has no link and stays.
        defaultNode.LinkNode(CursorMover.UP, weaponNode);

        defaultNode.LinkNode(CursorMover.DOWN, weaponNode);
        defaultNode.LinkNode(CursorMover.RIGHT, weaponNode);

        weaponNode.LinkNode(CursorMover.DOWN, armNode);
        weaponNode.LinkNode(CursorMover.RIGHT, headNode);

        armNode.LinkNode(CursorMover.UP, weaponNode);
        armNode.LinkNode(CursorMover.DOWN, trinketNode);
        armNode.LinkNode(CursorMover.RIGHT, chestNode);

        trinketNode.LinkNode(CursorMover.UP, armNode);
        trinketNode.LinkNode(CursorMover.RIGHT, legNode);

        headNode.LinkNode(CursorMover.DOWN, chestNode);
        headNode.LinkNode(CursorMover.LEFT, weaponNode);

        chestNode.LinkNode(CursorMover.UP, headNode);
        chestNode.LinkNode(CursorMover.DOWN, legNode);
        chestNode.LinkNode(CursorMover.LEFT, armNode);

        legNode.LinkNode(CursorMover.UP, chestNode);
        legNode.LinkNode(CursorMover.LEFT, trinketNode);

        this.SetTag("defaultNode", defaultNode);
        this.SetTag("weapon", weaponNode);
        this.SetTag("arm", armNode);
        this.SetTag("trinket", trinketNode);
        this.SetTag("head", headNode);
        this.SetTag("cloth", chestNode);
        this.SetTag("leg", legNode);

        // Tagged but linked to nothing, so it is reachable only with SetNode, every move from it
        // stays put, and it hides the cursor.
        CursorNode itemPopup = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_CharInfo>.inst.transform, "Info"));
        itemPopup.invisibleCursor = true;
        SetTag("itemPopup", itemPopup);
    }

    protected override CursorNode GetDefaultNode()
    {
        return defaultNode;
    }
}
public class CorpseCursorController : BaseCursorController
{
    private CursorNode defaultNode = new CursorNode(Ingame_Panel<Ingame_Corpse>.inst.transform);

    protected override void InitNodes()
    {
        // Inven_01 to Inven_12 are linked as a grid of four rows with three slots each, numbered
        // row by row. There is no wrap at the edges, so RIGHT on node3 stays on node3.
        CursorNode primaryNode = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_Corpse>.inst.transform, "ItemParent/Inven_01"));

        CursorNode node2 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_Corpse>.inst.transform, "ItemParent/Inven_02"));
        CursorNode node3 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_Corpse>.inst.transform, "ItemParent/Inven_03"));
        CursorNode node4 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_Corpse>.inst.transform, "ItemParent/Inven_04"));
        CursorNode node5 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_Corpse>.inst.transform, "ItemParent/Inven_05"));
        CursorNode node6 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_Corpse>.inst.transform, "ItemParent/Inven_06"));
        CursorNode node7 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_Corpse>.inst.transform, "ItemParent/Inven_07"));
        CursorNode node8 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_Corpse>.inst.transform, "ItemParent/Inven_08"));
        CursorNode node9 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_Corpse>.inst.transform, "ItemParent/Inven_09"));
        CursorNode node10 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_Corpse>.inst.transform, "ItemParent/Inven_10"));
        CursorNode node11 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_Corpse>.inst.transform, "ItemParent/Inven_11"));
        CursorNode node12 = new CursorNode(AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_Corpse>.inst.transform, "ItemParent/Inven_12"));

        // 디폴트와 같은 역할을 하기때문에 primaryNode로 이동시킨다.
        defaultNode.LinkNode(CursorMover.UP, primaryNode);

        defaultNode.LinkNode(CursorMover.DOWN, primaryNode);
        defaultNode.LinkNode(CursorMover.RIGHT, primaryNode);
        defaultNode.LinkNode(CursorMover.LEFT, primaryNode);

        primaryNode.LinkNode(CursorMover.DOWN, node4);
        primaryNode.LinkNode(CursorMover.RIGHT, node2);

        node2.LinkNode(CursorMover.DOWN, node5);
        node2.LinkNode(CursorMover.RIGHT, node3);
        node2.LinkNode(CursorMover.LEFT, primaryNode);

        node3.LinkNode(CursorMover.DOWN, node6);
        node3.LinkNode(CursorMover.LEFT, node2);

        node4.LinkNode(CursorMover.UP, primaryNode);
        node4.LinkNode(CursorMover.DOWN, node7);
        node4.LinkNode(CursorMover.RIGHT, node5);

        node5.LinkNode(CursorMover.UP, node2);
        node5.LinkNode(CursorMover.DOWN, node8);
        node5.LinkNode(CursorMover.RIGHT, node6);
        node5.LinkNode(CursorMover.LEFT, node4);

        node6.LinkNode(CursorMover.UP, node3);
        node6.LinkNode(CursorMover.DOWN, node9);
        node6.LinkNode(CursorMover.LEFT, node5);

        node7.LinkNode(CursorMover.UP, node4);
        node7.LinkNode(CursorMover.DOWN, node10);
        node7.LinkNode(CursorMover.RIGHT, node8);

        node8.LinkNode(CursorMover.UP, node5);
        node8.LinkNode(CursorMover.DOWN, node11);
        node8.LinkNode(CursorMover.RIGHT, node9);
        node8.LinkNode(CursorMover.LEFT, node7);

        node9.LinkNode(CursorMover.UP, node6);
        node9.LinkNode(CursorMover.DOWN, node12);
        node9.LinkNode(CursorMover.LEFT, node8);

        node10.LinkNode(CursorMover.UP, node7);
        node10.LinkNode(CursorMover.RIGHT, node11);

        node11.LinkNode(CursorMover.UP, node8);
        node11.LinkNode(CursorMover.RIGHT, node12);
        node11.LinkNode(CursorMover.LEFT, node10);

        node12.LinkNode(CursorMover.UP, node9);
        node12.LinkNode(CursorMover.LEFT, node11);

        // Only the first slot is tagged; the default node has no tag, so GetCurrentNodeTag returns
        // null while it is current.
        SetTag("inven1", primaryNode);
    }

    protected override CursorNode GetDefaultNode()
    {
        return defaultNode;
    }
}
/* 카테고리 객체이면서 서브 카테고리 객체이기도 하다 

[카테고리][서브 카테고리]
[P][P] [P][P] [P][P] x [P][P]
[P][P] [P][P]
[P][P] [P][P]
 */
public class CategoryCursorNode : CursorNode
{
    /// <summary>
    /// index picks the category, and subIndex is -1 while on the category row, otherwise the
    /// position within that category's sub-list.
    /// </summary>
    private List<CursorNode> categories;
    private Dictionary<CursorNode, List<CursorNode>> subCategoris;
    private int index;
    private int subIndex;

    public CategoryCursorNode(Transform Transform) : base(Transform)
    {
        categories = new List<CursorNode>();
        subCategoris = new Dictionary<CursorNode, List<CursorNode>>();
        Init();
    }

    private void Init()
    {
        index = 0;
        subIndex = -1;
    }

    /// <summary>
    /// Categories keep their call order and are dictionary keys, so adding the same category twice
    /// throws; at least one category is needed before the cursor lands here.
    /// </summary>
    public void AddCategory(CursorNode category, params CursorNode[] subNodes)
    {
        categories.Add(category);
        subCategoris.Add(category, new List<CursorNode>(subNodes));
    }

    /// <summary>
    /// Only a jump through SetNode, passing null, resets to the first category; arriving from a
    /// neighbor keeps the last indices.
    /// </summary>
    public override void MoveFrom(CursorNode node)
    {
        if (node == null)
            Init();
    }

    /// <summary>
    /// Moves inside this node return null, so the controller stays here and redraws. Only LEFT at
    /// the first category, DOWN from a sub-item, or a mover not listed in the switch leaves through
    /// the base links. Example with three categories: RIGHT at index 2 stays at 2, and LEFT at
    /// index 0 resets and returns the LEFT link, or this node if none.
    /// </summary>
    public override CursorNode MoveNode(CursorMover mover)
    {
        if (subIndex < 0)
        {
            switch (mover)
            {
                case CursorMover.LEFT:
                    if (index > 0)
                    {
                        index--;
                        return null;
                    }
                    break;
                case CursorMover.RIGHT:
                    if (index < categories.Count - 1)
                    {
                        index++;
                    }
                    return null;
                case CursorMover.UP:
                    return null;
                case CursorMover.DOWN:
                    subIndex = 0;
                    // Choosing DOWN on a category also applies it: to the item-making panel when
                    // that is open, otherwise to the tree navigator's selection list.
                    if (Ingame_Panel<Ingame_MakeItem>.inst.IsOpened() == true)
                    {
                        Ingame_Panel<Ingame_MakeItem>.inst.SetupItemDetailType(categories[index].GetTransform().GetComponent<ButtonProperty>());
                    }
                    else
                    {
                        MonoBehaviourInstance<Ingame_TreeNavigator>.inst.targetSelectList.OnClickItemType(categories[index].GetTransform().GetComponent<ButtonProperty>());
                    }
                    return null;
            }
        }
        else
        {
            switch (mover)
            {
                case CursorMover.LEFT:
                    if (subIndex > 0)
                    {
                        subIndex--;
                    }
                    return null;
                case CursorMover.RIGHT:
                    if (subIndex < subCategoris[categories[index]].Count - 1)
                    {
                        subIndex++;
                    }
                    return null;
                case CursorMover.UP:
                    subIndex = -1;
                    return null;
                case CursorMover.DOWN:

                    // The chosen sub-item's toggle is switched on before leaving downward; the
                    // indices are not reset here, so coming back resumes on that sub-item.
                    subCategoris[categories[index]][subIndex].GetTransform().GetComponent<UIToggle>().value = true;
                    return base.MoveNode(CursorMover.DOWN);
            }
        }
        // Leaving to a neighbor this way resets to the first category.
        Init();
        return base.MoveNode(mover);
    }

    public override void ResetCursor()
    {
        if (subIndex < 0)
        {
            this.categories[index].ResetCursor();
        }
        else
        {
            // In the sub-row the cursor moves only when both indices are in range; otherwise it
            // stays where it was.
            if (index >= 0 && index < categories.Count && categories.Count > 0)
            {
                CursorNode node = categories[index];
                List<CursorNode> list = subCategoris[node];

                if (list.Count > 0 && subIndex < list.Count)
                {
                    list[subIndex].ResetCursor();
                }
            }
        }
    }
}
/**
 * '노드'는 커서가 이동하는 '위치'와 커서가 '어디로' 이동할지를 관리하는 객체이다. 
 * ex) 방향키를 눌러 A 에서 B로 이동하고 싶을 때 
 * A의 "LEFT" 프로퍼티에 B가 설정되어 있다면 'A.MoveNode("LEFT")' 은 B를 리턴하고 
 * B의 "RIGHT" 프로퍼티로 A가 설정되어 있다면 'B.MoveNode("RIGHT")' 를 실행하여 커서를 B로 변경할 수 있다.
 * 이동을 자유롭게 해주면서 개발자가 원하는 방향 진행을 구현해낼 수 있다.
 */
public class CursorNode
{
    public bool invisibleCursor { get; set; }
    private Transform transform;
    /// <summary>
    /// One directed link slot per CursorMover name, indexed by the mover's integer value.
    /// </summary>
    private CursorNode[] ManagedNodes = new CursorNode[Enum.GetNames(typeof(CursorMover)).Length];
    /// <summary>
    /// Every node ever linked from here, without direction and without duplicates, used for stick
    /// moves; relinking a direction replaces its slot, but the earlier node stays in this list.
    /// </summary>
    private List<CursorNode> neighborNode = new List<CursorNode>();

    public CursorNode(Transform transform)
    {
        this.transform = transform;
    }

    public Transform GetTransform()
    {
        return transform;
    }

    protected CursorNode GetNode(CursorMover mover)
    {
        if (ManagedNodes[(int)mover] != null)
        {
            return ManagedNodes[(int)mover];
        }
        else
        {
            return null;
        }
    }

    protected CursorNode[] GetNodes()
    {
        return neighborNode.ToArray();
    }

    /// <summary>
    /// Links are one-way, so the reverse move needs its own LinkNode call on the other node.
    /// </summary>
    public void LinkNode(CursorMover mover, CursorNode node)
    {
        LinkNode(node);
        ManagedNodes[(int)mover] = node;
    }

    public void LinkNode(CursorNode node)
    {
        if (!neighborNode.Contains(node))
        {
            neighborNode.Add(node);
        }
    }

    public virtual void ResetCursor()
    {
        MonoBehaviourInstance<Ingame_Cursor>.inst.Move(transform.position);

        // An invisible node still moves the cursor to itself before hiding it.
        if (invisibleCursor)
        {
            MonoBehaviourInstance<Ingame_Cursor>.inst.Hide();
        }
    }

    public void HideCursor()
    {
        MonoBehaviourInstance<Ingame_Cursor>.inst.Hide();
    }

    /// <summary>
    /// Returns null so the controller stays on this node and redraws it.
    /// </summary>
    public virtual CursorNode Click()
    {
        ResetCursor();
        MonoBehaviourInstance<Ingame_Cursor>.inst.Click();
        return null;
    }

    /// <summary>
    /// An unlinked direction returns this node, which ChangeNode treats as moving onto itself.
    /// </summary>
    public virtual CursorNode MoveNode(CursorMover mover)
    {
        if (ManagedNodes[(int)mover] != null)
        {
            return ManagedNodes[(int)mover];
        }
        return this;
    }

    // 점(혹은 벡터)로 이동할 방향을 설정하면 적절한(내적의 관계가 좋은) 노드를 리턴해준다
    public virtual CursorNode MoveNode(Vector2 vector)
    {
        if (transform == null) return null;

        CursorNode resultNode = null;
        // A zero vector normalizes to zero, every dot is then 0, and no node is returned.
        vector = vector.normalized;
        float dot = -1f;

        // Inactive neighbors are skipped, and the winner is the neighbor whose direction from here
        // is closest to the input.
        for (int i = 0; i < neighborNode.Count; ++i)
        {
            if (neighborNode[i].GetTransform().gameObject.activeSelf == false)
                continue;

            // The unit direction to the neighbor is dotted with the unit input. For input (1,0), a
            // neighbor up and to the right at 45 degrees scores about 0.71, and one straight up
            // scores 0. Only a best score above 0.5, within 60 degrees, is returned.
            float localDot = Vector2.Dot((neighborNode[i].GetTransform().position - transform.position).normalized, vector) ;
            if (dot < localDot) // 가장 많이 겹치는 놈!
            {
                dot = localDot;
                resultNode = neighborNode[i];
            }
        }
        // dot는 0은 90도이다.
        if (dot > 0.5f)
            return resultNode;
        return null;
    }

    /// <summary>
    /// Hook called with the node being left, or with null when entered by SetNode; does nothing by
    /// default.
    /// </summary>
    public virtual void MoveFrom(CursorNode node)
    {

    }
}

public class HighRankCursorNode : CursorNode
{
    private Transform hiRankBox;
    private UIScrollView hiRankView;
    private UIWrapContent grid;
    /// <summary>
    /// Index of the focused item, taken from its name suffix, or -1 when no item is focused.
    /// </summary>
    private int currentFocus = -1;
    public HighRankCursorNode(Transform transform) : base(transform) 
    {
        // All three are found once inside the item-making panel, which must exist when this node
        // is built.
        hiRankBox = AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/HighRank_Box");
        hiRankView = AcGameObject.FindComponent<UIScrollView>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/HighRank");
        grid = AcGameObject.FindComponent<UIWrapContent>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/HighRank/Grid");
    }

    /// <summary>
    /// Any entry, by move or by jump, refocuses on the leftmost visible item.
    /// </summary>
    public override void MoveFrom(CursorNode node)
    {
        Reset();
    }

    public override CursorNode MoveNode(CursorMover mover)
    {
        // Number of items the current item can be synthesized into; RIGHT stops at the last one.
        int count = Ingame_Panel<Ingame_MakeItem>.inst.GetCurrentItem().GetSynthesizableItems().Count;
        switch(mover)
        {
            case CursorMover.LEFT:
                if(currentFocus > 0)
                {
                    currentFocus--;
                    // Moving left scrolls the view right by one item width, and once the focus is
                    // below 5 the view resets to its start position.
                    hiRankView.MoveRelative(new Vector3(grid.itemSize, 0));
                    if(currentFocus < 5)
                    {
                        hiRankView.ResetPosition();
                    }
                }
                else
                {
                    // 맨 왼쪽 
                    currentFocus = 0;
                }
                return null;
            case CursorMover.RIGHT:
                if(currentFocus < count -1)
                {
                    currentFocus++;
                    // Positions 0 to 4 move the focus without scrolling, and each step beyond
                    // scrolls left one item width. Example with 8 items: RIGHT from 4 to 5
                    // scrolls, and RIGHT at 7 stays at 7.
                    if(currentFocus > 4)
                    {
                        hiRankView.MoveRelative(new Vector3(-grid.itemSize, 0));
                    }
                }
                return null;
            default:
                // UP and DOWN use the node's normal links.
                return base.MoveNode(mover);
        }
    }

    public override CursorNode Click()
    {
        // base.Click redraws through the override using the old focus, and Reset then recomputes
        // the focus from what is visible; with nothing visible the click leaves downward,
        // otherwise it stays.
        base.Click();
        Reset();
        if(currentFocus == -1)
            return base.MoveNode(CursorMover.DOWN);
        return null;
    }

    public override void ResetCursor()
    {
        ResetCursor(currentFocus);
    }

    private void ResetCursor(int index)
    {
        if(index < 0)
        {
            MonoBehaviourInstance<Ingame_Cursor>.inst.Hide();
            return;
        }
        // GetComponentsInChildren returns the grid's own transform as well as all its descendants.
        Transform[] items = grid.GetComponentsInChildren<Transform>();

        Transform favoriteItem = GetTransform(items, index);
        
        if(favoriteItem == null)
        {
            // When no transform carries that number, the focus is recomputed from the view, and
            // the cursor does not move on this call.
            Reset();
            return;
        }
        MonoBehaviourInstance<Ingame_Cursor>.inst.Move(favoriteItem.position);
    }

    private Transform GetLeftistTransform(Transform[] items)
    {
        Transform leftist = null;
        for (int i = 0; i < items.Length; ++i)
        {
            if (items[i].name == "Grid")
                continue;
            // Items whose x is left of the box's x are skipped, and of the rest the smallest x
            // wins.
            if (items[i].position.x < hiRankBox.position.x)
                continue;

            if (leftist == null)
            {
                leftist = items[i];
            }
            else if (items[i].position.x < leftist.position.x)
            {
                leftist = items[i];
            }
        }
        return leftist;
    }

    private Transform GetTransform(Transform[] items, int index)
    {
        for (int i = 0; i < items.Length; ++i)
        {
            // Example: index 3 matches only a transform named HighRankItem_3.
            if (items[i].name == "HighRankItem_" + index)
                return items[i];
        }
        return null;
    }

    private void Reset()
    {
        Transform[] items = grid.GetComponentsInChildren<Transform>();
        Transform leftist = GetLeftistTransform(items);
        if (leftist != null)
        {
            // The focus is the number after the first underscore, so HighRankItem_3 gives 3.
            currentFocus = Convert.ToInt32(leftist.gameObject.name.Split('_')[1]);
        }
        else
        {
            currentFocus = -1;
        }
    }

    public bool IsActived()
    {
        // True when the current item has at least one synthesis result to show.
        return Ingame_Panel<Ingame_MakeItem>.inst.GetCurrentItem().GetSynthesizableItems().Count > 0;
    }
}
