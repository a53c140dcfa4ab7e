// Stands in for the online configuration server that OnlineConfig asks: serves one JSON file
// ({"a":..,"f":..}) to every GET on a loopback prefix. For the example and the tests.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Plugins {
	public static class ConfigServer {
		static HttpListener listener;

		public static void Start (string prefix = "http://127.0.0.1:8765/", string file = null) {
			string path = file ?? Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "onlineconfig.json");
			HttpListener l = listener = new HttpListener ();
			l.Prefixes.Add (prefix);
			l.Start ();
			new Thread (() => {
				while (true) {
					HttpListenerContext c;
					try { c = l.GetContext (); } catch (Exception) { return; }
					byte[] body = File.ReadAllBytes (path);
					c.Response.ContentLength64 = body.Length;
					c.Response.OutputStream.Write (body, 0, body.Length);
					c.Response.Close ();
				}
			}) { IsBackground = true }.Start ();
		}

		public static void Stop () {
			listener.Close ();
		}
	}
}
