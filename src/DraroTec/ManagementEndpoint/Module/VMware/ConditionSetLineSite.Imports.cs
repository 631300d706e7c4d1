using CytaTro.Crosscutting;
using DraroTec.Logic;
using DraroTec.ManagementEndpoint.Modules;
using DraroTec.ManagementEndpoint.Modules.Capabilites;
using DraroTec.ManagementEndpoint.Modules.Exceptions;
using DraroTec.ManagementEndpoint.Modules.InvokerInfos;
using DraroTec.Service.Interfaces;
using DraroTec.Service.Types.AmbertThings;
using DraroTec.Service.Types.Collections.Generic;
using GarraFen.Types;
using System.Dynamic;
using System.Runtime.CompilerServices;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed partial class ConditionSetLineSite : PluginInvokerLineSite
    {
    }
}
