// Stands in for Android running the app on a phone: starts it (Phone.Start) and reads the user's commands from
// standard input, one a line, printing the screen after each:
//   tap TEXT | type FIELD TEXT | back | gps LAT LON [ACCURACY] | push TEXT | home | open | picture [FILE] | wait SECONDS | quit
// (picture: the photo the camera takes or the gallery hands back)
// WFAD_API_URL names the server (default http://127.0.0.1:5080/api/); --keep-data keeps the app's data of the last run.
using System;
using System.IO;
using System.Linq;

namespace AndroidHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var phone = new Phone(Path.Combine(AppContext.BaseDirectory, "phone"));
            phone.Start(keepData: args.Contains("--keep-data"));
            Console.WriteLine(phone.Screen());
            for (string line; (line = Console.ReadLine()) != null;)
            {
                try
                {
                    if (!phone.Run(line))
                        return;
                }
                catch (Exception e) when (e is InvalidOperationException || e is FormatException)
                {
                    Console.WriteLine("! " + e.Message);
                }
                Console.WriteLine(phone.Screen());
            }
        }
    }
}
