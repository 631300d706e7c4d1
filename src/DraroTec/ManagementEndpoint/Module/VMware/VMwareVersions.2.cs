/*
 * Keeps one process-wide table of VMware version entries keyed by code. The table is loaded from a
 * versions list fetched over HTTP or, if that fails, from an embedded resource whose name ends in
 * VMwareVersions.txt. GetVersion answers from the current table and starts a background refresh
 * when more than a day has passed since the last attempt. BeginUpdateAsync tries the web first and
 * then the resource. Parse builds a new dictionary line by line through TryParse and swaps it in
 * whole.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using RoyalDocument;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    sealed class VMwareVersions
    {
        private const string VMwareVersionsUrl = "https://packages.vmware.com/tools/versions";

        public static VMwareVersions Instance => _instance.Value;

        private static Lazy<VMwareVersions> _instance = new Lazy<VMwareVersions>(() => new VMwareVersions());

        private Dictionary<string, VMwareVersion> _versions = new Dictionary<string, VMwareVersion>();

        private DateTime _lastUpdate;

        private bool _updating;

        private VMwareVersions()
        {
        }

        public VMwareVersion? GetVersion(string versionCode)
        {
            // _lastUpdate starts at DateTime.MinValue, so the first call always starts a refresh.
            // The task is not awaited, so calls made before the refresh ends read the previous
            // table, which is empty at start, and get null.
            if (DateTime.Now > _lastUpdate.AddDays(1d))
                Task.Run(BeginUpdateAsync).ConfigureAwait(false);

            // Reads the table through the singleton, which is the only instance because the
            // constructor is private.
            return _instance.Value._versions.TryGetValue(versionCode, out VMwareVersion? version) ? version : null;
        }

        private void BeginUpdateAsync()
        {
            // A refresh started while another is running returns at once.
            if (_updating)
                return;

            _updating = true;

            // The time is stamped before the attempt, so a refresh that fails on both sources
            // still waits another day before GetVersion tries again.
            _lastUpdate = DateTime.Now;

            try
            {
                if (!UpdateFromWeb())
                    LoadFromLocal();
            }
            finally
            {
                _updating = false;
            }
        }

        private bool UpdateFromWeb()
        {
            try
            {
                var request = WebRequest.Create(VMwareVersionsUrl);

                using var response = (HttpWebResponse)request.GetResponse();
                using var reader = new StreamReader(response.GetResponseStream());
                Parse(reader);

                return true;
            }
            catch { return false; }
        }

        private bool LoadFromLocal()
        {
            try
            {
                var assembly = Assembly.GetExecutingAssembly();

                // First throws when no resource name matches, and the catch turns that into false.
                string resName = assembly.GetManifestResourceNames().First(name => name.EndsWith("VMwareVersions.txt", StringComparison.OrdinalIgnoreCase));

                using var stream = assembly.GetManifestResourceStream(resName);
                if (stream == null)
                    return false;

                using var reader = new StreamReader(stream);
                Parse(reader);

                return true;
            }
            catch { return false; }
        }

        private void Parse(TextReader reader)
        {
            Dictionary<string, VMwareVersion> versions = new Dictionary<string, VMwareVersion>();

            string line;

            while ((line = reader.ReadLine()) != null)
            {
                if (!TryParse(line, out VMwareVersion? version))
                    continue;

                // Every parsed entry after the first gets UpdateAvailable set, so only the first
                // valid line keeps the value the constructor gave it.
                if (versions.Any())
                    version.UpdateAvailable = true;

                // On a duplicate code the earliest line wins.
                if (!versions.ContainsKey(version.Code))
                    versions[version.Code] = version;
            }

            // The finished dictionary replaces the old one in a single reference assignment, so
            // readers see either the old table or the complete new one.
            _versions = versions;
        }

        private bool TryParse(string? text, out VMwareVersion version)
        {
            if (string.IsNullOrEmpty(text) || text.StartsWith('#'))
            {
                version = null!;
                return false;
            }

            var components = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);

            List<string> data = new();
            int i = 0;

            while (i < components.Length)
            {
                string c = components[i];

                // Each space-separated token has ".aliasOf" removed and is dropped if nothing
                // remains, so the tokens "a", "b.aliasOf" and "c" give data a, b, c.
                string cleaned = c.Replace(".aliasOf", string.Empty).Trim();

                if (!string.IsNullOrEmpty(cleaned))
                    data.Add(cleaned);

                i++;
            }

            // The token count decides which token becomes the constructor's second argument: the
            // third token for three tokens, the fourth for five. Any other count except four
            // rejects the line.
            switch (data.Count)
            {
                case 3:
                    version = new VMwareVersion(data[0], data[2]);
                    return true;
                case 4:
                    {
                        // With four tokens the third is used if it contains a dot, otherwise the
                        // fourth. If neither has a dot the line is rejected, so "a b 1.2 x" gives
                        // (a, 1.2).
                        string first = data[2], second = data[3];

                        if (first.Contains('.'))
                        {
                            version = new VMwareVersion(data[0], first);
                            return true;
                        }
                        else if (second.Contains('.'))
                        {
                            version = new VMwareVersion(data[0], second);
                            return true;
                        }

                        version = null!;
                        return false;
                    }
                case 5:
                    version = new VMwareVersion(data[0], data[3]);
                    return true;
                default:
                    version = null!;
                    return false;
            }
        }
    }
}
