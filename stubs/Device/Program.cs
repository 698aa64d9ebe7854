// Stand-in for the phone (no device here): its screen is this console, read from standard input.
using System;
using System.IO;
using System.Linq;
using Ticketing.Mobile.Core.Settings;

namespace DeviceStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var storage = Array.IndexOf(args, "--storage") is var i && i >= 0 && i + 1 < args.Length ? args[i + 1]
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".ticketing-device", "secure-storage.json");
            // A build whose pinned team has the loyalty tab on, as talvatia has.
            if (args.Contains("--enable-loyalty"))
                AppSettings.PreAssignedTeam.EnableLoyalty = true;
            var phone = new Phone(storage, args.Contains("--rooted"));
            phone.Start();
            Console.WriteLine(phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                    break;
                if (line.Trim().Length == 0)
                    continue;
                Console.WriteLine($"> {line.Trim()}");
                Console.WriteLine(phone.Command(line));
            }
            return 0;
        }
    }
}
