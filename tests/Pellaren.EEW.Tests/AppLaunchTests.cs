using System.Diagnostics;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The app launched by the Android host stand-in, as its start command runs it.
/// </summary>
public class AppLaunchTests {
	[Fact]
	public async Task TheAppStartsShowsTheRefusedAccessCheckAndListsItsSources() {
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		var data = Directory.CreateTempSubdirectory().FullName;
		var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "Pellaren.Stubs.AndroidHost"), ["--data", data]) {
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		using var host = Process.Start(start)!;
		await host.StandardInput.WriteAsync("wait 4\nmenu menu_item_status\nquit\n");
		host.StandardInput.Close();
		var output = await host.StandardOutput.ReadToEndAsync().WaitAsync(TimeSpan.FromSeconds(60));
		await host.WaitForExitAsync();
		Directory.Delete(data, true);

		var overview = output[output.IndexOf("> wait 4", StringComparison.Ordinal)..output.IndexOf("> menu", StringComparison.Ordinal)];
		Assert.Contains("== Pellaren EEW ==", overview);
		Assert.Contains("(Forbidden)", overview);
		var status = output[output.IndexOf("> menu", StringComparison.Ordinal)..];
		Assert.Contains("== Status ==", status);
		Assert.Contains("- Wolfx | [Offline", status);
	}
}
