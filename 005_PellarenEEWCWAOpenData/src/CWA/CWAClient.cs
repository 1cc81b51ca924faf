using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Pellaren.EEW.Report.CWASIE;

namespace Pellaren.EEW.CWA {
	/// <summary>
	/// Polls one path of a CWA service for reports. A subclass names the path, the method and
	/// the form fields a POST sends, and reads the response.
	/// </summary>
	public abstract class CWAClient {
		protected string _ClientName;
		protected HttpMethod _PollingHttpMethod = HttpMethod.Get;

		/// <param name="endpoint">The service's base address; the polling path is appended.</param>
		/// <param name="authProvider">Where a user gets the key for the service.</param>
		protected CWAClient(int id, Uri endpoint, string authProvider) {
			Id = id;
			Endpoint = endpoint;
			AuthProvider = authProvider;
		}

		public int Id { get; }
		public Uri Endpoint { get; }
		public string AuthProvider { get; }
		public string ClientName => _ClientName;

		protected abstract string PollingPath { get; }
		protected virtual void ConfigurePollingParams(MultipartFormDataContent requestContent) { }

		public abstract event ReportReceivedEventHandler ReportReceived;

		protected abstract IEnumerable<IReport> HandleReportStream(byte[] buffer, int length);
		protected abstract List<byte[]> HandleReportStreamFallback(byte[] buffer, int length);

		/// <summary>
		/// Sends one polling request and returns the reports of its response.
		/// </summary>
		public async Task<IReadOnlyList<IReport>> PollAsync(HttpClient client, CancellationToken cancellationToken) {
			using var request = new HttpRequestMessage(_PollingHttpMethod, new Uri(Endpoint.AbsoluteUri.TrimEnd('/') + PollingPath));
			if (_PollingHttpMethod != HttpMethod.Get) {
				var content = new MultipartFormDataContent();
				ConfigurePollingParams(content);
				request.Content = content;
			}
			using var response = await client.SendAsync(request, cancellationToken).ConfigureAwait(false);
			response.EnsureSuccessStatusCode();
			var buffer = await response.Content.ReadAsByteArrayAsync(cancellationToken).ConfigureAwait(false);
			return HandleReportStream(buffer, buffer.Length).ToList();
		}
	}
}
