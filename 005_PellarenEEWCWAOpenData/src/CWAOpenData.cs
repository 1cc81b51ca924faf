/*
 * Polls an open-data earthquake endpoint with a POST multipart form and turns the JSON reply into
 * reports for the CWAClient base. PollingPath and ConfigurePollingParams give the path and form
 * fields. HandleReportStream deserializes a reply through the source-generated SerializerContext
 * and yields each earthquake. HandleReportStreamFallback returns the raw bytes when the reply is
 * not valid JSON.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using Pellaren.EEW.CWA;
using Pellaren.EEW.CWAOpenData.Model;
using Pellaren.EEW.Report;
using Pellaren.EEW.Report.CWASIE;

namespace Pellaren.EEW.CWAOpenData {
	public class CWAOpenData : CWAClient {
		/// <param name="endpoint">https://opendata.cwa.gov.tw/api</param>
		/// <param name="authProvider">https://opendata.cwa.gov.tw/user/authkey</param>
		public CWAOpenData(int id, Uri endpoint, string authProvider) : base(id, endpoint, authProvider) {
			_ClientName = "Central Weather Administration Open Data";
			_PollingHttpMethod = HttpMethod.Post;
		}
		protected override string PollingPath { get { return "/v1/gov/C0035001/getJsonData"; } }
		protected override void ConfigurePollingParams(MultipartFormDataContent requestContent) {
			// Each poll sends two form fields: format set to data and limit set to 3.
			requestContent.Add(new StringContent("data"), "format");
			requestContent.Add(new StringContent("3"), "limit");
		}

#pragma warning disable CS0067  // This event IS used in the base class.
		public override event ReportReceivedEventHandler ReportReceived;
#pragma warning restore CS0067
		/// <summary>
		/// This is an iterator, so parsing and the success check run only on first enumeration, and
		/// any JsonException or InvalidDataException surfaces then.
		/// </summary>
		protected override IEnumerable<IReport> HandleReportStream(byte[] buffer, int length) {
			var reader = new Utf8JsonReader(new Span<byte>(buffer, 0, length), new JsonReaderOptions {
				AllowTrailingCommas = true,
			});
			var val = JsonSerializer.Deserialize(ref reader, SerializerContext.Default.CWAResult);
			if (val.Success != "true") throw new InvalidDataException("Unsuccessful response.");
			foreach (var evt in val.Records.Earthquakes) yield return evt;
		}
		/// <summary>
		/// Unparseable JSON gives a one-item list holding a copy of the first length bytes, so a
		/// length of 10 gives one 10-byte array. A success value of "true" gives null, and any
		/// other value throws.
		/// </summary>
		protected override List<byte[]> HandleReportStreamFallback(byte[] buffer, int length) {
			var reader = new Utf8JsonReader(new Span<byte>(buffer, 0, length), new JsonReaderOptions {
				AllowTrailingCommas = true,
			});
			CWAResult val;
			try {
				val = JsonSerializer.Deserialize(ref reader, SerializerContext.Default.CWAResult);
			}
			catch (JsonException) {
				var ret = new List<byte[]>();
				ret.Add(new byte[length]);
				Array.Copy(buffer, ret[0], length);
				return ret;
			}
			if (val.Success != "true") throw new InvalidDataException("Unsuccessful response.");
			return null;
		}
	}
}
