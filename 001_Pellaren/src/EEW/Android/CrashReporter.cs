/*
 * Reports unhandled and unobserved task exceptions by posting the exception text as a form field.
 * Init hooks both global handlers once, and every path goes through Send, which runs SendAsync on
 * the thread pool, where reports within one minute of the last are dropped.
 */
namespace Pellaren.EEW.Android {
	internal static class CrashReporter {
		private static readonly TimeSpan _sendingIntervalThreshold = TimeSpan.FromMinutes(1);
		private static DateTime _lastSendTime = DateTime.MinValue;

		private static bool _init = false;

		public static void Init() {
			if (_init) return;
			_init = true;
			AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
			TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;
		}

		private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e) {
			// Waits for the send to finish before the handler returns.
			Send((e.ExceptionObject as Exception)!).Wait();
		}

		private static void OnUnobservedTaskException(object? sender, UnobservedTaskExceptionEventArgs e) {
			Send(e.Exception).Wait();
		}

		public static string DescribeAndSend(Exception ex) {
			Send(ex);
			return DescribeException(ex);
		}

		public static string DescribeException(Exception ex) {
			// Aggregate exceptions list each inner exception; other exceptions follow the
			// InnerException chain, one arrow per level.
			if (ex is AggregateException ae) {
				return ae.Message + "\r\n" +
					string.Join("\r\n", ae.InnerExceptions.Select((e) => " ---> " + DescribeException(e) + "\r\n <---"));
			}
			else if (ex.InnerException != null) {
				return ex.Message + " \r\n ---> " + DescribeException(ex.InnerException);
			}
			else return ex.Message;
		}

		public static Task Send(Exception ex) {
			// Reading task.Exception in the continuation observes any upload failure, so the
			// returned task completes without faulting.
			return Task.Run(() => SendAsync(ex))
				.ContinueWith((task) => task.Exception!, TaskScheduler.Current);
		}

		private static async Task SendAsync(Exception ex) {
			// Example: an exception arriving 30 seconds after the previous report is skipped.
			if (DateTime.UtcNow - _lastSendTime < _sendingIntervalThreshold) return;
			_lastSendTime = DateTime.UtcNow;

			using var client = new HttpClient();
			client.DefaultRequestHeaders.UserAgent.ParseAdd(SharedSettings.Instance.AndroidUserAgent);
			var exContent = ex.ToString();
			// Caps the form field at 65536 characters.
			if (exContent.Length > 65536) exContent = exContent[..65536];
			using var content = new FormUrlEncodedContent([
				new KeyValuePair<string?, string?>("ex", exContent)]);
			using var resp = await client.PostAsync(new Uri($"https://crash-reports.example/?rin={SharedSettings.Instance.Id}"), content);
		}
	}
}
