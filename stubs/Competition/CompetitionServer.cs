// Stand-in for the game's competition server (competition.example): it answers
// /competition.json with the content of the file it is given, on this machine. The game reaches it
// as an HTTP proxy: HTTP_PROXY=http://localhost:<port>.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class CompetitionServer : IDisposable
{
	private readonly TcpListener _listener;
	private readonly string _answerFile;

	public CompetitionServer(string answerFile, int port = 0)
	{
		_answerFile = answerFile;
		_listener = new TcpListener(IPAddress.Loopback, port);
		_listener.Start();
		Task.Run(Serve);
	}

	public int Port
	{
		get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
	}

	private async Task Serve()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = await _listener.AcceptTcpClientAsync();
			}
			catch (Exception)
			{
				return;
			}
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
				while (!string.IsNullOrEmpty(reader.ReadLine()))
				{
				}
				bool found = request.Length > 1 && request[1].EndsWith("/competition.json");
				byte[] body = Encoding.UTF8.GetBytes(found ? File.ReadAllText(_answerFile) : "not found");
				string head = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
				await stream.WriteAsync(Encoding.ASCII.GetBytes(head));
				await stream.WriteAsync(body);
			}
		}
	}

	public void Dispose()
	{
		_listener.Stop();
	}
}
