/*
 * Hooks Risk of Rain 2 run events to optionally force a configured seed, alter weekly-run (trial)
 * behaviour and post run results to chat. The static isTrial flag ties the hooks together:
 * Run.Start clears it, WeeklyRun.Start sets it, and a weekly game over clears it again. While it
 * is set, lunar coin costs are zeroed, and either the arena activating or pressing Minus ends the
 * run. On any game over, a run report is generated and its time, first player and seed are sent to
 * chat before the original game-over logic runs.
 */
using BepInEx;
using BepInEx.Configuration;
using R2API.Utils;
using RoR2;
using System;
using UnityEngine;

namespace SpeedrunTimeDisplay
{
    [BepInDependency("com.bepis.r2api", BepInDependency.DependencyFlags.HardDependency)]
    [BepInPlugin(PluginGUID, PluginName, PluginVersion)]

    public class SpeedrunTimeDisplay : BaseUnityPlugin
    {
        public const string PluginGUID = "velvotia." + PluginName;
        public const string PluginAuthor = "velvotia";
        public const string PluginName = "SpeedTimeShower";
        public const string PluginVersion = "1.0.0.0";
        /// <summary>
        /// Copied once in Awake, so a config change made later only takes effect after a restart.
        /// </summary>
        static bool autoseed;
        public static ConfigEntry<bool> AutoSeed { get; set; }
        public static ConfigEntry<ulong> SeedVal { get; set; }
        static bool isTrial;

        public void Awake()
        {
            Log.Init(Logger);
            Log.LogInfo("Awake done.");
            // With autoseed active, this value, default 0, becomes the run seed.
            SeedVal = Config.Bind("Seed", "Seed Value", (ulong) 0, "The seed to autoset the runs to");
            AutoSeed = Config.Bind("Seed", "Autoseed", false, "Whether or not to autoseed the runs. Hold Backspace when starting a run to override");
            autoseed = AutoSeed.Value;
            On.RoR2.Run.PreStartClient += SetSeedtoConfig;
            On.RoR2.Run.BeginGameOver += OverTheGame;
            On.RoR2.PurchaseInteraction.Awake += PurchaseInteraction_Awake;
            On.RoR2.WeeklyRun.Start += WeeklyRun_Start;
            On.RoR2.WeeklyRun.OnClientGameOver += WeeklyRun_OnClientGameOver;
            On.RoR2.Run.Start += Run_Start;
            On.RoR2.ArenaMissionController.OnEnable += ArenaMissionController_OnEnable;
        }

        /// <summary>
        /// During a trial, orig is skipped and the run ends as soon as the arena controller
        /// enables.
        /// </summary>
        private void ArenaMissionController_OnEnable(On.RoR2.ArenaMissionController.orig_OnEnable orig, ArenaMissionController self)
        {
            if (isTrial)
            {
                Run.CCRunEnd(new ConCommandArgs());
            }
            else orig(self);
        }

        private void PurchaseInteraction_Awake(On.RoR2.PurchaseInteraction.orig_Awake orig, PurchaseInteraction self)
        {
            // Only lunar coin costs are zeroed, and this happens before orig Awake runs.
            if(isTrial && self.costType == CostTypeIndex.LunarCoin)
            {
                self.cost = 0;
            }
            orig(self);
        }

        private void Run_Start(On.RoR2.Run.orig_Start orig, Run self)
        {
            // Resets the flag so trial state from an earlier weekly run does not carry into a
            // normal run.
            isTrial = false;
            orig(self);
        }

        private void WeeklyRun_OnClientGameOver(On.RoR2.WeeklyRun.orig_OnClientGameOver orig, WeeklyRun self, RunReport runReport)
        {
            isTrial = false;
            orig(self, runReport);
        }

        private void WeeklyRun_Start(On.RoR2.WeeklyRun.orig_Start orig, WeeklyRun self)
        {
            orig(self);
            // Set after orig returns, so any clearing done inside orig does not persist.
            isTrial = true;
        }

        private void SetSeedtoConfig(On.RoR2.Run.orig_PreStartClient orig, Run self)
        {
            bool useAutoseed = autoseed;
            // Backspace inverts the config: with autoseed false and Backspace held, the config
            // seed is used; with autoseed true and Backspace held, the game's own seed is kept.
            if (Input.GetKey(KeyCode.Backspace))
            {
                useAutoseed = !autoseed;
            }
            if (useAutoseed)
            {
                // Written before orig so the starting run uses it.
                self.seed = SeedVal.Value;
                ChatMessage.SendColored("Autoseed: ON", "#FF99FF");
            }
            orig(self);
        }

        public void Update()
        {
            // GetKeyDown is true only on the frame of the press, so one press ends the run once.
            if(isTrial && Input.GetKeyDown(KeyCode.Minus))
            {
                Run.CCRunEnd(new ConCommandArgs());
            }
        }

        private void OverTheGame(On.RoR2.Run.orig_BeginGameOver orig, Run self, GameEndingDef gameEndingDef)
        {
            //Game Ends
            RunReport info = RunReport.Generate(self, gameEndingDef);
            //Calculations
            double Time = Math.Truncate(info.runStopwatchValue * 1000) / 1000;
            string timeText = Time.ToString();
            // Example: 125.4567 truncates to 125.456, giving minutes 2 and seconds 5.456, shown as
            // "2:5.456" without zero padding. Exactly 60 stays "60".
            if(Time > 60)
            {
                int minutes = (int)(Time / 60);
                Time = Math.Round(Time % 60, 3);
                timeText = minutes.ToString() + ":" + Time.ToString();
            }
            //chat Output section
            string Output = "Total time: " + timeText;
            ChatMessage.SendColored(Output , "#FF99FF");
            // Only player index 0 is reported.
            Output = "Character: " + BodyCatalog.GetBodyName(info.GetPlayerInfo(0).bodyIndex);
            ChatMessage.SendColored(Output, "#FF99FF");
            Output = "Player: " + info.GetPlayerInfo(0).name;
            ChatMessage.SendColored(Output, "#FF99FF");
            Output = "Seed: " + info.seed.ToString();
            ChatMessage.SendColored(Output, "#FF99FF");
            orig(self, gameEndingDef);
        }
    }
}
