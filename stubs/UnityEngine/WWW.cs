// Stand-in for Unity's downloads and assets (UnityEngine.WWW, WWWForm, AssetBundle, Texture2D):
// a real HTTP GET done at once, honouring the http_proxy setting; bundles are zips of PNGs.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : YieldInstruction, IDisposable
    {
        static HttpClient client;
        static string proxy;

        /// <summary>
        /// The request runs to completion inside the constructor and blocks the caller, so isDone
        /// is true at once. In Unity the download runs in the background.
        /// </summary>
        public WWW(string url)
        {
            string setting = Environment.GetEnvironmentVariable("http_proxy");
            if (client == null || setting != proxy)
            {
                proxy = setting;
                HttpClientHandler handler = new HttpClientHandler { UseProxy = setting != null };
                if (setting != null)
                    handler.Proxy = new WebProxy(setting);
                client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
            }
            // The content server replacement speaks plain HTTP, so through a proxy https goes as http.
            if (proxy != null && url.StartsWith("https://"))
                url = "http://" + url.Substring(8);
            try
            {
                HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
                bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception ex)
            {
                bytes = new byte[0];
                error = ex.Message;
            }
        }

        byte[] bytes { get; }
        public string error { get; }
        public string text => Encoding.UTF8.GetString(bytes);
        public bool isDone => true;
        public float progress => 1f;
        public Texture2D texture => Texture2D.FromPng(bytes) ?? new Texture2D(8, 8);
        public AssetBundle assetBundle => error == null ? new AssetBundle(bytes) : null;

        /// <summary>
        /// The version is ignored and nothing is cached, so each call downloads again.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public void Dispose()
        {
        }
    }

    public class WWWForm
    {
        public readonly Dictionary<string, byte[]> binaryData = new Dictionary<string, byte[]>();

        /// <summary>
        /// The file name is dropped, and a repeated field name replaces the earlier data, whereas
        /// Unity's form sends both.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            binaryData[fieldName] = contents;
        }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();

        internal AssetBundle(byte[] zip)
        {
            using (ZipArchive archive = new ZipArchive(new MemoryStream(zip)))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    MemoryStream data = new MemoryStream();
                    using (Stream s = entry.Open())
                        s.CopyTo(data);
                    entries[entry.FullName] = data.ToArray();
                }
            }
        }

        /// <summary>The texture in the entry named name.png, or null.</summary>
        public Object LoadAsset(string name)
        {
            return entries.TryGetValue(name + ".png", out byte[] png) ? Texture2D.FromPng(png) : null;
        }

        /// <summary>
        /// The flag is ignored: only the entries are cleared, and textures already loaded stay
        /// usable.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            entries.Clear();
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        /// <summary>
        /// height is not public here, unlike Unity, so outside code can read only width.
        /// </summary>
        protected virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        internal static readonly Texture2D white = new Texture2D(4, 4);

        internal Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// The format and mipChain arguments are ignored, so the texture keeps only its size.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
        }

        internal static Texture2D FromPng(byte[] png)
        {
            if (png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G')
                return null;
            return new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
        }

        static int BigEndian(byte[] b, int at)
        {
            return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
        }

        /// <summary>No renderer stands behind it, so the texture stays blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        /// <summary>A blank RGB PNG of the texture's size.</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            Put(header, 0, width);
            Put(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest))
                for (int y = 0; y < height; y++)
                    z.Write(new byte[1 + width * 3]);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Put(byte[] b, int at, int value)
        {
            b[at] = (byte)(value >> 24);
            b[at + 1] = (byte)(value >> 16);
            b[at + 2] = (byte)(value >> 8);
            b[at + 3] = (byte)value;
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] head = new byte[8];
            Put(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            byte[] body = head.Skip(4).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            Put(tail, 0, (int)~crc);
            png.Write(head);
            png.Write(data);
            png.Write(tail);
        }
    }
}
