// Stand-in for the software-update agent, the separate program that draws the update dialogs and
// updates the phone's firmware. It connects to the core's IPC pipe (SMARTSWITCH_FUS_PIPE, else
// SmartSwitchFUS; see README), reads each request (a 4-byte little-endian length, then UTF-8 JSON)
// and answers {"response_command": <the request's command>, "response": "success", ...} with the
// reply fields the answers file gives for that command: the JSON file on its command line, read
// again for every request, holding {"<command>": {<reply fields>}} (the answers a person would
// have clicked). A command it has no answer for gets only the two fields. Each request is written
// to standard output on one line. It ends when the core closes the pipe.
using System.IO.Pipes;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

var pipeName = Environment.GetEnvironmentVariable("SMARTSWITCH_FUS_PIPE") ?? "SmartSwitchFUS";
var answersFile = args.Length > 0 ? args[0] : null;

using var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut);
pipe.Connect();

while (true)
{
    var length = new byte[4];
    if (pipe.ReadAtLeast(length, 4, throwOnEndOfStream: false) < 4)
        break;
    var body = new byte[BitConverter.ToInt32(length)];
    pipe.ReadExactly(body);
    var request = JObject.Parse(Encoding.UTF8.GetString(body));
    Console.WriteLine(request.ToString(Formatting.None));

    var command = request["command"]?.ToString() ?? "";
    var reply = new JObject { ["response_command"] = command, ["response"] = "success" };
    if (answersFile != null && File.Exists(answersFile) && JObject.Parse(File.ReadAllText(answersFile))[command] is JObject answer)
        reply.Merge(answer);

    var bytes = Encoding.UTF8.GetBytes(reply.ToString());
    pipe.Write(BitConverter.GetBytes(bytes.Length));
    pipe.Write(bytes);
    pipe.Flush();
}
