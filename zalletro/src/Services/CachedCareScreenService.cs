/*
 * Downloads an HTML page for the current user over HTTP, keeps it as Care.html in a Data folder
 * under the documents directory, and returns that file's text. GetData refreshes first and then
 * reads, both on a thread-pool task. A failed download is swallowed, so callers get the last
 * stored copy or an empty string. Reads and writes of the file share one lock.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Forms;
using zalletro.Services;

namespace zalletro.Services
{
    public class CachedCareScreenService : ICachedCareScreenService
    {
        private readonly IUserService _userService;
        /// <summary>
        /// Guards Care.html so that SaveStream and GetCachedData on this instance never overlap,
        /// and a read never sees a half-written file.
        /// </summary>
        private readonly object _myLock;

        public CachedCareScreenService()
        {
            _myLock = new object();

            _userService = DependencyService.Get<IUserService>();
        }

        private bool HasCachedData()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            path = Path.Combine(path, "Data");
            Directory.CreateDirectory(path);
            return File.Exists(Path.Combine(path, "Care.html"));
        }

        public async Task<string> GetData()
        {
            return await Task.Run(async () =>
            {
                // The refresh has to finish before the read so that a successful download is what
                // gets returned. If it fails, the older file is returned instead.
                await RefreshCache();
                return GetCachedData();
            });
        }

        private String GetCachedData()
        {
            lock (_myLock)
            {
                String path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                path = Path.Combine(path, "Data");
                Directory.CreateDirectory(path);
                String htmlData;
                String filename = Path.Combine(path, "Care.html");
                if (File.Exists(filename))
                {
                    htmlData = File.ReadAllText(filename);
                    // A file that is empty or holds only whitespace counts as no data and falls
                    // through to "".
                    if (!String.IsNullOrWhiteSpace(htmlData))
                    {
                        return htmlData;
                    }
                }

                return "";
            }
        }

        private void SaveStream(Stream stream)
        {
            lock (_myLock)
            {
                using (StreamReader sr = new StreamReader(stream))
                {
                    string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                    path = Path.Combine(path, "Data");
                    Directory.CreateDirectory(path);
                    var htmldata = sr.ReadToEnd();
                    var filename = Path.Combine(path, "Care.html");
                    // Replaces the whole previous copy, so the cache only ever holds the latest
                    // response.
                    File.WriteAllText(filename, htmldata);
                }
            }
        }

        private async Task RefreshCache()
        {
            try
            {
                WebRequest webReq = WebRequest.CreateHttp("http://app.example/?user=" + await _userService.GetUserObjectID());
                // Wraps the Begin/End pair in a Task so it can be awaited.
                WebResponse webResponse = await Task.Factory.FromAsync(webReq.BeginGetResponse, webReq.EndGetResponse, webReq);
                using (webResponse)
                {
                    using (Stream stream = webResponse.GetResponseStream())
                    {
                        SaveStream(stream);
                    }
                }
            }
            catch (Exception)
            {
                //none needed, ignore, don't update the cache
            }
        }

        public async Task<string> GetChallengesUrl()
        {
            try
            {
                string userObjectID = await _userService.GetUserObjectID();
                return "http://group.example/default.aspx?User=" + userObjectID;
            }
            catch (Exception)
            {
                // Any failure while fetching the user ID gives an empty URL instead of an
                // exception.
                return string.Empty;
            }
        }
    }
}
