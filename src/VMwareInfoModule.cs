/*
 * Lists virtual machines from a service connection as rows of a 37-column response, or writes two
 * fixed sample rows instead. The constructor registers two arguments. HandleRequest declares the
 * columns, reads those arguments from the request, then either passes the row limit with yrdrs and
 * yrdrt to exkrwt or calls WriteSampleRows, and reports the resulting count through exkrwv.
 * WriteVirtualMachines opens a session and fetches datacenters, folders, hosts and virtual apps
 * once. It then builds each VM's row from separately guarded lookups, so a failing property leaves
 * a default value rather than dropping the row. CountSnapshots and CountSnapshotTrees add up the
 * snapshot tree recursively.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RoyalCommon.Server.DraroTec;
using RoyalDocumentLibrary;
using DraroTec.ManagementEndpoint.Module;
using DraroTec.ManagementEndpoint.Module.VMware;
using ElreRix;

class VMwareInfoModule : cmhyv {
	/// <summary>
	/// HandleRequest compares this against each registered argument's name to find the argument
	/// whose value it reads from the request.
	/// </summary>
	private static readonly string PrimaryArgumentName = cmhzx.jqqvy(25604);

	/// <summary>
	/// HandleRequest compares this against each argument's name; the matching argument's value,
	/// converted by exkrwr, decides whether sample rows replace live data.
	/// </summary>
	private static readonly string SampleDataArgumentName = cmhzx.jqqvy(25625);

	public override string Name {
		get {
			return cmhzx.jqqvy(31851);
		}
	}

	public VMwareInfoModule() {
		// Both arguments go onto the collection returned by exkrvg(this), which is the same
		// collection HandleRequest enumerates later; the first has an empty default, the second a
		// non-empty one.
		exkrvi.exkris(exkrvg.exkris(this), exkrvh.exkris(PrimaryArgumentName, cmhzx.jqqvy(31843), false, "", true));
		exkrvi.exkris(exkrvg.exkris(this), exkrvh.exkris(SampleDataArgumentName, cmhzx.jqqvy(31873), false, cmhzx.jqqvy(31966), true));
	}

	public override void HandleRequest(DraroTecRequest request, ResponseBuilder response) {
		exkrvj.exkris(this, request, response);
		bool useSampleData = false;
		// Each call declares one column from two strings and a type handle. Row arrays passed to
		// exkrwq are positional, so these 37 declarations must keep the same count and order as
		// the values in the sample rows and in the live rows.
		exkrwm.exkris(response, cmhzx.jqqvy(31597), cmhzx.jqqvy(31597), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31157), cmhzx.jqqvy(31175), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31190), cmhzx.jqqvy(31213), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31005), cmhzx.jqqvy(31023), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31038), cmhzx.jqqvy(31025), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31590), cmhzx.jqqvy(31602), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31645), cmhzx.jqqvy(31637), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(30769), cmhzx.jqqvy(30815), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(30824), cmhzx.jqqvy(30818), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31201), cmhzx.jqqvy(31219), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(30722), cmhzx.jqqvy(30722), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31109), cmhzx.jqqvy(31131), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31150), cmhzx.jqqvy(31150), exkrpi.exkris(typeof(System.TimeSpan).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31070), cmhzx.jqqvy(31059), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31077), cmhzx.jqqvy(31092), exkrpi.exkris(typeof(int).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31506), cmhzx.jqqvy(31526), exkrpi.exkris(typeof(int).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31544), cmhzx.jqqvy(31567), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31303), cmhzx.jqqvy(31316), exkrpi.exkris(typeof(long).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31331), cmhzx.jqqvy(31347), exkrpi.exkris(typeof(long).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31450), cmhzx.jqqvy(31466), exkrpi.exkris(typeof(long).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31480), cmhzx.jqqvy(30986), exkrpi.exkris(typeof(long).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31361), cmhzx.jqqvy(31404), exkrpi.exkris(typeof(int).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31423), cmhzx.jqqvy(31436), exkrpi.exkris(typeof(long).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31718), cmhzx.jqqvy(31740), exkrpi.exkris(typeof(long).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31731), cmhzx.jqqvy(31731), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31245), cmhzx.jqqvy(31251), exkrpi.exkris(typeof(bool).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31271), cmhzx.jqqvy(31310), exkrpi.exkris(typeof(int).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31960), cmhzx.jqqvy(31999), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31984), cmhzx.jqqvy(31494), exkrpi.exkris(typeof(int).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(30751), cmhzx.jqqvy(30739), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(30756), cmhzx.jqqvy(30778), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31679), cmhzx.jqqvy(31695), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31709), cmhzx.jqqvy(31709), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31145), cmhzx.jqqvy(31145), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31164), cmhzx.jqqvy(31164), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		exkrwm.exkris(response, cmhzx.jqqvy(31555), cmhzx.jqqvy(31555), exkrpi.exkris(typeof(string).TypeHandle), false, false);
		// Only this final column passes true as the first flag; every row fills it with
		// exkrwp(request).
		exkrwm.exkris(response, cmhzx.jqqvy(31578), cmhzx.jqqvy(31578), exkrpi.exkris(typeof(string).TypeHandle), true, false);
		// The enumerator is walked by hand and disposed in the finally block, so it is released
		// even if reading an argument throws.
		List<RalteBexModuleCommandArgument>.Enumerator enumerator = exkrvm.exkris(exkrvg.exkris(this));
		try {
			while (exkrvq.exkris(ref enumerator)) {
				RalteBexModuleCommandArgument argument = exkrvn.exkris(ref enumerator);
				if (exkrnp.exkris(exkrvo.exkris(argument), PrimaryArgumentName)) {
					exkrvp.exkris(argument, exkrvk.exkris(request));
				} else if (exkrnp.exkris(exkrvo.exkris(argument), SampleDataArgumentName)) {
					try {
						// Any exception while reading or converting the value leaves sample mode
						// off, so a malformed value falls back to live data.
						useSampleData = exkrwr.exkris(exkrvp.exkris(argument, exkrvk.exkris(request)));
					} catch {
						useSampleData = false;
					}
				}
			}
		} finally {
			enumerator.Dispose();
		}
		// The row limit is read before the branch, but only the live path receives it; the sample
		// path ignores it.
		long limit = exkrws.exkris(request);
		int count;
		if (!useSampleData) {
			count = exkrwt.exkris(this, request, response, limit, yrdrs, yrdrt);
		} else {
			// The sample path opens no connection and always yields a count of 2.
			count = this.WriteSampleRows(request, response);
		}
		// The count is reported after all rows are written, whichever path produced them.
		exkrwv.exkris(response, count);
	}

	private int WriteSampleRows(DraroTecRequest request, ResponseBuilder response) {
		// Both sample rows carry 37 values in column order, and each ends with exkrwp(request),
		// just like a live row.
		exkrwq.exkris(response, new object[]{cmhzx.jqqvy(30854), cmhzx.jqqvy(30876), cmhzx.jqqvy(30870), cmhzx.jqqvy(30894), cmhzx.jqqvy(30904), cmhzx.jqqvy(30904), cmhzx.jqqvy(30927), cmhzx.jqqvy(30920), cmhzx.jqqvy(30954), cmhzx.jqqvy(30952), cmhzx.jqqvy(26380), cmhzx.jqqvy(26409), cmhzx.jqqvy(26404), cmhzx.jqqvy(26424), cmhzx.jqqvy(26433), cmhzx.jqqvy(26458), cmhzx.jqqvy(26455), 20, 621, 21, 597, 3, 18425643720L, 18425643720L, cmhzx.jqqvy(26477), cmhzx.jqqvy(30927), cmhzx.jqqvy(26492), cmhzx.jqqvy(26489), 0, cmhzx.jqqvy(26602), cmhzx.jqqvy(26596), cmhzx.jqqvy(26620), cmhzx.jqqvy(30954), cmhzx.jqqvy(26608), cmhzx.jqqvy(26127), cmhzx.jqqvy(26127), exkrwp.exkris(request)});
		exkrwq.exkris(response, new object[]{cmhzx.jqqvy(26113), cmhzx.jqqvy(30876), cmhzx.jqqvy(26157), cmhzx.jqqvy(26144), "", "", "", "", cmhzx.jqqvy(26184), cmhzx.jqqvy(26182), cmhzx.jqqvy(26221), cmhzx.jqqvy(26409), cmhzx.jqqvy(26246), cmhzx.jqqvy(26266), cmhzx.jqqvy(26275), cmhzx.jqqvy(26458), cmhzx.jqqvy(26455), 0, 375, 4, 352, 0, 38831471357L, 21669427143L, "", cmhzx.jqqvy(26300), "", "", 1, cmhzx.jqqvy(26294), cmhzx.jqqvy(26288), cmhzx.jqqvy(26620), cmhzx.jqqvy(26312), cmhzx.jqqvy(26310), cmhzx.jqqvy(26306), cmhzx.jqqvy(26306), exkrwp.exkris(request)});
		// This constant has to stay equal to the number of exkrwq calls above.
		return 2;
	}

	/// <summary>
	/// Returns the number of rows written. The request's skip count, from exkrxb, passes over the
	/// first VMs, and maxRows caps output, with 0 meaning no cap. The lists fetched before the loop
	/// are reused for every VM's host and datacenter lookup.
	/// </summary>
	private int WriteVirtualMachines(DraroTecRequest request, ResponseBuilder response, long maxRows, string host, int port) {
		string joinedList1 = null;
		string joinedList2 = null;
		string joinedList3 = null;
		string hostJoinedList = null;
		// The same counter tracks skipped VMs and also advances on written ones, but it is only
		// compared while it is still below the skip count.
		int offset = 0;
		int written = 0;
		ElreRixService service = null;
		try {
			service = exkrvs.exkris(host, port, request, yrdru);
			System.Collections.Generic.Dictionary<string, string> properties = exkrww.exkris();
			ElreRixDatacenter[] datacenters = exkrwx.exkris(service);
			ElreRixFolder[] folders = exkrwy.exkris(service);
			ElreRixHostSystem[] hosts = exkrwz.exkris(service);
			// Starting from an empty array means a failed virtual-app fetch still hands exkrys a
			// usable array instead of null.
			ElreRixVirtualApp[] vapps = new ElreRixVirtualApp[0];
			try {
				vapps = exkrxa.exkris(service);
			} catch {
			}
			ElreRixVirtualMachine[] vms = exkrvt.exkris(service);
			// A null list writes nothing and returns 0, and the finally block still closes the
			// session.
			if (vms != null) {
				ElreRixVirtualMachine[] array = vms;
				for (int i = 0; i < array.Length; i++) {
					ElreRixVirtualMachine vmware = array[i];
					// Example: with a skip of 5 and maxRows of 10, VMs 1–5 only advance offset,
					// VMs 6–15 are written, and the 16th hits the break. With a skip of 0 this
					// branch never runs.
					if (exkrxb.exkris(request) != 0L && offset < exkrxb.exkris(request)) {
						offset++;
					} else {
						// The cap is checked before any lookups, so the loop stops without
						// querying the next VM.
						if (maxRows != 0L && written >= maxRows) {
							break;
						}
						string ip = string.Empty;
						try {
							ip = exkrxd.exkris(exkrxc.exkris(vmware));
						} catch {
						}
						string guestInfo = string.Empty;
						try {
							guestInfo = exkrxf.exkris(exkrxe.exkris(vmware));
						} catch {
						}
						string StartMode = string.Empty;
						try {
							StartMode = exkrxg.exkris(exkrxe.exkris(vmware));
						} catch {
						}
						// These three variables and hostJoinedList are declared outside the loop,
						// so a value stays over from the previous VM unless the call assigns it
						// again.
						exkrxh.exkris(vmware, ';', ref joinedList1, ref joinedList2, ref joinedList3);
						string text = string.Empty;
						try {
							text = exkrmu.exkris(exkrno.exkris(vmware));
						} catch {
						}
						string str = string.Empty;
						try {
							str = exkrxi.exkris(vmware);
						} catch {
						}
						string str2 = string.Empty;
						try {
							ManagedEntityStatus ManagedEntityStatus2 = exkrxj.exkris(vmware);
							str2 = ManagedEntityStatus2.ToString();
						} catch {
						}
						string text2 = string.Empty;
						try {
							text2 = exkrxk.exkris(exkrxc.exkris(vmware));
						} catch {
						}
						string text3 = string.Empty;
						try {
							text3 = exkrxl.exkris(exkrxc.exkris(vmware));
						} catch {
						}
						string text4 = string.Empty;
						try {
							text4 = exkrxn.exkris(exkrxm.exkris(exkrxc.exkris(vmware)), cmhzx.jqqvy(26326), "");
						} catch {
						}
						string str3 = string.Empty;
						try {
							int uptimeValue = exkrxq.exkris(exkrxp.exkris(exkrxo.exkris(vmware)));
							int seconds = exkrxs.exkris(exkrxr.exkris(ref uptimeValue));
							// The argument order is days, hours, minutes, seconds, so seconds =
							// 90061 gives 1 day, 01:01:01 before it is formatted.
							TimeSpan timeSpan = new TimeSpan(0, 0, 0, seconds);
							DefaultInterpolatedStringHandler handler = new DefaultInterpolatedStringHandler(0, 1);
							handler.AppendFormatted<TimeSpan>(timeSpan, cmhzx.jqqvy(26323));
							str3 = exkrth.exkris(ref handler);
						} catch {
						}
						string strVMwareVMOS = string.Empty;
						try {
							string item = exkrxt.exkris(exkrxe.exkris(vmware));
							// A null identifier becomes empty so the lookup and the comparisons
							// below always receive a string.
							if ((item == null ? 0 : 1) == 0) {
								item = string.Empty;
							}
							VMwareVersion vMwareVersion = exkrxv.exkris(exkrxu.exkris(), item);
							// With no match, two specific comparisons pick fixed labels and
							// anything else is prefixed with a label. With a match, the raw
							// identifier is used when exkrmw holds for the version's text,
							// otherwise a labelled form, and exkrxy can add a suffix.
							if ((vMwareVersion == null ? 0 : 1) == 0) {
								if (exkrxw.exkris(item, cmhzx.jqqvy(26338))) {
									strVMwareVMOS = cmhzx.jqqvy(26361);
								} else {
									if (exkrxw.exkris(item, cmhzx.jqqvy(25886))) {
										strVMwareVMOS = cmhzx.jqqvy(25884);
									} else {
										strVMwareVMOS = exkrkr.exkris(cmhzx.jqqvy(25876), item);
									}
								}
							} else {
								strVMwareVMOS = ((!exkrmw.exkris(exkrxx.exkris(vMwareVersion)) ? 0 : 1) != 0) ? item : exkrkr.exkris(cmhzx.jqqvy(25894), exkrxx.exkris(vMwareVersion));
								if (exkrxy.exkris(vMwareVersion)) {
									strVMwareVMOS = exkrlz.exkris(strVMwareVMOS, cmhzx.jqqvy(25904));
								}
							}
						} catch {
						}
						string text5 = string.Empty;
						try {
							int item2 = exkrxz.exkris(exkrwc.exkris(vmware));
							text5 = exkrxr.exkris(ref item2);
						} catch {
						}
						string text6 = string.Empty;
						try {
							int item2 = exkrya.exkris(exkrwc.exkris(vmware));
							text6 = exkrxr.exkris(ref item2);
						} catch {
						}
						string str4 = string.Empty;
						try {
							VirtualMachinePowerState virtualMachinePowerState = exkryb.exkris(exkrwc.exkris(vmware));
							str4 = virtualMachinePowerState.ToString();
						} catch {
						}
						long num = 0L;
						long num2 = 0L;
						long num3 = 0L;
						long num4 = 0L;
						// The four statistics are read only when the power-state text equals this
						// value; otherwise they and the percentage stay 0.
						if (exkrnp.exkris(str4, cmhzx.jqqvy(25927))) {
							try {
								int item3 = exkryc.exkris(exkrxp.exkris(exkrxo.exkris(vmware)));
								num = exkryd.exkris(exkrxr.exkris(ref item3));
								item3 = exkrye.exkris(exkrxp.exkris(exkrxo.exkris(vmware)));
								num2 = exkryd.exkris(exkrxr.exkris(ref item3));
								item3 = exkryf.exkris(exkrxp.exkris(exkrxo.exkris(vmware)));
								num3 = exkryd.exkris(exkrxr.exkris(ref item3));
								item3 = exkryg.exkris(exkrxp.exkris(exkrxo.exkris(vmware)));
								num4 = exkryd.exkris(exkrxr.exkris(ref item3));
							} catch {
							}
						}
						int num5 = 0;
						if (num2 > 0L) {
							// The num2 > 0 guard avoids dividing by zero. Example: num = 512 and
							// num2 = 2048 give 0.25 × 100 = 25.
							num5 = (int)((float)num / (float)num2 * 100f);
						}
						long num6 = 0L;
						long num7 = 0L;
						try {
							VirtualMachineUsageOnDatastore[] array2 = exkryi.exkris(exkryh.exkris(vmware));
							for (int j = 0; j < array2.Length; j++) {
								VirtualMachineUsageOnDatastore virtualMachineUsageOnDatastore = array2[j];
								// Example: entries (10, 5) and (20, 0) give num6 = 35 and num7 =
								// 30. An exception partway through keeps the partial sums.
								num6 += exkryj.exkris(virtualMachineUsageOnDatastore) + exkryk.exkris(virtualMachineUsageOnDatastore);
								num7 += exkryj.exkris(virtualMachineUsageOnDatastore);
							}
						} catch {
						}
						string text7 = string.Empty;
						try {
							text7 = exkryl.exkris(exkrxc.exkris(vmware));
						} catch {
						}
						string text8 = cmhzx.jqqvy(25949);
						string text9 = string.Empty;
						string text10 = string.Empty;
						try {
							ElreRixVirtualMachineConfigInfo configInfo = exkrxc.exkris(vmware);
							// When configInfo is null, reading array3.Length throws, and the catch
							// keeps all three option values at their defaults.
							OptionValue[] configurationOptions = (configInfo == null) ? null : exkrym.exkris(configInfo);
							OptionValue[] array3 = configurationOptions;
							for (int k = 0; k < array3.Length; k++) {
								OptionValue optionValue = array3[k];
								if (exkrnp.exkris(exkryn.exkris(optionValue), cmhzx.jqqvy(25943))) {
									text8 = exkrlz.exkris((exkryo.exkris(optionValue) == null) ? null : exkrok.exkris(exkryo.exkris(optionValue)), string.Empty);
								} else if (exkrnp.exkris(exkryn.exkris(optionValue), cmhzx.jqqvy(25981))) {
									text9 = exkrlz.exkris((exkryo.exkris(optionValue) == null) ? null : exkrok.exkris(exkryo.exkris(optionValue)), string.Empty);
								} else if (exkrnp.exkris(exkryn.exkris(optionValue), cmhzx.jqqvy(25988))) {
									RoyalSecurityInterface royalSecurityInterface = exkryp.exkris();
									text10 = exkryq.exkris(royalSecurityInterface, exkrlz.exkris((exkryo.exkris(optionValue) == null) ? null : exkrok.exkris(exkryo.exkris(optionValue)), string.Empty), true, string.Empty);
								}
							}
						} catch {
						}
						// -1 separates a failed count from a VM that truly has 0 snapshots.
						int num8 = -1;
						try {
							num8 = this.CountSnapshots(vmware);
						} catch {
						}
						ElreRixHostSystem elreRixHostSystem = null;
						string text11 = cmhzx.jqqvy(26027);
						try {
							// The tuple's first item supplies the host and its second supplies the
							// datacenter name; either may be null and keeps its default.
							Tuple<ElreRixHostSystem, ElreRixDatacenter> tuple = exkrys.exkris(vmware, folders, datacenters, hosts, vapps);
							if (exkryt.exkris(tuple) != null) {
								elreRixHostSystem = exkryt.exkris(tuple);
							}
							if (exkryu.exkris(tuple) != null) {
								text11 = exkrxi.exkris(exkryu.exkris(tuple));
							}
						} catch {
						}
						string text12 = cmhzx.jqqvy(26027);
						try {
							if (elreRixHostSystem != null) {
								text12 = exkrlz.exkris(exkrxi.exkris(elreRixHostSystem), string.Empty);
							}
						} catch {
						}
						string text13 = cmhzx.jqqvy(26027);
						try {
							if (elreRixHostSystem != null) {
								exkryv.exkris(elreRixHostSystem, ';', ref hostJoinedList);
								// text13 takes the joined list only when exkrmw is false for it;
								// otherwise the shared default stays.
								if ((!exkrmw.exkris(hostJoinedList) ? 0 : 1) == 0) {
									text13 = hostJoinedList;
								}
							}
						} catch {
						}
						string text17 = string.Empty;
						string text18 = string.Empty;
						string text19 = string.Empty;
						string text20 = string.Empty;
						if (elreRixHostSystem != null) {
							// Each level is null-checked, so a host without this data leaves the
							// four fields empty rather than failing the row.
							if (exkryw.exkris(elreRixHostSystem) != null) {
								if (exkryx.exkris(exkryw.exkris(elreRixHostSystem)) != null) {
									text17 = exkrlz.exkris(exkrsz.exkris(exkryx.exkris(exkryw.exkris(elreRixHostSystem))), string.Empty);
									text18 = exkrlz.exkris(exkryy.exkris(exkryx.exkris(exkryw.exkris(elreRixHostSystem))), string.Empty);
									text19 = exkrlz.exkris(exkryz.exkris(exkryx.exkris(exkryw.exkris(elreRixHostSystem))), string.Empty);
								}
								if (exkrza.exkris(exkryw.exkris(elreRixHostSystem)) != null) {
									OptionValue[] array4 = (elreRixHostSystem != null) ? exkrza.exkris(exkrlt.exkris(elreRixHostSystem)) : null;
									for (int l = 0; l < array4.Length; l++) {
										OptionValue hostOption = array4[l];
										if (exkrnp.exkris(exkryn.exkris(hostOption), cmhzx.jqqvy(26017))) {
											text20 = exkrlz.exkris((exkryo.exkris(hostOption) == null) ? null : exkrok.exkris(exkryo.exkris(hostOption)), string.Empty);
											// The first option with a matching name wins, and the
											// rest are not examined.
											break;
										}
									}
								}
							}
						}
						// Values are placed in column order. joinedList3 comes before joinedList2
						// here, so a reorder must match the column declarations, not the ref order
						// of exkrxh.
						exkrwq.exkris(response, new object[]{str, str2, guestInfo, ip, StartMode, joinedList1, joinedList3, joinedList2, text, text2, text3, text4, str3, strVMwareVMOS, text5, text6, str4, num, num2, num3, num4, num5, num6, num7, text7, text8, text9, text10, num8, text17, text18, text19, text20, text11, text12, text13, exkrwp.exkris(request)});
						// Both counters advance, so offset stays at or above the skip count and
						// skipping does not resume.
						written++;
						offset++;
					}
				}
			}
		} catch (System.Exception ex) {
			// For one specific exception kind, the exception from exkrvz is thrown instead when
			// present; every other case rethrows the original with its stack intact.
			if (exkrnp.exkris(exkrvy.exkris(ex), cmhzx.jqqvy(26078))) {
				if (exkrvz.exkris(ex) != null) {
					throw exkrvz.exkris(ex);
				}
				throw;
			} else {
				throw;
			}
		} finally {
			// The session is closed whether the listing finished or threw.
			if (service != null) {
				exkrvx.exkris(service, cmhzx.jqqvy(26055));
			}
		}
		return written;
	}

	private int CountSnapshots(ElreRixVirtualMachine vm) {
		int num = 0;
		// A VM without snapshot info gives null trees and so a count of 0.
		ElreRixVirtualMachineSnapshotInfo elreRixVirtualMachineSnapshotInfo = exkrzb.exkris(vm);
		VirtualMachineSnapshotTree[] trees;
		if ((elreRixVirtualMachineSnapshotInfo == null ? 0 : 1) == 0) {
			trees = null;
		} else {
			trees = exkrzc.exkris(elreRixVirtualMachineSnapshotInfo);
		}
		return num + this.CountSnapshotTrees(trees);
	}

	private int CountSnapshotTrees(VirtualMachineSnapshotTree[] trees) {
		// Each level adds its own node count to its children's counts. Example: roots A and B, A →
		// C → D: [D] gives 1, [C] gives 1 + 1 = 2, and [A, B] gives 2 + 2 = 4.
		if ((trees == null ? 0 : 1) == 0) {
			return 0;
		}
		int num = 0;
		for (int i = 0; i < trees.Length; i++) {
			VirtualMachineSnapshotTree virtualMachineSnapshotTree = trees[i];
			num += this.CountSnapshotTrees(exkrze.exkris(virtualMachineSnapshotTree));
		}
		return trees.Length + num;
	}

	private string FormatNumber(long value) {
		// value is a by-value copy, so passing it by ref cannot change the caller's variable.
		return exkrzf.exkris(ref value);
	}
}
