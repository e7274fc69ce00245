// Stand-in for the Unity engine (UnityEngine.dll), not Unity itself: WWW posts a form for real and is done
// when built. The setting UNITY_WWW_HOST (e.g. http://127.0.0.1:8480) replaces the scheme and host of every URL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW
    {
        /// <summary>
        /// Unity's WWW sets no time limit; here a request that runs past ten seconds ends with its
        /// exception message in error.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string text = "", error;

        public WWW(string url, WWWForm form)
        {
            string host = Environment.GetEnvironmentVariable("UNITY_WWW_HOST");
            if (!string.IsNullOrEmpty(host)) url = host.TrimEnd('/') + new Uri(url).PathAndQuery;
            try
            {
                using (HttpResponseMessage r = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result)
                {
                    text = r.Content.ReadAsStringAsync().Result;
                    if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }
    }

    public struct NetworkPlayer
    {
        public string ipAddress
        {
            get
            {
                IPAddress a = NetworkInterface.GetAllNetworkInterfaces().SelectMany(n => n.GetIPProperties().UnicastAddresses)
                    .Select(u => u.Address).FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(x));
                return a == null ? "0.0.0.0" : a.ToString();
            }
        }
    }

    public static class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }
}
