/*
 * Doubly linked list nodes for list rows. AcListItem adds a data index and a target object.
 * SetIndex stores a new index and points the target's AcUIListItem back at the node. AcUIListItem
 * reads its index through that link and forwards SetData to an overridable hook.
 */
using UnityEngine;

/// <summary>
/// 리스트 아이템
/// </summary>
public class AcListItemBase
{
    public AcListItemBase prev;
    public AcListItemBase next;

    public AcListItemBase()
    {
        prev = next = null;
    }
};

public class AcListItem : AcListItemBase
{
    public int         Index;
    public GameObject  Target;

    public AcListItem()
    {
        Index    = -1;
        Target   = null;
    }
    
    public void SetIndex( int index )
    {
        // An unchanged index returns early, so the target's back-link is not reassigned.
        if ( Index == index )
            return;

        Index = index;
        // A target set on a node must carry an AcUIListItem component.
        if ( Target != null )
            Target.GetComponent< AcUIListItem >().listItem = this;
    }
}

public class AcUIListItem : MonoBehaviour
{
    public AcListItem listItem;

    public int index
    {
        get { return listItem.Index; }
    }
    
    /// <summary>
    /// Object here is UnityEngine.Object, since only UnityEngine is imported.
    /// </summary>
    public void SetData( Object data = null )
    {
        _SetData( data );
    }

    protected virtual void _SetData( Object data )
    {
    }
}
