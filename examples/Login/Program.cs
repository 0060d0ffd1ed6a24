// Does the engine's part for the login screen: puts DB_LoginGUI on an object, types the address,
// port, user name and password given on the command line, clicks Connect and Login, and prints
// each message the screen shows and the level that loads.
// Usage: dotnet run --project examples/Login -- <ip> <port> <username> <password> [seconds]
using System;
using System.Collections.Generic;
using UnityEngine;

static class LoginExample
{
	static int Main(string[] args)
	{
		if (args.Length < 4)
		{
			Console.WriteLine("usage: Login <ip> <port> <username> <password> [seconds]");
			return 2;
		}
		float seconds = args.Length > 4 ? float.Parse(args[4], System.Globalization.CultureInfo.InvariantCulture) : 60;

		Host.Reset();
		new GameObject("Login").AddComponent<DB_LoginGUI>();
		Host.Frame();
		Host.Type("IP:", args[0]);
		Host.Type("Port:", args[1]);
		Host.Frame();
		Host.ClickButton("Connect");
		Host.Frame();

		bool loginSent = false;
		HashSet<string> shown = new HashSet<string>();
		for (float start = Time.time; Time.time - start < seconds && Host.LoadedLevel != "Scene_00"; )
		{
			Host.Frame();
			foreach (GuiControl control in Host.Drawn)
			{
				if (control.Kind == "Label" && control.Text.Trim().Length > 0 && shown.Add(control.Text))
					Console.WriteLine("screen: " + control.Text);
			}
			if (!loginSent && Host.WasDrawn("Username:"))
			{
				Host.Type("Username:", args[2]);
				Host.Type("Password:", args[3]);
				Host.Frame();
				Host.ClickButton("Login");
				loginSent = true;
			}
			if (Host.LoadedLevel.Length > 0)
				break;
			System.Threading.Thread.Sleep(20);
		}
		Console.WriteLine("level loaded: " + (Host.LoadedLevel.Length > 0 ? Host.LoadedLevel : "(none)"));
		return Host.LoadedLevel == "Scene_00" ? 0 : 1;
	}
}
