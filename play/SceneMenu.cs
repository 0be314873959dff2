// The menu scene (build index 1): title, Play, coins, the level picker with its tabs, store and settings buttons, the settings pop-up, the more-games icon.
using System.Collections.Generic;
using Evdenex.Tasks;
using Evdenex.UI;
using Solmeren;
using Solmeren.Cook;
using Solmeren.Cook.IceCream;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the menu scene from code. Each component is added first and gets its fields
        /// afterwards through Set, because several buttons need the component instance as their
        /// click handler.
        /// </summary>
        static void Menu()
        {
            Engine();
            Add<SolmerenSceneController>(Go("SceneController"));
            var sfx = Go("SceneSfx");
            // The sound manager and the AudioSource it plays through sit on the same SceneSfx
            // object.
            Add<SolmerenSceneSfxManager>(sfx, ("audioSource", Add<AudioSource>(sfx)), ("resourcePath", "Audio/Sfx"));
            var cam = Add<Camera>(Go("Main Camera"));
            // Both prefabs are registered before any UI is built, so they can be loaded by id from
            // the start.
            Pooled("OverlayFirstLevel");
            Pooled("CoinNotEnough");

            var root = Ui("Menu");
            var ctl = Go("MenuController", root.transform);
            var menu = Add<ATWMenuController>(ctl);
            // The task queue shares the MenuController object with the menu controller.
            Add<WTaskQueue>(ctl);

            var title = Ui("Title", root);
            var play = Btn("BtnPlay", root, menu.TapPlay);
            var coins = Ui("Coins", root);
            Btn("BtnStore", root, menu.TapStore);
            // Settings is built before BtnSettings because that button's handler is the settings
            // instance's Show method.
            var settings = Settings(root);
            Btn("BtnSettings", root, settings.Show);
            var more = Ui("MoreGames", root);
            Add<CanvasGroup>(more);
            // Set looks up each named field on the menu controller's type and its base types, and
            // throws MissingFieldException on a misspelt name. It runs last because PopInfo and
            // the buttons above needed the menu instance first.
            Set(menu, ("gameConfig", Resources.Load<SolmerenCookIceCreamGameConfig>("IceCreamConfig")), ("renderCamera", cam),
                ("popInfo", PopInfo(root, menu)),
                ("title", Add<ACICMenuTitle>(title, ("logo", Img("Logo", title).rectTransform))),
                ("btnPlay", Add<ATWMenuBtnPlay>(play, ("btn", play.GetComponent<Button>()), ("img", play.GetComponent<Image>()),
                    ("textLabel", Txt("Label", play, "PLAY")))),
                ("hudCoins", Add<ACICHudCoins>(coins, ("txtCoins", Txt("Text", coins, "")))),
                ("popSettings", settings),
                ("moreGames", Add<SolmerenIconMoreGames>(more, ("imgIcon", Img("Icon", more)), ("txtDesc", Txt("Desc", more, "")),
                    ("txtAd", Txt("Ad", more, "")), ("delayShowNext", 5f), ("durationFade", 0.5f),
                    ("models", new List<SolmerenIconMoreGames.AppModel> { App(1), App(2) }))));
        }

        /// <summary>
        /// App(1) gives id "game1", desc "game 1", the sprite "Sprites/IconGame1" and a store URL
        /// ending in the same index.
        /// </summary>
        static SolmerenIconMoreGames.AppModel App(int i) => new SolmerenIconMoreGames.AppModel
        {
            id = "game" + i, desc = "game " + i, sprite = Resources.Load<UnityEngine.Sprite>("Sprites/IconGame" + i),
            googleUrl = "https://play.google.com/store/apps/details?id=com.solmeren.game" + i,
        };

        /// The level picker: tabs, the levels (items, details, paging), ingredients and kitchenware.
        static ATWMenuPopInfo PopInfo(GameObject root, ATWMenuController menu)
        {
            var go = Ui("PopInfo", root);
            go.transform.localPosition = new Vector3(-1075f, 0f, 0f);
            // "levels" is the same id given to the first tab and to the levels content below.
            var pop = Add<ATWMenuPopInfo>(go, ("defaultSelectedTab", "levels"));
            Btn("BtnClosePopInfo", go, menu.HidePopInfo);
            var tabs = new List<ATWMenuPopInfoTabItem>();
            // Each pair is a child name and a tab id. The ids match those set on the three
            // contents, and the tabs are listed in the same order as the contents.
            foreach (var (name, id) in new[] { ("TabLevels", "levels"), ("TabIngreds", "ingreds"), ("TabKitchenware", "kitchenware") })
            {
                // Img returns an Image, so the tab item and its Selected child are attached to
                // that image's GameObject.
                var tab = Img(name, go).gameObject;
                tabs.Add(Add<ATWMenuPopInfoTabItem>(tab, ("id", id), ("imgSelected", Img("Selected", tab))));
            }

            var levels = Ui("Levels", go);
            var item = Prefab("Level");
            var details = Ui("Details", levels);
            // Its Button (Play) comes before its tappable (the page hook).
            var btnPlay = Btn("BtnPlayLevel", details, null);
            Add<WTappableUI>(btnPlay);
            Img("Glow", btnPlay);
            var icons = Ui("Icons", details);
            // Four serve icons are made, named Icon1 to Icon4 under Icons.
            var lvDetails = Add<ATWMenuPopInfoLevelDetails>(details, ("txtLevel", Txt("Level", details, "")),
                ("txtObjTitle", Txt("Title", details, "")), ("txtObjSubTitle", Txt("SubTitle", details, "")),
                ("imgTrashOn", Img("CantTrash", details)), ("imgAngryOn", Img("CantAngry", details)),
                ("imgIcServe", Img("Serve", details)), ("btnPlay", (RectTransform)btnPlay.transform),
                ("serveIcons", new List<ServeIcon> { Icon(icons, 1), Icon(icons, 2), Icon(icons, 3), Icon(icons, 4) }));
            // The Play handler can only be attached here, because the details component did not
            // exist when the button was made with a null handler.
            btnPlay.GetComponent<Button>().onClick.AddListener(lvDetails.Play);
            var paging = Ui("Paging", levels);
            // The paging component is made without buttons. Its Prev and Next handlers need the
            // instance, so the buttons are added by the Set call that follows.
            var pg = Add<ACICMenuLevelPaging>(paging, ("txtPage", Txt("Page", paging, "")));
            Set(pg, ("btnPrev", Btn("BtnPrev", paging, pg.Prev)), ("btnNext", Btn("BtnNext", paging, pg.Next)));
            // At most 6 levels show per page. Items are cloned from the Level prefab into the
            // Items child.
            var cLevels = Add<ATWMenuPopInfoLevels>(levels, ("id", "levels"), ("maxLevelPerPage", 6), ("details", lvDetails), ("paging", pg),
                ("parentItem", (RectTransform)Ui("Items", levels).transform),
                ("prefabItem", Add<ATWMenuPopInfoLevelItem>(item, ("txtNum", Txt("Num", item, "")), ("imgLock", Img("Lock", item)))));

            var ingreds = Ui("Ingreds", go);
            var iDetails = Ui("IngredDetails", ingreds);
            var price = Ui("Price", iDetails);
            var coinsGroup = Ui("CoinsGroup", iDetails);
            var iDet = Add<ATWMenuIngredDetails>(iDetails, ("txtTitle", Txt("Title", iDetails, "")), ("imgIcon", Img("Icon", iDetails)),
                ("hudPrice", Add<ATWMenuHudProgress>(price, ("imgFill", Img("Fill", price)), ("txtFrom", Txt("From", price, "")),
                    ("txtTo", Txt("To", price, "")), ("txtMax", Txt("Max", price, "")), ("imgArrowNext", Img("Arrow", price)))),
                ("coinsGroup", coinsGroup), ("txtCoins", Txt("Coins", coinsGroup, "")),
                ("txtMaxedOut", Txt("MaxedOut", iDetails, "MAX")), ("dots", Dots(iDetails)));
            // The Upgrade button is set after creation for the same reason as the paging buttons.
            Set(iDet, ("btnUpgrade", Btn("BtnUpgrade", iDetails, iDet.Upgrade)));
            var cIngreds = Add<ATWMenuPopInfoIngreds>(ingreds, ("id", "ingreds"), ("details", iDet),
                ("parentItem", (RectTransform)Ui("Items", ingreds).transform), ("prefabItem", InfoItem("IngredItem")));

            var kitchen = Ui("Kitchenware", go);
            var kDetails = Ui("KitchenwareDetails", kitchen);
            var cKitchen = Add<ATWMenuPopInfoKitchenware>(kitchen, ("id", "kitchenware"),
                ("parentItem", (RectTransform)Ui("Items", kitchen).transform), ("prefabItem", InfoItem("KitchenwareItem")));
            // The kitchenware content and its details refer to each other. The details get the
            // content here, and the content gets the details at the end of this section, once both
            // exist.
            var kDet = Add<ACICMenuKitchenwareDetails>(kDetails, ("content", cKitchen), ("txtTitle", Txt("Title", kDetails, "")),
                ("imgIcon", Img("Icon", kDetails)), ("dots", Dots(kDetails)), ("txtCoins", Txt("Coins", kDetails, "")),
                ("txtMaxedOut", Txt("MaxedOut", kDetails, "MAX")));
            Set(kDet, ("btnUpgrade", Btn("BtnUpgradeKitchenware", kDetails, kDet.Upgrade)));
            Set(cKitchen, ("details", kDet));

            // Tabs and contents are attached last, after every content is fully wired.
            return Set(pop, ("tabItems", tabs), ("contents", new List<ATWMenuPopInfoContentBase> { cLevels, cIngreds, cKitchen }));
        }

        /// <summary>
        /// The image is named "Icon" plus the index, so Icon(icons, 3) makes Icon3.
        /// </summary>
        static ServeIcon Icon(GameObject parent, int i) => new ServeIcon { img = Img("Icon" + i, parent) };

        static ACICHudUpgradeDots Dots(GameObject parent)
        {
            var go = Ui("Dots", parent);
            // The upgrade HUD always gets four dot images, Dot1 to Dot4, under a Dots child.
            return Add<ACICHudUpgradeDots>(go, ("dots", new List<Image> { Img("Dot1", go), Img("Dot2", go), Img("Dot3", go), Img("Dot4", go) }));
        }

        /// The row prefab of the ingredient and kitchenware lists.
        static ATWMenuPopInfoItem InfoItem(string name)
        {
            var go = Prefab(name);
            // Like the dots HUD, each row has four progress dots.
            return Add<ATWMenuPopInfoItem>(go, ("txtTitle", Txt("Title", go, "")), ("imgIcon", Img("Icon", go)),
                ("imgSelected", Img("Selected", go, null, false)), ("progressDots", new List<Image> { Img("Dot1", go), Img("Dot2", go), Img("Dot3", go), Img("Dot4", go) }));
        }

        /// The settings pop-up: background, panel, sound and music switches, reset, close.
        static ACICSettings Settings(GameObject root)
        {
            var go = Ui("Settings", root);
            var bg = Img("Bg", go);
            // A black background at 60% opacity.
            bg.color = new Color(0f, 0f, 0f, 0.6f);
            var panel = Ui("Panel", go);
            // The two toggles are passed at creation, but Reset and Close are added afterwards
            // because their handlers are methods of s.
            var s = Add<ACICSettings>(go, ("bg", bg), ("panel", (RectTransform)panel.transform),
                ("btnSfx", Toggle("BtnSfx", panel)), ("btnBgm", Toggle("BtnBgm", panel)));
            Btn("BtnReset", panel, s.ResetGame);
            Btn("BtnCloseSettings", panel, s.Hide);
            return s;
        }

        static ACICSettingsBtnToggle Toggle(string name, GameObject parent)
        {
            var go = Img(name, parent).gameObject;
            // The knob has symmetric x values: 40 for on and -40 for off.
            return Add<ACICSettingsBtnToggle>(go, ("btnToggle", Img("Knob", go)), ("onX", 40f), ("offX", -40f));
        }

        /// A prefab (a UI object showing its art).
        static GameObject Prefab(string name)
        {
            // The UI object is handed to Host.Prefab, and the returned object gets the image.
            var go = Host.Prefab(Ui(name));
            // Add reuses an Image already on the object if there is one. The sprite path is
            // "Sprites/" plus the prefab name, so "Level" loads "Sprites/Level".
            Add<Image>(go).sprite = Resources.Load<UnityEngine.Sprite>("Sprites/" + name);
            return go;
        }

        /// A prefab the game takes from Resources through the prefab pool, registered once.
        static void Pooled(string id)
        {
            // Registering only when the load returns null means a second Menu build reuses the
            // prefab rather than registering a new one.
            if (Resources.Load<GameObject>(id) == null) Resources.Register(id, Prefab(id));
        }
    }
}
