/*
 * Deletes a file at one path inside each selected virtual machine on a host. HandleRequest lets
 * the base class run, checks the request's parameters, and reads the semicolon-separated VM
 * reference list and the path from the registered arguments. It passes them, with the base class's
 * Host, Port and IsSSL, to DeleteFile. DeleteFile connects, fetches every virtual machine and
 * deletes the path on each machine whose reference value is in the list, and its finally block
 * logs out whether or not a step threw.
 */
using RoyalCommon;
using RoyalDocument;
using RoyalDocument.SecurityInterface;
using DraroTec.ManagementEndpoint.Module;
using ElreRix;
using System;
using System.Collections.Generic;
using System.Linq;

internal class VMwareDeleteFileModule : VMwareCommandModuleBase
{
   public override string Name => "Win32VMwareDeleteFileCommandModule";

   public VMwareDeleteFileModule()
   {
      Arguments.Add(new RalteBexModuleCommandArgument(VmListArgument, "Addr_0", true, "", true));
      Arguments.Add(new RalteBexModuleCommandArgument(PathArgument, "Path_0", true, "", true));
   }

   public override void HandleRequest(RoyalCommon.Server.DraroTec.DraroTecRequest request, RoyalCommon.Server.DraroTec.ResponseBuilder responseBuilder)
   {
      base.HandleRequest(request, responseBuilder);

      ValidateArguments(request.Parameters);

      string addr = string.Empty;
      string path = string.Empty;

      foreach (RalteBexModuleCommandArgument argument in Arguments)
      {
         if (argument.Name == VmListArgument)
         {
            addr = argument.GetValue(request.Parameters);
         }
         else if (argument.Name == PathArgument)
         {
            path = argument.GetValue(request.Parameters);
         }
      }

      DeleteFile(request, responseBuilder, Host, Port, IsSSL, addr, path);
   }

   private static void DeleteFile(RoyalCommon.Server.DraroTec.DraroTecRequest request, RoyalCommon.Server.DraroTec.ResponseBuilder responseBuilder, string host, int port, bool isSSL, string vmList, string path)
   {
      if (responseBuilder == null)
      {
         throw new ArgumentNullException("WM wrongUsage");
      }

      ElreRixVirtualMachine[] vms = null;
      List<string> vmNames = null;

      ElreRixService vmware = null;

      try
      {
         vmware = Connect(host, port, request, isSSL);

         vms = vmware.GetVirtualMachines();

         // Split keeps empty entries, so "vm-1;;vm-2" yields three names, one of them empty.
         // List.Contains compares exactly and case-sensitively, so a machine whose reference value
         // is not written verbatim in the list is skipped.
         vmNames = vmList.Split(';', StringSplitOptions.None).ToList();

         if (vms != null)
         {
            foreach (ElreRixVirtualMachine vm in vms)
            {
               if (!vmNames.Contains(vm.Reference.Value))
               {
                  continue;
               }

               vmware.DeleteFile(vm.Reference, path);
            }
         }
      }
      catch (Exception ex)
      {
         // An exception with this particular message that wraps another is replaced by its inner
         // exception; any other exception propagates unchanged through the bare throw.
         if (ex.Message == cmhzx.jqqvy(32293) && ex.InnerException != null)
         {
            throw ex.InnerException;
         }

         throw;
      }
      finally
      {
         // Runs whether the steps above finished or threw.
         vmware?.Logout(cmhzx.jqqvy(32298));
      }
   }

   private static readonly string VmListArgument = "argLtzqNSxv";
   private static readonly string PathArgument = "dbva5C893j";
}
