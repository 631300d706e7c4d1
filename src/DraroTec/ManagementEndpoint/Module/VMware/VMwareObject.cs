/*
 * Holds six string values for one item, each exposed through a read/write property over its own
 * private field, with no checks, defaults or change notifications.
 */
namespace DraroTec.ManagementEndpoint.Module.VMware
{
    /// <summary>
    /// Every field starts as null until set, and nothing ties the values to one another, so callers
    /// may fill any subset in any order.
    /// </summary>
    public class VMwareObject
    {
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }
        private string _name;

        /// <summary>
        /// Stored exactly as given; this class never matches it against the MoRef of another
        /// instance.
        /// </summary>
        public string ParentMoRef
        {
            get
            {
                return _parentMoRef;
            }

            set
            {
                _parentMoRef = value;
            }
        }
        private string _parentMoRef;

        public string MoRef
        {
            get
            {
                return _moRef;
            }

            set
            {
                _moRef = value;
            }
        }
        private string _moRef;

        public string Type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }
        private string _type;

        public string HostFolder
        {
            get
            {
                return _hostFolder;
            }

            set
            {
                _hostFolder = value;
            }
        }
        private string _hostFolder;

        /// <summary>
        /// Kept as a plain string; no address format is parsed or validated here.
        /// </summary>
        public string HostIP
        {
            get
            {
                return _hostIP;
            }

            set
            {
                _hostIP = value;
            }
        }
        private string _hostIP;


    }
}
