/*
 * Registers the VMware module: it reports a fixed module ID, takes its version from the assembly
 * that holds this class, and on construction adds six command objects to the inherited Commands
 * collection in the order shown.
 */
namespace DraroTec.ManagementEndpoint.Module.VMware
{
    public class ModuleVMware : RalteBexModuleBase
    {
        public override string ModuleID
        {
            get
            {
                return "DraroTec.ManagementEndpoint.Module.VMware";
            }
        }

        public override string GetModuleVersion()
        {
            return System.Reflection.Assembly.GetAssembly(typeof(ModuleVMware)).GetName().Version.ToString();
        }

        public ModuleVMware()
        {
            this.Commands.Add(new DraroTecCloudHostList());
            this.Commands.Add(new DraroTecCloudHostResize());
            this.Commands.Add(new DraroTecVMList());
            this.Commands.Add(new DraroTecVMReconfigure());
            this.Commands.Add(new DraroTecVMCreate());
            this.Commands.Add(new DraroTecCloudHostPower());
        }
    }
}
