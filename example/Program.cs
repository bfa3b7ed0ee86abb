using System;

// Starts the game at scene "Load" and reads one command a line until `quit` or the end of input.
// `dotnet run --project example -- offline` starts it with the device not reachable.
Host.Boot(Array.IndexOf(args, "offline") < 0);
for (string line; (line = Console.ReadLine()) != null && Host.Execute(line);)
{
}
