// Stand-in for the accounting web service, run as a program: serves on 127.0.0.1 until killed.
// Usage: Server [port] [userName email password phone]  (the optional account is ready to sign in)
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
				Console.WriteLine("GALRARIX_SERVICE_URL=" + service.BaseUrl);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
