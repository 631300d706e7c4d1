/*
 * Applies one power or guest-state operation to each selected virtual machine on a host.
 * HandleRequest reads the semicolon-separated VM reference list and the command code from the
 * registered arguments. It passes them, with the base class's Host, Port and IsSSL, to
 * ExecuteCommand. ExecuteCommand connects and fetches every virtual machine. For each machine
 * whose reference value is in the list, it compares the command with seven fixed codes and calls
 * the matching operation on the service. The finally block logs the connection out whether the
 * loop finished or threw.
 */
using RoyalCommon;
using RoyalDocument;
using RoyalDocument.SecurityInterface;
using DraroTec.ManagementEndpoint.Module;
using ElreRix;
using System;
using System.Collections.Generic;
using System.Linq;

internal class VMwareExecuteCommandModule : VMwareCommandModuleBase
{
   /// <summary>
   /// The argument names come first, then the seven command codes that ExecuteCommand compares with
   /// the command argument's value using ordinal string equality.
   /// </summary>
   private static readonly string VmListArgument = "argXhSfsTNN";
   private static readonly string CommandArgument = "argYSJRoxZH";
   private static readonly string CommandPowerOn = "argUcXztgsO";
   private static readonly string CommandPowerOff = "argEfpYfmSU";
   private static readonly string CommandSuspend = "argaiIUDzVMm";
   private static readonly string CommandReset = "argVoHocrrWy";
   private static readonly string CommandShutdownGuest = "argByUWQGBJu";
   private static readonly string CommandRebootGuest = "argVgboBdWyF";
   private static readonly string CommandStandbyGuest = "argYKYKHYwwy";

   public override string Name => "Win32VMwareExecuteCommandModule";

   public VMwareExecuteCommandModule()
   {
      Arguments.Add(new RalteBexModuleCommandArgument(VmListArgument, "Addr_0", true, "", true));
      Arguments.Add(new RalteBexModuleCommandArgument(CommandArgument, "Path_1", true, "", true));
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
         else if (argument.Name == CommandArgument)
         {
            path = argument.GetValue(request.Parameters);
         }
      }

      ExecuteCommand(request, responseBuilder, Host, Port, IsSSL, addr, path);
   }

   private static void ExecuteCommand(RoyalCommon.Server.DraroTec.DraroTecRequest request, RoyalCommon.Server.DraroTec.ResponseBuilder responseBuilder, string host, int port, bool isSSL, string vmList, string command)
   {
      ElreRixVirtualMachine[] vms = null;
      List<string> vmNames = null;

      ElreRixService vmware = null;

      try
      {
         vmware = Connect(host, port, request, isSSL);

         vms = vmware.GetVirtualMachines();

         // Empty entries are kept, and each reference value must appear exactly, with the same
         // case, to be selected.
         vmNames = vmList.Split(';', StringSplitOptions.None).ToList();

         if (vms != null)
         {
            foreach (ElreRixVirtualMachine vm in vms)
            {
               if (!vmNames.Contains(vm.Reference.Value))
               {
                  continue;
               }

               ManagedObjectReference vmid;

               vmid = vm.Reference;

               // The result code is set to 0 after each successful operation, so with several
               // matching machines it is set once per machine. PowerOn is the only call that also
               // passes the host taken from the machine's runtime information.
               if (command == CommandPowerOn)
               {
                  vmware.PowerOn(vmid, vm.Runtime.Host);
                  responseBuilder.SetResultCode(0);
               }
               else if (command == CommandPowerOff)
               {
                  vmware.PowerOff(vmid);
                  responseBuilder.SetResultCode(0);
               }
               else if (command == CommandSuspend)
               {
                  vmware.Suspend(vmid);
                  responseBuilder.SetResultCode(0);
               }
               else if (command == CommandReset)
               {
                  vmware.Reset(vmid);
                  responseBuilder.SetResultCode(0);
               }
               else if (command == CommandShutdownGuest)
               {
                  vmware.ShutdownGuest(vmid);
                  responseBuilder.SetResultCode(0);
               }
               else if (command == CommandRebootGuest)
               {
                  vmware.RebootGuest(vmid);
                  responseBuilder.SetResultCode(0);
               }
               else if (command == CommandStandbyGuest)
               {
                  vmware.StandbyGuest(vmid);
                  responseBuilder.SetResultCode(0);
               }
               else
               {
                  // An unknown command throws only once a machine matches. An unknown code with no
                  // matching machine therefore ends without error and without a result code being
                  // set here. A throw on a later machine leaves the operations already applied to
                  // earlier machines in place.
                  throw new ArgumentException(string.Concat(cmhzx.jqqvy(32448), command, cmhzx.jqqvy(32485)));
               }
            }
         }
      }
      catch (Exception ex)
      {
         // A matching message with an inner exception rethrows the inner exception; every other
         // exception propagates unchanged.
         if (ex.Message == cmhzx.jqqvy(32507) && ex.InnerException != null)
         {
            throw ex.InnerException;
         }

         throw;
      }
      finally
      {
         // Runs whether the steps above finished or threw.
         vmware?.Logout(cmhzx.jqqvy(32480));
      }
   }
}
