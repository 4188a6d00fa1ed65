// The host example, standing in for the Xamarin platform: a console in place of the phone's screen.
// Started by `dotnet run --project examples/q900Host`; it reads one command a line (see Host.Help).
using System;
using System.IO;
using q900Host;

var screen = Console.Out;
// The app's own Console lines go to the device log, as on a phone.
string log = Path.Combine(Path.GetTempPath(), "q900Host.log");
Console.SetOut(TextWriter.Synchronized(new StreamWriter(new FileStream(log, FileMode.Create, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true }));
screen.WriteLine("q900 on a 360 x 640 screen; device log: " + log);
screen.WriteLine(Host.Help);
var host = new Host();
screen.Write(host.Start());
while (!host.Quit)
{
    if (!Console.IsInputRedirected)
    {
        screen.Write("> ");
    }
    string line = Console.ReadLine();
    if (line == null)
    {
        break;
    }
    if (Console.IsInputRedirected)
    {
        screen.WriteLine("> " + line);
    }
    screen.Write(host.Run(line));
}
