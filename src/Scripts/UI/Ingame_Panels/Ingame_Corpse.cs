/*
 * Displays a found corpse, either a monster or another player, with up to twelve item slots, and
 * handles taking one item or abandoning the corpse. Callers set the name, set the portrait through
 * SetupCorpseMonster or SetupCorpsePlayer, and then set the items; the portrait calls also record
 * the corpse kind in MonsterType or EnemySkin. Clicking a slot focuses it and shows a Get button
 * if the player's inventory can take the item, or a Memory button if it cannot. Taking an item
 * goes through the socket when one exists and otherwise goes straight to the scenario player.
 * Closing without taking anything reports the corpse as abandoned.
 */
using MoreLinq;
using BlackSurvival.Model;
using UnityEngine;
using DG.Tweening;

    public class Ingame_Corpse : Ingame_Panel<Ingame_Corpse>
    {
        const int MAX_INVEN_FORM = 12;

        Transform ThisTransform;
        CorpseInvenItem[] InvenItem;
        UITexture CorpseFull;
        UILabel CorpseName, Title;
        int EnemySkin;
        int MonsterType;
        /// <summary>
        /// Set once an item is taken; if it is still false when the panel closes, the corpse is
        /// abandoned.
        /// </summary>
        bool isGetItem;
        public GameObject buttonGet, buttonMemory;
		public UpDownEffect buttonArrowEffect;

		Vector2 arrowUpPostion = new Vector2(0, 100); 
		Vector2 arrowDownPostion = new Vector2(0, -78.5f);

		/// <summary>
		/// Slots at this index or later, the last three of twelve, place their action button above
		/// the item instead of below it.
		/// </summary>
		const int REVERSE_START_INDEX = 9;
		int nSelect;
		/// <summary>
		/// -1 means no slot is selected.
		/// </summary>
		int selectedItemIndex = -1;

		protected override void _Awake()
        {
            SetOption(Options.Closable);
            ThisTransform = transform;
            Title = ThisTransform.Find("Label_Title").GetComponent<UILabel>();
            CorpseFull = ThisTransform.Find("Tx_Corpse").GetComponent<UITexture>();
            CorpseName = ThisTransform.Find("Label_Name").GetComponent<UILabel>();
            InvenItem = new CorpseInvenItem[MAX_INVEN_FORM];
            for (int i = 0; i < MAX_INVEN_FORM; ++i)
            {
                InvenItem[i] = AcGameObject.FindComponent<CorpseInvenItem>(transform, string.Format("ItemParent/Inven_{0:00}", i + 1));
                InvenItem[i].SetInven(null);
            }
        }

        protected override void OnOpen()
        {
            Title.text = LocalizationDB.Dynamic("시체를 찾았다");
            isGetItem = false;
        }

        protected override void OnClosed()
        {
			buttonGet.SetActive(false);
			buttonMemory.SetActive(false);
			buttonArrowEffect.gameObject.SetActive(false);
			FocusOff();

			// Without a taken item the method returns right after abandoning, so the corpse
			// texture is cleared only when an item was taken.
			if (isGetItem == false)
            {
                AbandonCorpse();
                return;
            }

            if (CorpseFull != null)
            {
                CorpseFull.mainTexture = null;
                CorpseFull.material.mainTexture = null;
            }     
        }

        void FocusOff()
        {
            for (int i = 0; i < MAX_INVEN_FORM; i++)
            {
                setFocusOff(i);
            }
        }

        public void Vibration(string _Text)
        {
            // Reacts only while the panel is fully visible: the title turns red and the panel
            // shakes for half a second with strength 5. It also clears isGetItem, so a later close
            // abandons the corpse.
            if (uiPanel.alpha == 1)
            {
                Title.text = string.Format("[FF0000]{0}[-]", _Text);
                ThisTransform.DOShakePosition(0.5f, 5f);
                isGetItem = false;
            }
        }

        public void SetupCorpseName(int _Monster, string _Killer)
        {
            AcLogger.Debug("[몬스터 시체]::" + (MonsterClass)_Monster + " || [킬러]::" + _Killer);
            SetupCorpseName(GameDB.monster.GetName(_Monster), _Killer);
        }

        public void SetupCorpseName(string _NickName, int _Killer)
        {
            // The killer's display name comes from monster data looked up for the current play
            // mode.
            MonsterData Data = GameDB.monster.Find(_Killer, Ingame.inst.game.PlayMode);
            AcLogger.Debug("[유저 시체]::" + _NickName + " || [킬러]::" + (MonsterClass)_Killer);
            SetupCorpseName(_NickName, Data.GetName());
        }

        public void SetupCorpseName(string _NickName, string _Killer)
        {
            // A missing killer selects the localized text without a killer; otherwise the format
            // places the killer at {1} and the nickname at {0}.
            if (string.IsNullOrEmpty(_Killer))
            {
                CorpseName.text = LocalizationDB.StringFormat("삶을 포기한 {0}의 시체", _NickName, _Killer);
            }

            else
            {
                CorpseName.text = LocalizationDB.StringFormat("{1}(이)가 죽인 {0}의 시체", _NickName, _Killer);
            }
        }

        public void SetupCorpseMonster(int monsterClass)
        {
            // These setup calls leave only one of MonsterType and EnemySkin nonzero.
            // GetSelectedItem and AbandonCorpse check EnemySkin first to decide which corpse kind
            // to report.
            MonsterType = monsterClass;
            EnemySkin = 0;

            SetCorpseTexture(GameDB.monster.GetFullTexture(monsterClass));
        }

        public void SetupCorpsePlayer(int skinType)
        {
            MonsterType = 0;
            EnemySkin = skinType;
            
            SetCorpseTexture(GameDB.character.GetSkinTexture(skinType, false));
        }

        void SetCorpseTexture(Texture2D _Texture)
        {
            CorpseFull.mainTexture = _Texture;
        }

        public void GetSelectedItem()
        {
            isGetItem = true;
            buttonGet.SetActive(false);
            buttonMemory.SetActive(false);

            // Relies on selectedItemIndex having been set by OnClickHaveItem; the socket calls
            // send this item code.
            string itemNumber = InvenItem[selectedItemIndex].GetItemInfo().fieldItemCode;
            if (EnemySkin != 0)
            {
                EnemySkin = 0;

                // With a socket, the server handles the transfer. Offline, the item is added to
                // the scenario player directly, the main collider panel is closed and the slots
                // are emptied.
                if (Ingame_Socket.Instance != null)
                {
                    // take enemy item
                    Ingame_Socket.Instance.TakeEnemyItem(itemNumber);
                }
                else
                {
                    (Ingame.inst.player as ScenarioPlayerContext).AddItem(InvenItem[selectedItemIndex].GetItemInfo());
                    MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
                    inst.ClearCorpseItem();
                }
            }
            else if (MonsterType != 0)
            {
                MonsterType = 0;

                if (Ingame_Socket.Instance != null)
                {
                    // take monster item
                    Ingame_Socket.Instance.TakeMonsterItem(itemNumber);
                }
                else
                {
                    (Ingame.inst.player as ScenarioPlayerContext).AddItem(InvenItem[selectedItemIndex].GetItemInfo());
                    MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
                    inst.ClearCorpseItem();
                }
            }
            // Selection and slot visuals are reset whichever path was taken.
            InitCorpseUI();
        }

        public void AbandonCorpse()
        {
            AcLogger.Debug("[AbandonCorpse]");
            if (Ingame_Socket.Instance != null)
            {
                // Offline there is nothing to report, and the kind markers are left unchanged.
                if (EnemySkin != 0)
                {
                    EnemySkin = 0;
                    Ingame_Socket.Instance.AbandonDeadEnemy();
                }
                else if (MonsterType != 0)
                {
                    MonsterType = 0;
                    Ingame_Socket.Instance.AbandonDeadMonster();
                }
            }
        }

        public void OnClickHaveItem(ButtonProperty property)
        {
            int index = property.optionNumber;

            if(InvenItem[index].IsEmpty())
            {
                return;
            }

			// When SelectInvenItem returns false, the slot is treated as deselected and every slot
			// goes back to normal.
			if(InvenItem[index].SelectInvenItem())
            {
                for (int i = 0; i < MAX_INVEN_FORM; ++i)
                {
                    if(i == index)
                    {
                        setSelectedIndex(i);
                        setFocusOn(i);

                        FieldItem item = InvenItem[i].GetItemInfo();
                        // Get is offered only if the inventory can add the item; otherwise the
                        // Memory button appears instead.
                        if (Ingame.inst.player.inventory.IsAddableItem(item))
                        {
                            ShowGetButton(InvenItem[i].GetTransform, i);
                        }
                        else
                        {
                            ShowMemoryButton(InvenItem[i].GetTransform, i);
                        }
                    }
                    else
                    {
                        setFocusOff(i);
                    }
                }
            }
            else
            {
                InitCorpseUI();
            }
        }

		public void ShowGetButton(Transform itemPosition, int index)
		{
			buttonGet.SetActive(true);
			buttonMemory.SetActive(false);
			buttonArrowEffect.gameObject.SetActive(false);

			// Example: index 10 puts the Get button 100 units above the slot, and index 2 puts it
			// 100 below. The Memory button uses 150 units and an arrow pointing down or up
			// respectively.
			if (index >= REVERSE_START_INDEX)
			{
				buttonGet.transform.localPosition = new Vector2(itemPosition.localPosition.x, itemPosition.localPosition.y + 100);
			}
			else
			{
				buttonGet.transform.localPosition = new Vector2(itemPosition.localPosition.x, itemPosition.localPosition.y - 100);
			}

			
		}

		public void ShowMemoryButton(Transform itemPosition, int index)
		{
			buttonGet.SetActive(false);
			buttonMemory.SetActive(true);

			if (index >= REVERSE_START_INDEX)
			{
				buttonArrowEffect.Play(arrowDownPostion, UpDownEffect.Direction.DOWN);
				buttonMemory.transform.localPosition = new Vector2(itemPosition.localPosition.x, itemPosition.localPosition.y + 150);
			}
			else
			{
				buttonArrowEffect.Play(arrowUpPostion, UpDownEffect.Direction.UP);
				buttonMemory.transform.localPosition = new Vector2(itemPosition.localPosition.x, itemPosition.localPosition.y - 150);
			}
			buttonArrowEffect.gameObject.SetActive(true);
		}


		void InitCorpseUI()
        {
            setSelectedIndex(-1);

            for (int i = 0; i < MAX_INVEN_FORM; ++i)
            {
                InvenItem[i].SetLocalScale(GlobalConfig.scale_Init);
                InvenItem[i].SetAlpha(1);
            }
        }

        public void setFocusOn(int _index)
        {
            InvenItem[_index].SetLocalScale(GlobalConfig.scale_Big_ItemIcon);
            InvenItem[_index].SetDepthButton(true);
            InvenItem[_index].SetAlpha(1);
        }

        public void setFocusOff(int _index)
        {
            // Returns early when the slots array or this slot is not yet set.
            if (InvenItem == null || InvenItem[_index] == null)
            {
                return;
            }

            InvenItem[_index].SetLocalScale(GlobalConfig.scale_Init);
			InvenItem[_index].SetDepthButton(false);
			InvenItem[_index].SetAlpha(0.8f);
        }

        public void setSelectedIndex(int _index)
        {
            selectedItemIndex = _index;
        }

        public int GetSelectedIndex()
        {
            return selectedItemIndex;
        }

        public void SetupCorpseItems(System.Collections.Generic.List<FieldItem> _ItemList)
        {
            if (_ItemList == null)
            {
                return;
            }

            Title.text = string.Format(LocalizationDB.Dynamic("시체를 찾았다"));

            // Example: five items fill slots 0 to 4 and empty slots 5 to 11; items past the
            // twelfth are not shown.
            for (int nLoop = 0; nLoop < MAX_INVEN_FORM; ++nLoop)
            {
                if (nLoop >= _ItemList.Count)
                {
                    InvenItem[nLoop].SetInven(null);
                    continue;
                }

                InvenItem[nLoop].SetInven(_ItemList[nLoop]);
            }
        }
        
        public void ClearCorpseItem()
        {
            for (int i = 0; i < MAX_INVEN_FORM; ++i)
            {
                InvenItem[i].SetInven(null);
            }
        }
    }
