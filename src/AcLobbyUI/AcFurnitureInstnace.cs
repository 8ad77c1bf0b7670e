/*
 * Wraps one NGUI texture widget that draws a furniture image and, in avatar rooms, an optional
 * interaction object. The constructor builds a hidden widget; LoadFurniture reparents, textures,
 * positions and shows it, and Release blanks it for later reuse, switching the name constant
 * between occupied and free. Depth, transform and size accessors serve the manager's overlap and
 * depth logic.
 */
using System;
using BlackSurvival.Model;
using BlackSurvival.Resource;

using UnityEngine;

public class AcFurnitureInstnace
{	
	const string OCCERED_INST = "FurnitureInstnace";
	const string FREE_INST = "Free";
	const string TEXTURE_PATH = "Furniture";
	
	UITexture _uiTexture;
	GameObject _interactionPrefab;
	GameObject _interactObject;
	Component  _interactComponent;
	
	public AcFurnitureInstnace()
	{
		GameObject obj = new GameObject();
		obj.transform.localScale = Vector3.one;

		_uiTexture = obj.transform.GetComponent<UITexture>();
		
		if (_uiTexture == null)
		{
			_uiTexture = obj.transform.gameObject.AddComponent<UITexture>();
		}
		_uiTexture.transform.localPosition = Vector3.zero;
		_uiTexture.alpha = 1.0f;
		_uiTexture.enabled = false;
		
		_uiTexture.name = OCCERED_INST;
	}
	
	public void OnUpdateWebResource(LabType labtype, string key, FurnitureType furniture)
	{
		LoadFurniture(labtype, furniture);
	}
	
	public void LoadFurniture(LabType labtype, FurnitureType furniture)
	{
		if( furniture == null)
			return;
		
		// Avatar rooms put panels 40 and up on the forward holder and the rest on the backward
		// holder; any other lab type uses the lobby background's furniture holder.
		Transform parentFurniture = (labtype == LabType.AVATAR) ? AcSingleton<AcUIManager>.Instance.p_sdRoom.p_backwardFurniture : AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.p_furnitureHolder.transform;
		if(labtype == LabType.AVATAR && furniture.p_panelNum >= 40)
			parentFurniture = AcSingleton<AcUIManager>.Instance.p_sdRoom.p_forwardFurniture;

		_uiTexture.transform.parent = parentFurniture;

		_uiTexture.mainTexture = GoodsResource.Get(GoodsType.FURNITURE, furniture.p_type).GetTexture("");
		// With a top-left pivot, p_x and p_y place the image's top-left corner at its
		// pixel-perfect size; the pivot is then set to Center.
		_uiTexture.pivot = UIWidget.Pivot.TopLeft;
		_uiTexture.MakePixelPerfect();

		_uiTexture.transform.localPosition = new Vector2(furniture.p_x, furniture.p_y);

		_uiTexture.pivot = UIWidget.Pivot.Center;
		_uiTexture.enabled = true;
		
		_uiTexture.name = OCCERED_INST;

		if(labtype == LabType.AVATAR)
		{
			if(furniture.p_interactType != InteractType.NONE)
			{
				if(_interactionPrefab == null)
					_interactionPrefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab("Interaction");
				
				// The interaction object is created once and then reactivated and reparented; a
				// new component of the interaction type's class is added on each load because
				// Release destroys the old one.
				if( _interactObject == null)
				{
					_interactObject = NGUITools.AddChild(_uiTexture.transform.parent.gameObject, _interactionPrefab);
				}
				else
				{
					_interactObject.SetActive(true);
					_interactObject.transform.parent = _uiTexture.transform.parent;
				}
					
				Type componentType = furniture.p_interactType.Interaction();
				_interactComponent = _interactObject.AddComponent(componentType);
				
				((SDInteraction)_interactComponent).SetPosition(furniture.p_interactPosX, furniture.p_interactPosY);
				_interactObject.transform.parent = _uiTexture.transform;
			}
		}
	}
	
	public void Release()
	{
		if (_uiTexture == null) // 씬 전환으로 이미 파괴됨
			return;
		_uiTexture.mainTexture = null;
		_uiTexture.name = FREE_INST;
		// The widget itself is kept for reuse; an active interaction object is hidden and its
		// component destroyed.
		if(_interactObject != null && _interactObject.activeSelf)
		{
			_interactObject.SetActive(false);
			UnityEngine.Object.Destroy(_interactComponent);
		}
	}
	
	public void SetDepth(int depth)
	{
		if ( _uiTexture.depth != depth)
		{
			_uiTexture.depth = depth;
		}
	}
	
	public int GetDepth()
	{
		return _uiTexture.depth;
	}
	
	public Transform GetTransfrom()
	{
		return _uiTexture.transform;
	}
	
	public Vector2 GetSize()
	{
		return new Vector2(_uiTexture.width, _uiTexture.height);
	}
}
