/*
 * Checks the expansion-file download. Without a storage path nothing is looked up. With one, a
 * missing file is fetched from the url while progress is reported, and on the next run it is found
 * in place. A loopback HTTP server sends the four-byte body in two halves so progress can be seen
 * midway.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ObbTests : SceneTest
{
	[Fact]
	public void WithNoStorageNothingIsLookedUp()
	{
		new GameObject("Obb").AddComponent<DownloadObbExample>();
		Host.Frame();
		Assert.Contains("External storage is not available!", Log);
		Assert.DoesNotContain("Main Path", Log);
	}

	[Fact]
	public void MissingObbIsDownloadedFromTheUrlWithItsProgress()
	{
		var dir = Directory.CreateTempSubdirectory().FullName;
		var path = Path.Combine(dir, "main.1.test.obb");
		GooglePlayDownloader.expansionFilePath = dir;
		// Port 0 lets the system choose a free port, which the url reads back.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		var rest = new ManualResetEventSlim();
		var server = Task.Run(() =>
		{
			using var client = listener.AcceptTcpClient();
			var stream = client.GetStream();
			stream.Read(new byte[4096]);
			// Content-Length is 4 and only two bytes go out, so progress stops at 2 / 4 = 50 with
			// no file until the gate releases the rest.
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 4\r\nConnection: close\r\n\r\nOB"));
			rest.Wait();
			stream.Write(Encoding.ASCII.GetBytes("B!"));
		});
		var obb = Hidden("Obb").AddComponent<DownloadObbExample>();
		obb.url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/main.1.test.obb";
		obb.gameObject.SetActive(true);

		FramesUntil(() => obb.m_CurrentValue == 50);
		Assert.False(File.Exists(path));
		rest.Set();
		FramesUntil(() => File.Exists(path) && new FileInfo(path).Length == 4);
		Assert.Equal("OBB!", File.ReadAllText(path));
		server.Wait();
		listener.Stop();

		Host.Reset();
		GooglePlayDownloader.expansionFilePath = dir;
		var other = Path.GetTempFileName();
		// The file already exists, so its path is logged and the empty file behind the new url
		// leaves its contents unchanged.
		new GameObject("Obb").AddComponent<DownloadObbExample>().url = new System.Uri(other).AbsoluteUri;
		Frames(5);
		Assert.Contains("Main Path: " + path, Log);
		Assert.Equal("OBB!", File.ReadAllText(path));
		Directory.Delete(dir, true);
		File.Delete(other);
	}
}
