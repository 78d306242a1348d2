// The start: dotnet run --project example -- [MODE] [LEVEL]
// MODE is the choice the missing main menu would make (Carrior, Free, Tutorial or MiniMap); LEVEL
// (Level1 .. Level15) is the route button clicked in the level picker.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        GameScene.Register();
        GlobalValues.GameMode = args.Length > 0 ? args[0] : "Carrior";
        SceneManager.LoadScene(1);
        Engine.Run(1f);
        var game = UnityEngine.Object.FindObjectOfType<GameManageR>();
        if (args.Length > 1)
        {
            typeof(GameManageR).GetMethod(args[1]).Invoke(game, null);
            Engine.Run(1f);
        }
        Console.WriteLine(Hud());
    }

    /// <summary>What the HUD shows: the texts GameUIManager writes, the bars, the open panels.</summary>
    public static string Hud()
    {
        var ui = UnityEngine.Object.FindObjectOfType<GameUIManager>();
        var game = ui.S_gameManger;
        var panels = new object[] { ui, game }.SelectMany(o => o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Where(f => f.FieldType == typeof(GameObject) && (f.Name.Contains("Panel") || f.Name.Contains("Menu") || f.Name.Contains("Screen")))
            .Where(f => ((GameObject)f.GetValue(o)).activeSelf).Select(f => f.Name)).Distinct();
        return "Mode " + GlobalValues.GameMode + ", scene " + SceneManager.GetActiveScene().name + "\n"
            + "Stops " + ui.U_CompletedStops.text + " of " + ui.U_TotalStops.text + "   XP " + ui.CurrentXp.text
            + "   Cash " + ui.C_currentCash.text + "   Total XP " + ui.TotalXp.text + "\n"
            + "Health " + ui.busHealth.fillAmount.ToString("0.00") + "   Fuel " + ui.GasBar.fillAmount.ToString("0.00")
            + "   Engine " + (ui.StartButton.color == Color.green ? "on" : "off") + "\n"
            + "Open: " + string.Join(", ", panels);
    }
}
