// Stand-in for the game's online score server: HTTP on localhost; a form post with player and score adds an
// entry, a get answers the ten highest, highest first, one "player: score" a line. Scores live in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace ScoreServer {
	public static class Program {
		public static void Main(string[] args) {
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			List<(string player, int score)> scores = new List<(string, int)>();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://localhost:" + port + "/");
			listener.Start();
			Console.WriteLine("score server on port " + port);
			while (true) {
				HttpListenerContext context = listener.GetContext();
				string answer = "";
				if (context.Request.HttpMethod == "POST") {
					string body = new StreamReader(context.Request.InputStream).ReadToEnd();
					NameValueCollection form = HttpUtility.ParseQueryString(body);
					int score;
					if (form["player"] != null && int.TryParse(form["score"], out score)) {
						scores.Add((form["player"], score));
					} else {
						context.Response.StatusCode = 400;
					}
				} else {
					answer = string.Join("\n", scores.OrderByDescending(s => s.score).Take(10).Select(s => s.player + ": " + s.score));
				}
				byte[] bytes = Encoding.UTF8.GetBytes(answer);
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}
	}
}
