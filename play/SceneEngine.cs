// The engine object every scene file holds (WEngine and the systems the scenes look up, the store's view); it is kept across loads, so only the first scene builds it.
using System.Collections.Generic;
using Evdenex.Core;
using Solmeren;
using Solmeren.Cook;
using Solmeren.Cook.IceCream;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// Product ids of the coin packs (the candy pack's id is the one ACICStore names).
        public const string Coins1000 = "ca-cookicechime-purchase-coin-1000", Coins5000 = "ca-cookicechime-purchase-coin-5000";

        static void Engine()
        {
            if (WEngine.Ins != null) return;
            var root = Go("Engine");
            Add<WEngine>(root);
            var sys = Go("Systems", root.transform);
            Add<ACICSystem>(sys, ("iceCreamConfig", Resources.Load<SolmerenCookIceCreamGameConfig>("IceCreamConfig")));
            Add<ACICAdSystem>(sys, ("interstitialUnitId", "ca-app-pub-interstitial"), ("rewardedUnitId", "ca-app-pub-rewarded"));
            var bgm = Add<AudioSource>(Go("Bgm", sys.transform));
            bgm.loop = true;
            Add<ATWAudioManager>(sys, ("bgmPath", "Audio/Bgm"), ("defaultBgm", "bgmMenu"), ("durationFade", 0.5f),
                ("bgmAudioSource", bgm), ("sfxPath", "Audio/Sfx"),
                ("sfxAudioSource", Add<AudioSource>(Go("Sfx", sys.transform))));
            Add<WLocaleSystem>(sys);
            Add<SolmerenReviewSystem>(sys);
            Add<SolmerenSceneLoader>(sys, ("canvasGroup", Add<CanvasGroup>(Ui("LoadCover", root.transform))));

            // The loading overlay: a prefab copied on the first show, its frames blank textures.
            for (var i = 0; i < 2; i++) Resources.Register("Loading/loading" + i, Resources.Load<Texture2D>("Sprites/loading" + i));
            var loading = Go("Loading", root.transform);
            var obj = Host.Prefab(Ui("LoadingOverlay"));
            Add<SolmerenLoadingObject>(obj, ("imgActor", Img("Actor", obj)), ("txtLoading", Txt("Text", obj, "")),
                ("duration", 0.1f), ("resourcePath", "Loading"), ("animId", "loading"));
            Add<SolmerenLoading>(loading, ("prefabLoadingObj", obj.GetComponent<SolmerenLoadingObject>()), ("bgm", Resources.Load<AudioClip>("Audio/Bgm/bgmLoading")));

            Store(root.transform);
        }

        /// The store system with its view: coin and candy packs, restore, watch an ad, the coin and candy counters, the alert.
        static void Store(Transform parent)
        {
            var go = Ui("Store", parent);
            var canvas = Add<Canvas>(go);
            canvas.enabled = false;
            var store = Add<ACICStore>(go);
            var view = Ui("StoreView", go.transform);
            var panel = Ui("StorePanel", view.transform);
            Add<CanvasGroup>(panel);
            var items = new List<ACICStoreBuyCoins>();
            foreach (var (name, id) in new[] { ("BtnCoins1000", Coins1000), ("BtnCoins5000", Coins5000) })
            {
                var b = Btn(name, panel, null);
                var item = Add<ACICStoreBuyCoins>(b, ("prodId", id), ("txtPrice", Txt("Price", b, "")));
                b.GetComponent<Button>().onClick.AddListener(item.Tap);
                items.Add(item);
            }
            var hudCoins = Ui("StoreCoins", panel.transform);
            var hudCandies = Ui("StoreCandies", panel.transform);
            var alert = Ui("StoreAlert", go.transform, false);
            var restore = Btn("BtnRestore", panel, store.RestorePurchase);
            Set(store, ("viewGroup", Add<CanvasGroup>(view)), ("storeItems", items),
                ("products", new List<ACICStore.ProdData> {
                    new ACICStore.ProdData { id = Coins1000, type = ProductType.Consumable, coins = 1000 },
                    new ACICStore.ProdData { id = Coins5000, type = ProductType.Consumable, coins = 5000 },
                    new ACICStore.ProdData { id = "ca-cookicechime-purchase-candy-10", type = ProductType.Consumable, candies = 10 } }),
                ("panelAnims", new List<ACICStorePanelAnim> { Add<ACICStorePanelAnim>(panel) }),
                ("hudCoins", Add<ACICHudCoins>(hudCoins, ("txtCoins", Txt("Text", hudCoins, "")))),
                ("hudCandies", Add<ACICHudCandies>(hudCandies, ("txtCandies", Txt("Text", hudCandies, "")))),
                ("alert", Add<ACICStoreAlert>(alert, ("txt", Txt("Text", alert, "")))),
                ("txtRestore", Txt("Text", restore, "RESTORE").gameObject));
            Btn("BtnCandies10", panel, store.PurchaseCandies);
            Btn("BtnWatchAd", panel, store.WatchAdForCoins);
            Btn("BtnCloseStore", panel, () => store.Show(false));
        }

        /// A UI object (with a RectTransform).
        public static GameObject Ui(string name, Transform parent = null, bool active = true)
        {
            var go = Go(name, parent, active);
            go.AddComponent<RectTransform>();
            return go;
        }

        public static GameObject Ui(string name, GameObject parent, bool active = true) => Ui(name, parent.transform, active);

        /// A child image showing the blank placeholder of that art.
        public static Image Img(string name, GameObject parent, string art = null, bool active = true)
        {
            var img = Add<Image>(Ui(name, parent, active));
            img.sprite = Resources.Load<UnityEngine.Sprite>(art ?? "Sprites/" + name);
            return img;
        }

        /// A child text.
        public static TMP_Text Txt(string name, GameObject parent, string text, bool active = true)
        {
            var t = Add<TextMeshProUGUI>(Ui(name, parent, active));
            t.text = text;
            return t;
        }

        /// A button (image and Button) whose click calls the action, as its inspector's On Click list holds.
        public static GameObject Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
        {
            var img = Img(name, parent, null, active);
            var b = Add<Button>(img.gameObject);
            if (onClick != null) b.onClick.AddListener(onClick);
            return img.gameObject;
        }
    }
}
