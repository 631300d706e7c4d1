/*
 * Keeps a static map from version-number strings to DialogSerializerLineSite entries and answers
 * lookups against it through GetMappedVersion. The static constructor sets up a timer whose
 * elapsed handler calls Reload, then loads once straight away. Reload first tries DoReload, which
 * reads text named by a stored source string, splits it into lines and fields and builds a fresh
 * dictionary. If that throws, LoadDefaults builds a dictionary from a fixed list of pairs instead.
 * Either path writes its finished dictionary to mappedVersions in one assignment, so readers never
 * see a half-filled map.
 */
namespace DraroTec.ManagementEndpoint.Module.VMware
{
    using System;
    using System.Collections.Generic;
    using System.Timers;

    /// <summary>
    /// Provides a quick lookup between version numbers and hardware version numbers.
    /// </summary>
    internal sealed class VectorResolverLineSite
    {
        /// <summary>
        /// Timer to trigger reload.
        /// </summary>
        private static System.Timers.Timer reloadTimer;

        /// <summary>
        /// Maps of hardware versions.
        /// </summary>
        private static Dictionary<string, DialogSerializerLineSite> mappedVersions;

        /// <summary>
        /// Initializes static members of the <see cref="VectorResolverLineSite"/> class.
        /// </summary>
        static VectorResolverLineSite()
        {
            // Created before the next three statements because each of them takes the timer as an
            // argument or relies on it existing.
            reloadTimer = DialogTableLineSite.DisposeTreeNode(ImageEventArgsLineSite.gt(7352));
            // Gives the field a dictionary from the same factory that DoReload and LoadDefaults
            // use, so mappedVersions refers to a map before the first Reload assigns its own.
            mappedVersions = DirectoryLineSite.DisposeTreeNode();
            // The Elapsed handler is attached before the first Reload below, so every later reload
            // goes through OnReloadTimerElapsed and the same Reload path as start-up.
            ContextSerializerLineSite.DisposeTreeNode(reloadTimer, new ElapsedEventHandler(OnReloadTimerElapsed));
            // The flag handed over with the timer is true only when the stored integer is
            // non-zero.
            ImageLoaderLineSite.DisposeTreeNode(reloadTimer, ImageEventArgsLineSite.DisposeTreeNode(7360) != 0);
            // The first load runs synchronously inside the static constructor; if Reload rethrows,
            // the exception escapes the type initializer, and by the language's rules the class
            // then cannot be used.
            Reload();
        }

        /// <summary>
        /// Reloads the map, falling back to the built-in data when loading fails.
        /// </summary>
        private static void Reload()
        {
            try
            {
                // A DoReload failure ends here only after DoReload's own catch has reported its
                // state. Because DoReload assigns mappedVersions only after a complete parse, the
                // old map stays in place until LoadDefaults replaces it with the built-in data, so
                // previously loaded entries are dropped rather than kept.
                try
                {
                    DoReload();
                }
                catch (Exception)
                {
                    LoadDefaults();
                }
            }
            catch (Exception ex)
            {
                // Reached only when LoadDefaults itself throws, since the inner catch absorbs
                // DoReload failures; the exception is reported and rethrown to the caller, which
                // is either the static constructor or the timer handler.
                MethodManagerLineSite.DisposeServer(ex);
                throw;
            }
        }

        /// <summary>
        /// Runs whenever the timer raises Elapsed and performs a complete Reload; the sender and
        /// event arguments are used only in the failure report below.
        /// </summary>
        private static void OnReloadTimerElapsed(object sender, ElapsedEventArgs args)
        {
            try
            {
                Reload();
            }
            catch (Exception ex)
            {
                MethodManagerLineSite.AllocateComponent(ex, sender, (object)args);
                throw;
            }
        }

        /// <summary>
        /// Fills the map with the built-in data.
        /// </summary>
        private static void LoadDefaults()
        {
            try
            {
                // The defaults are collected in a local dictionary and published only at the end,
                // so a failure partway through leaves mappedVersions unchanged.
                Dictionary<string, DialogSerializerLineSite> versions = DirectoryLineSite.DisposeTreeNode();
                // Each call pairs a version number with a hardware version, both taken from the
                // stored string table. Unlike DoReload, no check for an existing key is made
                // before adding, and these entries never have the first-entry flag set.
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8127), AddinTokenLineSite.DisposeTreeNode(8138));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8151), AddinTokenLineSite.DisposeTreeNode(8162));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8175), AddinTokenLineSite.DisposeTreeNode(8186));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8199), AddinTokenLineSite.DisposeTreeNode(8210));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8223), AddinTokenLineSite.DisposeTreeNode(8234));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8247), AddinTokenLineSite.DisposeTreeNode(8256));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8269), AddinTokenLineSite.DisposeTreeNode(8278));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8291), AddinTokenLineSite.DisposeTreeNode(8300));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8313), AddinTokenLineSite.DisposeTreeNode(8322));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8335), AddinTokenLineSite.DisposeTreeNode(8344));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8357), AddinTokenLineSite.DisposeTreeNode(8366));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8379), AddinTokenLineSite.DisposeTreeNode(8388));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8401), AddinTokenLineSite.DisposeTreeNode(8410));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8421), AddinTokenLineSite.DisposeTreeNode(8430));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8441), AddinTokenLineSite.DisposeTreeNode(8450));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8461), AddinTokenLineSite.DisposeTreeNode(8470));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8483), AddinTokenLineSite.DisposeTreeNode(8492));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8505), AddinTokenLineSite.DisposeTreeNode(8514));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8527), AddinTokenLineSite.DisposeTreeNode(8536));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8549), AddinTokenLineSite.DisposeTreeNode(8558));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8571), AddinTokenLineSite.DisposeTreeNode(8580));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8593), AddinTokenLineSite.DisposeTreeNode(8602));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8615), AddinTokenLineSite.DisposeTreeNode(8624));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8635), AddinTokenLineSite.DisposeTreeNode(8644));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8655), AddinTokenLineSite.DisposeTreeNode(8664));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8675), AddinTokenLineSite.DisposeTreeNode(8684));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8697), AddinTokenLineSite.DisposeTreeNode(8706));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8719), AddinTokenLineSite.DisposeTreeNode(8728));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8741), AddinTokenLineSite.DisposeTreeNode(8750));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8763), AddinTokenLineSite.DisposeTreeNode(8772));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8785), AddinTokenLineSite.DisposeTreeNode(8794));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8807), AddinTokenLineSite.DisposeTreeNode(8816));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8829), AddinTokenLineSite.DisposeTreeNode(8838));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8851), AddinTokenLineSite.DisposeTreeNode(8860));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8871), AddinTokenLineSite.DisposeTreeNode(8880));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8891), AddinTokenLineSite.DisposeTreeNode(8900));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8913), AddinTokenLineSite.DisposeTreeNode(8922));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8935), AddinTokenLineSite.DisposeTreeNode(8944));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8957), AddinTokenLineSite.DisposeTreeNode(8966));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8979), AddinTokenLineSite.DisposeTreeNode(8988));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(8999), AddinTokenLineSite.DisposeTreeNode(9008));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(9019), AddinTokenLineSite.DisposeTreeNode(9028));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(9039), AddinTokenLineSite.DisposeTreeNode(9048));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(9059), AddinTokenLineSite.DisposeTreeNode(9068));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(9079), AddinTokenLineSite.DisposeTreeNode(9088));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(9099), AddinTokenLineSite.DisposeTreeNode(9108));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(9119), AddinTokenLineSite.DisposeTreeNode(9128));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(9139), AddinTokenLineSite.DisposeTreeNode(9148));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(9159), AddinTokenLineSite.DisposeTreeNode(9168));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(9179), AddinTokenLineSite.DisposeTreeNode(9188));
                AddVersion(versions, AddinTokenLineSite.DisposeTreeNode(9199), AddinTokenLineSite.DisposeTreeNode(9208));
                // Replaces the whole map with one reference assignment, the same way DoReload
                // does.
                mappedVersions = versions;
            }
            catch (Exception ex)
            {
                MethodManagerLineSite.DisposeServer(ex);
                throw;
            }
        }

        /// <summary>
        /// Creates a mapped version and adds it to the given map.
        /// </summary>
        /// <param name="versions">The map to add to.</param>
        /// <param name="number">The version number.</param>
        /// <param name="hardwareVersion">The hardware version number.</param>
        private static void AddVersion(Dictionary<string, DialogSerializerLineSite> versions, string number, string hardwareVersion)
        {
            // Sets the number and hardware version on a new entry and then adds it under number,
            // so the key and the entry's own number are the same string.
            DialogSerializerLineSite version = new DialogSerializerLineSite();
            ActivatorFactoryLineSite.DisposeTreeNode(version, number);
            ConnectionManagerLineSite.DisposeTreeNode(version, hardwareVersion);
            OptionsInvokerLineSite.DisposeTreeNode(versions, number, version);
        }

        /// <summary>
        /// Gets the mapped version.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>If passed number matches any mapped number, the mapped data is returned.
        /// Otherwise null.</returns>
        public static DialogSerializerLineSite GetMappedVersion(string number)
        {
            try
            {
                // The existence check comes before the read, so an unknown number returns the
                // fallback value below instead of failing the lookup. Both use the same map, even
                // if a reload swaps the field in between.
                Dictionary<string, DialogSerializerLineSite> versions = mappedVersions;
                if (OutlineStackLineSite.DisposeTreeNode(versions, number))
                {
                    return PcitureSetLineSite.DisposeTreeNode(versions, number);
                }

                // An unknown number returns the static field TemplateScopeLineSite.nextKeywords
                // instead of throwing.
                return TemplateScopeLineSite.nextKeywords;
            }
            catch (Exception ex)
            {
                // The requested number goes into the failure report, so a failed lookup can be
                // traced to its key before the exception is rethrown.
                MethodManagerLineSite.DisposeTreeNode(ex, (object)number);
                throw;
            }
        }

        /// <summary>
        /// Does the actual reload.
        /// </summary>
        private static void DoReload()
        {
            // Every local used in the parse is declared and given a start value outside the try
            // block so the catch block can copy their values at the moment of failure. Locals
            // declared inside the try, such as content, text and entry, are not part of that
            // report.
            Dictionary<string, DialogSerializerLineSite> versions = null;
            bool isFirstEntry = false;
            string sourceName = null;
            string[] lines = null;
            int lineIndex = 0;
            string line = null;
            int fieldCount = 0;
            string number = null, hardwareVersion = null;
            string[] fields = null;
            int fieldIndex = 0;
            string field = null;
            DialogSerializerLineSite mappedVersion = null;
            try
            {
                // The new map is filled privately and only published at the end, so a lookup made
                // during parsing still sees the previous map.
                versions = DirectoryLineSite.DisposeTreeNode();
                // The flag starts from a stored value and is handed to the first entry that is
                // actually added; see the reassignment after the add.
                isFirstEntry = ImageEventArgsLineSite.DisposeTreeNode(7228) != 0;
                sourceName = AddinTokenLineSite.DisposeTreeNode(9219);
                // The source name from the string table is passed, together with another helper's
                // result, to obtain the whole text as one string before it is split.
                string content = DockingPaneTableLineSite.DisposeTreeNode(AssistantQueueLineSite.DisposeTreeNode(), sourceName);
                // The separator array is filled with two stored strings at stored positions and
                // then used, with a stored split option, to break the text into lines.
                string[] lineSeparators = ControlContextLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(7232));
                lineSeparators[ImageEventArgsLineSite.DisposeTreeNode(7236)] = AddinTokenLineSite.DisposeTreeNode(9304);
                lineSeparators[ImageEventArgsLineSite.DisposeTreeNode(7240)] = AddinTokenLineSite.DisposeTreeNode(9309);
                lines = NetworkManagerLineSite.DisposeTreeNode(content, lineSeparators, (StringSplitOptions)ImageEventArgsLineSite.DisposeTreeNode(7244));
                // Start, bound and step of the loop all come from stored integers; the bound is
                // the value returned for the lines array.
                for (lineIndex = ImageEventArgsLineSite.DisposeTreeNode(7248); lineIndex < (int)SolutionManagerLineSite.DisposeTreeNode(lines); lineIndex += ImageEventArgsLineSite.DisposeTreeNode(7292))
                {
                    line = lines[lineIndex];
                    // Lines for which this check against a stored string returns true are skipped
                    // without reading any fields, add no entry and leave isFirstEntry unchanged.
                    if (!SelectionContextLineSite.DisposeTreeNode(line, AddinTokenLineSite.DisposeTreeNode(9312)))
                    {
                        // The counter and both values are reset for each line, so a line that
                        // lacks a field keeps the reset value and cannot inherit one from the
                        // previous line.
                        fieldCount = ImageEventArgsLineSite.DisposeTreeNode(7252);
                        number = AddinTokenLineSite.DisposeTreeNode(9317);
                        hardwareVersion = AddinTokenLineSite.DisposeTreeNode(9320);
                        string text = line;
                        // Each line is split on the character stored into the separator array, set
                        // from a stored integer.
                        char[] fieldSeparators = TemplateOptionsLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(7256));
                        fieldSeparators[ImageEventArgsLineSite.DisposeTreeNode(7260)] = (char)ImageEventArgsLineSite.DisposeTreeNode(7264);
                        fields = AssistantFactoryLineSite.DisposeTreeNode(text, fieldSeparators);
                        for (fieldIndex = ImageEventArgsLineSite.DisposeTreeNode(7268); fieldIndex < (int)SolutionManagerLineSite.DisposeTreeNode(fields); fieldIndex += ImageEventArgsLineSite.DisposeTreeNode(7284))
                        {
                            field = fields[fieldIndex];
                            // Fields that this check rejects do not advance fieldCount, so number
                            // and hardwareVersion are chosen by position among accepted fields,
                            // not by raw index. For example, a rejected field produced between two
                            // accepted ones is not counted, and the second accepted field still
                            // follows the first in the count.
                            if (!OptionsTableLineSite.DisposeTreeNode(field))
                            {
                                fieldCount += ImageEventArgsLineSite.DisposeTreeNode(7272);
                                // Both comparisons run for every accepted field; accepted fields
                                // beyond the positions matched here are read but ignored.
                                if (fieldCount == ImageEventArgsLineSite.DisposeTreeNode(7276))
                                {
                                    number = field;
                                }

                                if (fieldCount == ImageEventArgsLineSite.DisposeTreeNode(7280))
                                {
                                    hardwareVersion = field;
                                }
                            }
                        }

                        // An entry is added only when both values pass the same check used on
                        // fields; a line missing either one is dropped without any report.
                        if (!OptionsTableLineSite.DisposeTreeNode(number))
                        {
                            if (!OptionsTableLineSite.DisposeTreeNode(hardwareVersion))
                            {
                                // If the number is already in the new map, the later line is
                                // ignored, so the first line with a given number wins.
                                if (!OutlineStackLineSite.DisposeTreeNode(versions, number))
                                {
                                    DialogSerializerLineSite entry = new DialogSerializerLineSite();
                                    ActivatorFactoryLineSite.DisposeTreeNode(entry, number);
                                    ConnectionManagerLineSite.DisposeTreeNode(entry, hardwareVersion);
                                    DeviceTreeLineSite.DisposeTreeNode(entry, isFirstEntry);
                                    mappedVersion = entry;
                                    OptionsInvokerLineSite.DisposeTreeNode(versions, number, mappedVersion);
                                    // After the first successful add the flag takes a second
                                    // stored value, so only the first added entry receives the
                                    // initial value; skipped, incomplete and duplicate lines do
                                    // not consume it.
                                    isFirstEntry = ImageEventArgsLineSite.DisposeTreeNode(7288) != 0;
                                }
                            }
                        }
                    }
                }

                // Published only after every line has been handled; if anything above throws, this
                // assignment is skipped and Reload falls back to LoadDefaults.
                mappedVersions = versions;
            }
            catch (Exception ex)
            {
                // Builds an array holding each parse local at the point of failure, including the
                // partly filled map and the current line and field indexes, hands it with the
                // exception to the reporting helper, then rethrows so Reload switches to the
                // defaults.
                object[] state = ComponentManagerLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(7296));
                state[ImageEventArgsLineSite.DisposeTreeNode(7300)] = versions;
                state[ImageEventArgsLineSite.DisposeTreeNode(7304)] = (object)isFirstEntry;
                state[ImageEventArgsLineSite.DisposeTreeNode(7308)] = sourceName;
                state[ImageEventArgsLineSite.DisposeTreeNode(7312)] = lines;
                state[ImageEventArgsLineSite.DisposeTreeNode(7316)] = (object)lineIndex;
                state[ImageEventArgsLineSite.DisposeTreeNode(7320)] = line;
                state[ImageEventArgsLineSite.DisposeTreeNode(7324)] = (object)fieldCount;
                state[ImageEventArgsLineSite.DisposeTreeNode(7328)] = number;
                state[ImageEventArgsLineSite.DisposeTreeNode(7332)] = hardwareVersion;
                state[ImageEventArgsLineSite.DisposeTreeNode(7336)] = fields;
                state[ImageEventArgsLineSite.DisposeTreeNode(7340)] = (object)fieldIndex;
                state[ImageEventArgsLineSite.DisposeTreeNode(7344)] = field;
                state[ImageEventArgsLineSite.DisposeTreeNode(7348)] = mappedVersion;
                MethodManagerLineSite.DisposeTreeNode(ex, state);
                throw;
            }
        }
    }
}
