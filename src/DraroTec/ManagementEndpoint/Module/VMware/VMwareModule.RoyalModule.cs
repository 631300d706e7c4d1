using System;
using System.Collections.Generic;
using System.Linq;
using RoyalCommon.Server.DraroTec;
using DraroTec.ManagementEndpoint.Module;
using ElreRix;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    /// <summary>
    /// Applies one power action to every virtual machine whose managed-object ID appears in the
    /// semicolon-separated list argument.
    /// </summary>
    internal class VMwarePowerActionModule : VMwareModuleBase
    {
        private static readonly string VirtualMachinesArgumentName = "코어엔드포인트_관리자_패스워드";
        private static readonly string ActionArgumentName = "코어엔드포인트_관리자_패스워드확인";
        private static readonly string PowerOnAction = "poweron";
        private static readonly string PowerOffAction = "poweroff";
        private static readonly string ResetAction = "reset";
        private static readonly string SuspendAction = "suspend";
        private static readonly string ShutdownAction = "shutdown";
        private static readonly string RebootAction = "reboot";
        private static readonly string StandbyAction = "standby";

        public override string Name
        {
            get
            {
                return "뮤트vmware엔티티를연결";
            }
        }

        public VMwarePowerActionModule()
        {
            this.Arguments.Add(new RalteBexModuleCommandArgument(VirtualMachinesArgumentName, "VMware 접속용 설정 비밀번호를 입력합니다.", true, string.Empty, true));
            this.Arguments.Add(new RalteBexModuleCommandArgument(ActionArgumentName, "VMware 접속용 설정 비밀번호 확인을 한번 더 입력합니다.", true, string.Empty, true));
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder responseBuilder)
        {
            this.EnsureBaseHandled(request, responseBuilder);

            string virtualMachineIds = string.Empty;
            string action = string.Empty;

            this.EnsureSessionActive(this.GetRequiredHost(request));
            foreach (RalteBexModuleCommandArgument argument in this.Arguments)
            {
                if (argument.Name == VirtualMachinesArgumentName)
                {
                    virtualMachineIds = argument.GetValue(this.GetRequiredHost(request));
                }
                else if (argument.Name == ActionArgumentName)
                {
                    action = argument.GetValue(this.GetRequiredHost(request));
                }
            }

            // Host, Port and UseSsl come from the base class; only the ID list and action name are
            // read from this module's own arguments.
            ExecutePowerAction(request, responseBuilder, Host, Port, UseSsl, virtualMachineIds, action);
        }

        private static void ExecutePowerAction(DraroTecRequest request, ResponseBuilder responseBuilder, string host, int port, bool useSsl, string virtualMachineIds, string action)
        {
            ElreRixService vmwareService = null;
            try
            {
                vmwareService = CreateVMwareService(host, port, request, useSsl);
                ElreRixVirtualMachine[] virtualMachines = vmwareService.GetVirtualMachines();
                // StringSplitOptions.None keeps empty entries, so an empty argument gives a list
                // holding one empty string. Matching uses exact, case-sensitive List.Contains, so
                // "vm-12;;vm-7" selects vm-12 and vm-7 and never matches on "VM-12".
                List<string> selectedIds = new List<string>(virtualMachineIds.Split(';', StringSplitOptions.None));

                if (virtualMachines != null)
                {
                    foreach (ElreRixVirtualMachine virtualMachine in virtualMachines)
                    {
                        // Listed IDs with no matching machine are skipped without any error or
                        // record.
                        if (selectedIds.Contains(virtualMachine.MoRef.Value))
                        {
                            ManagedObjectReference moRef = virtualMachine.MoRef;
                            // The action is compared exactly, so "PowerOn" does not match
                            // "poweron".
                            if (action == PowerOnAction)
                            {
                                vmwareService.PowerOnVM(moRef, virtualMachine.Runtime.Host);
                                // The result code is set only when a machine matches. If no ID
                                // matches, this method never sets it.
                                responseBuilder.SetResultCode(0);
                            }
                            else if (action == PowerOffAction)
                            {
                                vmwareService.PowerOffVM(moRef);
                                responseBuilder.SetResultCode(0);
                            }
                            else if (action == ResetAction)
                            {
                                vmwareService.ResetVM(moRef);
                                responseBuilder.SetResultCode(0);
                            }
                            else if (action == SuspendAction)
                            {
                                vmwareService.SuspendVM(moRef);
                                responseBuilder.SetResultCode(0);
                            }
                            else if (action == ShutdownAction)
                            {
                                vmwareService.ShutdownGuest(moRef);
                                responseBuilder.SetResultCode(0);
                            }
                            else if (action == RebootAction)
                            {
                                vmwareService.RebootGuest(moRef);
                                responseBuilder.SetResultCode(0);
                            }
                            else if (action == StandbyAction)
                            {
                                vmwareService.StandbyGuest(moRef);
                                responseBuilder.SetResultCode(0);
                            }
                            else
                            {
                                // This throws on the first matching machine, before any action
                                // runs. If nothing matches, an unknown action name raises no
                                // error.
                                throw new Exception(string.Concat("알 수 없는 작업 '", action, "'"));
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // When the wrapper message matches, its inner exception is rethrown so the caller
                // sees the underlying cause. Without an inner exception, the wrapper itself
                // propagates.
                if (exception.Message == "VMware 작업 실패")
                {
                    if (exception.InnerException != null)
                    {
                        throw exception.InnerException;
                    }

                    throw;
                }

                throw;
            }
            finally
            {
                if (vmwareService != null)
                {
                    Disconnect(vmwareService, "가상머신 전원 작업");
                }
            }
        }
    }

    /// <summary>
    /// Runs the command argument once for each selected machine and returns one row per matching
    /// machine.
    /// </summary>
    internal class VMwareVirtualMachineCommandModule : VMwareModuleBase
    {
        private static readonly string VirtualMachinesArgumentName = "가상머신ID목록";
        private static readonly string CommandArgumentName = "명령";

        public override string Name
        {
            get
            {
                return "뮤트vmware엔티티를접속해제";
            }
        }

        public VMwareVirtualMachineCommandModule()
        {
            this.Arguments.Add(new RalteBexModuleCommandArgument(VirtualMachinesArgumentName, "대상 가상머신 ID를 세미콜론으로 구분하여 입력합니다.", true, string.Empty, true));
            this.Arguments.Add(new RalteBexModuleCommandArgument(CommandArgumentName, "실행할 명령을 입력합니다.", true, "상태", true));
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder responseBuilder)
        {
            this.EnsureBaseHandled(request, responseBuilder);

            string virtualMachineIds = string.Empty;
            string command = string.Empty;

            this.EnsureSessionActive(this.GetRequiredHost(request));
            foreach (RalteBexModuleCommandArgument argument in this.Arguments)
            {
                if (argument.Name == VirtualMachinesArgumentName)
                {
                    virtualMachineIds = argument.GetValue(this.GetRequiredHost(request));
                }
                else if (argument.Name == CommandArgumentName)
                {
                    command = argument.GetValue(this.GetRequiredHost(request));
                }
            }

            // The column order here must match the value order in the AddRecord array in
            // ExecuteCommand: ID, command, result, server.
            responseBuilder.AddColumn("ID", "ID", typeof(string), false, false, false);
            responseBuilder.AddColumn("명령", "실행한 명령", typeof(string), false, false, false);
            responseBuilder.AddColumn("결과", "결과", typeof(string), false, false, false);
            responseBuilder.AddColumn("서버", "서버", typeof(string), true, false, false);

            ExecuteCommand(request, responseBuilder, Host, Port, UseSsl, virtualMachineIds, command);
        }

        private static void ExecuteCommand(DraroTecRequest request, ResponseBuilder responseBuilder, string host, int port, bool useSsl, string virtualMachineIds, string command)
        {
            ElreRixService vmwareService = null;
            try
            {
                vmwareService = CreateVMwareService(host, port, request, useSsl);
                ElreRixVirtualMachine[] virtualMachines = vmwareService.GetVirtualMachines();
                // Same selection rules as the power action: exact, case-sensitive IDs, with empty
                // entries kept.
                List<string> selectedIds = new List<string>(virtualMachineIds.Split(';', StringSplitOptions.None));

                if (virtualMachines != null)
                {
                    foreach (ElreRixVirtualMachine virtualMachine in virtualMachines)
                    {
                        if (selectedIds.Contains(virtualMachine.MoRef.Value))
                        {
                            // The command is passed as given to each matching machine. A machine
                            // that is listed twice in the argument still runs only once, because
                            // the loop goes over the machines, not the IDs.
                            string result = vmwareService.RunCommand(virtualMachine.MoRef, command);
                            responseBuilder.AddRecord(new object[] { virtualMachine.MoRef.Value, command, result, request.ServerName });
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                if (exception.Message == "VMware 명령 실패")
                {
                    if (exception.InnerException != null)
                    {
                        throw exception.InnerException;
                    }

                    throw;
                }

                throw;
            }
            finally
            {
                if (vmwareService != null)
                {
                    Disconnect(vmwareService, command);
                }
            }
        }
    }

    /// <summary>
    /// Lists every hypervisor host sorted by name, with its first usable address and maintenance
    /// state.
    /// </summary>
    internal class VMwareListHostSystemModule : VMwareModuleBase
    {
        public override string Name
        {
            get
            {
                return "뮤트vmware하이퍼바이저목록";
            }
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder responseBuilder)
        {
            this.EnsureBaseHandled(request, responseBuilder);

            // The six columns must stay in the same order as the six values in the AddRecord call
            // below.
            responseBuilder.AddColumn("이름", "이름", typeof(string), false, false, false);
            responseBuilder.AddColumn("MoRef", "관리 개체 ID", typeof(string), false, false, false);
            responseBuilder.AddColumn("주소", "주소", typeof(string), false, false, false);
            responseBuilder.AddColumn("유지보수모드확인", "유지보수 모드 확인됨", typeof(bool), false, false, false);
            responseBuilder.AddColumn("유지보수모드", "유지보수 모드", typeof(bool), false, false, false);
            responseBuilder.AddColumn("서버", "서버", typeof(string), false, false, false);

            // The service is created outside the try, so finally only disconnects a service that
            // was actually created.
            ElreRixService vmwareService = CreateVMwareService(Host, Port, request, UseSsl);
            try
            {
                ElreRixHostSystem[] hostSystems = vmwareService.GetHostList();
                Dictionary<string, bool?> maintenanceModes = vmwareService.GetMaintenanceModes(hostSystems);
                // This array is declared once and passed by ref on each pass, so every host's
                // address is read from whatever the call leaves in it.
                string[] ipAddresses = null;

                // Sorting is ordinal and ignores case, so "esx-B" sorts after "ESX-a".
                foreach (ElreRixHostSystem hostSystem in hostSystems.OrderBy(host => host.Name, StringComparer.OrdinalIgnoreCase))
                {
                    string moRefValue = hostSystem.MoRef.Value;
                    bool? inMaintenanceMode;
                    // A host missing from the dictionary leaves inMaintenanceMode null. The row
                    // then shows "checked" false and "maintenance" false, which the checked column
                    // tells apart from a known false.
                    maintenanceModes.TryGetValue(moRefValue, out inMaintenanceMode);
                    hostSystem.GetIpAddresses(ref ipAddresses);
                    // Uses the first non-empty address. If there is none, the host name fills the
                    // address column instead.
                    string address = ipAddresses.FirstOrDefault(ip => !string.IsNullOrEmpty(ip)) ?? hostSystem.Name;
                    responseBuilder.AddRecord(new object[] { hostSystem.Name, moRefValue, address, inMaintenanceMode.HasValue, inMaintenanceMode.GetValueOrDefault(), request.ServerName });
                }

                // The total is the full host count, because no host is filtered out above.
                responseBuilder.SetTotalRecordCount(hostSystems.Length);
            }
            finally
            {
                Disconnect(vmwareService, "하이퍼바이저 목록");
            }
        }
    }
}
