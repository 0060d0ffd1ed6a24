using System.Linq;
using System.Net;
using System.Net.Sockets;
using SmartFoxClientAPI;
using SmartFoxServer;
using UnityEngine;
using Xunit;

// Jobs 1-3: the login screen, the sign-up screen and the admin table resets, against the server stand-in.
public class AccountTests
{
	public AccountTests() { Kit.ResetWorld(); }

	// The login screen as the first scene holds it: address and port typed, Connect clicked.
	private static void Connect(int port)
	{
		Kit.Obj("Login").AddComponent<DB_LoginGUI>();
		Host.Type("IP", "127.0.0.1");
		Host.Type("Port", port.ToString());
		Host.Frame();
		Host.ClickButton("Connect");
		Host.Frame();
	}

	private static int LogIn(Server server, string name)
	{
		Connect(server.Port);
		Assert.True(Kit.FramesUntil(() => Host.WasDrawn("Username:")));
		Host.Type("Username", name);
		Host.Type("Password", "pw");
		Host.Frame();
		Host.ClickButton("Login");
		Assert.True(Kit.FramesUntil(() => server.UserId(name) > 0));
		return server.UserId(name);
	}

	// Job 1: gvId sets the user and the switches; logOK then the room list loads Scene_00.
	[Fact]
	public void LogOkLoadsScene00AndGvIdSetsTheUser()
	{
		using Server server = Kit.StartServer();
		int id = LogIn(server, "bob");
		Assert.Equal("pw", server.WaitFor(r => r.Kind == "login").Data["pass"]);

		server.SendStr(id, "gvId%x%42%bob%B%111111");
		server.SendStr(id, "logOK");
		Assert.True(Kit.FramesUntil(() => Host.LoadedLevel == "Scene_00"));
		Assert.Equal(42, SmartFox.Connection.myUserId);
		Assert.Equal("bob", SmartFox.Connection.myUserName);
		Assert.Equal("B", StaticSwitches.avatarType);
		Assert.Equal("111111", StaticSwitches.levelCode);
		Assert.NotNull(server.WaitFor(r => r.Kind == "roomList"));
	}

	// Job 1, error paths: logKO (login sent with Enter) shows the error text and loads nothing;
	// Login again, logOK, and Scene_00 loads.
	[Fact]
	public void LogKoShowsTheLoginErrorAndLoginCanBeRetried()
	{
		using Server server = Kit.StartServer();
		Connect(server.Port);
		Assert.True(Kit.FramesUntil(() => Host.WasDrawn("Username:")));
		Host.Type("Username", "bob");
		Host.SendKeyEvent(KeyCode.Return);
		Host.Frame();
		Assert.True(Kit.FramesUntil(() => server.UserId("bob") > 0));

		server.SendStr(server.UserId("bob"), "logKO%x%why");
		Assert.True(Kit.FramesUntil(() => Host.WasDrawn("Error with the Login process")));
		Host.Frames(5);
		Assert.Equal("", Host.LoadedLevel);

		int first = server.UserId("bob");
		Host.Type("Password", "pw");
		Host.Frame();
		Host.ClickButton("Login");
		Assert.True(Kit.FramesUntil(() => server.UserId("bob") > first));
		server.SendStr(server.UserId("bob"), "logOK");
		Assert.True(Kit.FramesUntil(() => Host.LoadedLevel == "Scene_00"));
	}

	// Job 1: a port where nothing listens shows the client's connection error.
	[Fact]
	public void RefusedPortShowsTheConnectionError()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string error = null;
		SFSEvent.onConnection += (ok, e) => error = e;

		Connect(port);
		Assert.True(Kit.FramesUntil(() => error != null));
		Host.Frame();
		Assert.NotEqual("", error);
		Assert.True(Host.WasDrawn(error));
		Assert.True(Host.WasDrawn("Waiting for connection"));
	}

	// Job 1: Register logs in as empty/empty; nwUs then the room list loads character_select.
	[Fact]
	public void RegisterLogsInAsEmptyAndNwUsLoadsCharacterSelect()
	{
		using Server server = Kit.StartServer();
		Connect(server.Port);
		Assert.True(Kit.FramesUntil(() => Host.WasDrawn("Register")));
		Host.ClickButton("Register");
		Assert.True(Kit.FramesUntil(() => server.UserId("empty") > 0));
		Assert.Equal("empty", server.WaitFor(r => r.Kind == "login").Data["pass"]);

		server.SendStr(server.UserId("empty"), "nwUs");
		Assert.True(Kit.FramesUntil(() => Host.LoadedLevel == "character_select"));
	}

	// The sign-up screen of the character_select scene, over the "empty" login.
	private static int RegisterScreen(Server server)
	{
		Kit.LoggedIn(server, "empty");
		Kit.Obj("Register").AddComponent<DB_Register>();
		Host.Frame();
		Assert.NotNull(server.WaitFor(r => r.Kind == "join" && r.Text == "Earth"));
		return server.UserId("empty");
	}

	private static void Fill(string name)
	{
		Host.Type("New Username", name);
		Host.Type("New Password", "secret");
		Host.ClickButton("Female");
		Host.ClickButton("Tribe");
		Host.Frame();
		Host.ClickButton("Register");
		Host.Frame();
	}

	// Job 2: the fields and buttons send LSY nwLg; GdUsr logs out and loads login.
	[Fact]
	public void RegisterSendsNwLgAndGdUsrReturnsToLogin()
	{
		using Server server = Kit.StartServer();
		int id = RegisterScreen(server);
		Fill("carol");

		Request r = server.WaitForXt("LSY", "nwLg");
		Assert.Equal("json", r.Type);
		Assert.Equal("carol", r.Data["username"]);
		Assert.Equal("secret", r.Data["password"]);
		Assert.Equal("D", r.Data["av"]);
		Assert.Equal("F", r.Data["avG"]);
		Assert.Equal("", r.Data["leCo"]);

		server.SendStr(id, "GdUsr");
		Assert.True(Kit.FramesUntil(() => Host.LoadedLevel == "login"));
		Assert.NotNull(server.WaitFor(q => q.Kind == "logout"));
	}

	// Job 2, refusals: empty fields send nothing; WrgUsr shows "already exists" and stays, and
	// Enter sends another name; Back logs out to login.
	[Fact]
	public void RegisterRefusesEmptyFieldsAndATakenName()
	{
		using Server server = Kit.StartServer();
		int id = RegisterScreen(server);
		Host.Type("New Username", "carol");
		Host.ClickButton("Register");
		Host.Frame();
		Host.Frame();
		Assert.True(Host.WasDrawn("Some fields are empty"));

		Fill("carol");
		Assert.Equal("D", server.WaitForXt("LSY", "nwLg").Data["av"]);
		server.SendStr(id, "WrgUsr");
		Assert.True(Kit.FramesUntil(() => Host.WasDrawn("This User Name already exists")));
		Host.Frames(60);
		Assert.Equal("", Host.LoadedLevel);

		Host.Type("New Username", "dave");
		Host.Frame();
		Host.SendKeyEvent(KeyCode.Return);
		Host.Frame();
		Assert.NotNull(server.WaitFor(q => q.Cmd == "nwLg" && (string)q.Data["username"] == "dave"));
		Host.Frames(2);
		Assert.Equal("", Host.LoadedLevel);
		Assert.DoesNotContain(server.Requests, q => q.Kind == "logout");

		Host.ClickButton("Back");
		Host.Frame();
		Assert.Equal("login", Host.LoadedLevel);
		Assert.NotNull(server.WaitFor(q => q.Kind == "logout"));
	}

	// Job 3: Right Alt + Insert + F1..F5 send MSY rzall/rzup/rzgsi/rzst/rzvp; a key without Right Alt sends nothing.
	[Fact]
	public void AdminKeysSendTheirTableResets()
	{
		using Server server = Kit.StartServer();
		Kit.LoggedIn(server, "admin");
		Kit.Obj("Management").AddComponent<DB_Management>();
		Host.PressKey(KeyCode.Insert);
		Host.TapKey(KeyCode.F2);
		Host.Frames(2);
		Host.PressKey(KeyCode.RightAlt);
		Host.Frame();
		foreach (KeyCode k in new[] { KeyCode.F1, KeyCode.F2, KeyCode.F3, KeyCode.F4, KeyCode.F5 })
		{
			Host.TapKey(k);
			Host.Frames(2);
		}

		Assert.NotNull(server.WaitForXt("MSY", "rzvp"));
		Assert.Equal(new[] { "rzall", "rzup", "rzgsi", "rzst", "rzvp" },
			server.Requests.Where(r => r.Kind == "xt").Select(r => r.Ext + r.Type == "MSYstr" ? r.Cmd : "?"));
	}
}
