using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

// Runs the game as the example joins it, in its own process, against the server stand-in on a
// loopback port: typed commands in, what the console printed out.
public class Game : IDisposable {
	public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
	public readonly string Data = Temp();
	public readonly string Folder = Temp();
	public readonly AmsServer Server;
	readonly int port = FreePort();

	// conf: bind lines that override the server's conf (a later line wins).
	public Game(int coins = 20, string conf = "", bool images = true){
		File.WriteAllText(Path.Combine(Folder, "conf.txt"), File.ReadAllText(Path.Combine(Bin, "conf.txt")) + conf);
		Directory.CreateDirectory(Path.Combine(Folder, "Image"));
		if(images) File.Copy(Path.Combine(Bin, "Image", "common900.png"), Path.Combine(Folder, "Image", "common900.png"));
		Server = new AmsServer(port, coins, Folder);
		Server.Start();
	}

	public string Proxy { get { return "http://127.0.0.1:" + port + "/"; } }

	public string Prefs { get { return File.ReadAllText(Path.Combine(Data, "PlayerPrefs.txt")); } }

	// Each line is a console command, or "!stop" (stop the server) or "!coins N" (the player's
	// coins on the server), done once the commands before them have run.
	public string Run(params string[] commands){
		ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "example.exe") + "\"");
		info.UseShellExecute = false;
		info.RedirectStandardInput = info.RedirectStandardOutput = true;
		info.StandardOutputEncoding = Encoding.UTF8;
		info.EnvironmentVariables["PERSISTENT_DATA_PATH"] = Data;
		info.EnvironmentVariables["http_proxy"] = Proxy;
		info.EnvironmentVariables["LANG"] = "C.UTF-8";
		StringBuilder output = new StringBuilder();
		using(Process p = Process.Start(info)){
			p.OutputDataReceived += delegate(object s, DataReceivedEventArgs e){ lock(output) output.AppendLine(e.Data); };
			p.BeginOutputReadLine();
			foreach(string c in commands){
				if(!c.StartsWith("!")){
					Send(p, c);
					continue;
				}
				Send(p, "sync");
				for(int i = 0; i < 600 && !output.ToString().Contains("> sync"); i++) Thread.Sleep(50);
				if(c == "!stop") Server.Stop();
				else lock(Server.coins) Server.coins[SystemInfo.deviceUniqueIdentifier] = int.Parse(c.Substring(7));
			}
			Send(p, "quit");
			if(!p.WaitForExit(60000)) p.Kill();
			p.WaitForExit();
		}
		return output.ToString();
	}

	// What the console printed for the n-th (from 0) command that starts with `command`, up to the next command.
	public static string After(string output, string command, int n = 0){
		int i = -1;
		for(int k = 0; k <= n; k++) i = output.IndexOf("> " + command, i + 1);
		int end = output.IndexOf("\n> ", i + 1);
		return end < 0 ? output.Substring(i) : output.Substring(i, end - i);
	}

	static void Send(Process p, string line){
		try{
			p.StandardInput.WriteLine(line);
			p.StandardInput.Flush();
		}catch(IOException){
		}
	}

	static string Temp(){
		string d = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(d);
		return d;
	}

	static int FreePort(){
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	public void Dispose(){
		Server.Stop();
		Directory.Delete(Data, true);
		Directory.Delete(Folder, true);
	}
}
