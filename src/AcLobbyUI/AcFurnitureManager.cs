/*
 * Tracks which furniture entries are placed in which lab and recycles released entries through a
 * free queue rather than building new display objects. The Init methods rebuild a lab from
 * inventory data; AddFurniture and RemoveFurniture change the placement, drop overlapping pieces
 * and notify onFurnitureListUpdate, and Commit saves one lab's placement to the server. After each
 * add, that lab's depths are reassigned in sorted order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlackSurvival;
using BlackSurvival.Model;

using UnityEngine;


public class AcFurnitureManager
{ 
	class UnableDepthException : Exception 	{} // 더이상 뎁스를 조정할 수 없을 때
	
	const int MIN_DEPTH = 100;
	const int MAX_DEPTH = 400;
	
	public List<EventDelegate> onFurnitureListUpdate = new List<EventDelegate>();
	
	List<AcFurnitureInfo> _usingFurnitureList = new List<AcFurnitureInfo>(); // 사용중인 가구 리스트
	Queue<AcFurnitureInfo> _freeFurnitureQueue = new Queue<AcFurnitureInfo>(); // 사용하지 않는 가구 큐
	
	public void InitThemeFurniture()
	{
		_usingFurnitureList.ForEach(x => x.Release());
		_usingFurnitureList.Clear();
		_freeFurnitureQueue.Clear();
		onFurnitureListUpdate.Clear();
		
		LabGoods lab = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetThemeLab();
		
		InitFurniture(lab);
	}

	public void InitAvatarRoomFurniture(long labNum)
	{
		LabGoods lab = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetLab(labNum);
		InitFurniture(lab);
	}
	
	void InitFurniture(LabGoods lab)
	{
		// Entries of the same lab type go back to the free queue first, so a lab without furniture
		// ends up empty.
		Clear(lab.labType);

		if (!lab.Background.p_hasFurniture)
		{
			return;
		}
		
		List<LabComponentGoods> list = lab.labComponentList;
		if (list != null && list.Count > 0)
		{
			for (int i = 0; i < list.Count; i++)
			{
				FurnitureType furniture = GameDB.product.FindFurniture(list[i].subType);
				if (furniture != null)
				{
					AddFurniture(lab.labType, lab.labNum, furniture);
				}
			}
		}
	}
	
	public void Clear(LabType labType)
	{
		_usingFurnitureList.RemoveAll(x => {
			if(x.p_labType != labType)
				return false;
			_freeFurnitureQueue.Enqueue(x);
			x.Release();
			return true;
			});
	}
	
	// 서버에 가구 배치를 저장하는 함수
	public void Commit(long labNum)
	{
		LabGoods lab = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetLab(labNum);
		if(lab == null)
		{
			AcLogger.LogError("Lab is NULL");
			return;
		}
		
		// The lab's furniture components are replaced by one per entry placed in this lab; this
		// change to the local lab happens before the request, and UpdateLab runs only when the
		// save succeeds.
		if (lab.labComponentList != null) lab.labComponentList.RemoveAll(x => x.goodsType == GoodsType.FURNITURE);
		_usingFurnitureList.ForEach(x => { 
										if (x.p_labNum == labNum && x.p_furnitureType != null ) 
										{
											Goods goods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoods(GoodsType.FURNITURE, x.p_furnitureType.p_type);
											lab.AddComponent(labNum, goods);
										}});
											
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
		RequestDelegate.request(InvenApi.SaveLab(lab), delegate (RequestDelegateError err, InvenApi.LabResult res) 
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
			if ( err != null)
			{
				AcLogger.LogError(err.message);
				return;
			}
			AcSingleton<AcPlayerInfo>.Instance.p_invenManager.UpdateLab(lab);
		} );
	}
	
	public void AddFurniture(LabType labType, long labNum, FurnitureType furniture)
	{
		// Duplicates are detected by lab number and furniture code, so adding a piece already in
		// the room does nothing.
		if(Exist(labNum, furniture))
		{
			return;
		}
		
		AcFurnitureInfo info;
		
		if(furniture == null)
		{
			AcLogger.LogError("furniture is null");
			return;
		}
		
		if (_freeFurnitureQueue.Count > 0)
		{
			info = _freeFurnitureQueue.Dequeue();

			info.LoadFurnitrue(labType, labNum, furniture);
		}
		else
		{
			info = new AcFurnitureInfo(labType, labNum, furniture);
		}
		
		// Runs after loading so the new entry's position and size are already set.
		RemoveOverlap(info);
		
		_usingFurnitureList.Add(info);
		RefreshDepth(labNum);
		
		EventDelegate.Execute(onFurnitureListUpdate);
	}
	
	public void RemoveFurniture(long labNum, FurnitureType furniture)
	{	
		if(furniture == null)
			return;
		
		AcFurnitureInfo info;
		
		info = _usingFurnitureList.Find(x => x.p_labNum == labNum && x.p_furnitureType != null ? x.p_furnitureType.p_code == furniture.p_code : false);
			
		if (info != null)
		{
			_usingFurnitureList.RemoveAll(x => x.p_furnitureType == info.p_furnitureType && x.p_labNum == info.p_labNum);
			info.Release();
			_freeFurnitureQueue.Enqueue(info);
			
			EventDelegate.Execute(onFurnitureListUpdate);
		}
	}
	
	protected void RemoveOverlap(AcFurnitureInfo furnitureInfo)
	{
		if(furnitureInfo == null || furnitureInfo.p_furnitureType == null)
			return;
		
		// FindAll collects the matches into a new list first, so RemoveFurniture can change
		// _usingFurnitureList while ForEach runs.
		_usingFurnitureList.FindAll( x=> {	if(x== null || x.p_furnitureType == null) return false; // 하나라도 null 또는 가구가 없으면
											if(x.p_labNum != furnitureInfo.p_labNum )	   	return false; // 같은 방에 있지 않고
											if(furnitureInfo.p_furnitureType.p_code == x.p_furnitureType.p_code) return false; // 같은 종류가 아니고
											if(x.p_furnitureType.p_panelNum != furnitureInfo.p_furnitureType.p_panelNum) return false; // 같은 배치 층이 아니고
											
											// Sizes are scaled to 70% so small edge overlaps are
											// tolerated. Example: two 100x100 images give 70x70
											// rects; centres 60 apart in x and level in y overlap
											// (60 <= 70) and the placed piece is removed, while 80
											// apart they don't.
											Rect rectX = new Rect(x.instance.GetTransfrom().localPosition, x.instance.GetSize() * 0.7f);
											Rect rectfurnit = new Rect(furnitureInfo.instance.GetTransfrom().localPosition, furnitureInfo.instance.GetSize() * 0.7f); // 피벗에 따라 값 수정해줌
											return AABB(rectX, rectfurnit);  }) // 조건에 맞지 않으면
							.ForEach(x => RemoveFurniture(x.p_labNum, x.p_furnitureType)); 		// 가구 방에서 제거

	}


	bool AABB(Rect a, Rect b)
	{
		Vector2 toCompare = new Vector2(Mathf.Abs(a.x - b.x), Mathf.Abs(a.y - b.y));  // 중앙과 중앙의 거리 값
		
		bool x = toCompare.x <= (a.width + b.width) * 0.5f  ; 	// 가로 길이로 이미지 겹치지 않게 비교
		bool y = toCompare.y <= (a.height + b.height) * 0.5f ;	// 세로 같이로 이미지 겹치지 않게 비교
		
		return x && y;
	}
		

	public bool Exist(long labNum, FurnitureType furniture)
	{
		if(furniture == null)
			return false;
		return _usingFurnitureList.Exists(x => x.p_furnitureType != null ? x.p_labNum == labNum && x.p_furnitureType.p_code == furniture.p_code : false);
	}

	public void RefreshDepth(long labNum)
	{
		_usingFurnitureList.Sort();

		List<AcFurnitureInfo> currentFurnitures = _usingFurnitureList.FindAll(x => x.p_labNum == labNum);

		if (currentFurnitures.Count < 3)
		{
			FullDepthRefresh(currentFurnitures);
			return;
		}

		// The first entry is pinned to MIN_DEPTH and the last to MAX_DEPTH; each middle entry
		// keeps its depth if it already lies strictly between its neighbours, otherwise it takes
		// their midpoint, reading the left neighbour as just updated. Neighbours under 2 apart
		// trigger a respread of every entry.
		try
		{
			currentFurnitures[0].instance.SetDepth(MIN_DEPTH);
			currentFurnitures[currentFurnitures.Count - 1].instance.SetDepth(MAX_DEPTH);
			for (int i = 1; i < currentFurnitures.Count - 1; i++)
			{
				AutoDepth(currentFurnitures[i].instance, currentFurnitures[i - 1].instance.GetDepth(), currentFurnitures[i + 1].instance.GetDepth());
			}
		}
		catch (UnableDepthException)
		{
			FullDepthRefresh(currentFurnitures);
		}
	}
	
	void FullDepthRefresh(List<AcFurnitureInfo> infos)
	{
		// Spreads depths evenly from 100 with a step of 300 divided by the count in integer
		// arithmetic: four entries get 100, 175, 250 and 325, two get 100 and 250.
		float value = 300 / infos.Count;
		for(int i =0; i < infos.Count; i ++)
		{
			infos[i].instance.SetDepth((int)( 100f + value * i));
		}
	}

	void AutoDepth(AcFurnitureInstnace furniture, int front, int back)
	{
		int currentDepth = furniture.GetDepth();
		if (front < currentDepth && currentDepth < back)
		{
			return;
		}
		// For example, neighbours 100 and 101 leave no depth between them and force a full
		// respread, while neighbours 100 and 400 move a depth of 50 to 250.
		if (back - front < 2)
		{
			throw new UnableDepthException();
		}

		int autoAssignValue = (front + back) / 2;
		furniture.SetDepth(autoAssignValue);
	}
}
