/*
 * Base for tile-file fetchers: StartDownload fetches the source URI into a file when that file
 * does not exist yet, then hands the file to the subclass's Retrieve, while StartIfMissing runs
 * Retrieve only on a file that already exists and returns null otherwise. Both run the work on the
 * thread pool under a new cancellation source, which Dispose cancels and releases. IsDownloaded
 * turns true only after Retrieve finishes without throwing.
 */
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
namespace Geometry
{
    /// <summary>
    /// 下载器
    /// </summary>
    public abstract class FileDownloader : System.IDisposable
    {
        readonly TileKey source;
        internal int activeCount;

        protected FileDownloader(TileKey source)
        {
            this.source = source;
        }

        /// <summary>获取组件。
        /// </summary>
        public TileKey Source
        {
            get { return source; }
        }

        private bool isDownloaded; /// <summary>获取现存的临时文件是否可用。
        /// </summary>
        public bool IsDownloaded
        {
            get { return isDownloaded; }
            private set { isDownloaded = value; }
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            ReleaseResources(true);
            System.GC.SuppressFinalize(this);
        }
        CancellationTokenSource cancellationSource;
        /// <inheritdoc cref="System.IDisposable.Dispose"/>
        /// <param name="disposing">是否来自 <see cref="Dispose()"/> 方法。</param>
        protected virtual void ReleaseResources(bool disposing)
        {
            if (disposing)
            {
                // Exchange hands the source to exactly one caller, so a second Dispose sees null
                // and does not cancel or dispose it again.
                var tokenSource = Interlocked.Exchange(ref cancellationSource, null);
                if (tokenSource != null)
                {
                    tokenSource.Cancel();
                    tokenSource.Dispose();
                }
            }
        }

        protected abstract System.Uri GetSourceUri();
        internal Task StartDownload(string path, HttpClient client)
        {
            cancellationSource = new CancellationTokenSource();
            // The token also goes to Task.Run, so a cancel before the task is scheduled stops it
            // from starting at all.
            return Task.Run(() => DownloadAsync(path, client, cancellationSource.Token), cancellationSource.Token);
        }

        protected abstract Task Retrieve(FileInfo fi, CancellationToken cancellationToken);
        internal Task StartIfMissing(string file)
        {
            var fi = new FileInfo(file);
            if (fi.Exists)
            {
                cancellationSource = new CancellationTokenSource();
                return Task.Run(() => ProcessAsync(fi, cancellationSource.Token), cancellationSource.Token);
            }
            else return null;
        }
        private async Task DownloadAsync(string path, HttpClient client, CancellationToken cancellationToken)
        {
            var fi = new FileInfo(path);
            // An existing file is reused as it is, with no request sent.
            if (!fi.Exists)
            {
                await CopyToFileAsync(client, fi, cancellationToken).ConfigureAwait(true);
            }
            await ProcessAsync(fi, cancellationToken).ConfigureAwait(true);
        }
        private async Task CopyToFileAsync(HttpClient client, FileInfo fi, CancellationToken cancellationToken)
        {
            try
            {
                var directory = fi.Directory;
                // Directory is null only for a root path; throwing sends control to the catch
                // block below.
                if (directory == null) throw new IOException();
                directory.Create();
                // EnsureSuccessStatusCode throws on a non-success status, so no file content is
                // written for error responses.
                using (var res = await client.GetAsync(GetSourceUri(), cancellationToken).ConfigureAwait(true))
                using (var stream = await res.EnsureSuccessStatusCode().Content.ReadAsStreamAsync().ConfigureAwait(true))
                using (var fs = fi.Open(FileMode.Create, FileAccess.Write))
                {
                    await stream.CopyToAsync(fs, cancellationToken).ConfigureAwait(true);
                }
            }
            catch
            {
                // Removes the empty or partly written file so a later download does not reuse it
                // as complete, then rethrows the original exception.
                fi.Delete();
                throw;
            }
        }
        private async Task ProcessAsync(FileInfo fi, CancellationToken cancellationToken)
        {
            await Retrieve(fi, cancellationToken).ConfigureAwait(true);
            // Stays false when Retrieve throws or is cancelled.
            IsDownloaded = true;
        }
    }
}
