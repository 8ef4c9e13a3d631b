/*
 * Covers pickups, chests, weapon swaps and the shop. Two tests drive real levels with scripted
 * commands and read values off the "> screen" dumps through Count and Hud. The others call
 * Soldier() to put a damaged hero at the origin of room 4, on map index 3. They then place goods
 * under it with Ground, press the attack button with PressAttack and check coins, energy, HP,
 * weapons and panels. Ground has to run after Soldier because its items spawn where the hero
 * stands and need two frames for the hero's trigger.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class PickupShopTests : Scene
    {
        /// <summary>
        /// Table ids of the goods used by the theories below.
        /// </summary>
        const int Spear = 67108883, Revolver = 67108866, Sniper = 67108880, PotionHP = 50331649, Hotpot = 50331652, Grand = 50331653;

        /// <summary>
        /// Counts the world objects named what that have a sprite line in one dump, for example
        /// each dropped coin.
        /// </summary>
        static int Count(string screen, string what) => Regex.Matches(screen, "world " + what + ": sprite").Count;
        /// <summary>
        /// Reads the first whole number displayed by the UI text whose path ends in label.
        /// </summary>
        static int Hud(string screen, string label) => int.Parse(Regex.Match(screen, label + @": text ""(\d+)").Groups[1].Value);

        [Fact]
        public void TheStartChestOpensWhenTouchedAndItsDropsFlyToTheHeroAddingCoinsEnergyAndSources()
        {
            // The hero fires for 8 s and the first dump follows. It then walks up and right to
            // touch the chest and stops, the second dump comes 0.3 s later, and the third 2 s
            // after that.
            string[] s = Play(InTheLevel, "press " + Attack, "wait 8", "release " + Attack, "screen", "stick 1 1", "wait 0.95", "stick 0 0", "wait 0.3", "screen",
                "wait 2", "screen").Split("> screen");

            Assert.Contains("audio MusicMgr: box_open_desert", s[1]);
            // The second dump is taken before the drops reach the hero, so it still shows every
            // coin, energy and source lying in the world.
            int coins = Count(s[2], "Coin"), energy = Count(s[2], "Enegy"), sources = Count(s[2], "Source");
            Assert.True(coins > 0 && energy > 0, s[2]);
            int spent = Hud(s[1], "Energy/Text");
            // Each energy pickup is worth 5. The total must stay below the 200 cap so the sum in
            // the next assert is not cut off.
            Assert.True(spent + 5 * energy < 200, s[1]);
            // By the third dump the HUD has to equal the sums: one coin per coin pickup, the
            // energy left after firing plus 5 per energy pickup, and one source per source pickup.
            Assert.Equal((coins, spent + 5 * energy, sources), (Hud(s[3], "Coin/Text"), Hud(s[3], "Energy/Text"), Hud(s[3], "YuanText")));
            // Each coin plays one pick_coin sound.
            Assert.Equal(coins, Regex.Matches(s[2], "audio MusicMgr: pick_coin").Count);
            Assert.DoesNotContain("sprite coin", s[3]);
        }

        [Fact]
        public void OnMap13TheShopRefusesABuyShortOfCoinsThenSellsTheWeaponWhichReplacesTheCurrentOneDroppedToBePickedUpAgain()
        {
            using var p = Saved(16777217, "3/7", "4/4", "200/200", 20, Sniper, HandGun, 2);
            // Room 2 shuts on the way to the shop (room 4, left of it): the hero fights there, steering back and forth
            // against knock-backs, then takes the potion the room drops at its centre, goes up to the top wall and back down in line with
            // the left door and walks left to the first goods.
            var fight = Enumerable.Repeat(new[] { "stick 1 0", "stick -1 0" }, 275).SelectMany(c => c);
            // The run splits into s[0] to s[7]. s[1] is the hero standing on the dropped potion.
            // s[2] follows taking it and reaching the goods, s[3] the refused buy and s[4] the buy
            // paid for by the ad. s[5] is standing on the dropped sniper again, s[6] picking it up
            // and s[7] tapping the exchange button.
            string[] s = p.Run(Continue, "stick 0 1", "wait 4.24", "stick 0 0", "press " + Attack, fight,
                "stick 0 0", "release " + Attack, "wait 2", "stick -1 0", "wait 0.04", "stick 0 0", "screen",
                "press " + Attack, "release " + Attack, "stick 0 1", "wait 2", "stick 0 -1", "wait 1.2", "stick -1 0", "wait 3.52", "stick 0 0", "screen", "press " + Attack, "release " + Attack, "screen",
                "tap UICanvas/UIADTipPanel(Clone)/Coin/Button", "press " + Attack, "release " + Attack, "wait 0.1", "screen",
                "stick 1 0", "wait 0.6", "stick -1 0", "wait 0.6", "stick 0 0", "screen", "press " + Attack, "release " + Attack, "wait 0.1", "screen",
                "tap UICanvas/UIHandlePanel/ExchangeButton", "screen").Split("> screen");

            Assert.Contains("door_open_desert", s[0]);
            Assert.Contains("potion/Image/Text: text \"Health Potion\"", s[1]);
            // The room's potion heals 3 HP.
            Assert.Equal(Hud(s[1], "HP/Text") + 3, Hud(s[2], "HP/Text"));
            // The dump lists the goods' price under weapon_cost/6 and its name under
            // weapon_cost/1.
            int coins = Hud(s[2], "Coin/Text"), price = Hud(s[2], "weapon_cost/6");
            string weapon = Regex.Match(s[2], @"weapon_cost/1: text ""(.*)""").Groups[1].Value;
            Assert.Contains("audio MusicMgr: purchase_failed", s[2]);
            Assert.Contains("UIEnergyLackPanel(Clone)/Text: text \"Gold inadequate\"", s[3]);
            Assert.Contains("UIADTipPanel(Clone)/Coin/Text: text \"Watch an ad for 50 coins\"", s[3]);
            Assert.Equal(coins, Hud(s[3], "Coin/Text"));
            Assert.Contains("ad: rewarded video shown", s[3]);
            // The ad adds 50 coins, and the price is paid out of that total.
            Assert.Equal(coins + 50 - price, Hud(s[4], "Coin/Text"));
            // The bought weapon sprite now sits under a numbered object, while the sniper lies
            // loose in the world.
            Assert.Matches($@"world \d+/{weapon}: sprite", s[4]);
            Assert.Matches(@"world \d+: sprite weapon_laserweapons417", s[4]);                  // the sniper, dropped
            Assert.DoesNotContain("WeaponImage: image weapon_laserweapons417", s[4]);
            Assert.Contains("UIAttributePanel(Clone)/weapon/3: text \"5\"", s[5]);                 // standing on it again: its energy cost
            Assert.Contains("WeaponImage: image weapon_laserweapons417", s[6]);
            // After the sniper is picked up again, the bought weapon is the one lying in the
            // world.
            Assert.Matches($@"world {weapon}: sprite", s[6]);
            Assert.Contains("WeaponImage: image weapon_handgun", s[7]);
        }

        /// <summary>The soldier (HP 3/7, energy 100/200, 60 coins) at the origin of room 4 of map 1-3, with the HUD and the control panel.</summary>
        static PlayerControll Soldier()
        {
            // This gives the scene a camera tagged MainCamera, the tag Camera.main looks up.
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            var pro = Spawn(true);
            (pro.HP, pro.Role_Enegy, pro.Role_Coins) = (3, 100, 60);
            // Map index 3 adds 15 to every base price, as the price theory below checks.
            Manager.mapIndex = 3;
            return Enter(pro, 4);
        }

        /// <summary>An item or weapon of the tables, lying under the hero (or on sale there), its trigger met.</summary>
        static WeaponBase Ground(int tid, bool onSale = false)
        {
            // The goods spawn at the origin, right under the hero placed by Soldier.
            var go = Manager.ConvertTidToPrefab(new Monster(tid, Vector2.zero), 4);
            if (onSale) go.GetComponent<WeaponBase>().state = WeaponState.OnSale;
            // Two frames give the hero's trigger time to meet the goods before the caller reads
            // them.
            Engine.RunFrames(2);
            return go.GetComponent<WeaponBase>();
        }

        static void PressAttack()
        {
            // Calls the attack button's onDown directly and then runs two frames so its effect can
            // land.
            JoyStick.GetInstance().easyButton.onDown.Invoke();
            Engine.RunFrames(2);
        }

        [Theory]
        [InlineData(PotionHP, 28)]
        [InlineData(50331650, 18)]
        [InlineData(50331651, 25)]
        [InlineData(Hotpot, 15)]
        [InlineData(Grand, 50)]
        [InlineData(AK, 30)]
        public void APriceIsTheBasePricePlusFivePerMapTimesARandom110To120Percent(int tid, int basePrice)
        {
            Manager.mapIndex = 3;
            int price = Ground(tid).Weapon_Price;
            // Integer math example: PotionHP's base 28 becomes 43 on map 3. 43 × 110 / 100 = 47
            // and 43 × 120 / 100 = 51, so its price must fall in 47 to 51.
            Assert.InRange(price, (basePrice + 15) * 110 / 100, (basePrice + 15) * 120 / 100);
        }

        [Theory]
        [InlineData(Hotpot, 4, 150)]  // HP +1, energy +50
        [InlineData(Grand, 7, 200)]   // +4 and +120: both stop at their maximum
        public void APotionStoodOnIsUsedByTheAttackButtonHealingHPAndEnergy(int tid, int hp, int energy)
        {
            var pro = Soldier().GetComponent<PlayerBase>();
            var potion = Ground(tid);
            // Standing on the potion opens the attribute panel, which shows the potion's name.
            Assert.Equal(potion.name, GameObject.Find("UICanvas/UIAttributePanel(Clone)/potion/Image/Text").GetComponent<Text>().text);
            PressAttack();
            // Hotpot takes HP 3 to 4 and energy 100 to 150. Grand would give 7 HP and 220 energy,
            // so energy stops at the 200 cap. Coins do not change.
            Assert.Equal((hp, energy, 60), (pro.HP, pro.Role_Enegy, pro.Role_Coins));
            // Unity's == null is true for a destroyed object, so the used potion is gone.
            Assert.True(potion == null);
            Assert.Null(GameObject.Find("UICanvas/UIAttributePanel(Clone)"));
        }

        [Fact]
        public void AnotherPlayerOnAPotionLeavesTheLocalAttackButtonAndPanelAlone()
        {
            var pro = Soldier().GetComponent<PlayerBase>();
            var potion = Manager.ConvertTidToPrefab(new Monster(Hotpot, new Vector2(20, 0)), 4);
            // The second soldier, given Role_ID 1 below, stands on the potion at (20, 0) while the
            // local hero stays at the origin.
            var other = Object.Instantiate(Resources.Load<GameObject>("Prefab/soldier"), potion.transform.position, Quaternion.identity);
            other.GetComponent<PlayerBase>().Role_ID = 1;
            Engine.RunFrames(2);
            Assert.Null(GameObject.Find("UICanvas/UIAttributePanel(Clone)"));
            PressAttack();
            Assert.Equal(3, pro.HP);   // the local button did not take the potion
        }

        [Theory]
        [InlineData(33554467, null)]             // box_coin: coins, energy and sources
        [InlineData(33554466, "Assault Rifle")]  // box_reward: one of the map's rewards, no drops
        [InlineData(33554469, "Shark Sniper")]   // box_boss: its drops and one of the boss rewards
        public void AChestTouchedOpensAndDropsWhatItsClipSays(int tid, string reward)
        {
            var pro = Soldier().GetComponent<PlayerBase>();
            GameManager.current_map = new Map();
            GameManager.current_map.reward.Add(new Monster(AK, Vector2.zero));
            GameManager.current_map.boss_reward.Add(new Monster(Sniper, Vector2.zero));
            var chest = Npc(tid, new Vector2(0, 1), 4);
            // box_reward has no drops, so the expected values stay at zero. The other chests' drop
            // counts are read before they open.
            var drops = tid == 33554466 ? (0, 0, 0) : (chest.Drop_coin, chest.Drop_enegy, chest.Drop_Diamonds);
            Engine.RunFrames(150);
            // Once the chest is opened, coins gain its coin drops, energy gains 5 per energy drop,
            // and sources start from 0.
            Assert.Equal((60 + drops.Item1, 100 + 5 * drops.Item2, drops.Item3), (pro.Role_Coins, pro.Role_Enegy, pro.Role_Sources));
            // The reward, if any, is the first weapon under the chest. box_reward takes it from
            // the map's reward list and box_boss from boss_reward.
            Assert.Equal(reward, chest.GetComponentsInChildren<WeaponBase>().FirstOrDefault()?.name);
        }

        [Theory]
        [InlineData(new[] { AK }, "Assault Rifle", "HandGun", null)]
        [InlineData(new[] { AK, Spear }, "Spear", "HandGun", "Assault Rifle")]
        [InlineData(new[] { AK, Revolver }, "Revolver", "HandGun", null)]  // the revolver drops the current one by itself
        public void TheAttackButtonPicksAWeaponUpAsTheSecondOrInPlaceOfTheCurrentOneWhichIsDropped(int[] tids, string current, string other, string dropped)
        {
            var pro = Soldier().GetComponent<PlayerBase>();
            // Each weapon is placed under the hero and picked up in turn. The hero keeps a current
            // and a second weapon.
            foreach (int tid in tids)
            {
                Ground(tid);
                PressAttack();
            }
            Assert.Equal((current, other), (pro.role_current_weapon.name, pro.role_weapon[1].name));
            Assert.Equal(current, pro.transform.GetChild(0).name);
            // The property pattern passes when the held weapon has no BoxCollider2D or has it
            // switched off.
            Assert.False(pro.role_current_weapon.GetComponent<BoxCollider2D>() is { enabled: true });  // no pickup trigger while held
            // A weapon replaced by a pickup is the one entry in Manager.weapon_list. It is no
            // longer a child of the hero, so it lies loose in the world.
            Assert.Equal(dropped, Manager.weapon_list.SingleOrDefault()?.name);
            if (dropped != null) Assert.Null(Manager.weapon_list[0].transform.parent);

            // The exchange swaps current and second. The handgun, now current in every case, is
            // shown on the exchange button.
            pro.GetComponent<PlayerControll>().ExchangeWeapon();
            Assert.Equal((other, current), (pro.role_current_weapon.name, pro.role_weapon[1].name));
            Assert.Equal("weapon_handgun", GameObject.Find("UICanvas/UIHandlePanel/ExchangeButton/WeaponImage").GetComponent<Image>().sprite.name);
        }

        [Theory]
        [InlineData(PotionHP, 60, true)]
        [InlineData(PotionHP, 46, false)]
        [InlineData(Spear, 60, true)]
        [InlineData(Spear, 54, false)]
        public void BuyingTakesThePriceAndGivesTheGoodsOrSaysGoldIsShortAndOffersAnAd(int tid, int coins, bool bought)
        {
            var pro = Soldier().GetComponent<PlayerBase>();
            pro.Role_Coins = coins;
            var goods = Ground(tid, onSale: true);
            int price = goods.Weapon_Price;
            // Weapons show their price under weapon_cost/6 and items show it under cost/coin.
            Assert.Equal(price.ToString(), GameObject.Find("UICanvas/UIAttributePanel(Clone)/" + (tid == Spear ? "weapon_cost/6" : "cost/coin")).GetComponent<Text>().text);
            // Guards the data: PotionHP costs 47 to 51, so 60 buys it and 46 does not. The Spear's
            // price must likewise lie in 55 to 60.
            Assert.True(bought == coins >= price, price.ToString());
            PressAttack();
            Assert.Equal(bought ? coins - price : coins, pro.Role_Coins);
            // Buying the HP potion heals 3 HP, taking the hero from 3 to 6.
            Assert.Equal(bought && tid == PotionHP ? 6 : 3, pro.HP);
            Assert.Equal(bought && tid == Spear, pro.role_current_weapon == goods);
            Assert.Equal(bought ? null : "Gold inadequate", GameObject.Find("UICanvas/UIEnergyLackPanel(Clone)")?.GetComponentsInChildren<Text>().First().text);
            // A refused buy also opens the ad offer for coins.
            Assert.Equal(!bought, GameObject.Find("UICanvas/UIADTipPanel(Clone)/Coin") != null);
        }
    }
}
