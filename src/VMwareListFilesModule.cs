/*
 * Lists the files at one path inside each selected virtual machine and returns them as rows of a
 * four-column result. HandleRequest reads the VM reference list and the path, then declares the
 * columns. It then calls ListFiles, which connects, fetches every virtual machine and adds one row
 * per machine whose reference value appears in the semicolon-separated list. The finally block
 * logs out the session whether or not a step threw.
 */
using RoyalCommon;
using RoyalDocument;
using RoyalDocument.SecurityInterface;
using DraroTec.ManagementEndpoint.Module;
using ElreRix;
using System;
using System.Collections.Generic;
using System.Linq;

internal class VMwareListFilesModule : VMwareCommandModuleBase
{
   private static readonly string VmListArgument = "argsNSYDbbh";
   private static readonly string PathArgument = "argRvkkMGzH";

   public override string Name => "Win32VMwareListFilesCommandModule";

   public VMwareListFilesModule()
   {
      Arguments.Add(new RalteBexModuleCommandArgument(VmListArgument, "Addr_0", true, "", true));
      // The path argument is registered with "none" as its fourth value, where every other
      // argument in these modules uses an empty string.
      Arguments.Add(new RalteBexModuleCommandArgument(PathArgument, "Path_1", true, "none", true));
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

      // The columns must be declared before ListFiles adds rows. Their order matches each row's
      // values: reference value, path, file listing text, user name. Only the last column is
      // created with its fourth argument set to true.
      responseBuilder.AddColumn(cmhzx.jqqvy(32234), cmhzx.jqqvy(32234), typeof(string), false, false);
      responseBuilder.AddColumn(cmhzx.jqqvy(31758), cmhzx.jqqvy(31749), typeof(string), false, false);
      responseBuilder.AddColumn(cmhzx.jqqvy(32247), cmhzx.jqqvy(32247), typeof(string), false, false);
      responseBuilder.AddColumn(cmhzx.jqqvy(32228), cmhzx.jqqvy(32228), typeof(string), true, false);
      ListFiles(request, responseBuilder, Host, Port, IsSSL, addr, path);
   }

   private static void ListFiles(RoyalCommon.Server.DraroTec.DraroTecRequest request, RoyalCommon.Server.DraroTec.ResponseBuilder responseBuilder, string host, int port, bool isSSL, string vmList, string path)
   {
      ElreRixVirtualMachine[] vms = null;
      List<string> vmNames = null;

      ElreRixService vmware = null;

      try
      {
         vmware = Connect(host, port, request, isSSL);

         vms = vmware.GetVirtualMachines();

         vmNames = vmList.Split(';', StringSplitOptions.None).ToList();

         if (vms != null)
         {
            foreach (ElreRixVirtualMachine vm in vms)
            {
               if (!vmNames.Contains(vm.Reference.Value))
               {
                  continue;
               }

               string filesList;

               filesList = vmware.ListFiles(vm.Reference, path);

               // One row is added per matching machine. When no machine matches, no rows are
               // added, but the declared columns remain.
               responseBuilder.AddRow(new object[]{
                  vm.Reference.Value,
                  path,
                  filesList,
                  request.UserName
               });
            }
         }
      }
      catch (Exception ex)
      {
         if (ex.Message == cmhzx.jqqvy(31769) && ex.InnerException != null)
         {
            throw ex.InnerException;
         }

         throw;
      }
      finally
      {
         // Runs whether the steps above finished or threw.
         vmware?.Logout(path);
      }
   }
}
