// Stand-in for the game (RoR2) and its hooks (On.RoR2): only what the plug-in calls.
using System;

namespace RoR2
{
    public class GameEndingDef { }
    public class ConCommandArgs { }
    public enum CostTypeIndex { LunarCoin, Money }

    public class Run
    {
        public static Run instance;
        public ulong seed;
        public double runStopwatchValue;
        public RunReport.PlayerInfo[] players;

        public void PreStartClient() => On.RoR2.Run.PreStartClient?.Invoke(s => { }, this);

        /// <summary>
        /// Nothing here sets seed, so it stays 0 unless a hook assigns it; the game picks a seed
        /// when a run starts.
        /// </summary>
        public virtual void Start() => (On.RoR2.Run.Start ?? ((o, s) => o(s)))(s =>
        {
            instance = s;
            Console.WriteLine("Run starts, seed " + s.seed + ".");
        }, this);

        public virtual void OnClientGameOver(RunReport runReport) { }

        public void BeginGameOver(GameEndingDef gameEndingDef) => (On.RoR2.Run.BeginGameOver ?? ((o, s, e) => o(s, e)))((s, e) =>
        {
            s.OnClientGameOver(RunReport.Generate(s, e));
            CCRunEnd(new ConCommandArgs());
        }, this, gameEndingDef);

        public static void CCRunEnd(ConCommandArgs args)
        {
            if (instance != null) Console.WriteLine("Run ends.");
            instance = null;
        }
    }

    public class WeeklyRun : Run
    {
        public override void Start() => (On.RoR2.WeeklyRun.Start ?? ((o, s) => o(s)))(s => base.Start(), this);
        public override void OnClientGameOver(RunReport runReport) => On.RoR2.WeeklyRun.OnClientGameOver?.Invoke((s, r) => { }, this, runReport);
    }

    public class RunReport
    {
        public class PlayerInfo { public int bodyIndex; public string name; }
        public double runStopwatchValue;
        public ulong seed;
        PlayerInfo[] players;

        /// <summary>
        /// Ignores gameEndingDef, unlike the game, whose report records the ending.
        /// </summary>
        public static RunReport Generate(Run run, GameEndingDef gameEndingDef) =>
            new RunReport { runStopwatchValue = run.runStopwatchValue, seed = run.seed, players = run.players };
        public PlayerInfo GetPlayerInfo(int i) => players[i];
    }

    public static class BodyCatalog
    {
        public static string[] bodyNames;
        public static string GetBodyName(int bodyIndex) => bodyNames[bodyIndex];
    }

    public class PurchaseInteraction
    {
        public CostTypeIndex costType;
        public int cost;
        public void Awake() => (On.RoR2.PurchaseInteraction.Awake ?? ((o, s) => o(s)))(s => Console.WriteLine(s.costType + " cost: " + s.cost + "."), this);
    }

    public class ArenaMissionController
    {
        public void OnEnable() => (On.RoR2.ArenaMissionController.OnEnable ?? ((o, s) => o(s)))(s => Console.WriteLine("Arena starts."), this);
    }
}

namespace On.RoR2
{
    using R = global::RoR2;

    /// <summary>
    /// Hooks are plain delegate fields here, unlike the generated hook classes, where each is an
    /// event and every added hook wraps the one before.
    /// </summary>
    public static class Run
    {
        public delegate void orig_PreStartClient(R.Run self);
        public delegate void orig_Start(R.Run self);
        public delegate void orig_BeginGameOver(R.Run self, R.GameEndingDef gameEndingDef);
        public static Action<orig_PreStartClient, R.Run> PreStartClient;
        public static Action<orig_Start, R.Run> Start;
        public static Action<orig_BeginGameOver, R.Run, R.GameEndingDef> BeginGameOver;
    }

    public static class WeeklyRun
    {
        public delegate void orig_Start(R.WeeklyRun self);
        public delegate void orig_OnClientGameOver(R.WeeklyRun self, R.RunReport runReport);
        public static Action<orig_Start, R.WeeklyRun> Start;
        public static Action<orig_OnClientGameOver, R.WeeklyRun, R.RunReport> OnClientGameOver;
    }

    public static class PurchaseInteraction
    {
        public delegate void orig_Awake(R.PurchaseInteraction self);
        public static Action<orig_Awake, R.PurchaseInteraction> Awake;
    }

    public static class ArenaMissionController
    {
        public delegate void orig_OnEnable(R.ArenaMissionController self);
        public static Action<orig_OnEnable, R.ArenaMissionController> OnEnable;
    }
}
