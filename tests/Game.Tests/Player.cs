using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using X.Tools;
using X.UI;

namespace Game.Tests
{
    /// <summary>Runs the start as a player would: a script of device commands on standard input, a data folder of its own.</summary>
    public sealed class Player : System.IDisposable
    {
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N"));

        /// <summary>Commands, or lists of them.</summary>
        public string Run(params object[] commands)
        {
            var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(System.AppContext.BaseDirectory, "Start.dll") + "\"")
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
                WorkingDirectory = System.AppContext.BaseDirectory,
            };
            psi.Environment["PERSISTENT_DATA_PATH"] = DataPath;
            using var p = Process.Start(psi);
            var stderr = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(string.Join("\n", Shared.Flat(commands)) + "\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            if (!p.WaitForExit(120000)) { p.Kill(); throw new System.TimeoutException(output); }
            ExitCode = p.ExitCode;
            return output + stderr.Result;
        }

        public int ExitCode { get; private set; }

        public Player Write(string file, string text)
        {
            Directory.CreateDirectory(DataPath);
            File.WriteAllText(Path.Combine(DataPath, file), text);
            return this;
        }

        public string Read(string file) => File.ReadAllText(Path.Combine(DataPath, file));

        /// <summary>Past the intro (with a run to continue if archived), the sources and the unlocked-role mask saved.</summary>
        public Player Sources(int sources, int roles = 0, bool archived = false) =>
            Write("playerprefs.txt", "finishFirstLoad=i1\n" + (archived ? "archive=i1\n" : ""))
            .Write("saveSourceAndRoleData.json", $"{{\"role_sources\":{sources},\"role_num\":{roles}}}");

        public void Dispose() { if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true); }
    }

    /// <summary>What the tests share: ids, command scripts, saves, and a hero or enemy in this process.</summary>
    public class Shared
    {
        public const int Pea = 33554433, AK = 67108865, HandGun = 67108882;
        public const string Login = "UICanvas/UILoginPanel(Clone)/", Attack = "UICanvas/UIHandlePanel/attack",
            Skip = "tap UICanvas/UIFirstLoadMoviePanel(Clone)/skip";

        public static string[] Flat(params object[] parts) => parts.SelectMany(p => p as IEnumerable<string> ?? new[] { (string)p }).ToArray();

        // Play, New: the hall. The soldier, Go, the hall's portal; the loading: the hero at the start of map 1-1. Right into room 2.
        public static readonly string[] ToTheHall = { "tap " + Login + "Button", "tap " + Login + "NewGame", "wait 0.1" },
            ToThePortal = { "click -3 0", "tap UICanvas/UIRoleMessage(Clone)/down/Go", "stick 1 1", "wait 0.7", "stick 0 0" },
            InTheLevel = Flat(Skip, ToTheHall, ToThePortal, "wait 5"),
            ToRoom2 = { "stick 1 0", "wait 4.24", "stick 0 0" },
            Continue = { "tap " + Login + "Button", "tap " + Login + "OldGame", "wait 6" };

        public static string Play(params object[] commands)
        {
            using var player = new Player();
            return player.Run(commands);
        }

        /// <summary>A player past the intro with a saved run: the hero's stats, coins, weapons, map index and sources.</summary>
        public static Player Saved(int hero, string hp, string shield, string energy, int coins, int current, int other, int map, int sources = 0)
        {
            string[] h = hp.Split('/'), s = shield.Split('/'), e = energy.Split('/');
            return new Player().Sources(sources, 0, true)
                .Write("playerData.json", $"{{\"role_type\":{hero},\"role_hp\":{h[0]},\"role_hpMax\":{h[1]},\"role_shield\":{s[0]},\"role_shieldMax\":{s[1]},\"role_enegy\":{e[0]},\"role_enegyMax\":{e[1]},\"role_time\":100.0,\"role_kill\":3}}")
                .Write("propData.json", $"{{\"role_coins\":{coins},\"role_current_weapon\":{current},\"role_unequiped_weapon\":{other}}}")
                .Write("mapData.json", $"{{\"map_level\":\"{map}\"}}");
        }

        public static GameManager Manager => GlobalControll.Instance.GetComponent<GameManager>();

        /// <summary>A new UICanvas with these panels, the one the UI manager makes its panels under.</summary>
        public static void Panels(params string[] panels)
        {
            var canvas = new GameObject("UICanvas", typeof(Canvas));
            foreach (var panel in panels)
                Object.Instantiate(Resources.Load<GameObject>("UI/" + panel), canvas.transform).name = panel;
            XSingleton<XUIManager>.Instance.Free();
            XSingleton<XUIManager>.Instance._canvas = canvas.transform;
        }

        /// <summary>A hero of the view Prefab/{prefab} as the local player (HP 7, shield 4, energy 200), with the HUD and panels its setters
        /// need and the collision matrix the start sets.</summary>
        public static PlayerBase Spawn(bool handle = false, string prefab = "soldier", float scale = 5, Vector3 at = default)
        {
            Physics2D.IgnoreLayerCollision(13, 13); // player bullets pass each other and the player
            Physics2D.IgnoreLayerCollision(13, 8);
            Panels(handle ? new[] { "UIMainPanel", "UIHandlePanel" } : new[] { "UIMainPanel" });
            if (!GameObject.Find("HUDText")) new GameObject("HUDText").AddComponent<bl_HUDText>();
            var pro = Object.Instantiate(Resources.Load<GameObject>("Prefab/" + prefab), at, Quaternion.identity).GetComponent<PlayerBase>();
            pro.transform.localScale = scale * Vector3.one;
            GameManager.LocalPlayerTransform = pro.transform;
            pro.onValueChanged = v => { };
            (pro.role_type, pro.Role_HPMax, pro.Role_ShieldMax, pro.Role_EnegyMax, pro.HP, pro.Role_Shield, pro.Role_Enegy) = (16777217, 7, 4, 200, 7, 4, 200);
            return pro;
        }

        public static PlayerControll Enter(PlayerBase hero, int room = 2)
        {
            GameManager.current_room = new Room { subroomID = room };
            Engine.RunFrames(1);
            return hero.GetComponent<PlayerControll>();
        }

        /// <summary>An enemy (or chest) of the tables in that room, among those fighting there if told.</summary>
        public static NPCBase Npc(int tid, Vector2 at, int room = 2, bool fights = false)
        {
            var npc = Manager.ConvertTidToPrefab(new Monster(tid, at), room).GetComponent<NPCBase>();
            if (fights) GameManager.current_room.fightDic.Add(npc.gameObject);
            return npc;
        }
    }

    /// <summary>Tests that build a scene in this process: after each, all but the GlobalControll goes.</summary>
    public class Scene : Shared, System.IDisposable
    {
        public void Dispose()
        {
            foreach (var root in Engine.Roots.ToList())
                if (root.GetComponent<GlobalControll>() == null) Object.DestroyImmediate(root);
            ObjectPool.GetInstance().Free();
            XSingleton<XUIManager>.Instance.Free();
            Manager.weapon_list.Clear();
            GameManager.LocalPlayerTransform = null;
            GameManager.current_room = null;
            GameManager.current_map = null;
            Engine.Output = System.Console.Out;
        }
    }

    /// <summary>Tests that use the engine in this process share its static state, so they run one at a time.</summary>
    [Xunit.CollectionDefinition("engine")]
    public class EngineCollection { }
}
