using System;
using System.Collections.Generic;
using RoyalCommon.Server.DraroTec;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed partial class AssemblyLoaderEditorTable : EditorEditorEditorTable
    {
        private static readonly string reason;

        private static readonly string previousGenerator;

        private static readonly string childAddress;

        private bool s;

        private bool t;

        private string container;

        private string parentFilter;

        private string outputHandle;

        private string nameID;

        /// <summary>
        /// The module name is resolved on every read. A lookup failure is reported with this
        /// instance and then rethrown, so callers never receive a partial name.
        /// </summary>
        public override string Name
        {
            get
            {
                try
                {
                    return AssemblyProviderEditorTable.IncreaseReference(1653);
                }
                catch (Exception ex)
                {
                    DatabaseCollectionEditorTable.IncreaseReference(ex, (object)this);
                    throw;
                }
            }
        }

        /// <summary>
        /// The text fields start as empty strings, not null, so code reading them before any
        /// assignment gets "" rather than a NullReferenceException.
        /// </summary>
        public AssemblyLoaderEditorTable()
        {
            container = "";
            parentFilter = "";
            outputHandle = "";
            nameID = "";
            // Registers the argument keyed by reason with an empty default value. Its two flags
            // come from the lookup table.
            PluginTypeEditorTable.IncreaseReference(CommandManagerEditorTable.IncreaseReference(this), new RalteBexModuleCommandArgument(reason, AssemblyProviderEditorTable.IncreaseReference(5781), ConditionEditorTable.IncreaseReference(6572) != 0, "", ConditionEditorTable.IncreaseReference(6576) != 0));
            // Registers the argument keyed by previousGenerator. Unlike the first, it has a
            // non-empty default, which is the same string used as a help slot value.
            PluginTypeEditorTable.IncreaseReference(CommandManagerEditorTable.IncreaseReference(this), new RalteBexModuleCommandArgument(previousGenerator, AssemblyProviderEditorTable.IncreaseReference(5848), ConditionEditorTable.IncreaseReference(6580) != 0, AssemblyProviderEditorTable.IncreaseReference(4501), ConditionEditorTable.IncreaseReference(6584) != 0));
        }

        /// <summary>
        /// Handles one request. It writes the module's option entries, scans the registered
        /// arguments against the request, and then either runs the command or writes help, followed
        /// by the resulting integer.
        /// </summary>
        public override void HandleRequest(DraroTecRequest request, ResponseBuilder builder)
        {
            bool flag = false;
            long num = 0;
            int num2 = 0;
            List<RalteBexModuleCommandArgument>.Enumerator enumerator = default(List<RalteBexModuleCommandArgument>.Enumerator);
            RalteBexModuleCommandArgument current = null;
            try
            {
                // The shared request setup runs first, so the option entries and the argument
                // parsing below work on a builder and request that have already been prepared.
                FunctionTokenEditorTable.IncreaseReference(this, request, builder);
                // The flag starts from a fixed value before any argument is read. If neither key
                // is present in the request, this value alone decides the branch.
                flag = ConditionEditorTable.IncreaseReference(1644) != 0;
                // Each of the following calls writes one option entry to the response before any
                // request argument is examined. The entries therefore appear whether the request
                // ends in the command or in help. Their order here is the order they are written.
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(1114), AssemblyProviderEditorTable.IncreaseReference(1114), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1648) != 0, ConditionEditorTable.IncreaseReference(1652) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(1668), AssemblyProviderEditorTable.IncreaseReference(1695), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1656) != 0, ConditionEditorTable.IncreaseReference(1660) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(1724), AssemblyProviderEditorTable.IncreaseReference(1745), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1664) != 0, ConditionEditorTable.IncreaseReference(1668) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(1768), AssemblyProviderEditorTable.IncreaseReference(1795), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1672) != 0, ConditionEditorTable.IncreaseReference(1676) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(1824), AssemblyProviderEditorTable.IncreaseReference(1853), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1680) != 0, ConditionEditorTable.IncreaseReference(1684) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(1886), AssemblyProviderEditorTable.IncreaseReference(1925), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1688) != 0, ConditionEditorTable.IncreaseReference(1692) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(1970), AssemblyProviderEditorTable.IncreaseReference(1985), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1696) != 0, ConditionEditorTable.IncreaseReference(1700) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2028), AssemblyProviderEditorTable.IncreaseReference(2063), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1704) != 0, ConditionEditorTable.IncreaseReference(1708) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(24), AssemblyProviderEditorTable.IncreaseReference(2104), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1712) != 0, ConditionEditorTable.IncreaseReference(1716) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2159), AssemblyProviderEditorTable.IncreaseReference(2186), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1720) != 0, ConditionEditorTable.IncreaseReference(1724) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2215), AssemblyProviderEditorTable.IncreaseReference(2215), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1728) != 0, ConditionEditorTable.IncreaseReference(1732) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2224), AssemblyProviderEditorTable.IncreaseReference(2243), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1736) != 0, ConditionEditorTable.IncreaseReference(1740) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2264), AssemblyProviderEditorTable.IncreaseReference(2264), OptionsSiteEditorTable.IncreaseReference(FileTypeEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1744) != 0, ConditionEditorTable.IncreaseReference(1748) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2277), AssemblyProviderEditorTable.IncreaseReference(2302), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1752) != 0, ConditionEditorTable.IncreaseReference(1756) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2329), AssemblyProviderEditorTable.IncreaseReference(2358), OptionsSiteEditorTable.IncreaseReference(DeploymentStackEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1760) != 0, ConditionEditorTable.IncreaseReference(1764) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2391), AssemblyProviderEditorTable.IncreaseReference(2414), OptionsSiteEditorTable.IncreaseReference(DeploymentStackEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1768) != 0, ConditionEditorTable.IncreaseReference(1772) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2441), AssemblyProviderEditorTable.IncreaseReference(2462), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1776) != 0, ConditionEditorTable.IncreaseReference(1780) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2485), AssemblyProviderEditorTable.IncreaseReference(2518), OptionsSiteEditorTable.IncreaseReference(MenuSerializerEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1784) != 0, ConditionEditorTable.IncreaseReference(1788) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2555), AssemblyProviderEditorTable.IncreaseReference(2586), OptionsSiteEditorTable.IncreaseReference(MenuSerializerEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1792) != 0, ConditionEditorTable.IncreaseReference(1796) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2621), AssemblyProviderEditorTable.IncreaseReference(2652), OptionsSiteEditorTable.IncreaseReference(MenuSerializerEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1800) != 0, ConditionEditorTable.IncreaseReference(1804) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2687), AssemblyProviderEditorTable.IncreaseReference(2714), OptionsSiteEditorTable.IncreaseReference(MenuSerializerEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1808) != 0, ConditionEditorTable.IncreaseReference(1812) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2743), AssemblyProviderEditorTable.IncreaseReference(2780), OptionsSiteEditorTable.IncreaseReference(DeploymentStackEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1816) != 0, ConditionEditorTable.IncreaseReference(1820) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2809), AssemblyProviderEditorTable.IncreaseReference(2842), OptionsSiteEditorTable.IncreaseReference(MenuSerializerEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1824) != 0, ConditionEditorTable.IncreaseReference(1828) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2877), AssemblyProviderEditorTable.IncreaseReference(2896), OptionsSiteEditorTable.IncreaseReference(MenuSerializerEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1832) != 0, ConditionEditorTable.IncreaseReference(1836) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2917), AssemblyProviderEditorTable.IncreaseReference(2917), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1840) != 0, ConditionEditorTable.IncreaseReference(1844) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(2928), AssemblyProviderEditorTable.IncreaseReference(2979), OptionsSiteEditorTable.IncreaseReference(DeviceConverterEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1848) != 0, ConditionEditorTable.IncreaseReference(1852) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(3002), AssemblyProviderEditorTable.IncreaseReference(3047), OptionsSiteEditorTable.IncreaseReference(DeploymentStackEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1856) != 0, ConditionEditorTable.IncreaseReference(1860) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(3064), AssemblyProviderEditorTable.IncreaseReference(3117), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1864) != 0, ConditionEditorTable.IncreaseReference(1868) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(3142), AssemblyProviderEditorTable.IncreaseReference(3161), OptionsSiteEditorTable.IncreaseReference(DeploymentStackEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1872) != 0, ConditionEditorTable.IncreaseReference(1876) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(3200), AssemblyProviderEditorTable.IncreaseReference(3223), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1880) != 0, ConditionEditorTable.IncreaseReference(1884) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(3248), AssemblyProviderEditorTable.IncreaseReference(3267), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1888) != 0, ConditionEditorTable.IncreaseReference(1892) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(3288), AssemblyProviderEditorTable.IncreaseReference(3319), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1896) != 0, ConditionEditorTable.IncreaseReference(1900) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(3354), AssemblyProviderEditorTable.IncreaseReference(3354), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1904) != 0, ConditionEditorTable.IncreaseReference(1908) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(1397), AssemblyProviderEditorTable.IncreaseReference(1397), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1912) != 0, ConditionEditorTable.IncreaseReference(1916) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(3395), AssemblyProviderEditorTable.IncreaseReference(3395), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1920) != 0, ConditionEditorTable.IncreaseReference(1924) != 0);
                DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(3412), AssemblyProviderEditorTable.IncreaseReference(3412), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1928) != 0, ConditionEditorTable.IncreaseReference(1932) != 0);
                // Iterates the argument list that the constructor filled. Only the two arguments
                // registered there can match the keys tested below.
                enumerator = BitmapCollectionEditorTable.IncreaseReference(CommandManagerEditorTable.IncreaseReference(this));
                try
                {
                    while (QueueProviderEditorTable.IncreaseReference(ref enumerator))
                    {
                        current = ProcessCollectionEditorTable.IncreaseReference(ref enumerator);
                        // Only the argument whose name equals the static reason key is read here,
                        // and its value is discarded. The value does not decide the branch taken
                        // below.
                        if (ClientFactoryEditorTable.IncreaseReference(EditorConverterEditorTable.IncreaseReference(current), reason))
                        {
                            string blob = MenuItemInfoEditorTable.IncreaseReference(current, DockingPaneSetEditorTable.IncreaseReference(request));
                        }
                        else
                        {
                            // An argument matching neither static key is skipped. Unknown
                            // arguments therefore leave the flag at its initial value instead of
                            // causing an error.
                            if (!ClientFactoryEditorTable.IncreaseReference(EditorConverterEditorTable.IncreaseReference(current), previousGenerator))
                            {
                                continue;
                            }
                            // A value that cannot be converted by the call below does not abort
                            // the request. The catch assigns a fixed flag value, so a malformed
                            // argument still yields a response.
                            try
                            {
                                flag = DialogInvokerEditorTable.IncreaseReference(MenuItemInfoEditorTable.IncreaseReference(current, DockingPaneSetEditorTable.IncreaseReference(request)));
                            }
                            catch (Exception)
                            {
                                // This assignment is the only fallback after a conversion failure.
                                // It replaces any flag value set by an earlier argument in the
                                // same loop.
                                flag = ConditionEditorTable.IncreaseReference(1936) != 0;
                            }
                        }
                    }
                }
                finally
                {
                    // The enumerator is a struct copied into a local. Disposing it in the finally
                    // block releases it even when a conversion in the loop throws.
                    enumerator.Dispose();
                }
                // The numeric value is read only after the loop has finished, so argument parsing
                // cannot be affected by it. It is passed to the command path and also appears in
                // the exception report.
                num = ImageSerializerEditorTable.IncreaseReference(request);
                // The flag picks between the two paths. When it is false the command runs with the
                // request's numeric value. When it is true an extra entry is written and the
                // help-text overload answers instead.
                if (!flag)
                {
                    num2 = IncreaseReference(request, builder, num, base.container, w, base.parentFilter);
                }
                else
                {
                    DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(92), AssemblyProviderEditorTable.IncreaseReference(92), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(1940) != 0, ConditionEditorTable.IncreaseReference(1944) != 0);
                    num2 = IncreaseReference(request, builder);
                }
                // Both branches store their integer result in num2, and it is written to the
                // builder exactly once here. A new branch must also set num2, or the initial 0 is
                // written.
                ViewContextEditorTable.IncreaseReference(builder, num2);
            }
            catch (Exception ex)
            {
                // Every local is passed to the exception report, including the enumerator and the
                // current argument. A failure can then be traced to the argument being processed.
                // The exception is rethrown unchanged.
                DatabaseCollectionEditorTable.BatchBuildTemplate(ex, (object)this, (object)request, (object)builder, (object)flag, (object)num, (object)num2, (object)enumerator, (object)current);
                throw;
            }
        }

        /// <summary>
        /// Writes the help text as two composed blocks. Each block is an object array filled slot
        /// by slot and handed to the builder in one call. Returns a fixed integer that the caller
        /// writes to the response.
        /// </summary>
        private int IncreaseReference(DraroTecRequest request, ResponseBuilder builder)
        {
            try
            {
                ResponseBuilder responseBuilder = builder;
                // The array length and every index come from the same lookup table. Adding a slot
                // requires both a larger length and a new index, otherwise the assignment throws
                // IndexOutOfRangeException.
                object[] obj = RegistryProviderEditorTable.IncreaseReference(ConditionEditorTable.IncreaseReference(1948));
                obj[ConditionEditorTable.IncreaseReference(1952)] = AssemblyProviderEditorTable.IncreaseReference(3425);
                obj[ConditionEditorTable.IncreaseReference(1956)] = AssemblyProviderEditorTable.IncreaseReference(3444);
                obj[ConditionEditorTable.IncreaseReference(1960)] = AssemblyProviderEditorTable.IncreaseReference(3455);
                obj[ConditionEditorTable.IncreaseReference(1964)] = AssemblyProviderEditorTable.IncreaseReference(3470);
                obj[ConditionEditorTable.IncreaseReference(1968)] = AssemblyProviderEditorTable.IncreaseReference(3513);
                obj[ConditionEditorTable.IncreaseReference(1972)] = AssemblyProviderEditorTable.IncreaseReference(3513);
                obj[ConditionEditorTable.IncreaseReference(1976)] = AssemblyProviderEditorTable.IncreaseReference(3534);
                obj[ConditionEditorTable.IncreaseReference(1980)] = AssemblyProviderEditorTable.IncreaseReference(3543);
                obj[ConditionEditorTable.IncreaseReference(1984)] = AssemblyProviderEditorTable.IncreaseReference(3602);
                obj[ConditionEditorTable.IncreaseReference(1988)] = AssemblyProviderEditorTable.IncreaseReference(3605);
                obj[ConditionEditorTable.IncreaseReference(1992)] = AssemblyProviderEditorTable.IncreaseReference(3660);
                obj[ConditionEditorTable.IncreaseReference(1996)] = AssemblyProviderEditorTable.IncreaseReference(3733);
                obj[ConditionEditorTable.IncreaseReference(2000)] = AssemblyProviderEditorTable.IncreaseReference(3738);
                obj[ConditionEditorTable.IncreaseReference(2004)] = AssemblyProviderEditorTable.IncreaseReference(3761);
                obj[ConditionEditorTable.IncreaseReference(2008)] = AssemblyProviderEditorTable.IncreaseReference(3810);
                obj[ConditionEditorTable.IncreaseReference(2012)] = AssemblyProviderEditorTable.IncreaseReference(3819);
                obj[ConditionEditorTable.IncreaseReference(2016)] = AssemblyProviderEditorTable.IncreaseReference(3828);
                obj[ConditionEditorTable.IncreaseReference(2020)] = ConditionEditorTable.IncreaseReference(2024);
                obj[ConditionEditorTable.IncreaseReference(2028)] = ConditionEditorTable.IncreaseReference(2032);
                obj[ConditionEditorTable.IncreaseReference(2036)] = ConditionEditorTable.IncreaseReference(2040);
                obj[ConditionEditorTable.IncreaseReference(2044)] = ConditionEditorTable.IncreaseReference(2048);
                obj[ConditionEditorTable.IncreaseReference(2052)] = ConditionEditorTable.IncreaseReference(2056);
                obj[ConditionEditorTable.IncreaseReference(2060)] = ConditionEditorTable.gp(2064);
                obj[ConditionEditorTable.IncreaseReference(2072)] = ConditionEditorTable.gp(2076);
                obj[ConditionEditorTable.IncreaseReference(2084)] = AssemblyProviderEditorTable.IncreaseReference(3847);
                obj[ConditionEditorTable.IncreaseReference(2088)] = AssemblyProviderEditorTable.IncreaseReference(3534);
                obj[ConditionEditorTable.IncreaseReference(2092)] = AssemblyProviderEditorTable.IncreaseReference(3876);
                obj[ConditionEditorTable.IncreaseReference(2096)] = AssemblyProviderEditorTable.IncreaseReference(3885);
                obj[ConditionEditorTable.IncreaseReference(2100)] = ConditionEditorTable.IncreaseReference(2104);
                obj[ConditionEditorTable.IncreaseReference(2108)] = AssemblyProviderEditorTable.IncreaseReference(4103);
                obj[ConditionEditorTable.IncreaseReference(2112)] = AssemblyProviderEditorTable.IncreaseReference(4114);
                obj[ConditionEditorTable.IncreaseReference(2116)] = AssemblyProviderEditorTable.IncreaseReference(4129);
                obj[ConditionEditorTable.IncreaseReference(2120)] = AssemblyProviderEditorTable.IncreaseReference(3602);
                obj[ConditionEditorTable.IncreaseReference(2124)] = AssemblyProviderEditorTable.IncreaseReference(4152);
                obj[ConditionEditorTable.IncreaseReference(2128)] = AssemblyProviderEditorTable.IncreaseReference(4157);
                obj[ConditionEditorTable.IncreaseReference(2132)] = AssemblyProviderEditorTable.IncreaseReference(4157);
                // The last slot of each block carries a value taken from the request, so the help
                // text reflects the incoming request rather than only fixed strings.
                obj[ConditionEditorTable.IncreaseReference(2136)] = FormOptionsEditorTable.IncreaseReference(request);
                DatabaseHelperEditorTable.IncreaseReference(responseBuilder, obj);
                ResponseBuilder responseBuilder2 = builder;
                object[] obj2 = RegistryProviderEditorTable.IncreaseReference(ConditionEditorTable.IncreaseReference(2140));
                obj2[ConditionEditorTable.IncreaseReference(2144)] = AssemblyProviderEditorTable.IncreaseReference(4184);
                obj2[ConditionEditorTable.IncreaseReference(2148)] = AssemblyProviderEditorTable.IncreaseReference(3444);
                obj2[ConditionEditorTable.IncreaseReference(2152)] = AssemblyProviderEditorTable.IncreaseReference(4223);
                obj2[ConditionEditorTable.IncreaseReference(2156)] = AssemblyProviderEditorTable.IncreaseReference(4244);
                // Empty strings hold their positions in the block so that the slots after them
                // keep the indices the builder expects.
                obj2[ConditionEditorTable.IncreaseReference(2160)] = "";
                obj2[ConditionEditorTable.IncreaseReference(2164)] = "";
                obj2[ConditionEditorTable.IncreaseReference(2168)] = "";
                obj2[ConditionEditorTable.IncreaseReference(2172)] = "";
                obj2[ConditionEditorTable.IncreaseReference(2176)] = AssemblyProviderEditorTable.IncreaseReference(4291);
                obj2[ConditionEditorTable.IncreaseReference(2180)] = AssemblyProviderEditorTable.IncreaseReference(4294);
                obj2[ConditionEditorTable.IncreaseReference(2184)] = AssemblyProviderEditorTable.IncreaseReference(4347);
                obj2[ConditionEditorTable.IncreaseReference(2188)] = AssemblyProviderEditorTable.IncreaseReference(3733);
                obj2[ConditionEditorTable.IncreaseReference(2192)] = AssemblyProviderEditorTable.IncreaseReference(4420);
                obj2[ConditionEditorTable.IncreaseReference(2196)] = AssemblyProviderEditorTable.IncreaseReference(4443);
                obj2[ConditionEditorTable.IncreaseReference(2200)] = AssemblyProviderEditorTable.IncreaseReference(4492);
                obj2[ConditionEditorTable.IncreaseReference(2204)] = AssemblyProviderEditorTable.IncreaseReference(3819);
                obj2[ConditionEditorTable.IncreaseReference(2208)] = AssemblyProviderEditorTable.IncreaseReference(3828);
                obj2[ConditionEditorTable.IncreaseReference(2212)] = ConditionEditorTable.IncreaseReference(2216);
                obj2[ConditionEditorTable.IncreaseReference(2220)] = ConditionEditorTable.IncreaseReference(2224);
                obj2[ConditionEditorTable.IncreaseReference(2228)] = ConditionEditorTable.IncreaseReference(2232);
                obj2[ConditionEditorTable.IncreaseReference(2236)] = ConditionEditorTable.IncreaseReference(2240);
                obj2[ConditionEditorTable.IncreaseReference(2244)] = ConditionEditorTable.IncreaseReference(2248);
                obj2[ConditionEditorTable.IncreaseReference(2252)] = ConditionEditorTable.gp(2256);
                obj2[ConditionEditorTable.IncreaseReference(2264)] = ConditionEditorTable.gp(2268);
                obj2[ConditionEditorTable.IncreaseReference(2276)] = "";
                obj2[ConditionEditorTable.IncreaseReference(2280)] = AssemblyProviderEditorTable.IncreaseReference(4501);
                obj2[ConditionEditorTable.IncreaseReference(2284)] = "";
                obj2[ConditionEditorTable.IncreaseReference(2288)] = "";
                obj2[ConditionEditorTable.IncreaseReference(2292)] = ConditionEditorTable.IncreaseReference(2296);
                obj2[ConditionEditorTable.IncreaseReference(2300)] = AssemblyProviderEditorTable.IncreaseReference(4512);
                obj2[ConditionEditorTable.IncreaseReference(2304)] = AssemblyProviderEditorTable.IncreaseReference(4523);
                obj2[ConditionEditorTable.IncreaseReference(2308)] = AssemblyProviderEditorTable.IncreaseReference(4129);
                obj2[ConditionEditorTable.IncreaseReference(2312)] = AssemblyProviderEditorTable.IncreaseReference(4538);
                obj2[ConditionEditorTable.IncreaseReference(2316)] = AssemblyProviderEditorTable.IncreaseReference(4541);
                obj2[ConditionEditorTable.IncreaseReference(2320)] = AssemblyProviderEditorTable.IncreaseReference(4548);
                obj2[ConditionEditorTable.IncreaseReference(2324)] = AssemblyProviderEditorTable.IncreaseReference(4548);
                obj2[ConditionEditorTable.IncreaseReference(2328)] = FormOptionsEditorTable.IncreaseReference(request);
                DatabaseHelperEditorTable.IncreaseReference(responseBuilder2, obj2);
                return ConditionEditorTable.IncreaseReference(2332);
            }
            catch (Exception ex)
            {
                // Any failure while composing help is reported together with the request and
                // builder, then rethrown so the caller's own handler also sees it.
                DatabaseCollectionEditorTable.ListSymbol(ex, (object)this, (object)request, (object)builder);
                throw;
            }
        }

        /// <summary>
        /// The keys are assigned once, before any instance exists. The constructor's registrations
        /// and the matching in the request handler therefore always compare against the same
        /// strings.
        /// </summary>
        static AssemblyLoaderEditorTable()
        {
            reason = AssemblyProviderEditorTable.IncreaseReference(5978);
            previousGenerator = AssemblyProviderEditorTable.IncreaseReference(6003);
            childAddress = AssemblyProviderEditorTable.IncreaseReference(6032);
        }
    }
}
