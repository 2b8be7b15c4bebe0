/*
 * Exercises asset downloads, speech bundles and several small UI helpers against a real HTTP
 * server on loopback. The constructor picks a free port, starts an HttpListener on it and serves
 * requests on a background task until Dispose closes the listener. Each download test boots the
 * main menu, points the LoadAssets component at that server and pumps frames with RunUntil while
 * the download runs. Every served file carries its request path at the end of its body, so the
 * tests can check which URL each file came from.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class DownloadTests : GameTest, IDisposable
{
	/// <summary>
	/// Closed in Dispose, which also ends the Serve loop.
	/// </summary>
	readonly HttpListener server = new HttpListener();
	readonly string url;

	/// <summary>
	/// Serves /ios/&lt;language&gt;/&lt;file&gt; on this machine's loopback; "slow" files trickle in,
	/// "missing" ones are not found.
	/// </summary>
	public DownloadTests()
	{
		// Binding to port 0 lets the operating system choose a free port; the probe is stopped at
		// once so the listener can take that same port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		url = "http://localhost:" + port + "/";
		server.Prefixes.Add(url);
		server.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (server.IsListening)
		{
			HttpListenerContext context;
			try
			{
				// Closing the listener makes the pending wait throw, which ends the task.
				context = await server.GetContextAsync();
			}
			catch (Exception)
			{
				return;
			}
			// Any path that contains "missing" is answered with 404 and no body, for the
			// failed-download case.
			if (context.Request.Url.AbsolutePath.Contains("missing"))
			{
				context.Response.StatusCode = 404;
				context.Response.Close();
				continue;
			}
			// The body is 20000 filler bytes followed by the path; for "/ios/en/slow.bundle" that
			// makes 20019 bytes, sent as six chunks of at most 4000.
			byte[] body = Encoding.UTF8.GetBytes(new string('x', 20000) + context.Request.Url.AbsolutePath);
			context.Response.ContentLength64 = body.Length;
			// Write errors are swallowed, because a cancelled client can drop the connection in
			// the middle of the body.
			try
			{
				for (int i = 0; i < body.Length; i += 4000)
				{
					await context.Response.OutputStream.WriteAsync(body, i, Math.Min(4000, body.Length - i));
					await context.Response.OutputStream.FlushAsync();
					// Slow paths pause 300 ms per chunk, so six chunks take about 1.8 s, long
					// enough to click cancel; all other paths pause 5 ms.
					await Task.Delay(context.Request.Url.AbsolutePath.Contains("slow") ? 300 : 5);
				}
				context.Response.Close();
			}
			catch (Exception)
			{
			}
		}
	}

	public void Dispose()
	{
		server.Close();
	}

	static void RunUntil(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		// Frames are pumped for at most 20 seconds of wall-clock time, and the final assert fails
		// the test if the condition never held.
		while (!done() && clock.Elapsed.TotalSeconds < 20)
		{
			UnityHost.Frame();
			// The short sleep gives the server task time to send data between frames.
			Thread.Sleep(1);
		}
		Assert.True(done());
	}

	/// <summary>
	/// Boots to the main menu and points the Downloads component at the local server, with the
	/// given file list.
	/// </summary>
	LoadAssets MainMenuWithDownloads(params string[] files)
	{
		Boot();
		LoadAssets assets = Find("Downloads").GetComponent<LoadAssets>();
		assets.url = url;
		assets.files = files;
		return assets;
	}

	[Fact]
	public void DownloadFromTheMenuFetchesEveryFileWithProgressAndMarksTheLanguage()
	{
		LoadAssets assets = MainMenuWithDownloads("a.bundle", "b.bundle");
		string folder = Application.persistentDataPath + "/en";
		Directory.CreateDirectory(folder);
		// A stale a.bundle makes the language count as not installed until the download replaces
		// it.
		File.WriteAllText(folder + "/a.bundle", "old");
		assets.CheckBundles();
		Assert.False(Data.bundlesLoaded["en"]);

		UnityHost.Click(200, 100);
		UnityHost.Click(200, 200);
		DownloadManager download = assets.dlm;
		// With two files, a downloadCount of 1 means the second file is in progress: its name and
		// a percent label are shown, and menu buttons are blocked.
		RunUntil(() => download.downloadCount == 1);
		Assert.Equal("b.bundle", download.text02.text);
		Assert.EndsWith(" %", download.text.text);
		Assert.True(MenuButton.blocked);

		RunUntil(() => PlayerPrefs.GetInt("en") == 1);
		// Each file must now hold the server body, which ends with the path built from the base
		// URL, "ios", the language and the file name.
		Assert.EndsWith("/ios/en/a.bundle", File.ReadAllText(folder + "/a.bundle"));
		Assert.EndsWith("/ios/en/b.bundle", File.ReadAllText(folder + "/b.bundle"));
		Assert.Equal("Download erfolgreich", download.text.text);
		Assert.False(MenuButton.blocked);
		assets.CheckBundles();
		Assert.True(Data.bundlesLoaded["en"]);
	}

	[Fact]
	public void CancelledDownloadLeavesTheLanguageNotInstalled()
	{
		LoadAssets assets = MainMenuWithDownloads("slow.bundle");
		// Option language 1 is set and loaded before the download starts; the cancel button is
		// then expected to read "Cancel".
		PlayerPrefs.SetFloat("OptionLanguage", 1);
		Options.LoadOptions();

		assets.Download("en");
		RunUntil(() => assets.dlm.downloadActive);
		Assert.Equal("Cancel", assets.dlm.cancelButtonText.text);
		// The request is kept so the test can wait for it to finish after the cancel.
		WWW cancelled = assets.dlm.activeDownload;
		Vector3 cancel = Find("DownloadCancel").transform.position;
		UnityHost.Click(cancel.x, cancel.y);
		Assert.Equal("Download cancelled", assets.dlm.text.text);
		RunUntil(() => cancelled.isDone);
		UnityHost.Frame();
		// The extra frame and five seconds give a late completion the chance to write the file or
		// set the flag; the asserts below rule both out.
		UnityHost.Run(5f);

		Assert.Equal(0, PlayerPrefs.GetInt("en"));
		Assert.False(File.Exists(Application.persistentDataPath + "/en/slow.bundle"));
		Assert.Null(Find("DownloadPlane"));
		Assert.False(MenuButton.blocked);

		// A 404 must also end with the menu unblocked, the language flag at 0 and no file written.
		assets.files = new[] { "missing.bundle" };
		assets.Download("en");
		RunUntil(() => !MenuButton.blocked);
		Assert.Equal(0, PlayerPrefs.GetInt("en"));
		Assert.False(File.Exists(Application.persistentDataPath + "/en/missing.bundle"));
	}

	[Fact]
	public void WithoutAConnectionOnlyTheAlertShows()
	{
		LoadAssets assets = MainMenuWithDownloads("a.bundle");
		// With no reachability, only the alert is logged: no download plane appears and no
		// PlayerPrefs key is set for the language.
		UnityHost.SetReachability(NetworkReachability.NotReachable);

		assets.Download("ge");
		UnityHost.Run(1f);

		Assert.Contains(log, line => line.StartsWith("Alert: Keine Internetverbindung"));
		Assert.Null(Find("DownloadPlane"));
		Assert.False(PlayerPrefs.HasKey("ge"));
	}

	/// <summary>
	/// Builds a mono 16-bit PCM WAV at 8000 Hz: a 44-byte header, then samples alternating between
	/// +8000 and -8000. 8000 samples give a 1 s clip and 4000 give 0.5 s, the lengths asserted
	/// below.
	/// </summary>
	static byte[] Wav(int samples)
	{
		MemoryStream wav = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(wav);
		writer.Write(Encoding.ASCII.GetBytes("RIFF"));
		// The RIFF size is the 36 header bytes after this field plus two bytes per sample.
		writer.Write(36 + samples * 2);
		writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
		writer.Write(16);
		writer.Write((short)1);
		writer.Write((short)1);
		writer.Write(8000);
		writer.Write(16000);
		writer.Write((short)2);
		writer.Write((short)16);
		writer.Write(Encoding.ASCII.GetBytes("data"));
		writer.Write(samples * 2);
		for (int i = 0; i < samples; i++)
		{
			writer.Write((short)(i % 2 == 0 ? 8000 : -8000));
		}
		return wav.ToArray();
	}

	[Fact]
	public void TakeFromTheDownloadedSpeechPlays()
	{
		Boot();
		string folder = Application.persistentDataPath + "/ge";
		Directory.CreateDirectory(folder);
		// The bundle is written as a zip with one WAV entry per take, named after the speaker.
		using (ZipArchive bundle = ZipFile.Open(folder + "/hero.bundle", ZipArchiveMode.Create))
		{
			foreach (string take in new[] { "hello.wav", "bye.wav" })
			{
				using (Stream entry = bundle.CreateEntry(take).Open())
				{
					entry.Write(Wav(take == "hello.wav" ? 8000 : 4000));
				}
			}
		}
		bool loaded = false;
		LocalizationManager.locaManager.OnAssetBundleLoaded += () => loaded = true;

		// Loading is expected to finish within one frame and to raise OnAssetBundleLoaded.
		LocalizationManager.UnblockAndLoadSpeechBundle();
		UnityHost.Frame();
		Assert.True(loaded);

		GameObject speaker = new GameObject("Speaker");
		PlayButton play = speaker.AddComponent<PlayButton>();
		play.handler = LocalizationManager.locaManager.handler;
		play.src = speaker.AddComponent<AudioSource>();
		play.speaker = "hero";
		play.take = "hello";
		play.Play();
		Assert.Equal(1f, play.src.clip.length);
		Assert.True(play.src.isPlaying);
		play.take = "bye";
		play.Play();
		Assert.Equal(0.5f, play.src.clip.length);
		// By 0.6 s the 0.5 s take has ended.
		UnityHost.Run(0.6f);
		Assert.False(play.src.isPlaying);
	}

	[Fact]
	public void SafeFrameAndSixteenByTenBoxFollowTheScreen()
	{
		// A safe frame of 0.75 of the width leaves 0.125 on each side; converting 0.5 of the safe
		// frame gives 0.5 × 0.75 = 0.375, with no side offset added.
		Assert.Equal(0.75f, AspectRatioAssistant.SafeFramePercentWidth, 4);
		Assert.Equal(0.125f, AspectRatioAssistant.SafeFrameLeftPercentWidth, 4);
		Assert.Equal(0.375f, AspectRatioAssistant.TranslateSafeFrameToRealPercent(AspectRatioAssistant.CalculateValue.Width, 0.5f), 4);
		// The reverse divides by 0.75: with Width only x changes, from 0.75 to 1, while Both turns
		// all three 0.75 values into 1.
		Assert.Equal(new Vector3(1, 0.5f, 0.25f), AspectRatioAssistant.TranslateRealPercentToSafeFrame(AspectRatioAssistant.CalculateValue.Width, new Vector3(0.75f, 0.5f, 0.25f)));
		Assert.Equal(new Vector3(1, 1, 1), AspectRatioAssistant.TranslateRealPercentToSafeFrame(AspectRatioAssistant.CalculateValue.Both, new Vector3(0.75f, 0.75f, 0.75f)));

		UnityHost.SetScreenSize(1280, 1000);
		GameObject panel = new GameObject("Panel");
		// The panel stays inactive until the RectTransform and UI_16_10 are both attached, so
		// UI_16_10 first runs with the RectTransform already present.
		panel.SetActive(false);
		RectTransform rect = panel.AddComponent<RectTransform>();
		panel.AddComponent<UI_16_10>();
		panel.SetActive(true);
		// For a height of 1000, the 16:10 box is 1600 wide, which is wider than the 1280-pixel
		// screen.
		Assert.Equal(new Vector2(1600, 1000), rect.sizeDelta);
	}

	[Fact]
	public void TextureScrollsUntilAnyKeyStopsIt()
	{
		GameObject part = new GameObject("Part");
		Renderer renderer = part.AddComponent<MeshRenderer>();
		renderer.sharedMaterial.SetTexture("_Illum", new Texture2D(4, 4));
		GameObject plain = new GameObject("Plain");
		plain.AddComponent<MeshRenderer>();
		TextureMovement movement = new GameObject("Mover").AddComponent<TextureMovement>();
		movement.parts = new[] { part, plain };

		UnityHost.Run(1f);
		// An offset of 0.5 after 1 s means 0.5 per second; after 2.2 s that is 1.1, which reads
		// back as 0.1, so the offset wraps at 1.
		Assert.Equal(0.5f, renderer.material.GetTextureOffset("_Illum").x, 1);
		UnityHost.Run(1.2f);
		Assert.Equal(0.1f, renderer.material.GetTextureOffset("_Illum").x, 1);
		// The plain renderer has no _Illum texture and stays at zero.
		Assert.Equal(Vector2.zero, plain.GetComponent<Renderer>().material.GetTextureOffset("_Illum"));

		UnityHost.Press(KeyCode.A);
		Assert.False(movement.isActive);
		// Any key stops the movement and sets both scale and offset to zero.
		Assert.Equal(Vector2.zero, renderer.material.GetTextureScale("_Illum"));
		Assert.Equal(0f, renderer.material.GetTextureOffset("_Illum").x);
	}

	[Fact]
	public void VersionShowsAndEasyMenuButtonsHighlightOnHover()
	{
		Boot();
		Assert.Equal("Version 1.0", Find("Version").GetComponent<GUIText>().text);

		Choose("19");
		UnityHost.Run(0.1f);
		EasyMenu_Button button = EasyMenu.instance.levels[0].buttons[0].buttonScript;
		Rect area = button.GetComponent<GUITexture>().GetScreenRect();
		UnityHost.SetMouse(area.x + 5, area.y + 5);
		UnityHost.Frame();
		Assert.Same(button.highlightTexture, button.GetComponent<GUITexture>().texture);
		// The point (1900, 10) lies outside the button, so the normal texture comes back.
		UnityHost.SetMouse(1900, 10);
		UnityHost.Frame();
		Assert.Same(button.normalTexture, button.GetComponent<GUITexture>().texture);
	}
}
