// Stand-in for the host server's runner: it does the host's part and no more. It loads the built
// module assembly, creates ModuleVMware, lists its ID, version and commands, or runs one command
// with key=value parameters (Offset, Limit and KeyID set the request's own fields) and prints the
// response's columns, rows and TotalCount. It calls the module from this machine, so the request's
// client address is the loopback address, as a host sets it for a local caller.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using DraroTec.ManagementEndpoint.Module;
using RoyalCommon.Server.DraroTec;

public static class HostRunner
{
    public const string ModuleTypeName = "DraroTec.ManagementEndpoint.Module.VMware.ModuleVMware";

    public static string DefaultModulePath =>
        Path.Combine(AppContext.BaseDirectory, "DraroTec.ManagementEndpoint.Module.VMware.dll");

    public static RalteBexModuleBase Load(string modulePath)
    {
        var assembly = Assembly.LoadFrom(Path.GetFullPath(modulePath));
        return (RalteBexModuleBase)Activator.CreateInstance(assembly.GetType(ModuleTypeName, true));
    }

    public static ResponseBuilder Run(RalteBexModuleBase module, string commandName, IEnumerable<string> parameters)
    {
        var command = module.Commands.FirstOrDefault(c => c.Name == commandName)
            ?? throw new ArgumentException($"The module has no command '{commandName}'.");
        var request = new DraroTecRequest { ClientIP = IPAddress.Loopback.ToString() };
        foreach (var parameter in parameters)
        {
            var split = parameter.IndexOf('=');
            if (split <= 0)
                throw new ArgumentException($"'{parameter}' is not key=value.");
            var key = parameter.Substring(0, split);
            var value = parameter.Substring(split + 1);
            if (key == "Offset")
                request.Offset = long.Parse(value, CultureInfo.InvariantCulture);
            else if (key == "Limit")
                request.Limit = long.Parse(value, CultureInfo.InvariantCulture);
            else if (key == "KeyID")
                request.KeyID = value;
            else
                request.Parameters[key] = value;
        }
        var response = new ResponseBuilder();
        command.HandleRequest(request, response);
        return response;
    }

    public static int Main(string[] args)
    {
        var modulePath = DefaultModulePath;
        if (args.Length >= 2 && args[0] == "--module")
        {
            modulePath = args[1];
            args = args.Skip(2).ToArray();
        }
        var module = Load(modulePath);
        if (args.Length == 0)
        {
            Console.WriteLine($"ModuleID: {module.ModuleID}");
            Console.WriteLine($"Version: {module.GetModuleVersion()}");
            foreach (var command in module.Commands)
            {
                Console.WriteLine($"Command: {command.Name}");
                foreach (var argument in command.Arguments)
                    Console.WriteLine($"  {argument.Name}{(argument.Mandatory ? " (mandatory)" : "")}: {argument.Description}");
            }
            return 0;
        }
        try
        {
            var response = Run(module, args[0], args.Skip(1));
            Console.WriteLine(string.Join('\t', response.Titles.Select(t => t.Name)));
            foreach (var row in response.Rows)
                Console.WriteLine(string.Join('\t', row.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture))));
            Console.WriteLine($"TotalCount: {response.TotalCount}");
            return 0;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine($"{ex.GetType().Name}: {ex.Message}");
            return 1;
        }
    }
}
