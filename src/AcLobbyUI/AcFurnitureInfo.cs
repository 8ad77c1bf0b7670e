/*
 * Holds one placed furniture piece's lab type, lab number and furniture type together with the
 * display object that draws it, so a manager can pool and reuse entries. The constructor creates
 * the display object before loading, and Release clears the type while keeping the lab number.
 * CompareTo orders entries for depth assignment.
 */
using BlackSurvival.Model;
using System;

public class AcFurnitureInfo : IComparable
{
	public LabType p_labType
	{
		get;
		private set;
	}

	public long p_labNum
	{
		get;
		private set;
	}

	public FurnitureType p_furnitureType
	{
		get;
		private set;
	}

	public AcFurnitureInstnace instance;

	public AcFurnitureInfo(LabType labType, long labNum, FurnitureType furnitureType)
	{
		instance = new AcFurnitureInstnace();
		LoadFurnitrue(labType, labNum, furnitureType);
	}
	
	void OnUpdateWebResource(string resourceKey)
	{
		instance.OnUpdateWebResource(p_labType, resourceKey, p_furnitureType);
	}

	public void LoadFurnitrue(LabType labType, long labNum, FurnitureType furnitureType)
	{
		if( instance == null)
		{
			return; // 초기화되지 않으면 실행하지 않음
		}
		
		p_labType = labType;
		p_labNum = labNum;
		p_furnitureType = furnitureType;
		
		instance.LoadFurniture(labType, furnitureType);
	}

	// 사용하지 않는 가구는 반환
	public void Release()
	{
		p_labType = LabType.NONE;
		p_furnitureType = null;
		instance.Release();
	}

	/// <summary>
	/// Orders by panel number, then by sorting order, so entries on lower panels come first; an
	/// entry without a furniture type, or compared to one without, returns 1.
	/// </summary>
	public int CompareTo(object obj)
	{
		if (obj == null) return 1;
		if(p_furnitureType == null)
			return 1;
		
		AcFurnitureInfo otherFurnitureInfo = obj as AcFurnitureInfo;
		if(otherFurnitureInfo == null)
			throw new ArgumentException("obj is not a FurnitureInstnace instance");
		else
		{
			if(otherFurnitureInfo.p_furnitureType == null)
				return 1;
			
			int comp = p_furnitureType.p_panelNum.CompareTo(otherFurnitureInfo.p_furnitureType.p_panelNum);
			if( comp == 0)
				return p_furnitureType.p_sortingOrder.CompareTo(otherFurnitureInfo.p_furnitureType.p_sortingOrder);
			else
				return comp;
		}
	}
}
