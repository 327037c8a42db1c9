// Stand-in for the game's servers (the ad-config server and the score, country and flag server), which
// are not on this machine. One small app on loopback answers every host on the paths and parameters
// that the game sends; the game reaches it through http_proxy. Settings: AdConfig (the ad config text,
// "1" when none is given) and Country (the caller's country, "Other" when none is given). Scores live
// as long as the app runs.
using System.IO.Compression;
using System.Text;

public static class ServerApp
{
	public static WebApplication Create(string[] args)
	{
		var builder = WebApplication.CreateBuilder(args);
		var boards = new Dictionary<string, List<(string name, string country, int score)>>();
		builder.Services.AddSingleton(boards);
		var app = builder.Build();

		app.MapGet("/adsserver/common/get_app_config.aspx", (IConfiguration config) => config["AdConfig"] ?? "1");

		app.MapGet("/score/TopTenScore.aspx", (HttpRequest request, IConfiguration config) =>
		{
			var q = request.Query;
			if (q["ScoreModule"] == "1") return config["Country"] ?? "Other";
			lock (boards)
			{
				if (!boards.TryGetValue(q["Gamecode"].ToString(), out var board)) boards[q["Gamecode"].ToString()] = board = new();
				string Line((string name, string country, int score) e) => e.name + "#" + e.country + "#" + e.score;
				if (!q.ContainsKey("Score"))
				{
					int.TryParse(q["ecount"], out var count);
					return string.Concat(board.Take(count).Select(e => Line(e) + "<br/>"));
				}
				var entry = (q["Name"].ToString(), q["Country"].ToString(), int.Parse(q["Score"]));
				// Best first; an equal score ranks below the earlier one.
				var rank = board.Count(e => e.score >= entry.Item3) + 1;
				board.Insert(rank - 1, entry);
				return rank <= 10 ? Line(entry) + "#" + rank + "<br/>" : Line(board[0]) + "#0<br/>";
			}
		});

		app.MapGet("/CountryFlag/Getflag.aspx", (HttpRequest request) =>
			"http://" + request.Host + "/CountryFlag/" + Uri.EscapeDataString(request.Query["country"].ToString()) + ".png");

		app.MapGet("/CountryFlag/{country}.png", (string country) => Results.Bytes(Flag(country), "image/png"));
		return app;
	}

	/// <summary>A 60x40 PNG of three stripes whose colours come from the country's name.</summary>
	private static byte[] Flag(string country)
	{
		const int width = 60, height = 40;
		var hash = country.Aggregate(17u, (h, c) => h * 31 + c);
		var raw = new MemoryStream();
		for (int y = 0; y < height; y++)
		{
			raw.WriteByte(0);
			var colour = hash >> (y * 3 / height * 8);
			for (int x = 0; x < width; x++)
			{
				raw.Write(new[] { (byte)colour, (byte)(colour >> 3), (byte)(colour >> 5) });
			}
		}
		var png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		var header = new byte[13];
		WriteBigEndian(header, 0, width);
		WriteBigEndian(header, 4, height);
		header[8] = 8;
		header[9] = 2;
		Chunk(png, "IHDR", header);
		var compressed = new MemoryStream();
		using (var z = new ZLibStream(compressed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
		Chunk(png, "IDAT", compressed.ToArray());
		Chunk(png, "IEND", Array.Empty<byte>());
		return png.ToArray();
	}

	private static void Chunk(Stream png, string type, byte[] data)
	{
		var bytes = new byte[12 + data.Length];
		WriteBigEndian(bytes, 0, data.Length);
		Encoding.ASCII.GetBytes(type).CopyTo(bytes, 4);
		data.CopyTo(bytes, 8);
		WriteBigEndian(bytes, 8 + data.Length, (int)Crc32(bytes.AsSpan(4, 4 + data.Length)));
		png.Write(bytes);
	}

	private static void WriteBigEndian(byte[] b, int at, int value)
	{
		for (int i = 0; i < 4; i++) b[at + i] = (byte)(value >> (24 - 8 * i));
	}

	private static uint Crc32(ReadOnlySpan<byte> data)
	{
		var crc = 0xFFFFFFFFu;
		foreach (var b in data)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1));
		}
		return ~crc;
	}
}
