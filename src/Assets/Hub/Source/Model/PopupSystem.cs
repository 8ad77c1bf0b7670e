/*
 * Small info classes describe a popup's buttons, text lines, input, image, title and tooltip, and
 * PopupInfos turns them into NGUI children under parents the caller passes in. Constructing
 * PopupInfos loads its prefabs. The Set methods then fill in the parts before one of Create,
 * CreateWithInput or CreateTransferInput builds them, and AddImage or AddReward can be chained.
 * When the battle scene is loaded, the title is dropped and four of the five button extension
 * methods return battle-scene values whatever the style.
 */
using UnityEngine;

namespace BlackSurvival.Model
{
 
	public class PopupInfos
	{
        private GameObject buttonPrefab;
        private GameObject substancePrefab;
        private GameObject inputPrefab;
		private GameObject imagePrefab;
		private GameObject tooltipPrefab;
		private GameObject _simpleRewardPrefab;
        private GameObject _rewardPrefab;

        private  System.Collections.Generic.List<PopupButtonInfo> buttons;
        private System.Collections.Generic.List<PopupSubstanceInfo> substances;
        private PopupInputInfo input;
        private PopupImageInfo image;
        private PopupTitleInfo title;
        private PopupTooltipInfo tooltip;

        /// <summary>
        /// Loads all seven prefabs from AcResourceManager on every construction, whether or not
        /// this popup uses them. buttons and substances start as empty lists; image, title and
        /// tooltip start null and are skipped by their builders while null.
        /// </summary>
        public PopupInfos()
        {
            this.buttons = new System.Collections.Generic.List<PopupButtonInfo>();
            this.substances = new System.Collections.Generic.List<PopupSubstanceInfo>();

            this.buttonPrefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab("PopupButton");
            this.substancePrefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab("PopupSubstance");
            this.inputPrefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab("PopupInput");
            this.imagePrefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab("PopupImage");
            this.tooltipPrefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab("PopupTooltip");
			this._simpleRewardPrefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab("PopupLobbyReward");
            this._rewardPrefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab("PopupReward");
        }

        /// <summary>
        /// Replaces the list rather than appending to it; a null list makes createButton add no
        /// buttons.
        /// </summary>
        public void SetButton(System.Collections.Generic.List<PopupButtonInfo> buttons)
        {
            this.buttons = buttons;
        }

        /// <summary>
        /// Replaces the list; with null, createSubstance adds nothing and CreateTransferInput adds
        /// only the input.
        /// </summary>
        public void SetSubstance(System.Collections.Generic.List<PopupSubstanceInfo> substances)
        {
            this.substances = substances;
        }

        public void SetImage(PopupImageInfo image)
        {
            this.image = image;
        }
        public void SetInput(PopupInputInfo input)
        {
            this.input = input;
        }

        public void SetTitle(PopupTitleInfo title)
        {
            this.title = title;
        }

        public void SetTooltipContents(PopupTooltipInfo popupTooltipInfo)
        {
            this.tooltip = popupTooltipInfo;
        }

        /// <summary>
        /// Builds in a fixed order: the tooltip under its own parent, then the title, then buttons
        /// under button_parent, then the substance lines. The title is therefore the earlier child
        /// under content_parent.
        /// </summary>
        public void Create(Transform content_parent, Transform button_parent, Transform tooltip_parent, System.Collections.Generic.List<EventDelegate> callbacks, bool isException)
        {
            this.createTooltip(tooltip_parent);
            this.createTitle(content_parent);
            this.createButton(button_parent, callbacks, isException);
            this.createSubstance(content_parent);
        }

        /// <summary>
        /// Adds the input field after the title and substances and returns its UIInput. callbacks
        /// must be non-null with at least one entry, because callbacks[0] is indexed.
        /// </summary>
        public UIInput CreateWithInput(Transform content_parent, Transform button_parent, System.Collections.Generic.List<EventDelegate> callbacks, bool isException)
        {
            this.createTitle(content_parent);
            this.createButton(button_parent, callbacks, isException);
            this.createSubstance(content_parent);
            return this.createInput(content_parent, callbacks[0]);
        }

        /// <summary>
        /// Lays out the substances itself instead of calling createSubstance, so the input lands
        /// right after the first line. With three substances the content order is Substance_0,
        /// input, Substance_1, Substance_2. With a null or empty list the input alone follows the
        /// title. No tooltip is built here, and callbacks[0] must exist as in CreateWithInput.
        /// </summary>
        public UIInput CreateTransferInput(Transform content_parent, Transform button_parent, System.Collections.Generic.List<EventDelegate> callbacks, bool isException)
        {
            this.createTitle(content_parent);
            this.createButton(button_parent, callbacks, isException);

            UIInput input = null;
            if (this.substances != null && this.substances.Count > 0)
            {
                for (int i = 0; i < this.substances.Count; i++)
                {
                    GameObject substance = NGUITools.AddChild(content_parent.gameObject, this.substancePrefab);
                    substance.name = string.Format("Substance_{0}", i);
                    substance.GetComponent<Popup_Substance>().Init(this.substances[i]);

                    if (i == 0)
                        input = createInput(content_parent, callbacks[0]);
                }
            }
            else
            {
                input = createInput(content_parent, callbacks[0]);
            }

            return input;
        }

		/// <summary>
		/// Instantiates the input prefab under parent, hands it the stored PopupInputInfo and
		/// returns the prefab's UIInput component.
		/// </summary>
		private UIInput createInput(Transform parent, EventDelegate callback)
		{
			GameObject input_object = NGUITools.AddChild(parent.gameObject, this.inputPrefab);
			input_object.GetComponent<Popup_Input>().Init(this.input);
			return input_object.GetComponent<UIInput>();
		}

        /// <summary>
        /// Walks buttons from last to first, so the last entry becomes the first child of
        /// button_parent. With three buttons, index 2 is named Button_0, index 1 Button_-1 and
        /// index 0 Button_-2. A button gets callbacks only if callbacks has an entry at its index.
        /// </summary>
        private void createButton(Transform button_parent, System.Collections.Generic.List<EventDelegate> callbacks, bool isException, bool onlyButton = false)
        {
			if (this.buttons == null)
			{
				return;
			}

			for (int i = this.buttons.Count - 1; i >= 0; i--)
            {
                GameObject button = NGUITools.AddChild(button_parent.gameObject, this.buttonPrefab);
				button.name = string.Format("Button_{0}", i - (this.buttons.Count - 1));

				Popup_Button popup_button = button.GetComponent<Popup_Button>();
                popup_button.Init(this.buttons[i]);

				if (callbacks != null && callbacks.Count > i)
				{
                    if (!isException)
                    {
                        // Unless isException is set, the close-popup handler is registered on the
                        // button before the caller's callback.
                        popup_button.SetCallback(new EventDelegate(PopUpControl.inst.ClosePopUp));
                    }

					popup_button.SetCallback(callbacks[i]);

                    // The first entry of the original list gets the return key.
                    if (i == 0 && !onlyButton)
                    {
                        popup_button.SetReturnKey(true);
                    }

                    if (onlyButton)
                    {
                        if (buttons.Count > 2)
                        {
                            popup_button.Set4ButtonSize();
                        }
                        else
                        {
                            popup_button.Set2ButtonSize();
                        }
                    }
				}
			}
        }

        private void createSubstance(Transform content_parent)
        {
			if (this.substances == null)
			{
				return;
			}

			for (int i = 0; i < this.substances.Count; i++)
            {
                GameObject substance = NGUITools.AddChild(content_parent.gameObject, this.substancePrefab);
                substance.name = string.Format("Substance_{0}", i);
                substance.GetComponent<Popup_Substance>().Init(this.substances[i]);
            }
        }

        /// <summary>
        /// Skips the title when none is set, when the battle scene is loaded, or when its type is
        /// NOTITLE. Otherwise the title reuses the substance prefab under the name firstTitle.
        /// </summary>
        private void createTitle(Transform content_parent)
        {
            if (null == title || AcSingleton<AcGameManager>.Instance.IsLoadedBattleScene())
			{
                return;
			}

			if (this.title.TitleType == PopupTitleType.NOTITLE)
			{
				return;
			}

			GameObject substance = NGUITools.AddChild(content_parent.gameObject, this.substancePrefab);
			substance.name = "firstTitle";
			substance.GetComponent<Popup_Substance>().Init(this.title);
        }

		/// <summary>
		/// A null tooltip or empty Contents adds nothing; otherwise the tooltip sits at its
		/// parent's origin.
		/// </summary>
		private void createTooltip(Transform content_parent)
		{
			if (null == tooltip || string.IsNullOrEmpty(tooltip.Contents))
			{
                return;
			}

			GameObject go = NGUITools.AddChild(content_parent.gameObject, tooltipPrefab);
			go.name = "tooltip";
			go.GetComponent<Popup_Tooltip>().SetContents(tooltip.Contents);
			go.transform.localPosition = Vector3.zero;
        }

		/// <summary>
		/// Returns this so calls can be chained; with no image set, nothing is added.
		/// </summary>
		public PopupInfos AddImage(Transform parent)
		{
			if (image == null)
			{
                return this;
			}

			NGUITools.AddChild(parent.gameObject, imagePrefab).GetComponent<Popup_Image>().Init(this.image);
			return this;
		}

		/// <summary>
		/// Adds nothing without an image, even when a reward is given. An empty rewardTitle picks
		/// the simple reward prefab and passes only reward and image. Any other title picks the
		/// full reward prefab and passes the title as well.
		/// </summary>
		public PopupInfos AddReward(Transform parent, string rewardTitle, int reward)
		{
			if (image == null)
			{
                return this;
			}

            if (rewardTitle.Equals(string.Empty))
            {
                NGUITools.AddChild(parent.gameObject, _simpleRewardPrefab).GetComponent<Popup_Reward>().SetData(reward, this.image);
            }
            else 
            {
                NGUITools.AddChild(parent.gameObject, _rewardPrefab).GetComponent<Popup_Reward>().SetData(rewardTitle, reward, this.image);
            }

			return this;
		}
	}

	/// <summary>
	/// Pairs an atlas with a sprite name. The name is fixed at construction, while uiAtlas stays a
	/// public field.
	/// </summary>
	public class PopupImageInfo
	{
		public INGUIAtlas uiAtlas;
		private string spriteName;

		public PopupImageInfo(INGUIAtlas uiAtlas, string spriteName)
		{
            this.spriteName = spriteName;
            this.uiAtlas = uiAtlas;
		}

        public string Sprite
        {
            get { return this.spriteName; }
        }
	}

	public class PopupButtonInfo
	{
		public PopupButtonStyle style;
		private string label_text;
		private string option_icon;
		private string option_text;

		/// <summary>
		/// Only label_text goes through LocalizationDB.Dynamic; option_text and option_icon are
		/// stored as given and default to empty strings.
		/// </summary>
		public PopupButtonInfo(PopupButtonStyle style, string label_text, string option_text = "", string option_icon = "")
		{
			this.style = style;

			this.label_text = LocalizationDB.Dynamic(label_text);
			this.option_text = option_text;
			this.option_icon = option_icon;
		}

		/// <summary>
		/// The sprite depends only on whether the battle scene is loaded, never on style.
		/// </summary>
		public string GetButtonSprite()
		{
			return this.style.GetSpriteName();
		}

		public string GetButtonLabel()
		{
			return this.label_text;
		}

		public string GetOptionIcon()
		{
			return this.option_icon;
		}

		public string GetOptionLabel()
		{
			return this.option_text;
		}
	}

	public static class PopupButtonStyleExtention
	{
        public static string GetSpriteName(this PopupButtonStyle style)
        {
            if (AcSingleton<AcGameManager>.Instance.IsLoadedBattleScene())
            {
                return "Ingame_Main_Btn_CommonPop";
            }

            return "Popup_Button";
        }

		/// <summary>
		/// In the battle scene every style gets one color. Elsewhere the two small styles share a
		/// color, each buy style has its own, and any other style gets Color.white converted to an
		/// opaque Color32.
		/// </summary>
		public static Color32 GetEffectColor(this PopupButtonStyle style)
		{
            if (AcSingleton<AcGameManager>.Instance.IsLoadedBattleScene())
            {
                return new Color32(107, 53, 37, 255);
            }

			switch (style)
			{
				case PopupButtonStyle.POSITIVE_SMALL:
				case PopupButtonStyle.NEGATIVE_SMALL:
					return new Color32(105, 172, 186, 255);
				case PopupButtonStyle.BUY_GEM_BUTTON:
					return new Color32(90, 42, 144, 255);
				case PopupButtonStyle.BUY_GOLD_BUTTON:
					return new Color32(137, 77, 13, 255);
			}
			return Color.white;
		}

		/// <summary>
		/// Ignores style: one color in the battle scene and white elsewhere.
		/// </summary>
		public static Color32 GetFontColor(this PopupButtonStyle style)
		{
            if (AcSingleton<AcGameManager>.Instance.IsLoadedBattleScene())
            {
                return new Color32(217, 196, 184, 255);
            }

            return Color.white;
        }

		/// <summary>
		/// The reverse of GetEffectColor: the battle scene forces white, and only outside it do the
		/// small and buy styles get their own colors.
		/// </summary>
		public static Color32 GetButtonColor(this PopupButtonStyle style)
		{
            if (AcSingleton<AcGameManager>.Instance.IsLoadedBattleScene())
            {
                return Color.white;
            }

			switch (style)
			{
				case PopupButtonStyle.POSITIVE_SMALL:
				case PopupButtonStyle.NEGATIVE_SMALL:
					return new Color32(60, 163, 230, 255);
				case PopupButtonStyle.BUY_GEM_BUTTON:
					return new Color32(171, 92, 227, 255);
				case PopupButtonStyle.BUY_GOLD_BUTTON:
					return new Color32(247, 148, 68, 255);
			}
			return Color.white;
		}

		/// <summary>
		/// Both results are 180 wide (100 * 1.8). POSITIVE_LARGE and NEGATIVE_LARGE are 60 high,
		/// and every other style is 80.
		/// </summary>
		public static Vector2 GetButtonSize(this PopupButtonStyle style)
		{
			switch (style)
			{
				case PopupButtonStyle.POSITIVE_LARGE:
				case PopupButtonStyle.NEGATIVE_LARGE:
					return new Vector2(100 * 1.8f, 60 * 1.0f);
			}
			return new Vector2(100 * 1.8f, 80 * 1.0f);

		}
	}

    /// <summary>
    /// A text line that cannot change after construction. Each constructor stores message and
    /// fontSize, and only the icon constructor marks it as mail content. Only the overflow
    /// constructor replaces the default ResizeHeight overflow.
    /// </summary>
    public class PopupSubstanceInfo
    {
        private string message;
        private int fontSize;
        private string iconSprite;
        private bool mailContent;
        private UILabel.Overflow overflow;
        public const int DEFAULT_HEIGHT = 70;

        public PopupSubstanceInfo(string message, int fontSize)
        {
            this.message = message;
            this.fontSize = fontSize;

            this.iconSprite = "";
            this.mailContent = false;
            this.overflow = UILabel.Overflow.ResizeHeight;
        }

        public PopupSubstanceInfo(string message, int fontSize, UILabel.Overflow overflow)
        {
            this.message = message;
            this.fontSize = fontSize;

            this.iconSprite = "";
            this.mailContent = false;
            this.overflow = overflow;
        }

        public PopupSubstanceInfo(string message, int fontSize, string iconSprite)
        {
            this.message = message;
            this.fontSize = fontSize;
            this.iconSprite = iconSprite;
            this.mailContent = true;
            this.overflow = UILabel.Overflow.ResizeHeight;
        }

        public UILabel.Overflow OverFlow
        {
            get { return this.overflow; }
        }

        public int FontSize
        {
            get { return this.fontSize; }
        }

        public string text
        {
            get { return this.message; }
        }

        public string Icon
        {
            get { return this.iconSprite; }
        }

        public bool IsMailContent
        {
            get { return this.mailContent; }
        }
    }

    /// <summary>
    /// Wraps the keyboard type for the popup input; the value is fixed at construction.
    /// </summary>
    public class PopupInputInfo
    {
        private UIInput.KeyboardType keyboardType;

        public PopupInputInfo(UIInput.KeyboardType keyboardType)
        {
            this.keyboardType = keyboardType;
        }

        public UIInput.KeyboardType KeyboardType
        {
            get { return this.keyboardType; }
        }
    }

    public static class PopupTitleTypeExtension
    {
        /// <summary>
        /// DEFAULT and ERROR each have their own color string; every other title type gets the
        /// shared fallback string.
        /// </summary>
        public static string GetFontColor(this PopupTitleType type)
        {
            switch (type)
            {
                case PopupTitleType.DEFAULT:
                    return "438AD3";                    
                case PopupTitleType.ERROR:
                    return "DD3D3D";
                default:
                    return "FFFFFF";
            }
        }
    }

    /// <summary>
    /// Title text and its type; a NOTITLE type makes createTitle skip it.
    /// </summary>
    public class PopupTitleInfo
    {
        private string title;
        private PopupTitleType titleType;

        public PopupTitleInfo(string title, PopupTitleType titleType)
        {
            this.title = title;
            this.titleType = titleType;
        }

        public string Title
        {
            get { return this.title; }
        }

        public PopupTitleType TitleType
        {
            get { return this.titleType; }
        }

    }

	/// <summary>
	/// Text that createTooltip shows; null or empty contents mean no tooltip is created.
	/// </summary>
	public class PopupTooltipInfo
	{
		private string contents;

		public PopupTooltipInfo(string contents)
        {
            this.contents = contents;
        }

		public string Contents
		{
			get { return this.contents; }
		}
	}
}
