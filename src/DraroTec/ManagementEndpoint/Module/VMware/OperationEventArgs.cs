/*
 * Carries the outcome of an operation to event handlers: success, the caught exception, a title, a
 * message and details. Handlers can mark the operation handled or cancelled. IsSuccess and
 * Exception have no setters, so only code in this assembly sets them, through the internal fields.
 * The show-errors and log-errors switches are static, so they are shared by every instance.
 */
using System;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed class OperationEventArgs : EventArgs
    {
        #region Fields

        internal bool isSuccess;
        internal bool isHandled;
        internal bool isCancelled;

        internal Exception exception;
        /// <summary>
        /// Static, so setting ShowErrors or LogErrors through any one instance changes the value
        /// that every other instance reports.
        /// </summary>
        internal static bool showErrors;
        internal static bool logErrors;

        public string Title;

        public string Message;

        public string Details;

        #endregion Fields
        #region Constructors

        public OperationEventArgs()
        {
        }

        static OperationEventArgs()
        {
            showErrors = false;
            logErrors = false;
        }

        #endregion Constructors

        #region Properties

        public bool IsSuccess
        {
            get
            {
                return isSuccess;
            }
        }

        public bool IsHandled
        {
            get
            {
                return isHandled;
            }
            set
            {
                isHandled = value;
            }
        }

        public bool IsCancelled
        {
            get
            {
                return isCancelled;
            }
            set
            {
                isCancelled = value;
            }
        }

        public Exception Exception
        {
            get
            {
                return exception;
            }
        }

        /// <summary>
        /// This is an instance property over a static field. An assignment through it is
        /// process-wide, not local to this event.
        /// </summary>
        public bool ShowErrors
        {
            get
            {
                return showErrors;
            }
            set
            {
                showErrors = value;
            }
        }

        public bool LogErrors
        {
            get
            {
                return logErrors;
            }
            set
            {
                logErrors = value;
            }
        }

        #endregion Properties

    }
}
