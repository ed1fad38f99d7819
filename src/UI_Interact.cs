/*
 * Drives a furniture catalog panel and the info panel of a placed furniture model. Awake links the
 * download manager's progress report and download request to this component, then posts requests
 * for categories and products. The response callbacks queue icon downloads, save the batch results
 * to disk and build category buttons, product buttons and copies of collected products. A category
 * click moves that category's product buttons into the model list. A product click either starts a
 * model download with a progress ring or instantiates the model and fills the info panel, which
 * Update keeps next to the model on screen. The collect toggle and heart buttons post the collect
 * state and add or remove copies in the collect list, which are found by product name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_Interact : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the download manager's AddDownloadRequest and called with a model name and
    /// URL. While it is null, product button clicks do nothing.
    /// </summary>
    public ModelAssetDownloaded modelAssetDownloaded;
    /// <summary>
    /// Called with the product entry when a downloaded model is placed, before the model is
    /// instantiated. It is skipped when null.
    /// </summary>
    public FurnitureItemButtonClick furnitureItemButtonClick;
    /// <summary>
    /// Called with the texture id of the material icon the user picks.
    /// </summary>
    public Del_ForChangeMaterialItemClick forChangeMaterialItemClick;

    public GameObject m_TableUIGameObject;
    public GameObject CategoryListGameObject;
    public GameObject ModelListGameObject;
    public GameObject CollectListGameObject;

    public GameObject page_3D_FurnitureShowList_Category_Content;
    public GameObject page_3D_FurnitureShowList_Models_Content;
    public GameObject page_3D_FurnitureShowList_Collect_Content;
    public Text page_3D_FurnitureShowList_Models_Title;
    public RectTransform page_3D_FurnitureShowList_ScrollView;
    public GameObject page_3D_FurnitureShowList_ShowButton;

    public GameObject page_3D_FurnitureList_TabButton_Category;
    public GameObject page_3D_FurnitureShowList_TabButton_Collect;
    public Sprite page_3D_FurnitureShowList_TabButton_ActiveStat;
    public Sprite page_3D_FurnitureShowList_TabButton_InactiveStat;

    public GameObject page_3D_FurnitureList_TabButton_Category_Text;
    public GameObject page_3D_FurnitureList_TabButton_Category_Back_Image;
    public GameObject page_3D_FurnitureList_TabButton_Category_Back_Text;
    public GameObject page_3D_FurnitureList_TabButton_Collect_Text;

    public GameObject prefab_FurnitureItem;
    public GameObject prefab_FurnitureCategoryItem;

    /// <summary>
    /// Both responses are stored by CallBack_GetString. The product list is the lookup table for
    /// pid and model name, and its entries' collected and obj fields are changed in place by the
    /// click handlers.
    /// </summary>
    WebRequest.GetProductCategories_Response_Root getProductCategories_Response_Root;
    WebRequest.GetProductList_Response_Root getProductList_Response_Root;

    public GameObject page_3D_ModelInfo_InfoPanel;
    public Toggle page_3D_ShowModelInfo;
    public RectTransform modelInfoRectTransform;
    public RectTransform changeMaterialButtonRectTransform;
    public Text modelInfo_Name;
    public Text modelInfo_Price;
    public Toggle modelInfo_IsCollected;
    /// <summary>
    /// -1 means no product is selected. SetCurrentModelInfo sets it and CancelSetCurrentModelInfo
    /// resets it.
    /// </summary>
    int curPID = -1;

    /// <summary>
    /// The placed model that Update follows on screen. Setting it to null stops the repositioning.
    /// </summary>
    Transform tarObj;

    public GameObject page_3D_ModelInfo_ChangeMaterial;
    public GameObject page_3D_ModelInfo_ChangeMaterial_List;
    public GameObject page_3D_ModelInfo_ChangeMaterial_List_Content;
    public Sprite page_3D_ModelInfo_ChangeMaterial_List_Item_SelectedSprite;

    /// <summary>
    /// Holds one entry per product button, which the category click uses to choose which buttons to
    /// show.
    /// </summary>
    public List<FurnitureIconGroupInfo> furnitureIconGroupInfos = new List<FurnitureIconGroupInfo>();
    /// <summary>
    /// Material icons are created on demand, with at most one per texture id across all products.
    /// </summary>
    public List<TextureIconGroupInfo> textureIconGroupInfos = new List<TextureIconGroupInfo>();
    /// <summary>
    /// Gets one entry each time a download starts. Progress reports are matched to entries by model
    /// name.
    /// </summary>
    public List<OneGroup_DownloadProgress> downloadProgressList = new List<OneGroup_DownloadProgress>();

    private void Awake()
    {
        // The progress callback is set before any request is sent, so reports for downloads
        // started later reach this component.
        DynamicDownloadAssetManager.Instance.giveOutProgress = Page_3D_FurnitureList_Model_Item_SetAssetDownloadProgress;
        modelAssetDownloaded = DynamicDownloadAssetManager.Instance.AddDownloadRequest;
        InitFurnitureListData();
    }

    private void Update()
    {
        // Nothing happens until SetCurrentModelInfo gives a target.
        if (tarObj != null)
        {
            Vector3 screenPos = Camera.main.WorldToScreenPoint(tarObj.position);
            // x is kept between 0 and the screen width minus the panel width, and y is kept within
            // half the panel height of each edge. Example: a 1920x1080 screen, a 300x200 panel and
            // a model at (1800, 50) give (1620, 100).
            Vector2 finalPos = new Vector2(Mathf.Clamp(screenPos.x, 0, Screen.width - modelInfoRectTransform.sizeDelta.x), Mathf.Clamp(screenPos.y, modelInfoRectTransform.sizeDelta.y / 2f, Screen.height - modelInfoRectTransform.sizeDelta.y / 2f));
            // The position is assigned only when it changed, so a still model does not make the
            // layout update every frame.
            if (finalPos != modelInfoRectTransform.anchoredPosition)
                modelInfoRectTransform.anchoredPosition = finalPos;

            // The change-material button sits 200 px left of and 150 px below the model's screen
            // point, clamped the same way by its own size.
            Vector2 finalPos2 = new Vector2(Mathf.Clamp(screenPos.x - 200f, 0, Screen.width - changeMaterialButtonRectTransform.sizeDelta.x), Mathf.Clamp(screenPos.y - 150f, changeMaterialButtonRectTransform.sizeDelta.y / 2f, Screen.height - changeMaterialButtonRectTransform.sizeDelta.y / 2f));
            if (finalPos2 != changeMaterialButtonRectTransform.anchoredPosition)
                changeMaterialButtonRectTransform.anchoredPosition = finalPos2;
        }
    }
    #region 展示或隐藏家具信息界面
    /// <summary>
    /// 点击显示家具信息界面
    /// </summary>
    void Page_3D_ShowModelInfo_Click()
    {
        // With the toggle on, the panel opens only when SetCurrentModelInfo has filled both name
        // and price.
        if (page_3D_ShowModelInfo.isOn)
        {
            //没有选择任何物体时从不显示
            if (modelInfo_Name.text != string.Empty && modelInfo_Price.text != string.Empty)
            {
                page_3D_ModelInfo_InfoPanel.SetActive(true);
                // The change-material button shows only if the selected product has textures. The
                // loop checks every entry without breaking.
                foreach (var item in getProductList_Response_Root.respparam)
                {
                    if (item.pid == curPID)
                    {
                        if (item.textures.Count > 0)
                            page_3D_ModelInfo_ChangeMaterial.SetActive(true);
                        else
                            page_3D_ModelInfo_ChangeMaterial.SetActive(false);
                    }
                }
            }
            else
            {
                // Nothing is selected, so the toggle is turned back off.
                page_3D_ShowModelInfo.isOn = false;
            }
        }
        else
        {
            Page_3D_HideModelInfo_Click();
        }
    }
    /// <summary>
    /// 点击隐藏家具信息界面
    /// </summary>
    public void Page_3D_HideModelInfo_Click()
    {
        // Clears the toggle and hides both the info panel and the change-material button. Cancel
        // and product placement use it too.
        page_3D_ShowModelInfo.isOn = false;
        page_3D_ModelInfo_InfoPanel.SetActive(false);
        page_3D_ModelInfo_ChangeMaterial.SetActive(false);
    }
    #endregion
    /// <summary>
    /// 设置家具信息
    /// </summary>
    public void SetCurrentModelInfo(Transform _tarObj, string _name, int _pid, string _price, bool _isCollected)
    {
        // Called after a downloaded model is instantiated. tarObj makes Update track the new
        // model, and the price string is shown as given.
        tarObj = _tarObj;
        modelInfo_Name.text = _name;
        modelInfo_Price.text = _price;
        curPID = _pid;

        // Listeners are cleared before the toggle is set and the new one is added, so the old
        // handler cannot send a collect request for the new pid, and repeated selections leave
        // exactly one handler on the toggle.
        modelInfo_IsCollected.onValueChanged.RemoveAllListeners();
        //这个isCollected参数不是object的那个属性，而是curPID这个pid下的记录，然后展示的时候虽然与诸多东西相关，只有这个是直接显示，所以更改的时候更改的是这个
        modelInfo_IsCollected.isOn = _isCollected;
        modelInfo_IsCollected.onValueChanged.AddListener(value => { Page_3D_ModelInfo_Collect(value); });
    }
    /// <summary>
    /// 取消家具放置时家具信息的设置
    /// </summary>
    public void CancelSetCurrentModelInfo()
    {
        // The panels are hidden first. The emptied name and price then make a later show click
        // turn the toggle back off.
        Page_3D_HideModelInfo_Click();
        curPID = -1;
        modelInfo_Name.text = string.Empty;
        modelInfo_Price.text = string.Empty;
        // The handler is removed first so clearing the toggle sends no request for pid -1.
        modelInfo_IsCollected.onValueChanged.RemoveAllListeners();
        modelInfo_IsCollected.isOn = false;
        // Stops Update from moving the panels.
        tarObj = null;
    }

    /// <summary>
    /// 发送产品收藏信息
    /// </summary>
    /// <param name="pid">产品编号</param>
    /// <param name="value">是否收藏</param>
    void CollectToServer(int pid, bool value)
    {
        // The request carries the pid and the collect flag, plus the common request base built
        // from Global.
        WebRequest.ProductCollect_Request_Root requestParam = new WebRequest.ProductCollect_Request_Root();
        requestParam.reqparam = new WebRequest.ProductCollect_Reqparam(pid, value);
        requestParam.reqbase = new WebRequest.ReqBase(Global.token, Global.signature, Global.versionno, Global.protocolno, Global.apn, Global.environment, Global.bizid);
        // Posted to "productCollect" with the remaining arguments empty or null, so nothing in
        // this class reads the reply. The local collected state changes whatever the server
        // answers.
        WebRequest.instance.Create("productCollect", JsonUtility.ToJson(requestParam), RequestMode.POST, string.Empty, null, null, null);
    }
    /// <summary>
    /// 收藏此模型
    /// </summary>
    void Page_3D_ModelInfo_Collect(bool value)
    {
        //请求服务器告知已收藏
        CollectToServer(curPID, value);

        // Collecting marks the entry and adds a copy of its button to the collect list. The copy
        // is named by product name so that the uncollect paths can find it with Find.
        if (value)
        {
            foreach (var itm in getProductList_Response_Root.respparam)
            {
                if (itm.pid == curPID)
                {
                    itm.collected = true;
                    if (!string.IsNullOrEmpty(itm.name))
                    {
                        //复制出一份家具图标到Collect面板中的ScrollView里
                        GameObject newObj = Instantiate(prefab_FurnitureItem);
                        newObj.name = itm.name;
                        newObj.transform.Find("Name/Text").GetComponent<Text>().text = itm.name;
                        if (itm.piclist != null && itm.piclist.Count > 0 && !string.IsNullOrEmpty(itm.piclist[0]))
                        {
                            Texture2D newTex = new Texture2D(1, 1);
                            // The icon was saved under "Icon_" plus the model name by
                            // CallBack_GetProducts.
                            newTex.LoadImage(DynamicDownloadAssetManager.Instance.GetAsset("Icon_" + itm.model.name));
                            newObj.GetComponent<RawImage>().texture = newTex;
                        }
                        // The click passes the model name, the key that
                        // Page_3D_FurnitureList_Model_Item_Click looks up.
                        newObj.GetComponent<Button>().onClick.AddListener(() => { Page_3D_FurnitureList_Model_Item_Click(itm.model.name, newObj.transform); });

                        Transform pTransform = newObj.transform.Find("Heart");
                        // The heart marks the copy as collected, and clicking it uncollects
                        // through CancelCollect.
                        pTransform.GetComponent<Image>().enabled = true;
                        pTransform.GetComponent<Button>().onClick.AddListener(() => { CancelCollect(itm.pid); });
                        newObj.transform.SetParent(page_3D_FurnitureShowList_Collect_Content.transform);
                    }
                    break;
                }
            }
        }
        else
        {
            // Uncollecting clears the flag and destroys the copy in the collect list if one with
            // the product name exists.
            foreach (var itm in getProductList_Response_Root.respparam)
            {
                if (itm.pid == curPID)
                {
                    itm.collected = false;
                    if (page_3D_FurnitureShowList_Collect_Content.transform.Find(itm.name))
                        Destroy(page_3D_FurnitureShowList_Collect_Content.transform.Find(itm.name).gameObject);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 点击了家具更换材质开始建立材质列表
    /// </summary>
    void Page_3D_ModelInfo_ChangeMaterial_Button_Click()
    {
        // Builds the material list for the selected product. Nothing happens when it has no
        // textures.
        foreach (var itm in getProductList_Response_Root.respparam)
        {
            if (itm.pid == curPID)
            {
                if (itm.textures.Count > 0)
                {
                    page_3D_ModelInfo_ChangeMaterial_List.SetActive(true);
                    foreach (var item in itm.textures)
                    {
                        // The check runs against the icons of all products, so a texture id
                        // already created for another product is reused and not duplicated.
                        bool isHasItem = false;
                        foreach (var pItem in textureIconGroupInfos)
                        {
                            if (pItem.tid == item.tid)
                                isHasItem = true;
                        }
                        if (!isHasItem)
                        {
                            GameObject newObj = Instantiate(prefab_FurnitureItem);
                            newObj.name = item.name;
                            newObj.transform.Find("Name/Text").GetComponent<Text>().text = item.name;
                            Texture2D newTex = new Texture2D(1, 1);
                            // The key matches the one used in CallBack_GetString. For model
                            // "sofa01", a "default" texture reads "Texture_Icon_sofa01_default",
                            // while a texture named "oak" reads "Texture_Icon_oak".
                            newTex.LoadImage(DynamicDownloadAssetManager.Instance.GetAsset("Texture_Icon_" + (item.name == "default" ? itm.model.name + "_" : "") + item.name));
                            newObj.GetComponent<RawImage>().texture = newTex;
                            newObj.GetComponent<Button>().onClick.AddListener(() => { Page_3D_ModelInfo_ChangeMaterial_Panel_Item_Click(item.tid, newObj.transform); });
                            // The entry records the pid of the product that first created the
                            // icon.
                            textureIconGroupInfos.Add(new TextureIconGroupInfo(itm.pid, item.tid, newObj));
                        }
                    }
                    // Only the icons of the current product's textures go into the list, shared ones
                    // included. All others are detached from it.
                    foreach (var pItem in textureIconGroupInfos)
                    {
                        if (itm.textures.Exists(t => t.tid == pItem.tid))
                            pItem.obj.transform.SetParent(page_3D_ModelInfo_ChangeMaterial_List_Content.transform);
                        else
                            pItem.obj.transform.SetParent(null);
                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// 点击了家具更换材质关闭材质列表
    /// </summary>
    void Page_3D_ModelInfo_ChangeMaterial_Panel_CloseWindow()
    {
        // Also called before a downloaded model is placed.
        page_3D_ModelInfo_ChangeMaterial_List.SetActive(false);
    }

    /// <summary>
    /// 点击了家具更换材质选择了某个材质
    /// </summary>
    /// <param name="curTID">当前材质的ID</param>
    /// <param name="sender">当前材质图标的transform</param>
    void Page_3D_ModelInfo_ChangeMaterial_Panel_Item_Click(int curTID, Transform sender)
    {
        // The selection marker is cleared on every icon in the current product's list before the
        // clicked one is marked, so at most one shows as selected.
        foreach (var item in textureIconGroupInfos)
        {
            // Only icons now parented to the list content belong to the selected product's list.
            if (item.obj.transform.parent == page_3D_ModelInfo_ChangeMaterial_List_Content.transform)
            {
                item.obj.transform.Find("ForeGround").GetComponent<Image>().enabled = false;
            }
        }
        // The clicked icon's ForeGround image is shown with the selected sprite.
        Image tarImage = sender.Find("ForeGround").GetComponent<Image>();
        tarImage.enabled = true;
        tarImage.sprite = page_3D_ModelInfo_ChangeMaterial_List_Item_SelectedSprite;

        // The receiver gets only the texture id. The selected pid is available through curPID.
        if (forChangeMaterialItemClick != null)
            forChangeMaterialItemClick(curTID);
    }

    #region 初始化家具信息
    /// <summary>
    /// 初始化家具列表
    /// </summary>
    void InitFurnitureListData()
    {
        // Each request's identifier equals its endpoint name, so CallBack_GetString can tell the
        // two replies apart.
        WebRequest.instance.Create("getProductCategories", JsonUtility.ToJson(new WebRequest.GetProductCategories_Request_Root
        {
            reqbase = new WebRequest.ReqBase(Global.token, Global.signature, Global.versionno, Global.protocolno, Global.apn, Global.environment, Global.bizid)
        }), RequestMode.POST, "getProductCategories", CallBack_GetString);

        // The products request sends 0 as its parameter.
        WebRequest.instance.Create("getProducts", JsonUtility.ToJson(new WebRequest.GetProductList_Request_Root
        {
            reqbase = new WebRequest.ReqBase(Global.token, Global.signature, Global.versionno, Global.protocolno, Global.apn, Global.environment, Global.bizid),
            reqparam = 0
        }), RequestMode.POST, "getProducts", CallBack_GetString);
    }
    /// <summary>
    /// Parses a reply by identifier, queues GET requests for its pictures and starts them as one
    /// batch. Other identifiers are ignored.
    /// </summary>
    void CallBack_GetString(string urlKey, string data, string identifier)
    {
        //参数解析
        if (identifier == "getProductCategories")
        {
            getProductCategories_Response_Root = JsonUtility.FromJson<WebRequest.GetProductCategories_Response_Root>(data);
            foreach (var item in getProductCategories_Response_Root.respparam)
            {
                // Each category picture is saved under "GroupIcon_" plus the category name, which
                // CallBack_GetProductCategories reads back.
                if (!string.IsNullOrEmpty(item.pic))
                    WebRequest.instance.Add(item.pic, RequestMode.GET, "GroupIcon_" + item.name);
            }
            WebRequest.instance.CreateBatch(null, CallBack_GetProductCategories);
        }
        else if (identifier == "getProducts")
        {
            getProductList_Response_Root = JsonUtility.FromJson<WebRequest.GetProductList_Response_Root>(data);
            foreach (var item in getProductList_Response_Root.respparam)
            {
                // Only products with a name and a first picture get downloads.
                // CallBack_GetProducts makes buttons only for named products.
                if (item.piclist != null && item.piclist.Count > 0 && !string.IsNullOrEmpty(item.piclist[0]) && !string.IsNullOrEmpty(item.name))
                {
                    WebRequest.instance.Add(item.piclist[0], RequestMode.GET, "Icon_" + item.model.name);

                    foreach (var pItem in item.textures)
                    {
                        // A "default" texture gets just an icon, keyed by model name. Other
                        // textures get an icon keyed by their own name plus their chartlet, saved
                        // under the bare texture name.
                        if (pItem.name == "default")
                        {
                            WebRequest.instance.Add(pItem.pic, RequestMode.GET, "Texture_Icon_" + item.model.name + "_" + pItem.name);
                        }
                        else
                        {
                            WebRequest.instance.Add(pItem.pic, RequestMode.GET, "Texture_Icon_" + pItem.name);
                            WebRequest.instance.Add(pItem.chartlet, RequestMode.GET, pItem.name);
                        }
                    }
                }
            }
            WebRequest.instance.CreateBatch(null, CallBack_GetProducts);
        }
    }

    //本次批量请求的字典，通过批量请求获取到它里面会给出这些申请的东西，用于创建家具分类按钮的图片
    void CallBack_GetProductCategories(byte[][] data, string[] identifiers)
    {
        // data and identifiers are parallel arrays, and each downloaded file is stored under its
        // request key.
        for (int i = 0; i < data.Length; i++)
        {
            DynamicDownloadAssetManager.Instance.SaveAssetsToDisk(data[i], identifiers[i], true);
        }

        //按照规定的sortid从小到大排序
        getProductCategories_Response_Root.respparam.Sort();

        foreach (var item in getProductCategories_Response_Root.respparam)
        {
            GameObject newObj = Instantiate(prefab_FurnitureCategoryItem);
            newObj.name = item.name;
            newObj.transform.Find("Text").GetComponent<Text>().text = item.name;
            Texture2D newTex = new Texture2D(1, 1);
            newTex.LoadImage(DynamicDownloadAssetManager.Instance.GetAsset("GroupIcon_" + item.name));
            Transform pTransform2 = newObj.transform.Find("Icon");
            pTransform2.GetComponent<RawImage>().texture = newTex;
            // Each side of the icon is clamped to 1..60 px. A 128x40 picture is shown at 60x40.
            pTransform2.GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Clamp(newTex.width, 1, 60), Mathf.Clamp(newTex.height, 1, 60));
            newObj.transform.SetParent(page_3D_FurnitureShowList_Category_Content.transform);
            // The button's name is the category name, which filters the product buttons.
            newObj.GetComponent<Button>().onClick.AddListener(() => { Page_3D_FurnitureList_Category_Item_Click(newObj.name); });
        }
    }
    //本次批量请求的字典，通过批量请求获取到它里面会给出这些申请的东西，用于创建家具模型按钮的图片
    void CallBack_GetProducts(byte[][] data, string[] identifiers)
    {
        // Each downloaded icon is saved under its request key before any button reads it back.
        for (int i = 0; i < data.Length; i++)
        {
            DynamicDownloadAssetManager.Instance.SaveAssetsToDisk(data[i], identifiers[i], true);
        }

        //按照规定的sortid从小到大排序
        getProductList_Response_Root.respparam.Sort();

        foreach (var itm in getProductList_Response_Root.respparam)
        {
            if (!string.IsNullOrEmpty(itm.name))
            {
                GameObject newObj = Instantiate(prefab_FurnitureItem);
                // Product buttons are named by model name, and collect-list copies by product
                // name. The two kinds are looked up by different keys.
                newObj.name = itm.model.name;
                newObj.transform.Find("Name/Text").GetComponent<Text>().text = itm.name;
                if (itm.piclist != null && itm.piclist.Count > 0 && !string.IsNullOrEmpty(itm.piclist[0]))
                {
                    Texture2D newTex = new Texture2D(1, 1);
                    newTex.LoadImage(DynamicDownloadAssetManager.Instance.GetAsset("Icon_" + itm.model.name));
                    newObj.GetComponent<RawImage>().texture = newTex;
                }
                newObj.GetComponent<Button>().onClick.AddListener(() => { Page_3D_FurnitureList_Model_Item_Click(newObj.name, newObj.transform); });

                Transform pTransform = newObj.transform.Find("Heart");
                // The heart on a catalog button also uncollects, though its image is enabled only
                // for collected products.
                pTransform.GetComponent<Button>().onClick.AddListener(() => { CancelCollect(itm.pid); });

                // For products the server reports as collected, the heart is enabled before the
                // button is copied, so the copy shows it too.
                if (itm.collected)
                {
                    pTransform.GetComponent<Image>().enabled = true;
                    GameObject newObjCopy = Instantiate(newObj);
                    newObjCopy.name = itm.name;
                    // Instantiate does not copy the listeners added at run time, so the copy gets
                    // its own.
                    newObjCopy.GetComponent<Button>().onClick.AddListener(() => { Page_3D_FurnitureList_Model_Item_Click(itm.model.name, newObjCopy.transform); });
                    newObjCopy.transform.Find("Heart").GetComponent<Button>().onClick.AddListener(() => { CancelCollect(itm.pid); });
                    newObjCopy.transform.SetParent(page_3D_FurnitureShowList_Collect_Content.transform);
                }

                // A model bundle already stored on disk under the model name marks the button as
                // downloaded.
                if (DynamicDownloadAssetManager.Instance.Exist(itm.model.name))
                    newObj.transform.Find("Downloaded").GetComponent<Image>().enabled = true;

                // The category name stored here is what Page_3D_FurnitureList_Category_Item_Click
                // compares.
                furnitureIconGroupInfos.Add(new FurnitureIconGroupInfo(itm.model.name, itm.category.name, newObj));
            }
        }
    }
    #endregion
    #region 控制一二三级按钮的点击
    // =========================================> 展示家具列表关闭按钮点击
    public void Page_3D_FurnitureShowList_Click()
    {
        // This only switches the tab buttons and the show button based on the panel's current x.
        // It does not move the panel.
        RectTransform rptr = m_TableUIGameObject.GetComponent<RectTransform>();

        // An x below -0.5 counts as the retracted panel, which hides the tabs and shows the show
        // button.
        if (rptr.anchoredPosition.x < -0.5f)
        {
            //收回
            page_3D_FurnitureList_TabButton_Category.SetActive(false);
            page_3D_FurnitureShowList_TabButton_Collect.SetActive(false);
            page_3D_FurnitureShowList_ShowButton.SetActive(true);
        }
        else
        {
            //伸出
            page_3D_FurnitureList_TabButton_Category.SetActive(true);
            page_3D_FurnitureShowList_TabButton_Collect.SetActive(true);
            page_3D_FurnitureShowList_ShowButton.SetActive(false);
        }
    }
    // =========================================> 家具按键点击
    private void Page_3D_FurnitureList_TabButton_Category_Click()
    {
        //指定文字状态
        page_3D_FurnitureList_TabButton_Category_Text.SetActive(true);
        page_3D_FurnitureList_TabButton_Category_Back_Image.SetActive(false);
        page_3D_FurnitureList_TabButton_Category_Back_Text.SetActive(false);
        // The active tab's text is white, and the other tab's text is grey (74, 74, 74).
        page_3D_FurnitureList_TabButton_Category_Text.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
        page_3D_FurnitureList_TabButton_Collect_Text.GetComponent<Text>().color = new Color32(074, 074, 074, 255);

        //指定按钮状态
        page_3D_FurnitureList_TabButton_Category.GetComponent<Image>().sprite = page_3D_FurnitureShowList_TabButton_ActiveStat;
        page_3D_FurnitureShowList_TabButton_Collect.GetComponent<Image>().sprite = page_3D_FurnitureShowList_TabButton_InactiveStat;

        //打开家具展示页面
        CategoryListGameObject.SetActive(true);
        ModelListGameObject.SetActive(false);
        CollectListGameObject.SetActive(false);
    }
    // =========================================> 我的收藏按键点击
    private void Page_3D_FurnitureList_TabButton_Collect_Click()
    {
        // Same colour rule as the category tab, with the roles swapped.
        page_3D_FurnitureList_TabButton_Collect_Text.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
        page_3D_FurnitureList_TabButton_Category_Text.GetComponent<Text>().color = new Color32(074, 074, 074, 255);

        //指定按钮状态
        page_3D_FurnitureList_TabButton_Category.GetComponent<Image>().sprite = page_3D_FurnitureShowList_TabButton_InactiveStat;
        page_3D_FurnitureShowList_TabButton_Collect.GetComponent<Image>().sprite = page_3D_FurnitureShowList_TabButton_ActiveStat;

        //打开家具展示页面
        CollectListGameObject.SetActive(true);
        CategoryListGameObject.SetActive(false);
        ModelListGameObject.SetActive(false);
    }
    // =========================================> 一些家具商品按键点击
    private void Page_3D_FurnitureList_Category_Item_Click(string name)
    {
        //指定文字状态
        page_3D_FurnitureList_TabButton_Category_Text.SetActive(false);
        page_3D_FurnitureList_TabButton_Category_Back_Image.SetActive(true);
        page_3D_FurnitureList_TabButton_Category_Back_Text.SetActive(true);

        page_3D_FurnitureShowList_Models_Title.text = name;

        // Matching buttons are appended to the model list in sorted product order, and the rest
        // are detached to the scene root. They stay alive through furnitureIconGroupInfos.
        foreach (var item in furnitureIconGroupInfos)
        {
            if (item.category == name)
                item.obj.transform.SetParent(page_3D_FurnitureShowList_Models_Content.transform);
            else
                item.obj.transform.SetParent(null);
        }

        ModelListGameObject.SetActive(true);
        CategoryListGameObject.SetActive(false);
        CollectListGameObject.SetActive(false);
    }

    private void Page_3D_FurnitureList_Model_Item_Click(string name, Transform sender)
    {
        print("家具模型按钮：" + name);
        #region 更新版（可以局部下载）
        // Without a download delegate, clicks have no effect.
        if (modelAssetDownloaded != null)
        {
            foreach (var itm in getProductList_Response_Root.respparam)
            {
                // Buttons pass the model name, so products are matched on model.name.
                if (itm.model.name == name)
                {
                    // If the model is not on disk, the button's progress ring is shown and
                    // registered by model name before the download is requested.
                    if (!DynamicDownloadAssetManager.Instance.Exist(itm.model.name))
                    {
                        Transform tarRingPro = sender.Find("ProgressRing");
                        Transform tarRingProBack = sender.Find("ProgressRing/Ring_Grey");
                        Transform tarRingTarPro = sender.Find("ProgressRing/Ring");
                        Transform tarRingText = sender.Find("ProgressRing/Text");

                        tarRingPro.GetComponent<Image>().enabled = true;
                        tarRingProBack.GetComponent<Image>().enabled = true;

                        tarRingTarPro.GetComponent<Image>().enabled = true;
                        tarRingText.GetComponent<Text>().enabled = true;

                        downloadProgressList.Add(new OneGroup_DownloadProgress(itm.model.name, tarRingTarPro.GetComponent<Image>(), tarRingText.GetComponent<Text>()));

                        modelAssetDownloaded(itm.model.name, itm.model.url);
                    }
                    else
                    {
                        // If the model is downloaded, the panels are reset before the new model is
                        // placed.
                        Page_3D_FurnitureShowList_Click();
                        Page_3D_HideModelInfo_Click();
                        Page_3D_ModelInfo_ChangeMaterial_Panel_CloseWindow();

                        if (furnitureItemButtonClick != null)
                            furnitureItemButtonClick(itm);

                        // The bundle is loaded only once per product. Its main asset is cached on
                        // the entry, and Unload(false) keeps that loaded asset usable.
                        if (itm.obj == null)
                        {
                            AssetBundle loadedAssetBundle = AssetBundle.LoadFromMemory(DynamicDownloadAssetManager.Instance.GetAsset(itm.model.name));
                            itm.obj = loadedAssetBundle.mainAsset;
                            loadedAssetBundle.Unload(false);
                        }
                        GameObject hObj = (GameObject)Instantiate(itm.obj);
                        // The new instance becomes the tracked target, and the info panel shows
                        // its name, price, pid and collect state.
                        SetCurrentModelInfo(hObj.transform, itm.name, itm.pid, itm.price.ToString(), itm.collected);
                    }
                    break;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 取消收藏对sender的图标做更新
    /// </summary>
    /// <param name="_pid">产品编号</param>
    void CancelCollect(int _pid)
    {
        // Turning the toggle off fires its listener when it was on. For the selected product,
        // Page_3D_ModelInfo_Collect(false) therefore also runs before the steps below.
        if (curPID == _pid)
        {
            modelInfo_IsCollected.isOn = false;
        }

        // Always posts the uncollect request, clears the flag and removes the collect-list copy,
        // whichever product is selected.
        CollectToServer(_pid, false);
        foreach (var itm in getProductList_Response_Root.respparam)
        {
            if (itm.pid == _pid)
            {
                itm.collected = false;
                if (page_3D_FurnitureShowList_Collect_Content.transform.Find(itm.name))
                    Destroy(page_3D_FurnitureShowList_Collect_Content.transform.Find(itm.name).gameObject);
                break;
            }
        }
    }

    #region 模型下载进度设置

    /// <summary>
    /// Updates the ring whose identifier equals the model name of the download.
    /// </summary>
    void Page_3D_FurnitureList_Model_Item_SetAssetDownloadProgress(float progress, string identifier)
    {
        foreach (var item in downloadProgressList)
        {
            if (item.identifier == identifier)
            {
                item.curRing.fillAmount = progress;
                // The text is the floored percentage, so 0.456 shows "45%".
                item.curProgress.text = Mathf.FloorToInt(progress * 100) + "%";
                // At exactly 1, the ring group (the ring's parent) is hidden and the button's
                // Downloaded mark (two levels up) is shown.
                if (progress == 1)
                {
                    item.curRing.transform.parent.gameObject.SetActive(false);
                    item.curRing.transform.parent.parent.Find("Downloaded").GetComponent<Image>().enabled = true;
                }
                break;
            }
        }
    }
    #endregion
    #endregion

    #region 自定义类型
    /// <summary>
    /// Links a product button to its model name and category name for category filtering.
    /// </summary>
    public class FurnitureIconGroupInfo
    {
        public FurnitureIconGroupInfo(string _name, string _category, GameObject _obj)
        {
            name = _name;
            category = _category;
            obj = _obj;
        }
        public string name;
        public string category;
        public GameObject obj;
    }
    /// <summary>
    /// Links a material icon to its texture id and the pid of the product that first created it.
    /// </summary>
    public class TextureIconGroupInfo
    {
        public TextureIconGroupInfo(int _pid, int _tid, GameObject _obj)
        {
            pid = _pid;
            tid = _tid;
            obj = _obj;
        }
        public int pid;
        public int tid;
        public GameObject obj;
    }
    /// <summary>
    /// Links a download, by model name, to the ring image and percentage text it updates.
    /// </summary>
    public class OneGroup_DownloadProgress
    {
        public OneGroup_DownloadProgress(string _identifier, Image _curRing, Text _curProgress)
        {
            identifier = _identifier;
            curRing = _curRing;
            curProgress = _curProgress;
        }
        public string identifier;
        public Image curRing;
        public Text curProgress;
    }
    #endregion
}
