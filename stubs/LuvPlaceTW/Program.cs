// Stand-in for the game LuvPlaceTW.exe: writes the arguments that it was started with to
// LuvPlaceTW.log beside it, and exits.
using System;
using System.IO;

class Program
{
    static void Main(string[] args)
    {
        var log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LuvPlaceTW.log");
        File.WriteAllText(log, string.Join(" ", args) + Environment.NewLine);
    }
}
