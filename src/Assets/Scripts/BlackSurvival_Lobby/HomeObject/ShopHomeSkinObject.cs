using BlackSurvival;
using UnityEngine;

public class ShopHomeSkinObject : MonoBehaviour
{

    public UITexture tex;                       // 스킨박스 스킨 타입 이미지 
    public UITexture pack_tex;                   // 스킨 이미지(패키지) 
    public UITexture pack_tex2;                   // 스킨 이미지(패키지 룸) 

    public UILabel objName;         // 이름
    public UILabel price;           // 가격
    public UILabel salePrice;       // 할인가격
    public UISprite priceType;      // 가격 종류

    public GameObject saleMark;     // 할인 배지
    public UILabel salePer;         // 할인율
    public GameObject newMark;      // New 배지


    private UIButton button;

    /// <summary>
    /// 스킨 타입 초기화 
    /// </summary>
    /// <param name="tex"></param>
    /// <param name="name"></param>
    /// <param name="price"></param>
    /// <returns></returns>
    public ShopHomeSkinObject Init(Texture2D tex, string name, string price, bool isOwned)
    {
        this.tex.mainTexture = tex;
        DefaultInit(name, price, isOwned);
        return this;
    }

    /// <summary>
    ///  스킨 패키지 초기화 
    /// </summary>
    /// <returns>The init.</returns>
    /// <param name="tex">Tex.</param>
    /// <param name="name">Name.</param>
    /// <param name="price">Price.</param>
    public ShopHomeSkinObject Init(Texture2D tex, Texture2D tex2, string name, string price, bool isOwned)
    {
        this.tex.mainTexture = null;
        if (!pack_tex.gameObject.activeSelf)
            pack_tex.gameObject.SetActive(true);

        pack_tex.mainTexture = tex;

        if (!pack_tex2.gameObject.activeSelf)
            pack_tex2.gameObject.SetActive(true);

        pack_tex2.mainTexture = tex2;

        DefaultInit(name, price, isOwned);
        return this;
    }
    /// <summary>
    /// 초기화 부분이 겹쳐 하나로 만듬
    /// </summary>
    /// <param name="name"></param>
    /// <param name="price"></param>
    /// <param name="isOwned"></param>
    private void DefaultInit(string name, string price, bool isOwned)
    {
        this.objName.text = name;
        this.price.text = price;
        this.price.transform.localPosition = new Vector3(this.price.transform.localPosition.x, -93);
        this.salePrice.text = "";
        this.button = GetComponent<UIButton>();

        // 기본, Normal 초기화 
        this.setNewProduct(false);

        if (isOwned)
        {   //  소유 
            this.price.pivot = UIWidget.Pivot.Center;
            this.price.transform.localPosition = new Vector3(0, this.price.transform.localPosition.y);
            this.priceType.gameObject.SetActive(false);
        }
        else
        {   // 미소유 
            this.price.pivot = UIWidget.Pivot.Left;
            this.price.transform.localPosition = new Vector3(-3, this.price.transform.localPosition.y);
            this.priceType.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// 추가 부분은 SetBaseObject, SetNewObject, SetSaleObject
    /// </summary>
    /// <param name="isNew"></param>
    /// <returns></returns>
    public ShopHomeSkinObject setNewProduct(bool isNew)
    {
        if (newMark.activeSelf != isNew)
            newMark.SetActive(isNew);
        return this;
    }

    /// <summary>
    /// 할인 상품으로 등록 
    /// </summary>
    /// <param name="isPromotion">Promotion</param>
    /// <param name="salePrice">Sale price</param>
    /// <param name="per">Per</param>
    public ShopHomeSkinObject setSaleProduct(bool isPromotion, float salePrice, float per, bool isOwned)
    {
        if (saleMark.activeSelf != isPromotion)
            saleMark.SetActive(isPromotion);

        salePer.text = string.Format("-{0}%", Mathf.Floor(per));

        if (isOwned)
            return this;

        this.salePrice.gameObject.SetActive(true);
        this.price.transform.localPosition = new Vector3(price.transform.localPosition.x, -102);
        this.price.text = string.Format("[s]{0}[/s]", this.price.text);
        this.salePrice.text = salePrice.ToString();

        return this;
    }

    public ShopHomeSkinObject setCallback(EventDelegate.Callback callback)
    {
        EventDelegate.Set(this.button.onClick, callback);
        return this;
    }
}
