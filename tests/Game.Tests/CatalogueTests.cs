/*
 * Drives UI_Interact's furniture catalogue against a local CatalogueServer that answers category,
 * product, image, model-bundle and collect requests with fixed bodies. The constructor registers
 * every answer, then BuildPage creates the page's objects while the page is inactive, assigns them
 * to UI_Interact's fields and activates the page, so the component starts with all of its
 * references set. Tests wait for network results with Until, which runs frames until a condition
 * holds. They press buttons by invoking onClick, which runs the persistent listeners that
 * BuildPage adds by method name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The catalogue page is an unwritten engine scene: this builder is the host's. Its buttons reach
    // UI_Interact's handlers as persistent listeners, as the scene would wire them.
    public class CatalogueTests : EngineTest, IDisposable
    {
        /// <summary>
        /// Answer sets the reply body for a path under Url, and Requests records the path and body
        /// of each request the app sends.
        /// </summary>
        readonly CatalogueServer server = new CatalogueServer();
        UI_Interact ui;

        public CatalogueTests()
        {
            // Each test gets its own data folder, so assets downloaded in one test, such as
            // chair_model, are not found by another.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "catalogue-" + Guid.NewGuid().ToString("N"));
            // Points the app's requests at the local server; the image and model URLs in the
            // answers below are built on the same Url.
            WebRequest.serverUrl = server.Url;
            string u = server.Url;
            // The categories come back out of order: Chair has sortid 1 and Sofa has sortid 2, so
            // the expected list is Chair then Sofa.
            server.Answer("getProductCategories", "{\"respparam\":[" +
                "{\"name\":\"Sofa\",\"pic\":\"" + u + "icons/sofa.png\",\"sortid\":2}," +
                "{\"name\":\"Chair\",\"pic\":\"" + u + "icons/chair.png\",\"sortid\":1}]}");
            // Oak chair (sortid 2) is collected and Grey sofa (sortid 1) is not, so the product
            // list reads sofa_model then chair_model, and only Oak chair is in the collect list;
            // both products offer the same oak texture, tid 7.
            server.Answer("getProducts", "{\"respparam\":[" +
                "{\"pid\":1,\"name\":\"Oak chair\",\"price\":99.5,\"sortid\":2,\"collected\":true,\"piclist\":[\"" + u + "icons/p1.png\"]," +
                "\"textures\":[{\"tid\":7,\"name\":\"oak\",\"pic\":\"" + u + "icons/oak.png\",\"chartlet\":\"" + u + "tex/oak.png\"}]," +
                "\"model\":{\"name\":\"chair_model\",\"url\":\"" + u + "models/chair\"},\"category\":{\"name\":\"Chair\"}}," +
                "{\"pid\":2,\"name\":\"Grey sofa\",\"price\":300,\"sortid\":1,\"piclist\":[\"" + u + "icons/p2.png\"]," +
                "\"textures\":[{\"tid\":7,\"name\":\"oak\",\"pic\":\"" + u + "icons/oak.png\",\"chartlet\":\"" + u + "tex/oak.png\"}]," +
                "\"model\":{\"name\":\"sofa_model\",\"url\":\"" + u + "models/sofa\"},\"category\":{\"name\":\"Sofa\"}}]}");
            foreach (string icon in new[] { "icons/sofa.png", "icons/p1.png", "icons/p2.png", "icons/oak.png", "tex/oak.png" })
                server.Answer(icon, Png(16, 16));
            // The chair icon is 128 by 32, unlike the 16 by 16 of every other image, so the
            // asserts can tell which texture ended up on which widget.
            server.Answer("icons/chair.png", Png(128, 32));
            // Only the chair bundle carries a BoxCollider, so counting BoxColliders counts placed
            // chairs; the sofa bundle has none.
            server.Answer("models/chair", "{\"assets\":[{\"name\":\"Chair\",\"components\":[{\"type\":\"BoxCollider\"}]}]}");
            server.Answer("models/sofa", "{\"assets\":[{\"name\":\"Sofa\"}]}");
            server.Answer("productCollect", "{}");
            BuildPage();
        }

        /// <summary>
        /// Because the class lists IDisposable again, a call through that interface reaches this
        /// method, which hides the base Dispose; it stops the server first and then calls the base.
        /// </summary>
        public new void Dispose()
        {
            server.Dispose();
            base.Dispose();
        }

        static GameObject Ui(string name, Transform parent, params Type[] types)
        {
            var go = new GameObject(name);
            // Graphic.rectTransform is a GetComponent lookup, so widgets without this would read
            // null, and RawImage.SetNativeSize and the pointer hit test would skip them.
            go.AddComponent<RectTransform>();
            if (parent != null) go.transform.SetParent(parent);
            foreach (Type t in types) go.AddComponent(t);
            return go;
        }

        void BuildPage()
        {
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            Transform canvas = Ui("Canvas", null, typeof(Canvas), typeof(CanvasScaler)).transform;
            GameObject page = Ui("Page", canvas);
            // The page stays inactive while its fields are filled and is activated at the end of
            // BuildPage, so UI_Interact starts up with every reference already set.
            page.SetActive(false);
            ui = page.AddComponent<UI_Interact>();
            Transform p = page.transform;
            GameObject Button(string name, string handler, params Type[] more)
            {
                GameObject go = Ui(name, p, more.Concat(new[] { typeof(Image), typeof(Button) }).ToArray());
                // The handler is stored by name and looked up by reflection when the button is
                // clicked; a name that matches no method is skipped without any error, so a
                // renamed handler would make the click do nothing.
                go.GetComponent<Button>().onClick.AddPersistentListener(ui, handler);
                return go;
            }
            ui.m_TableUIGameObject = Ui("Table", p);
            ui.CategoryListGameObject = Ui("CategoryList", p);
            ui.ModelListGameObject = Ui("ModelList", p);
            ui.CollectListGameObject = Ui("CollectList", p);
            ui.page_3D_FurnitureShowList_Category_Content = Ui("CategoryContent", p);
            ui.page_3D_FurnitureShowList_Models_Content = Ui("ModelsContent", p);
            ui.page_3D_FurnitureShowList_Collect_Content = Ui("CollectContent", p);
            ui.page_3D_FurnitureShowList_Models_Title = Ui("ModelsTitle", p, typeof(Text)).GetComponent<Text>();
            ui.page_3D_FurnitureShowList_ScrollView = Ui("ScrollView", p).GetComponent<RectTransform>();
            ui.page_3D_FurnitureShowList_ShowButton = Ui("ShowButton", p);
            ui.page_3D_FurnitureList_TabButton_Category = Button("CategoryTab", "Page_3D_FurnitureList_TabButton_Category_Click");
            ui.page_3D_FurnitureShowList_TabButton_Collect = Button("CollectTab", "Page_3D_FurnitureList_TabButton_Collect_Click");
            ui.page_3D_FurnitureShowList_TabButton_ActiveStat = new Sprite { name = "active" };
            ui.page_3D_FurnitureShowList_TabButton_InactiveStat = new Sprite { name = "inactive" };
            ui.page_3D_FurnitureList_TabButton_Category_Text = Ui("CategoryTabText", p, typeof(Text));
            ui.page_3D_FurnitureList_TabButton_Category_Back_Image = Ui("BackImage", p);
            ui.page_3D_FurnitureList_TabButton_Category_Back_Text = Ui("BackText", p);
            ui.page_3D_FurnitureList_TabButton_Collect_Text = Ui("CollectTabText", p, typeof(Text));
            ui.prefab_FurnitureItem = Resources.Load<GameObject>("Furniture/FurnitureItem");
            ui.prefab_FurnitureCategoryItem = Resources.Load<GameObject>("Furniture/FurnitureCategoryItem");
            ui.page_3D_ModelInfo_InfoPanel = Ui("InfoPanel", p);
            ui.page_3D_ShowModelInfo = Ui("ShowInfo", p, typeof(Toggle)).GetComponent<Toggle>();
            // onValueChanged passes its bool, so the lookup first tries a handler taking a bool
            // and falls back to one with no parameters.
            ui.page_3D_ShowModelInfo.onValueChanged.AddPersistentListener(ui, "Page_3D_ShowModelInfo_Click");
            ui.modelInfoRectTransform = Ui("InfoRect", p).GetComponent<RectTransform>();
            ui.changeMaterialButtonRectTransform = Ui("MaterialRect", p).GetComponent<RectTransform>();
            ui.modelInfo_Name = Ui("InfoName", p, typeof(Text)).GetComponent<Text>();
            ui.modelInfo_Price = Ui("InfoPrice", p, typeof(Text)).GetComponent<Text>();
            ui.modelInfo_IsCollected = Ui("InfoCollected", p, typeof(Toggle)).GetComponent<Toggle>();
            ui.page_3D_ModelInfo_ChangeMaterial = Button("ChangeMaterial", "Page_3D_ModelInfo_ChangeMaterial_Button_Click");
            ui.page_3D_ModelInfo_ChangeMaterial_List = Ui("MaterialList", p);
            ui.page_3D_ModelInfo_ChangeMaterial_List_Content = Ui("MaterialContent", p);
            ui.page_3D_ModelInfo_ChangeMaterial_List_Item_SelectedSprite = new Sprite { name = "selected" };
            page.SetActive(true);
        }

        /// <summary>
        /// Each pass runs one frame and then sleeps 2 ms; the assert fails the test with "timed
        /// out" once 10 seconds have passed without the condition holding.
        /// </summary>
        static void Until(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed.TotalSeconds < 10, "timed out");
                Engine.Frame();
                System.Threading.Thread.Sleep(2);
            }
        }

        static string[] Names(GameObject content) => Enumerable.Range(0, content.transform.childCount).Select(i => content.transform.GetChild(i).name).ToArray();
        /// <summary>
        /// onClick.Invoke runs the persistent listeners first, then those added with AddListener.
        /// </summary>
        static void Click(Transform t) => t.GetComponent<Button>().onClick.Invoke();

        [Fact]
        public void TheCatalogueBuildsItsListsAndPages()
        {
            // Both the category buttons and the product entries come from server answers, so the
            // test waits until both lists are full.
            Until(() => ui.page_3D_FurnitureShowList_Category_Content.transform.childCount == 2 && ui.furnitureIconGroupInfos.Count == 2);
            Assert.Equal(new[] { "Chair", "Sofa" }, Names(ui.page_3D_FurnitureShowList_Category_Content));
            Transform chairButton = ui.page_3D_FurnitureShowList_Category_Content.transform.GetChild(0);
            // The 128-wide texture shows that the first child, Chair, got the chair icon.
            Assert.Equal(128, chairButton.Find("Icon").GetComponent<RawImage>().texture.width);
            Assert.Equal(new Vector2(60, 32), chairButton.Find("Icon").GetComponent<RectTransform>().sizeDelta);
            Assert.Equal(new[] { "sofa_model", "chair_model" }, ui.furnitureIconGroupInfos.Select(i => i.name));
            // Only the product marked collected appears in the collect list.
            Assert.Equal(new[] { "Oak chair" }, Names(ui.page_3D_FurnitureShowList_Collect_Content));
            Assert.Equal(16, ui.furnitureIconGroupInfos[0].obj.GetComponent<RawImage>().texture.width);

            // What the show-list handler does depends on the table's anchored x: at -300 it shows
            // the show button and hides the category tab, and at 0 it hides the show button again.
            ui.m_TableUIGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-300, 0);
            ui.Page_3D_FurnitureShowList_Click();
            Assert.True(ui.page_3D_FurnitureShowList_ShowButton.activeSelf);
            Assert.False(ui.page_3D_FurnitureList_TabButton_Category.activeSelf);
            ui.m_TableUIGameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            ui.Page_3D_FurnitureShowList_Click();
            Assert.False(ui.page_3D_FurnitureShowList_ShowButton.activeSelf);

            Click(ui.page_3D_FurnitureShowList_TabButton_Collect.transform);
            Assert.True(ui.CollectListGameObject.activeSelf && !ui.CategoryListGameObject.activeSelf);
            Assert.Equal("active", ui.page_3D_FurnitureShowList_TabButton_Collect.GetComponent<Image>().sprite.name);
            Click(ui.page_3D_FurnitureList_TabButton_Category.transform);
            Assert.True(ui.CategoryListGameObject.activeSelf && !ui.CollectListGameObject.activeSelf);
            Assert.Equal(new Color(1, 1, 1, 1), ui.page_3D_FurnitureList_TabButton_Category_Text.GetComponent<Text>().color);

            Click(chairButton);
            Assert.Equal("Chair", ui.page_3D_FurnitureShowList_Models_Title.text);
            // The models list is filtered to the clicked category, so only chair_model remains.
            Assert.Equal(new[] { "chair_model" }, Names(ui.page_3D_FurnitureShowList_Models_Content));
            Assert.True(ui.ModelListGameObject.activeSelf);

            Transform collected = ui.page_3D_FurnitureShowList_Collect_Content.transform.GetChild(0);
            Click(collected);
            Until(() => collected.Find("Downloaded").GetComponent<Image>().enabled);
            Click(collected.Find("Heart"));
            Engine.Frame();
            Assert.Empty(Names(ui.page_3D_FurnitureShowList_Collect_Content));
        }

        [Fact]
        public void ProductsDownloadThenPlaceWithTheirInfo()
        {
            Until(() => ui.furnitureIconGroupInfos.Count == 2);
            // No product has been placed yet, so turning the info toggle on is undone at once and
            // the panel stays hidden.
            ui.page_3D_ShowModelInfo.isOn = true;
            Assert.False(ui.page_3D_ShowModelInfo.isOn);
            Assert.False(ui.page_3D_ModelInfo_InfoPanel.activeSelf);

            // Entry 1 is chair_model, because the products are ordered by sortid.
            Transform chair = ui.furnitureIconGroupInfos[1].obj.transform;
            Click(chair);
            // The first click only starts the download; the ring is shown at once, and a second
            // click is needed to place the model.
            Assert.True(chair.Find("ProgressRing").GetComponent<Image>().enabled);
            Until(() => chair.Find("Downloaded").GetComponent<Image>().enabled);
            Assert.False(chair.Find("ProgressRing").gameObject.activeSelf);
            Assert.Equal("100%", chair.Find("ProgressRing/Text").GetComponent<Text>().text);
            Assert.True(DynamicDownloadAssetManager.Instance.Exist("chair_model"));

            WebRequest.Product placed = null;
            // The callback is replaced so the test can capture the product that a click places.
            ui.furnitureItemButtonClick = p => placed = p;
            Click(chair);
            Assert.Equal(1, placed.pid);
            // The BoxCollider found here comes from the chair bundle, which shows that the model
            // was placed.
            Assert.NotNull(Object.FindObjectOfType(typeof(BoxCollider)));
            Assert.Equal("Oak chair", ui.modelInfo_Name.text);
            // The price 99.5 from the answer is shown as the text "99.5".
            Assert.Equal("99.5", ui.modelInfo_Price.text);
            Assert.True(ui.modelInfo_IsCollected.isOn);

            ui.page_3D_ShowModelInfo.isOn = true;
            Assert.True(ui.page_3D_ModelInfo_InfoPanel.activeSelf);
            Assert.True(ui.page_3D_ModelInfo_ChangeMaterial.activeSelf);

            int tid = 0;
            // The material callback is replaced so the clicked texture's tid, 7 for oak, can be
            // read back.
            ui.forChangeMaterialItemClick = t => tid = t;
            Click(ui.page_3D_ModelInfo_ChangeMaterial.transform);
            Assert.True(ui.page_3D_ModelInfo_ChangeMaterial_List.activeSelf);
            Assert.Equal(new[] { "oak" }, Names(ui.page_3D_ModelInfo_ChangeMaterial_List_Content));
            Transform oak = ui.page_3D_ModelInfo_ChangeMaterial_List_Content.transform.GetChild(0);
            Assert.Equal(16, oak.GetComponent<RawImage>().texture.width);
            Click(oak);
            Assert.Equal(7, tid);
            Assert.Equal("selected", oak.Find("ForeGround").GetComponent<Image>().sprite.name);

            ui.modelInfo_IsCollected.isOn = false;
            // Unticking removes Oak chair from the collect list after a frame; ticking it again
            // lists it straight away.
            Engine.Frame();
            Assert.Empty(Names(ui.page_3D_FurnitureShowList_Collect_Content));
            ui.modelInfo_IsCollected.isOn = true;
            Assert.Equal(new[] { "Oak chair" }, Names(ui.page_3D_FurnitureShowList_Collect_Content));
            // Each toggle change sends one productCollect request, so two are awaited, and the
            // second carries pid 1 with collected true.
            Until(() => server.Requests.Count(r => r.path == "productCollect") == 2);
            Assert.Contains(server.Requests, r => r.path == "productCollect" && r.body.Contains("\"pid\":1,\"collected\":true"));

            ui.page_3D_ShowModelInfo.isOn = false;
            Assert.False(ui.page_3D_ModelInfo_InfoPanel.activeSelf);

            Click(ui.page_3D_FurnitureShowList_Collect_Content.transform.GetChild(0));
            // The chair is already downloaded, so clicking its collect entry places a second chair
            // at once, giving two BoxColliders.
            Assert.Equal(2, Object.FindObjectsOfType(typeof(BoxCollider)).Length);
            Transform sofa = ui.furnitureIconGroupInfos[0].obj.transform;
            Click(sofa);
            Until(() => sofa.Find("Downloaded").GetComponent<Image>().enabled);
            Click(sofa);
            Assert.Equal(2, placed.pid);
            Click(ui.page_3D_ModelInfo_ChangeMaterial.transform);
            Assert.Equal(new[] { "oak" }, Names(ui.page_3D_ModelInfo_ChangeMaterial_List_Content));
            // After the pause the count must still be two, so placing the sofa and opening its
            // material list send no further collect request.
            System.Threading.Thread.Sleep(200);
            Assert.Equal(2, server.Requests.Count(r => r.path == "productCollect"));
        }
    }
}
