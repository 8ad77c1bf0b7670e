/*
 * Builds and sizes the crafting-tree list shown in a scroll view. UpdateMaterials keeps a pool of
 * NavigatorTreeEntry objects created from prefabNaviMateiral, grows it when a recipe has more
 * materials than the pool, never shrinks it, and hides unused entries. It then rebuilds the
 * hierarchy in passes: reset and assign every entry, link each expandable item to exactly two
 * matching child entries, and finally place the target entry and let each entry update its text
 * and child positions. SetBackgroudSize then sizes the background from the widest row and the row
 * count, turning on scrolling above maxHeight. Close collapses the background and remembers its
 * size; Open restores it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NavigatorTreeEntries : MonoBehaviour
{
    public GameObject prefabNaviMateiral;
    public UISprite background;
    public Transform startingPosition;
    public UIScrollView scrollView;
    public GameObject scrollbar;
    public UIPanel scrollPanel;

    /// <summary>
    /// Pooled rows; entry i shows recipe.materials[i], and entries beyond the material count stay
    /// inactive.
    /// </summary>
    private List<NavigatorTreeEntry> entrties;
    /// <summary>
    /// Stored before the null checks, so a null recipe also makes UpdateCurrentMap do nothing;
    /// SetBackgroudSize reads it too.
    /// </summary>
    private NavigatorTreeRecipe latestRecipe;

    private const int minWidth = 277;
    private const int maxHeight = 300;
    private const int rightMargin = 14;
    private const int rightScrollBarWidth = 20;
    private const int bottomMargin = 7;
    private const int treeGradeFrontWidth = 15;
    private const int perHeight = 20;
    private const float panelBaseSizeY = 300;

    private int currentHeight;
    private int currentWidth;

    public void Init()
    {
        entrties = new List<NavigatorTreeEntry>();
        background.SetDimensions(minWidth, 0);
    }

    /// <summary>
    /// 패킷으로 전달받은 아이템의 계산기 데이터를 초기화 한다
    /// </summary>
    /// <param name="recipe">서버로부터 전달받은 계산에 필요한 아이템 정보</param>
    public void UpdateMaterials(NavigatorTreeRecipe recipe)
	{
		latestRecipe = recipe;

		// have materials
		if (recipe == null) {
			AcLogger.LogError ("[NavigatorTreeEntries.UpdateMaterials] recipe is null");
			return;
		}
		if (recipe.materials == null) {
			AcLogger.LogError ("[NavigatorTreeEntries.UpdateMaterials] materials is null");
			return;
		}

		// Example: 5 materials with 3 pooled entries creates 2 more; with fewer materials nothing
		// is created or destroyed.
		int remainEntriesCount = 0;
		if (recipe.materials.Count > entrties.Count) {
			remainEntriesCount = recipe.materials.Count - entrties.Count;
		}
		for (int i = 0; i < remainEntriesCount; i++) {
			GameObject obj = NGUITools.AddChild(scrollView.gameObject, prefabNaviMateiral);

			if (obj != null) {
				NavigatorTreeEntry entry = obj.GetComponent<NavigatorTreeEntry>();
				entrties.Add (entry);
			}
		}

		for (int i = 0; i < entrties.Count; i++) 
		{
			NavigatorTreeEntry userEntry = entrties [i];
			// Clear moves each entry back under the scroll view root and drops its child links, so
			// nesting from the previous recipe does not carry over.
			userEntry.Clear (scrollView.gameObject);

			if (recipe.materials.Count > i) {
				userEntry.gameObject.SetActive (true);
				userEntry.InitTreeItem (recipe.materials [i], treeGradeFrontWidth, perHeight);
			} else {
				userEntry.gameObject.SetActive (false);
			}
		}

		// Linking runs after every entry has its item, because GetMaterials searches the whole
		// list; only items whose materials exist on the current map type are expanded.
		for (int i = 0; i < entrties.Count; i++) 
		{
			NavigatorTreeEntry item = entrties [i];
			if (item.GetTreeItem () != null && item.GetTreeItem ().item.IsExsitMaterial (Ingame.inst.game.GetMapType)) {
				List<NavigatorTreeEntry> materials = GetMaterials (item, entrties);
				if (materials != null) 
					item.AddMaterialEntries (materials [0], materials [1]);
			}
		}

		// Runs after linking, because child positions depend on the subtree heights set up above.
		for (int i = 0; i < entrties.Count; i++) 
		{
			NavigatorTreeEntry item = entrties [i];
			if (item.GetTreeItem() != null) {
				if (item.GetTreeItem ().IsTargetItem ()) {
					// Other rows are placed as local offsets by their parent's UpdatePosition
					// after being reparented under it.
					item.SetPosition (startingPosition.localPosition);
				}
                item.UpdateStatus(recipe.isPickableTarget, item.GetTreeItem().IsTargetItem());
            }
		}

		SetBackgroudSize ();
	}

    private List<NavigatorTreeEntry> GetMaterials(NavigatorTreeEntry targetItem, List<NavigatorTreeEntry> materials) {
        List<NavigatorTreeEntry> makableItems = materials.FindAll(x => x.GetTreeItem() != null &&  x.GetTreeItem().highTreeItemCode == targetItem.GetTreeItem().item.code && x.GetTreeItem().highTreeTreegrade == targetItem.GetTreeItem().treeGrade);
        
        // 제작방법이 두개 이상일 때 가장 가까운 제작방법만 보여줌.
        if (makableItems != null && makableItems.Count > 2) {

            List<NavigatorTreeEntry> newItemList = new List<NavigatorTreeEntry>();

            foreach (var item in makableItems) {
                var item2 = newItemList.Find(x => x.GetTreeItem().item.code == item.GetTreeItem().item.code);
                if (item2 == null && !item.IsUsedMateiral) {
                    item.IsUsedMateiral = true;
                    newItemList.Add(item);
                }
            }

            makableItems.Clear();
            makableItems = newItemList;
        }

        // Any count other than two returns null, so the parent stays a leaf.
        if (makableItems == null || makableItems.Count != 2) {
            return null;
        } else {
            return makableItems;
        }
    }

    /// <summary>
    /// Rebuilds from the last recipe, since the map-type material check may now expand different
    /// branches.
    /// </summary>
    public void UpdateCurrentMap() {
        if (latestRecipe == null) {
            return;
        }
        if (latestRecipe.materials == null) {
            return;
        }

        UpdateMaterials(latestRecipe);
    }

    private void SetBackgroudSize() {
        int longestWidth = GetLongestWidth();
        int backgroundWidth = 0;
        int backgroundHeight = 0;

        // Example: 6 materials with a pickable target give 20 + 5 × 20 + 7 = 127; 16 materials
        // without one give 307, which is capped to 300 with the scrollbar on and 20 added to the
        // width.
        if (latestRecipe.isPickableTarget) {
            backgroundHeight += perHeight;
        }
        int totalMaterialEntryCount = latestRecipe.materials.Count - 1;
        backgroundHeight += totalMaterialEntryCount * perHeight;
        backgroundHeight += bottomMargin;

        scrollView.verticalScrollBar.value = 0;
        if (backgroundHeight > maxHeight) {
            scrollbar.SetActive(true);
            scrollView.enabled = true;
            backgroundWidth = longestWidth + rightMargin + rightScrollBarWidth;
            backgroundHeight = maxHeight;
        } else {
            scrollbar.SetActive(false);
            scrollView.enabled = false;
            backgroundWidth = longestWidth + rightMargin;
        }

        if (backgroundWidth < minWidth) {
            backgroundWidth = minWidth;
        }
        // The size is remembered even while inactive, so Open can apply it later.
        if (gameObject.activeSelf) {
            background.SetDimensions(backgroundWidth, backgroundHeight);
        }

        currentWidth = backgroundWidth;
        currentHeight = backgroundHeight;

        if (!background.gameObject.activeSelf) {
            background.gameObject.SetActive(true);
        }
        
        // 콜라이드 사이즈를 바로 갱신한다.
        background.ResizeCollider();
        scrollView.gameObject.transform.localPosition = Vector3.zero;
        // Clip rect is centred at half the background width with a fixed height of panelBaseSizeY.
        scrollPanel.SetRect(background.width * 0.5f, 0, background.width, panelBaseSizeY);
    }

    private int GetLongestWidth() {
        int longestWidth = 0;
        for (var i = 0 ; i < entrties.Count; ++i) {
            NavigatorTreeEntry item = entrties [i];
            if (item.GetTreeItem() != null) {
				int nowWidth = 0;
				// Width is the indent (grade × 15, with grade 0 counted as one indent) plus the
				// label width; for example, grade 2 with a 180 label gives 210.
				if (item.GetTreeItem().treeGrade == 0) {
					nowWidth = treeGradeFrontWidth + item.GetDescWidth();
				} else {
					nowWidth = item.GetTreeItem().treeGrade * treeGradeFrontWidth + item.GetDescWidth();
				}
                if (longestWidth <= nowWidth) {
                    longestWidth = nowWidth;
				}
            }
        }
         
        return longestWidth;
    }

    /// <summary>
    /// Collapses to minWidth and zero height; Open restores the stored size but never narrower than
    /// minWidth.
    /// </summary>
    public void Close() {
        currentWidth = background.width;
        currentHeight = background.height;
        background.SetDimensions(minWidth, 0);
    }

    public void Open() {
        background.SetDimensions(Mathf.Max(minWidth, currentWidth), currentHeight);
    }
}
