/*
 * Keeps one shared table of VMware version entries and refreshes it in the background. The first
 * access to Default builds the instance, and both the constructor and each GetVersion call ask for
 * a refresh, which runs at most once per hour. A refresh reads the list from the upstream URL and,
 * if that fails, from an embedded resource. Each line is parsed into a new dictionary, which then
 * replaces the old one whole.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed partial class VMwareVersions
    {
        private const string VMwareVersionsUrl = "https://packages.vmware.com/tools/versions";

        public static VMwareVersions Default => _defaultGetter.Value;

        private static readonly Lazy<VMwareVersions> _defaultGetter =
            new(() => new VMwareVersions());

        private DateTime _lastUpdate;
        private bool _updating;

        /// <summary>
        /// VMware version by OS/architecture key.
        /// </summary>
        private Dictionary<string, VMwareVersion> _versions = [];

        private VMwareVersions()
        {
            UpdateAsync();
        }

        /// <summary>
        /// Returns whatever table is current when called. The refresh it may start runs on another
        /// thread, so early calls can return null until the first load finishes.
        /// </summary>
        public VMwareVersion? GetVersion(string key)
        {
            UpdateAsync();
            return _versions.TryGetValue(key, out VMwareVersion? version) ? version : null;
        }

        private void UpdateAsync()
        {
            // _lastUpdate starts at DateTime.MinValue, so the first call always schedules a
            // refresh. After an update at 10:00, calls until 11:00 return here.
            if (DateTime.Now <= _lastUpdate.AddHours(1.0))
            {
                return;
            }

            Task.Run(UpdateInternal).ConfigureAwait(false);
        }

        private void UpdateInternal()
        {
            // A task that starts while another refresh is running returns here. Several tasks can
            // be queued before _lastUpdate is set.
            if (_updating)
            {
                return;
            }

            _updating = true;
            // The timestamp is set before the fetch, so a failed refresh also waits an hour before
            // the next try.
            _lastUpdate = DateTime.Now;

            try
            {
                // If both sources fail, _versions keeps its previous contents.
                if (!TryUpdateFromUpstream())
                {
                    _ = TryUpdateFromEmbedded();
                }
            }
            finally
            {
                _updating = false;
            }
        }

        private bool TryUpdateFromUpstream()
        {
            try
            {
                // Any exception, from the network or while parsing, makes this return false and
                // triggers the embedded fallback.
                var request = WebRequest.Create(VMwareVersionsUrl);
                using var response = (HttpWebResponse)request.GetResponse();
                using var reader = new StreamReader(response.GetResponseStream());
                ParseUpdate(reader);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool TryUpdateFromEmbedded()
        {
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                // First throws if no resource name contains "versions". The catch below turns that
                // into false.
                var name = assembly.GetManifestResourceNames().First(
                    name => name.Contains("versions", StringComparison.OrdinalIgnoreCase));
                using var stream = assembly.GetManifestResourceStream(name);

                if (stream is null)
                {
                    return false;
                }

                using var reader = new StreamReader(stream);
                ParseUpdate(reader);

                return true;
            }
            catch
            {
                return false;
            }
        }

        private void ParseUpdate(TextReader reader)
        {
            var newVersions = new Dictionary<string, VMwareVersion>();

            // Input with no valid lines still succeeds and installs an empty table, so the
            // fallback is not tried.
            while (reader.ReadLine() is { } line)
            {
                if (!TryCreateFromLine(line, out VMwareVersion version))
                {
                    continue;
                }

                // The first valid line of the file is marked Current.
                if (!newVersions.Any())
                {
                    version.Current = true;
                }

                // Keeps the first entry per key (Number); later duplicates are dropped.
                if (!newVersions.ContainsKey(version.Number))
                {
                    newVersions.Add(version.Number, version);
                }
            }

            // The old table is replaced only after all lines are read, so readers never see a
            // half-filled dictionary.
            _versions = newVersions;
        }

        private bool TryCreateFromLine(string line, out VMwareVersion version)
        {
            // Empty lines and lines containing "ESX" (case-sensitive) are skipped.
            if (string.IsNullOrEmpty(line) || line.Contains("ESX"))
            {
                version = null;
                return false;
            }

            var commaSeparateValues = new List<string>();
            // Splits on spaces, strips commas from each token and drops tokens that end up empty.
            // For example, "a, b, c" gives three values.
            var parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            for (var i = 0; i < parts.Length; i++)
            {
                var part = parts[i];
                var csv = part.Replace(",", string.Empty).Trim();
                if (string.IsNullOrEmpty(csv))
                {
                    continue;
                }

                commaSeparateValues.Add(csv);
            }

            var count = commaSeparateValues.Count;

            switch (count)
            {
                case 3:
                    {
                        version = new VMwareVersion(
                            commaSeparateValues[0],
                            commaSeparateValues[2]);
                        return true;
                    }
                // With four values, the third is used if it contains a dot, otherwise the fourth.
                // For example, ["a","b","1.2","c"] uses "1.2". If neither has a dot, the line is
                // rejected.
                case 4:
                    {
                        var id1 = commaSeparateValues[2];
                        var id2 = commaSeparateValues[3];

                        if (id1.Contains(".", StringComparison.OrdinalIgnoreCase))
                        {
                            version = new VMwareVersion(
                                commaSeparateValues[0],
                                id1);
                            return true;
                        }

                        if (id2.Contains(".", StringComparison.OrdinalIgnoreCase))
                        {
                            version = new VMwareVersion(
                                commaSeparateValues[0],
                                id2);
                            return true;
                        }

                        break;
                    }
                case 5:
                    {
                        version = new VMwareVersion(
                            commaSeparateValues[0],
                            commaSeparateValues[3]);
                        return true;
                    }
            }

            // Any other value count, or four values without a dot, yields no entry.
            version = null;
            return false;
        }
    }
}
