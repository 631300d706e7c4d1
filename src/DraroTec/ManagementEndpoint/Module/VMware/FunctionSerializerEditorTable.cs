using System;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    /// <summary>
    /// The reason for a control process that has exited.
    /// </summary>
    internal sealed class FunctionSerializerEditorTable : EventArgs
    {
        internal System.Diagnostics.Process process;
        internal Exception exception;
        internal bool handled;


        /// <summary>
        /// Creates the event arguments for an exited process.
        /// </summary>
        /// <param name="process">The process associated with this control exited event.</param>
        /// <param name="e">The exit exception that occurred, or <c>null</c> if none.</param>
        internal FunctionSerializerEditorTable(System.Diagnostics.Process process, Exception e)
        {
            // The starting value comes from the shared data table, where any nonzero Int32 at this
            // offset means handled. Reading it runs the ConditionEditorTable static constructor
            // first if it has not run yet.
            handled = (ConditionEditorTable.ReadInt32(8212) != 0);
            this.process = process;
            this.exception = e;
        }


        public System.Diagnostics.Process Process
        {
            get
            {
                return process;
            }
        }

        public Exception Exception
        {
            get
            {
                return exception;
            }
        }

        public bool Handled
        {
            get
            {
                return handled;
            }

            // Callers set this to true to mark the exit as dealt with. It is a plain field, so the
            // last write wins.
            set
            {
                handled = value;
            }
        }
    }
}
