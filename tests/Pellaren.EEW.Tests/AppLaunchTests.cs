using System.Diagnostics;
using System.Net;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using AndroidX.Preference;
using Pellaren.EEW.Android;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The app launched by the Android host stand-in, as its start command runs it.
/// </summary>
public class AppLaunchTests {
	/// <summary>
	/// Runs the host with the commands and returns what it printed, from the first command on.
	/// </summary>
	private static async Task<string> RunHostAsync(string commands) {
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		var data = Directory.CreateTempSubdirectory().FullName;
		var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "Pellaren.Stubs.AndroidHost"), ["--data", data]) {
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		using var host = Process.Start(start)!;
		await host.StandardInput.WriteAsync(commands + "quit\n");
		host.StandardInput.Close();
		var output = await host.StandardOutput.ReadToEndAsync().WaitAsync(TimeSpan.FromSeconds(60));
		await host.WaitForExitAsync();
		Directory.Delete(data, true);
		return output;
	}

	private static string Screen(string output, string command) {
		var start = output.IndexOf("> " + command, StringComparison.Ordinal);
		var end = output.IndexOf("\n> ", start + 1, StringComparison.Ordinal);
		return output[start..(end < 0 ? output.Length : end)];
	}

	[Fact]
	public async Task TheAppStartsShowsTheRefusedAccessCheckAndListsItsSources() {
		var output = await RunHostAsync("wait 4\nmenu menu_item_status\n");

		var overview = Screen(output, "wait 4");
		Assert.Contains("== Pellaren EEW ==", overview);
		Assert.Contains("(Forbidden)", overview);
		var status = Screen(output, "menu menu_item_status");
		Assert.Contains("== Status ==", status);
		Assert.Contains("- Wolfx | [Offline", status);
	}

	[Fact]
	public async Task ASettingChangedOnItsScreenIsKept() {
		var output = await RunHostAsync("menu menu_item_sources\ntap \"Display\"\nback\ntap \"Sources\"\ntap \"GeoNet\"\nback\ntap \"Map\"\nback\ntap \"Sources\"\n");

		// Display's first show stores the font size, which recreates the activity on the same screen.
		Assert.Contains("<- == Display ==", Screen(output, "tap \"Display\""));
		Assert.Contains("<- == Settings ==", Screen(output, "back"));
		Assert.Contains("GeoNet | off", Screen(output, "tap \"Sources\""));
		Assert.Contains("GeoNet | on", Screen(output, "tap \"GeoNet\""));
		Assert.Contains("GeoNet | on", output[output.LastIndexOf("> tap \"Sources\"", StringComparison.Ordinal)..]);
	}

	[Fact]
	public async Task TheMapIsDrawnOverItsTiles() {
		var file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "map.png");

		await RunHostAsync($"map {file}\n");

		var png = await File.ReadAllBytesAsync(file);
		Assert.Equal([0x89, (byte)'P', (byte)'N', (byte)'G'], png[..4]);
		// The tiles the endpoint stand-in draws leave a picture far larger than a blank one.
		Assert.True(png.Length > 10000);
		Directory.Delete(Path.GetDirectoryName(file)!, true);
	}
}

[CollectionDefinition(nameof(AppInProcess), DisableParallelization = true)]
public class AppInProcess;

/// <summary>
/// The app launched in this process on the Android stand-in, as the host launches it, so that the tests
/// reach what runs behind the access check. They run alone: the app sets the process's messages, its
/// crash handlers and its once-a-minute crash report state are process-wide, and one test sets the
/// process's time zone.
/// </summary>
[Collection(nameof(AppInProcess))]
public class AppInProcessTests {
	private static readonly Handler s_main = new(Looper.MainLooper);

	private static T OnMainThread<T>(Func<T> action) {
		var result = new TaskCompletionSource<T>();
		s_main.Post(() => { try { result.SetResult(action()); } catch (Exception e) { result.SetException(e); } });
		return result.Task.WaitAsync(TimeSpan.FromSeconds(30)).Result;
	}

	private static readonly Lazy<MainActivity> s_app = new(() => {
		ActivityThread.DataFolder = Directory.CreateTempSubdirectory().FullName;
		new Thread(() => { Looper.PrepareMainLooper(); Looper.Loop(); }) { IsBackground = true }.Start();
		var activity = OnMainThread(() => (MainActivity)new Instrumentation().StartActivitySync(new Intent(Application.Context, typeof(MainActivity))));
		// The service connection comes back through the queue after what the launch posted.
		for (int i = 0; i < 3; i++) OnMainThread(() => 0);
		return activity;
	});

	[Fact]
	public void ASourceErrorShowsInTheOverviewsStatusBadge() {
		var activity = s_app.Value;

		var badge = OnMainThread(() => {
			WorkerService.Instance.Status.Values.First().Exceptions.Add(new IOException("Connection refused"));
			return activity.Toolbar!.Badges[Resource.Id.menu_item_status];
		});

		Assert.True(badge.IsVisible);
		Assert.Equal(1, badge.NumberShown);
	}

	[Fact]
	public void ACrashIsReportedCutWithTheDeviceIdAtMostOnceAMinute() {
		var activity = s_app.Value;
		var marker = Guid.NewGuid().ToString();
		var crash = new InvalidOperationException(marker + new string('x', 70000));

		CrashReporter.Send(crash).Wait();
		CrashReporter.Send(new InvalidOperationException(marker)).Wait();

		// What the endpoint stand-in logged: "--- time POST /?query (length)", then the form.
		var log = Environment.GetEnvironmentVariable("ENDPOINT_CRASH_LOG") ?? Path.Combine(
			Environment.GetEnvironmentVariable("ENDPOINT_ROOT") ?? Path.Combine(AppContext.BaseDirectory, "../../../../endpoints"), "crash-reports.log");
		var report = Assert.Single(File.ReadAllText(log).Split("--- "), r => r.Contains(marker)).Split('\n');
		Assert.Contains($" /?rin={Settings.Secure.GetString(activity.ContentResolver, Settings.Secure.AndroidId)} ", report[0]);
		Assert.StartsWith("ex=", report[1]);
		Assert.Equal(crash.ToString()[..65536], WebUtility.UrlDecode(report[1][3..]));
	}

	/// <summary>
	/// The app reads the local clock, so this sets the process's time zone to one whose hour is now the given one.
	/// </summary>
	private static void SetLocalHour(int hour) {
		int offset = (hour - DateTime.UtcNow.Hour + 36) % 24 - 12;
		Environment.SetEnvironmentVariable("TZ", $"Etc/GMT{-offset:+0;-0;+0}");
		TimeZoneInfo.ClearCachedData();
	}

	[Fact]
	public void QuietHoursSilenceTheVoiceInsideTheirWindowOnly() {
		var prefs = PreferenceManager.GetDefaultSharedPreferences(s_app.Value)!;
		bool SilentAt(string begin, string end, int hour) => OnMainThread(() => {
			// As the Voice screen stores them.
			prefs.Edit()!.PutBoolean("voice_silent_mode", true)!.PutString("voice_silent_mode_begin_time", begin)!
				.PutString("voice_silent_mode_end_time", end)!.Apply();
			SetLocalHour(hour);
			return Android.SharedSettings.Instance.IsSilentPeriod();
		});
		var zone = Environment.GetEnvironmentVariable("TZ");
		try {
			Assert.True(SilentAt("09:00", "17:00", 12));
			Assert.False(SilentAt("09:00", "17:00", 20));
			Assert.True(SilentAt("22:00", "06:00", 23));
			Assert.True(SilentAt("22:00", "06:00", 4));
			Assert.False(SilentAt("22:00", "06:00", 12));
		}
		finally {
			Environment.SetEnvironmentVariable("TZ", zone);
			TimeZoneInfo.ClearCachedData();
		}
	}
}
