/*
 * Splits each line on spaces; the first word picks an event (run start, key change, purchase,
 * arena start, run end), then plugin.Update runs once as one frame, and a line with an unknown
 * first word only gives that frame.
 */
#:project ../src
// The host: loads the plug-in, then plays game events from standard input, a frame a line.
using RoR2;
using UnityEngine;

var plugin = new SpeedrunTimeDisplay.SpeedrunTimeDisplay();
plugin.Awake();
string? line;
while ((line = Console.ReadLine()) != null)
{
    string[] word = line.Split(' ');
    switch (word[0])
    {
        case "run":
        case "weekly":
            Run run = word[0] == "run" ? new Run() : new WeeklyRun();
            run.PreStartClient();
            run.Start();
            break;
        case "hold": Input.held.Add(Enum.Parse<KeyCode>(word[1])); break;
        case "release": Input.held.Remove(Enum.Parse<KeyCode>(word[1])); break;
        case "buy": new PurchaseInteraction { costType = Enum.Parse<CostTypeIndex>(word[1]), cost = int.Parse(word[2]) }.Awake(); break;
        case "arena": new ArenaMissionController().OnEnable(); break;
        case "end":
            // An end line gives seconds, body name and player name, as in end 125.5 CommandoBody
            // Player; it needs a run started on an earlier line.
            BodyCatalog.bodyNames = [word[2]];
            Run.instance.runStopwatchValue = double.Parse(word[1]);
            Run.instance.players = [new() { name = word[3] }];
            Run.instance.BeginGameOver(new GameEndingDef());
            break;
    }
    plugin.Update();
}
