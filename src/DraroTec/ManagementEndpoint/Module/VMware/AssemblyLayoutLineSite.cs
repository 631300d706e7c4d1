/*
 * Holds six string values for one record. Each value is read and written through a property that
 * does no checks or conversion. Every getter and setter wraps its field access in a try block. On
 * an exception, a getter passes the exception and this instance to
 * MethodManagerLineSite.DisposeTreeNode. A setter passes the exception, this instance and the
 * incoming value to AllocateComponent. Both then rethrow.
 */
using System;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
	public sealed class AssemblyLayoutLineSite
	{
		/// <summary>
		/// Every field stays null until its setter runs, because nothing here assigns defaults.
		/// </summary>
		private string name;

		/// <summary>
		/// ParentMoRef and MoRef are independent strings, and no link between them is checked.
		/// </summary>
		private string parentMoRef;

		private string moRef;

		private string type;

		private string hostFolder;

		private string hostIP;

		public string Name
		{
			get
			{
				try
				{
					return name;
				}
				catch (Exception ex)
				{
					MethodManagerLineSite.DisposeTreeNode(ex, this);
					// A bare throw rethrows the same exception with its original stack trace once
					// the handler call returns.
					throw;
				}
			}
			set
			{
				try
				{
					name = value;
				}
				catch (Exception ex)
				{
					// The value being stored is passed along as well, so the handler sees what the
					// caller tried to assign.
					MethodManagerLineSite.AllocateComponent(ex, this, value);
					throw;
				}
			}
		}

		public string ParentMoRef
		{
			get
			{
				try
				{
					return parentMoRef;
				}
				catch (Exception ex)
				{
					MethodManagerLineSite.DisposeTreeNode(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					parentMoRef = value;
				}
				catch (Exception ex)
				{
					MethodManagerLineSite.AllocateComponent(ex, this, value);
					throw;
				}
			}
		}

		public string MoRef
		{
			get
			{
				try
				{
					return moRef;
				}
				catch (Exception ex)
				{
					MethodManagerLineSite.DisposeTreeNode(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					moRef = value;
				}
				catch (Exception ex)
				{
					MethodManagerLineSite.AllocateComponent(ex, this, value);
					throw;
				}
			}
		}

		public string Type
		{
			get
			{
				try
				{
					return type;
				}
				catch (Exception ex)
				{
					MethodManagerLineSite.DisposeTreeNode(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					type = value;
				}
				catch (Exception ex)
				{
					MethodManagerLineSite.AllocateComponent(ex, this, value);
					throw;
				}
			}
		}

		public string HostFolder
		{
			get
			{
				try
				{
					return hostFolder;
				}
				catch (Exception ex)
				{
					MethodManagerLineSite.DisposeTreeNode(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					hostFolder = value;
				}
				catch (Exception ex)
				{
					MethodManagerLineSite.AllocateComponent(ex, this, value);
					throw;
				}
			}
		}

		/// <summary>
		/// Any string is accepted, including null or empty, and no address format is checked.
		/// </summary>
		public string HostIP
		{
			get
			{
				try
				{
					return hostIP;
				}
				catch (Exception ex)
				{
					MethodManagerLineSite.DisposeTreeNode(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					hostIP = value;
				}
				catch (Exception ex)
				{
					MethodManagerLineSite.AllocateComponent(ex, this, value);
					throw;
				}
			}
		}
	}
}
