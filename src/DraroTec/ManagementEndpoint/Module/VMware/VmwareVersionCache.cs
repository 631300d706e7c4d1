/*
 * Keeps one process-wide table of VMware version entries, keyed by their first column and parsed
 * from a plain-text version listing. FindVersionByNumber answers from the current table at once.
 * When more than a second has passed since the last refresh began, it also starts a background
 * refresh, so an early lookup may find nothing. A refresh reads the listing from the web and falls
 * back to an embedded resource. Parsing builds a new dictionary and swaps it in at the end, so
 * readers see either the old table or the new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed class VmwareVersionCache
    {
        private const string VersionsPath = "https://packages.vmware.com/tools/versions";
        private DateTime lastUpdated = DateTime.MinValue;
        /// <summary>
        /// 0 means idle and 1 means a refresh is running; it is an int so Interlocked can swap it.
        /// </summary>
        private int isUpdating = 0;

        private static readonly Lazy<VmwareVersionCache> _lazy = new(() => new VmwareVersionCache());
        public static VmwareVersionCache Instance => _lazy.Value;
        private VmwareVersionCache() { }

        private Dictionary<string, VMwareVersion> versions = new();

        public VMwareVersion? FindVersionByNumber(string number)
        {
            EnsureVersionDataUpdated();
            return versions.TryGetValue(number, out var version) ? version : null;
        }


        private void EnsureVersionDataUpdated()
        {
            // Throttles refresh starts. If a refresh began at 10:00:00.0, a lookup at 10:00:00.8
            // returns here without starting another.
            if (DateTime.UtcNow <= lastUpdated.AddSeconds(1))
                return;

            // Fire and forget: the lookup never waits for the refresh to finish.
            _ = Task.Run(UpdateDataIfNeedIt).ConfigureAwait(false);
        }

        private void UpdateDataIfNeedIt()
        {
            // isUpdating skips a refresh while another is running; the exchange lets only one
            // thread set it.
            if (Interlocked.CompareExchange(ref isUpdating, 1, 0) != 0) return;
            // Stamped when the refresh starts, not when it ends, so a slow download still holds
            // off new starts for one second.
            lastUpdated = DateTime.UtcNow;

            try
            {
                // The resource copy is read only when the web read fails; if both fail, the old
                // table stays in place.
                if (UpdateFromWeb()) return;
                UpdateFromResources();
            }
            finally
            {
                Interlocked.Exchange(ref isUpdating, 0);
            }
        }

        private bool UpdateFromWeb()
        {
            try
            {
                var request = WebRequest.Create(VersionsPath);
                using var response = (HttpWebResponse)request.GetResponse();
                using (var textReader = new StreamReader(response.GetResponseStream()))
                {
                    ExtractTextData(textReader);
                }
                return true;
            }
            catch
            {
                // Any failure, including one thrown while parsing, lands here. The table is only
                // replaced after a full read, so it stays unchanged.
                return false;
            }
        }
        private bool UpdateFromResources()
        {
            try
            {
                var assembly = GetType().Assembly;
                // First throws when no resource name ends with "Versions"; the catch turns that
                // into false.
                var resourcePath = assembly.GetManifestResourceNames().First(name =>
                    name.EndsWith("Versions", StringComparison.OrdinalIgnoreCase));

                using var resourceStream = assembly.GetManifestResourceStream(resourcePath);
                if (resourceStream == null) return false;

                using (var textReader = new StreamReader(resourceStream))
                {
                    ExtractTextData(textReader);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void ExtractTextData(TextReader? textReader)
        {
            var newData = new Dictionary<string, VMwareVersion>();
            while (true)
            {
                var line = textReader.ReadLine();
                if (line == null)
                    break;

                if (TryGetVmwareVersionFromTextLine(line, out VMwareVersion? version))
                {
                    // Only the first accepted line of the listing gets Current, so line order
                    // matters.
                    if (!newData.Any()) version.Current = true;
                    // For a duplicate key, the first entry is kept.
                    if (!newData.ContainsKey(version.Number))
                        newData.Add(version.Number, version);
                }
            }
            versions = newData;
        }

        private bool TryGetVmwareVersionFromTextLine(string line, out VMwareVersion? version)
        {
            // Skips blank lines and the header line.
            if (string.IsNullOrWhiteSpace(line) || line.StartsWith("Version"))
            {
                version = null;
                return false;
            }

            var spaceSeparatedElements = line.Split([' '], StringSplitOptions.RemoveEmptyEntries);
            var elements = new List<string>();
            foreach (var element in spaceSeparatedElements)
            {
                // Removes "(*)" markers; a token made only of the marker is dropped.
                var elementPrintable = element.Replace("(*)", string.Empty).Trim();
                if (!string.IsNullOrEmpty(elementPrintable))
                    elements.Add(elementPrintable);
            }

            // The column count picks the layout: 3 columns take the third, 5 take the fourth, and
            // 4 are checked for a dot below.
            switch (elements.Count)
            {
                case 3:
                    {
                        version = new VMwareVersion(elements[0], elements[2]);
                        return true;
                    }
                case 4:
                    {
                        var buildNumber = elements[2];
                        var fileName = elements[3];
                        // With "a b 1.2 f" the result is 1.2; with "a b 12 f.x" it is f.x; with "a
                        // b 12 f" the line is rejected.
                        if (buildNumber.Contains('.'))
                        {
                            version = new VMwareVersion(elements[0], buildNumber);
                            return true;
                        }
                        else if (fileName.Contains('.'))
                        {
                            version = new VMwareVersion(elements[0], fileName);
                            return true;
                        }
                        break;
                    }
                case 5:
                    {
                        version = new VMwareVersion(elements[0], elements[3]);
                        return true;
                    }
            }

            version = null;
            return false;
        }
    }
}
