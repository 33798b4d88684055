// Starts the game as Unity would: `dotnet run --project example [scene] [seconds]` loads the scene named
// (a name or build index; default 0, the splash) and runs frames for that many seconds of real time,
// printing each scene it loads, what the game logs, and what the level reaches.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Register();
        Engine.sceneLoaded = name => Console.WriteLine("[host] scene " + name + " loaded");
        string scene = args.Length > 0 ? args[0] : "0";
        float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 4;
        int index;
        if (int.TryParse(scene, out index))
            Application.LoadLevel(index);
        else
            Application.LoadLevel(scene);
        bool placed = false, failed = false, won = false;
        List<Image> logos = new List<Image>();
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Engine.Step(0.02f);
            foreach (Image logo in UnityEngine.Object.FindObjectsOfType<Image>())
            {
                if (logo.sprite != null && logo.color.a >= 1 && !logos.Contains(logo))
                {
                    logos.Add(logo);
                    Console.WriteLine("[host] logo " + logo.sprite.name + " shown");
                }
            }
            CarParkGameRule rule = UnityEngine.Object.FindObjectOfType<CarParkGameRule>();
            if (rule == null)
                continue;
            if (!placed && rule.currentVehicleType != null && rule.currentVehicleType.canControl)
            {
                placed = true;
                Console.WriteLine("[host] level " + rule.level + ": " + rule.currentVehicleType.name + " placed at " + rule.currentVehicleType.transform.position + " and given control; time " + rule.time.ToString("F1"));
            }
            if (!failed && rule.uiCtrl.fail.activeSelf)
            {
                failed = true;
                Console.WriteLine("[host] fail screen open: " + rule.uiCtrl.infoText2.text);
            }
            if (!won && rule.uiCtrl.win.activeSelf)
            {
                won = true;
                Console.WriteLine("[host] win screen open: money " + global::Main.Sington().GetUserData().money);
            }
        }
        Console.WriteLine("[host] ran " + seconds + " s; scene " + Application.loadedLevelName);
    }
}
