using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.OS;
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
/// The app launched in this process on the Android stand-in, as the host launches it, so that the test
/// reaches the service behind the access check. It runs alone: the app sets the process's messages.
/// </summary>
[Collection(nameof(AppInProcess))]
public class AppInProcessTests {
	private static readonly Handler s_main = new(Looper.MainLooper);

	private static T OnMainThread<T>(Func<T> action) {
		var result = new TaskCompletionSource<T>();
		s_main.Post(() => { try { result.SetResult(action()); } catch (Exception e) { result.SetException(e); } });
		return result.Task.WaitAsync(TimeSpan.FromSeconds(30)).Result;
	}

	[Fact]
	public void ASourceErrorShowsInTheOverviewsStatusBadge() {
		ActivityThread.DataFolder = Directory.CreateTempSubdirectory().FullName;
		new Thread(() => { Looper.PrepareMainLooper(); Looper.Loop(); }) { IsBackground = true }.Start();
		var activity = OnMainThread(() => (MainActivity)new Instrumentation().StartActivitySync(new Intent(Application.Context, typeof(MainActivity))));
		// The service connection comes back through the queue after what the launch posted.
		for (int i = 0; i < 3; i++) OnMainThread(() => 0);

		var badge = OnMainThread(() => {
			WorkerService.Instance.Status.Values.First().Exceptions.Add(new IOException("Connection refused"));
			return activity.Toolbar!.Badges[Resource.Id.menu_item_status];
		});

		Assert.True(badge.IsVisible);
		Assert.Equal(1, badge.NumberShown);
	}
}
