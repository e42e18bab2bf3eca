// Stand-in for the accounting web service, run as a program: serves on 127.0.0.1 until killed.
// Usage: Server [port] [userName email password phone [picture files]]  (the optional account is ready
// to sign in; each picture file is served at pictures/<file name>)
using System;
using System.Threading;

namespace Server
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			using (var service = new ServiceStandIn())
			{
				service.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
				if (args.Length >= 5)
					service.AddAccount(args[1], args[2], args[3], args[4]);
				for (int i = 5; i < args.Length; i++)
					Console.WriteLine("Picture " + service.AddPicture(System.IO.Path.GetFileName(args[i]), System.IO.File.ReadAllBytes(args[i])));
				Console.WriteLine("GALRARIX_SERVICE_URL=" + service.BaseUrl);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
