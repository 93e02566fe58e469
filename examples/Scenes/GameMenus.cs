// The game scene's menu screens: the shop and its upgrade popup, the power-up and ability
// selection dropdowns, the settings and info screens, and the debug prefs reset.
using UnityEngine;
using static Scenes.Make;

namespace Scenes
{
    public static partial class GameScene
    {
        /// <summary>
        /// Fills in the menu part of the GameScene build: a shop dropdown with buy and upgrade
        /// entries for four power-ups and four abilities, two selection dropdowns listing the same
        /// choices plus an empty one each, and the settings and info screens. Everything hangs off
        /// objects BuildUI has already stored in gc (the three dropdown buttons, SettingsMenu,
        /// InfoMenu), so this must run after those are set; a null button makes Dropdown throw. The
        /// three arrays are indexed together with the enums: index i of PowerupNames or
        /// AbilityNames is cast to SelectedPowerup or SelectedAbility, and Descriptions holds the
        /// four power-ups first, then the four abilities.
        /// </summary>
        static readonly string[] PowerupNames = { "Slowmo", "Invisible", "Xray", "AirBreaks" };
        static readonly string[] AbilityNames = { "HeadStart", "CoinValue", "Magnet", "DecreaseDamage" };
        static readonly string[] Descriptions = { "Slows time down", "Flies through buildings", "Sees through buildings", "Brakes in the air",
            "Starts the run with a boost", "Coins are worth more", "Draws coins in", "Buildings do less damage" };

        static void BuildMenuScreens(GameObject ui, GameObject menu)
        {
            Obj("Debug").AddComponent<ClearPlayerPrefs>();
            // The shop is built first because BuildSelection puts it into the toggle lists of the
            // other two dropdowns.
            BuildSelection(menu, BuildShop(menu));

            // The tween lives under SettingsMenu, which starts inactive.
            GameObject tween = Obj("SettingsTween", gc.SettingsMenu);
            tween.AddComponent<UIPlayTween>();
            tween.AddComponent<TweenDisable>();
            // Three info lines with heights 30, 40 and 50, with the table's padding of 10 between
            // them.
            UITable table = Obj("InfoTable", gc.InfoMenu).AddComponent<UITable>();
            table.padding = 10;
            for (int i = 0; i < 3; i++) Label("InfoLine" + i, table.gameObject, "Info " + (i + 1)).height = 30 + 10 * i;
            table.gameObject.AddComponent<TableUpdate>();
        }

        static GameObject BuildShop(GameObject menu)
        {
            // The shop list opens from upgradeBtn at (500, 400), so Dropdown places the list at
            // (500, 280).
            GameObject shop = Dropdown("Shop", gc.upgradeBtn, 500, 400);
            Label("CoinDisplay", menu).gameObject.AddComponent<CoinDisplay>();
            // The count component is pointed at the UILabel that Label put on the same object.
            GetReviveCount revives = Label("ReviveCountDisplay", menu).gameObject.AddComponent<GetReviveCount>();
            revives.label = revives.GetComponent<UILabel>();
            buyRevives buy = Obj("BuyRevives", shop).AddComponent<buyRevives>();
            buy.cost = 500;
            buy.label = Label("ReviveCountLabel", shop);
            buy.label2 = Label("ReviveCountLabel2", shop);

            // The popup closes with its close button (ListToggle) or a tap outside it (DisableList).
            GameObject popup = Obj("UpgradePopup", menu, 400, 240, active: false);
            UpgradePopup up = popup.AddComponent<UpgradePopup>();
            // An empty toggle list: the popup switches no other object.
            popup.AddComponent<ListToggle>().toggleObjects = new GameObject[0];
            popup.AddComponent<BoxCollider2D>().size = new Vector2(300, 300);
            // Inside the 300 by 300 area centred on the popup, the close button at (130, 130) has
            // a 40-wide box spanning 110 to 150 on each axis, ending right on the area's edge at
            // 150.
            GameObject close = Obj("CloseUpgradeBtn", popup, 130, 130);
            Box(close, 40, 40, 1);
            popup.AddComponent<DisableList>().button = close;
            up.upgradeTexture = Obj("UpgradeTexture", popup).AddComponent<UITexture>();
            up.upgradeLabel = Label("UpgradeLabel", popup);
            up.costlabel = Label("CostLabel", popup);
            up.Description = Label("DescriptionLabel", popup);
            // Four level sprites, Level1 to Level4, matching the four cost fields below; upgraded
            // levels take green and the rest gray.
            up.upgradeSprites = new UISprite[4];
            for (int i = 0; i < 4; i++) up.upgradeSprites[i] = Sprite("Level" + (i + 1), popup);
            up.upgradedColor = Color.green;
            up.defaultColor = Color.gray;
            up.abilityButton = Obj("AbilitiesTab", shop).AddComponent<UIButton>();
            up.powerupButton = Obj("PowerupsTab", shop).AddComponent<UIButton>();
            // Four entries each, filled by the loop below.
            up.upgradePowerup = new UpgradePowerup[4];
            up.upgradeAbility = new UpgradeAbility[4];

            // i 0 to 3 are the power-ups and 4 to 7 the abilities; the enum on the side not in use
            // gets NONE.
            for (int i = 0; i < 8; i++)
            {
                string name = i < 4 ? PowerupNames[i] : AbilityNames[i - 4];
                // The cast relies on the first four values of each enum following the order of the
                // name arrays.
                var powerup = i < 4 ? (SelectedPowerup)i : SelectedPowerup.NONE;
                var ability = i < 4 ? SelectedAbility.NONE : (SelectedAbility)(i - 4);
                // The base cost is 100, 150, 200 or 250 within each group, and the level costs are
                // 5, 10, 20 and 40 times that, so Xray (i 2, base 200) costs 1000, 2000, 4000 and
                // 8000; BuyPowerup gets the base cost.
                int cost = 100 + 50 * (i % 4);
                if (i < 4) up.upgradePowerup[i] = new UpgradePowerup { powerup = powerup, Description = Descriptions[i], cost1 = cost * 5, cost2 = cost * 10, cost3 = cost * 20, cost4 = cost * 40 };
                else up.upgradeAbility[i - 4] = new UpgradeAbility { ability = ability, Description = Descriptions[i], cost1 = cost * 5, cost2 = cost * 10, cost3 = cost * 20, cost4 = cost * 40 };

                BuyPowerup b = Obj("Buy" + name, shop).AddComponent<BuyPowerup>();
                b.powerup = powerup;
                b.ability = ability;
                b.cost = cost;
                b.gameControll = gc;

                // Each upgrade entry points at the shared popup and at the shop list.
                GameObject u = Obj("Upgrade" + name, shop);
                u.AddComponent<UITexture>();
                UpgradeButton ub = u.AddComponent<UpgradeButton>();
                ub.GameScript = gc;
                ub.powerup = powerup;
                ub.ability = ability;
                ub.texture = Tex(name + "Picture");
                ub.upgradePopup = up;
                ub.dropDown = shop;
            }
            return shop;
        }

        static void BuildSelection(GameObject menu, GameObject shop)
        {
            // Both popups start inactive and are shared by every selection entry of both sides.
            GameObject noPowerup = Obj("UnavailablePowerupPopup", menu, active: false);
            GameObject noAbility = Obj("UnavailableAbilityPopup", menu, active: false);
            GameObject supers = Dropdown("SupersDropdown", gc.supersDropdownBtn, 100, 400);
            GameObject abilities = Dropdown("AbilitiesDropdown", gc.abilitiesDropDownBtn, 300, 400);
            // Each list's ListToggle names the other two lists, tying shop, supers and abilities
            // into one group; Dropdown added that component, so GetComponent finds it.
            supers.GetComponent<ListToggle>().toggleObjects = new[] { abilities, shop };
            abilities.GetComponent<ListToggle>().toggleObjects = new[] { supers, shop };
            shop.GetComponent<ListToggle>().toggleObjects = new[] { supers, abilities };

            // ab 0 builds the supers side, ab 1 the abilities side.
            for (int ab = 0; ab < 2; ab++)
            {
                bool isAbility = ab == 1;
                GameObject button = isAbility ? gc.abilitiesDropDownBtn : gc.supersDropdownBtn;
                // The count label sits on the dropdown button itself, starting with NONE for both
                // choices.
                SelectionCount count = Label(isAbility ? "AbilitiesCount" : "SupersCount", button).gameObject.AddComponent<SelectionCount>();
                count.label = count.GetComponent<UILabel>();
                count.gameControll = gc;
                count.dropDown = true;
                count.isAbility = isAbility;
                count.powerup = SelectedPowerup.NONE;
                count.ability = SelectedAbility.NONE;

                GameObject picture = Obj(isAbility ? "SelectedAbilityTexture" : "SelectedPowerupTexture", button);
                picture.AddComponent<UITexture>();
                LoadPowerup load = picture.AddComponent<LoadPowerup>();
                load.gameControl = gc;
                load.Powerup = !isAbility;
                load.Ability = isAbility;
                // Each side gets all nine pictures, the empty one included.
                load.Slowmo = Tex("SlowmoPicture"); load.Invisible = Tex("InvisiblePicture"); load.Xray = Tex("XrayPicture");
                load.AirBreaks = Tex("AirBreaksPicture"); load.HeadStart = Tex("HeadStartPicture"); load.CoinValue = Tex("CoinValuePicture");
                load.Magnet = Tex("MagnetPicture"); load.DecreaseDamage = Tex("DecreaseDamagePicture"); load.Empty = Tex("EmptyPicture");

                // i 0 to 3 are the four choices of the side and i 4 the empty choice ("NoPowerup"
                // or "NoAbility") with NONE on both enums; entries step down 40 each, from y 0 to
                // -160.
                for (int i = 0; i <= 4; i++)
                {
                    string name = i == 4 ? (isAbility ? "NoAbility" : "NoPowerup") : isAbility ? AbilityNames[i] : PowerupNames[i];
                    PowerupManager pm = Obj("Select" + name, isAbility ? abilities : supers, 0, -40 * i).AddComponent<PowerupManager>();
                    // Only the first entry built, SelectSlowmo, becomes gc.powerupManager.
                    if (gc.powerupManager == null) gc.powerupManager = pm;
                    pm.GameScript = gc;
                    pm.Powerup = !isAbility;
                    pm.Ability = isAbility;
                    pm.powerup = isAbility || i == 4 ? SelectedPowerup.NONE : (SelectedPowerup)i;
                    pm.ability = !isAbility || i == 4 ? SelectedAbility.NONE : (SelectedAbility)i;
                    // The picture name follows the entry name, for example "NoAbilityPicture" for
                    // the empty ability choice.
                    pm.texture = Tex(name + "Picture");
                    pm.unavailablePowerupPopup = noPowerup;
                    pm.unavailableAbilityPopup = noAbility;
                    pm.dropDown = isAbility ? abilities : supers;
                    pm.selectionCount = count;
                }
            }
        }

        /// <summary>A dropdown list below its toggle button, closed by a tap outside both.</summary>
        static GameObject Dropdown(string name, GameObject button, float x, float y)
        {
            button.transform.localPosition = new Vector3(x, y, 0);
            button.AddComponent<UISprite>();
            // ActiveColor tints the button's sprite white, or yellow, and is given the list as its
            // selected object.
            ActiveColor tint = button.AddComponent<ActiveColor>();
            tint.sprite = button.GetComponent<UISprite>();
            tint.defaultColor = Color.white;
            tint.selectedColor = Color.yellow;

            // The list is made under the button's parent, so that parent must exist; it sits 120
            // below the button and starts inactive.
            GameObject list = Obj(name, button.transform.parent.gameObject, x, y - 120, active: false);
            tint.selected = list;
            list.AddComponent<ListToggle>();
            BoxCollider2D area = list.AddComponent<BoxCollider2D>();
            // A 140 by 200 area centred on the list.
            area.size = new Vector2(140, 200);
            list.AddComponent<DisableList>().button = button;
            return list;
        }
    }
}
