/*
 * Registers a builder for each scene name and a factory for each resource path, then builds the
 * scene or object in code when it is loaded. Builders create one GameObject per component through
 * Add, which by default runs Fill so that each empty public field of a UI or object type gets a
 * blank child object. The builders then set the fields and listeners the game scripts read. Panels
 * the game shows and hides by name are made as UITween objects, and buttons are parented under
 * their panels so that hiding a panel hides them too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using eeGames.Widget;
using EnhancedUI.EnhancedScroller;
using MyTool;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The engine's part: the scenes and prefabs the scripts load, built in code from blank objects,
    /// one object per script that runs there, wired as the game's fields need.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            SceneManager.Register("Cover", Cover);
            // SceneSelect is built by the Cover builder, so both names load the same objects.
            SceneManager.Register("SceneSelect", Cover);
            SceneManager.Register("Help", () => { Tween("Help"); Add<HelpCtrl>("Help"); });
            SceneManager.Register("Garage", Garage);
            SceneManager.Register("ingame", Ingame);
            SceneManager.Register("scene1", () => City("scene1"));
            SceneManager.Register("scene2", () => City("scene2"));

            // "ShowBus/" is eight characters, so "ShowBus/Red" builds a PartyBus object named Red.
            Resources.Register("ShowBus/", path => Add<PartyBus>(path.Substring(8)).gameObject);
            // Both level prefixes build a GoodTriger object named by the full path.
            Resources.Register("Level/", path => Level(path));
            Resources.Register("Scene2Level/", path => Level(path));
            // This object is always named OilAddCanvas, whatever path was requested.
            Resources.Register("OilAddCanvas", path => Add<Text>("OilAddCanvas").gameObject);
            Resources.Register("Garege_Tip", path => Add<Text>(path).gameObject);
            Resources.Register("InfoWindow", path => Add<InfoWindowsCtrl>(path).gameObject);
            Resources.Register("WatchAdToUnlockItem", path => Add<WatchAdToUnlockItem>(path).gameObject);
            Resources.Register("Widgets/", Widget);
        }

        static void Cover()
        {
            Tween("Cover");
            // Setting starts hidden, and CtrlChoose is its child, so it is hidden with it.
            var setting = Tween("Setting", null, true);
            Add<CtrlChoose>("CtrlChoose", setting.transform);
            var cover = Add<Cover>("Cover");
            cover.BuyKey = "unlock_free_mode";
            cover.sound.onValueChanged.AddListener(cover.OnSound);
            cover.music.onValueChanged.AddListener(cover.OnMusic);
            // The two arrays are parallel: index 0 pairs the scene-1 free-mode unlock with its
            // window, and indexes 1 and 2 pair the scene-2 unlocks with theirs.
            var unlocks = new UnityEngine.Events.UnityAction[] { cover.UnlockScene1FreeMode, cover.UnlockScene2FreeMode, cover.UnlockScene2LevelMode };
            var windows = new[] { cover.UnlockScene1FreeWindow, cover.UnlockScene2FreeWindow, cover.UnlockScene2LevelWindow };
            for (int i = 0; i < 3; i++)
            {
                // Each window gets a UITween named after its own object, so showing that name
                // shows exactly that window.
                windows[i].AddComponent<UITween>().tweenName = windows[i].name;
                var unlock = windows[i].AddComponent<UnlockItem>();
                // The pay key equals the window's name, and a successful buy runs the Cover unlock
                // at the same index.
                unlock.payKey = windows[i].name;
                unlock.BuySucceedReward.AddListener(unlocks[i]);
                // The windows are switched off only after their components are added.
                windows[i].SetActive(false);
            }
            var stars = Add<UnlockStarShow>("UnlockStarShow", cover.UnlockScene1FreeWindow.transform);
            // The FreeUnlocked tween sits under the stars, which sit in the scene-1 free window,
            // so all of them hide with that window.
            Tween("FreeUnlocked", stars.transform, true);
        }

        static void Garage()
        {
            foreach (var name in new[] { "LargeCircle", "BottomPanel", "ButtonSwitch", "CarLock_Play", "UpgradeButton",
                "PaintBanner", "WheelBanner", "BuyCarBanner", "UpgardeBanner" })
                Tween(name);
            Tween("SettingButton", null, true);
            var carLock = Tween("CarLock", null, true);
            // OnlyMoney is a child of CarLock and hides with it.
            Tween("OnlyMoney", carLock.transform);
            var top = Add<TopBarW>("TopBar");
            top.settingButton = Unlit("settingButton", top.transform);
            top.dailyButton = Unlit("dailyButton", top.transform);
            top.firstPuechaseButton = Unlit("firstPuechaseButton", top.transform);
            Add<Coins>("Coins", top.transform);
            Add<FirstPurchaseSingleton>("FirstPurchaseSingleton");
            var levels = Add<LevelAndScenePanelControl>("LevelAndScenePanel");
            // The level list is moved under the panel, so switching the panel off also hides the
            // levels.
            levels.levels.transform.SetParent(levels.panel.transform);
            levels.panel.SetActive(false);

            // Garage is created without Add, so Fill runs only at the end. By then the hand-set
            // fields are no longer empty and are kept.
            var go = new GameObject("Garage");
            var garage = go.AddComponent<Garage>();
            garage.CarTouchRota_Car = Add<CarTouchRota>("CarTouchRota_Car", go.transform);
            garage.CarTouchRota_Loader = Add<CarTouchRota>("CarTouchRota_Loader", go.transform);
            // Each name must be a public field of Garage; otherwise GetField returns null and
            // SetValue throws.
            foreach (var f in new[] { "paintButton", "wheelButton", "upgredeButton", "buyCarButton" })
                typeof(Garage).GetField(f).SetValue(garage, Unlit(f, go.transform));
            // Each scroller is built the same way: its control component gets the garage, the
            // scroller and the template cell.
            garage.buyCarScroller = Scroller<BuyCarControl, BuyCarItemView>(garage, "BuyCar", (c, s, cell) => { c.garage = garage; c.scroller = s; c.cellPrefab = cell; return c; });
            garage.paintScroller = Scroller<PaintItemControl, CarItemsView>(garage, "Paint", (c, s, cell) => { c.garage = garage; c.scroller = s; c.cellPrefab = cell; return c; });
            garage.wheelScroller = Scroller<WheelItemControl, CarItemsView>(garage, "Wheel", (c, s, cell) => { c.garage = garage; c.scroller = s; c.cellPrefab = cell; return c; });
            // The controls are read back from the scroller objects they were added to.
            garage.CarControl = garage.buyCarScroller.GetComponent<BuyCarControl>();
            garage.paintItemControl = garage.paintScroller.GetComponent<PaintItemControl>();
            garage.wheelControl = garage.wheelScroller.GetComponent<WheelItemControl>();
            var watchAd = Add<WatchAdGetReward>("watchAdUnlockCar", carLock.transform);
            watchAd.OnReward.AddListener(garage.UnlockCarByWatchAd);
            garage.watchAdUnlockCar = watchAd.gameObject;
            Fill(garage);
            // This must run after Fill(garage), which creates these buttons. Moving them under
            // CarLock makes them hide with the lock panel.
            foreach (var unlock in new Component[] { garage.cashBuyCarButton, garage.realMoneyBuyCarButton, garage.claimCarButton })
                unlock.transform.SetParent(carLock.transform);
            // Each price text goes under its own buy button.
            garage.carNeedMoney.transform.SetParent(garage.cashBuyCarButton.transform);
            garage.CarNeedRealMoneyText.transform.SetParent(garage.realMoneyBuyCarButton.transform);
            garage.cashBuyCarButton.onClick.AddListener(garage.BuyCar);
            garage.realMoneyBuyCarButton.onClick.AddListener(garage.OnRealMoneyBuy);
            garage.claimCarButton.onClick.AddListener(garage.OnGiftCarClaim);
            // The toggle's new value is ignored; any change asks the garage to change car.
            garage.changeCarToggle.onValueChanged.AddListener(on => garage.OnChangeCar());
        }

        /// <summary>A ThreeStateButton whose blank light (red point) starts off.</summary>
        static ThreeStateButton Unlit(string name, Transform parent)
        {
            var button = Add<ThreeStateButton>(name, parent);
            // The light object was created by Fill inside Add.
            button.lightObj.SetActive(false);
            return button;
        }

        static EnhancedScroller Scroller<TControl, TCell>(Garage garage, string name, Func<TControl, EnhancedScroller, TCell, TControl> wire)
            where TControl : Component where TCell : Component
        {
            var scroller = Add<EnhancedScroller>(name + "Scroller", garage.transform);
            var cell = Add<TCell>(name + "Cell", scroller.transform);
            // The cell is a template, so it is switched off and not shown as an item.
            cell.gameObject.SetActive(false);
            // The control is wired in place, so wire's return value is not needed.
            wire(scroller.gameObject.AddComponent<TControl>(), scroller, cell);
            return scroller;
        }

        static void Ingame()
        {
            Tween("Door");
            foreach (var name in new[] { "win", "ShowInfo", "FreeModeTip", "BestStar1", "BestStar2", "BestStar3", "Pause", "Fail", "winOver", "winOverButton", "Star1", "Star2", "Star3" })
                Tween(name, null, true);
            var car = Vehicle("UserCar");
            // Only the user car starts with control on.
            car.canControl = true;
            var truck = Vehicle("CraneTruck");
            // The crane is a child of the truck, so it moves and hides with it.
            truck.targetCrane = Add<CraneControl>("Crane", truck.transform);
            Add<MissionArrow>("MissionArrow");
            // Fill is skipped, so SmoothFollow's target stays null rather than a blank child, and
            // LateUpdate does nothing until a target is set.
            var follow = Add<SmoothFollow>("FollowCamera", null, false);
            Add<CameraCullByDistanceWithLayer>("Cull", follow.transform);
            var setting = Add<SoundSetting>("PauseSetting");

            // The rule and the UI refer to each other and are set by hand first; Fill(rule) and
            // Fill(ui) later create only the fields still empty.
            var rule = new GameObject("GameRule").AddComponent<CarParkGameRule>();
            var ui = new GameObject("UI").AddComponent<CarParkUICtrl>();
            rule.uiCtrl = ui;
            ui.gameRule = rule;
            ui.pauseSetting = setting;
            rule.currentVehicleType = car;
            rule.player = car.gameObject;
            rule.userCar = car.GetComponent<RCCCarControllerV2>();
            rule.craneTruckVehicleType = truck;
            rule.userCraneTruck = truck.GetComponent<RCCCarControllerV2>();
            rule.userCraneTruckCrane = truck.targetCrane;
            rule.followCamera = follow;
            rule.missionCount = 2;
            rule.cameraList = Add<VehicleTypeCameraList>("CameraList");
            // Fill is skipped here too, so playerTarget starts empty.
            rule.frafficCtrlCenter = Add<TrafficCtrlCenter>("TrafficCtrlCenter", null, false);
            // One change node leads to driving the car and the other to operating the truck's
            // crane.
            Node("Node 卡车", car, false);
            Node("Node Crane", truck, true);
            Fill(rule);
            Fill(ui);
            // These panels exist only after the two Fill calls above, so this line must follow
            // them.
            foreach (var panel in new[] { rule.finalPoint, rule.freeModeTip, ui.pause, ui.win, ui.fail }) panel.SetActive(false);
        }

        static VehicleType Vehicle(string name)
        {
            // The driven body is the vehicle object itself. CameraTarget(false) therefore returns
            // its own transform, and its Rigidbody sits on the same object.
            var v = Add<VehicleType>(name, null, false);
            v.gameObject.AddComponent<RCCCarControllerV2>();
            v.gameObject.AddComponent<Rigidbody>();
            v.targetVehicle = v.gameObject;
            return v;
        }

        static void Node(string name, VehicleType vehicle, bool isCrane)
        {
            var node = Add<ChangeVehicleNode>(name);
            node.vehicle = vehicle;
            node.isCrane = isCrane;
        }

        static GameObject Level(string path)
        {
            var level = Add<GoodTriger>(path, null, false);
            // Each level gets three goods as its children.
            level.goods = new[] { new GameObject("Good1"), new GameObject("Good2"), new GameObject("Good3") };
            foreach (var good in level.goods) good.transform.SetParent(level.transform);
            return level.gameObject;
        }

        static void City(string name)
        {
            var item = Add<SceneItem>("City " + name);
            item.sceneName = name;
            // The direct light is presumably a blank created by Fill inside Add, and it starts
            // switched off.
            item.directLight.gameObject.SetActive(false);
        }

        static GameObject Widget(string path)
        {
            // "Widgets/" is also eight characters, so "Widgets/DailyPanel" parses to
            // WidgetName.DailyPanel. A name that is not in the enum throws.
            var id = (WidgetName)Enum.Parse(typeof(WidgetName), path.Substring(8));
            // Only the first-purchase tip panel gets its own widget type, which needs an Animator.
            var widget = id == WidgetName.FirstPuechaseTipPanel ? Add<FirstPurchaseTipW>(path.Substring(8)) : Add<Widget>(path.Substring(8));
            widget.Id = id;
            if (widget is FirstPurchaseTipW tip) tip.animator = tip.gameObject.AddComponent<Animator>();
            if (id == WidgetName.DailyPanel) widget.gameObject.AddComponent<DailyBonusControl>();
            if (id == WidgetName.SettingPanel) { Add<SoundSetting>("SoundSetting", widget.transform); Add<CtrlChoose>("CtrlChoose", widget.transform); }
            if (id == WidgetName.FirstPuechasePanel)
            {
                var fill = Add<FirstPurchaseFill>("Offers", widget.transform);
                // Two offers are built, for car indexes 6 and 13.
                foreach (var car in new[] { 6, 13 })
                {
                    var item = Add<FirstPurchaseItem>("Offer car " + car, fill.transform);
                    item.gameObject.AddComponent<Button>();
                    item.carIndex = car;
                    item.mask.SetActive(false);
                    // The Garage and TopBarW objects are looked up when the reward fires, not now.
                    // If either is not loaded, its call is skipped.
                    item.purchaseReward.AddListener(() => UnityEngine.Object.FindObjectOfType<Garage>()?.firstPurchaseReward());
                    item.purchaseReward.AddListener(() => UnityEngine.Object.FindObjectOfType<TopBarW>()?.GetFirstPurchaseReward());
                    // One icon is added per offer, so the icon list matches the offers one to one.
                    fill.cashButtonsIcons.Add(new Sprite());
                }
                // The key, price and header lists are parallel to the two offers: index 0 is car 6
                // at 4.5, index 1 is car 13 at 9.99.
                fill.itemsPurchaseKey.AddRange(new[] { "first_purchase_1", "first_purchase_2" });
                fill.itemsPurchasePrice.AddRange(new[] { 4.5f, 9.99f });
                fill.headerInfo.AddRange(new[] { "Gift loader", "Gift car" });
                // These calls come only after the offers and all their lists exist.
                fill.GetCashButtons();
                fill.FillInfos();
            }
            return widget.gameObject;
        }

        /// <summary>A named UITween; a hidden one still wakes and registers, then hides itself.</summary>
        static UITween Tween(string name, Transform parent = null, bool hidden = false)
        {
            var tween = Add<UITween>(name, parent);
            // The tween name equals the object name, so ShowTween(name) finds this object.
            tween.tweenName = name;
            tween.startHidden = hidden;
            return tween;
        }

        static T Add<T>(string name, Transform parent = null, bool fill = true) where T : Component
        {
            var go = new GameObject(name);
            // Passing false keeps the child's local position, rotation and scale as they are.
            if (parent != null) go.transform.SetParent(parent, false);
            var component = go.AddComponent<T>();
            // With fill left true, the new component's empty fields get blank children before it
            // is returned.
            return fill ? Fill(component) : component;
        }

        /// <summary>
        /// Only these types get blanks. Fields of any other type, including game scripts, are left
        /// as they are.
        /// </summary>
        static readonly Type[] blanks = { typeof(GameObject), typeof(Transform), typeof(Text), typeof(Image), typeof(Button), typeof(Toggle), typeof(Slider), typeof(Sprite) };

        /// <summary>Fills every still-empty field of an engine type (and arrays of three) with blank objects.</summary>
        public static T Fill<T>(T component) where T : Component
        {
            // Only public instance fields are filled, including inherited public ones.
            foreach (var f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (!blanks.Contains(element)) continue;
                var value = f.GetValue(component);
                // A null or empty array gets three blanks named after the field plus an index, so
                // goods becomes goods0, goods1 and goods2.
                if (f.FieldType.IsArray && (value == null || ((Array)value).Length == 0))
                {
                    var array = Array.CreateInstance(element, 3);
                    for (int i = 0; i < 3; i++) array.SetValue(Blank(element, f.Name + i, component.transform), i);
                    f.SetValue(component, array);
                }
                else if (!f.FieldType.IsArray && (UnityEngine.Object)value == null) f.SetValue(component, Blank(element, f.Name, component.transform));
            }
            return component;
        }

        static object Blank(Type type, string name, Transform parent)
        {
            // A Sprite has no GameObject, so it is created on its own with just a name.
            if (type == typeof(Sprite)) return new Sprite { name = name };
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            // A component type is added to a new child object named after the field.
            return type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : (object)go.AddComponent(type);
        }
    }
}
