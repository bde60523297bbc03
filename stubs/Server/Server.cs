// Stand-in for the game's AMS server and its asset server: one HTTP program on this machine.
// Routes by path whatever the host: time, the conf download, the coins of each uid both ways,
// and /Image/commonN.png from the Image folder. Usage: Server PORT [COINS]; conf.txt
// and Image/ lie in the program's folder (tests may name another).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

public class AmsServer {

	public bool FailSync;	//true: the coin routes answer an error
	public string SyncText;	//not null: server_to_local answers this text instead of the coins

	private readonly HttpListener listener = new HttpListener();
	public readonly Dictionary<string, int> coins = new Dictionary<string, int>();
	private readonly int startCoins;
	private readonly string dir;

	public AmsServer(int port, int startCoins, string dir = null){
		this.startCoins = startCoins;
		this.dir = dir ?? AppDomain.CurrentDomain.BaseDirectory;
		listener.Prefixes.Add("http://*:" + port + "/");
	}

	public static void Main(string[] args){
		AmsServer server = new AmsServer(int.Parse(args[0]), args.Length > 1 ? int.Parse(args[1]) : 20);
		server.Start();
		Console.WriteLine("AMS stand-in on port " + args[0]);
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
	}

	public void Start(){
		listener.Start();
		listener.BeginGetContext(OnRequest, null);
	}

	public void Stop(){
		listener.Close();
	}

	private void OnRequest(IAsyncResult ar){
		HttpListenerContext ctx;
		try{
			ctx = listener.EndGetContext(ar);
			listener.BeginGetContext(OnRequest, null);
		}catch(Exception){
			return;	//stopped
		}
		using(HttpListenerResponse res = ctx.Response){
			byte[] body = Answer(ctx.Request, res);
			if(body == null){
				res.StatusCode = 404;
				body = Encoding.UTF8.GetBytes("not found");
			}
			res.OutputStream.Write(body, 0, body.Length);
		}
	}

	private byte[] Answer(HttpListenerRequest req, HttpListenerResponse res){
		string path = req.Url.AbsolutePath;
		NameValueCollection form = Form(req);
		switch(path.Substring(path.LastIndexOf('/') + 1)){
		case "time":
			return Text(DateTimeOffset.UtcNow.ToUnixTimeSeconds() + "");
		case "download":
			return File.ReadAllBytes(Path.Combine(dir, "conf.txt"));
		case "server_to_local":
			if(FailSync) return Error(res);
			if(SyncText != null) return Text(SyncText);
			lock(coins) return Text(Coins(form["uid"]) + "");
		case "local_to_server":
			if(FailSync) return Error(res);
			lock(coins) coins[form["uid"]] = int.Parse(form["chip"]);
			return Text("OK");
		}
		string image = Path.Combine(dir, "Image", Path.GetFileName(path));
		return path.StartsWith("/Image/") && File.Exists(image) ? File.ReadAllBytes(image) : null;
	}

	private static byte[] Error(HttpListenerResponse res){
		res.StatusCode = 500;
		return Text("error");
	}

	private int Coins(string uid){
		int n;
		return coins.TryGetValue(uid, out n) ? n : startCoins;
	}

	private static NameValueCollection Form(HttpListenerRequest req){
		using(StreamReader r = new StreamReader(req.InputStream)) return HttpUtility.ParseQueryString(r.ReadToEnd());
	}

	private static byte[] Text(string s){
		return Encoding.UTF8.GetBytes(s);
	}
}
