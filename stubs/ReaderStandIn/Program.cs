// Stand-in for the UHF RFID reader device, which this machine lacks. It plays one reader on
// 127.0.0.1:<port> (the port is its argument) with the tags of Reader.cs; typing "t" and Enter
// presses or releases the reader's trigger button, Enter alone lists the tags.
using System;

namespace ReaderStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Reader reader = new Reader();
            int port = reader.Start(args.Length > 0 ? int.Parse(args[0]) : 1000);
            Console.WriteLine("Reader stand-in " + reader.Model + " " + reader.Serial + " on 127.0.0.1:" + port);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lock (reader.Sync)
                {
                    if (line.Trim() == "t")
                        reader.TriggerPressed = !reader.TriggerPressed;
                    Console.WriteLine("trigger " + (reader.TriggerPressed ? "pressed" : "released") + ", GPIO value 0x" +
                        reader.IOValue.ToString("X4") + " direction 0x" + reader.IODirection.ToString("X4"));
                    foreach (SimTag t in reader.Tags)
                        Console.WriteLine(BitConverter.ToString(t.Epc).Replace("-", "") + (t.Killed ? " killed" : "") +
                            " on " + string.Join(",", t.ReadPoints));
                }
            }
            // Without a console (started in the background) it serves until killed.
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
