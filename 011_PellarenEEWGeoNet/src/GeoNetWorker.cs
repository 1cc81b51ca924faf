using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading;
using System.Threading.Tasks;
using Pellaren.Common;
using Pellaren.EEW.GeoNet.Model;
using Pellaren.EEW.Models.GeoJSON;

namespace Pellaren.EEW.GeoNet {
	/// <summary>
	/// Polls GeoNet's list of quakes that may have been felt in New Zealand, and raises each quake
	/// that is new or changed since the last poll as a <c>Feature&lt;GeoNetQuake&gt;</c>, oldest
	/// first. For such a quake it also raises, when asked, the entries of its location history not
	/// raised yet and its processed strong-motion data. The history and strong-motion addresses
	/// end in a placeholder segment ("index") that the quake's publicID replaces.
	/// </summary>
	public class GeoNetWorker : HttpPollingWorker, ISourceWorker {
		public static readonly TimeSpan PollInterval = TimeSpan.FromMinutes(1);

		private sealed class SeenQuake(GeoNetQuake quake) {
			public GeoNetQuake Quake { get; set; } = quake;
			public DateTimeOffset LastModificationTime { get; set; } = DateTimeOffset.MinValue;
			public GeoNetStrongMetadata? Strong { get; set; }
		}

		private readonly Uri _quake;
		private readonly Uri _history;
		private readonly Uri _strong;
		private readonly Dictionary<string, SeenQuake> _seen = [];

		public GeoNetWorker(Uri quake, Uri history, Uri strong) : base(PollInterval) {
			_quake = quake;
			_history = history;
			_strong = strong;
		}

		/// <summary>
		/// The lowest MMI near a New Zealand locality that a listed quake may have caused (GeoNet
		/// takes -1 to 8); read at each poll.
		/// </summary>
		public int MinimumMMI { get; set; } = 3;
		public bool DoGetFullHistory { get; set; }
		public bool DoGetStrongMotionInfo { get; set; } = true;

		public string GetName([NotNull] ref CultureInfo? culture) => SharedResources.SourceName(ref culture);

		public event Handler<object>? Received;
		public event Handler<Heartbeat>? Heartbeat;
		public event Handler<Exception>? ErrorEmitted;

		protected override void OnHeartbeat() => Heartbeat?.Invoke(this, EEW.Heartbeat.Instance);
		protected override void OnError(Exception e) => ErrorEmitted?.Invoke(this, e);

		protected override async Task PollAsync(HttpClient client, CancellationToken cancellationToken) {
			var list = await GetAsync(client, new Uri(_quake, string.Create(CultureInfo.InvariantCulture, $"?MMI={MinimumMMI}")), SerializerContext.Default.FeatureCollectionGeoNetQuake, cancellationToken).ConfigureAwait(false)
				?? throw new HttpRequestException("The quake list is missing.", null, HttpStatusCode.NotFound);
			foreach (var feature in list.Features.OrderBy(f => f.Properties.Time)) {
				var quake = feature.Properties;
				// A quake counts as seen before its history and strong motion are fetched, so a
				// failure there does not raise the quake again at the next poll.
				if (_seen.TryGetValue(quake.PublicID, out var seen)) {
					if (seen.Quake == quake) continue;
					seen.Quake = quake;
				}
				else _seen.Add(quake.PublicID, seen = new(quake));
				Received?.Invoke(this, feature);

				if (DoGetFullHistory) {
					var history = await GetAsync(client, new Uri(_history, quake.PublicID), SerializerContext.Default.FeatureCollectionGeoNetQuakeHistory, cancellationToken).ConfigureAwait(false);
					foreach (var entry in history?.Features.OrderBy(f => f.Properties.ModificationTime) ?? Enumerable.Empty<Feature<GeoNetQuakeHistory>>()) {
						if (entry.Properties.ModificationTime <= seen.LastModificationTime) continue;
						seen.LastModificationTime = entry.Properties.ModificationTime;
						Received?.Invoke(this, entry);
					}
				}
				if (DoGetStrongMotionInfo) {
					var strong = await GetAsync(client, new Uri(_strong, quake.PublicID), SerializerContext.Default.GeoNetStrong, cancellationToken).ConfigureAwait(false);
					if (strong != null && strong.Metadata != seen.Strong) {
						seen.Strong = strong.Metadata;
						Received?.Invoke(this, strong);
					}
				}
			}
			// Quakes that left the list (after a year, or deleted) are forgotten.
			var listed = list.Features.Select(f => f.Properties.PublicID).ToHashSet();
			foreach (var id in _seen.Keys.Where(k => !listed.Contains(k)).ToList()) _seen.Remove(id);
		}

		/// <summary>
		/// Null when GeoNet has nothing at the address (404), as for a quake without location
		/// history or strong-motion data.
		/// </summary>
		private static async Task<T?> GetAsync<T>(HttpClient client, Uri uri, JsonTypeInfo<T> typeInfo, CancellationToken cancellationToken) where T : class {
			using var response = await client.GetAsync(uri, cancellationToken).ConfigureAwait(false);
			if (response.StatusCode == HttpStatusCode.NotFound) return null;
			response.EnsureSuccessStatusCode();
			using var stream = await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
			return await JsonSerializer.DeserializeAsync(stream, typeInfo, cancellationToken).ConfigureAwait(false);
		}
	}
}
