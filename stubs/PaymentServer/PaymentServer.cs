// Stand-in for the web payment server the game's GooglePaymentManager talks to: a small HTTP server
// answering prepayment (a new transaction and its payment page address) and search (the state of a
// transaction). Billing is not rebuilt: every order stays unpaid ("waitpay"). The game names fixed
// hosts, so the server also takes request lines that carry the full address, as a proxy receives them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

/// <summary>
/// Listens on a loopback TCP port and serves each accepted connection on its own task: it reads the
/// request line, the headers and a body of Content-Length characters, routes POST prepayment and
/// GET search by path suffix, and writes one JSON reply of code, msg and content before closing.
/// Prepayment requires each OrderFields entry to be present and non-empty, then stores the order
/// under a new transaction id in Orders, which search reads.
/// </summary>
public class PaymentServer
{
	static readonly string[] OrderFields = { "partner_code", "product_name", "order_id", "user_email", "currency_code", "settle_amount", "gameId", "dgUdid" };

	public class Order
	{
		public string TransactionId, OrderId, Status = "waitpay";
		public Dictionary<string, string> Fields;
	}

	readonly TcpListener listener;
	/// <summary>The orders by transaction id.</summary>
	public readonly ConcurrentDictionary<string, Order> Orders = new ConcurrentDictionary<string, Order>();

	public static int Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		Start(port);
		Console.WriteLine("Payment server stand-in on http://127.0.0.1:" + port + " (point http_proxy here)");
		Task.Delay(-1).Wait();
		return 0;
	}

	PaymentServer(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
	}

	public static PaymentServer Start(int port)
	{
		PaymentServer server = new PaymentServer(port);
		server.listener.Start();
		Task.Run(server.AcceptLoop);
		return server;
	}

	public void Stop() { listener.Stop(); }

	async Task AcceptLoop()
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => Serve(client));
		}
	}

	void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.UTF8);
			string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
			int length = 0;
			string line;
			while (!string.IsNullOrEmpty(line = reader.ReadLine()))
				if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
			char[] body = new char[length];
			for (int read = 0; read < length;) read += reader.Read(body, read, length - read);

			string status = "200 OK", answer;
			if (requestLine.Length < 2) { status = "400 Bad Request"; answer = Reply("400", "bad request", null); }
			else
			{
				string target = requestLine[1];
				Uri uri = target.StartsWith("http") ? new Uri(target) : new Uri("http://localhost" + target);
				answer = Handle(requestLine[0], uri, new string(body), out bool found);
				if (!found) status = "404 Not Found";
			}
			Console.WriteLine(string.Join(" ", requestLine.Take(2)) + " -> " + answer);
			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/json\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head);
			stream.Write(bytes);
		}
	}

	string Handle(string method, Uri uri, string body, out bool found)
	{
		found = true;
		if (method == "POST" && uri.AbsolutePath.EndsWith("/app/v1/pay/prepayment"))
		{
			Dictionary<string, string> form = Parse(body);
			string missing = OrderFields.FirstOrDefault(f => !form.ContainsKey(f) || form[f] == "");
			if (missing != null) return Reply("1001", "missing field " + missing, null);
			Order order = new Order { TransactionId = "T" + Guid.NewGuid().ToString("N").Substring(0, 16), OrderId = form["order_id"], Fields = form };
			Orders[order.TransactionId] = order;
			return Reply("0", "ok", new Dictionary<string, string>
			{
				{ "transactionId", order.TransactionId },
				{ "paymentUrl", "http://" + uri.Authority + "/app/v1/pay/checkout/" + order.TransactionId },
			});
		}
		if (method == "GET" && uri.AbsolutePath.EndsWith("/app/v1/pay/search"))
		{
			Parse(uri.Query.TrimStart('?')).TryGetValue("transaction_id", out string id);
			if (id == null || !Orders.TryGetValue(id, out Order order)) return Reply("1002", "unknown transaction", null);
			return Reply("0", "ok", new Dictionary<string, string> { { "payStatus", order.Status }, { "transactionId", order.TransactionId }, { "orderId", order.OrderId } });
		}
		found = false;
		return Reply("404", "not found", null);
	}

	static Dictionary<string, string> Parse(string form)
	{
		return form.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
			.ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
	}

	static string Reply(string code, string msg, Dictionary<string, string> content)
	{
		return JsonSerializer.Serialize(new Dictionary<string, object> { { "code", code }, { "msg", msg }, { "content", content } });
	}
}
