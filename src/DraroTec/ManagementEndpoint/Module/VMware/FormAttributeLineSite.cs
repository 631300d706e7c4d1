/*
 * Finds the path of a module DLL by trying a fixed sequence of candidate locations and returning
 * the first one that is accepted. It first takes a path read directly from a registry value. It
 * then reads an install folder from one of two registry keys and probes the DLL under that folder
 * and under a subfolder of it. Next it probes a fixed directory, and after that it builds a path
 * through one subfolder of a table-named directory, chosen after sorting by creation time. The two
 * private registry readers share one open, read and release pattern, and each returns "" when its
 * key cannot be opened.
 */
using System;
using Microsoft.Win32;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    public sealed class FormAttributeLineSite
    {
        /// <summary>
        /// Set once in the static initializer; every candidate location below combines a folder
        /// with this same file name.
        /// </summary>
        public static string DllFileName = AddinTokenLineSite.DisposeTreeNode(7575);

        /// <summary>
        /// Returns an empty string when no candidate is accepted. Throughout this method the
        /// OptionsTableLineSite test acts as the "no value" check, and the TextFileInfoLineSite
        /// test decides whether a built path is returned.
        /// </summary>
        public static string GetVMwareNetModuleDllPath()
        {
            String vsphere = null;
            String vCenterTmcKey = null;
            string path = null;
            String processCmd = null;
            string program_x86_installs = null;
            String vmwareKey = null;
            String tomcatPath = null;
            System.IO.DirectoryInfo[] directoryInfos = null;
            System.IO.DirectoryInfo newestDir = null;
            try
            {
                // A path stored directly in the registry takes priority over every probed
                // location.
                vsphere = GetDllPathFromRegistry();
                if (!OptionsTableLineSite.DisposeTreeNode(vsphere))
                    return vsphere;

                vCenterTmcKey = AddinTokenLineSite.DisposeTreeNode(6832);

                // The second registry key is read only when the first one yields no install
                // folder.
                path = GetInstallPath(AddinTokenLineSite.DisposeTreeNode(6949));
                if (OptionsTableLineSite.DisposeTreeNode(path))
                    path = GetInstallPath(vCenterTmcKey);

                if (!OptionsTableLineSite.DisposeTreeNode(path))
                {
                    vmwareKey = ContextStackLineSite.DisposeTreeNode(path, DllFileName);
                    if (TextFileInfoLineSite.DisposeTreeNode(vmwareKey))
                        return vmwareKey;

                    // Second try under the same install folder: the DLL inside a fixed subfolder
                    // rather than at the folder root.
                    tomcatPath = FormScopeLineSite.DisposeTreeNode(path, AddinTokenLineSite.DisposeTreeNode(7042), DllFileName);
                    if (TextFileInfoLineSite.DisposeTreeNode(tomcatPath))
                        return tomcatPath;


                }

                processCmd = ContextStackLineSite.DisposeTreeNode(AddinTokenLineSite.DisposeTreeNode(7111), DllFileName);
                if (TextFileInfoLineSite.DisposeTreeNode(processCmd))
                    return processCmd;

                program_x86_installs = AddinTokenLineSite.DisposeTreeNode(7289);
                // The directory search runs only when the XmlFileEditorLineSite test holds for
                // that directory.
                if (XmlFileEditorLineSite.DisposeTreeNode(program_x86_installs))
                {
                    directoryInfos = StoreTreeLineSite.DisposeTreeNode(ProjectTreeLineSite.DisposeTreeNode(program_x86_installs));
                    // The comparator passes dir2's creation value first and dir1's second, which
                    // reverses the usual ascending comparison; the element at the table-supplied
                    // index is then taken as newestDir.
                    Array.Sort(directoryInfos, delegate (System.IO.DirectoryInfo dir1, System.IO.DirectoryInfo dir2)
                    {
                        DateTime dir2Created = DriveAttributeLineSite.DisposeTreeNode(dir2);
                        return ClientLoaderLineSite.DisposeTreeNode(ref dir2Created, DriveAttributeLineSite.DisposeTreeNode(dir1));
                    });
                    if (directoryInfos != null)
                    {
                        newestDir = directoryInfos[ImageEventArgsLineSite.DisposeTreeNode(7032)];
                        // Unlike the other candidates, this four-part path is returned without the
                        // TextFileInfoLineSite test.
                        return DialogEventArgsLineSite.DisposeTreeNode(new object[] { program_x86_installs, newestDir,
                            AddinTokenLineSite.DisposeTreeNode(7429), DllFileName });
                    }

                }

                processCmd = ContextStackLineSite.DisposeTreeNode(AddinTokenLineSite.DisposeTreeNode(7111), DllFileName);
                if (TextFileInfoLineSite.DisposeTreeNode(processCmd))
                    return processCmd;

                return string.Empty;
            }
            catch (Exception e)
            {
                // Passes the exception and every local collected so far to MethodManagerLineSite,
                // then uses a bare throw so the original stack trace is kept.
                MethodManagerLineSite.AllocateComponent(e, vsphere, vCenterTmcKey, path, processCmd, program_x86_installs, vmwareKey, tomcatPath, directoryInfos, newestDir);
                throw;
            }
        }

        /// <summary>
        /// Opens a fixed subkey under HKLM and returns one of its values converted to a string, or
        /// "" when the key cannot be opened. Exceptions are logged together with the key path and
        /// handle, then rethrown.
        /// </summary>
        private static String GetDllPathFromRegistry()
        {
            String keyPath = null;
            RegistryKey key = null;
            string installPath = null;
            try
            {
                keyPath = AddinTokenLineSite.DisposeTreeNode(7432);
                key = PluginProviderLineSite.DisposeTreeNode(Microsoft.Win32.Registry.LocalMachine, keyPath, (Microsoft.Win32.RegistryKeyPermissionCheck)ImageEventArgsLineSite.DisposeTreeNode(7056));
                try
                {
                    if (key != null)
                    {
                        installPath = ActionSettingsLineSite.DisposeTreeNode(ControlEditorLineSite.DisposeTreeNode(key, AddinTokenLineSite.DisposeTreeNode(7531)));
                        ClientServiceLineSite.DisposeTreeNode(key);
                        DialogHelperLineSite.DisposeTreeNode(key);
                        return installPath;
                    }
                    return "";
                }
                finally
                {
                    // The finally block runs after either return, so LineFactoryLineSite receives
                    // the handle on every path where the key was opened, including when reading
                    // the value throws.
                    if (key != null)
                    {
                        LineFactoryLineSite.DisposeTreeNode(key);
                    }
                }

            }
            catch (Exception e)
            {
                MethodManagerLineSite.InsertTemplate(e, keyPath, key, installPath);
                throw;
            }
        }
        /// <summary>
        /// Follows the same pattern as GetDllPathFromRegistry, but the caller chooses the subkey
        /// and a different value name is read. GetVMwareNetModuleDllPath calls it once or twice,
        /// each time with a different key.
        /// </summary>
        private static string GetInstallPath(String keyPath)
        {
            RegistryKey key = null;
            string installPath = null;
            try
            {
                key = PluginProviderLineSite.DisposeTreeNode(Microsoft.Win32.Registry.LocalMachine, keyPath, (Microsoft.Win32.RegistryKeyPermissionCheck)ImageEventArgsLineSite.DisposeTreeNode(7060));
                try
                {
                    if (key != null)
                    {
                        installPath = ActionSettingsLineSite.DisposeTreeNode(ControlEditorLineSite.DisposeTreeNode(key, AddinTokenLineSite.DisposeTreeNode(7552)));
                        ClientServiceLineSite.DisposeTreeNode(key);
                        DialogHelperLineSite.DisposeTreeNode(key);
                        return installPath;
                    }
                    return "";
                }
                finally
                {
                    if (key != null)
                    {
                        LineFactoryLineSite.DisposeTreeNode(key);
                    }
                }
            }
            catch (Exception ex)
            {
                MethodManagerLineSite.InsertTemplate(ex, keyPath, key, installPath);
                throw;
            }
        }

    }
}
