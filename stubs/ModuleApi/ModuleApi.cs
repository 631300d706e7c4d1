// Stand-in for the host server's module API. The real host hands these types to the module; this
// file holds only the members that the module's built files call, doing their plain work: an
// argument reads its value from the request's parameters or gives its default, and the response
// builder keeps its columns and rows.
using System;
using System.Collections.Generic;
using RoyalCommon.Server.DraroTec;

namespace DraroTec.ManagementEndpoint.Module
{
    public abstract class RalteBexModuleBase
    {
        public abstract string ModuleID { get; }

        public abstract string GetModuleVersion();

        public List<RalteBexModuleCommandBase> Commands { get; } = new List<RalteBexModuleCommandBase>();
    }

    public abstract class RalteBexModuleCommandBase
    {
        public abstract string Name { get; }

        public List<RalteBexModuleCommandArgument> Arguments { get; } = new List<RalteBexModuleCommandArgument>();

        public virtual void HandleRequest(DraroTecRequest request, ResponseBuilder response)
        {
        }
    }

    public class RalteBexModuleCommandArgument
    {
        public RalteBexModuleCommandArgument(string name, string description, bool mandatory, string defaultValue, bool visible)
        {
            Name = name;
            Description = description;
            Mandatory = mandatory;
            DefaultValue = defaultValue;
            Visible = visible;
        }

        public string Name { get; }
        public string Description { get; }
        public bool Mandatory { get; }
        public string DefaultValue { get; }
        public bool Visible { get; }

        /// <summary>
        /// The request's value for this argument; a missing optional argument gives its default,
        /// a missing mandatory one is refused.
        /// </summary>
        public string GetValue(IDictionary<string, string> parameters)
        {
            if (parameters != null && parameters.TryGetValue(Name, out var value))
                return value;
            if (Mandatory)
                throw new ArgumentException($"The argument '{Name}' is mandatory.", Name);
            return DefaultValue;
        }

        /// <summary>
        /// The same, read from the request's parameters.
        /// </summary>
        public string GetValue(DraroTecRequest request)
        {
            return GetValue(request.Parameters);
        }
    }

    public class ManagementCommandException : Exception
    {
        public ManagementCommandException(string message) : base(message)
        {
        }
    }
}

namespace RoyalCommon.Server.DraroTec
{
    public class DraroTecRequest
    {
        public Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public long Offset { get; set; }
        public long Limit { get; set; }
        public string KeyID { get; set; } = string.Empty;
        public string ClientIP { get; set; } = string.Empty;
    }

    public class ResponseBuilder
    {
        public class FieldTitle
        {
            public string Name;
            public string Caption;
            public Type Type;
            public bool IsKey;
        }

        public List<FieldTitle> Titles { get; } = new List<FieldTitle>();
        public List<object[]> Rows { get; } = new List<object[]>();
        public long TotalCount { get; set; }

        public void AddFieldTitle(string name, string caption, Type type, bool isKey, bool hidden, bool sortable)
        {
            Titles.Add(new FieldTitle { Name = name, Caption = caption, Type = type, IsKey = isKey });
        }

        public void AddFieldData(object[] row)
        {
            Rows.Add(row);
        }
    }
}

namespace RoyalDocumentLibrary
{
    /// <summary>
    /// The host's decryption of values it stored; this stand-in reads them as Base64 of UTF-8
    /// text.
    /// </summary>
    public class RoyalSecurityInterface
    {
        public string Decrypt(string value, bool throwOnError, string context)
        {
            return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(value));
        }
    }
}
